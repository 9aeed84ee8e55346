/*
 * Holds one command process as loaded from the database: its ids, an enum-typed process type,
 * state and action, a scale and mix silo, a start time, a transfer amount in kg, three mix ids,
 * and a Hashtable of its command steps. The database constructor takes raw ints and a tick count,
 * casts the ints to the enums and turns the ticks into a DateTime. clone sends the current values
 * back through that same constructor, together with a newly built step table. The other members
 * are plain get/set state with no checks, so any value can be assigned at any time.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Class for holding commands process data
    /// </summary>
    public class CommandProcess
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public CommandProcess() {}

 
        /// <summary>
        /// Constructor for new command settings fromn db
        /// </summary>
        /// <param name="dbCommandProcessId"></param>
        /// <param name="dbCommandProcessType"></param>
        /// <param name="dbCommandState"></param>
        /// <param name="dbCreatedByProgramProcessId"></param>
        /// <param name="dbCreatedByProgramProcessStepNo"></param>
        /// <param name="dbRestartCommandProcessId"></param>
        /// <param name="dbRestartCommandStepNo"></param>
        /// <param name="dbActionType"></param>
        /// <param name="dbScaleId"></param>
        /// <param name="dbMixsiloId"></param>
        /// <param name="dbCommandProcessStartTime"></param>
        /// <param name="dbTransferAmountKg"></param>
        /// <param name="dbCommandStepHT"></param>
        public CommandProcess(int dbCommandProcessId, 
            int    dbCommandProcessType,
            int    dbCommandState,
            int    dbCreatedByProgramProcessId, 
            int    dbCreatedByProgramProcessStepNo,
            int    dbRestartCommandProcessId,
            int    dbRestartCommandStepNo,
            int    dbActionType,
            int    dbScaleId,
            int    dbMixsiloId,
            long   dbCommandProcessStartTime,
            double dbTransferAmountKg,
			int mixId,
			int mixId1,
			int mixId2,
            Hashtable dbCommandStepHT) 
        {
            // Each int is cast straight to its enum without a range check, so a number with no
            // matching member is kept as that number; for example a dbCommandState of 99 gives a
            // CommandState whose ToString is "99".
            CommandProcessId               = dbCommandProcessId;
            CommandProcessType             = (COMMAND_PROCESS_TYPE)dbCommandProcessType;
            CommandState                   = (COMMAND_STATE)dbCommandState;
            CreatedByProgramProcessId      = dbCreatedByProgramProcessId; 
            CreatedByProgramProcessStepNo  = dbCreatedByProgramProcessStepNo;
            RestartCommandProcessId        = dbRestartCommandProcessId;
            RestartCommandStepNo           = dbRestartCommandStepNo;
            ActionType                     = (COMMAND_PROCESS_ACTION_TYPE)dbActionType;
            ScaleId                        = dbScaleId;
            MixsiloId                      = dbMixsiloId;
            // The long is read as DateTime ticks (100-nanosecond units); a negative count or one
            // above DateTime.MaxValue.Ticks throws ArgumentOutOfRangeException, and the resulting
            // DateTime has DateTimeKind.Unspecified.
            CommandProcessStartTime        = new DateTime(dbCommandProcessStartTime);
            TransferAmountKg               = dbTransferAmountKg;
			MixId = mixId;
			MixId1 = mixId1;
			MixId2 = mixId2;
            // The caller's Hashtable is stored by reference, not copied, so later changes made
            // through either reference show in both; passing null leaves CommandStepHT null.
            CommandStepHT                  = dbCommandStepHT;
        }
        #endregion
 


        #region Private variables
            /// <summary>
            /// Starts at -1, so an object built with the parameterless constructor reports id -1
            /// until it is set; the database constructor always overwrites it.
            /// </summary>
            private int                       commandProcessId = -1;
            private COMMAND_PROCESS_TYPE      commandProcessType;
            private COMMAND_STATE             commandState;
            /// <summary>
            /// default(DateTime) is DateTime.MinValue, zero ticks, which clone passes back as 0.
            /// </summary>
            private DateTime                  commandProcessStartTime = default(DateTime);
            private int                       createdByProgramProcessId;
            private int                       createdByProgramProcessStepNo;
            /// <summary>
            /// Both restart fields also start at -1 when the parameterless constructor is used.
            /// </summary>
            private int                       restartCommandProcessId = -1;
            private int                       restartCommandStepNo = -1;
            private COMMAND_PROCESS_ACTION_TYPE        actionType;  
            private int                       scaleId;
            private int                       mixsiloId;
            private double                    transferAmountKg;
			private int						  mixId;
			private int mixId1;
			private int mixId2;
            /// <summary>
            /// Starts as an empty table, so a default-constructed object can be cloned at once;
            /// clone expects every value to be a CommandStep.
            /// </summary>
            private Hashtable                 commandStepHT = new Hashtable();            // Hash on CommandStepNo,CommandStep
        #endregion 


        #region Setters and getters
            public   int CommandProcessId
            {
                get {return commandProcessId;}
                set {commandProcessId = value;}
            }
            public COMMAND_PROCESS_TYPE CommandProcessType
            {
                get { return commandProcessType; }
                set { commandProcessType = value; }
            }
            public COMMAND_STATE CommandState
            {
                get { return commandState; }
                set { commandState = value; }
            }
            public COMMAND_PROCESS_ACTION_TYPE ActionType
            {
                get { return actionType; }
                set { actionType = value; }
            }
            public  int ScaleId
            {
                get {return scaleId;}
                set {scaleId = value;}
            }
            public int MixsiloId
            {
                get {return mixsiloId;}
                set {mixsiloId = value;}
            }
            public  DateTime CommandProcessStartTime
            {
                get {return commandProcessStartTime;}
                set {commandProcessStartTime = value;}
            }
            public int CreatedByProgramProcessId
            {
                get {return createdByProgramProcessId;}
                set {createdByProgramProcessId = value;}
            }
            public int CreatedByProgramProcessStepNo
            {
                get {return createdByProgramProcessStepNo;}
                set {createdByProgramProcessStepNo = value;}
            }
            public int RestartCommandProcessId
            {
                get {return restartCommandProcessId;}
                set {restartCommandProcessId = value;}
            }
            public int RestartCommandStepNo
            {
                get { return restartCommandStepNo;}
                set {restartCommandStepNo = value;}
            }
             public double TransferAmountKg
            {
                get {return transferAmountKg;}
                set {transferAmountKg = value;}
            }
			public int MixId
			{
				get { return mixId;}
				set { mixId = value;}
			}
			public int MixId1
			{
				get { return mixId1;}
				set { mixId1 = value;}
			}
			public int MixId2
			{
				get { return mixId2;}
				set { mixId2 = value;}
			}
            /// <summary>
            /// The setter replaces the whole table reference rather than merging into the existing
            /// one.
            /// </summary>
            public Hashtable CommandStepHT               
            {                                                         //Hash on CommandStepNo,CommandStep
                get { return commandStepHT; }
                set { commandStepHT = value; }
            }

        #endregion 


    
        #region Clone method
        /// <summary>
        /// Walks the current step values and adds each to a new table under its own CommandStepNo,
        /// storing what CommandStep.clone returns. It then passes every scalar back through the
        /// database constructor, turning the enums into int and the start time into Ticks so they
        /// come back unchanged. The old keys are ignored and rebuilt from CommandStepNo. If two
        /// steps report the same number, Hashtable.Add throws ArgumentException. An empty table
        /// gives an empty copy, and a null table throws NullReferenceException when Values is read.
        /// </summary>
        public CommandProcess clone()   // Deep clone off CommandProcess
        {
            Hashtable commandStepHTclone = new Hashtable();
            // The foreach casts each value to CommandStep, so any other object stored in the table
            // throws InvalidCastException here.
            foreach (CommandStep commandStep in CommandStepHT.Values)
            {
                commandStepHTclone.Add(commandStep.CommandStepNo, commandStep.clone());
            }
            return new CommandProcess(CommandProcessId,
                (int)CommandProcessType,
                    (int)CommandState,
                    CreatedByProgramProcessId,
                    CreatedByProgramProcessStepNo,
                    RestartCommandProcessId,
                    RestartCommandStepNo,
                    (int) ActionType, ScaleId, MixsiloId,
                    CommandProcessStartTime.Ticks,
                    TransferAmountKg,
					MixId,
					MixId1,
					MixId2,
                    commandStepHTclone);
        }
        #endregion
    }
}

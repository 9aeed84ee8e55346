namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    using System;

    /// <summary>
    /// Represents a CommandStep
    /// </summary>
    public class CommandStep
    {
        /// <summary>
        /// Process id, step number and the two condition fields default to -1, not 0, when the
        /// parameterless constructor is used. The other ints and longs default to 0.
        /// </summary>
        private int commandProcessId = -1;
        private int commandStepNo = -1;
        private COMMAND_STEP_TYPE commandType;
        private COMMAND_STATE commandState;
        private int restartCondition = -1;
        private int int1;
        private int int2;
        private int int3;
        private int int4;
        private int int5;
        private int executeAtCondition = -1;
        /// <summary>
        /// new DateTime() is DateTime.MinValue. Neither constructor sets Time, so it keeps this
        /// value until assigned.
        /// </summary>
        private DateTime time = new DateTime();
        private long long1;
        private long long2;
        private long long3;
        private int int6;
        private int int7;
        private long long4;

        /// <summary>
        /// Constructor
        /// </summary>
        public CommandStep()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dbCommandProcessId"></param>
        /// <param name="dbCommandStepNo"></param>
        /// <param name="dbCommandType"></param>
        /// <param name="dbCommandState"></param>
        /// <param name="dbRestartCondition"></param>
        /// <param name="dbInt1"></param>
        /// <param name="dbInt2"></param>
        /// <param name="dbInt3"></param>
        /// <param name="dbInt4"></param>
        /// <param name="dbInt5"></param>
        /// <param name="dbExecuteAtCondition"></param>
        /// <param name="dbLong1"></param>
        /// <param name="dbLong2"></param>
        /// <param name="dbLong3"></param>
        /// <param name="dbInt6"></param>
        /// <param name="dbInt7"></param>
        /// <param name="dbLong4"></param>
        public CommandStep(int dbCommandProcessId, int dbCommandStepNo, int dbCommandType,
            int dbCommandState, int dbRestartCondition, int dbInt1, int dbInt2, int dbInt3,
            int dbInt4, int dbInt5, int dbExecuteAtCondition, long dbLong1, long dbLong2, long dbLong3,
            int dbInt6, int dbInt7, long dbLong4)
        {
            this.CommandProcessId = dbCommandProcessId;
            this.CommandStepNo = dbCommandStepNo;
            // The enum cast accepts any integer. A value with no named member is kept as it is,
            // not rejected.
            this.CommandType = (COMMAND_STEP_TYPE)dbCommandType;
            this.CommandState = (COMMAND_STATE)dbCommandState;
            this.RestartCondition = dbRestartCondition;
            this.Int1 = dbInt1;
            this.Int2 = dbInt2;
            this.Int3 = dbInt3;
            this.Int4 = dbInt4;
            this.Int5 = dbInt5;
            this.Long1 = dbLong1;
            this.Long2 = dbLong2;
            this.Long3 = dbLong3;
            // ExecuteAtCondition is the eleventh constructor parameter, between Int5 and Long1,
            // not next to RestartCondition.
            this.ExecuteAtCondition = dbExecuteAtCondition;
            this.Int6 = dbInt6;
            this.Int7 = dbInt7;
            this.Long4 = dbLong4;
        }

        /// <summary>
        /// Gets or sets the command process id
        /// </summary>
        public int CommandProcessId
        {
            get { return commandProcessId; }
            set { commandProcessId = value; }
        }

        /// <summary>
        /// Gets or sets the command step no.
        /// </summary>
        public int CommandStepNo
        {
            get { return commandStepNo; }
            set { commandStepNo = value; }
        }

        /// <summary>
        /// Gets or sets the command type
        /// </summary>
        public COMMAND_STEP_TYPE CommandType
        {
            get { return commandType; }
            set { commandType = value; }
        }

        /// <summary>
        /// Gets ore sets the command state
        /// </summary>
        public COMMAND_STATE CommandState
        {
            get { return commandState; }
            set { commandState = value; }
        }

        /// <summary>
        /// Gets or sets the restart condition
        /// </summary>
        public int RestartCondition
        {
            get { return restartCondition; }
            set { restartCondition = value; }
        }

        /// <summary>
        /// Gets or sets int1
        /// </summary>
        public int Int1
        {
            get { return int1; }
            set { int1 = value; }
        }

        /// <summary>
        /// Gets or sets int2
        /// </summary>
        public int Int2
        {
            get { return int2; }
            set { int2 = value; }
        }

        /// <summary>
        /// Gets or sets int3
        /// </summary>
        public int Int3
        {
            get { return int3; }
            set { int3 = value; }
        }

        /// <summary>
        /// Gets or sets int4
        /// </summary>
        public int Int4
        {
            get { return int4; }
            set { int4 = value; }
        }

        /// <summary>
        /// Gets or sets int5
        /// </summary>
        public int Int5
        {
            get { return int5; }
            set { int5 = value; }
        }

        /// <summary>
        /// Gets or sets int6
        /// </summary>
        public int Int6
        {
            get { return int6; }
            set { int6 = value; }
        }

        /// <summary>
        /// Gets or sets int7
        /// </summary>
        public int Int7
        {
            get { return int7; }
            set { int7 = value; }
        }

        /// <summary>
        /// Gets or sets the time
        /// </summary>
        public DateTime Time
        {
            get { return time; }
            set { time = value; }
        }

        /// <summary>
        /// Gets or sets the execute at condition
        /// </summary>
        public int ExecuteAtCondition
        {
            get { return executeAtCondition; }
            set { executeAtCondition = value; }
        }

        /// <summary>
        /// Gets or sets long1
        /// </summary>
        public long Long1
        {
            get { return long1; }
            set { long1 = value; }
        }

        /// <summary>
        /// Gets or sets long2
        /// </summary>
        public long Long2
        {
            get { return long2; }
            set { long2 = value; }
        }

        /// <summary>
        /// Gets or sets long3
        /// </summary>
        public long Long3
        {
            get { return long3; }
            set { long3 = value; }
        }

        /// <summary>
        /// Gets or sets long4
        /// </summary>
        public long Long4
        {
            get { return long4; }
            set { long4 = value; }
        }

        /// <summary>
        /// Returns a clone of this command step.
        /// </summary>
        /// <returns></returns>
        public CommandStep clone()
        {
            // Arguments must follow the constructor's parameter order. Many of them are ints, so a
            // swap would still compile and silently exchange values. All fields copied are value
            // types, so the copy shares nothing with the original.
            CommandStep clonedStep = new CommandStep(this.CommandProcessId, this.CommandStepNo, (int)this.CommandType,
                (int)this.CommandState, this.RestartCondition, this.Int1,
                this.Int2, this.Int3, this.Int4, this.Int5,
                this.ExecuteAtCondition, this.Long1, this.Long2, this.Long3,
                this.Int6, this.Int7, this.Long4);
            clonedStep.Time = this.Time;
            return clonedStep;

        }
    }
}

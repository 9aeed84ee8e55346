using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    // class for program lines yet not in operation
    public class Default_programline_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        private static Default_programline_BW instance = null;
        /// <summary>
        /// Separate lock object guarding lazy creation of the singleton.
        /// </summary>
        private static object instanceLock = new object();

        // Default_programline for program lines yet not in operation (e.g. those after a breakdown)
        private ProgramLine m_default_programline;

        // Our survivalset
        private PersistentProgramLineState m_persistentState;

        // The tuborg clock is ticking
        private DateTime m_started;

        // Whether the programline is allowed to run
        private bool m_shouldBeRunning = true;

        /// <summary>
        /// The private constructor forces all access through Instance.
        /// </summary>
        private Default_programline_BW() { }

        /// <summary>
        /// Property for singleton pattern access
        /// </summary>
        private PersistentProgramLineState PersistentProgramLineStateObject
        {
            get
            {
                return m_persistentState;
            }
            set
            {
                m_persistentState = value;
            }
        }

        /// <summary>
        /// Property for singleton pattern access for PersistentProgramProcessNumber
        /// </summary>
        private int PersistentProgramProcessNumber
        {
            get
            {
                // These accessors dereference m_persistentState. PersistentProgramLineStateObject
                // must be assigned first, as initPersistentState does, or they throw
                // NullReferenceException.
                return m_persistentState.ProgramProcessNumber;
            }
            set
            {
                m_persistentState.ProgramProcessNumber = value;
            }
        }

        /// <summary>
        /// Property for singleton pattern access for PersistentStepNumber
        /// </summary>
        private int PersistentStepNumber
        {
            get
            {
                return m_persistentState.StepNumber;
            }
            set
            {
                m_persistentState.StepNumber = value;
            }
        }

        /// <summary>
        /// Property for singleton pattern access for PersistentTupleState
        /// </summary>
        private PERSISTENT_PROGRAMLINE_TUPLE_STATE PersistentTupleState
        {
            get
            {
                return m_persistentState.TupleState;
            }
            set
            {
                m_persistentState.TupleState = value;
            }
        }

        private PersistentProgramLineState PersistentProgramLineStateObject_update
        {
            get
            {
                return m_persistentState;
            }
            set
            {
                    // Unlike PersistentProgramLineStateObject, assigning this property also
                    // updates the database row. initPersistentState assigns it only after the
                    // tuple state, process and step numbers are filled in, so the stored row
                    // carries them.
                    m_persistentState = value;
                    // Insert in db - update
                    PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(m_persistentState);
            }
        }

        private int PersistentMinutesUsed
        {
            get
            {
                // Minutes used are kept in the generic Int1 slot of the persisted state.
                return m_persistentState.Int1;
            }
            set
            {
                m_persistentState.Int1 = value;
            }
        }

        /// <summary>
        /// Returns unique instance of the line class
        /// </summary>
        public static Default_programline_BW Instance
        {
            get
            {
                // locking the instance
                lock (instanceLock)
                {
                    // Inside the lock, so concurrent first accesses still create only one
                    // instance.
                    if (instance == null)
                    {
                        instance = new Default_programline_BW();
                    }

                    return instance;
                }
            }
        }

        /// <summary>
        /// A program line starts to executing here
        /// </summary>
        /// <param name="programLine">This object will be the default-programline</param>
        public void execute(ProgramLine programLine)
        {
        }

        /// <summary>
        /// This stops the currently executing programline by
        /// stoping all programline level timers
        /// </summary>
        public void stopExecuting()
        {
        }

        /// <summary>
        /// Resumes the programline after execute() has been called
        /// </summary>
        public void resumeExecuting()
        {
        }

        public void reset()
        {
        }

        /// <summary>
        /// Resumes program line after breakdown by performing operations necessary of the specific programline class
        /// Called from the program interpreter
        /// </summary>
        /// <param name="oldstate">Program state object</param>
        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
        }

        /// <summary>
        /// Creates and inserts a new programlinestate object in holder
        /// and in database
        /// </summary>
        private void initPersistentState()
        {
            // Make new ...
            PersistentProgramLineStateObject = new PersistentProgramLineState();

            // Set tuple state
            PersistentTupleState = PERSISTENT_PROGRAMLINE_TUPLE_STATE.AC_EXECUTING;

            // Set program number
            PersistentProgramProcessNumber = m_default_programline.FK_ProgramProcess_Number;

            // Set id
            PersistentStepNumber = m_default_programline.StepNumber;

            // Set time
            m_started = System.DateTime.Now;

            // Insert in db
            PersistentProgramLineStateObject_update=PersistentProgramLineStateObject;

            // Insert to persistence vector and hashtable
            ProgramInterpreter.Instance.saveProgramState(PersistentProgramLineStateObject);
        }

        private void informgui(PROGRAMLINE_STATUS_MESSAGE programlineStatusMsg, int actual, int setPoint, int sectionId)
        {
            OperationMessage opMsg = null;
            // The start time sent to the GUI is m_started, which initPersistentState sets.
            opMsg = new OperationMessage(m_started, ProgramLineType.STRATEGY, programlineStatusMsg, m_default_programline.FK_ProgramProcess_Number, m_default_programline.StepNumber, m_default_programline.ScaleId, (AgitatorSpeed)m_default_programline.AnalogAgitatorSpeed, 0, 0, 0);
            opMsg.Actual = actual;
            opMsg.SetPoint = setPoint;
            opMsg.SectionId = sectionId;
            ClientServiceAgent.Instance.programLineStatus(opMsg);
        }
        
        /// <summary>
        /// Execute IOMsg based on shouldbeRunning being true
        /// </summary>
        /// <param name="msg">IOMsg to execute</param>
        private void executeThisIOMsg(IOMsg msg)
        {
            // We throw an exception if we should not be running
            if (m_shouldBeRunning)
            {
                // The IO message is sent only while m_shouldBeRunning is true. Otherwise the
                // caller gets a StopProgramLineException and nothing is executed.
                ExecuteIOMsg.Instance.executeIOMsg(msg);
            }
            else
            {
                throw new StopProgramLineException("System stopped or failure", null);
            }            
        }

        /// <summary>
        /// Creates a HardAlarm instance
        /// </summary>
        /// <param name="hardAlarmDescription">HardAlarmDescription for the instance</param>
        /// <param name="hardAlarmType">HardAlarmType for the instance</param>
        /// <param name="int1">Integer1 for the instance to create</param>
        /// <param name="int2">Integer2 for the instance to create</param>
        /// <param name="int3">Integer3 for the instance to create</param>
        /// <param name="string1">String for the instance to create</param>
        /// <returns>The created instance of a hardalarm</returns>
        private HardAlarm createHardAlarmInstance(HARD_ALARM_DESCRIPTION hardAlarmDescription, HARD_ALARM_TYPE hardAlarmType, int int1, int int2, int int3, string string1)
        {
            // Create the object
            HardAlarm hardAlarm = new HardAlarm();

            // Fill it up
            hardAlarm.ActualTime = System.DateTime.Now;
            hardAlarm.AlarmDescription = hardAlarmDescription;
            hardAlarm.AlarmStatus = HARD_ALARM_STATUS.ACTIVE;
            hardAlarm.AlarmType = hardAlarmType;
            hardAlarm.ProgramTime = ProgramClock.Instance.getTime();
            // No scale is passed in, so ScaleId is always 0; alarm details go in Int1 to Int3 and
            // String1.
            hardAlarm.ScaleId = 0;
            hardAlarm.Int1 = int1;
            hardAlarm.Int2 = int2;
            hardAlarm.Int3 = int3;
            hardAlarm.String1 = string1;

            return hardAlarm;
        }

        /// <summary>
        /// Logs an event with the current time and sectionId in the db
        /// </summary>
        /// <param name="entryType">The event type as from LOGEVENT_ENTRY_TYPE</param>
        /// <param name="minutes">Number of minutes for the process</param>
        /// <param name="sectionId">Id of the section for the process</param>
        private void logEvent(LOGEVENT_ENTRY_TYPE entryType, int minutes, int sectionId)
        {
            LogEvent logEvent = new LogEvent();

            // Assigning values
            logEvent.DatoTid = DateTime.Now;
            logEvent.LogGroup = LOGEVENT_LOG_GROUP.PROGRAM_PROCESS_EVENT;
            logEvent.ProgramProcessNo = m_default_programline.FK_ProgramProcess_Number;
            logEvent.StepNo = m_default_programline.StepNumber;
            // The slot order differs from the parameter order: sectionId goes to Int1 and minutes
            // to Int2.
            logEvent.Int1 = sectionId;
            logEvent.Int2 = minutes;
            logEvent.LogEntryType = entryType;

            // Insert to logevent holder
            LogEventHolder.Instance.insertLogEventDB(logEvent);
        }

        /// <summary>
        /// This is called when there is a signal from the Alarm Observer object
        /// </summary>
        /// <param name="softAlarm">The relevant alarm-object</param>
        public void softAlarm(SoftAlarm softAlarm)
        {
        }

        /// <summary>
        /// This is called when there is a signal from the Alarm Observer object
        /// </summary>
        /// <param name="hardAlarm">The relevant alarm-object</param>
        public void hardAlarm(HardAlarm hardAlarm)
        {
        }

        /// <summary>
        /// This is called when there is a signal from the Alarm Observer object
        /// </summary>
        /// <param name="hardAlarm">The relevant alarm-object</param>
        public void hardAlarmReset(HardAlarm hardAlarm)
        {
        }

        /// <summary>
        /// This is called when there is a signal from the SoftAlarmController
        /// </summary>
        /// <param name="softAlarm">The relevant alarm object</param>
        public void softAlarmReset(SoftAlarm softAlarm)
        {
        }

        public void setPointChanged(int setPoint)
        {
        }

        public int getSetPoint()
        {
            return 0;
        }

    }
}

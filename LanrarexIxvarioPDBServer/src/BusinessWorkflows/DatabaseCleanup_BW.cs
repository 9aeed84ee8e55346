/*
 * Runs the database cleanup step of a program as one lazily created shared instance. execute saves
 * a persistent step state marked as started, then cleanupDatabase calls a fixed sequence of
 * cleanup routines on the holder singletons, each guarded by the cleanupPaused flag. The first
 * routine that reports failure raises a database cleanup hard alarm and ends the run, and an
 * exception does the same through createHardAlarmObject. When the sequence finishes without a
 * pause, the persistent state is set to done and the program interpreter is told the line is
 * finished. stopExecuting and reset only set the pause flag, and resumeExecuting reloads the step
 * and reruns the whole sequence from its first routine.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Per-run data lives in instance fields shared by execute, the pause and resume methods and
    /// the logging helpers, so this single instance tracks one cleanup run at a time.
    /// </summary>
    public class DatabaseCleanup_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {

        /// <summary>
        /// Created on the first read of Instance and returned on every later read.
        /// </summary>
        private static DatabaseCleanup_BW instance;
        /// <summary>
        /// The program line being run, set by execute or resumeExecuting. informgui and logEvent
        /// dereference it, so it must be set before cleanupDatabase runs.
        /// </summary>
        private DatabaseCleaner m_DatabaseCleaner;
        /// <summary>
        /// Start time sent with every GUI status message. It is reset on both execute and resume,
        /// so after a resume it holds the resume time.
        /// </summary>
        private DateTime m_started;
        /// <summary>
        /// In-memory copy of the step state. Its State moves from started to suspended or done, and
        /// updatePersistentProgramLineState writes the whole object.
        /// </summary>
        private PersistentProgramLineState m_PersistentProgramLineState;
        /// <summary>
        /// Pause request flag. cleanupDatabase reads it before each routine, so setting it stops
        /// the sequence between routines, never inside one.
        /// </summary>
        private bool cleanupPaused;

        /// <summary>
        /// Private so that instances come only from Instance.
        /// </summary>
        private DatabaseCleanup_BW()
            : base()
        {
        }

        public static DatabaseCleanup_BW Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DatabaseCleanup_BW();
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns false after a failed routine or an exception, and true otherwise, including when
        /// a pause skipped the remaining routines. For example, if the flag is set while the third
        /// routine runs, routines four onward are skipped, the state is not marked done and true is
        /// returned, so callers also test cleanupPaused before reporting the line as done.
        /// </summary>
        private bool cleanupDatabase()
        {
            // Both calls sit before the try, so an exception here reaches the caller uncaught, and
            // the thread priority has not been raised yet.
            informgui(PROGRAMLINE_STATUS_MESSAGE.DATABASE_CLEANUP_STARTED);
            logEvent(LOGEVENT_ENTRY_TYPE.DATABASE_CLEANUP_STARTED);

            // Set thread priority to highest
            ChangeThreadPriority_BC.Instance.enteringCriticalCalculation();

            // The finally block restores normal priority on every exit, including each early
            // return false and the catch path.
            try
            {
                if (!cleanupPaused)
                {
                    // Runs first, and the console line records the time each routine ends.
                    bool logEventok = LogEventHolder.Instance.cleanupLogEvent();
                    Console.WriteLine("Slut LogEvent: " + DateTime.Now.ToLongTimeString());
                    if (!logEventok)
                    {
                        // Failure alarms carry a fresh unique id, program time and clock time,
                        // with zeros in the remaining numeric fields.
                        HardAlarm hardAlarm = new HardAlarm(
                            UniqueIdCreater.Instance.getUniqueId(),
                            HARD_ALARM_TYPE.NO_ALARM_RELATED, HARD_ALARM_DESCRIPTION.DATABASE_CLEANUP_ERROR,
                            0, HARD_ALARM_STATUS.NEW_ALARM, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                            0, 0, 0, 0, 0, 0, 0);
                        AlarmController.Instance.systemHardAlarm(hardAlarm);
                        // Returning here leaves the persistent state as started or suspended,
                        // never done, and no later routine runs.
                        return false;
                    }
                }

                if (!cleanupPaused)
                {
                    // Scale values are cleaned before section values and before sections
                    // themselves.
                    bool scaleValueok = ScaleHolder.Instance.cleanupScaleValues();
                    Console.WriteLine("Slut ScaleValues: " + DateTime.Now.ToLongTimeString());
                    if (!scaleValueok)
                    {
                        HardAlarm hardAlarm = new HardAlarm(
                            UniqueIdCreater.Instance.getUniqueId(),
                            HARD_ALARM_TYPE.NO_ALARM_RELATED, HARD_ALARM_DESCRIPTION.DATABASE_CLEANUP_ERROR,
                            0, HARD_ALARM_STATUS.NEW_ALARM, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                            0, 0, 0, 0, 0, 0, 0);
                        AlarmController.Instance.systemHardAlarm(hardAlarm);
                        return false;
                    }
                }

                if (!cleanupPaused)
                {
                    // Section values are cleaned here, while the sections themselves are cleaned
                    // later by cleanupSection.
                    bool sectionValueok = SectionHolder.Instance.cleanupSectionValues();
                    Console.WriteLine("Slut SectonValues: " + DateTime.Now.ToLongTimeString());
                    if (!sectionValueok)
                    {
                        HardAlarm hardAlarm = new HardAlarm(
                            UniqueIdCreater.Instance.getUniqueId(),
                            HARD_ALARM_TYPE.NO_ALARM_RELATED, HARD_ALARM_DESCRIPTION.DATABASE_CLEANUP_ERROR,
                            0, HARD_ALARM_STATUS.NEW_ALARM, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                            0, 0, 0, 0, 0, 0, 0);
                        AlarmController.Instance.systemHardAlarm(hardAlarm);
                        return false;
                    }
                }
                
                if (!cleanupPaused)
                {
                    // Program process log is cleaned after scale and section values and before
                    // order and on/off logs.
                    bool logProgramProcessOK = LogProgramProcessHolder.Instance.cleanupLogProgramProcess();
                    Console.WriteLine("Slut LogProgramProcess: " + DateTime.Now.ToLongTimeString());
                    if (!logProgramProcessOK)
                    {
                        HardAlarm hardAlarm = new HardAlarm(
                            UniqueIdCreater.Instance.getUniqueId(),
                            HARD_ALARM_TYPE.NO_ALARM_RELATED, HARD_ALARM_DESCRIPTION.DATABASE_CLEANUP_ERROR,
                            0, HARD_ALARM_STATUS.NEW_ALARM, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                            0, 0, 0, 0, 0, 0, 0);
                        AlarmController.Instance.systemHardAlarm(hardAlarm);
                        return false;
                    }
                }

                if (!cleanupPaused)
                {
                    // Order log follows the program process log in the fixed order.
                    bool logOrderOK = LogOrderHolder.Instance.cleanupLogOrder();
                    Console.WriteLine("Slut LogOrder: " + DateTime.Now.ToLongTimeString());
                    if (!logOrderOK)
                    {
                        HardAlarm hardAlarm = new HardAlarm(
                            UniqueIdCreater.Instance.getUniqueId(),
                            HARD_ALARM_TYPE.NO_ALARM_RELATED, HARD_ALARM_DESCRIPTION.DATABASE_CLEANUP_ERROR,
                            0, HARD_ALARM_STATUS.NEW_ALARM, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                            0, 0, 0, 0, 0, 0, 0);
                        AlarmController.Instance.systemHardAlarm(hardAlarm);
                        return false;
                    }
                }

                if (!cleanupPaused)
                {
                    // On/off log is the last log cleaned before the pen log.
                    bool logOnOffOK = LogOnOffHolder.Instance.cleanupLogOnOff();
                    Console.WriteLine("Slut LogOnOff: " + DateTime.Now.ToLongTimeString());
                    if (!logOnOffOK)
                    {
                        HardAlarm hardAlarm = new HardAlarm(
                            UniqueIdCreater.Instance.getUniqueId(),
                            HARD_ALARM_TYPE.NO_ALARM_RELATED, HARD_ALARM_DESCRIPTION.DATABASE_CLEANUP_ERROR,
                            0, HARD_ALARM_STATUS.NEW_ALARM, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                            0, 0, 0, 0, 0, 0, 0);
                        AlarmController.Instance.systemHardAlarm(hardAlarm);
                        return false;
                    }
                }

                if (!cleanupPaused)
                {
                    // Pen log cleanup runs before the pens themselves are cleaned.
                    bool penLogOK = PenLogHolder.Instance.cleanupPenLog();
                    Console.WriteLine("Slut PenLog: " + DateTime.Now.ToLongTimeString());
                    if (!penLogOK)
                    {
                        HardAlarm hardAlarm = new HardAlarm(
                            UniqueIdCreater.Instance.getUniqueId(),
                            HARD_ALARM_TYPE.NO_ALARM_RELATED, HARD_ALARM_DESCRIPTION.DATABASE_CLEANUP_ERROR,
                            0, HARD_ALARM_STATUS.NEW_ALARM, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                            0, 0, 0, 0, 0, 0, 0);
                        AlarmController.Instance.systemHardAlarm(hardAlarm);
                        return false;
                    }
                }
                
                if (!cleanupPaused)
                {
                    // Batch, its contents and its log entries are cleaned in one call, and this
                    // routine alone prints no end time.
                    bool batchConsistOfOK = BatchHolder.Instance.cleanupBatch_BatchConsistOf_LogBatch();
                    if (!batchConsistOfOK)
                    {
                        HardAlarm hardAlarm = new HardAlarm(
                            UniqueIdCreater.Instance.getUniqueId(),
                            HARD_ALARM_TYPE.NO_ALARM_RELATED, HARD_ALARM_DESCRIPTION.DATABASE_CLEANUP_ERROR,
                            0, HARD_ALARM_STATUS.NEW_ALARM, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                            0, 0, 0, 0, 0, 0, 0);
                        AlarmController.Instance.systemHardAlarm(hardAlarm);
                        return false;
                    }
                }
                
                if (!cleanupPaused)
                {
                    // The batch log table is cleaned after the combined batch routine.
                    bool logBatchOK = LogBatchHolder.Instance.cleanupLogBatch();
                    Console.WriteLine("Slut LogBatch: " + DateTime.Now.ToLongTimeString());
                    if (!logBatchOK)
                    {
                        HardAlarm hardAlarm = new HardAlarm(
                            UniqueIdCreater.Instance.getUniqueId(),
                            HARD_ALARM_TYPE.NO_ALARM_RELATED, HARD_ALARM_DESCRIPTION.DATABASE_CLEANUP_ERROR,
                            0, HARD_ALARM_STATUS.NEW_ALARM, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                            0, 0, 0, 0, 0, 0, 0);
                        AlarmController.Instance.systemHardAlarm(hardAlarm);
                        return false;
                    }
                }

                if (!cleanupPaused)
                {
                    // Second SectionHolder call in the sequence, after the value and log routines
                    // that precede it.
                    bool sectionOK = SectionHolder.Instance.cleanupSection();
                    Console.WriteLine("Slut Section: " + DateTime.Now.ToLongTimeString());
                    if (!sectionOK)
                    {
                        HardAlarm hardAlarm = new HardAlarm(
                            UniqueIdCreater.Instance.getUniqueId(),
                            HARD_ALARM_TYPE.NO_ALARM_RELATED, HARD_ALARM_DESCRIPTION.DATABASE_CLEANUP_ERROR,
                            0, HARD_ALARM_STATUS.NEW_ALARM, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                            0, 0, 0, 0, 0, 0, 0);
                        AlarmController.Instance.systemHardAlarm(hardAlarm);
                        return false;
                    }
                }

                if (!cleanupPaused)
                {
                    // Pens are cleaned after the pen log and sections.
                    bool penok = PenHolder.Instance.cleanupPen();
                    Console.WriteLine("Slut Pen: " + DateTime.Now.ToLongTimeString());
                    if (!penok)
                    {
                        HardAlarm hardAlarm = new HardAlarm(
                            UniqueIdCreater.Instance.getUniqueId(),
                            HARD_ALARM_TYPE.NO_ALARM_RELATED, HARD_ALARM_DESCRIPTION.DATABASE_CLEANUP_ERROR,
                            0, HARD_ALARM_STATUS.NEW_ALARM, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                            0, 0, 0, 0, 0, 0, 0);
                        AlarmController.Instance.systemHardAlarm(hardAlarm);
                        return false;
                    }
                }
                
                if (!cleanupPaused)
                {
                    // Sow cleanup also goes through PenHolder, and its result reuses the name
                    // penok in a separate block scope.
                    bool penok = PenHolder.Instance.cleanupSow();
                    Console.WriteLine("Slut Sow: " + DateTime.Now.ToLongTimeString());
                    if (!penok)
                    {
                        HardAlarm hardAlarm = new HardAlarm(
                            UniqueIdCreater.Instance.getUniqueId(),
                            HARD_ALARM_TYPE.NO_ALARM_RELATED, HARD_ALARM_DESCRIPTION.DATABASE_CLEANUP_ERROR,
                            0, HARD_ALARM_STATUS.NEW_ALARM, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                            0, 0, 0, 0, 0, 0, 0);
                        AlarmController.Instance.systemHardAlarm(hardAlarm);
                        return false;
                    }
                }
                
                if (!cleanupPaused)
                {
                    // Transfer ids are the last routine before the state is marked done.
                    bool transferidok = TransferIdHolder.Instance.cleanupTransferId();
                    Console.WriteLine("Slut TransferId: " + DateTime.Now.ToLongTimeString());
                    if (!transferidok)
                    {
                        HardAlarm hardAlarm = new HardAlarm(
                            UniqueIdCreater.Instance.getUniqueId(),
                            HARD_ALARM_TYPE.NO_ALARM_RELATED, HARD_ALARM_DESCRIPTION.DATABASE_CLEANUP_ERROR,
                            0, HARD_ALARM_STATUS.NEW_ALARM, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                            0, 0, 0, 0, 0, 0, 0);
                        AlarmController.Instance.systemHardAlarm(hardAlarm);
                        return false;
                    }
                }
                
                if (!cleanupPaused)
                {
                    // Done is set only here, after every routine ran unpaused. If the write fails,
                    // updatePersistentProgramLineState raises an alarm but its result is ignored,
                    // so true is still returned.
                    m_PersistentProgramLineState.State = Convert.ToInt32(DATABASE_CLEANUP_STATE.CLEANUP_DONE);
                    updatePersistentProgramLineState();
                }
            }
            catch (Exception)
            {
                // Any exception from the routines or the state write becomes one alarm built with
                // scale id 0.
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(
                    HARD_ALARM_DESCRIPTION.DATABASE_CLEANUP_ERROR,
                    HARD_ALARM_TYPE.NO_ALARM_RELATED,
                    0
                    ));
                return false;
            }
            finally
            {
                // Return to normal thread priority
                ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
            }

            return true;
        }

        /// <summary>
        /// Writes the current in-memory state through the holder. A failed write raises a hard
        /// alarm and returns false, and success returns true.
        /// </summary>
        private bool updatePersistentProgramLineState()
        {
            Result result = PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(m_PersistentProgramLineState);
            if (!result.Succeed)
            {
                HardAlarm hardAlarm = new HardAlarm(
                    UniqueIdCreater.Instance.getUniqueId(),
                    HARD_ALARM_TYPE.NO_ALARM_RELATED, HARD_ALARM_DESCRIPTION.DATABASE_CLEANUP_ERROR,
                    0, HARD_ALARM_STATUS.NEW_ALARM, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                    0, 0, 0, 0, 0, 0, 0);
                AlarmController.Instance.systemHardAlarm(hardAlarm);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Entry point for a fresh run. It records the step as started, then runs the cleanup and
        /// reports the line done only if the run succeeded without a pause.
        /// </summary>
        public void execute(ProgramLine programLine)
        {
            m_started = DateTime.Now;
            // The cast throws if the program line is not a DatabaseCleaner.
            m_DatabaseCleaner = (DatabaseCleaner)programLine;

            m_PersistentProgramLineState = new PersistentProgramLineState();
            // Program process number and step number are kept in the state so resumeExecuting can
            // find this line again.
            m_PersistentProgramLineState.ProgramLineType = ProgramLineType.DATABASE_CLEANUP;
            m_PersistentProgramLineState.ProgramProcessNumber = m_DatabaseCleaner.FK_ProgramProcess_Number;
            m_PersistentProgramLineState.StepNumber = m_DatabaseCleaner.StepNumber;
            m_PersistentProgramLineState.State = Convert.ToInt32(DATABASE_CLEANUP_STATE.CLEANUP_STARTED);
            m_PersistentProgramLineState.TupleState = PERSISTENT_PROGRAMLINE_TUPLE_STATE.USED;
            // A failed write raises two alarms, one inside updatePersistentProgramLineState and
            // one in the else branch below.
            bool startprogramlineok = updatePersistentProgramLineState();
            // The interpreter receives the state whether or not the write succeeded.
            ProgramInterpreter.Instance.saveProgramState(m_PersistentProgramLineState);
            

            // Cleared before the run so a pause left over from an earlier run does not skip
            // routines.
            cleanupPaused = false;
            if (startprogramlineok)
            {
                // Start cleanup programline
                if (cleanupDatabase() && !cleanupPaused)
                {
                    ProgramInterpreter.Instance.programLineDone();
                }
            }
            else
            {
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(
                    HARD_ALARM_DESCRIPTION.DATABASE_CLEANUP_ERROR,
                    HARD_ALARM_TYPE.NO_ALARM_RELATED,
                    0
                    ));
            }
        }

        /// <summary>
        /// Marks the state suspended in memory only; nothing is written here. The state must
        /// already be set by execute, resumeExecuting or resumeAfterBreakdown, or the first line
        /// throws.
        /// </summary>
        public void stopExecuting()
        {
            m_PersistentProgramLineState.State = Convert.ToInt32(DATABASE_CLEANUP_STATE.CLEANUP_SUSPENDED);
            cleanupPaused = true;
        }

        /// <summary>
        /// Rebuilds the step from stored data and reruns the full sequence from its first routine,
        /// since no per-routine progress is kept.
        /// </summary>
        public void resumeExecuting()
        {
            m_started = DateTime.Now;
            // Uses the process and step numbers of the state currently held, so that state must be
            // set before this call.
            ProgramProcess programprocess = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(m_PersistentProgramLineState.ProgramProcessNumber).EntityObject;
            // The program line is looked up in the process's line table by step number.
            m_DatabaseCleaner = (DatabaseCleaner)programprocess.ProgramLineHT[m_PersistentProgramLineState.StepNumber];
            // Only after the line is found is the held state replaced by the one read from the
            // holder.
            m_PersistentProgramLineState = (PersistentProgramLineState)PersistentProgramLineStateHolder.Instance.getPersistentProgramLineState().EntityObject;

            cleanupPaused = false;
            if (cleanupDatabase() && !cleanupPaused)
            {
                ProgramInterpreter.Instance.programLineDone();
            }
        }

        /// <summary>
        /// Sets only the pause flag, so a running sequence stops at its next check. The state is
        /// left unchanged.
        /// </summary>
        public void reset()
        {
            cleanupPaused = true;
        }

        /// <summary>
        /// Only stores the saved state and starts nothing; resumeExecuting later reads its process
        /// and step numbers.
        /// </summary>
        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
            m_PersistentProgramLineState = oldstate;
        }

        #region IAlarmObserver Members

        public void softAlarm(SoftAlarm softAlarm)
        {
        }

        public void hardAlarm(HardAlarm hardAlarm)
        {
        }
        #endregion

        public void hardAlarmReset(HardAlarm hardAlarm)
        {
        }

        public void softAlarmReset(SoftAlarm softAlarm)
        {
        }

        #region ISetPointObserver Members

        public void setPointChanged(int setPoint)
        {
        }

        /// <summary>
        /// Always returns 0.
        /// </summary>
        public int getSetPoint()
        {
            return new int();
        }

        #endregion ISetPointObserver Members

        #region Client messages
        /// <summary>
        /// Sends a status message built from the current program line's process, step, scale and
        /// agitator speed, so m_DatabaseCleaner must be set.
        /// </summary>
        private void informgui(PROGRAMLINE_STATUS_MESSAGE programlineStatusMsg)
        {
            OperationMessage operationMessage = null;

            operationMessage = new OperationMessage(
                this.m_started,
                ProgramLineType.DATABASE_CLEANUP,
                programlineStatusMsg,
                this.m_DatabaseCleaner.FK_ProgramProcess_Number,
                this.m_DatabaseCleaner.StepNumber,
                this.m_DatabaseCleaner.ScaleId,
                (AgitatorSpeed)this.m_DatabaseCleaner.AnalogAgitatorSpeed,
                0,
                0,
                0);
            
            // The message goes to the clients through the client service agent.
            ClientServiceAgent.Instance.programLineStatus(operationMessage);
        }

        /// <summary>
        /// Logger hændelser om oprydning i logfiler og scala, sektion og brokføringsfilerne.
        /// </summary>
        private void logEvent(LOGEVENT_ENTRY_TYPE message)
        {
            // Builds an event entry tied to the current process, step and scale and inserts it
            // into the database.
            LogEvent logEvent = new LogEvent();
            logEvent.DatoTid = DateTime.Now;
            logEvent.LogGroup = LOGEVENT_LOG_GROUP.EVENT;
            logEvent.ProgramProcessNo = this.m_DatabaseCleaner.FK_ProgramProcess_Number;
            // Looks up the line's scale and casts its entity, so the scale id must resolve to a
            // Scale or this line throws.
            logEvent.ScaleActualWeight = ((Scale)ScaleHolder.Instance.getScale(this.m_DatabaseCleaner.ScaleId).EntityObject).ActualContentKg;
            logEvent.ScaleNo = this.m_DatabaseCleaner.ScaleId;
            logEvent.StepNo = this.m_DatabaseCleaner.StepNumber;
            logEvent.LogEntryType = message;
            LogEventHolder.Instance.insertLogEventDB(logEvent);
        }
        #endregion Client messages

        #region Create objects
        /// <summary>
        /// Metoden opretter et alarm objekt med værdier som passer medelelsen.
        /// </summary>
        /// <returns>Alarm objekt</returns>
        private HardAlarm createHardAlarmObject(
            HARD_ALARM_DESCRIPTION hardAlarmDescription, HARD_ALARM_TYPE hardAlarmType, int scaleId)
        {
            // Unlike the alarms built in cleanupDatabase, this one takes ActualTime from
            // DateTime.Now and sets no unique id here.
            HardAlarm mixError = new HardAlarm();
            mixError.ActualTime = DateTime.Now;
            mixError.AlarmDescription = hardAlarmDescription;
            mixError.AlarmStatus = HARD_ALARM_STATUS.NEW_ALARM;
            mixError.AlarmType = hardAlarmType;
            mixError.ProgramTime = ProgramClock.Instance.getTime();
            mixError.ScaleId = scaleId;
            return mixError;
        }
        #endregion Create objects
    }
}

/*
 * Runs one synchronization step of a program as a single shared instance: it can mark a numbered
 * reference as set for others, and it can wait for a reference, local or on another process
 * controller, to be set and then clear it. performSynchronization drives the step and is reached
 * through execute, or through resumeExecuting after a stop or after resumeAfterBreakdown has
 * restored the fields. Progress is kept in a PersistentProgramLineState whose flags are saved
 * after each sub-step, so a rerun skips the parts already done. A stop request is polled inside
 * the loops and ends the step through StopProgramLineException. Failures end in hard alarms and
 * file logging rather than propagating.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public class Synchronization_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        /*
         * *********************************
         * ** Singleton implementation
         * ******************
         */
        private static Synchronization_BW instance = null;
        private static object instanceLock = new object();
        private Synchronization_BW()
        {
        }

        /// <summary>
        /// The lock is taken on every read, so only one instance is ever created even when several
        /// threads read this at the same time.
        /// </summary>
        public static Synchronization_BW Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new Synchronization_BW();
                    }
                    return instance;
                }
            }
        }

        Synchronization m_programLine = null;
        /// <summary>
        /// Bool1 records that the awaited reference was seen set, Bool2 that it was cleared, Bool3
        /// that the reference was set, Bool4 that the wait log entry was written; Long1 holds the
        /// step's start time in ticks.
        /// </summary>
        PersistentProgramLineState m_persistentProgramLineState = null;
        SYNCHRONIZATION_STATE m_state = SYNCHRONIZATION_STATE.SYNCHRONIZATION_STARTING;
        /// <summary>
        /// Polled by the set and wait steps; within this class only stopExecuting clears it, and
        /// execute and resumeExecuting set it again.
        /// </summary>
        private Boolean m_shouldBeRunning;

        /// <summary>
        /// Copies the new state into the persistent record as an int; pass false when a later save
        /// will write the record anyway, as setReference does.
        /// </summary>
        public void stateChanged(SYNCHRONIZATION_STATE newState, Boolean saveToDatabase)
        {
            Console.WriteLine(newState);
            this.m_state = newState;
            this.m_persistentProgramLineState.State = (int)m_state;
            if (saveToDatabase)
            {
                savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
            }
        }

        
        /// <summary>
        /// Creates and saves a new persistent record only when none is held, so on a resume the
        /// restored record and its flags decide which sub-steps run again. Only a normal finish
        /// clears the fields and calls programLineDone; an exception leaves them in place for
        /// resumeExecuting.
        /// </summary>
        private void performSynchronization(ProgramLine programLine)
        {
            this.m_state = SYNCHRONIZATION_STATE.SYNCHRONIZATION_STARTING;
            
            this.m_programLine = (Synchronization)programLine;

            if (this.m_persistentProgramLineState == null)
            {
                this.m_persistentProgramLineState = new PersistentProgramLineState(PERSISTENT_PROGRAMLINE_TUPLE_STATE.RUNNING, this.m_programLine.Type, (int)m_state, this.m_programLine.FK_ProgramProcess_Number, this.m_programLine.StepNumber, this.m_programLine.ScaleId);
                // The start time is stored once and reused as the timestamp of every GUI message,
                // so messages after a resume still carry the original start.
                this.m_persistentProgramLineState.Long1 = Clock.Instance.getTime().Ticks;
                ProgramInterpreter.Instance.saveProgramState(this.m_persistentProgramLineState);
            }

            // set reference
            if ((this.m_programLine.SetRefNo > 0) && (!this.m_persistentProgramLineState.Bool3))
            {
                this.setReference(this.m_programLine.SetRefNo);
            }

            // wait for reference
            if (m_programLine.WaitForRefNo > 0)
            {
                this.waitForReference(m_programLine.WaitForRefNo, this.m_programLine.ProcessControllerNo);
            }

            // Clearing here means the next execute starts with a fresh persistent record.
            this.m_programLine = null;
            this.m_persistentProgramLineState = null;
            this.m_state = SYNCHRONIZATION_STATE.SYNCHRONIZATION_STARTING;
            ProgramInterpreter.Instance.programLineDone();
        }

        /// <summary>
        /// Four persisted checkpoints (log written, reference seen set, reference cleared, plus the
        /// state) let a resumed run skip finished parts; each is saved before moving on.
        /// </summary>
        private void waitForReference(int referenceNo, int processControllerId)
        {
            // inform GUI
            OperationMessage operationMessage = new OperationMessage(new DateTime(this.m_persistentProgramLineState.Long1), this.m_programLine.Type, PROGRAMLINE_STATUS_MESSAGE.WAIT_FOR_REF_IN_PROGRAM_STARTING, this.m_programLine.FK_ProgramProcess_Number, this.m_programLine.StepNumber, this.m_programLine.ScaleId, this.m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
            operationMessage.ReferenceNo = referenceNo;
            operationMessage.RemotePcId = processControllerId;
            informGui(operationMessage);

            // Saved at once so a restart shows the step as waiting.
            stateChanged(SYNCHRONIZATION_STATE.WAITING_FOR_REF, true);


            // insert log message
            if (!this.m_persistentProgramLineState.Bool4)
            {
                LogEvent logEvent = new LogEvent(LOGEVENT_ENTRY_TYPE.ENTRY_WAIT_FOR_REF_REQUEST, LOGEVENT_LOG_GROUP.LOG_GROUP_PROGRAM, 0, this.m_programLine.FK_ProgramProcess_Number, this.m_programLine.StepNumber, 0);
                logEvent.Int1 = referenceNo;
                logEvent.Int2 = processControllerId;
                this.saveLogEventToDatabase(logEvent);
                this.m_persistentProgramLineState.Bool4 = true;
                savePersistentProgramLineStateToDatabase(this.m_persistentProgramLineState);
            }

            // check if referenceNo has been set
            Boolean referenceSet = this.m_persistentProgramLineState.Bool1;
            // Starting one minute in the past makes the first remote check happen at once, since
            // 60 seconds already exceeds the 3 second interval.
            DateTime lastControl = DateTime.Now.Subtract(new TimeSpan(0, 1, 0));
            while (!referenceSet)
            {
                // Checked on every pass, so a stop takes effect within about one 100 ms sleep.
                if (!m_shouldBeRunning)
                {
                    throw new StopProgramLineException("m_shouldBeRunning == false");
                }
                // If is a remote.
                if (processControllerId != ProcessControllerHolder.Instance.ThisMachine.Id)
                {
                    // Every 3 seconds makes a call to the remote pc.
                    if (DateTime.Now.Subtract(lastControl).TotalSeconds >= 3)
                    {
                        lastControl = DateTime.Now;
                        referenceSet = PDBServiceAgent.Instance.checkRemoteReference(processControllerId, referenceNo);
                    }
                    else
                    {
                        // Between remote calls the loop just sleeps and goes round again.
                        referenceSet = false;
                    }
                }
                else
                {
                    referenceSet = ReferenceHolder.Instance.checkReference(referenceNo).IsSet;
                }
                if (!referenceSet)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            // Persisting the flag before clearing means a restart after this point goes straight
            // to the clear loop.
            this.m_persistentProgramLineState.Bool1 = true;
            savePersistentProgramLineStateToDatabase(this.m_persistentProgramLineState);

            // clear reference (only if it has not been cleared during the last execution)
            Boolean referenceCleared = this.m_persistentProgramLineState.Bool2;
            while (!referenceCleared)
            {
                if (!m_shouldBeRunning)
                {
                    throw new StopProgramLineException("m_shouldBeRunning == false");
                }
                // Make a call to the remote pc, or clear the reference.
                if (processControllerId != ProcessControllerHolder.Instance.ThisMachine.Id)
                {
                    // Unlike the check loop, the remote clear is retried every 100 ms with no 3
                    // second spacing.
                    referenceCleared = PDBServiceAgent.Instance.clearRemoteReference(processControllerId, referenceNo);
                }
                else
                {
                    referenceCleared = ReferenceHolder.Instance.clearReference(referenceNo);
                }
                if (!referenceCleared)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            this.m_persistentProgramLineState.Bool2 = true;
            savePersistentProgramLineStateToDatabase(this.m_persistentProgramLineState);
        }

        /// <summary>
        /// Runs only when Bool3 is false, and sets Bool3 in the same update that writes the
        /// reference, so reference and flag are saved by one call.
        /// </summary>
        private void setReference(int referenceNo)
        {
            // inform GUI
            OperationMessage operationMessage = new OperationMessage(new DateTime(this.m_persistentProgramLineState.Long1), this.m_programLine.Type, PROGRAMLINE_STATUS_MESSAGE.SET_REF_IN_PROGRAM_STARTING, this.m_programLine.FK_ProgramProcess_Number, this.m_programLine.StepNumber, this.m_programLine.ScaleId,this.m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
            operationMessage.ReferenceNo = referenceNo;
            informGui(operationMessage);

            stateChanged(SYNCHRONIZATION_STATE.ACTIVATING_REF, true);

            // The stop check comes after the GUI message and state save but before the reference
            // is touched, so a stop here leaves the reference unchanged.
            if (!m_shouldBeRunning)
            {
                throw new StopProgramLineException("m_shouldBeRunning == false");
            }

            // The reference is cloned and changed here, and only the update call below writes
            // RESPONDED (the status checkReference reads as set) back. If that update fails, the
            // holder's copy stays unchanged.
            Reference reference = ReferenceHolder.Instance.getReference(referenceNo).clone();
            reference.Status = REFERENCE_STATUS.RESPONDED;
            // Not saved here; the update call below writes the record with this state and Bool3.
            stateChanged(SYNCHRONIZATION_STATE.ACTIVATING_REF_FINISHED, false);
            this.m_persistentProgramLineState.Bool3 = true;
            if (!ReferenceHolder.Instance.updateReference_PersistentProgramLineState(reference, this.m_persistentProgramLineState))
            {
                throw new DatabaseErrorException("updateReference_PersistentProgramLineState failed");
            }
            // insert log message
            LogEvent logEvent2 = new LogEvent(LOGEVENT_ENTRY_TYPE.ENTRY_SET_REF_REQUEST, LOGEVENT_LOG_GROUP.LOG_GROUP_PROGRAM,0, this.m_programLine.FK_ProgramProcess_Number, this.m_programLine.StepNumber, 0);
            logEvent2.Int1 = referenceNo;
            saveLogEventToDatabase(logEvent2);
        }

        /// <summary>
        /// Raises a hard alarm before throwing; the DatabaseErrorException then reaches the catch
        /// in execute or resumeExecuting, which raises its own alarm and logs to file.
        /// </summary>
        private void saveLogEventToDatabase(LogEvent logEvent)
        {         
            Result result = LogEventHolder.Instance.insertLogEventDB(logEvent);
            if (!result.Succeed)
            {
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.HARD_ALARM_TYPE_DATABASE_ERROR, HARD_ALARM_DESCRIPTION.DATABASE_ERROR, this.m_programLine.ScaleId, HARD_ALARM_STATUS.HARD_ALARM_STATUS_NOT_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                throw new DatabaseErrorException("insertLogEventDB failed");
            }
        }

        /// <summary>
        /// Any failed save becomes a DatabaseErrorException, which stops the step at the current
        /// checkpoint.
        /// </summary>
        private void savePersistentProgramLineStateToDatabase(PersistentProgramLineState persistentProgramLineState)
        {
            Result result = PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(persistentProgramLineState);
            if (!result.Succeed)
            {
                throw new DatabaseErrorException("Update persistentProgramLineState failed");
            }
        }

        private void informGui(OperationMessage operationMessage)
        {
            ClientServiceAgent.Instance.programLineStatus(operationMessage);
        }

        #region ProgramLine_BW Members

        /// <summary>
        /// Entry point for a new line; every exception is caught here, so callers never see a
        /// failure and programLineDone is called only on success.
        /// </summary>
        public void execute(ProgramLine programLine)
        {
            // A StopProgramLineException is swallowed with no alarm, leaving m_programLine and the
            // persistent record set so resumeExecuting can continue from the saved flags.
            try
            {
                this.m_shouldBeRunning = true;
                this.performSynchronization(programLine);
            }
            catch (DatabaseErrorException e)
            {
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.HARD_ALARM_TYPE_DATABASE_ERROR, HARD_ALARM_DESCRIPTION.DATABASE_ERROR, this.m_programLine.ScaleId, HARD_ALARM_STATUS.HARD_ALARM_STATUS_NOT_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
            catch (StopProgramLineException)
            {
            }
            catch (RemotePDBServerOfflineException)
            {
                // An offline remote server gets its own alarm description and carries the process
                // controller number in the alarm.
                AlarmController.Instance.systemHardAlarm(
                    new HardAlarm(
                        UniqueIdCreater.Instance.getUniqueId(),
                        HARD_ALARM_TYPE.HARD_ALARM_TYPE_DATABASE_ERROR,
                        HARD_ALARM_DESCRIPTION.SYNCHRONIZATION_OFFLINE,
                        m_programLine.ScaleId,
                        HARD_ALARM_STATUS.HARD_ALARM_STATUS_NOT_RESET,
                        ProgramClock.Instance.getTime(),
                        Clock.Instance.getTime(),
                        0,
                        m_programLine.ProcessControllerNo,
                        0,
                        0,
                        0,
                        0,
                        0
                        )
                    );
            }
            catch (Exception e)
            {
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.HARD_ALARM_TYPE_DATABASE_ERROR, HARD_ALARM_DESCRIPTION.DATABASE_ERROR, this.m_programLine.ScaleId, HARD_ALARM_STATUS.HARD_ALARM_STATUS_NOT_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
        }

        /// <summary>
        /// Only sets the flag; the running step notices it at its next loop pass or at the stop
        /// check in setReference.
        /// </summary>
        public void stopExecuting()
        {
            // stop executing the current program line
            this.m_shouldBeRunning = false;
        }

        /// <summary>
        /// Reruns with the line and persistent record left by a stop or by resumeAfterBreakdown;
        /// because the record is not null, no new one is created and finished sub-steps are skipped
        /// through its flags.
        /// </summary>
        public void resumeExecuting()
        {
            try
            {
                this.m_shouldBeRunning = true;
                this.performSynchronization(this.m_programLine);                
            }
            catch (StopProgramLineException)
            {
            }
            catch (DatabaseErrorException e)
            {
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.HARD_ALARM_TYPE_DATABASE_ERROR, HARD_ALARM_DESCRIPTION.DATABASE_ERROR, this.m_programLine.ScaleId, HARD_ALARM_STATUS.HARD_ALARM_STATUS_NOT_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
            catch (RemotePDBServerOfflineException)
            {
                AlarmController.Instance.systemHardAlarm(
                    new HardAlarm(
                        UniqueIdCreater.Instance.getUniqueId(),
                        HARD_ALARM_TYPE.HARD_ALARM_TYPE_DATABASE_ERROR,
                        HARD_ALARM_DESCRIPTION.SYNCHRONIZATION_OFFLINE,
                        m_programLine.ScaleId,
                        HARD_ALARM_STATUS.HARD_ALARM_STATUS_NOT_RESET,
                        ProgramClock.Instance.getTime(),
                        Clock.Instance.getTime(),
                        0,
                        m_programLine.ProcessControllerNo,
                        0,
                        0,
                        0,
                        0,
                        0
                        )
                    );
            }
            catch (Exception e)
            {
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.HARD_ALARM_TYPE_DATABASE_ERROR, HARD_ALARM_DESCRIPTION.DATABASE_ERROR, this.m_programLine.ScaleId, HARD_ALARM_STATUS.HARD_ALARM_STATUS_NOT_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
        }

        /// <summary>
        /// Drops the held line and record without saving anything, so a following resumeExecuting
        /// would have no line to run.
        /// </summary>
        public void reset()
        {
            this.m_programLine = null;
            this.m_persistentProgramLineState = null;
            this.m_state = SYNCHRONIZATION_STATE.SYNCHRONIZATION_STARTING;
        }

        /// <summary>
        /// Only restores fields and does not run the step; resumeExecuting is the method here that
        /// continues it with the restored line.
        /// </summary>
        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
            try
            {
                this.m_persistentProgramLineState = oldstate;
                Result result = ProgramProcessHolder.Instance.getProgramProcess(m_persistentProgramLineState.ProgramProcessNumber);
                if (result.Succeed)
                {
                    ProgramProcess programProcess = (ProgramProcess)result.EntityObject;
                    // The step number is the key into the process's line table, and the type check
                    // guards against a line at that step that is no longer a synchronization.
                    ProgramLine programLine = (ProgramLine)programProcess.ProgramLineHT[m_persistentProgramLineState.StepNumber];
                    if(programLine.Type != m_persistentProgramLineState.ProgramLineType){
                        throw new GetObjectFailedException("ProgramLine type changed during execution");
                    }
                    this.m_programLine = (Synchronization)programLine;                    
                }
                else
                {
                    throw new GetObjectFailedException("getProgramProcess with id : " + m_persistentProgramLineState.ProgramProcessNumber + " failed");
                }
            }
            catch (Exception e)
            {
                // The held line may still be null here, for example when the process lookup
                // failed, so the alarm falls back to scale 0; the old record stays held either
                // way.
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.HARD_ALARM_TYPE_DATABASE_ERROR, HARD_ALARM_DESCRIPTION.DATABASE_ERROR, this.m_programLine != null ? this.m_programLine.ScaleId : 0, HARD_ALARM_STATUS.HARD_ALARM_STATUS_NOT_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
        }
        #endregion
        
        #region IAlarmObserver Members

        /// <summary>
        /// Alarm and set-point notifications are accepted and ignored; this workflow reacts to none
        /// of them.
        /// </summary>
        public void softAlarm(SoftAlarm softAlarm)
        {

        }

        public void hardAlarm(HardAlarm hardAlarm)
        {
        }

        public void hardAlarmReset(HardAlarm hardAlarm)
        {
        }

        public void softAlarmReset(SoftAlarm softAlarm)
        {
        }
        #endregion

        #region ISetPointObserver Members
        public void setPointChanged(Int32 setPoint)
        {
        }
        #endregion

        /// <summary>
        /// Always reports 0, since this workflow has no set point.
        /// </summary>
        public int getSetPoint()
        {
            return 0;
        }
    }
}

/*
 * Runs a return-from-breakdowns program line, which sends the program interpreter back to its
 * stored return point. The entry point is execute, which takes the Return line and calls
 * performReturn. That method saves a RUNNING persistent record first, checks the return point,
 * writes a RETURN log event and then calls returnToPrevProgramProcess. With no return point it
 * sets an end flag, persists it in Bool1 and raises a NO_RETURN_POINT hard alarm, so
 * resumeExecuting finishes the process instead of retrying. resumeAfterBreakdown rebuilds the
 * flag, the state and the line from a saved record, and the alarm and set-point observer members
 * do nothing.
 */
using System;

using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public class Return_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        /// <summary>
        /// The only instance, so these fields describe one return line at a time.
        /// </summary>
        private static Return_BW instance;
        private Return m_return;
        /// <summary>
        /// Stored in Bool1 of the persistent record, and it chooses the branch taken in
        /// resumeExecuting.
        /// </summary>
        private bool m_endProgramProcess;
        private PersistentProgramLineState m_persistentProgramLineState;
        private RETURN_STATE m_state;

        private Return_BW()
        {
        }

        public static Return_BW Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Return_BW();
                }
                return instance;
            }
        }

        private void stateChanged(RETURN_STATE state)
        {
            m_state = state;
        }

        private void performReturn()
        {
            try
            {
                // Set before the record is built, so the saved state number is
                // STATE_RETURN_INITIATED.
                stateChanged(RETURN_STATE.STATE_RETURN_INITIATED);

                // Saved before the return point is checked, so a breakdown at any later step
                // leaves a record for resumeAfterBreakdown.
                m_persistentProgramLineState = new PersistentProgramLineState(
                    PERSISTENT_PROGRAMLINE_TUPLE_STATE.RUNNING,
                    ProgramLineType.RETURN_FROM_BREAKDOWNS,
                    (int)m_state,
                    m_return.FK_ProgramProcess_Number,
                    m_return.StepNumber,
                    m_return.ScaleId);
                m_persistentProgramLineState.Bool1 = m_endProgramProcess;
                ProgramInterpreter.Instance.saveProgramState(m_persistentProgramLineState);

                int programProcessNumber = ProgramInterpreter.Instance.ReturnProgramProcessNumber;
                int stepNumber = ProgramInterpreter.Instance.ReturnProgramProcessStepNumber;
                // A zero or negative value counts as no return point, e.g. process 5 with step 0
                // throws.
                if (programProcessNumber <= 0 || stepNumber <= 0)
                {
                    throw new NoReturnPointException("Return point no set");
                }

                // The return point goes in as the last two constructor arguments, and
                // ProgramProcessNo and StepNo are then set from the Return line itself.
                LogEvent logEvent = new LogEvent(
                    Clock.Instance.getTime(),
                    LOGEVENT_ENTRY_TYPE.RETURN,
                    LOGEVENT_LOG_GROUP.PROGRAM_EVENT,
                    m_return.ScaleId,
                    -1,
                    programProcessNumber,
                    stepNumber);
                logEvent.ProgramProcessNo = m_return.FK_ProgramProcess_Number;
                logEvent.StepNo = m_return.StepNumber;

                // On failure the DatabaseErrorException is not caught by the
                // NoReturnPointException handler; it is rethrown to the caller's handler, and
                // returnToPrevProgramProcess is skipped.
                Result returnCode = LogEventHolder.Instance.insertLogEventDB(logEvent);
                if (!returnCode.Succeed)
                {
                    AlarmController.Instance.systemHardAlarm(new HardAlarm(
                        UniqueIdCreater.Instance.getUniqueId(),
                        HARD_ALARM_TYPE.PROGRAMLINE_GENERIC,
                        HARD_ALARM_DESCRIPTION.DATABASE_ERROR,
                        m_return.ScaleId,
                        HARD_ALARM_STATUS.PENDING,
                        ProgramClock.Instance.getTime(),
                        Clock.Instance.getTime(),
                        0, 0, 0, 0, 0, 0, 0));

                    throw new DatabaseErrorException("insertLogEventDB failed");
                }

                ProgramInterpreter.Instance.returnToPrevProgramProcess();
            }
            catch (NoReturnPointException)
            {
                // Makes the next resumeExecuting call programProcessDone rather than try the
                // return again.
                m_endProgramProcess = true;

                m_persistentProgramLineState.Bool1 = m_endProgramProcess;
                // The record exists here because the exception is thrown only after it is built.
                savePersistentProgramLineStateObject(m_persistentProgramLineState);

                HardAlarm hardAlarm = new HardAlarm(
                        UniqueIdCreater.Instance.getUniqueId(),
                        HARD_ALARM_TYPE.USER,
                        HARD_ALARM_DESCRIPTION.NO_RETURN_POINT,
                        m_return.ScaleId,
                        HARD_ALARM_STATUS.PENDING,
                        ProgramClock.Instance.getTime(),
                        Clock.Instance.getTime(),
                        0, 0, 0, 0, 0, 0, 0);
                // performReturn then returns normally, so the caller prints nothing.
                AlarmController.Instance.systemHardAlarm(hardAlarm);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// A failed update raises a database hard alarm and throws StopProgramLineException; from
        /// the NoReturnPointException handler this reaches the handler in execute or
        /// resumeExecuting.
        /// </summary>
        private void savePersistentProgramLineStateObject(PersistentProgramLineState persistentProgramLineStateObject)
        {
            try
            {
                Result returnCode = PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(persistentProgramLineStateObject);
                if (!returnCode.Succeed)
                {
                    HardAlarm hardAlarm = new HardAlarm(
                            UniqueIdCreater.Instance.getUniqueId(),
                            HARD_ALARM_TYPE.PROGRAMLINE_GENERIC,
                            HARD_ALARM_DESCRIPTION.DATABASE_ERROR,
                            m_return.ScaleId,
                            HARD_ALARM_STATUS.PENDING,
                            ProgramClock.Instance.getTime(),
                            Clock.Instance.getTime(),
                            0, 0, 0, 0, 0, 0, 0);
                    AlarmController.Instance.systemHardAlarm(hardAlarm);

                    throw new StopProgramLineException("Database error");
                }
            }
            catch (StopProgramLineException ex)
            {
                throw ex;
            }
        }

        public void execute(ProgramLine programLine)
        {
            try
            {
                // A line of any other type fails the cast, and the handler below prints the error.
                this.m_return = (Return)programLine;
                m_endProgramProcess = false;
                performReturn();
            }
            catch (Exception ex)
            {
                // Errors are printed and not rethrown, so the caller always sees a normal return.
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
        }

        public void stopExecuting()
        {
        }

        public void resumeExecuting()
        {
            try
            {
                // With the flag clear the whole return runs again, saving a new record and writing
                // a new log event.
                if (m_endProgramProcess)
                {
                    ProgramInterpreter.Instance.programProcessDone();
                }
                else
                {
                    performReturn();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
        }

        public void reset()
        {
        }

        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
            try
            {
                // The line is found by the record's process number in ProgramProcessHolder and its
                // step number in ProgramLineHT; if that lookup fails, m_return keeps its earlier
                // value.
                m_persistentProgramLineState = oldstate;

                m_endProgramProcess = m_persistentProgramLineState.Bool1;
                m_state = (RETURN_STATE)m_persistentProgramLineState.State;
                m_return = (Return)((ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(
                    m_persistentProgramLineState.ProgramProcessNumber).EntityObject).ProgramLineHT[
                    m_persistentProgramLineState.StepNumber];
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
        }

        #region AlarmObserver

        /// <summary>
        /// All alarm notifications are ignored.
        /// </summary>
        public void hardAlarm(HardAlarm hardAlarm) { }

        public void softAlarm(SoftAlarm softAlarm) { }

        public void hardAlarmReset(HardAlarm hardAlarm) { }

        public void softAlarmReset(SoftAlarm softAlarm) { }

        #endregion

        #region SetPointObserver

        public void setPointChanged(int setPoint) { }

        public int getSetPoint()
        {
            // No set point is used, so -1 is always returned.
            return -1;
        }

        #endregion
    }
}

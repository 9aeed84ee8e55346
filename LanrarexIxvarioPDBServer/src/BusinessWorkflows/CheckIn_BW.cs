/*
 * Runs a program line that reads the current state of one logical IO and branches on it. execute,
 * resumeExecuting and resumeAfterBreakdown all lead into or prepare checkIn. The first time
 * checkIn runs it saves a persistent record so the line can be restored after a breakdown. It then
 * either jumps to the configured step when the state matches or finishes the line when it does
 * not. All state is kept in fields of the one shared instance, so reset clears a line's state
 * before another line uses it.
 */
#region

using System;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

#endregion

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Program line that checks the logical state of a logical IO. Logs every event in the logevents.
    /// If the logical IO is missing, a hardalarm is sent. If the logical IO has the expected logical state,
    /// the program line goes to a specific place (goToStepNo); otherwise the program line is done.
    /// </summary>
    public class CheckIn_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        #region Singleton

        /// <summary>
        /// Created on first access through Instance and then shared by every caller for the life of
        /// the process.
        /// </summary>
        private static CheckIn_BW instance;


        private CheckIn_BW()
        {
        }


        public static CheckIn_BW Instance
        {
            get
            {
                if (instance == null)
                    instance = new CheckIn_BW();
                return instance;
            }
        }

        #endregion

        /// <summary>
        /// The saved record for the line now running; while it is non-null, checkIn knows the line
        /// was already started and does not save it again.
        /// </summary>
        private PersistentProgramLineState m_persistentProgramLineState;
        private CheckIn m_programLine;
        /// <summary>
        /// Gates only the jump in checkIn; a mismatching state still finishes the line even when
        /// this is false.
        /// </summary>
        private bool m_shouldBeRunning;
        /// <summary>
        /// Filled from the line's LogicalState when the line first starts, and afterwards only
        /// through setPointChanged; the check itself compares against m_programLine.LogicalState,
        /// not this field.
        /// </summary>
        private int m_setpoint;

        /// <summary>
        /// Evaluates the line once. Every way out is either a goTo, a programLineDone, or an
        /// exception that the calling method catches.
        /// </summary>
        private void checkIn()
        {
            // Only the first run of a line saves state; a resume after a stop or breakdown reuses
            // the existing record, so Long1 keeps its original start time.
            if (m_persistentProgramLineState == null)
            {
                m_setpoint = m_programLine.LogicalState;
                m_persistentProgramLineState = new PersistentProgramLineState(
                    PERSISTENT_PROGRAMLINE_TUPLE_STATE.PersistentFirst,
                    m_programLine.Type, 0, m_programLine.FK_ProgramProcess_Number,
                    m_programLine.StepNumber, m_programLine.ScaleId);
                // Stores the start moment as clock ticks in the record before it is written.
                m_persistentProgramLineState.Long1 = Clock.Instance.getTime().Ticks;
                ProgramInterpreter.Instance.saveProgramState(m_persistentProgramLineState);
            }

            var logicIO = (LogicIO) LogicalToPhysicalHolder.Instance.getLogicIO(m_programLine.LogicalId).EntityObject;

            // When no IO is found, a Hardware hard alarm is raised with the logical id as its
            // first integer value. StopProgramLineException then ends the run, and the callers
            // catch it without a further alarm.
            if (logicIO == null)
            {
                AlarmController.Instance.systemHardAlarm(
                    new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                                  HARD_ALARM_TYPE.Hardware,
                                  HARD_ALARM_DESCRIPTION.checkHeartBeat, m_programLine.ScaleId,
                                  HARD_ALARM_STATUS.Triggered,
                                  ProgramClock.Instance.getTime(),
                                  Clock.Instance.getTime(), 0,
                                  m_programLine.LogicalId,
                                  0, 0, 0, 0, 0));
                throw new StopProgramLineException("Hardalarm created");
            }

            // When the states are equal, the stop flag is checked before anything is logged. In
            // that case the persistent record stays in place so resumeExecuting can try again.
            if (logicIO.LogicState == m_programLine.LogicalState)
            {
                if (!m_shouldBeRunning)
                    throw new StopProgramLineException("m_shouldBeRunning == false");


                // Two log entries are written in order: first the state that was read, then the
                // goto target. A failed insert throws before goTo, so no jump happens without its
                // log entry.
                createGoToAndDoLogEvent(logicIO.LogicState);
                createGoToAndDoLogEvent(m_programLine.FK_ProgramProcess_Number, m_programLine.GotoStepNumber);

                // The persistent record is cleared before the jump because the line no longer
                // needs restoring. m_programLine is kept on this path.
                m_persistentProgramLineState = null;
                ProgramInterpreter.Instance.goTo(m_programLine.FK_ProgramProcess_Number, m_programLine.GotoStepNumber);
            }
            else
            {
                createGoToAndDoLogEvent(logicIO.LogicState);

                // Both fields are cleared before the interpreter is told the line is done.
                m_persistentProgramLineState = null;
                m_programLine = null;
                ProgramInterpreter.Instance.programLineDone();
            }
        }


        /// <summary>
        /// Logs the IO state that was read as an InputStateLiftedLogEvent tagged with the current
        /// process and step. If the insert fails, it raises an InsertLogEventDB hard alarm and then
        /// throws DatabaseErrorException. Callers catch that and raise a second, DatabaseIsOffline
        /// alarm, so one failed insert gives two alarms.
        /// </summary>
        private void createGoToAndDoLogEvent(int state)
        {
            var logEvent = new LogEvent(
                Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.InputStateLiftedLogEvent,
                LOGEVENT_LOG_GROUP.ProgramLineLogGroup, m_programLine.ScaleId,
                -1, m_programLine.LogicalId, state)
                           {ProgramProcessNo = m_programLine.FK_ProgramProcess_Number, StepNo = m_programLine.StepNumber};

            if (!LogEventHolder.Instance.insertLogEventDB(logEvent).Succeed)
            {
                AlarmController.Instance.systemHardAlarm(
                    new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                                  HARD_ALARM_TYPE.Normal,
                                  HARD_ALARM_DESCRIPTION.InsertLogEventDB, m_programLine.ScaleId,
                                  HARD_ALARM_STATUS.Triggered,
                                  ProgramClock.Instance.getTime(),
                                  Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                throw new DatabaseErrorException("insertLogEventDB failed");
            }
        }


        /// <summary>
        /// Logs the jump target as a StartGotoLogEvent, using the target process and step as the
        /// event's values while ProgramProcessNo and StepNo record where the jump starts. It
        /// handles a failed insert the same way as the other overload.
        /// </summary>
        private void createGoToAndDoLogEvent(int goToProgramProcessNo, int goToStepNo)
        {
            var logEvent = new LogEvent(
                Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.StartGotoLogEvent,
                LOGEVENT_LOG_GROUP.ProgramLineLogGroup, m_programLine.ScaleId,
                -1, goToProgramProcessNo, goToStepNo)
                           {
                               ProgramProcessNo = m_programLine.FK_ProgramProcess_Number,
                               StepNo = m_programLine.StepNumber
                           };

            if (!LogEventHolder.Instance.insertLogEventDB(logEvent).Succeed)
            {
                AlarmController.Instance.systemHardAlarm(
                    new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                                  HARD_ALARM_TYPE.Normal,
                                  HARD_ALARM_DESCRIPTION.InsertLogEventDB, m_programLine.ScaleId,
                                  HARD_ALARM_STATUS.Triggered,
                                  ProgramClock.Instance.getTime(),
                                  Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                throw new DatabaseErrorException("insertLogEventDB failed");
            }
        }


        /// <summary>
        /// Wraps AlarmController with a new unique id, Triggered status, and both the program clock
        /// and wall clock times. It fills the fixed zero slot and passes the three integer and
        /// three double values through in order.
        /// </summary>
        private void createHardAlarm(int scaleId, HARD_ALARM_TYPE alarmType, HARD_ALARM_DESCRIPTION alarmDescription,
                                     int int1, int int2, int int3, double double1, double double2, double double3)
        {
            AlarmController.Instance.systemHardAlarm(
                new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                              alarmType,
                              alarmDescription, scaleId,
                              HARD_ALARM_STATUS.Triggered,
                              ProgramClock.Instance.getTime(),
                              Clock.Instance.getTime(), 0,
                              int1, int2, int3, double1, double2, double3));
        }


        /// <summary>
        /// Sends the client a ReleaseDigLineOut status for the current line. The logical id goes in
        /// StartValue and the expected state in SetPoint; m_programLine must be set.
        /// </summary>
        private void _updateGui()
        {
            var message = new OperationMessage(
                Clock.Instance.getTime(), m_programLine.Type,
                PROGRAMLINE_STATUS_MESSAGE.ReleaseDigLineOut,
                m_programLine.FK_ProgramProcess_Number,
                m_programLine.StepNumber, m_programLine.ScaleId,
                m_programLine.DigitalAgitatorSpeed, 0, 0, 0) {StartValue = m_programLine.LogicalId, SetPoint = m_programLine.LogicalState};

            ClientServiceAgent.Instance.programLineStatus(message);
        }


        /// <summary>
        /// Writes a ReleaseDigOutLogEvent for the line's logical id and expected state. Unlike the
        /// overloads above, a failed insert throws DatabaseErrorException without raising an alarm
        /// first.
        /// </summary>
        private void _createLogEvent()
        {
            var logEvent = new LogEvent(
                Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.ReleaseDigOutLogEvent,
                LOGEVENT_LOG_GROUP.ProgramLineLogGroup, m_programLine.ScaleId,
                0, m_programLine.LogicalId, m_programLine.LogicalState);

            if (!LogEventHolder.Instance.insertLogEventDB(logEvent).Succeed)
            {
                throw new DatabaseErrorException("insertLogEventDB failed");
            }
        }


        /// <summary>
        /// Entry point for a new line. The ProgramLine must be a CheckIn; any other type fails the
        /// cast and ends in the general catch, which raises an InsertLogEventDB alarm.
        /// </summary>
        public void execute(ProgramLine programLine)
        {
            try
            {
                m_programLine = (CheckIn) programLine;
                // Each new line starts out allowed to jump, whatever an earlier stopExecuting set.
                m_shouldBeRunning = true;

                checkIn();
            }
            catch (StopProgramLineException)
            {
            }
            catch (RemotePDBServerOfflineException rpdbEx)
            {
                LogToFile.Instance.logALineToFile(rpdbEx.Message, true);
                LogToFile.Instance.logALineToFile(rpdbEx.StackTrace, true);
                createHardAlarm(m_programLine.ScaleId, HARD_ALARM_TYPE.Normal,
                                HARD_ALARM_DESCRIPTION.PdbServerOffline, rpdbEx.Pcid, 0, 0, 0, 0, 0);
            }
            catch (DatabaseErrorException dbEx)
            {
                LogToFile.Instance.logALineToFile(dbEx.Message, true);
                LogToFile.Instance.logALineToFile(dbEx.StackTrace, true);
                createHardAlarm(m_programLine.ScaleId, HARD_ALARM_TYPE.Normal,
                                HARD_ALARM_DESCRIPTION.DatabaseIsOffline, 0, 0, 0, 0, 0, 0);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                int scaleId = 0;
                if (m_programLine != null)
                {
                    scaleId = m_programLine.ScaleId;
                }
                createHardAlarm(scaleId, HARD_ALARM_TYPE.Normal,
                                HARD_ALARM_DESCRIPTION.InsertLogEventDB, 0, 0, 0, 0, 0, 0);
            }
        }


        /// <summary>
        /// Only clears the flag; the line is not evaluated again until resumeExecuting runs
        /// checkIn.
        /// </summary>
        public void stopExecuting()
        {
            m_shouldBeRunning = false;
        }


        /// <summary>
        /// Re-runs the check with the fields left by the previous run, using the same exception
        /// handling as execute.
        /// </summary>
        public void resumeExecuting()
        {
            try
            {
                m_shouldBeRunning = true;
                checkIn();
            }
            catch (StopProgramLineException)
            {
            }
            catch (RemotePDBServerOfflineException rpdbEx)
            {
                LogToFile.Instance.logALineToFile(rpdbEx.Message, true);
                LogToFile.Instance.logALineToFile(rpdbEx.StackTrace, true);
                createHardAlarm(m_programLine.ScaleId, HARD_ALARM_TYPE.Normal,
                                HARD_ALARM_DESCRIPTION.PdbServerOffline, rpdbEx.Pcid, 0, 0, 0, 0, 0);
            }
            catch (DatabaseErrorException dbEx)
            {
                LogToFile.Instance.logALineToFile(dbEx.Message, true);
                LogToFile.Instance.logALineToFile(dbEx.StackTrace, true);
                createHardAlarm(m_programLine.ScaleId, HARD_ALARM_TYPE.Normal,
                                HARD_ALARM_DESCRIPTION.DatabaseIsOffline, 0, 0, 0, 0, 0, 0);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                int scaleId = 0;
                if (m_programLine != null)
                {
                    scaleId = m_programLine.ScaleId;
                }
                createHardAlarm(scaleId, HARD_ALARM_TYPE.Normal,
                                HARD_ALARM_DESCRIPTION.InsertLogEventDB, 0, 0, 0, 0, 0, 0);
            }
        }


        /// <summary>
        /// Drops both the saved record and the current line.
        /// </summary>
        public void reset()
        {
            m_persistentProgramLineState = null;
            m_programLine = null;
        }


        /// <summary>
        /// Restores a line from a saved record. It looks the step up by StepNumber in the
        /// ProgramLineHT of the saved process, and the result must be a CheckIn. It does not call
        /// checkIn itself, and because the record is now non-null, the next checkIn will not save a
        /// new one.
        /// </summary>
        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
            try
            {
                m_persistentProgramLineState = oldstate;

                m_programLine =
                    (CheckIn)
                    ((ProgramProcess) ProgramProcessHolder.Instance.getProgramProcess(
                        m_persistentProgramLineState.ProgramProcessNumber).EntityObject
                        ).ProgramLineHT[
                        m_persistentProgramLineState.StepNumber];
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                int scaleId = 0;
                if (m_programLine != null)
                {
                    scaleId = m_programLine.ScaleId;
                }
                createHardAlarm(scaleId, HARD_ALARM_TYPE.Normal,
                                HARD_ALARM_DESCRIPTION.InsertLogEventDB, 0, 0, 0, 0, 0, 0);
            }
        }


        /// <summary>
        /// The four alarm notifications from IAlarmObserver have empty bodies, so alarms do not
        /// affect a running line.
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


        /// <summary>
        /// Replaces the stored set point only; the state comparison in checkIn is unchanged by it.
        /// </summary>
        public void setPointChanged(int setPoint)
        {
            m_setpoint = setPoint;
        }


        public int getSetPoint()
        {
            return m_setpoint;
        }
    }
}

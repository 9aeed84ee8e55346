/*
 * Runs a check-order-queue program step for one scale and then jumps the program to either the
 * intake step or the pause step. The first check saves a persistent running state. It then sends a
 * GUI status and counts orders in the CheckFromId to CheckToId range: docked log orders on a mix
 * plant, unfinished orders on a silo plant. It logs the count and calls ProgramInterpreter.goTo.
 * stopExecuting clears a flag that aborts the jump through StopProgramLineException. Database and
 * other failures become system hard alarms, and resumeAfterBreakdown restores the line and state
 * so resumeExecuting can run the check again.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public class CheckOrderQueue_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        private static CheckOrderQueue_BW instance = null;

        /// <summary>
        /// Checked once per check, after the GUI status and first log event are written and before
        /// the jump.
        /// </summary>
        private bool m_shouldBeRunning;
        /// <summary>
        /// Set by execute or resumeAfterBreakdown, and cleared before each goTo and by reset.
        /// </summary>
        private CheckOrderQueue m_programLine;
        /// <summary>
        /// Null means nothing is saved for this run yet. A state restored after a breakdown is
        /// kept, so it is not saved again and Long1 keeps the first start time.
        /// </summary>
        PersistentProgramLineState m_persistentProgramLineState;


		private CheckOrderQueue_BW()
        {
        }


		public static CheckOrderQueue_BW Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new CheckOrderQueue_BW();
				}
				return instance;
			}
		}


        private void checkOrderQueue()
        {
            if (m_persistentProgramLineState == null)
            {
                m_persistentProgramLineState = new PersistentProgramLineState(PERSISTENT_PROGRAMLINE_TUPLE_STATE.TUPLE_RUNNING, m_programLine.Type,
                                            0, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, m_programLine.ScaleId);
                // Long1 holds the start time as clock ticks.
                m_persistentProgramLineState.Long1 = Clock.Instance.getTime().Ticks;
                ProgramInterpreter.Instance.saveProgramState(m_persistentProgramLineState);
            }

            // Plant types other than mix plant and silo plant fall through with no GUI status, log
            // or jump, and the line and state stay set.
            if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.PLANTTYPE_MIXPLANT)
            {

                updateGui(PROGRAMLINE_STATUS_MESSAGE.PROGRAMLINE_STATUS_ORDERQUEUE_DOCKED_MIXSILO);

                // Only the count of this Hashtable is used.
                Hashtable ht = LogOrderHolder.Instance.getLogOrdersForScale(
                    m_programLine.ScaleId,
                    LOG_ORDER_STATUS.LOG_ORDER_DOCKED,
                    m_programLine.CheckFromId,
                    m_programLine.CheckToId);

                createLogEvent(LOGEVENT_ENTRY_TYPE.LOGEVENT_ON_CHECKORDERQUEUE_FOR_MIXSILO,
                    m_programLine.ScaleId,
                    m_programLine.CheckFromId,
                    m_programLine.CheckToId);

                // The jump targets are copied out because m_programLine is cleared before goTo
                // runs.
                int ppnum = m_programLine.FK_ProgramProcess_Number;
                int intakeStep = m_programLine.GoToIntake;
                int pauseStep = m_programLine.GoToPause;

                if (!m_shouldBeRunning)
                {
                    // Leaves the line and state set, so resumeExecuting can repeat the check.
                    throw new StopProgramLineException("m_shouldBeRunning == false");
                }

                if (ht.Count > 0)
                {
                    // Example: 3 docked orders with intake step 12 logs (12, 3, 0) and jumps to
                    // step 12.
                    createLogEvent(LOGEVENT_ENTRY_TYPE.LOGEVENT_ORDERQUEUE_ORDER_DOCKED_MIXSILO,
                        m_programLine.GoToIntake,
                        ht.Count, 0);
                    // Cleared before goTo, so whatever goTo starts next finds no leftover line or
                    // state here.
                    m_persistentProgramLineState = null;
                    m_programLine = null;

                    ProgramInterpreter.Instance.goTo(ppnum, intakeStep);
                }
                else
                {
                    createLogEvent(LOGEVENT_ENTRY_TYPE.LOGEVENT_ORDERQUEUE_NO_ORDER_DOCKED_MIXSILO,
                        m_programLine.GoToPause, 0, 0);
                    m_persistentProgramLineState = null;
                    m_programLine = null;

                    ProgramInterpreter.Instance.goTo(ppnum, pauseStep);
                }

            }
            else if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.PLANTTYPE_SILOPLANT)
            {
                updateGui(PROGRAMLINE_STATUS_MESSAGE.PROGRAMLINE_STATUS_ORDERQUEUE_DOCKED_SILO);

                // Passes the line's Pcid as well. The log event types below are the same mixsilo
                // ones used for the mix plant.
                int activeOrders = HolderFacade_BC.Instance.GetUnfinishedOrderCountForMixsiloes(m_programLine.ScaleId,
                    m_programLine.CheckFromId, m_programLine.CheckToId,m_programLine.Pcid);

                createLogEvent(LOGEVENT_ENTRY_TYPE.LOGEVENT_ON_CHECKORDERQUEUE_FOR_MIXSILO,
                    m_programLine.ScaleId,
                    m_programLine.CheckFromId,
                    m_programLine.CheckToId);

                int ppnumberSilo = m_programLine.FK_ProgramProcess_Number;
                int intakeStepSilo = m_programLine.GoToIntake;
                int pauseStepSilo = m_programLine.GoToPause;

                if (!m_shouldBeRunning)
                {
                    throw new StopProgramLineException("m_shouldBeRunning == false");
                }

                if (activeOrders > 0)
                {
                    createLogEvent(LOGEVENT_ENTRY_TYPE.LOGEVENT_ORDERQUEUE_ORDER_DOCKED_MIXSILO,
                        m_programLine.GoToIntake,
                        activeOrders,
                        0);

                    m_persistentProgramLineState = null;
                    m_programLine = null;

                    ProgramInterpreter.Instance.goTo(ppnumberSilo, intakeStepSilo);
                }
                else
                {
                    createLogEvent(LOGEVENT_ENTRY_TYPE.LOGEVENT_ORDERQUEUE_NO_ORDER_DOCKED_MIXSILO,
                        m_programLine.GoToPause, 
                        0, 
                        0);

                    m_persistentProgramLineState = null;
                    m_programLine = null;

                    ProgramInterpreter.Instance.goTo(ppnumberSilo, pauseStepSilo);
                }

            }
        }

        /// <summary>
        /// Sums NumberOfOrdersWaiting over every mixsilo id from checkFromId to checkToId
        /// inclusive, and an empty range (from &gt; to) gives 0. Example: ids 2 to 4 with 1, 0 and
        /// 3 waiting give 4.
        /// </summary>
        private int getActiveOrderCount(int checkFromId, int checkToId)
        {
            MP_Mixsilo mpMixsilo;
            int totalCount = 0;

            for (int mixsiloId = checkFromId; mixsiloId <= checkToId; mixsiloId++)
            {
                mpMixsilo = (MP_Mixsilo)MP_MixsiloHolder.Instance.getMixsilo(mixsiloId).EntityObject;
                totalCount += mpMixsilo.NumberOfOrdersWaiting;
            }

            return totalCount;
        }


        /// <summary>
        /// Needs m_programLine set, and carries the checked range as FromPen and ToPen.
        /// </summary>
        private void updateGui(PROGRAMLINE_STATUS_MESSAGE message)
        {
            OperationMessage msg = new OperationMessage(Clock.Instance.getTime(), m_programLine.Type, message,
                m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, m_programLine.ScaleId,
                m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
            msg.FromPen = m_programLine.CheckFromId;
            msg.ToPen = m_programLine.CheckToId;
            ClientServiceAgent.Instance.programLineStatus(msg);
        }

        /// <summary>
        /// int1 and int2 go into the constructor and int3 is set afterwards. The event also records
        /// the scale's current content. A failed insert throws DatabaseErrorException, which
        /// execute and resumeExecuting turn into a database shutdown alarm.
        /// </summary>
        private void createLogEvent(LOGEVENT_ENTRY_TYPE logEventEntryType, int int1, int int2, int int3)
        {
            LogEvent logEvent = new LogEvent(Clock.Instance.getTime(), logEventEntryType,
                LOGEVENT_LOG_GROUP.LOGGROUP_BATCHINGPROCESS, m_programLine.ScaleId,
                0, int1, int2);
            logEvent.ProgramProcessNo = m_programLine.FK_ProgramProcess_Number;
            logEvent.StepNo = m_programLine.StepNumber;
            logEvent.ScaleActualWeight = ((Scale)ScaleHolder.Instance.getScale(m_programLine.ScaleId).EntityObject).ActualContentKg;
            logEvent.Int3 = int3;

            Result r;
            r = LogEventHolder.Instance.insertLogEventDB(logEvent);

            if (!r.Succeed)
            {
                throw new DatabaseErrorException("insertLogEventDB failed");
            }

        }

        /// <summary>
        /// Stamps a fresh unique id, the program clock time and the clock time, with status active
        /// and unacknowledged.
        /// </summary>
        private void createHardAlarm(int scaleId, HARD_ALARM_TYPE alarmType,
    HARD_ALARM_DESCRIPTION alarmDescription,
    int int1, int int2, int int3, double double1, double double2, double double3)
        {
            AlarmController.Instance.systemHardAlarm(
                new HardAlarm(
                    UniqueIdCreater.Instance.getUniqueId(),
                    alarmType, alarmDescription, scaleId,
                    HARD_ALARM_STATUS.ALARM_ACTIVE_UNACK,
                    ProgramClock.Instance.getTime(),
                    Clock.Instance.getTime(),
                    0,
                    int1, int2, int3,
                    double1, double2, double3
                ));
        }


		/// <summary>
		/// On StopProgramLineException the step ends silently with no jump, keeping the line and
		/// state for resumeExecuting.
		/// </summary>
		public void execute(ProgramLine programLine)
		{
			try
			{
				m_programLine = (CheckOrderQueue)programLine;
				m_shouldBeRunning = true;
				checkOrderQueue();
			}
			catch (StopProgramLineException)
			{
				// Do nothing
			}
			catch (DatabaseErrorException exc)
			{
				// A database failure raises a system hard alarm on the line's scale, and any other
				// exception raises the general exception alarm.
				LogToFile.Instance.logALineToFile(exc.Message, true);
				LogToFile.Instance.logALineToFile(exc.StackTrace, true);
				createHardAlarm(m_programLine.ScaleId, HARD_ALARM_TYPE.ALARM_SYSTEM,
					HARD_ALARM_DESCRIPTION.ALARM_DATABASE_FAILED_SYSTEM_SHUTDOWN,
					0, 0, 0, 0, 0, 0);
			}
			catch (Exception exc)
			{
				LogToFile.Instance.logALineToFile(exc.Message, true);
				LogToFile.Instance.logALineToFile(exc.StackTrace, true);
				createHardAlarm(m_programLine.ScaleId, HARD_ALARM_TYPE.ALARM_SYSTEM,
					HARD_ALARM_DESCRIPTION.ALARM_EXCEPTION_SYSTEM_SHUTDOWN,
					0, 0, 0, 0, 0, 0);
			}
		}

		public void stopExecuting()
		{
			// Only sets the flag, which takes effect at the next check inside checkOrderQueue.
			m_shouldBeRunning = false;
		}

		/// <summary>
		/// Runs the whole check again, so the orders are recounted and the GUI status and log event
		/// are written again. It needs m_programLine set by an earlier execute or
		/// resumeAfterBreakdown.
		/// </summary>
		public void resumeExecuting()
		{
			try
			{
				m_shouldBeRunning = true;
				checkOrderQueue();
			}
			catch (StopProgramLineException)
			{
				// Do nothing
			}
			catch (DatabaseErrorException exc)
			{
				LogToFile.Instance.logALineToFile(exc.Message, true);
				LogToFile.Instance.logALineToFile(exc.StackTrace, true);
				createHardAlarm(m_programLine.ScaleId, HARD_ALARM_TYPE.ALARM_SYSTEM,
					HARD_ALARM_DESCRIPTION.ALARM_DATABASE_FAILED_SYSTEM_SHUTDOWN,
					0, 0, 0, 0, 0, 0);
			}
			catch (Exception exc)
			{
				LogToFile.Instance.logALineToFile(exc.Message, true);
				LogToFile.Instance.logALineToFile(exc.StackTrace, true);
				createHardAlarm(m_programLine.ScaleId, HARD_ALARM_TYPE.ALARM_SYSTEM,
					HARD_ALARM_DESCRIPTION.ALARM_EXCEPTION_SYSTEM_SHUTDOWN,
					0, 0, 0, 0, 0, 0);
			}
		}

        public void reset()
        {
            m_persistentProgramLineState = null;
            m_programLine = null;
        }


        /// <summary>
        /// Finds the line in ProgramLineHT by program process number and step number, but does not
        /// run the check; resumeExecuting does.
        /// </summary>
        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
            m_persistentProgramLineState = oldstate;
            m_programLine = (CheckOrderQueue)((ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(
                m_persistentProgramLineState.ProgramProcessNumber).EntityObject)
                .ProgramLineHT[m_persistentProgramLineState.StepNumber];
        }

        /// <summary>
        /// The alarm and set-point callbacks are empty, and getSetPoint always reports 0.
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

        public void setPointChanged(int setPoint)
        {
        }

        public int getSetPoint()
        {
            return 0;
        }
    }
}

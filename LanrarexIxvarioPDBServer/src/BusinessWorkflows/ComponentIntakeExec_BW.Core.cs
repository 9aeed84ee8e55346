/*
 * Drives one component intake on a scale as a small state machine. execute resets the per-run
 * fields, fills the persistent freeze state, allocates and switches on equipment, and then holds
 * the calling thread while IO events and timers take over. A weighed intake ends on the scale's
 * threshold event, with flow monitoring running meanwhile. When the quantity is below the
 * afterflow, the intake runs on time instead, counted by the pause timer against the setpoint in
 * checkSetPoint. Either way it may pass through a pause with the intake equipment off before
 * finishIntake stops equipment, deallocates, registers the intake and releases the caller.
 */
using System;
using System.Collections;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Takes one component into a scale: the caller's thread is held in execute until the
    /// intake ends (threshold reached, timed intake done, flow too low, stop or reset), while the
    /// IO events and timers drive the intake.
    /// </summary>
    public partial class ComponentIntakeExec_BW : IAllocationObserver, IIOMessageObserver, ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        /// <summary>
        /// Passed to startFlowMonitoring as the interval between flow checks, one second.
        /// </summary>
        private const int FLOW_CHECK_INTERVAL_MSEC = 1000;

        private LogToFile m_log = LogToFile.Instance;
        private AllocationHelper m_allocHelper = new AllocationHelper();

        private IntakeParam m_param;
        private Scale m_scale;
        private Component m_component;
        private Batch m_mixesBatch;
        /// <summary>
        /// The program line's persisted state. Here Int2 holds the component id, Long1 the start
        /// ticks, Bool1 whether the alternative is used, Double3 the count against the setpoint,
        /// Double4 and Double5 the intake and acceptable quantity, Double6 the weight before a
        /// pause, and Double8 the setpoint.
        /// </summary>
        private PersistentProgramLineState m_freezeState;
        private COMPONENTINTAKE m_state = COMPONENTINTAKE.NOT_STARTED;
        private DateTime m_started;
        /// <summary>
        /// Set to the thread that called execute, before anything else is checked.
        /// </summary>
        private Thread m_theCallersThread;
        private IOMsg m_allocatedMsg;
        private HardAlarm m_lastRegisteredHardAlarm;

        /// <summary>
        /// Marked volatile because the allocation loop and the IO event threads read these while
        /// other threads set them.
        /// </summary>
        private volatile bool m_suspended;
        private volatile bool m_shouldBeRunning;
        private bool m_isRunning;
        private bool m_wasReset;
        private COMPONENT_INTAKE_EXCEPTIONS m_componentException = COMPONENT_INTAKE_EXCEPTIONS.NONE;

        private double m_intakeQuantity;
        private double m_acceptableIntakeQuantity;
        /// <summary>
        /// A value of -1 means not yet registered; informgui reports an Actual of 0 until
        /// m_currentWeightBeforeIntake is 0 or more.
        /// </summary>
        private double m_currentWeightBeforeIntake = -1;
        private double m_currentWeightBeforeAlternativeComponent = -1;
        private double m_curentWeightBeforePause;
        private double m_currentAmountIntakenOnTimedIntake;
        private double m_actualAccordingToSetPoint;
        private double m_setPoint;
        private double m_intakeTime = 1;
        private bool m_alternativeComponentUsed;
        private bool m_intakeOnTime;

        /// <summary>
        /// A value of 0 means no threshold event is subscribed; finishIntake resets and
        /// unsubscribes only a non-zero id. The id used is the scale id.
        /// </summary>
        private int m_curEventIdForThreshold;
        /// <summary>
        /// Guards m_AfterIntakeActionHasBeenTaken, so onThresholdReached acts only once even when
        /// ending triggers arrive on several threads.
        /// </summary>
        private object m_syncFlowTimer = new object();
        private bool m_AfterIntakeActionHasBeenTaken;
        private bool m_flowWasUnderLimit;
        private System.Threading.Timer m_flowTimer;
        private int m_flowTimerInterval;
        private int m_timeToStartFlowMonitoring;
        private int m_minFlowInAmountPrFlowInterval;
        private int m_currentCheck;
        private int m_noOfCheckBeforeFlowCanBeCalculated;
        private Queue m_scaleResultsNeededForFlowCalculation = new Queue();
        private double m_currentContent;
        private double m_oldContent;

        private System.Threading.Timer m_pauseTimer;
        private int m_pauseTimerInterval = 1000;
        private System.Threading.Timer m_calcTimer;
        private System.Threading.Timer m_pauseBetweenMillSpeedChangeTimer;
        private int m_pauseBetweenMillSpeedChangeTimerInterval = 1000;
        private int m_pauseBetweenMillSpeedChange;
        private bool m_pauseBetweenMillSpeedChangeDone;

        public ComponentIntakeExec_BW()
        {
        }

        public bool IsRunning
        {
            get { return m_isRunning; }
            set { m_isRunning = value; }
        }

        /// <summary>
        /// Runs the intake described by param and returns when it has ended.
        /// </summary>
        public void execute(IntakeParam param)
        {
            m_theCallersThread = Thread.CurrentThread;
            // The throw comes before the try, so the finally below does not run for a refused
            // second call, and the intake already running keeps IsRunning true.
            if (IsRunning)
                throw new WaitForIntakeToFinishException("Wait for intake to finish", null);
            IsRunning = true;
            try
            {
                // The same object serves successive intakes, so every per-run field is reset
                // before the new one starts.
                m_shouldBeRunning = true;
                m_wasReset = false;
                m_currentWeightBeforeIntake = -1;
                m_currentWeightBeforeAlternativeComponent = -1;
                m_currentAmountIntakenOnTimedIntake = 0;
                m_actualAccordingToSetPoint = 0;
                m_alternativeComponentUsed = false;
                m_flowWasUnderLimit = false;
                m_lastRegisteredHardAlarm = null;
                m_pauseBetweenMillSpeedChangeDone = false;
                m_componentException = COMPONENT_INTAKE_EXCEPTIONS.NONE;
                // This must come first, because the scale, component, quantities and freeze state
                // written below are all set by it.
                initMemberVarsUsed(param);
                m_started = DateTime.Now;
                m_freezeState.Int2 = m_component.Id;
                m_freezeState.Long1 = m_started.Ticks;
                m_freezeState.Bool1 = false;
                m_freezeState.Double4 = m_intakeQuantity;
                m_freezeState.Double5 = m_acceptableIntakeQuantity;
                // START_INTAKE is persisted together with the start values just written into the
                // freeze state.
                stateChanged(COMPONENTINTAKE.START_INTAKE);
                logEvent(COMPONENT_INTAKE_OPERATION_MESSAGE.STARTED);
                registerCurrentAmount();
                preRegisterIntake();
                restartIntake();
                // From here on the intake is driven by IO events and timers. The finally clears
                // IsRunning whether execute returns normally or through an exception.
                SuspendTheCallersThread();
            }
            finally
            {
                IsRunning = false;
            }
        }

        private void initMemberVarsUsed(IntakeParam param)
        {
            m_param = param;
            m_scale = (Scale)ScaleHolder.Instance.getScale(param.ScaleId).EntityObject;
            m_component = (Component)ComponentHolder.Instance.getComponent(param.Component).EntityObject;
            m_intakeQuantity = param.IntakeQuantity;
            m_acceptableIntakeQuantity = param.AcceptableIntakeQuantity;
            // A freeze state passed in replaces the held one. Otherwise one held from an earlier
            // run is reused, and a new one is created only when none exists yet.
            if (param.ThePersistentProgramLineState != null)
                m_freezeState = param.ThePersistentProgramLineState;
            else if (m_freezeState == null)
                m_freezeState = new PersistentProgramLineState();
            m_freezeState.ScaleId = param.ScaleId;
        }

        /// <summary>
        /// Allocates and switches on the component's equipment and starts the intake toward the
        /// rest of the intake quantity, as a timed intake or against a scale threshold.
        /// </summary>
        private void restartIntake()
        {
            // Cleared, so the threshold end is acted on again after a restart with the alternative
            // component.
            m_AfterIntakeActionHasBeenTaken = false;
            registerCurrentAmount();
            // This check comes before any allocation, so an intake that would overflow raises a
            // hard alarm and stops the program line with nothing switched on.
            if (isComponentOverFlowing())
            {
                AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.INTAKE,
                    HARD_ALARM_DESCRIPTION.GENERAL_ALARM_ABORT, m_component.Id, 0, 0, "", HARD_ALARM_DESCRIPTION_ENUM.NONE));
                throw new StopProgramLineException("Intake would overflow the scale", null);
            }
            allocateEquipment(m_component.Id);
            startIntakeEquipment();
        }

        private void restartIntakeWithAlternativeComponent()
        {
            m_alternativeComponentUsed = true;
            m_freezeState.Bool1 = true;
            // The weight is taken before the switch, and the new component is stored in the freeze
            // state and persisted before its equipment starts.
            registerCurrentWeightBeforeAlternativeComponent();
            m_component = (Component)ComponentHolder.Instance.getComponent(m_param.AlternativeComponent).EntityObject;
            m_freezeState.Int2 = m_component.Id;
            updatePersistentState();
            restartIntake();
        }

        private void allocateEquipment(int componentId)
        {
            IOMsg msg = createMsgForAllocatingEquipment(componentId, m_scale.Id, new IOMsg());
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            msg.FromPcId = ProcessControllerHolder.Instance.ThisMachine.Id;
            bool firstTry = true;
            // Retries every second until allocation succeeds. The GUI is told at each try, but
            // only the first notice is logged as a new phase. A stop request ends the wait with
            // StopProgramLineException.
            while (!m_allocHelper.allocateUnits(msg, ALLOCATED_BY.RECIPE_EXECUTION))
            {
                if (!m_shouldBeRunning)
                    throw new StopProgramLineException("ShouldBeRunning == false", null);
                informgui(COMPONENT_INTAKE_OPERATION_MESSAGE.WAIT_FOR_EQUIPMENT, firstTry);
                firstTry = false;
                Thread.Sleep(1000);
            }
            m_allocatedMsg = msg;
        }

        private void startIntakeEquipment()
        {
            IOMsg onMsg = new IOMsg();
            onMsg.Id = UniqueIdCreater.Instance.getUniqueId();
            onMsg.FromPcId = ProcessControllerHolder.Instance.ThisMachine.Id;
            ComponentEquipment_BC.Instance.addPreparationEquipment(m_component.Id, true, onMsg);
            ComponentEquipment_BC.Instance.addCoFunctioningEquipmentThatShouldBeRunning(m_component.Id, m_scale.Id, COFUNCTIONING_EQUIPMENT_FLAG.Flux, onMsg);
            stateChanged(COMPONENTINTAKE.TURNING_ON_INTAKE_EQUIPMENT);
            // A quantity below the afterflow is taken by time instead of by threshold, since the
            // scale would overshoot the threshold anyway.
            if (isIntakeLessThanAfterflow())
            {
                ComponentEquipment_BC.Instance.addIntakeEquipment(m_component.Id, true, onMsg);
                executeIOMsg(onMsg);
                // The setpoint is m_intakeQuantity divided by calcKgPrSec(), rounded up to whole
                // units; a quotient of 12.5 gives 13. A component with an IntakeRate of 0 or less
                // gets 0.
                m_setPoint = m_component.IntakeRate > 0 ? Math.Ceiling(m_intakeQuantity / calcKgPrSec()) : 0;
                m_freezeState.Double8 = m_setPoint;
                stateChanged(COMPONENTINTAKE.WAITING_ON_COMPLETE_REACTION);
                informgui(COMPONENT_INTAKE_OPERATION_MESSAGE.TIMED_INTAKE, true);
                startPauseTimer();
            }
            else
            {
                // The scale id serves as the event id. It is subscribed before the threshold
                // message is sent, so an event raised right after sending is not missed.
                m_curEventIdForThreshold = m_scale.Id;
                IOMessageHandler.Instance.subscribeEvent(this, m_curEventIdForThreshold);
                onMsg.addDataMessage(MixFunctions.Instance.createScaleThresholdMessage(m_scale, calcScaleValueFromQuantity(m_intakeQuantity),
                    m_curEventIdForThreshold));
                ComponentEquipment_BC.Instance.addIntakeEquipmentWithThreshold(m_component.Id, true, onMsg, m_curEventIdForThreshold);
                executeIOMsg(onMsg);
                stateChanged(COMPONENTINTAKE.RECIPE_EXECUTION);
                informgui(COMPONENT_INTAKE_OPERATION_MESSAGE.INTAKE_IN_PROGRESS, true);
                // Flow checks start after the equipment's start-up time and are judged against the
                // scale's minimum weighing seconds and kilograms.
                startFlowMonitoring(ComponentEquipment_BC.Instance.getStartUpTime(m_component.Id, m_scale.Id),
                    FLOW_CHECK_INTERVAL_MSEC, m_scale.MinWeighingSec, m_scale.MinWeighingKg);
            }
        }

        private void executeIOMsg(IOMsg msg)
        {
            // Any refused IO message raises a hard alarm and stops the program line.
            if (!ExecuteIOMsg.Instance.executeIOMsg(msg))
            {
                AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.INTAKE,
                    HARD_ALARM_DESCRIPTION.GENERAL_SERVER_ERROR, m_component.Id, 0, 0, "", HARD_ALARM_DESCRIPTION_ENUM.NONE));
                throw new StopProgramLineException("executeIOMsg failed", null);
            }
        }

        /// <summary>
        /// The intake equipment is closed; preparation and co-functioning equipment keep running
        /// for the component's pause time, counted by the pause timer.
        /// </summary>
        private void startPause(bool resumed)
        {
            IOMsg offMsg = new IOMsg();
            offMsg.Id = UniqueIdCreater.Instance.getUniqueId();
            offMsg.FromPcId = ProcessControllerHolder.Instance.ThisMachine.Id;
            ComponentEquipment_BC.Instance.addIntakeEquipment(m_component.Id, false, offMsg);
            executeIOMsg(offMsg);
            // A resumed pause keeps its elapsed count and the weight saved at its first start; a
            // fresh pause starts counting at 0 from the current content.
            if (!resumed)
            {
                m_actualAccordingToSetPoint = 0;
                m_curentWeightBeforePause = m_scale.ActualContentKg;
            }
            // The pause length becomes the setpoint that checkSetPoint compares the count against.
            m_setPoint = m_component.PauseTime;
            m_freezeState.Double3 = m_actualAccordingToSetPoint;
            m_freezeState.Double6 = m_curentWeightBeforePause;
            m_freezeState.Double8 = m_setPoint;
            stateChanged(COMPONENTINTAKE.PAUSED);
            informgui(COMPONENT_INTAKE_OPERATION_MESSAGE.PAUSE, true);
            startPauseTimer();
        }

        private void checkSetPoint()
        {
            m_freezeState.Double3 = m_actualAccordingToSetPoint;
            // Nothing happens below the setpoint; with a setpoint of 13, the thirteenth count
            // acts. Reaching it ends a pause through finishIntakeAfterPause. A timed intake goes
            // into a pause when pause equipment is used, and straight to finishIntake otherwise.
            if (m_actualAccordingToSetPoint < m_setPoint)
                return;
            stopPauseTimer();
            if (m_state == COMPONENTINTAKE.PAUSED)
            {
                finishIntakeAfterPause();
            }
            else if (isPauseEquipmentUsed())
            {
                m_currentAmountIntakenOnTimedIntake = 0;
                startPause(false);
            }
            else
            {
                m_currentAmountIntakenOnTimedIntake = 0;
                finishIntake();
            }
        }

        private void finishIntakeAfterPause()
        {
            stateChanged(COMPONENTINTAKE.PAUSED_AFTER_INTAKE);
            finishIntake();
        }

        /// <summary>
        /// Stops what the next component does not use, registers the intake and releases the
        /// caller.
        /// </summary>
        private void finishIntake()
        {
            // Timers and flow monitoring are stopped first so no late tick acts on a finished
            // intake; the threshold event is then reset and unsubscribed.
            stopPauseTimer();
            stopFlowMonitoring();
            if (m_curEventIdForThreshold != 0)
            {
                ScaleEquipment_BC.Instance.resetEvent(m_scale.Id, m_curEventIdForThreshold);
                IOMessageHandler.Instance.unsubscribeEvent(this, m_curEventIdForThreshold);
                m_curEventIdForThreshold = 0;
            }
            stopAllRunningEquipment(false, true);
            DeallocateBeforeSwitchingToNextComponent(true, m_param.NextComponent);
            stateChanged(COMPONENTINTAKE.COMPLETED);
            // A short intake is only logged; it is still registered below.
            if (!acceptableAmountReached())
                m_log.logALineToFile("Component " + m_component.Id + ": acceptable amount " + m_acceptableIntakeQuantity + " not reached (" + calcCurrentAmount() + ")", true);
            // A batch already set is kept, and only when none is set is the scale's current batch
            // taken.
            m_mixesBatch = m_mixesBatch != null ? m_mixesBatch : m_scale.ActualContentBatch;
            registerIntake();
            finalRegisterIntake();
            informgui(COMPONENT_INTAKE_OPERATION_MESSAGE.FINNISHED, true);
            // m_shouldBeRunning is cleared before the caller is resumed, so eventOnCANSucceeded
            // ignores any threshold event arriving late.
            m_shouldBeRunning = false;
            resumeTheSuspendedCaller(COMPONENT_INTAKE_EXCEPTIONS.NONE, false);
        }

        /// <summary>
        /// Only outputs this server allocated are handed back.
        /// </summary>
        private IOMsg DetermineWhichToBeDeallocated(IOMsg dealloc)
        {
            IOMsg own = new IOMsg();
            own.Id = UniqueIdCreater.Instance.getUniqueId();
            own.FromPcId = ProcessControllerHolder.Instance.ThisMachine.Id;
            int thisPc = ProcessControllerHolder.Instance.ThisMachine.Id;
            foreach (IODataMessage dataMsg in dealloc.MessagesAL)
            {
                // An output is kept when its lookup fails, when no PC holds it (IsAllocatedByPc 0
                // or less), or when this PC holds it. Outputs held by another PC are left out.
                Result result = LogicalToPhysicalHolder.Instance.getPhysicIO(dataMsg.PhysicalId, dataMsg.Node, dataMsg.ExitType);
                if (!result.Succeed || ((PhysicIO)result.EntityObject).IsAllocatedByPc <= 0
                    || ((PhysicIO)result.EntityObject).IsAllocatedByPc == thisPc)
                {
                    own.addDataMessage(dataMsg);
                }
            }
            return own;
        }

        private void stateChanged(COMPONENTINTAKE state)
        {
            // Only real changes are logged, but every call persists the freeze state, since other
            // fields of it may have been changed just before.
            if (state != m_state)
                m_log.logALineToFile("ComponentIntake scale " + (m_scale != null ? m_scale.Id : 0) + " NEW STATE: " + state, false);
            m_state = state;
            if (m_freezeState != null)
            {
                m_freezeState.State = (int)state;
                updatePersistentState();
            }
        }

        private void informgui(COMPONENT_INTAKE_OPERATION_MESSAGE message, bool newPhase)
        {
            PROGRAMLINE_STATUS_MESSAGE status;
            // Maps the intake phase to a GUI status text; any message not listed falls to the
            // kilogram intake text.
            switch (message)
            {
                case COMPONENT_INTAKE_OPERATION_MESSAGE.PREPERATION: status = PROGRAMLINE_STATUS_MESSAGE.PREPERATION_OF_COMPONENT_NO_componentId_setPoint_SECONDS_ACTUAL_actual_SECONDS; break;
                case COMPONENT_INTAKE_OPERATION_MESSAGE.WAIT_FOR_EQUIPMENT: status = PROGRAMLINE_STATUS_MESSAGE.WAITING_FOR_EQUIPMENT_COMPONENT_NO_componentId_AWAIT_ALLOCATION; break;
                case COMPONENT_INTAKE_OPERATION_MESSAGE.TIMED_INTAKE: status = PROGRAMLINE_STATUS_MESSAGE.TIMED_INTAKE_OF_COMPONENT_NO_componentId_setPoint_SECONDS_ACTUAL_actual_SECONDS; break;
                case COMPONENT_INTAKE_OPERATION_MESSAGE.WAITING_FOR_MILL: status = PROGRAMLINE_STATUS_MESSAGE.WAITING_FOR_MILL_actual_SECONDS_LEFT; break;
                case COMPONENT_INTAKE_OPERATION_MESSAGE.CHECKING_INTAKE_VÁLVES:
                case COMPONENT_INTAKE_OPERATION_MESSAGE.WAITING_FOR_VALVES: status = PROGRAMLINE_STATUS_MESSAGE.WAITING_FOR_INTAKE_VALVES_actual_SECONDS_LEFT; break;
                case COMPONENT_INTAKE_OPERATION_MESSAGE.PAUSE:
                case COMPONENT_INTAKE_OPERATION_MESSAGE.INTAKE_AFTER_PAUSE:
                case COMPONENT_INTAKE_OPERATION_MESSAGE.PAUSE_BETWEEN_MILL_SPEED_CHANGE: status = PROGRAMLINE_STATUS_MESSAGE.PAUSE_AFTER_INTAKE_setpoint_ACTUAL_actual_SECONDS; break;
                case COMPONENT_INTAKE_OPERATION_MESSAGE.STOP:
                case COMPONENT_INTAKE_OPERATION_MESSAGE.STOPPED: status = PROGRAMLINE_STATUS_MESSAGE.OPERATOR_INITIATED_STOP; break;
                default: status = PROGRAMLINE_STATUS_MESSAGE.INTAKE_OF_COMPONENT_NO_componentId_setPoint_KG_ACTUAL_actual_KG_EXPECTED_AFTERFLOWAMOUNT_afterflowAmount_KG; break;
            }
            if (newPhase)
                m_log.logALineToFile("ComponentIntake scale " + m_scale.Id + " component " + m_component.Id + ": " + message, false);
            OperationMessage opMsg = new OperationMessage(m_started, ProgramLineType.COMPONENT_INTAKE, status,
                m_param.ProgramProcessNumber, m_param.StepNumber, m_scale.Id, m_param.DigitalAgitatorSpeed,
                (int)m_setPoint, (int)m_actualAccordingToSetPoint, 0);
            opMsg.ComponentId = m_component.Id;
            opMsg.AlternativeComponentId = m_param.AlternativeComponent;
            opMsg.UsingAlternative = m_alternativeComponentUsed;
            opMsg.ActualContentKg = m_scale.ActualContentKg;
            opMsg.AfterFlowAmount = ComponentEquipment_BC.Instance.getAfterFlowInKg(m_component.Id, m_scale.Id);
            // For a weighed intake, the kilogram target and the amount taken so far replace the
            // seconds setpoint and count; during a timed intake or a pause, the seconds stay.
            if (m_state != COMPONENTINTAKE.WAITING_ON_COMPLETE_REACTION && m_state != COMPONENTINTAKE.PAUSED)
            {
                opMsg.SetPoint = (int)m_intakeQuantity;
                opMsg.Actual = m_currentWeightBeforeIntake >= 0 ? (int)calcCurrentAmount() : 0;
            }
            ClientServiceAgent.Instance.programLineStatus(opMsg);
        }

        private void onThresholdReached()
        {
            // The check-and-set under the lock lets only the first of several ending triggers go
            // on.
            lock (m_syncFlowTimer)
            {
                if (m_AfterIntakeActionHasBeenTaken)
                    return;
                m_AfterIntakeActionHasBeenTaken = true;
            }
            IOMessageHandler.Instance.unsubscribeEvent(this, m_curEventIdForThreshold);
            stopFlowMonitoring();
            // With pause equipment the intake goes into a pause; otherwise it finishes at once.
            if (isPauseEquipmentUsed())
                startPause(false);
            else
                finishIntake();
        }

        #region IIOMessageObserver

        public void eventOnCANSucceeded(int eventId)
        {
            // Events for another id, or events arriving after the intake has stopped, are ignored.
            if (eventId != m_curEventIdForThreshold || !m_shouldBeRunning)
                return;
            try
            {
                onThresholdReached();
            }
            catch (StopProgramLineException e)
            {
                // A stop request switches the equipment off and resumes the caller with the stop
                // code, without a hard alarm.
                stopAllRunningEquipment(true, false);
                m_log.logALineToFile("Intake stopped: " + e.Message + e.StackTrace, true);
                resumeTheSuspendedCaller(COMPONENT_INTAKE_EXCEPTIONS.STOP_PROGRAM_LINE_EXCEPTION, false);
            }
            catch (Exception e)
            {
                m_log.logALineToFile("Exception during eventOnCANSucceeded: " + e.Message + e.StackTrace, true);
                // Any other failure raises a general hard alarm before the caller is resumed with
                // the server error code.
                AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.INTAKE,
                    HARD_ALARM_DESCRIPTION.GENERAL_SERVER_ERROR, 0, 0, 0, "", HARD_ALARM_DESCRIPTION_ENUM.NON_SPECIFIED));
                resumeTheSuspendedCaller(COMPONENT_INTAKE_EXCEPTIONS.GENERAL_SERVER_ERROR, false);
            }
        }

        public void eventOnCANFailed(int eventId)
        {
            // A failed threshold event aborts the intake: the flow watch and equipment are
            // stopped, a hard alarm carries the event id, and the caller is resumed with
            // INTAKE_FAILED.
            if (eventId != m_curEventIdForThreshold)
                return;
            IOMessageHandler.Instance.unsubscribeEvent(this, eventId);
            stopFlowMonitoring();
            stopAllRunningEquipment(true, false);
            AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.INTAKE,
                HARD_ALARM_DESCRIPTION.GENERAL_ALARM_ABORT, m_component.Id, eventId, 0, "", HARD_ALARM_DESCRIPTION_ENUM.STOPINTAKE));
            resumeTheSuspendedCaller(COMPONENT_INTAKE_EXCEPTIONS.INTAKE_FAILED, false);
        }

        /// <summary>
        /// Raised on the IO queue thread, which must go on delivering the acknowledgements of the
        /// outputs the intake's end switches, so the intake ends on a thread of its own.
        /// </summary>
        public void CanEvent(object sender, CANEventArgs args)
        {
            // The thread is not marked as background; exceptions on it are caught inside
            // eventOnCANSucceeded.
            new Thread(delegate() { eventOnCANSucceeded(args.CanEventId); }).Start();
        }

        #endregion

        #region ISetPointObserver

        public void setPointChanged(int setPoint)
        {
            // A setpoint set from outside replaces the current one and is persisted at once.
            m_setPoint = setPoint;
            if (m_freezeState != null)
            {
                m_freezeState.Double8 = setPoint;
                updatePersistentState();
            }
        }

        public int getSetPoint()
        {
            // The setpoint is truncated to whole units for the caller.
            return (int)m_setPoint;
        }

        #endregion
    }
}

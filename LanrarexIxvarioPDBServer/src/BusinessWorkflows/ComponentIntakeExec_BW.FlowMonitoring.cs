using System;
using System.Linq;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using System.Data.SqlClient;
using System.Threading;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ComponentIntakeExec_BW: IAllocationObserver, 
                                          IIOMessageObserver,
                                          ProgramLine_BW,
                                          IAlarmObserver, ISetPointObserver
    {
       
        /*************************************flow monitoring **************************************/
        /// <summary>
        /// Checks every seconds for an increasing weight. If no increasing in weight is observed 
        /// within a certain time an action should occur.
        /// </summary>
        /// <param name="startUpTime">Time in seconds from the start</param>
        /// <param name="checkIntervalInMsec">Time in ms between each check</param>
        /// <param name="flowIntervalInSec">The permissible time to get at least minFlowInAmountPrFlowInterval amount</param>
        /// <param name="minFlowInAmountPrFlowInterval">Min flow for the flowIntervalInSec</param>
        private void startFlowMonitoring(int startUpTime, int checkIntervalInMsec, int flowIntervalInSec, int minFlowInAmountPrFlowInterval)
        {
            m_minFlowInAmountPrFlowInterval = minFlowInAmountPrFlowInterval;
            m_currentCheck = 0;
            m_scaleResultsNeededForFlowCalculation.Clear();
            // The queue must fill to this many samples before a flow can be compared. A check
            // interval of zero or less gives no usable count.
            m_noOfCheckBeforeFlowCanBeCalculated = calculateNoOfCheckNeededBeforeCalculation(flowIntervalInSec, checkIntervalInMsec);
            TimerCallback timerCallBack = new TimerCallback(updateFlow);
            m_log.logALineToFile("START FLOW MONITORING : startUpTime: " + startUpTime * 1000 + " checkIntervalInMsec: " + checkIntervalInMsec + " m_noOfCheckBeforeFlowCanBeCalculated: " + m_noOfCheckBeforeFlowCanBeCalculated + " m_minFlowInAmountPrFlowInterval: " + m_minFlowInAmountPrFlowInterval, true);
            m_timeToStartFlowMonitoring = startUpTime * 1000;
            m_flowTimerInterval = checkIntervalInMsec;
            // The timer is one-shot: the first tick comes after 1 s whatever the check interval
            // is, and each tick re-arms it at its end, so ticks never overlap.
            m_flowTimer = new System.Threading.Timer(timerCallBack, null, 1000, 0);
        }
        /// <summary>
        /// Fires the flow timer with the given interval. Reads the current content of the scale.
        /// <br/>The result is placed in a queue from which we have to wait x checked before we can 
        /// calculate the flow. If the flow is not within the min flow rate allowed necessary actions are taken.
        /// 
        /// When ready to take the actions either a pause is started or the intake is finished
        /// </summary>
        /// <param name="state"></param>
        private void updateFlow(Object state)
        {
            DateTime currentTime = DateTime.Now;
            // Each tick takes one check interval off the start-up delay.
            m_timeToStartFlowMonitoring=((m_timeToStartFlowMonitoring<m_flowTimerInterval) ? 0:m_timeToStartFlowMonitoring-m_flowTimerInterval);
            LogToFile.Instance.logALineToFile("tim;Th_TC;bwComI2;1", false, EXTENDED_LOGGING.FLOWCHANGEMONITORING);
            try
            {
                if (!m_shouldBeRunning)
                {
                    if (m_flowTimer != null)
                    {
                        m_flowTimer.Dispose();
                        m_flowTimer = null;
                    }
                }
                else
                {
                    informgui(COMPONENT_INTAKE_OPERATION_MESSAGE.CHECK_FLOW, false);
                    if (m_timeToStartFlowMonitoring <= 0)
                    {
                        m_currentContent = m_scale.ActualContentKg;
                        m_scaleResultsNeededForFlowCalculation.Enqueue(m_currentContent);
                        m_currentCheck++;
                        m_log.logALineToFile("Update flow: " + m_currentCheck, false);
                        // Flow is checked. 
                        if (m_currentCheck >= m_noOfCheckBeforeFlowCanBeCalculated)
                        {
                            // The queue stays at this length, so each later tick compares the
                            // newest sample with one taken N-1 ticks earlier. With N = 5 and 3000
                            // ms, that is 12 s of flow.
                            m_oldContent = (double)m_scaleResultsNeededForFlowCalculation.Dequeue();
                            m_log.logALineToFile("Current flow: " + (m_currentContent - m_oldContent) + " needed flow: " + m_minFlowInAmountPrFlowInterval, false);
                            // A falling weight gives a negative flow and also counts as too
                            // little.
                            if (m_currentContent - m_oldContent < m_minFlowInAmountPrFlowInterval)
                            {
                                // Dropping the timer here means the re-arm at the end is skipped,
                                // so no further flow ticks run.
                                if (m_flowTimer != null)
                                {
                                    m_flowTimer.Dispose();
                                    m_flowTimer = null;
                                }
                                // Only the first caller under m_syncFlowTimer takes the
                                // after-intake action; m_AfterIntakeActionHasBeenTaken keeps it
                                // from running twice.
                                lock (m_syncFlowTimer)
                                {
                                    if (!m_AfterIntakeActionHasBeenTaken)
                                    {
                                        m_log.logALineToFile("********************** FLOW ACTION TAKEN ***************",true);
                                        // The threshold event is reset and unsubscribed before
                                        // acting, so the threshold path cannot also end this
                                        // intake.
                                        ScaleEquipment_BC.Instance.resetEvent(m_scale.Id, m_curEventIdForThreshold);
                                        IOMessageHandler.Instance.unsubscribeEvent(this, m_curEventIdForThreshold);
                                        m_AfterIntakeActionHasBeenTaken = true;
                                        stopPauseTimer();
                                        // The flag is stored in the frozen state and persisted
                                        // together with the in-memory flag.
                                        m_freezeState.Bool3 = m_flowWasUnderLimit = true;
                                        updatePersistentState();
                                    }
                                }
                                // This runs whenever the flag is set, even when the guarded block
                                // above had already run earlier.
                                if (m_flowWasUnderLimit)
                                {
                                    if (isPauseEquipmentUsed())
                                    {
                                        startPause(false); // stopIntake is called after pause
                                    }
                                    else
                                    {
                                        finishIntake(); // stopIntake is called by finish intake.
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (StopProgramLineException e)
            {
                // Equipment is stopped before the caller is resumed with the fatal result.
                stopAllRunningEquipment(true, false);
                m_log.logALineToFile("------------- Intake stopped: " + e.Message + " ---------------" + e.StackTrace, true);
                resumeTheSuspendedCaller(COMPONENT_INTAKE_EXCEPTIONS.FATAL_EXCEPTION, false);
            }
            catch (DataValidatingException e)
            {
                m_log.logALineToFile("eventOnCANSucceeded (Data validating error): " + e.Message + e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.INTAKE, HARD_ALARM_DESCRIPTION.DATA_VALIDATING_FAILED, 0, 0, 0, e.ValidationSender, HARD_ALARM_DESCRIPTION_ENUM.NON_SPECIFIED));
                resumeTheSuspendedCaller(COMPONENT_INTAKE_EXCEPTIONS.DATA_VALIDATING_FAILED, false);
            }
            catch (NoRemoteScaleException)
            {
                AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.INTAKE, HARD_ALARM_DESCRIPTION.TIMEOUT_CONNECTING_TO_REMOTE_SCALE, 0, 0, 0, "", HARD_ALARM_DESCRIPTION_ENUM.STOPINTAKE));
                resumeTheSuspendedCaller(COMPONENT_INTAKE_EXCEPTIONS.TIMEOUT_CONNECTING_TO_REMOTE_SCALE, false);
            }
            catch (Exception e)
            {
                m_log.logALineToFile("Error during update flow: " + e.Message + e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.INTAKE, HARD_ALARM_DESCRIPTION.GENERAL_SERVER_ERROR, 0, 0, 0, "", HARD_ALARM_DESCRIPTION_ENUM.NON_SPECIFIED));
                resumeTheSuspendedCaller(COMPONENT_INTAKE_EXCEPTIONS.GENERAL_SERVER_ERROR, false);
            }
            LogToFile.Instance.logALineToFile("tim;Th_TC;bwComI2;-1", false, EXTENDED_LOGGING.FLOWCHANGEMONITORING);
            // Only a timer still alive is re-armed; a stopped or flow-ended intake leaves it null.
            if (m_flowTimer != null) 
            {
                TimeSpan ts =new TimeSpan(DateTime.Now.Ticks - currentTime.Ticks);
                // The time spent in this callback is subtracted so ticks keep their nominal
                // spacing. With a 1000 ms interval and a 300 ms callback, the next tick comes in
                // 700 ms; an overrun fires at once.
                m_flowTimer.Change((ts.TotalMilliseconds < m_flowTimerInterval) ? (int)(((double)m_flowTimerInterval) - ts.TotalMilliseconds) : 0, 0); 
            }
        }
        /// <summary>
        /// Counts up the actual value according to the set point, informs the gui and checks the set point.
        /// </summary>
        /// <param name="state"></param>
        private void updatePauseTime(Object state)
        {
            DateTime currentTime = DateTime.Now;
            LogToFile.Instance.logALineToFile("tim;Th_TC;bwComI3;1", false, EXTENDED_LOGGING.FLOWCHANGEMONITORING);
            try
            {
                if (!m_shouldBeRunning)
                {
                    // When stopped, the timer is dropped, so the re-arm below is skipped.
                    m_pauseTimer.Dispose();
                    m_pauseTimer = null;
                }
                else
                {
                    // Actual counts one unit per pause tick; with a 1000 ms interval that is
                    // seconds.
                    m_actualAccordingToSetPoint++;
                    switch (m_state)
                    {
                        case COMPONENTINTAKE.INTAKE:
                            informgui(COMPONENT_INTAKE_OPERATION_MESSAGE.INTAKE, false);
                            break;
                        case COMPONENTINTAKE.PAUSE:
                            informgui(COMPONENT_INTAKE_OPERATION_MESSAGE.INTAKE_AFTER_PAUSE, false);
                            break;
                    }
                    checkSetPoint();
                    m_log.logALineToFile("SETPOINT: " + m_setPoint + " Actual: " + m_actualAccordingToSetPoint, true);

                }
            }
            catch (DataValidatingException e)
            {
                AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.INTAKE, HARD_ALARM_DESCRIPTION.DATA_VALIDATING_FAILED, 0, 0, 0, e.ValidationSender, HARD_ALARM_DESCRIPTION_ENUM.NON_SPECIFIED));
                resumeTheSuspendedCaller(COMPONENT_INTAKE_EXCEPTIONS.DATA_VALIDATING_FAILED, false);
            }
            catch (Exception e)
            {
                // Errors raised after the intake was stopped give no alarm and do not resume the
                // caller.
                if (m_shouldBeRunning)
                {
                    AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.INTAKE, HARD_ALARM_DESCRIPTION.GENERAL_SERVER_ERROR, 0, 0, 0, "", HARD_ALARM_DESCRIPTION_ENUM.NON_SPECIFIED));
                    m_log.logALineToFile("Exception during update setpoint:" + m_setPoint + ", " + e.Message, true);
                    resumeTheSuspendedCaller(COMPONENT_INTAKE_EXCEPTIONS.GENERAL_SERVER_ERROR, false);
                }
            }
            LogToFile.Instance.logALineToFile("tim;Th_TC;bwComI3;-1", false, EXTENDED_LOGGING.FLOWCHANGEMONITORING);
            if (m_pauseTimer != null)
            {
                TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - currentTime.Ticks);
                m_pauseTimer.Change((ts.TotalMilliseconds < m_pauseTimerInterval) ? ((int)(((double)m_pauseTimerInterval) - ts.TotalMilliseconds)) : 0, 0);
            }
        }
        /// <summary>
        /// Starts the pause timer
        /// </summary>
        private void startPauseTimer()
        {
           
            // The timer is created once and then re-armed; it is one-shot and is re-armed by each
            // tick.
            if (m_pauseTimer == null) 
            {
                TimerCallback pauseTimerCall = new TimerCallback(updatePauseTime);
                m_pauseTimer = new System.Threading.Timer(pauseTimerCall, null, m_pauseTimerInterval, 0);
            }
            else
            {
                m_pauseTimer.Change(m_pauseTimerInterval, 0);
            }


        }
        /// <summary>
        /// Stops the pause timer
        /// </summary>
        private void stopPauseTimer()
        {
            if (m_pauseTimer != null)
            {
                m_pauseTimer.Dispose();
                m_pauseTimer = null;
            }
        }
        /// <summary>
        /// Calculates the current amount added
        /// </summary>
        /// <returns></returns>
        private double calcCurrentAmount() 
        {
            m_log.logALineToFile("Scale AD-Signal: "+m_scale.ADSignal,false);
            m_log.logALineToFile("ADDDED AMOUNT: " + (m_scale.ActualContentKg - m_currentWeightBeforeIntake), false);
            // This is relative to the weight before intake, so it is negative if the tank weight
            // has dropped.
            return m_scale.ActualContentKg - m_currentWeightBeforeIntake;
        }
        /// <summary>
        /// Calculates the amount of checks needed to pass before the flow can be calculated
        /// </summary>
        /// <param name="flowIntervalInSec"></param>
        /// <param name="checkIntervalInMsec"></param>
        /// <returns></returns>
        private int calculateNoOfCheckNeededBeforeCalculation(int flowIntervalInSec, int checkIntervalInMsec) 
        {
            // Rounded up so the compared window is never shorter than asked for. For example, 10 s
            // with 3000 ms checks gives ceil(3.33) + 1 = 5.
            return (int)(Math.Ceiling(((double)(flowIntervalInSec * 1000))/checkIntervalInMsec)) + 1; // we need to add them in a queue
        }

        /// <summary>
        /// Gets the afterflow time in seconds
        /// </summary>
        /// <returns></returns>
        private int calcTimeForIntakeInMsec()
        {
            double afterFlowInSec = ComponentEquipment_BC.Instance.getAfterFlowInSec(m_component.Id, m_scale.Id);
            
            // Fractional seconds are dropped, so 2.7 gives 2.
            return ((int)afterFlowInSec);
        }
        /// <summary>
        /// Gets the kg pr sec value from the component
        /// </summary>
        /// <returns></returns>
        private double calcKgPrSec() 
        {
            return ((Component)Lanrarex.Ixvario.PDBServer.BusinessEntities.ComponentHolder.Instance.getComponent(m_component.Id).EntityObject).IntakeRate;
        }
        /// <summary>
        /// Calculates the Scale Value from a chosen amount given
        /// </summary>
        /// <param name="amountNeeded"></param>
        /// <returns></returns>
        private double calcScaleValueFromQuantity(double amountNeeded) 
        {
            m_log.logALineToFile("Amount needed (setPoint): " + amountNeeded + " threshold: "+(m_currentWeightBeforeIntake + amountNeeded - ComponentEquipment_BC.Instance.getAfterFlowInKg(m_component.Id, m_scale.Id)), false);
            // The afterflow is subtracted only with pause equipment. Before 100, amount 500 and
            // afterflow 20 give a threshold of 580; without pause equipment it is 600.
            if (isPauseEquipmentUsed())
            {
                return m_currentWeightBeforeIntake + amountNeeded - ComponentEquipment_BC.Instance.getAfterFlowInKg(m_component.Id, m_scale.Id);
            }
            else
            {
                return m_currentWeightBeforeIntake + amountNeeded;
            }
        }
        /// <summary>
        /// Checks if the total amount is reached
        /// </summary>
        /// <returns></returns>
        private bool acceptableAmountReached() 
        {
            m_log.logALineToFile("ACCEPTABLE AMOUNT: " + m_acceptableIntakeQuantity + " ACCEPTED: " + ((calcCurrentAmount() >= m_acceptableIntakeQuantity)), false);
            // An acceptable quantity of zero or less is always reached.
            return m_acceptableIntakeQuantity <= 0 || (calcCurrentAmount() >= m_acceptableIntakeQuantity); 
        }

        /// <summary>
        /// Check if the scale can read the quantity given as intake and if the afterflow can go
        /// into the set point quantity and the afterflow. If not then it checks if the
        /// intake rate is zero, which indicates a check weight type bin. It also evaluates if
        /// the component weighedwas 0 before the release (should be loaded afterwards).
        /// The afterflow quantity is calculated as intakequantity-2 and all other
        /// parameters will remain the same. Otherwise time-intake is done.
        /// </summary>
        /// <returns></returns>
        private bool isIntakeLessThanAfterflow() 
        {
            double afterFlowInKg = ComponentEquipment_BC.Instance.getAfterFlowInKg(m_component.Id, m_scale.Id);
            // Both limits must hold. With an afterflow of 10, an intake of 12 qualifies (12 ≤ 15
            // and 12 ≤ 12.4), while 14 fails (14 > 12.8).
            if ((m_intakeQuantity <= afterFlowInKg + 5d) && m_intakeQuantity <= (afterFlowInKg + m_intakeQuantity * 0.2))
            {
                if (m_scale.AlarmAfterflow != 0)
                {
                    AlarmController.Instance.systemSoftAlarm(createSoftAlarmObject(SOFT_ALARM_CODE.INTAKE_LESS_THAN_AFTERFLOW));
                }
                if (m_component.IntakeRate <= 0) // This happens if it is for check weight bins
                {
                    m_log.logALineToFile("The intakeRate is 0 --> afterflow will be changed to intake quantity - 2 Kg.", false);
                    // The change is made on a copy and takes effect only through
                    // updateEquipmentList.
                    EquipmentList eq = ((EquipmentList)m_component.EquipmentListHT[m_scale.Id]).clone();
                    // The afterflow is the parameter's intake quantity minus 2, floored at 0. For
                    // example, 12 gives 10 and 1.5 gives 0.
                    eq.AfterflowInKg = (m_param.IntakeQuantity - 2 <= 0) ? 0 : m_param.IntakeQuantity - 2;
                    if (ComponentHolder.Instance.updateEquipmentList(eq) == false)
                    {
                        AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.INTAKE, HARD_ALARM_DESCRIPTION.GENERAL_SERVER_ERROR, 0, 0, 0, "", HARD_ALARM_DESCRIPTION_ENUM.NON_SPECIFIED));
                        // A failed update stops the program line after a hard alarm has been
                        // raised.
                        throw new StopProgramLineException("During UpdateAfterflow an error occured", null);
                    }
                    m_intakeOnTime = false;
                    m_currentAmountIntakenOnTimedIntake = 0;
                    return false;
                }
                else
                {
                    m_intakeOnTime = true;
                    // A timed intake continues counting from the amount already taken on time.
                    m_actualAccordingToSetPoint = m_currentAmountIntakenOnTimedIntake;
                    return true;
                }

            }
            else
            {
                // Not timed, so any earlier timed amount is cleared.
                m_currentAmountIntakenOnTimedIntake = 0;
                m_intakeOnTime = false;
                return false;
            }
        }
        /// <summary>
        /// Check of overflowing 
        /// </summary>
        /// <returns></returns>
        private bool isComponentOverFlowing() 
        {
            LogToFile.Instance.logALineToFile("About to take in: " + m_intakeQuantity, false);
            // Content is truncated before the free space is computed. With a maximum of 1000 and
            // content of 850.9, the free space is 150, so an intake of 151 overflows.
            return (m_scale.MaxInTank - ((int)m_scale.ActualContentKg)) < m_intakeQuantity;
        }
        /// <summary>
        /// Checks if we should check preparation equipment in this intake
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        private bool isPreparationEquipmentUsed(Lanrarex.Ixvario.PDBServer.BusinessEntities.Component component)
        {
            // Either no preparation type or a preparation time of zero or less disables
            // preparation.
            if (m_param.Preparation == PREPARATIONTYPE.NON || component.PreparationTime <= 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Checks if we should check pause equipment in this intake
        /// </summary>
        /// <returns></returns>
        private bool isPauseEquipmentUsed()
        {
            // A pause time of zero or less means no pause, so the intake is finished directly and
            // the set point keeps the full amount.
            if (m_component.PauseTime <= 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}

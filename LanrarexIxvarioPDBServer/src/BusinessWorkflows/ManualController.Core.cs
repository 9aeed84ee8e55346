/*
 * Keeps one manual-operation state for the scale selected by hand and pushes it to the clients
 * after each change. Client changes arrive through updateManualOperation, relay states through
 * statusChangedOnAlarmOut, and mode and alarm events through the observer callbacks. Most writes
 * to the shared ManualOperation happen under m_updateManualOperationLock, and updateClients then
 * sends the whole state. Two background loops refresh the state once a second while their volatile
 * flags are set. Leaving manual operation clears those flags and disposes the keep-alive timer.
 */
using System;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ManualController : IAlarmObserver, IOperationModeObserver
    {
        /// <summary>
        /// Created on the first access to Instance, under instanceLock.
        /// </summary>
        private static ManualController instance = null;
        private static object instanceLock = new object();

        /// <summary>
        /// This one object is read and written by client calls, alarm callbacks and both polling
        /// threads, and it is what clients get back in every Result.
        /// </summary>
        private ManualOperation m_manualOperation = new ManualOperation();
        private object m_updateManualOperationLock = new object();
        /// <summary>
        /// Replaced on each updateManualOperation call with the caller's login and user id.
        /// </summary>
        private Result userResult = new Result(new UserData());
        private int m_activatedEquipmentCounter = 0;
        /// <summary>
        /// The scale content when feeding started; updateDistributedQuantityKg subtracts the
        /// current content from it.
        /// </summary>
        private double m_scaleStartWeight = 0;
        private OperationMode m_operationMode;
        private bool m_hardAlarmActive = false;

        /// <summary>
        /// These flags are volatile so a polling thread sees operationModeChanged clear them
        /// without taking a lock. The loop then ends at its next check, within about one second.
        /// </summary>
        private volatile bool m_continueUpdatingDistributedQuantityKg = false;
        private volatile bool m_continueMonitoringTroughSensor = false;
        /// <summary>
        /// Each loop sets its own thread field back to null when it ends.
        /// </summary>
        private Thread m_updateDistributedQuantityKgThread = null;
        private Thread m_updateTroughSensorThread = null;
        private System.Timers.Timer m_keepAliveTimer = null;

        /// <summary>
        /// One minute; the timer fires once unless manualOperationKeepAlive restarts it first.
        /// </summary>
        private const int KEEP_ALIVE_TIMEOUT_MSEC = 60000;

        /// <summary>
        /// The controller subscribes before it reads the current mode, so a mode change made just
        /// after the read still reaches operationModeChanged.
        /// </summary>
        private ManualController()
        {
            OperationModeHandler.Instance.subscribeOperationMode(this);
            m_operationMode = OperationModeHandler.Instance.OperationMode;
            AlarmHandler.Instance.subscribeHardAlarm(this);
            AlarmHandler.Instance.subscribeSoftAlarm(this);
        }

        /// <summary>
        /// Every access takes the lock, so only one instance is ever built even when several
        /// threads ask at once.
        /// </summary>
        public static ManualController Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                        instance = new ManualController();
                    return instance;
                }
            }
        }

        /// <summary>
        /// The setter takes no lock itself, so updateManualOperation wraps it in
        /// m_updateManualOperationLock.
        /// </summary>
        public int ScaleNo
        {
            get { return m_manualOperation.ScaleNo; }
            set { m_manualOperation.ScaleNo = value; }
        }

        /// <summary>
        /// Returns the live shared object, not a snapshot. With scale 2 selected, a request for
        /// scale 3 returns null.
        /// </summary>
        public ManualOperation getManualOperation(int scaleNo)
        {
            lock (m_updateManualOperationLock)
            {
                return m_manualOperation.ScaleNo == scaleNo ? m_manualOperation : null;
            }
        }

        /// <summary>
        /// Applies one change from a client. Changes that switch equipment go through their set
        /// methods; plain settings are stored. A change no method handles fails with PARAMETER_INVALID.
        /// </summary>
        public Result updateManualOperation(ClientLogin login, ManualOperation manualOperation, MANUAL_OPERATION_CHANGED changed)
        {
            // A null login leaves the user id at its default.
            UserData user = new UserData();
            if (login != null)
                user.UserId = login.UserId;
            userResult = new Result(login, user);

            Result result = new Result();
            // The first four cases return the set method's Result directly. The other handled
            // cases fall through to the common success result, which carries the updated state.
            switch (changed)
            {
                case MANUAL_OPERATION_CHANGED.VALVE_TROUGH_SENSOR_ACT:
                    return setValveTroughSensorAct(login, manualOperation.ScaleNo, manualOperation.ValveTroughSensorAct);
                case MANUAL_OPERATION_CHANGED.COMPONENT_NO:
                    return setComponentNo(login, manualOperation.ScaleNo, manualOperation.ComponentNo);
                case MANUAL_OPERATION_CHANGED.COFUNCTIONING_EQUIPMENT_IN_OPERATION:
                    return setCoFunctioningEquipmentInOperation(login, manualOperation.ScaleNo, manualOperation.CoFunctioningEquipmentInOperation);
                case MANUAL_OPERATION_CHANGED.PREPARATION_IN_OPERATION:
                    return setPreparationInOperation(login, manualOperation.ScaleNo, manualOperation.PreparationInOperation);
                case MANUAL_OPERATION_CHANGED.SCALE_NO:
                    lock (m_updateManualOperationLock)
                    {
                        ScaleNo = manualOperation.ScaleNo;
                    }
                    break;
                case MANUAL_OPERATION_CHANGED.PEN_NO:
                    lock (m_updateManualOperationLock)
                    {
                        m_manualOperation.PenNo = manualOperation.PenNo;
                    }
                    break;
                case MANUAL_OPERATION_CHANGED.START_WHEN_FEED_VALVE_OPENS:
                    lock (m_updateManualOperationLock)
                    {
                        m_manualOperation.StartWhenFeedValveOpens = manualOperation.StartWhenFeedValveOpens;
                    }
                    break;
                // Both speeds are copied whichever of the two changed, so they always come from
                // the same client object.
                case MANUAL_OPERATION_CHANGED.DIGITAL_FEED_PUMP_SPEED:
                case MANUAL_OPERATION_CHANGED.ANALOG_FEED_PUMP_SPEED:
                    lock (m_updateManualOperationLock)
                    {
                        m_manualOperation.DigitalFeedPumpSpeed = manualOperation.DigitalFeedPumpSpeed;
                        m_manualOperation.AnalogFeedPumpSpeed = manualOperation.AnalogFeedPumpSpeed;
                    }
                    break;
                // Goes through the property, and no lock is taken here.
                case MANUAL_OPERATION_CHANGED.DISTRIBUTED_QUANTITY_KG:
                    DistributedQuantityKg = manualOperation.DistributedQuantityKg;
                    break;
                default:
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.PARAMETER_INVALID;
                    return result;
            }
            result.setResult(true, m_manualOperation);
            return result;
        }

        /// <summary>
        /// Each alarm output has four logical ids: soft NC, hard NC, soft NO, hard NO (x11..x14).
        /// </summary>
        public void statusChangedOnAlarmOut(int alarmOutNo, int logicalId, int value)
        {
            // Only the alarm output whose number matches the selected scale counts.
            if (alarmOutNo != m_manualOperation.ScaleNo)
                return;
            bool active = value == 1;
            lock (m_updateManualOperationLock)
            {
                // Only the last two digits select the relay. For example, 1513 % 100 = 13 sets
                // soft NO. Any other value changes nothing, but the clients are still updated.
                switch (logicalId % 100)
                {
                    case 11: m_manualOperation.RelaySoftAlarmActiveNC = active; break;
                    case 12: m_manualOperation.RelayHardAlarmActiveNC = active; break;
                    case 13: m_manualOperation.RelaySoftAlarmActiveNO = active; break;
                    case 14: m_manualOperation.RelayHardAlarmActiveNO = active; break;
                }
            }
            updateClients();
        }

        /// <summary>
        /// Both pump speeds are added to one IO message, each add returning the message, and the
        /// message is executed once. A failed execution is reported as COMMUNICATION_ERROR.
        /// </summary>
        private Result changePumpSpeedAtFeedingValveChanged(int scaleNo, FEED_PUMP_SPEED digitalSpeed, int analogSpeed)
        {
            Result result = new Result();
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            msg.FromPcId = ProcessControllerHolder.Instance.ThisMachine.Id;
            msg = ScaleEquipment_BC.Instance.addDigitalFeedPump(scaleNo, digitalSpeed, msg);
            msg = ScaleEquipment_BC.Instance.addAnalogFeedPump(scaleNo, analogSpeed, msg);
            result.setResult(ExecuteIOMsg.Instance.executeIOMsg(msg), m_manualOperation);
            if (!result.Succeed)
                result.ErrorCode = ERROR_CODE.COMMUNICATION_ERROR;
            return result;
        }

        /// <summary>
        /// A failed insert raises a database hard alarm for the selected scale.
        /// </summary>
        private void saveLogEventToDatabase(LogEvent logEvent)
        {
            if (!LogEventHolder.Instance.insertLogEventDB(logEvent).Succeed)
            {
                createHardAlarm(HARD_ALARM_TYPE.HARD_ALARM_TYPE_DATABASE_ERROR, HARD_ALARM_DESCRIPTION.DATABASE_ERROR, m_manualOperation.ScaleNo, 0, 0);
            }
        }

        /// <summary>
        /// Always reports success and sends the entire current state.
        /// </summary>
        private void updateClients()
        {
            Result result = new Result();
            result.setResult(true, m_manualOperation);
            GuiHelperComponent.Instance.updateManualOperation(result);
        }

        /// <summary>
        /// While a feeding valve is open by hand, the weight gone from the scale since it opened is
        /// shown as the distributed quantity.
        /// </summary>
        private void updateDistributedQuantityKg()
        {
            try
            {
                // Once a second, the quantity becomes start weight minus current content,
                // truncated to int. For example, 500 − 372.6 = 127.4 → 127.
                while (m_continueUpdatingDistributedQuantityKg)
                {
                    Scale scale = (Scale)ScaleHolder.Instance.getScale(m_manualOperation.ScaleNo).EntityObject;
                    // When there is no scale, that round is skipped but the loop keeps sleeping
                    // and checking.
                    if (scale != null)
                    {
                        lock (m_updateManualOperationLock)
                        {
                            m_manualOperation.DistributedQuantityKg = (int)(m_scaleStartWeight - scale.ActualContentKg);
                        }
                        updateClients();
                    }
                    Thread.Sleep(1000);
                }
            }
            catch (Exception e)
            {
                // Any exception ends the loop. The thread field is cleared below either way.
                LogToFile.Instance.logALineToFile("ManualController.updateDistributedQuantityKg: " + e.Message, true);
            }
            m_updateDistributedQuantityKgThread = null;
        }

        /// <summary>
        /// While the trough sensor is active by hand, its state is pushed to the clients.
        /// </summary>
        private void monitorTroughSensor()
        {
            try
            {
                while (m_continueMonitoringTroughSensor)
                {
                    // Only pushes the current state; the trough sensor value itself is set
                    // elsewhere in the state.
                    updateClients();
                    Thread.Sleep(1000);
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("ManualController.monitorTroughSensor: " + e.Message, true);
            }
            m_updateTroughSensorThread = null;
        }

        /// <summary>
        /// Starts or stops a feedhopper through the delivery equipment controller, with the logic
        /// ids it uses (154xx/155xx primary, 156xx/157xx primary and secondary; speed 23039..23042).
        /// </summary>
        private Result setFeedhopperActive(int deliveryPlantId, int feedhopperId, bool active, int analogSpeed,
            FEEDHOPPER_RUNNING_AS runningAs, bool updateGui)
        {
            Result result = DF_FeedhopperHolder.Instance.getFeedhopper(feedhopperId, deliveryPlantId);
            // A failed lookup is returned unchanged, and no equipment is switched.
            if (!result.Succeed)
                return result;
            bool both = runningAs == FEEDHOPPER_RUNNING_AS.PRIMARY_AND_SECONDARY;
            // Plant B adds 1 to both logic ids' plant part; every other plant adds 0.
            int plantOffset = deliveryPlantId == (int)DELIVERYPLANT.ID_B ? 1 : 0;
            // For plant B, feedhopper 3, primary only: digital 15400+100+3 = 15503 and analog
            // 23039+1 = 23040. For plant A, primary and secondary: 15603 and 23041.
            int digitalLogicId = (both ? 15600 : 15400) + plantOffset * 100 + feedhopperId;
            int analogLogicId = 23039 + plantOffset + (both ? 2 : 0);
            // Stopping sends 0 for both the digital state and the speed.
            if (!DF_DeliveryEquipmentController.Instance.updateEquipmentState(digitalLogicId, active ? 1 : 0,
                analogLogicId, active ? analogSpeed : 0, feedhopperId))
            {
                result.setResult(false, null);
                result.ErrorCode = ERROR_CODE.COMMUNICATION_ERROR;
                return result;
            }
            // The stored feedhopper is updated only after the controller has accepted the change.
            DF_Feedhopper feedhopper = (DF_Feedhopper)result.EntityObject;
            feedhopper.IsRunning = active;
            feedhopper.RunningAs = runningAs;
            feedhopper.AnalogFeedhopperSpeedInPercent = active ? analogSpeed : 0;
            DF_FeedhopperHolder.Instance.updateFeedhopper(feedhopper);
            lock (m_updateManualOperationLock)
            {
                m_manualOperation.DF_FeedhopperId = feedhopperId;
                m_manualOperation.DF_FeedhopperActive = active;
                // Keeps the speed that was asked for even when stopping, while the feedhopper
                // record gets 0.
                m_manualOperation.DF_AnalogFeedhopperSpeed = analogSpeed;
                m_manualOperation.DF_FeedhopperRunningAs = runningAs;
            }
            if (updateGui)
                updateClients();
            result.setResult(true, m_manualOperation);
            return result;
        }

        /// <summary>
        /// Stop followed by Start restarts the one-minute countdown. Without a timer (not in manual
        /// mode) nothing happens.
        /// </summary>
        private void manualOperationKeepAlive(object sender)
        {
            if (m_keepAliveTimer != null)
            {
                m_keepAliveTimer.Stop();
                m_keepAliveTimer.Start();
            }
        }

        #region IOperationModeObserver

        public void operationModeChanged(OperationMode operationMode)
        {
            m_operationMode = operationMode;
            if (operationMode == OperationMode.MANUAL_OPERATION)
            {
                // The timer is built only once, so repeated MANUAL notifications keep the running
                // countdown.
                if (m_keepAliveTimer == null)
                {
                    m_keepAliveTimer = new System.Timers.Timer(KEEP_ALIVE_TIMEOUT_MSEC);
                    m_keepAliveTimer.AutoReset = false;
                    // If a minute passes with no keep-alive, Elapsed calls
                    // m_keepAliveTimer_Elapsed once.
                    m_keepAliveTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_keepAliveTimer_Elapsed);
                    m_keepAliveTimer.Start();
                }
            }
            else
            {
                // Both polling loops stop at their next check.
                m_continueUpdatingDistributedQuantityKg = false;
                m_continueMonitoringTroughSensor = false;
                if (m_keepAliveTimer != null)
                {
                    m_keepAliveTimer.Stop();
                    // The timer is closed and set to null, so the next entry into manual mode
                    // builds a fresh one.
                    m_keepAliveTimer.Close();
                    m_keepAliveTimer = null;
                }
            }
        }

        #endregion

        #region IAlarmObserver

        public void hardAlarm(HardAlarm hardAlarm)
        {
            // Set by any hard alarm and cleared by any hard-alarm reset.
            m_hardAlarmActive = true;
        }

        public void hardAlarmReset(HardAlarm hardAlarm)
        {
            m_hardAlarmActive = false;
        }

        /// <summary>
        /// Soft alarms are subscribed to in the constructor but change nothing here.
        /// </summary>
        public void softAlarm(SoftAlarm softAlarm)
        {
        }

        public void softAlarmReset(SoftAlarm softAlarm)
        {
        }

        #endregion
    }
}

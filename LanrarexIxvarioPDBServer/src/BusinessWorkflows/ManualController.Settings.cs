/*
 * Handles operator manual-operation requests for one scale. They switch a pen's feeding valve or
 * trough sensor outputs, change the active component, and turn the co-functioning and preparation
 * equipment on or off. Each request sets ScaleNo, builds IOMsg batches through the equipment
 * business components and sends them with ExecuteIOMsg. Only after a successful send does it
 * update the shared m_manualOperation record, write a log event and return that record in the
 * Result. Failures return a Result with success false, no payload and an ERROR_CODE. The component
 * number and equipment flags are written under m_updateManualOperationLock, and background threads
 * for trough-sensor monitoring and distributed-quantity updates are started from the valve method
 * and steered by shared boolean flags.
 */
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ManualController : IAlarmObserver, IOperationModeObserver
    {
        /// <summary>
        /// Moves the pen's output from the state recorded in m_manualOperation.ValveTroughSensorAct
        /// to the requested one in two batches: troughSensorIOMsg switches off whichever output is
        /// currently recorded and feedingIOMsg switches on the requested one. The off batch is sent
        /// first, and a failure there stops before anything is switched on. Example: recorded
        /// ACTIVATED_TROUGH_SENSOR, requested ACTIVATED_FEEDING_VALVE gives addTroughSensor(pen,
        /// false), then addFeedingValve(pen, true).
        /// </summary>
        public Result setValveTroughSensorActFromSetPen(ClientLogin login, int scaleNo, VALVE_TROUGH_SENSOR_ACT newValveTroughSensorActValue)
        {
            Result result = new Result();
            ScaleNo = scaleNo;
            // Deactivating or switching to the trough sensor ends feeding, so the distributed
            // amount goes back to zero and quantity updates stop; the flag is set again further
            // down only for the feeding-valve states.
            if ((newValveTroughSensorActValue == VALVE_TROUGH_SENSOR_ACT.DEACTIVATED_VALVE_TROUGH_SENSOR)
                || (newValveTroughSensorActValue == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_TROUGH_SENSOR))
            {
                m_manualOperation.DistributedQuantityKg = 0;
                m_continueUpdatingDistributedQuantityKg = false;
            }
            // Any state other than the trough sensor clears the monitoring flag and drops the
            // thread reference, so a later trough-sensor request creates and starts a fresh
            // monitor thread at the null check below.
            if (newValveTroughSensorActValue != VALVE_TROUGH_SENSOR_ACT.ACTIVATED_TROUGH_SENSOR)
            {
                m_continueMonitoringTroughSensor = false;
                m_updateTroughSensorThread = null;
            }
            // Each batch gets its own unique id and this machine's id as sender before the switch
            // adds commands to it.
            IOMsg feedingIOMsg = new IOMsg();
            feedingIOMsg.Id = UniqueIdCreater.Instance.getUniqueId();
            feedingIOMsg.FromPcId = ProcessControllerHolder.Instance.ThisMachine.Id;
            IOMsg troughSensorIOMsg = new IOMsg();
            troughSensorIOMsg.Id = UniqueIdCreater.Instance.getUniqueId();
            troughSensorIOMsg.FromPcId = ProcessControllerHolder.Instance.ThisMachine.Id;
            // Each case adds an off command to troughSensorIOMsg for the recorded output when it
            // differs from the requested one, then an on command for the requested output to
            // feedingIOMsg; requesting the state already recorded adds only the on command.
            switch (newValveTroughSensorActValue)
            {
                // Deactivation builds only the off command for the recorded output, so the switch
                // adds nothing to feedingIOMsg in this case.
                case VALVE_TROUGH_SENSOR_ACT.DEACTIVATED_VALVE_TROUGH_SENSOR:
                    if (m_manualOperation.ValveTroughSensorAct == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE)
                    {
                        troughSensorIOMsg = PenEquipment_BC.Instance.addFeedingValve(m_manualOperation.PenNo, false, troughSensorIOMsg);
                    }
                    else if (m_manualOperation.ValveTroughSensorAct == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_TROUGH_SENSOR)
                    {
                        troughSensorIOMsg = PenEquipment_BC.Instance.addTroughSensor(m_manualOperation.PenNo, false, troughSensorIOMsg);
                    }
                    else if (m_manualOperation.ValveTroughSensorAct == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE_TROUGH_SENSOR_MIX_1)
                    {
                        troughSensorIOMsg = PenEquipment_BC.Instance.addFeedingValveMix1(m_manualOperation.PenNo, false, troughSensorIOMsg);
                    }
                    else if (m_manualOperation.ValveTroughSensorAct == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE_TROUGH_SENSOR_MIX_2)
                    {
                        troughSensorIOMsg = PenEquipment_BC.Instance.addFeedingValveMix2(m_manualOperation.PenNo, false, troughSensorIOMsg);
                    }
                    m_manualOperation.DistributedQuantityKg = 0;
                    break;

                // Example: recorded MIX_2, requested plain feeding valve gives
                // addFeedingValveMix2(pen, false) in the off batch and addFeedingValve(pen, true)
                // in the on batch.
                case VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE:
                    if (m_manualOperation.ValveTroughSensorAct == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_TROUGH_SENSOR)
                    {
                        troughSensorIOMsg = PenEquipment_BC.Instance.addTroughSensor(m_manualOperation.PenNo, false, troughSensorIOMsg);
                    }
                    else if (m_manualOperation.ValveTroughSensorAct == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE_TROUGH_SENSOR_MIX_1)
                    {
                        troughSensorIOMsg = PenEquipment_BC.Instance.addFeedingValveMix1(m_manualOperation.PenNo, false, troughSensorIOMsg);
                    }
                    else if (m_manualOperation.ValveTroughSensorAct == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE_TROUGH_SENSOR_MIX_2)
                    {
                        troughSensorIOMsg = PenEquipment_BC.Instance.addFeedingValveMix2(m_manualOperation.PenNo, false, troughSensorIOMsg);
                    }
                    feedingIOMsg = PenEquipment_BC.Instance.addFeedingValve(m_manualOperation.PenNo, true, feedingIOMsg);
                    break;

                case VALVE_TROUGH_SENSOR_ACT.ACTIVATED_TROUGH_SENSOR:
                    if (m_manualOperation.ValveTroughSensorAct == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE)
                    {
                        troughSensorIOMsg = PenEquipment_BC.Instance.addFeedingValve(m_manualOperation.PenNo, false, troughSensorIOMsg);
                    }
                    else if (m_manualOperation.ValveTroughSensorAct == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE_TROUGH_SENSOR_MIX_1)
                    {
                        troughSensorIOMsg = PenEquipment_BC.Instance.addFeedingValveMix1(m_manualOperation.PenNo, false, troughSensorIOMsg);
                    }
                    else if (m_manualOperation.ValveTroughSensorAct == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE_TROUGH_SENSOR_MIX_2)
                    {
                        troughSensorIOMsg = PenEquipment_BC.Instance.addFeedingValveMix2(m_manualOperation.PenNo, false, troughSensorIOMsg);
                    }
                    // The trough sensor's on command goes into feedingIOMsg, the batch sent
                    // second, like the valve commands in the other cases.
                    feedingIOMsg = PenEquipment_BC.Instance.addTroughSensor(m_manualOperation.PenNo, true, feedingIOMsg);
                    break;

                case VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE_TROUGH_SENSOR_MIX_1:
                    if (m_manualOperation.ValveTroughSensorAct == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE)
                    {
                        troughSensorIOMsg = PenEquipment_BC.Instance.addFeedingValve(m_manualOperation.PenNo, false, troughSensorIOMsg);
                    }
                    else if (m_manualOperation.ValveTroughSensorAct == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_TROUGH_SENSOR)
                    {
                        troughSensorIOMsg = PenEquipment_BC.Instance.addTroughSensor(m_manualOperation.PenNo, false, troughSensorIOMsg);
                    }
                    else if (m_manualOperation.ValveTroughSensorAct == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE_TROUGH_SENSOR_MIX_2)
                    {
                        troughSensorIOMsg = PenEquipment_BC.Instance.addFeedingValveMix2(m_manualOperation.PenNo, false, troughSensorIOMsg);
                    }
                    feedingIOMsg = PenEquipment_BC.Instance.addFeedingValveMix1(m_manualOperation.PenNo, true, feedingIOMsg);
                    break;

                case VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE_TROUGH_SENSOR_MIX_2:
                    if (m_manualOperation.ValveTroughSensorAct == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE)
                    {
                        troughSensorIOMsg = PenEquipment_BC.Instance.addFeedingValve(m_manualOperation.PenNo, false, troughSensorIOMsg);
                    }
                    else if (m_manualOperation.ValveTroughSensorAct == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_TROUGH_SENSOR)
                    {
                        troughSensorIOMsg = PenEquipment_BC.Instance.addTroughSensor(m_manualOperation.PenNo, false, troughSensorIOMsg);
                    }
                    else if (m_manualOperation.ValveTroughSensorAct == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE_TROUGH_SENSOR_MIX_1)
                    {
                        troughSensorIOMsg = PenEquipment_BC.Instance.addFeedingValveMix1(m_manualOperation.PenNo, false, troughSensorIOMsg);
                    }
                    feedingIOMsg = PenEquipment_BC.Instance.addFeedingValveMix2(m_manualOperation.PenNo, true, feedingIOMsg);
                    break;
            }

            // The off batch is sent only when the switch added something to it; if sending fails,
            // a communication error is returned before the on batch is sent.
            if (troughSensorIOMsg.MessagesAL.Count > 0)
            {
                if (!ExecuteIOMsg.Instance.executeIOMsg(troughSensorIOMsg))
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.COMMUNICATION_ERROR;
                    return result;
                }
            }

            // executeIOMsg is called on the on batch in every case, including deactivation where
            // the switch added nothing, and its success gates the thread start, logging and pump
            // handling below.
            if (ExecuteIOMsg.Instance.executeIOMsg(feedingIOMsg))
            {
                // The flag is set before the null check, so an already referenced monitor thread
                // is kept and a new one is created only when the reference is null.
                if (newValveTroughSensorActValue == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_TROUGH_SENSOR)
                {
                    m_continueMonitoringTroughSensor = true;
                    if (m_updateTroughSensorThread == null)
                    {
                        m_updateTroughSensorThread = new Thread(new ThreadStart(monitorTroughSensor));
                        m_updateTroughSensorThread.Start();
                    }
                }
                // For the three feeding-valve states, the scale content is read after the valve
                // command has been sent successfully and kept in m_scaleStartWeight. The update
                // thread is created only while its field is null; otherwise only the flag is set.
                if (((newValveTroughSensorActValue == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE) ||
                    (newValveTroughSensorActValue == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE_TROUGH_SENSOR_MIX_1) ||
                    (newValveTroughSensorActValue == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE_TROUGH_SENSOR_MIX_2)))
                {
                    m_continueUpdatingDistributedQuantityKg = true;
                    Scale scale = (Scale)ScaleHolder.Instance.getScale(m_manualOperation.ScaleNo).EntityObject;
                    m_scaleStartWeight = scale.ActualContentKg;
                    if (m_updateDistributedQuantityKgThread == null)
                    {
                        m_updateDistributedQuantityKgThread = new Thread(new ThreadStart(updateDistributedQuantityKg));
                        m_updateDistributedQuantityKgThread.Start();
                    }
                }

                // Enum1 holds the recorded state before the change and Enum2 the requested one,
                // and the user id comes from the userResult field. Only the deactivated,
                // trough-sensor and plain feeding-valve states are mapped to log descriptions, so
                // the mix states set neither enum here.
                LogEvent logEvent = new LogEvent(Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.SCALE_MANUAL_OPERATION_VALVE_TROUGH_SENSOR_ACT,
                    LOGEVENT_LOG_GROUP.APPLICATION_LOG, m_manualOperation.ScaleNo,
                    ((UserData)userResult.EntityObject).UserId, 0, 0);
                switch (m_manualOperation.ValveTroughSensorAct)
                {
                    case VALVE_TROUGH_SENSOR_ACT.DEACTIVATED_VALVE_TROUGH_SENSOR:
                        logEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.DEACTIVATED_VALVE_TROUGH_SENSOR;
                        break;

                    case VALVE_TROUGH_SENSOR_ACT.ACTIVATED_TROUGH_SENSOR:
                        logEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.ACTIVATED_TROUGH_SENSOR;
                        break;

                    case VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE:
                        logEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.ACTIVATED_FEEDING_VALVE;
                        break;
                }
                switch (newValveTroughSensorActValue)
                {
                    case VALVE_TROUGH_SENSOR_ACT.DEACTIVATED_VALVE_TROUGH_SENSOR:
                        logEvent.Enum2 = LOGEVENT_ENUM_DESCRIPTION.DEACTIVATED_VALVE_TROUGH_SENSOR;
                        break;

                    case VALVE_TROUGH_SENSOR_ACT.ACTIVATED_TROUGH_SENSOR:
                        logEvent.Enum2 = LOGEVENT_ENUM_DESCRIPTION.ACTIVATED_TROUGH_SENSOR;
                        break;

                    case VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE:
                        logEvent.Enum2 = LOGEVENT_ENUM_DESCRIPTION.ACTIVATED_FEEDING_VALVE;
                        break;
                }
                saveLogEventToDatabase(logEvent);

                // Success is set before the pump step. The pump branches replace it with a failure
                // only when the speed change does not succeed, and by then the outputs are
                // switched and the log entry is saved.
                result.setResult(true, m_manualOperation);
                // With StartWhenFeedValveOpens, the requested feeding-valve state sets the pump to
                // the stored digital and analog speeds, and a trough-sensor or deactivated state
                // closes the pump.
                if ((newValveTroughSensorActValue == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE) ||
                            (newValveTroughSensorActValue == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE_TROUGH_SENSOR_MIX_1) ||
                            (newValveTroughSensorActValue == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_FEEDING_VALVE_TROUGH_SENSOR_MIX_2))
                {
                    // When StartWhenFeedValveOpens is false, the pump is left as it is for every
                    // requested state.
                    if (m_manualOperation.StartWhenFeedValveOpens)
                    {
                        if (!changePumpSpeedAtFeedingValveChanged(ScaleNo, m_manualOperation.DigitalFeedPumpSpeed, m_manualOperation.AnalogFeedPumpSpeed).Succeed)
                        {
                            result.setResult(false, null);
                            result.ErrorCode = ERROR_CODE.COMMUNICATION_ERROR;
                            return result;
                        }
                    }
                }
                else if (((newValveTroughSensorActValue == VALVE_TROUGH_SENSOR_ACT.ACTIVATED_TROUGH_SENSOR) ||
                                (newValveTroughSensorActValue == VALVE_TROUGH_SENSOR_ACT.DEACTIVATED_VALVE_TROUGH_SENSOR)) &&
                        (m_manualOperation.StartWhenFeedValveOpens))
                {
                    if (!changePumpSpeedAtFeedingValveChanged(scaleNo, FEED_PUMP_SPEED.CLOSED, 0).Succeed)
                    {
                        result.setResult(false, null);
                        result.ErrorCode = ERROR_CODE.COMMUNICATION_ERROR;
                        return result;
                    }
                }
            }
            else
            {
                // The on batch failed, so nothing is logged, no thread is started and a
                // communication error is returned; the off batch may already have been sent.
                result.setResult(false, null);
                result.ErrorCode = ERROR_CODE.COMMUNICATION_ERROR;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Reads and writes the distributed amount directly on m_manualOperation, the same value
        /// the valve method above sets to zero when feeding ends.
        /// </summary>
        public int DistributedQuantityKg
        {
            get { return m_manualOperation.DistributedQuantityKg; }
            set { m_manualOperation.DistributedQuantityKg = value; }
        }

        /// <summary>
        /// Switches the active component by first turning off, for the old component, each
        /// equipment kind whose InOperation flag is set, then turning the same kinds on for the new
        /// component; the flags themselves keep their values. Example: moving from component 3 to 5
        /// with only preparation running sends addPreparationEquipment(3, false), then
        /// addPreparationEquipment(5, true). Requesting the current number returns success without
        /// any I/O.
        /// </summary>
        public Result setComponentNo(ClientLogin login, int scaleNo, int newComponentNo)
        {
            Result result = new Result();
            ScaleNo = scaleNo;
            if (m_manualOperation.ComponentNo != newComponentNo)
            {
                // Two batches are built so that the old component's equipment is switched off and
                // sent before anything is switched on for the new one.
                IOMsg reduceIOMsg = new IOMsg();
                reduceIOMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                reduceIOMsg.FromPcId = ProcessControllerHolder.Instance.ThisMachine.Id;

                IOMsg allocateIOMsg = new IOMsg();
                allocateIOMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                allocateIOMsg.FromPcId = ProcessControllerHolder.Instance.ThisMachine.Id;

                if (m_manualOperation.CoFunctioningEquipmentInOperation)
                {
                    reduceIOMsg = ComponentEquipment_BC.Instance.addCoFunctioningEquipment(m_manualOperation.ComponentNo,
                        ScaleNo, false, reduceIOMsg);
                }

                if (m_manualOperation.PreparationInOperation)
                {
                    reduceIOMsg = ComponentEquipment_BC.Instance.addPreparationEquipment(m_manualOperation.ComponentNo, false, reduceIOMsg);
                }

                if (m_manualOperation.IntakeInOperation)
                {
                    reduceIOMsg = ComponentEquipment_BC.Instance.addIntakeEquipment(m_manualOperation.ComponentNo, false, reduceIOMsg);
                }

                // The off batch is sent even when no equipment flag is set; if it fails, nothing
                // is switched on for the new component and ComponentNo keeps the old number.
                if (!ExecuteIOMsg.Instance.executeIOMsg(reduceIOMsg))
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.COMMUNICATION_ERROR;
                    return result;
                }

                // With the mill running, its digital and analog speeds are compared with the new
                // component's settings for this scale, looked up in EquipmentListHT by ScaleNo;
                // the mill is stopped only when either speed differs, and before the new equipment
                // is switched on.
                if(m_manualOperation.MillIsRunning)
                {
                    Component newComponent = (Component)ComponentHolder.Instance.getComponent(newComponentNo).EntityObject;
                    EquipmentList newComponentES=((EquipmentList)newComponent.EquipmentListHT[ScaleNo]);
                    MILL_SPEED newDigitalMillSpeed = newComponentES.MillSpeedDigital;
                    int newAnalogMillSpeed = newComponentES.MillSpeedAnalog;

                    if ((newDigitalMillSpeed != m_manualOperation.DigitalMillSpeed) ||
                        (newAnalogMillSpeed != m_manualOperation.AnalogMillSpeed))
                    {
                        MillStartStop_BW.Instance.stopMill(ScaleNo);
                    }
                }

                if (m_manualOperation.CoFunctioningEquipmentInOperation)
                {
                    allocateIOMsg = ComponentEquipment_BC.Instance.addCoFunctioningEquipment(newComponentNo, ScaleNo, true, allocateIOMsg);
                }

                if (m_manualOperation.PreparationInOperation)
                {
                    allocateIOMsg = ComponentEquipment_BC.Instance.addPreparationEquipment(newComponentNo, true, allocateIOMsg);
                }

                if (m_manualOperation.IntakeInOperation)
                {
                    allocateIOMsg = ComponentEquipment_BC.Instance.addIntakeEquipment(newComponentNo, true, allocateIOMsg);
                }

                // If the new equipment batch fails, the old component's equipment is already off,
                // ComponentNo stays unchanged and a communication error is returned.
                if (ExecuteIOMsg.Instance.executeIOMsg(allocateIOMsg))
                {
                    // startMill is called whenever MillIsRunning, with the new component's speeds
                    // and the kept direction, whether or not the mill was stopped above.
                    if (m_manualOperation.MillIsRunning)
                    {
                        Component newComponent = (Component)ComponentHolder.Instance.getComponent(newComponentNo).EntityObject;
                        EquipmentList newComponentES = ((EquipmentList)newComponent.EquipmentListHT[ScaleNo]);
                        MILL_SPEED newDigitalMillSpeed = newComponentES.MillSpeedDigital;
                        int newAnalogMillSpeed = newComponentES.MillSpeedAnalog;
                        MillStartStop_BW.Instance.startMill(ScaleNo, newDigitalMillSpeed, newAnalogMillSpeed, m_manualOperation.MillDirection);
                    }

                    // The log takes the old number from ComponentNo before the field is
                    // overwritten under the lock, so this order of steps matters for the logged
                    // old value.
                    LogEvent logEvent = new LogEvent(Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.SCALE_MANUAL_OPERATION_COMPONENT_NO,
                        LOGEVENT_LOG_GROUP.APPLICATION_LOG, m_manualOperation.ScaleNo,
                        ((UserData)userResult.EntityObject).UserId, m_manualOperation.ComponentNo, newComponentNo);
                    saveLogEventToDatabase(logEvent);

                    // ComponentNo is written under m_updateManualOperationLock, the same lock the
                    // two equipment setters below use for their flags.
                    lock (m_updateManualOperationLock)
                    {
                        m_manualOperation.ComponentNo = newComponentNo;
                    }
                    result.setResult(true, m_manualOperation);
                }
                else
                {
                    result.ErrorCode = ERROR_CODE.COMMUNICATION_ERROR;
                    result.setResult(false,null);
                }
            }
            else
            {
                result.setResult(true, m_manualOperation);
            }
            return result;
        }

        /// <summary>
        /// Turns the co-functioning equipment of the current component on this scale on or off.
        /// Units are allocated for the message before it is sent, in both directions, and the
        /// request fails with NOT_ENOUGH_UNITS if allocation fails. A request matching the current
        /// flag returns success without I/O.
        /// </summary>
        public Result setCoFunctioningEquipmentInOperation(ClientLogin login, int scaleNo,
            bool newCoFunctioningEquipmentInOperationStatus)
        {
            Result result = new Result();
            ScaleNo = scaleNo;
            if (m_manualOperation.CoFunctioningEquipmentInOperation != newCoFunctioningEquipmentInOperationStatus)
            {
                IOMsg ioMsg = new IOMsg();
                ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                ioMsg.FromPcId = ProcessControllerHolder.Instance.ThisMachine.Id;

                ioMsg = ComponentEquipment_BC.Instance.addCoFunctioningEquipment(m_manualOperation.ComponentNo,
                    ScaleNo, newCoFunctioningEquipmentInOperationStatus, ioMsg);
                if (!new AllocationHelper().allocateUnits(ioMsg, ALLOCATED_BY.MANUAL_OPERATION))
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.NOT_ENOUGH_UNITS;
                    return result;
                }

                if (ExecuteIOMsg.Instance.executeIOMsg(ioMsg))
                {
                    // Old and new flags are logged as 0 or 1, and the old one is read here before
                    // the flag is overwritten below.
                    int oldState = 0;
                    int newState = 0;
                    if (m_manualOperation.CoFunctioningEquipmentInOperation)
                    {
                        oldState = 1;
                    }
                    if (newCoFunctioningEquipmentInOperationStatus)
                    {
                        newState = 1;
                    }
                    saveLogEventToDatabase(new LogEvent(Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.SCALE_MANUAL_OPERATION_CO_FUNCTIONING_EQUIPMENT,
                        LOGEVENT_LOG_GROUP.APPLICATION_LOG, m_manualOperation.ScaleNo,
                        ((UserData)userResult.EntityObject).UserId,
                        oldState,
                        newState));

                    lock (m_updateManualOperationLock)
                    {
                        m_manualOperation.CoFunctioningEquipmentInOperation = newCoFunctioningEquipmentInOperationStatus;
                    }
                    result.setResult(true, m_manualOperation);

                    // m_activatedEquipmentCounter moves by one for each successful change; because
                    // an unchanged flag returns early, repeated identical requests do not count
                    // twice.
                    if (newCoFunctioningEquipmentInOperationStatus)
                    {
                        m_activatedEquipmentCounter++;
                    }
                    else
                    {
                        m_activatedEquipmentCounter--;
                    }
                    // This reads the flag just stored, so it is true only when the equipment was
                    // switched off. The same message then releases the units, and a failure there
                    // reports NOT_ENOUGH_UNITS after the equipment is already off and the new flag
                    // stored.
                    if (!m_manualOperation.CoFunctioningEquipmentInOperation)
                    {
                        if (!new AllocationHelper().deallocateUnits(ioMsg, ALLOCATED_BY.MANUAL_OPERATION))
                        {
                            result.setResult(false, null);
                            result.ErrorCode = ERROR_CODE.NOT_ENOUGH_UNITS;
                            return result;
                        }
                    }
                }
                else
                {
                    // Send failure: the flag, counter and log stay unchanged and a communication
                    // error is returned.
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.COMMUNICATION_ERROR;
                }
            }
            else
            {
                result.setResult(true, m_manualOperation);
            }
            return result;
        }

        /// <summary>
        /// Follows the same sequence as the co-functioning setter for the component's preparation
        /// equipment: allocate units, send, log the 0/1 states, store the flag under the lock,
        /// adjust m_activatedEquipmentCounter, and release units when switching off. Unlike the
        /// co-functioning call, addPreparationEquipment takes no scale number.
        /// </summary>
        public Result setPreparationInOperation(ClientLogin login, int scaleNo, bool newPreparationInOperationStatus)
        {
            Result result = new Result();
            ScaleNo = scaleNo;
            if (m_manualOperation.PreparationInOperation != newPreparationInOperationStatus)
            {
                IOMsg ioMsg = new IOMsg();
                ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                ioMsg.FromPcId = ProcessControllerHolder.Instance.ThisMachine.Id;

                ioMsg = ComponentEquipment_BC.Instance.addPreparationEquipment(m_manualOperation.ComponentNo, newPreparationInOperationStatus, ioMsg);
                // Allocation comes before the send in both directions, so a shortage returns
                // NOT_ENOUGH_UNITS without any I/O.
                if (!new AllocationHelper().allocateUnits(ioMsg, ALLOCATED_BY.MANUAL_OPERATION))
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.NOT_ENOUGH_UNITS;
                    return result;
                }
                if (ExecuteIOMsg.Instance.executeIOMsg(ioMsg))
                {
                    int oldState = 0;
                    int newState = 0;
                    if (m_manualOperation.PreparationInOperation)
                    {
                        oldState = 1;
                    }
                    if (newPreparationInOperationStatus)
                    {
                        newState = 1;
                    }
                    saveLogEventToDatabase(new LogEvent(Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.SCALE_MANUAL_OPERATION_PREPARATION,
                        LOGEVENT_LOG_GROUP.APPLICATION_LOG, m_manualOperation.ScaleNo,
                        ((UserData)userResult.EntityObject).UserId,
                        oldState,
                        newState));

                    lock (m_updateManualOperationLock)
                    {
                        m_manualOperation.PreparationInOperation = newPreparationInOperationStatus;
                    }
                    result.setResult(true, m_manualOperation);

                    if (newPreparationInOperationStatus)
                    {
                        m_activatedEquipmentCounter++;
                    }
                    else
                    {
                        m_activatedEquipmentCounter--;
                    }
                    // The freshly stored flag is false only when preparation was switched off, and
                    // only then are the message's units released.
                    if (!m_manualOperation.PreparationInOperation)
                    {
                        if (!new AllocationHelper().deallocateUnits(ioMsg, ALLOCATED_BY.MANUAL_OPERATION))
                        {
                            result.setResult(false, null);
                            result.ErrorCode = ERROR_CODE.NOT_ENOUGH_UNITS;
                            return result;
                        }
                    }
                }
                else
                {
                    // Send failure: the flag, counter and log stay unchanged and a communication
                    // error is returned.
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.COMMUNICATION_ERROR;
                }
            }
            else
            {
                result.setResult(true, m_manualOperation);
            }
            return result;
        }
    }
}

using System;
using System.Collections;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Brings the held entities up to date from what the IO side reports (IOMessageHandler):
    /// the state of each logic IO, the weight and flow of each scale. It keeps the outputs that
    /// are on (ActivatedIOs, logic id -> LogicIO), those that other servers switched on here
    /// (RemoteActivatedEquipment, logic id -> pc id), and regulates the analog feed pump of a
    /// scale towards a wanted flow rate.
    /// </summary>
    public class EntityUpdater
    {
        private static EntityUpdater instance;
        private static object syncRoot = new Object();

        private Hashtable m_activatedIOs = Hashtable.Synchronized(new Hashtable());
        private Hashtable m_remoteActivatedEquipment = Hashtable.Synchronized(new Hashtable());

        // scale id -> analog pump speed in percent while the pump is regulated to FlowSetpoint
        private Hashtable m_regulatedPumpSpeed = Hashtable.Synchronized(new Hashtable());
        // scale id -> object[] { DateTime, double kg } of the last weight
        private Hashtable m_lastWeight = Hashtable.Synchronized(new Hashtable());

        private EntityUpdater()
        {
        }

        public static EntityUpdater Instance
        {
            get
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new EntityUpdater();
                    }
                }
                return instance;
            }
        }

        public Hashtable ActivatedIOs
        {
            get { return m_activatedIOs; }
        }

        public Hashtable RemoteActivatedEquipment
        {
            get { return m_remoteActivatedEquipment; }
        }

        private static bool isOutput(int logicId)
        {
            PHYSICIO_EXIT_TYPE exitType = LogicalToPhysicalHolder.Instance.findPhysicIO_ExitType(logicId);
            return exitType == PHYSICIO_EXIT_TYPE.DIGITAL_OUT || exitType == PHYSICIO_EXIT_TYPE.ANALOG_OUT;
        }

        /// <summary>
        /// An output set to a value other than 0 is kept in ActivatedIOs with its logic IO; set
        /// to 0 it is dropped. Inputs are not kept.
        /// </summary>
        private void recordActivatedOutput(IODataMessage data, object logicIO)
        {
            if (!isOutput(data.LogicalId))
                return;
            if (data.TheValue != 0)
                m_activatedIOs[data.LogicalId] = logicIO;
            else
                m_activatedIOs.Remove(data.LogicalId);
        }

        /// <summary>
        /// An AD value (or a simulated one, SIM_SCALE_AD_INPUT, which the simulated IO module also
        /// checks against its threshold) is the weight of the scale whose weighing input it comes
        /// from (by logical id, or by the IO module in Node when the message has none); any other
        /// entry is the new state of its logic IO, or, without a logical id (as a module reports), of each logic IO
        /// on its channel (Node, PhysicalId, ExitType). Entries a remote server sent (FromPcId
        /// another server) are recorded in RemoteActivatedEquipment.
        /// </summary>
        public void updateLogicPhysic(IOMsg msg)
        {
            bool fromRemote = msg.FromPcId > 0 && msg.FromPcId != ProcessControllerHolder.Instance.ThisMachine.Id;
            foreach (IODataMessage data in msg.MessagesAL)
            {
                try
                {
                    if (data.IoMessageType == IO_MESSAGE_TYPE.AD_VALUE || data.IoMessageType == IO_MESSAGE_TYPE.SIM_SCALE_AD_INPUT)
                    {
                        Scale scale = findScale(data);
                        if (scale != null)
                        {
                            updateWeight(scale, data.TheValue);
                        }
                        if (data.IoMessageType == IO_MESSAGE_TYPE.SIM_SCALE_AD_INPUT)
                            IOServiceAgent_SIM.Instance.scaleAdValue(data);
                        continue;
                    }
                    if (data.LogicalId == 0)
                    {
                        Result channel = LogicalToPhysicalHolder.Instance.getPhysicIO(data.PhysicalId, data.Node, data.ExitType);
                        if (channel.Succeed)
                        {
                            IOMsg onChannel = new IOMsg();
                            onChannel.FromPcId = msg.FromPcId;
                            foreach (LogicIO logicIO in ((PhysicIO)channel.EntityObject).LogicIoHT.Values)
                            {
                                IODataMessage one = data.clone();
                                one.LogicalId = logicIO.LogicId;
                                onChannel.addDataMessage(one);
                            }
                            updateLogicPhysic(onChannel);
                        }
                        continue;
                    }
                    Result r = LogicalToPhysicalHolder.Instance.getLogicIO(data.LogicalId);
                    if (!r.Succeed || r.EntityObject == null)
                    {
                        continue;
                    }
                    LogicalToPhysicalHolder.Instance.setLogicIOState(data);
                    recordActivatedOutput(data, r.EntityObject);
                    if (fromRemote)
                    {
                        if (data.TheValue != 0)
                            m_remoteActivatedEquipment[data.LogicalId] = msg.FromPcId;
                        else
                            m_remoteActivatedEquipment.Remove(data.LogicalId);
                    }
                }
                catch (Exception ex)
                {
                    LogToFile.Instance.logALineToFile("EntityUpdater.updateLogicPhysic: logical id " + data.LogicalId + " : Error " + ex.Message, false);
                }
            }
        }

        private static int weighingLogicId(Scale scale)
        {
            ScaleComponents weighIn = (ScaleComponents)scale.ScaleComponentsHT[SCALE_DESCRIPTION.WEIGHTIN];
            return weighIn != null && weighIn.FK_LogicIO_ID != 0 ? weighIn.FK_LogicIO_ID : scale.FK_LogicIO_ID;
        }

        private Scale findScale(IODataMessage data)
        {
            foreach (Scale scale in ((Hashtable)ScaleHolder.Instance.getAllScalesHT().EntityObject).Values)
            {
                int logicId = weighingLogicId(scale);
                if (logicId == 0)
                {
                    continue;
                }
                if (data.LogicalId != 0)
                {
                    if (data.LogicalId == logicId)
                        return scale;
                    continue;
                }
                Result r = LogicalToPhysicalHolder.Instance.getLogicIO(logicId);
                if (!r.Succeed)
                {
                    continue;
                }
                r = LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(((LogicIO)r.EntityObject).FK_PhysicIO_tID);
                if (r.Succeed && ((PhysicIO)r.EntityObject).FK_IOModule_ID == data.Node)
                {
                    return scale;
                }
            }
            return null;
        }

        /// <summary>
        /// Linear from ActualNullAd (0 kg) to ActualMaxAd (ActualMaxKg). The flow is the weight
        /// change per second since the previous value, either way.
        /// </summary>
        private void updateWeight(Scale scale, int adValue)
        {
            if (scale.ActualMaxAd == scale.ActualNullAd)
            {
                LogToFile.Instance.logALineToFile("EntityUpdater: scale " + scale.Id + " has no AD calibration", false);
                return;
            }
            double kg = Convert.ToDouble(adValue - scale.ActualNullAd) * scale.ActualMaxKg / (scale.ActualMaxAd - scale.ActualNullAd);
            DateTime now = DateTime.Now;
            scale.ADSignal = adValue;
            scale.ActualContentKg = kg;
            scale.WeightSignalReceived = 1;

            object[] last = (object[])m_lastWeight[scale.Id];
            m_lastWeight[scale.Id] = new object[] { now, kg };
            if (last == null)
            {
                return;
            }
            double seconds = now.Subtract((DateTime)last[0]).TotalSeconds;
            if (seconds <= 0)
            {
                return;
            }
            scale.FlowActual = Math.Min(9.9, Math.Abs((double)last[1] - kg) / seconds);
            regulatePump(scale);
        }

        /// <summary>
        /// Moves the regulated analog pump speed by AnalogChangeFactor percent towards the wanted
        /// flow when the flow is outside FlowSetpoint +- FlowHysterese.
        /// </summary>
        private void regulatePump(Scale scale)
        {
            object speedObj = m_regulatedPumpSpeed[scale.Id];
            if (speedObj == null)
            {
                return;
            }
            int speed = (int)speedObj;
            int newSpeed = speed;
            if (scale.FlowActual < scale.FlowSetpoint - scale.FlowHysterese)
                newSpeed = Math.Min(100, speed + scale.AnalogChangeFactor);
            else if (scale.FlowActual > scale.FlowSetpoint + scale.FlowHysterese)
                newSpeed = Math.Max(1, speed - scale.AnalogChangeFactor);
            if (newSpeed == speed)
            {
                return;
            }
            m_regulatedPumpSpeed[scale.Id] = newSpeed;
            int scaleId = scale.Id;
            // Sent from a pool thread: this runs on the thread that delivers IO answers, which
            // executeIOMsg waits for.
            ThreadPool.QueueUserWorkItem(delegate(object state)
            {
                IOMsg msg = new IOMsg();
                msg.Id = UniqueIdCreater.Instance.getUniqueId();
                msg = ScaleEquipment_BC.Instance.addAnalogFeedPump(scaleId, newSpeed, msg);
                if (!ExecuteIOMsg.Instance.executeIOMsg(msg))
                {
                    LogToFile.Instance.logALineToFile("EntityUpdater: analog pump speed " + newSpeed + " on scale " + scaleId + " failed", false);
                }
            });
        }

        public void setWantedFlowRateToScale(int scaleId, double flowRate)
        {
            try
            {
                ((Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject).FlowSetpoint = flowRate;
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("EntityUpdater.setWantedFlowRateToScale(" + scaleId + ", " + flowRate + ") : Error " + ex.Message, false);
            }
        }

        /// <summary>
        /// Regulates the scale's analog feed pump, starting at analogPumpSpeed percent, to the
        /// flow rate.
        /// </summary>
        public void setWantedFlowRateToScaleAnalogPump(int scaleId, double flowRate, int analogPumpSpeed)
        {
            setWantedFlowRateToScale(scaleId, flowRate);
            m_regulatedPumpSpeed[scaleId] = analogPumpSpeed;
        }

        public void removeWantedFlowRateFromScale(int scaleId)
        {
            setWantedFlowRateToScale(scaleId, 0);
        }

        public void removeWantedFlowRateFromScaleAnalogPump(int scaleId)
        {
            m_regulatedPumpSpeed.Remove(scaleId);
        }

        /// <summary>
        /// Asks every scale's weighing input for its actual value again. Sent on the hard-alarm
        /// path so it also goes out during a hard alarm.
        /// </summary>
        public void repollScales()
        {
            try
            {
                IOMsg msg = new IOMsg();
                msg.Id = UniqueIdCreater.Instance.getUniqueId();
                foreach (Scale scale in ((Hashtable)ScaleHolder.Instance.getAllScalesHT().EntityObject).Values)
                {
                    int logicId = weighingLogicId(scale);
                    if (logicId == 0)
                    {
                        continue;
                    }
                    IODataMessage data = new IODataMessage();
                    data.LogicalId = logicId;
                    data = LogicalToPhysicalHolder.Instance.getPhysicalId(data);
                    data.IoMessageType = IO_MESSAGE_TYPE.POLL_ACTUAL_SCALE;
                    msg.addDataMessage(data);
                }
                ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg);
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("EntityUpdater.repollScales : Error " + ex.Message, false);
            }
        }

        /// <summary>
        /// Background refill switches its equipment on the hard-alarm path; its outputs are
        /// recorded here first, so a hard alarm also switches them off.
        /// </summary>
        public void addEquipmentFromBackgroundRefill(IOMsg msg)
        {
            foreach (IODataMessage data in msg.MessagesAL)
            {
                Result r = LogicalToPhysicalHolder.Instance.getLogicIO(data.LogicalId);
                if (!r.Succeed || r.EntityObject == null)
                {
                    continue;
                }
                recordActivatedOutput(data, r.EntityObject);
            }
        }
    }
}

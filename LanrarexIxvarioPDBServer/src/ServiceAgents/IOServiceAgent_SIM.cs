using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceInterface;

namespace Lanrarex.Ixvario.PDBServer.ServiceAgents
{
    /// <summary>
    /// The CAN IO interface simulated in the process (ExecuteIOMsg.UseSim): every message is
    /// performed at once; the outputs it sets are reported as changed (the simulation reads their
    /// states) and the message is acknowledged through IOServiceInterface. Simulated inputs come
    /// from GuiServiceInterface.SimSet...InState and the start's simulation threads. As a scale's IO
    /// module, it keeps the threshold set on it (SET_SCALE_THRESHOLD, until RESET_EVENT) and raises
    /// its event when a simulated AD value (SimScaleAdValue) passes it; outputs written at an event
    /// (IO_DATA_MESSAGE with an EventID, as a feeding valve closes at its pen's threshold) are set
    /// when that event is raised, or dropped by its RESET_EVENT.
    /// </summary>
    public class IOServiceAgent_SIM
    {
        private static IOServiceAgent_SIM instance;
        private static object instanceLock = new object();
        private Hashtable thresholds = new Hashtable();
        private Hashtable adValues = new Hashtable();
        private Hashtable atEvent = new Hashtable();

        private IOServiceAgent_SIM()
        {
        }

        public static IOServiceAgent_SIM Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new IOServiceAgent_SIM();
                    }
                    return instance;
                }
            }
        }

        public void sendIOMessage(IOMsg msg)
        {
            IOMsg outputs = new IOMsg();
            outputs.Id = msg.Id;
            foreach (IODataMessage data in msg.MessagesAL)
            {
                PHYSICIO_EXIT_TYPE exitType = LogicalToPhysicalHolder.Instance.findPhysicIO_ExitType(data.LogicalId);
                bool output = exitType == PHYSICIO_EXIT_TYPE.DIGITAL_OUT || exitType == PHYSICIO_EXIT_TYPE.ANALOG_OUT;
                lock (thresholds)
                {
                    if (data.IoMessageType == IO_MESSAGE_TYPE.SET_SCALE_THRESHOLD)
                        thresholds[data.Node] = data;
                    else if (data.IoMessageType == IO_MESSAGE_TYPE.RESET_EVENT)
                    {
                        thresholds.Remove(data.Node);
                        atEvent.Remove(data.EventID);
                    }
                    else if (output && data.IoMessageType == IO_MESSAGE_TYPE.IO_DATA_MESSAGE && data.EventID > 0)
                    {
                        if (!atEvent.Contains(data.EventID))
                            atEvent[data.EventID] = new IOMsg();
                        ((IOMsg)atEvent[data.EventID]).addDataMessage(data);
                        continue;
                    }
                }
                if (output)
                {
                    outputs.addDataMessage(data);
                }
            }
            if (outputs.MessagesAL.Count > 0)
            {
                IOServiceInterface.Instance.logicalUnitChanged(outputs);
            }
            msg.Succeed = true;
            IOServiceInterface.Instance.IOActionPerformed(msg);
        }

        /// <summary>
        /// A simulated AD value of the scale module data.Node: its threshold's event is raised once
        /// the value reaches or passes it from the side the previous value was on.
        /// </summary>
        public void scaleAdValue(IODataMessage data)
        {
            IODataMessage threshold;
            IOMsg outputs;
            lock (thresholds)
            {
                int before = adValues.Contains(data.Node) ? (int)adValues[data.Node] : 0;
                adValues[data.Node] = data.TheValue;
                threshold = (IODataMessage)thresholds[data.Node];
                if (threshold == null || (before < threshold.Threshold ? data.TheValue < threshold.Threshold : data.TheValue > threshold.Threshold))
                    return;
                thresholds.Remove(data.Node);
                outputs = (IOMsg)atEvent[threshold.EventID];
                atEvent.Remove(threshold.EventID);
            }
            if (outputs != null)
                IOServiceInterface.Instance.logicalUnitChanged(outputs);
            IOServiceInterface.Instance.eventOnCANSucceeded(threshold.EventID);
        }
    }
}

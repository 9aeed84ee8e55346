using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceInterface;

namespace Lanrarex.Ixvario.PDBServer.ServiceAgents
{
    /// <summary>
    /// The CAN IO interface simulated in the process (ExecuteIOMsg.UseSim): every message is
    /// performed at once; the outputs it sets are reported as changed (the simulation reads their
    /// states) and the message is acknowledged through IOServiceInterface. Simulated inputs come
    /// from GuiServiceInterface.SimSet...InState and the start's simulation threads.
    /// </summary>
    public class IOServiceAgent_SIM
    {
        private static IOServiceAgent_SIM instance;
        private static object instanceLock = new object();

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
                if (exitType == PHYSICIO_EXIT_TYPE.DIGITAL_OUT || exitType == PHYSICIO_EXIT_TYPE.ANALOG_OUT)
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
    }
}

using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceInterface;

namespace Lanrarex.Ixvario.PDBServer.ServiceAgents
{
    /// <summary>
    /// The CAN IO interface simulated in the process (ExecuteIOMsg.UseSim): every message is
    /// performed at once and acknowledged through IOServiceInterface. Simulated inputs come from
    /// GuiServiceInterface.SimSet...InState and the start's simulation threads.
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
            msg.Succeed = true;
            IOServiceInterface.Instance.IOActionPerformed(msg);
        }
    }
}

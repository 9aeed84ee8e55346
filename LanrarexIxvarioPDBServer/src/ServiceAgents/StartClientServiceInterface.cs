using System;
using System.Threading;
using FarmAgentInterface;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceInterface;

namespace Lanrarex.Ixvario.PDBServer.ServiceAgents
{
    /// <summary>
    /// The server's link to the farm agent of this machine: it registers the server (plant type,
    /// GUI port, PC id, farm) and reports its alarm status, which the farm agent shows to the farm.
    /// </summary>
    public class StartClientServiceInterface
    {
        public const string FarmAgentUrl = "gtcp://127.0.0.1:10000/FarmAgentTCP";
        private static StartClientServiceInterface instance;
        private static object instanceLock = new object();
        private IFarmAgent farmAgent;
        private FarmAgentCallback callback = new FarmAgentCallback();
        private int guiPort;
        private bool farmAgentLost;
        private object reconnectLock = new object();

        private StartClientServiceInterface()
        {
        }

        public static StartClientServiceInterface Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                        instance = new StartClientServiceInterface();
                    return instance;
                }
            }
        }

        /// <summary>Registers this server with the farm agent; false when the agent is not there or refuses (another server has the id).</summary>
        public bool connectToFarmAgent(int guiPort)
        {
            this.guiPort = guiPort;
            ProcessController thisMachine = ProcessControllerHolder.Instance.ThisMachine;
            try
            {
                StartPDBServiceInterface clientChannel = StartPDBServiceInterface.Instance;
                IFarmAgent agent = (IFarmAgent)Activator.GetObject(typeof(IFarmAgent), FarmAgentUrl);
                agent.subscribeOnPdbChanges(callback);
                bool connected = agent.connect(thisMachine.PlantType, guiPort, thisMachine.Id, thisMachine.FarmName,
                    SmsServiceAgent.HasSmsGateway, thisMachine.FK_Farm_ID, thisMachine.Name);
                farmAgent = agent;
                farmAgentLost = false;
                return connected;
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("Connect to the farm agent failed: " + e.Message, true);
                return false;
            }
        }

        /// <summary>
        /// On the server's clock (each second, as ClientServiceAgent gets its time): asks the farm agent
        /// registered with whether it is still there; one that is lost (stopped, restarted) is registered
        /// with again, each second until it answers; a reconnect still under way is not started again.
        /// </summary>
        public void updateTime(DateTime time)
        {
            if (farmAgent == null)
                return;
            try
            {
                if (!farmAgentLost)
                {
                    farmAgent.testConnection();
                    return;
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("The farm agent is lost: " + e.Message, true);
                farmAgentLost = true;
            }
            if (!Monitor.TryEnter(reconnectLock))
                return;
            connectToFarmAgent(guiPort);
            Monitor.Exit(reconnectLock);
        }

        public void setAlarmStatus(FarmAgent.PDB_ALARM_STATUS alarmStatus)
        {
            if (farmAgent == null)
                return;
            try
            {
                farmAgent.setAlarmStatus(alarmStatus);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("setAlarmStatus to the farm agent failed: " + e.Message, true);
            }
        }
    }
}

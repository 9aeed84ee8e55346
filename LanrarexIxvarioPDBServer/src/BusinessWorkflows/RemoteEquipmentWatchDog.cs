using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Keeps equipment this server switched on at other servers running: while a server has
    /// such equipment on, it gets a KeepAlive every KEEP_ALIVE_PERIOD_MS, well inside the 5
    /// seconds after which its KeepAliveHandler drops this server's equipment.
    /// </summary>
    public class RemoteEquipmentWatchDog
    {
        private const int KEEP_ALIVE_PERIOD_MS = 1000;

        private static RemoteEquipmentWatchDog instance;
        private static object syncRoot = new Object();

        // pc id -> Hashtable (remote logical id -> value)
        private Hashtable m_activatedOnPc = new Hashtable();
        private System.Threading.Timer m_timer;

        private RemoteEquipmentWatchDog()
        {
        }

        public static RemoteEquipmentWatchDog Instance
        {
            get
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new RemoteEquipmentWatchDog();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Records what msg, executed at server pcId, switched: a value above 0 is on, 0 off.
        /// The addresses are those msg carried to pcId (its logical ids).
        /// </summary>
        public void updateRemoteActivated(int pcId, IOMsg msg)
        {
            lock (m_activatedOnPc)
            {
                Hashtable activated = (Hashtable)m_activatedOnPc[pcId];
                if (activated == null)
                {
                    activated = new Hashtable();
                    m_activatedOnPc[pcId] = activated;
                }
                foreach (IODataMessage data in msg.MessagesAL)
                {
                    if (data.TheValue > 0)
                        activated[data.LogicalId] = data.TheValue;
                    else
                        activated.Remove(data.LogicalId);
                }
                if (activated.Count == 0)
                {
                    m_activatedOnPc.Remove(pcId);
                }
                if (m_activatedOnPc.Count > 0 && m_timer == null)
                {
                    m_timer = new System.Threading.Timer(new System.Threading.TimerCallback(sendKeepAlives), null, KEEP_ALIVE_PERIOD_MS, KEEP_ALIVE_PERIOD_MS);
                }
                else if (m_activatedOnPc.Count == 0 && m_timer != null)
                {
                    m_timer.Dispose();
                    m_timer = null;
                }
            }
        }

        private void sendKeepAlives(object state)
        {
            ArrayList pcIds;
            lock (m_activatedOnPc)
            {
                pcIds = new ArrayList(m_activatedOnPc.Keys);
            }
            KeepAlive keepAlive = new KeepAlive();
            keepAlive.FromPcId = ProcessControllerHolder.Instance.ThisMachine.Id;
            foreach (int pcId in pcIds)
            {
                try
                {
                    PDBServiceAgent.Instance.sendMsg(keepAlive, pcId);
                }
                catch (Exception ex)
                {
                    LogToFile.Instance.logALineToFile("RemoteEquipmentWatchDog: no keep alive to pc " + pcId + ": " + ex.Message, false);
                }
            }
        }
    }
}

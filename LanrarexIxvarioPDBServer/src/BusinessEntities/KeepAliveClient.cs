/*
 * Holds one client's keep-alive record: its PC id, an IOMsg, and the time of its last keep-alive.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class KeepAliveClient
    {
        private int m_PCId;
        private IOMsg m_msg;
        private DateTime m_lastKeepAlive;

        /// <summary>
        /// Leaves PCId at 0, LastKeepAlive at DateTime.MinValue and IOMsg at its type's default
        /// until the properties are set.
        /// </summary>
        public KeepAliveClient()
        {
        }

        /// <summary>
        /// Assigns through the properties, which store each value as given.
        /// </summary>
        public KeepAliveClient(int PcId, IOMsg msg, DateTime lastKeepAlive)
        {
            this.PCId = PcId;
            this.IOMsg = msg;
            this.LastKeepAlive = lastKeepAlive;
        }

        public int PCId
        {
            get { return m_PCId; }
            set { m_PCId = value; }
        }

        public IOMsg IOMsg
        {
            get { return m_msg; }
            set { m_msg = value; }
        }

        public DateTime LastKeepAlive
        {
            get { return m_lastKeepAlive; }
            set { m_lastKeepAlive = value; }
        }
    }
}

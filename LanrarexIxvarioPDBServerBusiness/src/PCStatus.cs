/*
 * Holds one PC's id, address, service port, last activity time, type and status as settable
 * properties. Serialization in both directions goes through SerializationHelper.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
     [Serializable]
    public class PCStatus : System.Runtime.Serialization.ISerializable
    {
         /// <summary>
         /// Starts at -1 like the port, so an object from the parameterless constructor reports -1
         /// for both until they are set. In that case PCIp stays null and LastActiv is
         /// DateTime.MinValue.
         /// </summary>
         private int m_PCId = -1;
         private string m_PCIp;
         private int m_PCServiceInterfacePort = -1;
         private System.DateTime m_lastActiv;
         private PCTYPE m_pcType;
         private PCSTATUS m_status;


        public PCStatus()
        {
        }

        /// <summary>
        /// Assigns each value through its property, with no validation of the id, port or address.
        /// </summary>
        public PCStatus(int PCId, string PCIp, int PCServiceInterfacePort, System.DateTime lastActiv,PCTYPE pcType ,PCSTATUS status)
        {
            this.PCId = PCId;
            this.PCIp = PCIp;
            this.PCServiceInterfacePort = PCServiceInterfacePort;
            this.LastActiv = lastActiv;
            this.PCType = pcType;
            this.Status = status;
        }

        public int PCId
        {
            get { return m_PCId; }
            set { m_PCId = value; }
        }

        public string PCIp
        {
            get { return m_PCIp; }
            set { m_PCIp = value; }
        }

        public int PCServiceInterfacePort
        {
            get { return m_PCServiceInterfacePort; }
            set { m_PCServiceInterfacePort = value; }
        }

        public System.DateTime LastActiv
        {
            get { return m_lastActiv; }
            set { m_lastActiv = value; }
        }

        public PCTYPE PCType
        {
            get { return m_pcType; }
            set { m_pcType = value; }
        }
        public PCSTATUS Status
        {
            get { return m_status; }
            set { m_status = value; }
        }


        /// <summary>
        /// Field initializers run before this body, so the id and port start at -1 before
        /// SerializationHelper fills the object.
        /// </summary>
        public PCStatus(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, (object)this);
        }

        #region Implementation of ISerializable
        /// <summary>
        /// Writes the state that the constructor above reads back; both sides depend on what
        /// SerializationHelper stores.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            SerializationHelper.serializeObject(info, (object)this);
        }
        #endregion
    }
}

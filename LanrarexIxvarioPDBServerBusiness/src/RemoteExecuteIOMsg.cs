/*
 * Packages an IOMsg as a PCParam whose Type is REMOTE_PARAM.REMOTE_EXECUTE_IOMSG, so the message
 * can travel as a remote-execution parameter. Both ordinary constructors stamp that Type, and
 * custom serialization passes the whole object to SerializationHelper in both directions.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class RemoteExecuteIOMsg : PCParam, ISerializable
    {
        private IOMsg remoteMsg;

        public IOMsg RemoteMsg
        {
            get { return remoteMsg; }
            set { remoteMsg = value; }
        }

        public RemoteExecuteIOMsg()
        {
            this.Type = REMOTE_PARAM.REMOTE_EXECUTE_IOMSG;
        }

        public RemoteExecuteIOMsg(IOMsg remoteMsg)
        {
            this.Type = REMOTE_PARAM.REMOTE_EXECUTE_IOMSG;
            RemoteMsg = remoteMsg;
        }

        /// <summary>
        /// Expects RemoteMsg to be set, since it reads AtPcId, FromPcId and Id straight from it;
        /// each value is put on its own line.
        /// </summary>
        public override string ToString()
        {
            return "AtPcId: " + this.remoteMsg.AtPcId + "\nFromPcId: " + this.remoteMsg.FromPcId + "\nId: " + this.remoteMsg.Id;
        }
        #region Serialization

        public RemoteExecuteIOMsg(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion
    }
}

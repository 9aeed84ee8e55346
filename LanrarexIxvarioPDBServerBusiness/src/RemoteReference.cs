/*
 * Represents a reference returned from a remote call as a PCComObj tagged
 * REMOTE_RETURN_TYPE.REMOTE_REFERENCE. It is identified by an integer RefId and carries IsSet and
 * IsCleared flags, which are plain settable booleans. Serialization goes through
 * SerializationHelper in both directions.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class RemoteReference : PCComObj, ISerializable
    {
        private int refId;
        /// <summary>
        /// Both flags start false, and nothing in this class links them to each other or to RefId.
        /// </summary>
        private bool isSet;
        private bool isCleared;

        public int RefId
        {
            get { return refId; }
            set { refId = value; }
        }

        public bool IsSet
        {
            get { return isSet; }
            set { isSet = value; }
        }

        public bool IsCleared
        {
            get { return isCleared; }
            set { isCleared = value; }
        }

        public RemoteReference()
        {
            this.Type = REMOTE_RETURN_TYPE.REMOTE_REFERENCE;
        }

        public RemoteReference(int refId)
        {
            this.Type = REMOTE_RETURN_TYPE.REMOTE_REFERENCE;
            RefId = refId;
        }

        #region Serialization

        public RemoteReference(SerializationInfo info, StreamingContext context)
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

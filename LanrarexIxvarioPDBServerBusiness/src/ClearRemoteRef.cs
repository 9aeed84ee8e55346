/*
 * Carries an integer reference id as a parameter tagged CLEAR_REMOTE_REF, and hands its custom
 * binary serialization in both directions to SerializationHelper.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class ClearRemoteRef : PCParam, ISerializable
    {       
        /// <summary>
        /// Stays 0 when the parameterless constructor is used.
        /// </summary>
        private Int32 refId;
        public Int32 RefId
        {
            get { return refId; }
            set { refId = value; }
        }

        public ClearRemoteRef() {
            Type = REMOTE_PARAM.CLEAR_REMOTE_REF;
        }

        public ClearRemoteRef(Int32 refId)
        {
            Type = REMOTE_PARAM.CLEAR_REMOTE_REF;
            this.refId = refId;
        }

        /// <summary>
        /// The formatter calls this when deserializing; field values come from SerializationHelper,
        /// not from the constructors above.
        /// </summary>
        public ClearRemoteRef(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Writes this object's data through SerializationHelper, paired with the deserialization
        /// constructor above.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }

    }
}

using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for CheckRemoteMixSiloComponentBatch.
	/// </summary>
	[Serializable()]
	public class CheckRemoteMixSiloComponentBatch : PCParam, ISerializable
    {
        /// <summary>
        /// Identifies the mix silo to check. No range check is made on it.
        /// </summary>
        private int mixSiloId;

        /// <summary>
        /// Id for the mixsilo on which checks should be made.
        /// </summary>
        public int MixSiloId
        {
            get { return mixSiloId; }
            set { mixSiloId = value; }
        }

        /// <summary>
        /// The request is sent with Type CHECK_REMOTE_MIXSILO_COMPONENT, so the receiver handles it
        /// as a mix silo component check.
        /// </summary>
        public CheckRemoteMixSiloComponentBatch(int mixSiloId)
        {
            this.MixSiloId = mixSiloId;
            this.Type = REMOTE_PARAM.CHECK_REMOTE_MIXSILO_COMPONENT;
        }

		/// <summary>
		/// Default constructor.
		/// </summary>
		public CheckRemoteMixSiloComponentBatch()
		{
			Type = REMOTE_PARAM.CHECK_REMOTE_MIXSILO_COMPONENT;
		}

		/// <summary>
		/// Deserialization Constructor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public CheckRemoteMixSiloComponentBatch(SerializationInfo info, StreamingContext context)
		{
			// Type and MixSiloId both come from the serialized data.
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Serialization  method
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}

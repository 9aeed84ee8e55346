/*
 * Wraps a single component Batch for return to a remote caller, tagging the PCComObj base with
 * COMPONENT_BATCH in both normal constructors. Serialization is handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for RemoteComponentBatch.
	/// </summary>
	[Serializable]
	public class RemoteComponentBatch : PCComObj, ISerializable
	{
		#region Private members
		private Batch componentBatch;
		#endregion

		#region Public properties
		public Batch ComponentBatch
		{
			get
			{
				return componentBatch;
			}
			set
			{
				componentBatch = value;
			}
		}
		#endregion

		#region Constructors

		public RemoteComponentBatch()
		{
			Type = REMOTE_RETURN_TYPE.COMPONENT_BATCH;
		}

		/// <summary>
		/// Stores the batch reference as given, which may be null. The Type tag is set after it,
		/// and neither assignment depends on the other.
		/// </summary>
		public RemoteComponentBatch(Batch componentBatch)
		{
			ComponentBatch = componentBatch;
			Type = REMOTE_RETURN_TYPE.COMPONENT_BATCH;
		}

		#endregion
        #region ISerializable Members
        public RemoteComponentBatch(SerializationInfo info, StreamingContext context)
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

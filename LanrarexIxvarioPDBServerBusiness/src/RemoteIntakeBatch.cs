/*
 * Wraps an intake Batch for return to a remote caller, tagged REMOTE_INTAKE_BATCH on the PCComObj
 * base. Serialization is handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for RemoteIntakeBatch.
	/// </summary>
	[Serializable]
	public class RemoteIntakeBatch : PCComObj, ISerializable
	{
		#region Private members

		private Batch intakeBatch;

		#endregion

		#region Public properties

		public Batch IntakeBatch
		{
			get
			{
				return intakeBatch;
			}
			set
			{
				intakeBatch = value;
			}
		}

		#endregion

		#region Constructors
		
		/// <summary>
		/// There is no parameterless constructor, so code outside deserialization must supply the
		/// batch here. It is written straight to the field, and null is accepted.
		/// </summary>
		public RemoteIntakeBatch(Batch remoteIntakeBatch)
		{
			Type = REMOTE_RETURN_TYPE.REMOTE_INTAKE_BATCH;
			intakeBatch = remoteIntakeBatch;
		}

		#endregion
        #region ISerializable Members
        public RemoteIntakeBatch(SerializationInfo info, StreamingContext context)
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

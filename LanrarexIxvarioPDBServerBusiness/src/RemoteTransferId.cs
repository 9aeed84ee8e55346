using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Remote return object carrying a transfer id.
	/// </summary>
	[Serializable]
	public class RemoteTransferId: PCComObj, ISerializable
	{
		#region Variables
		/// <summary>
		/// Any long is accepted, including 0 and negative values. No range check is made.
		/// </summary>
		private long transferId;
		#endregion

		#region Properties
		public long TransferId
		{
			get { return this.transferId; }
			set { this.transferId = value; }
		}
		#endregion
  
		#region constructors
		/// <summary>
		/// The constructor sets the return type tag inherited from PCComObj, so a receiver can tell
		/// this object apart from other remote return objects.
		/// </summary>
		public RemoteTransferId(long transferId): 
			base()
		{
			// This tag must be set in every construction path that builds a transfer id, or the
			// receiver sees the base default type.
			this.Type = REMOTE_RETURN_TYPE.REMOTE_TRANSFER_ID;
			this.TransferId = transferId;
		}
		#endregion
  
		#region ISerializable methods
		/// <summary>
		/// Constructor that restores all data from the serialization info.
		/// </summary>
		/// <param name="info">Serializationinfo to deserialize from.</param>
		/// <param name="context">Streamingcontext connect to serialisation stream.</param>
		public RemoteTransferId (SerializationInfo info, StreamingContext context) 
		{	
			// Restoration goes through SerializationHelper, not through this constructor's
			// assignments. The Type tag therefore comes only from the serialized data.
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Sets all data in Serialize info.
		/// </summary>
		/// <param name="info">Serializationinfo to serialize to.</param>
		/// <param name="context">Streamingcontext connect to serialisation stream.</param>
		public void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}

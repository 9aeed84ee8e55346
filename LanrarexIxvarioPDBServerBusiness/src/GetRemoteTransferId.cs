/*
 * A serializable PCParam request of type GET_TRANSFER_ID that carries only the remote PC id. The
 * public constructor sets the type and the id, while the streaming constructor and GetObjectData
 * hand all field transfer to SerializationHelper.
 */
using System;

using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for GetRemoteTransferId.
	/// </summary>
	[Serializable] public class GetRemoteTransferId: PCParam, ISerializable
	{
		private int remotePcId;
		public int RemotePcId
		{
			get{return this.remotePcId;}
			set{this.remotePcId = value;}
		}

		public GetRemoteTransferId(int remotePcId)
		{
			this.Type = REMOTE_PARAM.GET_TRANSFER_ID;
			this.RemotePcId = remotePcId;
		}

		public GetRemoteTransferId(SerializationInfo info, StreamingContext context)
		{			
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{			
			SerializationHelper.serializeObject(info, this);
		}
	}
}

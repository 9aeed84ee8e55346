/*
 * Wraps a Pen as a PCComObj return value whose Type the constructor sets to REMOTE_PEN;
 * serialization is delegated to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class RemotePen : PCComObj, ISerializable
	{
		private Pen remotePenObj;

		public Pen RemotePenObj
		{
			get{ return remotePenObj; }
			set{ remotePenObj = value; }
		}


		public RemotePen(Pen pen)
		{
			RemotePenObj = pen;
			Type = REMOTE_RETURN_TYPE.REMOTE_PEN;
		}

		/// <summary>
		/// Sets neither the pen nor Type itself; both come from what SerializationHelper restores.
		/// </summary>
		public RemotePen(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info,this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info,this);
		}
	}
}

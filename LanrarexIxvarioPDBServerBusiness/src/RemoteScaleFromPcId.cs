using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Data container for a PCComObj that is used to store a scale
	/// from the remote pc that is matching a scale in this PDB.
	/// </summary>
	[Serializable]
	public class RemoteScaleFromPcId : PCComObj, ISerializable
	{
		private Scale scaleFromRemotePcId;

		// containt a scale with pcId from the syncronization PC.
		public Scale ScaleFromRemotePcId
		{ 
			get {
				return scaleFromRemotePcId;
			}set{
				scaleFromRemotePcId = value;
			}
		}

		public RemoteScaleFromPcId(Scale scale)
		{
			Type = REMOTE_RETURN_TYPE.REMOTE_SCALE;
			this.ScaleFromRemotePcId = scale;
		}

		#region serialization methods

		public RemoteScaleFromPcId(SerializationInfo info, StreamingContext context)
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

using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Data container for a Pc param
	/// containing a component id.
	/// </summary>
	[Serializable]
	public class GetRemoteComponentData : PCParam, ISerializable
	{
		private int componentId = -1;

		public GetRemoteComponentData()
		{
			Type = REMOTE_PARAM.REMOTE_COMPONENT_SYNC;
		}

		public GetRemoteComponentData(int componentId)
		{
			Type = REMOTE_PARAM.REMOTE_COMPONENT_SYNC;
			ComponentId = componentId;
		}

		/// <summary>
		/// Pc param that contains a component id.
		/// </summary>
		public int ComponentId
		{
			get { 
				return componentId;
			}set{
                componentId = value;	
			}
		}
		#region serialization methods

		public GetRemoteComponentData(SerializationInfo info, StreamingContext context)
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

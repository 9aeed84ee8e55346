/*
 * A PCParam that carries one component id; both plain constructors set Type to
 * REMOTE_PARAM.CHECK_REMOTE_COMPONENT, and SerializationHelper writes and restores its public
 * properties by name.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class CheckRemoteComponent : PCParam, ISerializable
	{
		public int ComponentId
		{
			get {
				return componentId;
			}set{
				componentId = value;
			}
		}
		private int componentId;

		public CheckRemoteComponent(int componentId)
		{
			ComponentId = componentId;
			Type = REMOTE_PARAM.CHECK_REMOTE_COMPONENT;
		}

		public CheckRemoteComponent()
		{
			Type = REMOTE_PARAM.CHECK_REMOTE_COMPONENT;
		}

		#region serialization methods

		/// <summary>
		/// Restores ComponentId and the other writable public properties by matching stored entry
		/// names through reflection, without running the other constructors.
		/// </summary>
		public CheckRemoteComponent(SerializationInfo info, StreamingContext context)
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

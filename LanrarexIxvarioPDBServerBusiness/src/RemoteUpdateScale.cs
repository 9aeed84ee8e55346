using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Data container for Pc params for updating a proff away scale.
	/// Contains scale id and order id.
	/// </summary>
	[Serializable]
	public class RemoteUpdateScale : PCParam, ISerializable
	{
		private int scaleId;
		private int orderId;

		public RemoteUpdateScale()
		{
			Type = REMOTE_PARAM.REMOTE_UPDATE_SCALE;
		}

		public RemoteUpdateScale(int scaleId, int orderId)
		{
			Type = REMOTE_PARAM.REMOTE_UPDATE_SCALE;
			this.ScaleId = scaleId;
			this.OrderId = orderId;
		}

		/// <summary>
		/// Id of scale.
		/// </summary>
		public int ScaleId
		{
			get {
				return scaleId;
			}
			set{
                scaleId = value;
			}
		}
		
		/// <summary>
		/// Id of Order.
		/// </summary>
		public int OrderId
		{
			get {
				return orderId;
			}
			set{
				orderId = value;
			}
		}

		#region serialization methods

		public RemoteUpdateScale(SerializationInfo info, StreamingContext context)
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

/*
 * Carries a count of waiting orders as a PCComObj whose Type marks it as
 * REMOTE_NUMBER_OF_ORDERS_WAITING. Serialization is handled by SerializationHelper in both
 * directions.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for RemoteNumberOfWaitingOrders.
	/// </summary>
	[Serializable]
	public class RemoteNumberOfWaitingOrders: PCComObj, ISerializable
	{
		private int numberOfWaitingOrders;
		
		public RemoteNumberOfWaitingOrders(int numberOfWaitingOrders)
		{
			this.NumberOfWaitingOrders = numberOfWaitingOrders;
			Type = REMOTE_RETURN_TYPE.REMOTE_NUMBER_OF_ORDERS_WAITING;
		}

		public int NumberOfWaitingOrders
		{
			get { return numberOfWaitingOrders; }
			set { numberOfWaitingOrders = value; }
		}


		/// <summary>
		/// Unlike the count constructor, this one does not assign Type; all state comes from
		/// SerializationHelper reading info.
		/// </summary>
		public RemoteNumberOfWaitingOrders(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData (
		System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}

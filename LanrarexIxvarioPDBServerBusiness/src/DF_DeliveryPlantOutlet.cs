/*
 * Holds one delivery plant outlet as plain data: its own id, the plant and plant level ids, a disc
 * distance and an outlet type kept as an enum. The value constructor casts a raw type number to
 * the enum, and clone feeds the current values back through it. Serialization is passed to
 * SerializationHelper, and change notices reach an owning list only when m_list is set.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for DF_DeliveryPlantOutlet.
	/// </summary>
	[Serializable()]
	public class DF_DeliveryPlantOutlet
	{
		private int id;
		private int deliveryPlantId;
		private int deliveryPlantLevelId;
		private int distanceInDiscsToOutlet;
		private DF_DELIVERYPLANTOUTLET_TYPE outletType;

		/// <summary>
		/// Left out of serialization. InvokeListChanged uses it only when it is not null, and casts
		/// it to DF_DeliveryPlantOutletList_Adv, so another list type throws there.
		/// </summary>
		[NonSerialized]
		public System.Collections.IList m_list;

		/// <summary>
		/// Default constructor
		/// </summary>
		public DF_DeliveryPlantOutlet()
		{
		}

		/// <summary>
		/// Constructor for parameters
		/// </summary>
		public DF_DeliveryPlantOutlet(int id, int deliveryPlantId, int deliveryPlantLevelId, 
			int distanceInDiscsToOutlet, int outletType)
		{
			Id = id;
			DeliveryPlantId = deliveryPlantId;
			DeliveryPlantLevelId = deliveryPlantLevelId;
			DistanceInDiscsToOutlet = distanceInDiscsToOutlet;
			// The cast takes any int, including numbers with no named enum member, without
			// checking.
			OutletType = (DF_DELIVERYPLANTOUTLET_TYPE)outletType;
		}

		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public int DeliveryPlantId
		{
			get { return deliveryPlantId; }
			set { deliveryPlantId = value; }
		}

		public int DeliveryPlantLevelId
		{
			get { return deliveryPlantLevelId; }
			set { deliveryPlantLevelId = value; }
		}

		public int DistanceInDiscsToOutlet
		{
			get { return distanceInDiscsToOutlet; }
			set { distanceInDiscsToOutlet = value; }
		}

		public DF_DELIVERYPLANTOUTLET_TYPE OutletType
		{
			get { return outletType; }
			set { outletType = value; }
		}

		/// <summary>
		/// Clones this DF_DeliveryPlantOutlet.
		/// </summary>
		/// <returns>The cloned DF_DeliveryPlantOutlet.</returns>
		public DF_DeliveryPlantOutlet clone() 
		{
			// The type goes back as an int to fit the constructor, and the copy starts with m_list
			// null, so it is not attached to any list.
			return new DF_DeliveryPlantOutlet(Id, DeliveryPlantId, DeliveryPlantLevelId, 
				DistanceInDiscsToOutlet, (int) OutletType);
		}

        /// <summary>
        /// Gets a unique key for this instance.
        /// </summary>
        /// <value>A unique key.</value>
        public string getUniqueKey()
        {
            // Id 5 and DeliveryPlantId 12 give "5-12". The dash keeps pairs such as 1 and 23 apart
            // from 12 and 3.
            return Id + "-" + DeliveryPlantId;
        }

		/// <summary>
		/// Deserialization Constructor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public DF_DeliveryPlantOutlet(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Serialization  method
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if(m_list != null)
				((DF_DeliveryPlantOutletList_Adv)m_list).InvokeOnListChanged(e);
		}
	}
}

using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// This class contains an order for a component silo or a mixture.
	/// It is send to the remote process control during execution of an order and is used to start the scales for the order.
	/// </summary>
	[Serializable]
	public class RemoteOrder : PCParam, ISerializable
	{
		/// <summary>
		/// The sending and receiving control and scale ids and the transfer id start at -1. The
		/// silo, mixture, plant and receiver ids, the priority, the amount and the percentages
		/// start at 0.
		/// </summary>
		private Batch pcBatch;
		private int fromPcId			= -1;
		private int fromScaleId			= -1;
		private int toPcId				= -1;
		private int toScaleId			= -1;
		private long transferId			= -1;
		private ORDER_TYPE orderType;
		private int siloId				= 0;
		private int priority			= 0;
		private int deliveryPlantId		= 0;
		private int mixtureId			= 0;
		private int mixSiloId1			= 0;
		private int mixSiloId2			= 0;
		private double percentOfMixSiloId1	= 0;
		private double percentOfMixSiloId2	= 0;
		private DF_DELIVERY_FOR orderFor;
		private int receiverId			= 0;
		private double amount			= 0;
		/// <summary>
		/// Orders made with the default constructor are FIXED_MIXTURE until OrderedAs is set.
		/// </summary>
		private LOGORDER_ORDERED_AS orderedAs = LOGORDER_ORDERED_AS.FIXED_MIXTURE;

		/// <summary>
		/// Constructor of the order.
		/// </summary>
		public RemoteOrder()
		{
			// Both ordinary constructors set this Type tag, which marks the parameter as an order.
			this.Type = REMOTE_PARAM.REMOTE_ORDER;
		}


		/// <summary>
		/// Full constructor. Every argument is stored as given, with no range or consistency check
		/// between the order type and the silo, mixture or mix-silo fields.
		/// </summary>
		public RemoteOrder (Batch pcBatch, int fromPcId, int fromScaleId, int toPcId, int toScaleId, ORDER_TYPE orderType
											, long transferId, int siloId, int priority, int deliveryPlantId, int mixtureId
											, int mixSiloId1, int mixSiloId2, double percentOfMixSiloId1, double percentOfMixSiloId2
											, DF_DELIVERY_FOR orderFor, int receiverId, double amount, LOGORDER_ORDERED_AS orderedAs)
		{
			this.Type = REMOTE_PARAM.REMOTE_ORDER;
			this.PCBatch = pcBatch;
			this.FromPcId	= fromPcId;
			this.FromScaleId = fromScaleId;
			this.ToPcId = toPcId;
			this.ToScaleId = toScaleId;
			this.TransferId = transferId;
			// Writes the field directly; the OrderType setter would store the same value.
			this.orderType = orderType;
			this.SiloId = siloId;
			this.Priority = priority;
			this.DeliveryPlantId = deliveryPlantId;
			this.MixtureId = mixtureId;
			this.MixSiloId1 = mixSiloId1;
			this.MixSiloId2 = mixSiloId2;
			this.PercentOfMixSiloId1 = percentOfMixSiloId1;
			this.PercentOfMixSiloId2 = percentOfMixSiloId2;
			this.OrderFor = orderFor;
			this.ReceiverId = receiverId;
			this.Amount = amount;
			this.OrderedAs = orderedAs;
		}


		/// <summary>
		/// The batch this order is for.
		/// </summary>
		public Batch PCBatch
		{
			get { return pcBatch; }
			set { pcBatch = value; }
		}

		/// <summary>
		/// The id of the control that has sent this message
		/// </summary>
		public int FromPcId
		{
			get { return fromPcId; }
			set { fromPcId = value; }
		}

		/// <summary>
		/// The id of the scale that has produced this message
		/// </summary>
		public int FromScaleId
		{
			get { return fromScaleId; }
			set { fromScaleId = value; }
		}

		/// <summary>
		/// The id of the control that should handle the message.
		/// </summary>
		public int ToPcId
		{
			get { return toPcId; }
			set { toPcId = value; }
		}

		/// <summary>
		/// The id of the scale that should handle the order or as target for a pipe transfer.
		/// </summary>
		public int ToScaleId
		{
			get { return toScaleId; }
			set { toScaleId = value; }
		}


		/// <summary>
		/// Stays -1 unless a transfer id is given.
		/// </summary>
		public long TransferId
		{
			get { return transferId; }
			set { transferId = value; }
		}

		/// <summary>
		/// Type of the order. This determines whether it is for a component
		/// org whether it is for a mixture.
		/// </summary>
		public ORDER_TYPE OrderType
		{
			get { return orderType; }
			set { orderType = value; }
		}


		/// <summary>
		/// For an component order, this is the id of the component.
		/// </summary>
		public int SiloId
		{
			get { return siloId; }
			set { siloId = value; }
		}

		/// <summary>
		/// Priority of the order, 1 is the highest priority.
		/// </summary>
		public int Priority
		{
			get { return priority; }
			set { priority = value; }
		}

		/// <summary>
		/// The amount to be transferred.
		/// </summary>
		public double Amount
		{
			get { return amount; }
			set { amount = value; }
		}

		/// <summary>
		/// For a mixture, the DF process needs an id for the usage of the material.
		/// For a component, the DF process needs an id for the side that the order is for.
		/// </summary>
		public int ReceiverId
		{
			get { return receiverId; }
			set { receiverId = value; }
		}

		 /// <summary>
		 /// Side on which the mixture is required.
		 /// </summary>
		public DF_DELIVERY_FOR OrderFor
		{
			get { return orderFor; }
			set { orderFor = value; }
		}

		/// <summary>
		/// This parameter controls whether the least cost method should be
		/// used or not.
		/// </summary>
		public LOGORDER_ORDERED_AS OrderedAs
		{
			get { return orderedAs; }
			set { orderedAs = value; }
		}

		/// <summary>
		/// Default mixsilo where the minimum percentage of a mixsilo is defined.
		/// Usefull for DRY component transfers.
		/// </summary>
		public int MixSiloId1
		{
			get { return mixSiloId1; }
			set { mixSiloId1 = value; }
		}

		/// <summary>
		/// Second mix silo. It pairs with PercentOfMixSiloId2, just as MixSiloId1 pairs with
		/// PercentOfMixSiloId1.
		/// </summary>
		public int MixSiloId2
		{
			get { return mixSiloId2; }
			set { mixSiloId2 = value; }
		}

		public double PercentOfMixSiloId1
		{
			get { return percentOfMixSiloId1; }
			set { percentOfMixSiloId1 = value; }
		}

		public double PercentOfMixSiloId2
		{
			get { return percentOfMixSiloId2; }
			set { percentOfMixSiloId2 = value; }
		}

		public int MixtureId
		{
			get { return mixtureId; }
			set { mixtureId = value; }
		}

		public int DeliveryPlantId
		{
			get { return deliveryPlantId; }
			set { deliveryPlantId = value; }
		}

		/// <summary>
		/// Deserialization constructor that ISerializable requires. Unlike the other constructors
		/// it does not set Type. Every value comes from SerializationHelper, so the serialized data
		/// must carry all the fields.
		/// </summary>
		public RemoteOrder(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Function required by .NET Framework for serializing objects
		/// </summary>
		public void GetObjectData (
			SerializationInfo info, StreamingContext context)
		{
			// Must stay in step with the deserialization constructor: both go through
			// SerializationHelper on the same object.
			SerializationHelper.serializeObject(info, this);
		}
	}
}

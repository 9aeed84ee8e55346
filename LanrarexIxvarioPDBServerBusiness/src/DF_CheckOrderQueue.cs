/*
 * Holds the settings of one ProgramLine variant: beyond the shared ProgramLine fields, it has two
 * enum settings, a plant number, a CheckFrom/CheckTo pair, and two program-line numbers exposed as
 * GotoProgramlineForOrder and GotoProgramlineForNoOrder. Two value constructors fill it. One takes
 * raw ints and casts them to the enums; the other takes typed values, and clone goes through it.
 * None of the properties check their values. Serialization is handed to SerializationHelper in
 * both directions.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Program line that checks the delivery order queue.
	/// </summary>
	[Serializable]
	public class DF_CheckOrderQueue : ProgramLine, ISerializable
	{
		#region Private Member Variables

		/// <summary>
		/// There is no initializer, so a default-constructed instance holds the enum value 0,
		/// whether or not a member is declared with that value.
		/// </summary>
		private DF_DELIVERY_FOR checkOrderFor;
		/// <summary>
		/// Starts at 1 rather than 0. The parameterless constructor keeps this default, and both
		/// value constructors overwrite it.
		/// </summary>
		private int deliveryPlantId = 1;
		private DF_ORDER_FOR checkForOrderStatus = DF_ORDER_FOR.INTAKE;
		private int gotoProgramlineForOrder;
		private int gotoProgramlineForNoOrder;
		private int checkFrom;
		private int checkTo;

		#endregion

		#region Constructors

		/// <summary>
		/// DF_CheckOrderQueue constructor.
		/// </summary>
		public DF_CheckOrderQueue()
		{
		}

		/// <summary>
		/// Takes the enum settings as plain ints and casts them without any range check, so an int
		/// with no matching member is stored as that bare number.
		/// </summary>
		public DF_CheckOrderQueue(int id
			, int type
			, int stepNumber
			, int scaleId
			, int digitalAgitatorSpeed
			, int analogAgitatorSpeed
			, int fK_ProgramProcess_Number
			, int isActive
			, int checkOrderFor
			, int deliveryPlantId
			, int checkForOrderStatus
			, int gotoProgramlineForOrder
			, int gotoProgramlineForNoOrder
			, int checkFrom
			, int checkTo)
		{
			this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			this.AnalogAgitatorSpeed = 0;
			this.Id = id;
			this.Type = (ProgramLineType)type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;			
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			// The cast never fails: passing 7 where no DF_DELIVERY_FOR member has value 7 yields
			// an enum holding 7, and nothing in this class rejects it.
			this.CheckOrderFor = (DF_DELIVERY_FOR)checkOrderFor;
			this.DeliveryPlantId = deliveryPlantId;
			this.CheckForOrderStatus = (DF_ORDER_FOR)checkForOrderStatus;
			this.GotoProgramlineForOrder = gotoProgramlineForOrder;
			this.GotoProgramlineForNoOrder = gotoProgramlineForNoOrder;
			this.CheckFrom = checkFrom;
			this.CheckTo = checkTo;
		}

		/// <summary>
		/// Typed counterpart of the int constructor. It assigns the same properties in the same
		/// order, so both forms produce equal objects from equal values.
		/// </summary>
		public DF_CheckOrderQueue(int id
			, ProgramLineType type
			, int stepNumber
			, int scaleId
			, AgitatorSpeed digitalAgitatorSpeed
			, int analogAgitatorSpeed
			, int fK_ProgramProcess_Number
			, int isActive
			, DF_DELIVERY_FOR checkOrderFor
			, int deliveryPlantId
			, DF_ORDER_FOR checkForOrderStatus
			, int gotoProgramlineForOrder
			, int gotoProgramlineForNoOrder
			, int checkFrom
			, int checkTo)
		{
			DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			AnalogAgitatorSpeed = 0;
			Id = id;
			Type = type;
			StepNumber = stepNumber;
			ScaleId = scaleId;			
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			CheckOrderFor = checkOrderFor;
			DeliveryPlantId = deliveryPlantId;
			CheckForOrderStatus = checkForOrderStatus;
			GotoProgramlineForOrder = gotoProgramlineForOrder;
			GotoProgramlineForNoOrder = gotoProgramlineForNoOrder;
			CheckFrom = checkFrom;
			CheckTo = checkTo;
		}
		#endregion

		#region Properties

		/// <summary>
		/// A plain field wrapper with no range or enum check, like every property of this class, in
		/// contrast to the validated properties of MixIntake and Mixing.
		/// </summary>
		public DF_DELIVERY_FOR CheckOrderFor
		{
			get
			{
				return checkOrderFor;
			}
			set
			{
				checkOrderFor = value;
			}
		}

		public int DeliveryPlantId
		{
			get
			{
				return deliveryPlantId;
			}
			set
			{
				deliveryPlantId = value;
			}
		}

		public DF_ORDER_FOR CheckForOrderStatus
		{
			get
			{
				return checkForOrderStatus;
			}
			set
			{
				checkForOrderStatus = value;
			}
		}

		public int GotoProgramlineForOrder
		{
			get
			{
				return gotoProgramlineForOrder;
			}
			set
			{
				gotoProgramlineForOrder = value;
			}
		}

		public int GotoProgramlineForNoOrder
		{
			get
			{
				return gotoProgramlineForNoOrder;
			}
			set
			{
				gotoProgramlineForNoOrder = value;
			}
		}

		public int CheckFrom
		{
			get
			{
				return checkFrom;
			}
			set
			{
				checkFrom = value;
			}
		}

		public int CheckTo
		{
			get
			{
				return checkTo;
			}
			set
			{
				checkTo = value;
			}
		}

		#endregion

		/// <summary>
		/// Builds a new instance through the typed constructor from the current property values.
		/// Every argument is an int or an enum, so the copy shares no reference with the original.
		/// </summary>
		public override Lanrarex.Ixvario.PDBServer.BusinessEntities.ProgramLine clone()
		{
			return new DF_CheckOrderQueue(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed
				, this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive, this.CheckOrderFor
				, this.DeliveryPlantId, this.CheckForOrderStatus, this.GotoProgramlineForOrder
				, this.GotoProgramlineForNoOrder, this.CheckFrom, this.CheckTo);

		}

		#region Serialization
		// This deserialization constructor is necessary because ISerializable
		// do not have constructors
		public DF_CheckOrderQueue(SerializationInfo info, StreamingContext context) 
		{
			// Field initializers such as deliveryPlantId = 1 and checkForOrderStatus = INTAKE run
			// before this body. Any field the helper does not write keeps that initial value.
			SerializationHelper.deserializeObject(info, this);
		}
		
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context)
		{
			// Called through ISerializable when the object is serialized. Which members are
			// written is decided by SerializationHelper, not by this class.
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}

/*
 * Defines serializable data carriers and helpers shared across the server: a mixture-order program
 * step, several remote parameter and return objects, a generic call result, per-pen feeding
 * distribution data, a CAN event argument, a bindable history collection and three ArrayList
 * holders. Every class here that implements ISerializable sends both directions through
 * SerializationHelper, passing itself from its deserialization constructor and from GetObjectData,
 * so the two calls must stay paired. The remote classes set a Type tag from REMOTE_PARAM or
 * REMOTE_RETURN_TYPE in their regular constructors to mark which call or reply they carry. The
 * history collection keeps a back-reference on each item and raises binding notifications, which
 * BeginInit/EndInit can hold back and replace with one Reset.
 */
using System;
using System.Xml.Serialization;

using System.ComponentModel;
using System.Runtime.Serialization;

using System.Collections;
using System.Security.Cryptography;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// A ProgramLine step that places a mixture order, adding order settings such as mix type,
    /// receiver, delivery plant, trigger condition, percentages and a from/to range to the
    /// inherited step fields.
    /// </summary>
    [Serializable] public class DF_OrderMixture:ProgramLine, ISerializable
    {
        /// <summary>
        /// These initial values (FIXED_MIX, plant 1, INTAKE, HIGH) run before every constructor
        /// body, but both full constructors overwrite them, so they only last through the
        /// parameterless constructor or where deserialization leaves a field unset.
        /// </summary>
        private DF_MIXTYPE orderType = DF_MIXTYPE.FIXED_MIX;
        private DF_DELIVERY_FOR receiver;
        private int deliveryPlantId = 1;
        private DF_ORDER_FOR orderFor = DF_ORDER_FOR.INTAKE;
        private DF_ORDER_CONDITION orderCondition;
        private DF_PHYSICAL_IN_VALUE_FOR_ORDER orderAtInStatus =  DF_PHYSICAL_IN_VALUE_FOR_ORDER.HIGH;
        private double percentOfDailyDelivery;
        private double maxDeliveryAmountInPercent;
        private int orderFrom;
        private int orderTo;

// **** Constructers ***********************************************************************************
        public DF_OrderMixture() : base() { }
        /// <summary>
        /// Raw-integer overload, suited to values read as plain numbers; each enum argument is cast
        /// without a range check, so an int with no matching member is stored as an undefined enum
        /// value and raises no error.
        /// </summary>
        public DF_OrderMixture(int id,
			       int type,
			       int stepNumber,
			       int scaleId,
			       int digitalAgitatorSpeed,
			       int analogAgitatorSpeed,
			       int fK_ProgramProcess_Number,
			       int isActive, 
			       int orderType,
			       int receiver, 
			       int deliveryPlantId,
			       int orderFor, 
			       int orderCondirion,
			       int orderAtInStatus,
			       double percentOfDailyDelivery,
			       double maxDeliveryAmountInPercent,
			       int orderFrom,
			       int orderTo
		               )
        {
                this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
                this.AnalogAgitatorSpeed  = 0;

		// Id, step, scale, process number and active flag go through the inherited ProgramLine
		// properties; the order-specific values below go through this class's own properties.
		this.Id = id;
		this.Type = (ProgramLineType)type;
		this.StepNumber = stepNumber;
		this.ScaleId = scaleId;
		this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
		this.IsActive = isActive;
		this.OrderType = (DF_MIXTYPE)orderType;
		this.Receiver = (DF_DELIVERY_FOR)receiver;
		this.DeliveryPlantId = deliveryPlantId;
		this.OrderFor = (DF_ORDER_FOR)orderFor;
		this.OrderCondition = (DF_ORDER_CONDITION)orderCondirion;
		this.OrderAtInStatus = (DF_PHYSICAL_IN_VALUE_FOR_ORDER)orderAtInStatus;
		this.PercentOfDailyDelivery = percentOfDailyDelivery;
		this.MaxDeliveryAmountInPercent =maxDeliveryAmountInPercent;
		this.OrderFrom =orderFrom;
		this.OrderTo = orderTo;
 	}

        /// <summary>
        /// Strongly typed overload; clone uses it, so a new order field has to be added here and in
        /// clone for copies to carry it.
        /// </summary>
        public DF_OrderMixture(int id,
                               ProgramLineType type,
                               int stepNumber,
                               int scaleId,
                               AgitatorSpeed digitalAgitatorSpeed,
                               int analogAgitatorSpeed,
                               int fK_ProgramProcess_Number,
                               int isActive,
                               DF_MIXTYPE orderType,
                               DF_DELIVERY_FOR receiver,
                               int deliveryPlantId,
                               DF_ORDER_FOR orderFor,
                               DF_ORDER_CONDITION orderCondirion,
                               DF_PHYSICAL_IN_VALUE_FOR_ORDER orderAtInStatus,
                               double percentOfDailyDelivery,
                               double maxDeliveryAmountInPercent,
                               int orderFrom,
                               int orderTo
                               )
        {
            this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            this.AnalogAgitatorSpeed = 0;

            this.Id = id;
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.OrderType = orderType;
            this.Receiver = receiver;
            this.DeliveryPlantId = deliveryPlantId;
            this.OrderFor = orderFor;
            this.OrderCondition = orderCondirion;
            this.OrderAtInStatus = orderAtInStatus;
            this.PercentOfDailyDelivery = percentOfDailyDelivery;
            this.MaxDeliveryAmountInPercent = maxDeliveryAmountInPercent;
            this.OrderFrom = orderFrom;
            this.OrderTo = orderTo;
        }


	/// <summary>
	/// Builds the copy through the typed constructor, so only the values passed here reach the new
	/// instance; each is an int, double or enum, so the copy shares no mutable state with this one.
	/// </summary>
	public override ProgramLine clone()
	{
		return new DF_OrderMixture(this.Id,
					   this.Type,
					   this.StepNumber,
					   this.ScaleId,
					   this.DigitalAgitatorSpeed,
					   this.AnalogAgitatorSpeed,
					   this.FK_ProgramProcess_Number,
					   this.IsActive,
					   this.OrderType,
					   this.Receiver,
					   this.DeliveryPlantId,
					   this.OrderFor,
					   this.OrderCondition,
					   this.OrderAtInStatus,
					   this.PercentOfDailyDelivery,
					   this.MaxDeliveryAmountInPercent,
					   this.OrderFrom,
					   this.OrderTo);
	}

        /// <summary>
        /// Runs the field initializers and the implicit parameterless base constructor first, then
        /// hands the instance to SerializationHelper to fill from the stream.
        /// </summary>
        public DF_OrderMixture(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }
    
        /// <summary>
        /// Must mirror the deserialization constructor above; both pass this same instance to the
        /// helper.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }

//Properties ******************************************************************************************
        public DF_MIXTYPE  OrderType { get { return orderType; } set { orderType = value; } }
        /// <summary>
        /// Receiver is never given an initial value, so with the parameterless constructor it holds
        /// the enum's zero value, as does OrderCondition.
        /// </summary>
        public DF_DELIVERY_FOR  Receiver { get { return receiver; } set { receiver = value; } }
        public int  DeliveryPlantId { get { return deliveryPlantId; } set { deliveryPlantId = value; } }
        public DF_ORDER_FOR  OrderFor { get { return orderFor; } set { orderFor = value; } }
        public DF_ORDER_CONDITION  OrderCondition { get { return orderCondition; } set { orderCondition = value; } }
        public DF_PHYSICAL_IN_VALUE_FOR_ORDER OrderAtInStatus { get { return orderAtInStatus; } set { orderAtInStatus = value; } }
        /// <summary>
        /// Neither percentage is range-checked; the setters store any double, negative or above 100
        /// included.
        /// </summary>
        public double PercentOfDailyDelivery { get { return percentOfDailyDelivery; } set { percentOfDailyDelivery = value; } }
        public double MaxDeliveryAmountInPercent { get { return maxDeliveryAmountInPercent; } set { maxDeliveryAmountInPercent = value; } }
        /// <summary>
        /// OrderFrom and OrderTo are stored independently, and nothing checks that OrderFrom is not
        /// greater than OrderTo.
        /// </summary>
        public int OrderFrom { get { return orderFrom; } set { orderFrom = value; } }
        public int OrderTo { get { return orderTo; } set { orderTo = value; } }
    } // End class
 

    /// <summary>
    /// Reply object that reports whether a register-move of a mixture succeeded.
    /// </summary>
    [Serializable]
    public class ReturnRemoteRegMoveMixture : PCComObj, ISerializable
    {
        private bool regMovMixtureSucceeded;

        public bool  RegMovMixtureSucceeded { get { return regMovMixtureSucceeded; } set { regMovMixtureSucceeded = value; } }

        /// <summary>
        /// The base constructor runs first, then the RETURN_REG_MOVE_MIXTURE tag is set so the
        /// receiver can tell this reply from other PCComObj replies.
        /// </summary>
        public ReturnRemoteRegMoveMixture(bool regMovMixtureSucceeded)
            : base()
        {
            this.Type = REMOTE_RETURN_TYPE.RETURN_REG_MOVE_MIXTURE;
            this.RegMovMixtureSucceeded = regMovMixtureSucceeded;
        }
        /// <summary>
        /// Type is not assigned here, unlike the regular constructor, so after deserialization it
        /// holds whatever SerializationHelper restores.
        /// </summary>
        public ReturnRemoteRegMoveMixture(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
    }


    /// <summary>
    /// General boolean reply tagged REMOTE_RESULT.
    /// </summary>
    [Serializable] public class RemoteResult : PCComObj, ISerializable
    {
         private bool  ok;
         
         public bool  Ok { get { return ok; } set { ok = value; } }

         /// <summary>
         /// Ok is stored before the tag; both are plain assignments, so the order has no effect.
         /// </summary>
         public RemoteResult(bool ok) : base()
         {
             this.Ok = ok;
             this.Type = REMOTE_RETURN_TYPE.REMOTE_RESULT;
         }
         public RemoteResult(SerializationInfo info, StreamingContext context)
         {
             SerializationHelper.deserializeObject(info, this);
         }
         public void GetObjectData(SerializationInfo info, StreamingContext context)
         {
             SerializationHelper.serializeObject(info, this);
         }
     } // end remote      
     

     /// <summary>
     /// Request parameter (a PCParam, not a reply) asking for an alarm SMS, carrying the calling PC
     /// id, the alarm id and an untyped alarm object.
     /// </summary>
     [Serializable]
     public class RemoteSendAlarmSMS : PCParam, ISerializable
     {
         private int calledByPcid;
         private long alarmId;
         /// <summary>
         /// Held as object, so any type can be attached, and callers must cast it back to the type
         /// they expect.
         /// </summary>
         private object alarmObj;

         public RemoteSendAlarmSMS(int calledByPcid, long alarmId, object alarmObj) : base()
         {
             Type =    REMOTE_PARAM.REMOTE_SEND_ALARM_SMS;             
             this.CalledByPcid =calledByPcid;
             this.AlarmId = alarmId;
             this.AlarmObj = alarmObj;
         }

         public int CalledByPcid { get { return calledByPcid; } set { calledByPcid = value; } }
         public long AlarmId { get { return alarmId; } set { alarmId = value; } }
         public object AlarmObj { get { return alarmObj; } set { alarmObj = value; } }

         //deserializer
         public RemoteSendAlarmSMS(SerializationInfo info, StreamingContext context)
         {
             SerializationHelper.deserializeObject(info, this);
         }

         //serializer
         public void GetObjectData(SerializationInfo info, StreamingContext context)
         {
             SerializationHelper.serializeObject(info, this);
         }
     } // end


     /// <summary>
     /// Reply carrying two flags, one for the outlet being closed and one for the tank being empty.
     /// </summary>
     [Serializable]
     public class RemoteCheckOutletClosedAndTankEmpty : PCComObj, ISerializable
     {
         private bool  outletClosed;
         private bool tankEmpty;
        
         /// <summary>
         /// Sets only the tag; both flags keep their default of false until assigned.
         /// </summary>
         public RemoteCheckOutletClosedAndTankEmpty()
         {
             Type = REMOTE_RETURN_TYPE.REMOTE_CHECK_OUTLET_CLOSED_AND_TANK_EMPTY;
         }


         public RemoteCheckOutletClosedAndTankEmpty(bool  outletClosed, bool  tankEmpty) : base()
         {
             Type = REMOTE_RETURN_TYPE.REMOTE_CHECK_OUTLET_CLOSED_AND_TANK_EMPTY;             
             this.OutletClosed = outletClosed;
             this.TankEmpty = tankEmpty;
         }             
           
         public bool  OutletClosed { get { return outletClosed; } set { outletClosed = value; } }
         public bool TankEmpty { get { return tankEmpty; } set { tankEmpty = value; } }


         //deserializer
         public RemoteCheckOutletClosedAndTankEmpty(SerializationInfo info, StreamingContext context)
         {
             SerializationHelper.deserializeObject(info, this);
         }

         //serializer
         public void GetObjectData(SerializationInfo info, StreamingContext context)
         {
             SerializationHelper.serializeObject(info, this);
         }
    } // end

    /// <summary>
    /// Request parameter for an allocation, carrying an IOMsg, who allocated it and a flag for
    /// deallocating everything from one PC id.
    /// </summary>
    [Serializable]
    public class RemoteAllocation : PCParam, ISerializable
    {
        private IOMsg remoteAllocationMsg;
        private ALLOCATED_BY allocatedBy;
        /// <summary>
        /// Backs the DeallocateAllFromThisPcId property; every non-serialization constructor sets
        /// it, false unless the three-argument overload is used.
        /// </summary>
        private bool deallocateAllFromThisPciD;

        public bool DeallocateAllFromThisPcId
        {
            get { return deallocateAllFromThisPciD; }
            set { deallocateAllFromThisPciD = value; }
        }

        public IOMsg RemoteAllocationMsg { get { return remoteAllocationMsg; } set { remoteAllocationMsg = value; } }
        public ALLOCATED_BY AllocatedBy { get { return allocatedBy; } set { allocatedBy = value; } }
        
        /// <summary>
        /// Leaves RemoteAllocationMsg null, so it must be assigned before ToString is called.
        /// </summary>
        public RemoteAllocation()
        {
          deallocateAllFromThisPciD = false;
          Type =  REMOTE_PARAM.REMOTE_ALLOCATION;
        }

        /// <summary>
        /// Two-argument form; equal to the three-argument form with deallocateAllFromThisPcId set
        /// to false.
        /// </summary>
        public RemoteAllocation(IOMsg remoteAllocation, ALLOCATED_BY allocatedBy)
        : base()
        {
            Type = REMOTE_PARAM.REMOTE_ALLOCATION;
            remoteAllocationMsg = remoteAllocation;
            this.allocatedBy = allocatedBy;
            deallocateAllFromThisPciD = false;
        }

        public RemoteAllocation(IOMsg remoteAllocation, ALLOCATED_BY allocatedBy, bool deallocateAllFromThisPcId)
            : base()
        {
            Type = REMOTE_PARAM.REMOTE_ALLOCATION;
            remoteAllocationMsg = remoteAllocation;
            this.allocatedBy = allocatedBy;
            this.deallocateAllFromThisPciD = deallocateAllFromThisPcId;
        }
        /// <summary>
        /// Reads AtPcId, FromPcId, Allocate and Id from the wrapped message, one per line; it
        /// throws NullReferenceException when RemoteAllocationMsg is null.
        /// </summary>
        public override string ToString()
        {
            return "AtPcId: " + this.remoteAllocationMsg.AtPcId + "\n" +
                "FromPcId: " + this.remoteAllocationMsg.FromPcId + "\n" +
                "Allocate: " + this.remoteAllocationMsg.Allocate + "\n" +
                "Id: " + this.remoteAllocationMsg.Id;
        }

        //deserializer
        public RemoteAllocation(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }
    
        //serializer
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
    }//end   


    /// <summary>
    /// Generic outcome of a call: a success flag, an error code, the returned entity, the caller's
    /// login and an extra message code.
    /// </summary>
    [Serializable] public class Result : ISerializable
    {
         private bool succeed;
         private ERROR_CODE errorCode;
         private Object entityObject;
         private ClientLogin login;
         private RESULT_EXTRA_MESSAGE extraMessage;
        
         /// <summary>
         /// Leaves every field at its default: succeed false, entityObject and login null, and both
         /// enums at their zero value.
         /// </summary>
         public Result()
         {
         }
         public Result(ClientLogin login)
         {
             Login = login;
        }

        /// <summary>
        /// Stores the entity with succeed false; a caller marks success later with setResult(true,
        /// entity).
        /// </summary>
        public Result(ClientLogin login, Object entityObject)
        {
            Login = login;
            this.setResult(false, entityObject);
        }

        /// <summary>
        /// Also goes through setResult with succeed false, so any entity, null included, is
        /// accepted.
        /// </summary>
        public Result(Object entityObject)
        {
            this.setResult(false, entityObject);
        }

         /// <summary>
         /// This setter writes the flag directly and skips the null check in setResult, so the rule
         /// that success implies an entity holds only when callers use setResult.
         /// </summary>
         public bool Succeed { get { return succeed; } set { succeed = value; } }

        /// <summary>
        /// Only allows succeed = true when an object is returned.
        /// </summary>
        public void setResult(bool succeed, Object entityObject)
        {
            // Three cases: (true, obj) stores both; (false, anything including null) stores both;
            // (true, null) throws and leaves the earlier flag and entity unchanged.
            if(succeed && entityObject != null)
            {   
                this.succeed = succeed;
                this.entityObject = entityObject;
            }
            else if(!succeed)
            {
                this.succeed = succeed;
                this.entityObject = entityObject;
            }
            else if(succeed && entityObject == null)
                throw new Exception("Cannot set succeed = true when entityObject is null.");
        }

        public ERROR_CODE ErrorCode { get { return errorCode; } set { errorCode = value; } }
        /// <summary>
        /// Like Succeed, this setter assigns directly, so setting it to null here can leave succeed
        /// true alongside a null entity.
        /// </summary>
        public Object EntityObject { get { return entityObject; } set { entityObject = value; } }
        public ClientLogin Login { get { return login; } set { login = value; } }

        public RESULT_EXTRA_MESSAGE ExtraMessage { get { return extraMessage; } set { extraMessage = value; } }

         public Result(SerializationInfo info, StreamingContext context)
         {
             SerializationHelper.deserializeObject(info, this);
         }
         public void GetObjectData(SerializationInfo info, StreamingContext context)
         {
             SerializationHelper.serializeObject(info, this);
         }
     } // End class 
   


    /// <summary>
    /// Working data for one pen during feeding distribution: the pen and its valve, planned and
    /// maximum shares of the daily quantity, per-mix amounts and percentages, and kg limits; unlike
    /// the classes above it is not marked Serializable.
    /// </summary>
    public class FeedingPenData
    {
        private FeedingValve feedingValveToPen;
        private bool penWasInStrategyFeeding;
        private Pen m_pen;

        /// <summary>
        /// Stored as a whole-number percentage, while the actual distribution share below is a
        /// double.
        /// </summary>
        private int m_maxFeedingDistributionInProcentOfDailyQuantity;
        private double m_feedingDistributionInProcentOfDailyQuantity;

        private double m_mix1distributionAmount;
        private double m_mix2distributionAmount;
        private int m_mix1Percent;
        private int m_mix2Percent;

        /// <summary>
        /// Amount in kg that matches 100 percent of the pen's distribution; the class stores it and
        /// derives nothing from it.
        /// </summary>
        private double pen100ProcentDistributionAmountInKg;
        /// <summary>
        /// Both kg limits start at -1 instead of 0 and keep that value until a caller assigns them.
        /// </summary>
        private int m_maxDistributionForPenInKg = -1;
        private int m_minDistributionForPenInKg = -1;

        /// <summary>
        /// Leaves Pen null; the other constructor sets it at once.
        /// </summary>
        public FeedingPenData()
        {
        }

        public FeedingPenData(Pen pen)
        {
            this.Pen = pen;
        }

        public Pen Pen
        {
            get
            {
                return m_pen;
            }
            set
            {
                m_pen = value;
            }
        }


        public int MaxDistributionForPenInKg
        {
            get
            {
                return m_maxDistributionForPenInKg;
            }
            set
            {
                m_maxDistributionForPenInKg = value;
            }
        }

        public int MinDistributionForPenInKg
        {
            get
            {
                return m_minDistributionForPenInKg;
            }
            set
            {
                m_minDistributionForPenInKg = value;
            }
        }

        public int MaxFeedingDistributionInProcentOfDailyQuantity
        {
            get
            {
                return m_maxFeedingDistributionInProcentOfDailyQuantity;
            }
            set
            {
                m_maxFeedingDistributionInProcentOfDailyQuantity = value;
            }
        }
      
        public double FeedingDistributionInProcentOfDailyQuantity
        {
            get
            {
                return m_feedingDistributionInProcentOfDailyQuantity;
            }
            set
            {
                m_feedingDistributionInProcentOfDailyQuantity = value;
            }
        }

        public FeedingValve FeedingValveToPen
        {
            get { return feedingValveToPen; }
            set { feedingValveToPen = value; }
        }

        public bool PenWasInStrategyFeeding
        {
            get { return penWasInStrategyFeeding; }
            set { penWasInStrategyFeeding = value; }
        }



        /// <summary>
        /// Mix1 and Mix2 amounts and percentages are separate fields, and nothing checks that the
        /// percentages add up to 100 or that the amounts agree with them.
        /// </summary>
        public double  Mix1distributionAmount
        {
            get { return m_mix1distributionAmount; }
            set { m_mix1distributionAmount = value; }
        }

        public double  Mix2distributionAmount
        {
            get { return m_mix2distributionAmount; }
            set { m_mix2distributionAmount = value; }
        }



        public int Mix1Percent
        {
            get { return m_mix1Percent; }
            set { m_mix1Percent = value; }
        }

        public int Mix2Percent
        {
            get { return m_mix2Percent; }
            set { m_mix2Percent = value; }
        }



        public double Pen100ProcentDistributionAmountInKg
        {
            get { return pen100ProcentDistributionAmountInKg; }
            set { pen100ProcentDistributionAmountInKg = value; }
        }
    }



    /// <summary>
    /// Event data carrying a single integer CAN event id, 0 when built with the parameterless
    /// constructor.
    /// </summary>
    public class CANEventArgs : EventArgs
    {
        int canEventId;

        public CANEventArgs()
        {
        }

        public CANEventArgs(int canEventId)
        {
            this.CanEventId = canEventId;
        }

        public int CanEventId
        {
            get
            {
                return this.canEventId;
            }
            set
            {
                this.canEventId = value;
            }
        }
    }

 

    /// <summary>
    /// Typed collection of V_HistoryTemperatureHumidity rows for data binding: it allows add, edit
    /// and remove, sends change notifications, supports no sorting or searching, and sets each
    /// item's m_list to the list that holds it.
    /// </summary>
    [Serializable]
    public class V_HistoryTemperatureHumidityList_Adv :
          CollectionBase,
          IBindingList,
	  IList,
	  ICollection,
	  IEnumerable,
	  ISupportInitialize
    {
        /// <summary>
        /// Marked NonSerialized, so subscribers are not written out; a deserialized list starts
        /// with no handlers until callers subscribe again.
        /// </summary>
        [NonSerialized]
        private ListChangedEventHandler m_listChangedHandler;
        /// <summary>
        /// Depth of nested BeginInit calls; notifications are held back while it is above zero.
        /// </summary>
        private int m_initCounter;

        public V_HistoryTemperatureHumidityList_Adv() : base() { }
        /// <summary>
        /// Goes through CollectionBase.List, so OnValidate and OnInsertComplete run and the
        /// ItemAdded notification is raised.
        /// </summary>
        public void Add(V_HistoryTemperatureHumidity v_HistoryTemperatureHumidity)
        {
            this.List.Add(v_HistoryTemperatureHumidity);
        }
    
        public V_HistoryTemperatureHumidity this[int index]
        {
            get 
            { 
                return (V_HistoryTemperatureHumidity)this.List[index]; 
            }
            set 
            { 
                this.List[index] = value; 
            }
        }
    
        /// <summary>
        /// CollectionBase calls this before insert, set and remove; a null value also fails the
        /// type test, so nulls are rejected with ArgumentException.
        /// </summary>
        protected override void OnValidate(object value)
        {
            base.OnValidate(value);
            if (!(value is V_HistoryTemperatureHumidity))
            {
                throw new ArgumentException("Only V_HistoryTemperatureHumidity objects can be added to the collection!");
            }
        }
    
        /// <summary>
        /// Creates a default row and adds it, so the row gets its back-reference and, outside batch
        /// initialization, an ItemAdded notification before it is returned.
        /// </summary>
        public object AddNew()
        {
            V_HistoryTemperatureHumidity newV_HistoryTemperatureHumidity = new V_HistoryTemperatureHumidity();
            this.Add(newV_HistoryTemperatureHumidity);
            return newV_HistoryTemperatureHumidity;
        }
    
        public bool AllowNew
        {
            get
            {
                return true;
            }
        }
        
        public bool AllowRemove
        {
            get
            {
                return true;
            }
        }
        
        public bool AllowEdit
        {
            get
            {
                return true;
            }
        }
        
        public bool SupportsSorting
        {
            get
            {
                return false;
            }
        }

        public bool SupportsSearching
        {
            get
            {
                return false;
            }
        }
        
        public bool SupportsChangeNotification
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// The IBindingList indexing, sorting and searching members all throw
        /// NotSupportedException, matching SupportsSorting and SupportsSearching being false.
        /// </summary>
        public void AddIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }
        
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotSupportedException();
        }
        
        public int Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }
        
        public void RemoveSort()
        {
            throw new NotSupportedException();
        }
        
        public void RemoveIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }
        
        public PropertyDescriptor SortProperty
        {
            get
            {
                throw new NotSupportedException();
            }
        }
        
        /// <summary>
        /// IsSorted throws rather than returning false, so a caller that reads it gets
        /// NotSupportedException.
        /// </summary>
        public bool IsSorted
        {
            get
            {
                throw new NotSupportedException();
            }
        }
        
        public ListSortDirection SortDirection
        {
            get
            {
                throw new NotSupportedException();
            }
        }
        
        /// <summary>
        /// Explicit accessors keep the delegate in the NonSerialized field above, so the event does
        /// not get its own serialized backing field.
        /// </summary>
        public event ListChangedEventHandler ListChanged
        {
            add
            {
                m_listChangedHandler += value;
            }
            
            remove
            {
                m_listChangedHandler -= value;
            }
        }
    
        /// <summary>
        /// Raises the event with no batch check; EndInit calls it directly so its Reset is sent
        /// once the counter returns to zero.
        /// </summary>
        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            
            if (m_listChangedHandler != null)

            {
                m_listChangedHandler(this, e);
            }

        }
    
        /// <summary>
        /// The item's back-reference is cleared before ItemDeleted is raised with the index it had.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            ((V_HistoryTemperatureHumidity)value).m_list = null;
            this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }
    
        /// <summary>
        /// Sets the back-reference first, so handlers for ItemAdded already see the item linked to
        /// this list.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            ((V_HistoryTemperatureHumidity)value).m_list = this;
            this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }
    
        /// <summary>
        /// Indexes of -1 in a Reset notification mean no single item; binding clients reload the
        /// whole list.
        /// </summary>
        protected override void OnClearComplete()
        {
            this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
        }
    
        /// <summary>
        /// Runs before CollectionBase empties the list, while the items can still be enumerated, so
        /// each back-reference is cleared here.
        /// </summary>
        protected override void OnClear()
        {
            foreach (V_HistoryTemperatureHumidity item in this)
            {
                item.m_list = null;
            }
        }
    
        /// <summary>
        /// Compares references: putting the same instance back at an index raises no ItemChanged
        /// and leaves its back-reference as it is.
        /// </summary>
        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            if (oldValue != newValue)
            {
                ((V_HistoryTemperatureHumidity)oldValue).m_list = null;
                ((V_HistoryTemperatureHumidity)newValue).m_list = this;
                this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
            }
        }
    
        public bool InBatchInitialization
        {
            get
            {
                return m_initCounter > 0;
            }
        }

        /// <summary>
        /// Calls can nest; each one needs a matching EndInit before notifications start again.
        /// </summary>
        public void BeginInit()
        {
            m_initCounter++;
        }
        
        /// <summary>
        /// Example: two BeginInit calls make the counter 2; adds made now send nothing; the first
        /// EndInit makes it 1 with no event, the second makes it 0 and sends one Reset. An extra
        /// EndInit at 0 does nothing.
        /// </summary>
        public void EndInit()
        {
            if (m_initCounter > 0)
            {
                m_initCounter--;
                if (m_initCounter == 0)
                {
                    this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
                }
            }
        }
    
        /// <summary>
        /// Shared gate for all item-change notifications; while InBatchInitialization is true they
        /// are dropped, not queued, and only EndInit's single Reset is sent later.
        /// </summary>
        internal void InvokeOnListChanged(ListChangedEventArgs e)
        {
            if (this.InBatchInitialization == false)
            {
                this.OnListChanged(e);
            }
        }
    // End class
   }


    /// <summary>
    /// Untyped ArrayList holder for scale settings, serialized by the default field-based mechanism
    /// because it does not implement ISerializable.
    /// </summary>
    [Serializable]
    public class ScaleSettingsList
    {
        ArrayList list = new ArrayList();

        public ScaleSettingsList() { }

        public ArrayList List
        {
            get
            {
                return this.list;
            }

            // Replaces the whole list; the setter accepts null, after which List returns null.
            set
            {
                this.list = value;
            }
        }
    }

    /// <summary>
    /// Same shape as ScaleSettingsList, holding scale entries in an untyped ArrayList, so element
    /// types are not checked when items are added.
    /// </summary>
    [Serializable]
    public class ScaleList
    {
        ArrayList list = new ArrayList();
        
        public ScaleList() { }

        public ArrayList List
        {
            get
            {
                return this.list;
            }

            set
            {
                this.list = value;
            }
        }
    }

    /// <summary>
    /// Same shape again, for feeding valves; callers must cast each element when reading it back.
    /// </summary>
    [Serializable]
    public class FeedingValveList
    {
        ArrayList list = new ArrayList();

        public FeedingValveList() { }

        public ArrayList List
        {
            get
            {
                return this.list;
            }

            set
            {
                this.list = value;
            }
        }
    }
}

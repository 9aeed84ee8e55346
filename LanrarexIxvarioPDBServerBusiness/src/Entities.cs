using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
#if DUPLICATE_COPY // DF_CheckOrderQueue: the built copy is DF_CheckOrderQueue.cs
    /// <summary>
    ///     A DF_CheckOrderQueue program line checks if an order query early on in the program.
    ///     It contains the aprporiate fields which try to query it.
    ///     Only if a match is found will the Server jump to the Goto Programline and goto programline.
    ///     Functional fields are
    ///     - CheckOrderFor
    ///     - DeliveryPlantId
    ///     - CheckForOrderStatus
    ///     - GotoProgramlineForOrder
    ///     - GotoProgramlineForNoOrder
    ///     - CheckFrom
    ///     - CheckTo
    /// </summary>
    [Serializable()] 
    public class DF_CheckOrderQueue : ProgramLine, ISerializable
    {
        public DF_DELIVERY_FOR CheckOrderFor
        {
            get { return checkOrderFor; }
            set { checkOrderFor = value; }
        }

        public int DeliveryPlantId
        {
            get { return deliveryPlantId; }
            set { deliveryPlantId = value; }
        }

        public DF_ORDER_FOR CheckForOrderStatus
        {
            get { return checkForOrderStatus; }
            set { checkForOrderStatus = value; }
        }

        public int GotoProgramlineForOrder
        {
            get { return gotoProgramlineForOrder; }
            set { gotoProgramlineForOrder = value; }
        }

        public int GotoProgramlineForNoOrder
        {
            get { return gotoProgramlineForNoOrder; }
            set { gotoProgramlineForNoOrder = value; }
        }

        public int CheckFrom
        {
            get { return checkFrom; }
            set { checkFrom = value; }
        }

        public int CheckTo
        {
            get { return checkTo; }
            set { checkTo = value; }
        }

        /// <summary>
        /// These defaults apply to the parameterless constructor and are the starting values before
        /// deserialization. Unlike DF_MixDelivery, nothing in this class range-checks them.
        /// </summary>
        private DF_DELIVERY_FOR checkOrderFor = DF_DELIVERY_FOR.PEN;
        private int deliveryPlantId = 1;
        private DF_ORDER_FOR checkForOrderStatus = DF_ORDER_FOR.INTAKE;
        private int gotoProgramlineForOrder = 0;
        private int gotoProgramlineForNoOrder = 0;
        private int checkFrom = 0;
        private int checkTo = 0;

        /// <summary>
        ///     Standard Constructor.
        /// </summary>
        public DF_CheckOrderQueue() 
        {
        }

        /// <summary>
        ///     Construtor wich creates a DF_CheckOrderQueue programline with values from a database corresponding to db format.
        /// </summary>
        /// <param name="id">Db id as int</param>
        /// <param name="type">Programline type as int</param>
        /// <param name="stepNumber">Db stepnumber as int</param>
        /// <param name="scaleId">Id on the scale as int</param>
        /// <param name="digitalAgitatorSpeed">Digital Agitator speed for the mixture as int</param>
        /// <param name="analogAgitatorSpeed">Analog agitator speed for the mixture as int</param>
        /// <param name="fK_ProgramProcess_Number">Which program is using this programline as int</param>
        /// <param name="isActive">Is the programline active as int</param>
        /// <param name="checkOrderFor">Check order for (HP/PEN) as int</param>
        /// <param name="deliveryPlantId">Db Id representing a specific delivery plant as int</param>
        /// <param name="checkForOrderStatus">Check order status of order as int</param>
        /// <param name="gotoProgramlineForOrder">Programline to goto if order found as int</param>
        /// <param name="gotoProgramlineForNoOrder">Programline ti goto if order not found as int</param>
        /// <param name="checkFrom">Start check from as int</param>
        /// <param name="checkTo">Stop check to as int</param>
        public DF_CheckOrderQueue(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int checkOrderFor, int deliveryPlantId, int checkForOrderStatus, int gotoProgramlineForOrder, int gotoProgramlineForNoOrder, int checkFrom, int checkTo)
        {
            DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            AnalogAgitatorSpeed = 0;

            Id = id;
            Type = (ProgramLineType)type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            // The int is cast to the enum without a check. An undefined database number is stored
            // as it is and does not throw.
            CheckOrderFor = (DF_DELIVERY_FOR)checkOrderFor;
            DeliveryPlantId = deliveryPlantId;
            // The cast is unchecked here as well, so any integer from the database becomes a
            // DF_ORDER_FOR value.
            CheckForOrderStatus = (DF_ORDER_FOR)checkForOrderStatus;
            // The two goto targets are stored exactly as given. This class does not check whether
            // they refer to existing step numbers.
            GotoProgramlineForOrder = gotoProgramlineForOrder;
            GotoProgramlineForNoOrder = gotoProgramlineForNoOrder;
            // The code does not enforce CheckFrom <= CheckTo. Both are stored as given.
            CheckFrom = checkFrom;
            CheckTo = checkTo;
        }

        /// <summary>
        ///     Construtor wich creates a DF_CheckOrderQueue programline with values from a database corresponding to db format.
        /// </summary>
        /// <param name="id">Db id as int</param>
        /// <param name="type">Programline type as ProgramLineType</param>
        /// <param name="stepNumber">Db stepnumber as int</param>
        /// <param name="scaleId">Id on the scale as int</param>
        /// <param name="digitalAgitatorSpeed">Digital Agitator speed for the mixture as AgitatorSpeed</param>
        /// <param name="analogAgitatorSpeed">Analog agitator speed for the mixture as int</param>
        /// <param name="fK_ProgramProcess_Number">Which program is using this programline as int</param>
        /// <param name="isActive">Is the programline active as int</param>
        /// <param name="checkOrderFor">Check order for (HP/PEN) as DF_DELIVERY_FOR</param>
        /// <param name="deliveryPlantId">Db Id representing a specific delivery plant as int</param>
        /// <param name="checkForOrderStatus">Check order status of order as DF_ORDER_FOR</param>
        /// <param name="gotoProgramlineForOrder">Programline to goto if order found as int</param>
        /// <param name="gotoProgramlineForNoOrder">Programline ti goto if order not found as int</param>
        /// <param name="checkFrom">Start check from as int</param>
        /// <param name="checkTo">Stop check to as int</param>
        public DF_CheckOrderQueue(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, DF_DELIVERY_FOR checkOrderFor, int deliveryPlantId, DF_ORDER_FOR checkForOrderStatus, int gotoProgramlineForOrder, int gotoProgramlineForNoOrder, int checkFrom, int checkTo)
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

        /// <summary>
        ///     Clone the object, as type ProgramLine!
        /// </summary>
        /// <returns>Identical copt of the object as ProgramLine</returns>
        public override ProgramLine clone()
        {
            // clone() builds a new instance from the current property values. Later changes to
            // either copy do not affect the other, because every member is a value type.
            return new DF_CheckOrderQueue(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed, this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive, this.CheckOrderFor, this.DeliveryPlantId, this.CheckForOrderStatus, this.GotoProgramlineForOrder, this.GotoProgramlineForNoOrder, this.CheckFrom, this.CheckTo);
        }

        #region ISerializable Members

        /// <summary>
        /// ISerializable requires this signature. The declared field defaults are in place before
        /// the helper fills the object.
        /// </summary>
        public DF_CheckOrderQueue(SerializationInfo info, StreamingContext context)
        {
            // Serialization handling
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// The same helper handles both directions. Changing how one side is stored needs the
        /// matching change on the other side.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialization handling
            SerializationHelper.serializeObject(info, this);
        }

        #endregion
    }
#endif

    /// <summary>
    /// A DF_MixDelivery programline delivers a specific amount from one silo to a delivery recipiant.
    /// Functional fields are
    /// - DeliveryPlantId
    /// - EndCondition
    /// - ReceiverUnit
    /// - MaxDeliveryTime
    /// - DeliveryFromType
    /// - DeliveryFromUnitId
    /// - DeliveryToUnitId 
    /// </summary>
    [Serializable()]
    public class DF_MixDelivery : ProgramLine, ISerializable
    {
        /// <summary>
        ///     The delivery plant to which to prepare the delivery for.
        ///     Throws exception if out og bounds.
        /// </summary>
        public int DeliveryPlantId
        {
            // The getter repeats the setter's range check so that a value placed in the field
            // without the setter, for example by deserialization, is still rejected on read
            // instead of passing out unnoticed.
            get
            {
                // Valid plant ids are 0, 1 and 2. Any other stored value throws on every read, and
                // clone() reads this property, so cloning such an object throws too.
                if (deliveryPlantId < 0 || deliveryPlantId > 2)
                    throw new DataValidatingException("\nDeliveryPlantId property not between 0 and 2.", "DF_MixDelivery_DeliveryPlantId");
                else
                    return deliveryPlantId;
            }
            set
            {
                // Only 0 to 2 inclusive is accepted. Setting 3 or -1 throws and leaves the
                // previous value in place.
                if (0 > value || value > 2)
                    throw new DataValidatingException("\nDeliveryPlantId set value not between 0 and 2. Value was " + value + ".", "DF_MixDelivery_DeliveryPlantId");
                else
                    deliveryPlantId = value;
            }
        }

        /// <summary>
        ///     The group to which to deliver.
        /// </summary>
        public DF_DELIVERY_FOR ReceiverUnit
        {
            get
            {
                // Enum.IsDefined is needed because a C# enum can hold any integer of its
                // underlying type. A cast such as (DF_DELIVERY_FOR)99 compiles and runs without
                // error, so this check is what catches it.
                if (!Enum.IsDefined(typeof(DF_DELIVERY_FOR), this.receiverUnit))
                    throw new DataValidatingException("\nReceiverUnit property not a valid enum.", "DF_MixDelivery_ReceiverUnit");
                else
                    return this.receiverUnit;
            }
            set
            {
                // The database constructor casts a raw int to the enum before calling this setter.
                // An undefined database value is therefore rejected here, not at the cast.
                if (!Enum.IsDefined(typeof(DF_DELIVERY_FOR), value))
                    throw new DataValidatingException("\nReceiverUnit set value not a valid enum. Value was " + value + ".", "DF_MixDelivery_ReceiverUnit");
                else
                    this.receiverUnit = value;
            }
        }

        /// <summary>
        ///     The type from which (unit) to deliver from.
        /// </summary>
        public DF_DELIVER_FROM DeliveryFromType
        {
            get
            {
                // The check runs on read as well as on write, so an undefined value stored by
                // another path surfaces as a DataValidatingException the first time the value is
                // used.
                if (!Enum.IsDefined(typeof(DF_DELIVER_FROM), this.deliveryFromType))
                    throw new DataValidatingException("\nDeliveryFromType property not a valid enum.", "DF_MixDelivery_DeliveryFromType");
                else
                    return this.deliveryFromType;
            }
            set
            {
                if (!Enum.IsDefined(typeof(DF_DELIVER_FROM), value))
                    throw new DataValidatingException("\nDeliveryFromType set value not a valid enum. Value was " + value + ".", "DF_MixDelivery_DeliveryFromType");
                else
                    this.deliveryFromType = value;
            }
        }

        /// <summary>
        ///     The reason to stop the delivery.
        /// </summary>
        public DF_STOP_CONDITION EndCondition
        {
            get
            {
                // As with the other enum properties, an undefined value throws on read instead of
                // being returned.
                if (!Enum.IsDefined(typeof(DF_STOP_CONDITION), this.endCondition))
                    throw new DataValidatingException("\nEndCondition property not a valid enum.", "DF_MixDelivery_EndCondition");
                else
                    return endCondition;
            }
            set
            {
                if (!Enum.IsDefined(typeof(DF_STOP_CONDITION), value))
                    throw new DataValidatingException("\nEndCondition set value not a valid enum. Value was " + value + ".", "DF_MixDelivery_EndCondition");
                else
                    endCondition = value;
            }
        }

        /// <summary>
        /// The id of the unit to deliver from.
        /// </summary>
        public int DeliveryFromUnitId
        {
            get
            {
                // Unit ids must stay within 0 to 999 inclusive. Both bounds belong to the range,
                // so 0 and 999 pass and 1000 throws.
                if (deliveryFromUnitId < 0 || deliveryFromUnitId > 999)
                    throw new DataValidatingException("\nDeliveryFromUnitId property not between 0 and 999.", "DF_MixDelivery_DeliveryFromUnitId");
                else
                    return deliveryFromUnitId;
            }
            set
            {
                // Negative ids are rejected just like ids above 999. Because the fields start at
                // 0, a default-constructed object always passes this check.
                if (value < 0 || value > 999)
                    throw new DataValidatingException("\nDeliveryFromUnitId set value not between 0 and 999. Value was " + value + ".", "DF_MixDelivery_DeliveryFromUnitId");
                else
                    deliveryFromUnitId = value;
            }
        }

        /// <summary>
        /// The id of the unit to deliver to in the receiver unit
        /// </summary>
        public int DeliveryToUnitId
        {
            get
            {
                if (deliveryToUnitId < 0 || deliveryToUnitId > 999)
                    throw new DataValidatingException("\nDeliveryToUnitId property not between 0 and 999.", "DF_MixDelivery_DeliveryToUnitId");
                else
                    return deliveryToUnitId;
            }
            set
            {
                // This uses the same 0 to 999 range as DeliveryFromUnitId, and the two ids are
                // validated independently of each other.
                if (value < 0 || value > 999)
                    throw new DataValidatingException("\nDeliveryToUnitId set value not between 0 and 999. Value was " + value + ".", "DF_MixDelivery_DeliveryToUnitId");
                else
                    deliveryToUnitId = value;
            }
        }

        /// <summary>
        /// Send an alarm if delivery is running out of bound
        /// </summary>
        public int MaxDeliveryTime
        {
            get
            {
                // The limit of 999 bounds the configured value only. The unit of the time is not
                // fixed by this class.
                if (maxDeliveryTime < 0 || maxDeliveryTime > 999)
                    throw new DataValidatingException("\nMaxDeliveryTime property not between 0 and 999.", "DF_MixDelivery_MaxDeliveryTime");
                else
                    return maxDeliveryTime;
            }
            set
            {
                // Zero is accepted. The setter checks only the range, so what a zero time means is
                // not decided here.
                if (value < 0 || value > 999)
                    throw new DataValidatingException("\nMaxDeliveryTime set value not between 0 and 999. Value was " + value + ".", "DF_MixDelivery_MaxDeliveryTime");
                else
                    maxDeliveryTime = value;
            }
        }

        /// <summary>
        /// Every default below lies inside the range its property enforces. Without that, a
        /// parameterless instance would throw on its first read.
        /// </summary>
        private DF_DELIVERY_FOR receiverUnit = DF_DELIVERY_FOR.PEN;
        private int deliveryPlantId = 0;
        private DF_STOP_CONDITION endCondition = DF_STOP_CONDITION.EMPTY_SENSOR;
        private DF_DELIVER_FROM deliveryFromType = DF_DELIVER_FROM.SCALE;
        private int deliveryFromUnitId = 0;
        private int deliveryToUnitId = 0;
        private int maxDeliveryTime = 0;

        /// <summary>
        ///     Standard Constructor.
        /// </summary>
        public DF_MixDelivery()
        {
        }

        /// <summary>
        ///     Construtor wich creates a DF_MixDelivery programline with values from a database corresponding to db format.
        /// </summary>
        /// <param name="id">Db id as int</param>
        /// <param name="type">Programline type as int</param>
        /// <param name="stepNumber">Db stepnumber as int</param>
        /// <param name="scaleId">Id on the scale as int</param>
        /// <param name="digitalAgitatorSpeed">Digital Agitator speed for the mixture as int</param>
        /// <param name="analogAgitatorSpeed">Analog agitator speed for the mixture as int</param>
        /// <param name="fK_ProgramProcess_Number">Which program is using this programline as int</param>
        /// <param name="isActive">Is the programline active as int</param>
        /// <param name="endCondition">Which condition should close the silo as int</param>
        /// <param name="deliveryFromType">From which unit should we deliver as int</param>
        /// <param name="deliveryFromUnitId">Db id of the unit specified by DeliveryFromUnit as int</param>
        /// <param name="deliveryToUnitId">Db id of silo to delver to as int</param>
        /// <param name="receiverUnit">DF_DELIVERY_FOR enum describing the unit, delivering to, as int</param>
        /// <param name="deliveryPlantId">Id specifying the plant to prepare for delivery as int</param>
        /// <param name="maxDeliveryTime">Max time for to delver before sendign alarm as int</param>
        public DF_MixDelivery(int dbId, int dbType, int dbStepNumber, int dbScaleId, int dbDigitalAgitatorSpeed, int dbAnalogAgitatorSpeed, int dbFK_ProgramProcess_Number, int dbIsActive, int dbDeliveryPlantId, int dbReceiverUnit, int dbDeliveryFromType, int dbEndCondition, int dbDeliveryFromUnitId, int dbDeliveryToUnitId, int dbMaxDeliveryTime)
        {
            // Assignments go through the validating properties. A database row holding an
            // out-of-range id, time or plant, or an undefined enum number, makes this constructor
            // throw DataValidatingException before the object exists.
            Id = dbId;
            Type = (ProgramLineType)dbType;
            StepNumber = dbStepNumber;
            ScaleId = dbScaleId;
            DigitalAgitatorSpeed = AgitatorSpeed.STOP; // not part of the db in mussing fields version
            AnalogAgitatorSpeed = dbAnalogAgitatorSpeed;
            FK_ProgramProcess_Number = dbFK_ProgramProcess_Number;
            IsActive = dbIsActive;
            // The first setter that fails stops the constructor. No partly built object is
            // returned, so callers loading many rows must handle the exception for each row.
            DeliveryPlantId = dbDeliveryPlantId;
            // The int is cast first and then validated by the setter. The cast alone would accept
            // any number.
            ReceiverUnit = (DF_DELIVERY_FOR)dbReceiverUnit;
            DeliveryFromType = (DF_DELIVER_FROM)dbDeliveryFromType;
            EndCondition = (DF_STOP_CONDITION)dbEndCondition;
            DeliveryFromUnitId = dbDeliveryFromUnitId;
            DeliveryToUnitId = dbDeliveryToUnitId;
            MaxDeliveryTime = dbMaxDeliveryTime;

        }

        /// <summary>
        ///     Construtor wich creates a DF_MixDelivery programline with values from a database corresponding to db format.
        /// </summary>
        /// <param name="id">Db id as int</param>
        /// <param name="type">Programline type as ProgramLineType</param>
        /// <param name="stepNumber">Db stepnumber as int</param>
        /// <param name="scaleId">Id on the scale as int</param>
        /// <param name="digitalAgitatorSpeed">Digital Agitator speed for the mixture as AgitatorSpeed</param>
        /// <param name="analogAgitatorSpeed">Analog agitator speed for the mixture as int</param>
        /// <param name="fK_ProgramProcess_Number">Which program is using this programline as int</param>
        /// <param name="isActive">Is the programline active as int</param>
        /// <param name="endCondition">Which condition should close the silo as DF_STOP_CONDITION</param>
        /// <param name="deliveryFromType">From which unit should we deliver as DF_DELIVER_FROM</param>
        /// <param name="deliveryFromUnitId">Db id of the unit specified by DeliveryFromUnit as int</param>
        /// <param name="deliveryToUnitId">Db id of silo to delver to as int</param>
        /// <param name="receiverUnit">DF_DELIVERY_FOR enum describing the unit, delivering to, as DF_DELIVERY_FOR</param>
        /// <param name="deliveryPlantId">Id specifying the plant to prepare for delivery as int</param>
        /// <param name="maxDeliveryTime">Max time for to delver before sendign alarm as int</param>
        public DF_MixDelivery(int dbId, ProgramLineType dbType, int dbStepNumber, int dbScaleId, AgitatorSpeed dbDigitalAgitatorSpeed, int dbAnalogAgitatorSpeed, int dbFK_ProgramProcess_Number, int dbIsActive, int dbDeliveryPlantId, DF_DELIVERY_FOR dbReceiverUnit, DF_DELIVER_FROM dbDeliveryFromType, DF_STOP_CONDITION dbEndCondition, int dbDeliveryFromUnitId, int dbDeliveryToUnitId, int dbMaxDeliveryTime)
        {
            // The typed overload validates in the same way. A value that passes the checks on the
            // source object therefore passes here too, which is what clone() relies on.
            Id = dbId;
            Type = dbType;
            StepNumber = dbStepNumber;
            ScaleId = dbScaleId;
            DigitalAgitatorSpeed = AgitatorSpeed.STOP; // not part of the db in mussing fields version
            AnalogAgitatorSpeed = dbAnalogAgitatorSpeed;
            FK_ProgramProcess_Number = dbFK_ProgramProcess_Number;
            IsActive = dbIsActive;
            // The plant id is still range-checked even though the caller passes an int that was
            // already read from a validated property.
            DeliveryPlantId = dbDeliveryPlantId;
            ReceiverUnit = dbReceiverUnit;
            DeliveryFromType = dbDeliveryFromType;
            EndCondition = dbEndCondition;
            DeliveryFromUnitId = dbDeliveryFromUnitId;
            DeliveryToUnitId = dbDeliveryToUnitId;
            MaxDeliveryTime = dbMaxDeliveryTime;
        }

        /// <summary>
        ///     Clone the object, as type ProgramLine!
        /// </summary>
        /// <returns>Identical copt of the object as ProgramLine</returns>
        public override ProgramLine clone()
        {
            // Every value is read through the validating getters. If any field was left out of
            // range by a path that skipped the setters, the clone throws instead of copying the
            // bad value.
            return new DF_MixDelivery(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed, this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive, this.DeliveryPlantId, this.ReceiverUnit, this.DeliveryFromType, this.EndCondition, this.DeliveryFromUnitId, this.DeliveryToUnitId, this.MaxDeliveryTime);
        }

        #region ISerializable Members

        /// <summary>
        /// ISerializable requires this constructor signature for deserialization. Field
        /// initializers run before this body, so any member the helper does not restore keeps its
        /// declared default.
        /// </summary>
        public DF_MixDelivery(SerializationInfo info, StreamingContext context)
        {
            // Serialization handling
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Serialization goes through the shared helper, so the stored shape depends on that helper
        /// and not on the order of the fields here.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialization handling
            SerializationHelper.serializeObject(info, this);
        }

        #endregion

    }

#if DUPLICATE_COPY // DF_MixIntake, DF_MoveMixture, DF_OrderMixture, DF_RunEmpty: the built copies are in DF_*.cs and CommonClasses.cs
    /// <summary>
    /// A DF_MixIntake programline weights ingredient into the scale.
    /// Functional fields are
    /// - IntakeFor
    /// - DeliveryPlantId
    /// - Preperation
    /// - IntakeFrom
    /// - IntakeTo
    /// </summary>
    [Serializable()]
    public class DF_MixIntake : ProgramLine, ISerializable
    {
        public DF_INTAKE_FOR IntakeFor
        {
            get { return intakeFor; }
            set { intakeFor = value; }
        }

        public int DeliveryPlantId
        {
            get { return deliveryPlantId; }
            set { deliveryPlantId = value; }
        }

        public PREPARATIONTYPE Preperation
        {
            get { return preperation; }
            set { preperation = value; }
        }

        public int IntakeFrom
        {
            get { return intakeFrom; }
            set { intakeFrom = value; }
        }

        public int IntakeTo
        {
            get { return intakeTo; }
            set { intakeTo = value; }
        }

        /// <summary>
        /// These are the defaults for a parameterless or freshly deserialized intake line. None of
        /// the properties below validates its value.
        /// </summary>
        private DF_INTAKE_FOR intakeFor = DF_INTAKE_FOR.PEN;
        private int deliveryPlantId = 1;
        private PREPARATIONTYPE preperation = PREPARATIONTYPE.NONE;
        private int intakeFrom = 0;
        private int intakeTo = 0;

        /// <summary>
        ///     Standard Constructor.
        /// </summary>
        public DF_MixIntake() 
        {
        }

        /// <summary>
        ///     Construtor wich creates a DF_MixIntake programline with values from a database corresponding to db format.
        /// </summary>
        /// <param name="id">Db id as int</param>
        /// <param name="type">Programline type as int</param>
        /// <param name="stepNumber">Db stepnumber as int</param>
        /// <param name="scaleId">Id on the scale as int</param>
        /// <param name="digitalAgitatorSpeed">Digital Agitator speed for the mixture as int</param>
        /// <param name="analogAgitatorSpeed">Analog agitator speed for the mixture as int</param>
        /// <param name="fK_ProgramProcess_Number">Which program is using this programline as int</param>
        /// <param name="isActive">Is the programline active as int</param>
        /// <param name="intakeFor">Intake for (HP/PEN) as int</param>
        /// <param name="deliveryPlantId">Db Id representing a specific delivery plant as int</param>
        /// <param name="preperation">Preperation type as int</param>
        /// <param name="intakeFrom">Start intake from as int</param>
        /// <param name="intakeTo">Stop intake to as int</param>
        public DF_MixIntake(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int intakeFor, int deliveryPlantId, int preperation, int intakeFrom, int intakeTo)
        {
            DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            AnalogAgitatorSpeed = 0;

            Id = id;
            Type = (ProgramLineType)type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            // This writes the field directly instead of the property. It has the same effect,
            // because the IntakeFor property has no logic.
            this.intakeFor = (DF_INTAKE_FOR)intakeFor;
            DeliveryPlantId = deliveryPlantId;
            // The cast is unchecked, so any database integer is stored as a PREPARATIONTYPE
            // without validation.
            Preperation = (PREPARATIONTYPE)preperation;
            // No ordering between IntakeFrom and IntakeTo is enforced.
            IntakeFrom = intakeFrom;
            IntakeTo = intakeTo;
        }

        /// <summary>
        ///     Construtor wich creates a DF_MixIntake programline with values from a database corresponding to db format.
        /// </summary>
        /// <param name="id">Db id as int</param>
        /// <param name="type">Programline type as ProgramLineType</param>
        /// <param name="stepNumber">Db stepnumber as int</param>
        /// <param name="scaleId">Id on the scale as int</param>
        /// <param name="digitalAgitatorSpeed">Digital Agitator speed for the mixture as AgitatorSpeed</param>
        /// <param name="analogAgitatorSpeed">Analog agitator speed for the mixture as int</param>
        /// <param name="fK_ProgramProcess_Number">Which program is using this programline as int</param>
        /// <param name="isActive">Is the programline active as int</param>
        /// <param name="intakeFor">Intake for (HP/PEN) as DF_INTAKE_FOR</param>
        /// <param name="deliveryPlantId">Db Id representing a specific delivery plant as int</param>
        /// <param name="preperation">Preperation type as PREPARATIONTYPE</param>
        /// <param name="intakeFrom">Start intake from as int</param>
        /// <param name="intakeTo">Stop intake to as int</param>
        public DF_MixIntake(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, DF_INTAKE_FOR intakeFor, int deliveryPlantId, PREPARATIONTYPE preperation, int intakeFrom, int intakeTo)
        {
            DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            AnalogAgitatorSpeed = 0;

            Id = id;
            Type = type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            IntakeFor = intakeFor;
            DeliveryPlantId = deliveryPlantId;
            Preperation = preperation;
            IntakeFrom = intakeFrom;
            IntakeTo = intakeTo;
        }

        /// <summary>
        ///     Clone the object, as type ProgramLine!
        /// </summary>
        /// <returns>Identical copt of the object as ProgramLine</returns>
        public override ProgramLine clone()
        {
            // Every value passed on is a value type, so the clone shares no state with the source.
            return new DF_MixIntake(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed, this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive, this.IntakeFor, this.DeliveryPlantId, this.Preperation, this.IntakeFrom, this.IntakeTo);
        }

        #region ISerializable Members

        public DF_MixIntake(SerializationInfo info, StreamingContext context)
        {
            // Serialization handling
            SerializationHelper.deserializeObject(info, this);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialization handling
            SerializationHelper.serializeObject(info, this);
        }

        #endregion
    }

    /// <summary>
    /// A DF_MoveMixture moves the content of the scale to a specific location.
    /// No functional fields.
    /// </summary>
    [Serializable()]
    public class DF_MoveMixture : ProgramLine, ISerializable
    {
        /// <summary>
        ///     Standard Constructor.
        /// </summary>
        public DF_MoveMixture()
        {
        }

        /// <summary>
        ///     Construtor wich creates a DF_MoveMixture programline with values from a database corresponding to db format.
        /// </summary>
        /// <param name="id">Db id as int</param>
        /// <param name="type">Programline type as int</param>
        /// <param name="stepNumber">Db stepnumber as int</param>
        /// <param name="scaleId">Id on the scale as int</param>
        /// <param name="digitalAgitatorSpeed">Digital Agitator speed for the mixture as int</param>
        /// <param name="analogAgitatorSpeed">Analog agitator speed for the mixture as int</param>
        /// <param name="fK_ProgramProcess_Number">Which program is using this programline as int</param>
        /// <param name="isActive">Is the programline active as int</param>
        public DF_MoveMixture(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive)
        {
            // DF_MoveMixture carries only the base ProgramLine values. It has no step-specific
            // settings to copy or validate.
            DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            AnalogAgitatorSpeed = 0;

            Id = id;
            Type = (ProgramLineType)type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
        }

        /// <summary>
        ///     Construtor wich creates a DF_MoveMixture programline with values from a database corresponding to db format.
        /// </summary>
        /// <param name="id">Db id as int</param>
        /// <param name="type">Programline type as ProgramLineType</param>
        /// <param name="stepNumber">Db stepnumber as int</param>
        /// <param name="scaleId">Id on the scale as int</param>
        /// <param name="digitalAgitatorSpeed">Digital Agitator speed for the mixture as AgitatorSpeed</param>
        /// <param name="analogAgitatorSpeed">Analog agitator speed for the mixture as int</param>
        /// <param name="fK_ProgramProcess_Number">Which program is using this programline as int</param>
        /// <param name="isActive">Is the programline active as int</param>
        public DF_MoveMixture(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive)
        {
            DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            AnalogAgitatorSpeed = 0;

            Id = id;
            Type = type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
        }

        /// <summary>
        ///     Clone the object, as type ProgramLine!
        /// </summary>
        /// <returns>Identical copt of the object as ProgramLine</returns>
        public override ProgramLine clone()
        {
            // The clone copies only the base members, since this class declares no fields of its
            // own.
            return new DF_MoveMixture(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed, this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive);
        }

        #region ISerializable Members

        /// <summary>
        /// With no fields of its own, deserialization here restores only what the helper stores for
        /// the base members.
        /// </summary>
        public DF_MoveMixture(SerializationInfo info, StreamingContext context)
        {
            // Serialization handling
            SerializationHelper.deserializeObject(info, this);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialization handling
            SerializationHelper.serializeObject(info, this);
        }

        #endregion
    }

    /// <summary>
    /// A DF_OrderMixture weights a specific amount of ingredients.
    /// Functional fields are
    /// - OrderType
    /// - Receiver
    /// - DeliveryPlantId
    /// - OrderFor
    /// - OrderCondition
    /// - OrderAtInStatus
    /// - PercentOfDailyDelivery
    /// - MaxDeliveryAmountInPercent
    /// - OrderFrom
    /// - OrderTo
    /// </summary>
    [Serializable()]
    public class DF_OrderMixture : ProgramLine, ISerializable
    {
        public DF_MIXTYPE OrderType
        {
            get { return orderType; }
            set { orderType = value; }
        }
        
        public DF_DELIVERY_FOR Receiver
        {
            get { return receiver; }
            set { receiver = value; }
        }

        public int DeliveryPlantId
        {
            get { return deliveryPlantId; }
            set { deliveryPlantId = value; }
        }
        
        public DF_ORDER_FOR OrderFor
        {
            get { return orderFor; }
            set { orderFor = value; }
        }
        
        public DF_ORDER_CONDITION OrderCondition
        {
            get { return orderCondition; }
            set { orderCondition = value; }
        }
        
        public DF_PHYSICAL_IN_VALUE_FOR_ORDER OrderAtInStatus
        {
            get { return orderAtInStatus; }
            set { orderAtInStatus = value; }
        }

        public double PercentOfDailyDelivery
        {
            get { return percentOfDailyDelivery; }
            set { percentOfDailyDelivery = value; }
        }

        public double MaxDeliveryAmountInPercent
        {
            get { return maxDeliveryAmountInPercent; }
            set { maxDeliveryAmountInPercent = value; }
        }

        public int OrderFrom
        {
            get { return orderFrom; }
            set { orderFrom = value; }
        }

        public int OrderTo
        {
            get { return orderTo; }
            set { orderTo = value; }
        }

        /// <summary>
        /// These are the defaults used when no database values are supplied. The two percentages
        /// start at 0, and the class puts no bound on them.
        /// </summary>
        private DF_MIXTYPE orderType = DF_MIXTYPE.FIXED_MIX;
        private DF_DELIVERY_FOR receiver = DF_DELIVERY_FOR.PEN;
        private int deliveryPlantId = 1;
        private DF_ORDER_FOR orderFor = DF_ORDER_FOR.INTAKE;
        private DF_ORDER_CONDITION orderCondition = DF_ORDER_CONDITION.ALWAYS;
        private DF_PHYSICAL_IN_VALUE_FOR_ORDER orderAtInStatus = DF_PHYSICAL_IN_VALUE_FOR_ORDER.HIGH;
        private double percentOfDailyDelivery = 0;
        private double maxDeliveryAmountInPercent = 0;
        private int orderFrom = 0;
        private int orderTo = 0;

        /// <summary>
        ///     Standard Constructor.
        /// </summary>
        public DF_OrderMixture() 
        {
        }

        /// <summary>
        ///     Construtor wich creates a DF_OrderMixture programline with values from a database corresponding to db format.
        /// </summary>
        /// <param name="id">Db id as int</param>
        /// <param name="type">Programline type as int</param>
        /// <param name="stepNumber">Db stepnumber as int</param>
        /// <param name="scaleId">Id on the scale as int</param>
        /// <param name="digitalAgitatorSpeed">Digital Agitator speed for the mixture as int</param>
        /// <param name="analogAgitatorSpeed">Analog agitator speed for the mixture as int</param>
        /// <param name="fK_ProgramProcess_Number">Which program is using this programline as int</param>
        /// <param name="isActive">Is the programline active as int</param>
        /// <param name="orderType">Order type as int</param>
        /// <param name="receiver">Receiver group as int</param>
        /// <param name="deliveryPlantId">Which plant to prepare delivery for as int</param>
        /// <param name="orderFor">Order for (intake/anything else) as int</param>
        /// <param name="orderCondirion">Conditions on the order as int</param>
        /// <param name="orderAtInStatus">Wether weigh cell should be high or low on barcode as int</param>
        /// <param name="percentOfDailyDelivery">Percent of daily delivery as double</param>
        /// <param name="maxDeliveryAmountInPercent">Deliver till 100 percnt + maxdelivery amount as double</param>
        /// <param name="orderFrom">Order from as int</param>
        /// <param name="orderTo">Order to as int</param>
        public DF_OrderMixture(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int orderType, int receiver, int deliveryPlantId, int orderFor, int orderCondirion, int orderAtInStatus, double percentOfDailyDelivery, double maxDeliveryAmountInPercent, int orderFrom, int orderTo)
        {
            DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            AnalogAgitatorSpeed = 0;

            Id = id;
            Type = (ProgramLineType)type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            // Each enum cast below is unchecked. Undefined database numbers are stored as they
            // are, unlike in DF_MixDelivery.
            OrderType = (DF_MIXTYPE) orderType;
            Receiver = (DF_DELIVERY_FOR) receiver;
            DeliveryPlantId = deliveryPlantId;
            OrderFor = (DF_ORDER_FOR) orderFor;
            OrderCondition = (DF_ORDER_CONDITION) orderCondirion;
            OrderAtInStatus = (DF_PHYSICAL_IN_VALUE_FOR_ORDER) orderAtInStatus;
            // The percentages are doubles stored without a range check. Values above 100 or below
            // 0 are kept as given.
            PercentOfDailyDelivery = percentOfDailyDelivery;
            MaxDeliveryAmountInPercent = maxDeliveryAmountInPercent;
            // No ordering between OrderFrom and OrderTo is enforced.
            OrderFrom = orderFrom;
            OrderTo = orderTo;
        }

        /// <summary>
        ///     Construtor wich creates a DF_OrderMixture programline with values from a database corresponding to db format.
        /// </summary>
        /// <param name="id">Db id as int</param>
        /// <param name="type">Programline type as ProgramLineType</param>
        /// <param name="stepNumber">Db stepnumber as int</param>
        /// <param name="scaleId">Id on the scale as int</param>
        /// <param name="digitalAgitatorSpeed">Digital Agitator speed for the mixture as AgitatorSpeed</param>
        /// <param name="analogAgitatorSpeed">Analog agitator speed for the mixture as int</param>
        /// <param name="fK_ProgramProcess_Number">Which program is using this programline as int</param>
        /// <param name="isActive">Is the programline active as int</param>
        /// <param name="orderType">Order type as DF_MIXTYPE</param>
        /// <param name="receiver">Receiver group as DF_DELIVERY_FOR</param>
        /// <param name="deliveryPlantId">Which plant to prepare delivery for as int</param>
        /// <param name="orderFor">Order for (intake/anything else) as DF_ORDER_FOR</param>
        /// <param name="orderCondirion">Conditions on the order as DF_ORDER_CONDITION</param>
        /// <param name="orderAtInStatus">Wether weigh cell should be high or low on barcode as DF_PHYSICAL_IN_VALUE_FOR_ORDER</param>
        /// <param name="percentOfDailyDelivery">Percent of daily delivery as double</param>
        /// <param name="maxDeliveryAmountInPercent">Deliver till 100 percnt + maxdelivery amount as double</param>
        /// <param name="orderFrom">Order from as int</param>
        /// <param name="orderTo">Order to as int</param>
        public DF_OrderMixture(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, DF_MIXTYPE orderType, DF_DELIVERY_FOR receiver, int deliveryPlantId, DF_ORDER_FOR orderFor, DF_ORDER_CONDITION orderCondirion, DF_PHYSICAL_IN_VALUE_FOR_ORDER orderAtInStatus, double percentOfDailyDelivery, double maxDeliveryAmountInPercent, int orderFrom, int orderTo)
        {
            DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            AnalogAgitatorSpeed = 0;

            Id = id;
            Type = type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            OrderType = orderType;
            Receiver = receiver;
            DeliveryPlantId = deliveryPlantId;
            OrderFor = orderFor;
            OrderCondition = orderCondirion;
            OrderAtInStatus = orderAtInStatus;
            PercentOfDailyDelivery = percentOfDailyDelivery;
            MaxDeliveryAmountInPercent = maxDeliveryAmountInPercent;
            OrderFrom = orderFrom;
            OrderTo = orderTo;
        }

        /// <summary>
        ///     Clone the object, as type ProgramLine!
        /// </summary>
        /// <returns>Identical copt of the object as ProgramLine</returns>
        public override ProgramLine clone()
        {
            // clone() carries every order setting across, including both doubles, and validates
            // none of them.
            return new DF_OrderMixture(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed, this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive, this.OrderType, this.Receiver, this.DeliveryPlantId, this.OrderFor, this.OrderCondition, this.OrderAtInStatus, this.PercentOfDailyDelivery, this.MaxDeliveryAmountInPercent, this.OrderFrom, this.OrderTo);
        }
        #region ISerializable Members

        public DF_OrderMixture(SerializationInfo info, StreamingContext context)
        {
            // Serialization handling
            SerializationHelper.deserializeObject(info, this);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialization handling
            SerializationHelper.serializeObject(info, this);
        }

        #endregion
    }

    /// <summary>
    /// A DF_RunEmpty programline runs the agitator for a specified time, emptying the scale content.
    /// Functional fields are
    /// - SectionFrom
    /// - SectionTo
    /// - RunEmptyTime
    /// </summary>
    [Serializable()]
    public class DF_RunEmpty : ProgramLine, ISerializable
    {
        public int SectionFrom
        {
            get { return sectionFrom; }
            set { sectionFrom = value;}
        }

        public int SectionTo
        {
            get { return sectionTo; }
            set { sectionTo = value;}
        }
        
        public int RunEmptyTime
        {
            get { return runEmptyTime; }
            set { runEmptyTime = value;}
        }

        /// <summary>
        /// These all start at 0, so a parameterless DF_RunEmpty has a zero section range and a zero
        /// run time until they are set.
        /// </summary>
        private int sectionFrom = 0;
        private int sectionTo = 0;
        private int runEmptyTime = 0;

        /// <summary>
        ///     Standard Constructor.
        /// </summary>
        public DF_RunEmpty() 
        { 
        }

        /// <summary>
        ///     Construtor wich creates a DF_RunEmpty programline with values from a database corresponding to db format.
        /// </summary>
        /// <param name="id">Db id as int</param>
        /// <param name="type">Programline type as int</param>
        /// <param name="stepNumber">Db stepnumber as int</param>
        /// <param name="scaleId">Id on the scale as int</param>
        /// <param name="digitalAgitatorSpeed">Digital Agitator speed for the mixture as int</param>
        /// <param name="analogAgitatorSpeed">Analog agitator speed for the mixture as int</param>
        /// <param name="fK_ProgramProcess_Number">Which program is using this programline as int</param>
        /// <param name="isActive">Is the programline active as int</param>
        /// <param name="sectionFrom">Empty from which section as int</param>
        /// <param name="sectionTo">Empty to which section as int</param>
        /// <param name="runEmptyTime">Time the agioator should be running as int</param>
        public DF_RunEmpty(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int sectionFrom, int sectionTo, int runEmptyTime)
        {
            DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            AnalogAgitatorSpeed = 0;

            Id = id;
            Type = (ProgramLineType)type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            // SectionFrom and SectionTo are stored without any range or ordering check.
            SectionFrom = sectionFrom;
            SectionTo = sectionTo;
            // RunEmptyTime is stored as given. Negative values are not rejected here.
            RunEmptyTime = runEmptyTime;
        }

        /// <summary>
        ///     Construtor wich creates a DF_RunEmpty programline with values from a database corresponding to db format.
        /// </summary>
        /// <param name="id">Db id as int</param>
        /// <param name="type">Programline type as ProgramLineType</param>
        /// <param name="stepNumber">Db stepnumber as int</param>
        /// <param name="scaleId">Id on the scale as int</param>
        /// <param name="digitalAgitatorSpeed">Digital Agitator speed for the mixture as AgitatorSpeed</param>
        /// <param name="analogAgitatorSpeed">Analog agitator speed for the mixture as int</param>
        /// <param name="fK_ProgramProcess_Number">Which program is using this programline as int</param>
        /// <param name="isActive">Is the programline active as int</param>
        /// <param name="sectionFrom">Empty from which section as int</param>
        /// <param name="sectionTo">Empty to which section as int</param>
        /// <param name="runEmptyTime">Time the agioator should be running as int</param>
        public DF_RunEmpty(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int sectionFrom, int sectionTo, int runEmptyTime)
        {
            DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            AnalogAgitatorSpeed = 0;

            Id = id;
            Type = type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            SectionFrom = sectionFrom;
            SectionTo = sectionTo;
            RunEmptyTime = runEmptyTime;
        }

        /// <summary>
        ///     Clone the object, as type ProgramLine!
        /// </summary>
        /// <returns>Identical copt of the object as ProgramLine</returns>
        public override ProgramLine clone()
        {
            // The clone copies the section range and the run time together with the base members.
            return new DF_RunEmpty(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed, this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive, this.SectionFrom, this.SectionTo, this.RunEmptyTime);
        }

        #region ISerializable Members

        /// <summary>
        /// ISerializable requires this signature. Field defaults of 0 are in place before the
        /// helper runs.
        /// </summary>
        public DF_RunEmpty(SerializationInfo info, StreamingContext context)
        {
            // Serialization handling
            SerializationHelper.deserializeObject(info, this);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialization handling
            SerializationHelper.serializeObject(info, this);
        }

        #endregion
    }
#endif

}

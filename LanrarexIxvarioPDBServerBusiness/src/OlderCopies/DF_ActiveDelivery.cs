/*
 * Holds the state of one feed delivery in progress: the plant, feed hoppers and receiver involved,
 * disc counter readings taken at feed hopper start and stop, valve and outlet flags, sectionsilo
 * timing, and kilogram amounts for setpoint, pulled, delivered and returned feed. Every property
 * is a plain get/set over its field, so values can be set in any order and nothing checks them
 * against each other. clone() builds a copy through the full-field constructor and then copies the
 * values that constructor does not take, GetObjectData passes serialization to
 * SerializationHelper, and InvokeListChanged forwards change notices to the owning collection when
 * there is one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{    
    [Serializable]
    public partial class DF_ActiveDelivery
    {
        #region Private variables

        /// <summary>
        /// State of one running feed delivery, stored without validation. Disc counter values are
        /// long so they can hold totals of counter pulses.
        /// </summary>
        private int receiverId;

        private int deliveryPlantId;
        private int feedhopperId;

        /// <summary>
        /// Passed to the constructor in clone() as (int)ReceiverType, so the enum's numeric values
        /// are what a copy is rebuilt from.
        /// </summary>
        private DF_DELIVERY_FOR receiverType;

        /// <summary>
        /// The start and stop readings are kept as two separate fields; nothing in this class
        /// subtracts them or checks that stop is after start.
        /// </summary>
        private long deliveryPlantDiscCounterValueAtFeedhopperStart;

        private long deliveryPlantDiscCounterValueAtFeedhopperStop;
        /// <summary>
        /// A distance counted in discs, held as int although the counter readings beside it are
        /// long.
        /// </summary>
        private int discCountFromFeedhopperToOverflowsensor;
        private int overflowSensorLogicId;
        /// <summary>
        /// Like receiverType, rebuilt in clone() from its int value.
        /// </summary>
        private DF_STOP_CONDITION stopCondition;

        private long primaryFeedhopperDiscCounterValueAtFeedhopperStart;
        private long primaryFeedhopperDiscCounterValueAtFeedhopperStop;
        /// <summary>
        /// One of several bool flags that clone() sends as 1 or 0 through Convert.ToInt32, e.g.
        /// true becomes 1.
        /// </summary>
        private bool feedhopperRunning;
        
        private bool receiverOutletValveOpen;
        private bool mixsiloReturnOutletOpen;

        private long secondaryFeedhopperDiscCounterValueAtFeedhopperStart;
        private long secondaryFeedhopperDiscCounterValueAtFeedhopperStop;
        /// <summary>
        /// Target amount in kilograms; no code here compares it with the amounts pulled or
        /// delivered.
        /// </summary>
        private double setpointInKg;
        private DF_MIXTYPE deliveryType;
        private int secondaryFeedhopperId;
        private int distanceInDiscsFromFeedhopperToReceiverOutletValve;

        /// <summary>
        /// Amount already in the delivery passage when the delivery starts; unlike the other
        /// amounts below, it is a constructor argument in clone().
        /// </summary>
        private double amountInDeliveryPassageAtDeliveryStartInKg;

        private int feedStartPositionInDiscs;

        /// <summary>
        /// clone() reads this field directly instead of the LogOrderId property; both give the same
        /// value.
        /// </summary>
        private int logOrderId;

        // Sectionsilo fields
        private bool sectionsiloFeedhopperRunning;
        /// <summary>
        /// The two sectionsilo flags are the last constructor arguments in clone(), again converted
        /// to 1 or 0.
        /// </summary>
        private bool sectionsiloReturnOutletOpen;
        /// <summary>
        /// These amounts start at 0.0 and are not constructor arguments, so clone() copies them one
        /// by one after construction.
        /// </summary>
        private double amountPulledFromPrimaryMixsiloInKg;
        private double amountPulledFromSecondaryMixsiloInKg;
        private double amountDeliveredToReceiverInKg;
        private double returnAmountSetpoint;
        private double returnAmountActual;
        /// <summary>
        /// Holds DateTime.MinValue until a value is set, since DateTime is a struct with that
        /// default.
        /// </summary>
        private DateTime sectionsiloFeedhopperStartTime;
        /// <summary>
        /// Setpoint and actual emptying times in seconds, as plain ints with no check that actual
        /// stays within setpoint.
        /// </summary>
        private int emptySectionsiloSetpointTimeInSec;
        private int emptySectionsiloActualTimeInSec;

        /// <summary>
        /// Back-reference to the owning DF_ActiveDelivery_Adv, set and cleared by that collection.
        /// It is not serialized, so a deserialized item has no owner until it is inserted again.
        /// </summary>
        [NonSerialized]
        public IList m_list;

        #endregion

        #region Public properties

        /// <summary>
        /// Every property below reads and writes its field with no validation and raises no change
        /// notice.
        /// </summary>
        public int DeliveryPlantId
        {
            get { return this.deliveryPlantId; }
            set { this.deliveryPlantId = value; }
        }

        public int ReceiverId
        {
            get { return this.receiverId; }
            set { this.receiverId = value; }
        }

        public int FeedhopperId
        {
            get { return this.feedhopperId; }
            set { this.feedhopperId = value; }
        }

        public DF_DELIVERY_FOR ReceiverType
        {
            get { return this.receiverType; }
            set { this.receiverType = value; }
        }

        public long DeliveryPlantDiscCounterValueAtFeedhopperStart
        {
            get { return this.deliveryPlantDiscCounterValueAtFeedhopperStart; }
            set { this.deliveryPlantDiscCounterValueAtFeedhopperStart = value; }        
        }
	
        public long DeliveryPlantDiscCounterValueAtFeedhopperStop
        {
            get { return this.deliveryPlantDiscCounterValueAtFeedhopperStop; }
            set { this.deliveryPlantDiscCounterValueAtFeedhopperStop = value; }
        }
	
        public int DiscCountFromFeedhopperToOverflowsensor
        {
            get { return this.discCountFromFeedhopperToOverflowsensor; }
            set { this.discCountFromFeedhopperToOverflowsensor = value; }
        }

        public int OverflowSensorLogicId
        {
            get { return this.overflowSensorLogicId; }
            set { this.overflowSensorLogicId = value; }
        }

        public DF_STOP_CONDITION StopCondition
        {
            get { return this.stopCondition; }
            set { this.stopCondition = value; }
        }

        public long PrimaryFeedhopperDiscCounterValueAtFeedhopperStart
        {
            get { return this.primaryFeedhopperDiscCounterValueAtFeedhopperStart; }
            set { this.primaryFeedhopperDiscCounterValueAtFeedhopperStart = value; }
        }

        public long PrimaryFeedhopperDiscCounterValueAtFeedhopperStop
        {
            get { return this.primaryFeedhopperDiscCounterValueAtFeedhopperStop; }
            set { this.primaryFeedhopperDiscCounterValueAtFeedhopperStop = value; }
        }

        public bool FeedhopperRunning
        {
            get { return this.feedhopperRunning; }
            set { this.feedhopperRunning = value; }
        }

        public bool ReceiverOutletValveOpen
        {
            get { return this.receiverOutletValveOpen; }
            set { this.receiverOutletValveOpen = value; }
        }

        public bool MixsiloReturnOutletOpen
        {
            get { return this.mixsiloReturnOutletOpen; }
            set { this.mixsiloReturnOutletOpen = value; }
        }

        public long SecondaryFeedhopperDiscCounterValueAtFeedhopperStart
        {
            get { return this.secondaryFeedhopperDiscCounterValueAtFeedhopperStart; }
            set { this.secondaryFeedhopperDiscCounterValueAtFeedhopperStart = value; }
        }

        public long SecondaryFeedhopperDiscCounterValueAtFeedhopperStop
        {
            get { return this.secondaryFeedhopperDiscCounterValueAtFeedhopperStop; }
            set { this.secondaryFeedhopperDiscCounterValueAtFeedhopperStop = value; }
        }

        public double SetpointInKg
        {
            get { return this.setpointInKg; }
            set { this.setpointInKg = value; }
        }

        public DF_MIXTYPE DeliveryType
        {
            get { return this.deliveryType; }
            set { this.deliveryType = value; }
        }

        public int SecondaryFeedhopperId
        {
            get { return this.secondaryFeedhopperId; }
            set { this.secondaryFeedhopperId = value; }
        }

        /// <summary>
        /// Distance in discs from the feed hopper to the receiver outlet valve; a constructor
        /// argument in clone().
        /// </summary>
        public int DistanceInDiscsFromFeedhopperToReceiverOutletValve
        {
            get { return this.distanceInDiscsFromFeedhopperToReceiverOutletValve; }
            set { this.distanceInDiscsFromFeedhopperToReceiverOutletValve = value; }
        }

        public int LogOrderId
        {
            get { return this.logOrderId; }
            set { this.logOrderId = value; }
        }

        public double AmountPulledFromPrimaryMixsiloInKg
        {
            get { return this.amountPulledFromPrimaryMixsiloInKg; }
            set { this.amountPulledFromPrimaryMixsiloInKg = value; }
        }

        public double AmountPulledFromSecondaryMixsiloInKg
        {
            get { return this.amountPulledFromSecondaryMixsiloInKg; }
            set { this.amountPulledFromSecondaryMixsiloInKg = value; }
        }

        public double AmountDeliveredToReceiverInKg
        {
            get { return this.amountDeliveredToReceiverInKg; }
            set { this.amountDeliveredToReceiverInKg = value; }
        }

        /// <summary>
        /// Getter and setter of the passage amount taken at delivery start.
        /// </summary>
        public double AmountInDeliveryPassageAtDeliveryStartInKg
        {
            get { return this.amountInDeliveryPassageAtDeliveryStartInKg; }
            set { this.amountInDeliveryPassageAtDeliveryStartInKg = value; }
        }

        /// <summary>
        /// The position in the storage where we start taking out animal feed.
        /// Measured in Disc pulses in relation to the storage sensor.
        /// </summary>
        public int FeedStartPositionInDiscs
        {
            get { return this.feedStartPositionInDiscs; }
            set { this.feedStartPositionInDiscs = value; }
        }	
		
		/// <summary>
		/// ReturnAmountSetpoint and ReturnAmountActual are not constructor arguments, so clone()
		/// copies them after building the copy.
		/// </summary>
		public double ReturnAmountSetpoint
        {
            get { return this.returnAmountSetpoint; }
            set { this.returnAmountSetpoint = value; }
        }

        public double ReturnAmountActual
        {
            get { return this.returnAmountActual; }
            set { this.returnAmountActual = value; }
        }

        public bool SectionsiloFeedhopperRunning
        {
            get { return this.sectionsiloFeedhopperRunning; }
            set { this.sectionsiloFeedhopperRunning = value; }
        }

        public bool SectionsiloReturnOutletOpen
        {
            get { return this.sectionsiloReturnOutletOpen; }
            set { this.sectionsiloReturnOutletOpen = value; }
        }

        /// <summary>
        /// Copied as a value in clone(), so the copy and the source never share a start time that
        /// could change under them.
        /// </summary>
        public DateTime SectionsiloFeedhopperStartTime
        {
            get { return this.sectionsiloFeedhopperStartTime; }
            set { this.sectionsiloFeedhopperStartTime = value; }
        }

        public int EmptySectionsiloSetpointTimeInSec
        {
            get { return this.emptySectionsiloSetpointTimeInSec; }
            set { this.emptySectionsiloSetpointTimeInSec = value; }
        }

        public int EmptySectionsiloActualTimeInSec
        {
            get { return this.emptySectionsiloActualTimeInSec; }
            set { this.emptySectionsiloActualTimeInSec = value; }
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// No deserialization constructor is shown in this part of the class.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The whole object is handed to SerializationHelper, which decides which fields are
            // written.
            SerializationHelper.serializeObject(info, this);
        }

        #endregion

        #region Public methods
        

        /// <summary>
        /// Uses the full-field constructor, which takes booleans and enums as integers;
        /// Convert.ToInt32 maps true to 1 and false to 0.
        /// </summary>
        public DF_ActiveDelivery clone()
        {
            // Arguments are positional and several are adjacent ints, e.g. ReceiverId comes before
            // DeliveryPlantId here although the properties are declared the other way round;
            // swapping two of them would still compile and give a copy with mixed-up ids.
            DF_ActiveDelivery ret = new DF_ActiveDelivery(
                ReceiverId,
                DeliveryPlantId,
                (int)ReceiverType,
                DeliveryPlantDiscCounterValueAtFeedhopperStart,
                DeliveryPlantDiscCounterValueAtFeedhopperStop,
                DiscCountFromFeedhopperToOverflowsensor,
                OverflowSensorLogicId,
                FeedhopperId,
                (int)StopCondition,
                PrimaryFeedhopperDiscCounterValueAtFeedhopperStart,
                PrimaryFeedhopperDiscCounterValueAtFeedhopperStop,
                Convert.ToInt32(FeedhopperRunning),
                Convert.ToInt32(ReceiverOutletValveOpen),
                Convert.ToInt32(MixsiloReturnOutletOpen),
                SecondaryFeedhopperDiscCounterValueAtFeedhopperStart,
                SecondaryFeedhopperDiscCounterValueAtFeedhopperStop,
                SetpointInKg,
                (int)this.DeliveryType,
                SecondaryFeedhopperId,
                DistanceInDiscsFromFeedhopperToReceiverOutletValve,
                AmountInDeliveryPassageAtDeliveryStartInKg,
                FeedStartPositionInDiscs,
                logOrderId,
                Convert.ToInt32(sectionsiloFeedhopperRunning),
                Convert.ToInt32(sectionsiloReturnOutletOpen));

            // These values are not constructor arguments and are copied after construction.
            // The owner reference m_list is never copied, so a clone starts outside any list.
            ret.ReturnAmountSetpoint = this.ReturnAmountSetpoint;
            // The remaining amounts, times and sectionsilo start time follow; a field added later
            // must be added to this list or to the constructor call, or clones will hold its
            // default.
            ret.ReturnAmountActual = this.ReturnAmountActual;
            ret.AmountPulledFromPrimaryMixsiloInKg = this.AmountPulledFromPrimaryMixsiloInKg;
            ret.AmountPulledFromSecondaryMixsiloInKg = this.AmountPulledFromSecondaryMixsiloInKg;
            ret.AmountDeliveredToReceiverInKg = this.AmountDeliveredToReceiverInKg;
            ret.EmptySectionsiloActualTimeInSec = this.EmptySectionsiloActualTimeInSec;
            ret.EmptySectionsiloSetpointTimeInSec = this.EmptySectionsiloSetpointTimeInSec;
            ret.SectionsiloFeedhopperStartTime = this.SectionsiloFeedhopperStartTime;

            // The copy shares no mutable state with this instance, since every field is a value
            // type.
            return ret;
        }
        #endregion

        #region IListChanged

        /// <summary>
        /// Does nothing unless the item sits in a collection. The cast assumes the owner is a
        /// DF_ActiveDelivery_Adv, because that is the only type that sets m_list.
        /// </summary>
        protected virtual void InvokeListChanged(System.ComponentModel.ListChangedEventArgs e)
        {
            // m_list is null for a new instance, a clone, a deserialized copy or an item removed
            // from its collection, so in each of those cases the notice is dropped.
            if (m_list != null)
            {
                ((DF_ActiveDelivery_Adv)m_list).InvokeOnListChanged(e);
            }
        }

        #endregion
    }
}

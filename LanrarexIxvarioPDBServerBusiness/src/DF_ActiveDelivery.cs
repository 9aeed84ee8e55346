/*
 * Holds the live state of one feed delivery: the receiver, plant and feed hoppers it uses, disc
 * counter snapshots taken at hopper start and stop, the setpoint, the amounts pulled, delivered
 * and returned, and the section silo timing. The full constructor takes the persisted values in
 * their database layout, with enums and flags as ints, and the shorter one forwards to it with the
 * mix silo return outlet closed. clone rebuilds a copy through the full constructor and then sets
 * the fields that constructor does not take. A DF_ActiveDelivery_Adv links each delivery it holds
 * through m_list, and InvokeListChanged sends change events through that list, whose
 * batch-initialization gate decides whether they reach bound screens.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;
using Microsoft.Win32;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Live state of one feed delivery from the mixing silos to a receiver; unlike the other
	/// entities its properties store values without range checks.
	/// </summary>
	[Serializable]
	public class DF_ActiveDelivery
	{
		/// <summary>
		/// Identity fields of the delivery. They are set from the constructor arguments and are
		/// copied unchanged by clone.
		/// </summary>
		private int receiverId;
		private int deliveryPlantId;
		private int feedhopperId;
		/// <summary>
		/// The receiver kind, kept as a DF_DELIVERY_FOR. The database form is an int that is cast
		/// on the way in and cast back in clone.
		/// </summary>
		private DF_DELIVERY_FOR receiverType; 
		private int overflowSensorLogicId; 
		private bool feedhopperRunning; 
		private bool receiverOutletValveOpen; 
		private bool mixsiloReturnOutletOpen;
		/// <summary>
		/// Target amount in kilograms. It is stored as given; nothing in this class compares the
		/// delivered amounts against it.
		/// </summary>
		private double setpointInKg;
		/// <summary>
		/// Second hopper of the delivery. It goes with the secondary disc counter fields further
		/// down.
		/// </summary>
		private int secondaryFeedhopperId;
		private double amountInDeliveryPassageAtDeliveryStartInKg;
		private int feedStartPositionInDiscs;
		private int logOrderId;


		/// <summary>
		/// Disc counter snapshots start at -1, so a counter not yet captured can be told apart from
		/// a real reading of 0.
		/// </summary>
		private long	deliveryPlantDiscCounterValueAtFeedhopperStart = -1;
		private long	deliveryPlantDiscCounterValueAtFeedhopperStop = -1;
		/// <summary>
		/// Uses the same -1 start value as the two plant counters above, so a distance that has not
		/// been set can be told apart from a real distance of 0.
		/// </summary>
		private int discCountFromFeedhopperToOverflowsensor = -1;
		/// <summary>
		/// Defaults to stopping on amount and to a fixed mix when the parameterless constructor is
		/// used.
		/// </summary>
		private DF_STOP_CONDITION stopCondition = DF_STOP_CONDITION.AMOUNT; 
		/// <summary>
		/// The primary and secondary hoppers have their own start and stop counters, kept apart
		/// from the plant counter and starting at -1 in the same way. The full constructor
		/// overwrites all four, so the -1 start value only survives on instances built with the
		/// parameterless constructor.
		/// </summary>
		private long	primaryFeedhopperDiscCounterValueAtFeedhopperStart = -1;
		private long	primaryFeedhopperDiscCounterValueAtFeedhopperStop = -1;
		private long	secondaryFeedhopperDiscCounterValueAtFeedhopperStart = -1;
		private long	secondaryFeedhopperDiscCounterValueAtFeedhopperStop = -1;
		/// <summary>
		/// Defaults to a fixed mix, so a delivery made by the parameterless constructor reads as
		/// fixed mix until DeliveryType is set.
		/// </summary>
		private DF_MIXTYPE deliveryType = DF_MIXTYPE.FIXED_MIX; 
		/// <summary>
		/// Starts at -1 like the counters; the full constructor and clone replace it with the given
		/// value.
		/// </summary>
		private int	distanceInDiscsFromFeedhopperToReceiverOutletValve = -1;
		/// <summary>
		/// Section silo flags. Both constructors take them as ints, and clone passes them back as 1
		/// or 0.
		/// </summary>
		private bool sectionsiloFeedhopperRunning;
		private bool sectionsiloReturnOutletOpen;
		/// <summary>
		/// The running totals have no constructor parameter. They start at 0, change only through
		/// their setters, and are carried over by clone.
		/// </summary>
		private double amountPulledFromPrimaryMixsiloInKg;
		private double amountPulledFromSecondaryMixsiloInKg;
		private double amountDeliveredToReceiverInKg;
		private double returnAmountSetpoint;
		private double returnAmountActual;
		/// <summary>
		/// Zero ticks is the default; the full constructor never sets it, so only a later setter or
		/// clone gives it another value.
		/// </summary>
		private DateTime sectionsiloFeedhopperStartTime = new DateTime(0);
		/// <summary>
		/// Set and actual time for emptying the section silo, in seconds. Like the totals above,
		/// they are set only by setters and by clone.
		/// </summary>
		private int emptySectionsiloSetpointTimeInSec;
		private int emptySectionsiloActualTimeInSec;

		/// <summary>
		/// Reference back to the owning list; it is not serialized, so after deserialization it is
		/// null and change events are not raised.
		/// </summary>
		[NonSerialized] public IList m_list;

		/// <summary>
		/// Leaves every field at its declared default: counters and distances at -1, stop on
		/// amount, fixed mix, a start time of zero ticks, and 0 or false elsewhere.
		/// DF_ActiveDelivery_Adv.AddNew builds new rows this way.
		/// </summary>
		public DF_ActiveDelivery()
		{
		}

		/// <summary>
		/// Takes the flags as ints in the database layout; Convert.ToBoolean turns any non-zero
		/// value into true.
		/// </summary>
		public DF_ActiveDelivery(
			int receiverId,
			int deliveryPlantId, 
			int receiverType, 
			long  deliveryPlantDiscCounterValueAtFeedhopperStart,
			long deliveryPlantDiscCounterValueAtFeedhopperStop, 
			int discCountFromFeedhopperToOverflowsensor, 
			int overflowSensorLogicId , 
			int feedhopperId,
			int stopCondition,
			long primaryFeedhopperDiscCounterValueAtFeedhopperStart,
			long primaryFeedhopperDiscCounterValueAtFeedhopperStop,
			int feedhopperRunning,
			int receiverOutletValveOpen,
			int mixsiloReturnOutletOpen,
			long secondaryFeedhopperDiscCounterValueAtFeedhopperStart,
			long secondaryFeedhopperDiscCounterValueAtFeedhopperStop,
			double setpointInKg, 
			int deliveryType, 
			int secondaryFeedhopperId,
			int distanceInDiscsFromFeedhopperToReceiverOutletValve, 
			double amountInDeliveryPassageAtDeliveryStartInKg, 
			int feedStartPositionInDiscs,
			int logOrderId,
			int sectionsiloFeedhopperRunning,
			int sectionsiloReturnOutletOpen)
		{
			// Each value goes through its property, and every property here only stores the value,
			// so the order of these assignments has no effect on the result.
			DeliveryPlantId = deliveryPlantId;
			ReceiverId = receiverId;
			FeedhopperId = feedhopperId;
			// Casts without checking, so an int outside DF_DELIVERY_FOR is stored as is.
			ReceiverType = (DF_DELIVERY_FOR)receiverType;
			DeliveryPlantDiscCounterValueAtFeedhopperStart = deliveryPlantDiscCounterValueAtFeedhopperStart;
			DeliveryPlantDiscCounterValueAtFeedhopperStop = deliveryPlantDiscCounterValueAtFeedhopperStop;
			DiscCountFromFeedhopperToOverflowsensor = discCountFromFeedhopperToOverflowsensor;
			OverflowSensorLogicId = overflowSensorLogicId;
			// Like ReceiverType, StopCondition and DeliveryType take their ints without a check.
			// An out-of-range int is kept, and clone casts it back to the same int, so it survives
			// a copy unchanged.
			StopCondition = (DF_STOP_CONDITION) stopCondition;
			PrimaryFeedhopperDiscCounterValueAtFeedhopperStart = primaryFeedhopperDiscCounterValueAtFeedhopperStart;
			PrimaryFeedhopperDiscCounterValueAtFeedhopperStop = primaryFeedhopperDiscCounterValueAtFeedhopperStop;
			FeedhopperRunning = Convert.ToBoolean(feedhopperRunning);
			ReceiverOutletValveOpen = Convert.ToBoolean(receiverOutletValveOpen);
			MixsiloReturnOutletOpen = Convert.ToBoolean(mixsiloReturnOutletOpen);
			SecondaryFeedhopperDiscCounterValueAtFeedhopperStart = secondaryFeedhopperDiscCounterValueAtFeedhopperStart;
			SecondaryFeedhopperDiscCounterValueAtFeedhopperStop = secondaryFeedhopperDiscCounterValueAtFeedhopperStop;
			SetpointInKg = setpointInKg;
			DeliveryType = (DF_MIXTYPE)deliveryType;
			SecondaryFeedhopperId = secondaryFeedhopperId;
			DistanceInDiscsFromFeedhopperToReceiverOutletValve = distanceInDiscsFromFeedhopperToReceiverOutletValve;
			AmountInDeliveryPassageAtDeliveryStartInKg = amountInDeliveryPassageAtDeliveryStartInKg;
			FeedStartPositionInDiscs = feedStartPositionInDiscs;
			LogOrderId = logOrderId;
			// The section silo flags use the same rule as the other flags: for example 2 becomes
			// true, and 0 becomes false.
			SectionsiloFeedhopperRunning = Convert.ToBoolean(sectionsiloFeedhopperRunning);
			SectionsiloReturnOutletOpen = Convert.ToBoolean(sectionsiloReturnOutletOpen);
		}

		/// <summary>
		/// The form above without mixsiloReturnOutletOpen, which stays false (a delivery starts
		/// with the mix silo return outlet closed).
		/// </summary>
		public DF_ActiveDelivery(
			int receiverId,
			int deliveryPlantId, 
			int receiverType, 
			long  deliveryPlantDiscCounterValueAtFeedhopperStart,
			long deliveryPlantDiscCounterValueAtFeedhopperStop, 
			int discCountFromFeedhopperToOverflowsensor, 
			int overflowSensorLogicId , 
			int feedhopperId,
			int stopCondition,
			long primaryFeedhopperDiscCounterValueAtFeedhopperStart,
			long primaryFeedhopperDiscCounterValueAtFeedhopperStop,
			int feedhopperRunning,
			int receiverOutletValveOpen,
			long secondaryFeedhopperDiscCounterValueAtFeedhopperStart,
			long secondaryFeedhopperDiscCounterValueAtFeedhopperStop,
			double setpointInKg, 
			int deliveryType, 
			int secondaryFeedhopperId,
			int distanceInDiscsFromFeedhopperToReceiverOutletValve, 
			double amountInDeliveryPassageAtDeliveryStartInKg, 
			int feedStartPositionInDiscs,
			int logOrderId,
			int sectionsiloFeedhopperRunning,
			int sectionsiloReturnOutletOpen)
			: this(receiverId, deliveryPlantId, receiverType, deliveryPlantDiscCounterValueAtFeedhopperStart,
				deliveryPlantDiscCounterValueAtFeedhopperStop, discCountFromFeedhopperToOverflowsensor, overflowSensorLogicId,
				feedhopperId, stopCondition, primaryFeedhopperDiscCounterValueAtFeedhopperStart,
				primaryFeedhopperDiscCounterValueAtFeedhopperStop, feedhopperRunning, receiverOutletValveOpen, 0,
				secondaryFeedhopperDiscCounterValueAtFeedhopperStart, secondaryFeedhopperDiscCounterValueAtFeedhopperStop,
				setpointInKg, deliveryType, secondaryFeedhopperId, distanceInDiscsFromFeedhopperToReceiverOutletValve,
				amountInDeliveryPassageAtDeliveryStartInKg, feedStartPositionInDiscs, logOrderId,
				sectionsiloFeedhopperRunning, sectionsiloReturnOutletOpen)
		{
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

		public int ReceiverId
		{
			get
			{
				return receiverId;
			}
			set
			{
				receiverId = value;
			}
		}

		public int FeedhopperId
		{
			get
			{
				return feedhopperId;
			}
			set
			{
				feedhopperId = value;
			}
		}

		public DF_DELIVERY_FOR ReceiverType
		{
			get
			{
				return receiverType;
			}
			set
			{
				receiverType = value;
			}
		}

		/// <summary>
		/// Setting -1 puts the snapshot back into its not-yet-captured state, the same value the
		/// field starts with.
		/// </summary>
		public long  DeliveryPlantDiscCounterValueAtFeedhopperStart
		{
			get
			{
				return deliveryPlantDiscCounterValueAtFeedhopperStart;
			}
			set
			{
				deliveryPlantDiscCounterValueAtFeedhopperStart = value;
			}
		}

		public long DeliveryPlantDiscCounterValueAtFeedhopperStop
		{
			get
			{
				return deliveryPlantDiscCounterValueAtFeedhopperStop;
			}
			set
			{
				deliveryPlantDiscCounterValueAtFeedhopperStop = value;
			}
		}

		public int DiscCountFromFeedhopperToOverflowsensor
		{
			get
			{
				return discCountFromFeedhopperToOverflowsensor;
			}
			set
			{
				discCountFromFeedhopperToOverflowsensor = value;
			}
		}


		public int OverflowSensorLogicId
		{
			get
			{
				return overflowSensorLogicId;
			}
			set
			{
				overflowSensorLogicId = value;
			}
		}

		/// <summary>
		/// Stop rule of the delivery, AMOUNT by default. It is stored as given with no range check.
		/// </summary>
		public DF_STOP_CONDITION StopCondition
		{
			get
			{
				return stopCondition;
			}
			set
			{
				stopCondition = value;
			}
		}

		public long PrimaryFeedhopperDiscCounterValueAtFeedhopperStart
		{
			get
			{
				return primaryFeedhopperDiscCounterValueAtFeedhopperStart;
			}
			set
			{
				primaryFeedhopperDiscCounterValueAtFeedhopperStart = value;
			}
		}

		public long PrimaryFeedhopperDiscCounterValueAtFeedhopperStop
		{
			get
			{
				return primaryFeedhopperDiscCounterValueAtFeedhopperStop;
			}
			set
			{
				primaryFeedhopperDiscCounterValueAtFeedhopperStop = value;
			}
		}

		public bool FeedhopperRunning
		{
			get
			{
				return feedhopperRunning;
			}
			set
			{
				feedhopperRunning = value;
			}
		}

		public bool ReceiverOutletValveOpen
		{
			get
			{
				return receiverOutletValveOpen;
			}
			set
			{
				receiverOutletValveOpen = value;
			}
		}

		public bool MixsiloReturnOutletOpen
		{
			get
			{
				return mixsiloReturnOutletOpen;
			}
			set
			{
				mixsiloReturnOutletOpen = value;
			}
		}

		public long SecondaryFeedhopperDiscCounterValueAtFeedhopperStart
		{
			get
			{
				return secondaryFeedhopperDiscCounterValueAtFeedhopperStart;
			}
			set
			{
				secondaryFeedhopperDiscCounterValueAtFeedhopperStart = value;
			}
		}

		public long SecondaryFeedhopperDiscCounterValueAtFeedhopperStop
		{
			get
			{
				return secondaryFeedhopperDiscCounterValueAtFeedhopperStop;
			}
			set
			{
				secondaryFeedhopperDiscCounterValueAtFeedhopperStop = value;
			}
		}

		/// <summary>
		/// No range check is made. A negative or zero setpoint is stored as given.
		/// </summary>
		public double SetpointInKg
		{
			get
			{
				return setpointInKg;
			}
			set
			{
				setpointInKg = value;
			}
		}

		/// <summary>
		/// Mix type of the delivery. The parameterless constructor leaves it at FIXED_MIX, and the
		/// full constructor sets it from an int.
		/// </summary>
		public DF_MIXTYPE DeliveryType
		{
			get
			{
				return deliveryType;
			}
			set
			{
				deliveryType = value;
			}
		}

		public int SecondaryFeedhopperId
		{
			get
			{
				return secondaryFeedhopperId;
			}
			set
			{
				secondaryFeedhopperId = value;
			}
		}

		public int DistanceInDiscsFromFeedhopperToReceiverOutletValve
		{
			get
			{
				return distanceInDiscsFromFeedhopperToReceiverOutletValve;
			}
			set
			{
				distanceInDiscsFromFeedhopperToReceiverOutletValve = value;
			}
		}

		public int LogOrderId
		{
			get
			{
				return logOrderId;
			}
			set
			{
				logOrderId = value;
			}
		}

		/// <summary>
		/// Amount taken from the primary mix silo, in kilograms. Only this setter and clone change
		/// it.
		/// </summary>
		public double AmountPulledFromPrimaryMixsiloInKg
		{
			get
			{
				return amountPulledFromPrimaryMixsiloInKg;
			}
			set
			{
				amountPulledFromPrimaryMixsiloInKg = value;
			}
		}

		public double AmountPulledFromSecondaryMixsiloInKg
		{
			get
			{
				return amountPulledFromSecondaryMixsiloInKg;
			}
			set
			{
				amountPulledFromSecondaryMixsiloInKg = value;
			}
		}

		public double AmountDeliveredToReceiverInKg
		{
			get
			{
				return amountDeliveredToReceiverInKg;
			}
			set
			{
				amountDeliveredToReceiverInKg = value;
			}
		}

		public double AmountInDeliveryPassageAtDeliveryStartInKg
		{
			get
			{
				return amountInDeliveryPassageAtDeliveryStartInKg;
			}
			set
			{
				amountInDeliveryPassageAtDeliveryStartInKg = value;
			}
		}

		public int FeedStartPositionInDiscs
		{
			get
			{
				return feedStartPositionInDiscs;
			}
			set
			{
				feedStartPositionInDiscs = value;
			}
		}

		/// <summary>
		/// Return set amount and return actual amount. Neither is a constructor parameter, so both
		/// stay 0 until they are set.
		/// </summary>
		public double ReturnAmountSetpoint
		{
			get
			{
				return returnAmountSetpoint;
			}
			set
			{
				returnAmountSetpoint = value;
			}
		}

		public double ReturnAmountActual
		{
			get
			{
				return returnAmountActual;
			}
			set
			{
				returnAmountActual = value;
			}
		}

		public bool SectionsiloFeedhopperRunning
		{
			get
			{
				return sectionsiloFeedhopperRunning;
			}
			set
			{
				sectionsiloFeedhopperRunning = value;
			}
		}

		public bool SectionsiloReturnOutletOpen
		{
			get
			{
				return sectionsiloReturnOutletOpen;
			}
			set
			{
				sectionsiloReturnOutletOpen = value;
			}
		}

		/// <summary>
		/// new DateTime(0) is midnight of 1 January of year 1. Until a setter runs, this value is
		/// what marks a section silo hopper that has not been started.
		/// </summary>
		public DateTime SectionsiloFeedhopperStartTime
		{
			get
			{
				return sectionsiloFeedhopperStartTime;
			}
			set
			{
				sectionsiloFeedhopperStartTime = value;
			}
		}

		public int EmptySectionsiloSetpointTimeInSec
		{
			get
			{
				return emptySectionsiloSetpointTimeInSec;
			}
			set
			{
				emptySectionsiloSetpointTimeInSec = value;
			}
		}

		public int EmptySectionsiloActualTimeInSec
		{
			get
			{
				return emptySectionsiloActualTimeInSec;
			}
			set
			{
				emptySectionsiloActualTimeInSec = value;
			}
		}

		#region ISerializable Members
		// a special constructor which is needed for deserialize the datawithin this class
		// it is called within the GetObject to store the data, which should be deserialized in an lokal variable
		public DF_ActiveDelivery(SerializationInfo info, StreamingContext context) 
		{  
			// call a static method in the SerializableHelper class, to get the deserialized data back
			SerializationHelper.deserializeObject(info, this);
		}

		// when the serialize method get called, it calls this GetObjectData mehtod, to save/remeber the data
		// of the object in an object
		public void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			// call a static method in the SerializableHelper class, to serialize the data
			SerializationHelper.serializeObject(info, this);
		}
		#endregion

		/// <summary>
		/// Every field except m_list is copied, and all of them are value types, so the copy shares
		/// no state with this instance. The copy starts unlinked and raises no list events until a
		/// DF_ActiveDelivery_Adv inserts it. The flags make a round trip through Convert.ToInt32
		/// and Convert.ToBoolean, so true becomes 1 and then true again.
		/// </summary>
		public DF_ActiveDelivery clone()
		{
			// The full constructor covers only the persisted fields, so the section silo times are
			// copied after it.
			DF_ActiveDelivery RetObj = new DF_ActiveDelivery(ReceiverId,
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
			// The pulled, delivered and return amounts are copied as well.
			RetObj.AmountPulledFromPrimaryMixsiloInKg = this.AmountPulledFromPrimaryMixsiloInKg;
			RetObj.AmountPulledFromSecondaryMixsiloInKg = this.AmountPulledFromSecondaryMixsiloInKg;
			RetObj.AmountDeliveredToReceiverInKg = this.AmountDeliveredToReceiverInKg;
			RetObj.ReturnAmountSetpoint = this.ReturnAmountSetpoint;
			RetObj.ReturnAmountActual = this.ReturnAmountActual;
			// Without these three lines the copy would hold 0 seconds and a start time of zero
			// ticks.
			RetObj.EmptySectionsiloActualTimeInSec = this.EmptySectionsiloActualTimeInSec;
			RetObj.EmptySectionsiloSetpointTimeInSec = this.EmptySectionsiloSetpointTimeInSec;
			RetObj.SectionsiloFeedhopperStartTime = this.SectionsiloFeedhopperStartTime;
			// The copy is returned unlinked, while this instance stays in any list that holds it.
			return RetObj;
		}
			
		/// <summary>
		/// The owning list is cast to DF_ActiveDelivery_Adv, so any other IList in m_list throws an
		/// InvalidCastException here.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			// m_list is null for a delivery that is not in a list, was removed or cleared, is a
			// clone, or has just been deserialized. In that case nothing is sent. Once forwarded,
			// the event still passes the list's gate, so it is dropped between BeginInit and the
			// matching EndInit.
			if (m_list != null)
				((DF_ActiveDelivery_Adv) m_list).InvokeOnListChanged( e );
		}
	}
}

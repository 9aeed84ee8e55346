/*
 * Extends Silo with the mixsilo row: outlet, mixture, the three level sensors with their
 * priorities, contents and order amounts, and links to section and pen. The row constructor fills
 * the fields it receives and sets MixsiloId on the base; the alternative silo, the two
 * return-outlet distances and the three sensor logic ids are not among its parameters and stay 0
 * until their setters run. clone hides Silo.clone with new and casts its result, and cloneMixSilo
 * forwards to it.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// A mixing silo of a multiphase plant (table mixsilo), a Silo: its stock, limits and batches
	/// stand in the silo table under the row MixsiloId + 100, which the load statements copy onto
	/// the Silo members.
	/// </summary>
	[Serializable()]
	public class MP_Mixsilo : Silo
	{
		private int outletId;
		private double percentOfDailyQuantity;
		private int mixtureId;
		/// <summary>
		/// Empty for a default-constructed silo; the row constructor copies dbMultiphaseMixtureId
		/// as given, null included.
		/// </summary>
		private string multiphaseMixtureId = "";
		private int numberOfOrdersWaiting;
		private int mixsiloTopSensorPriority;
		/// <summary>
		/// Top, middle and bottom sensors each carry a priority, a content and an order amount in
		/// separate fields, not in an array, so code that walks the sensors must name each one.
		/// </summary>
		private int mixsiloMiddleSensorPriority;
		private int mixsiloBottomSensorPriority;
		private double mixsiloTopSensorContentKg;
		private double mixsiloMiddleSensorContentKg;
		private double mixsiloBottomSensorContentKg;
		private double orderAmountKgTopSensor;
		private double orderAmountKgMiddleSensor;
		private double orderAmountKgBottomSensor;
		private int sectionId;
		private int penPcid;
		private int alternativeMixsiloId;
		/// <summary>
		/// One distance per delivery plant, so code picks the field by plant rather than by index.
		/// </summary>
		private int dF_DistanceToReturnOutletDeliveryPlantOne;
		private int dF_DistanceToReturnOutletDeliveryPlantTwo;
		private int sensorTopDigitalInLogicId;
		private int sensorMiddleDigitalInLogicId;
		private int sensorBottomDigitalInLogicId;

		public MP_Mixsilo()
		{
		}

		/// <summary>
		/// Parameters arrive in column order; dbMixsiloId goes to the base member, the rest to
		/// fields of this class.
		/// </summary>
		public MP_Mixsilo(int dbMixsiloId, int dbOutletId, double dbPercentOfDailyQuantity, int dbMixtureId, string dbMultiphaseMixtureId, int dbNumberOfOrdersWaiting, int dbMixsiloTopSensorPriority, int dbMixsiloMiddleSensorPriority, int dbMixsiloBottomSensorPriority, double dbMixsiloTopSensorContentKg, double dbMixsiloMiddleSensorContentKg, double dbMixsiloBottomSensorContentKg, double dbOrderAmountKgTopSensor, double dbOrderAmountKgMiddleSensor, double dbOrderAmountKgBottomSensor, int dbSectionId, int dbPenPcid)
		{
			// MixsiloId belongs to Silo and is set through its property; this class keeps no copy
			// of it.
			MixsiloId = dbMixsiloId;
			outletId = dbOutletId;
			percentOfDailyQuantity = dbPercentOfDailyQuantity;
			mixtureId = dbMixtureId;
			multiphaseMixtureId = dbMultiphaseMixtureId;
			numberOfOrdersWaiting = dbNumberOfOrdersWaiting;
			mixsiloTopSensorPriority = dbMixsiloTopSensorPriority;
			mixsiloMiddleSensorPriority = dbMixsiloMiddleSensorPriority;
			mixsiloBottomSensorPriority = dbMixsiloBottomSensorPriority;
			mixsiloTopSensorContentKg = dbMixsiloTopSensorContentKg;
			mixsiloMiddleSensorContentKg = dbMixsiloMiddleSensorContentKg;
			mixsiloBottomSensorContentKg = dbMixsiloBottomSensorContentKg;
			orderAmountKgTopSensor = dbOrderAmountKgTopSensor;
			orderAmountKgMiddleSensor = dbOrderAmountKgMiddleSensor;
			orderAmountKgBottomSensor = dbOrderAmountKgBottomSensor;
			sectionId = dbSectionId;
			penPcid = dbPenPcid;
		}

		/// <summary>
		/// Runs the hiding clone below, not Silo.clone, because this is statically an MP_Mixsilo;
		/// it returns the same shallow copy.
		/// </summary>
		public MP_Mixsilo cloneMixSilo()
		{
			return this.clone();
		}

		public int OutletId
		{
			get { return outletId; }
			set { outletId = value; }
		}

		public double PercentOfDailyQuantity
		{
			get { return percentOfDailyQuantity; }
			set { percentOfDailyQuantity = value; }
		}

		public int MixtureId
		{
			get { return mixtureId; }
			set { mixtureId = value; }
		}

		public string MultiphaseMixtureId
		{
			get { return multiphaseMixtureId; }
			set { multiphaseMixtureId = value; }
		}

		public int NumberOfOrdersWaiting
		{
			get { return numberOfOrdersWaiting; }
			set { numberOfOrdersWaiting = value; }
		}

		public int MixsiloTopSensorPriority
		{
			get { return mixsiloTopSensorPriority; }
			set { mixsiloTopSensorPriority = value; }
		}

		public int MixsiloMiddleSensorPriority
		{
			get { return mixsiloMiddleSensorPriority; }
			set { mixsiloMiddleSensorPriority = value; }
		}

		public int MixsiloBottomSensorPriority
		{
			get { return mixsiloBottomSensorPriority; }
			set { mixsiloBottomSensorPriority = value; }
		}

		public double MixsiloTopSensorContentKg
		{
			get { return mixsiloTopSensorContentKg; }
			set { mixsiloTopSensorContentKg = value; }
		}

		public double MixsiloMiddleSensorContentKg
		{
			get { return mixsiloMiddleSensorContentKg; }
			set { mixsiloMiddleSensorContentKg = value; }
		}

		public double MixsiloBottomSensorContentKg
		{
			get { return mixsiloBottomSensorContentKg; }
			set { mixsiloBottomSensorContentKg = value; }
		}

		public double OrderAmountKgTopSensor
		{
			get { return orderAmountKgTopSensor; }
			set { orderAmountKgTopSensor = value; }
		}

		public double OrderAmountKgMiddleSensor
		{
			get { return orderAmountKgMiddleSensor; }
			set { orderAmountKgMiddleSensor = value; }
		}

		public double OrderAmountKgBottomSensor
		{
			get { return orderAmountKgBottomSensor; }
			set { orderAmountKgBottomSensor = value; }
		}

		public int SectionId
		{
			get { return sectionId; }
			set { sectionId = value; }
		}

		public int PenPcid
		{
			get { return penPcid; }
			set { penPcid = value; }
		}

		public int AlternativeMixsiloId
		{
			get { return alternativeMixsiloId; }
			set { alternativeMixsiloId = value; }
		}

		public int DF_DistanceToReturnOutletDeliveryPlantOne
		{
			get { return dF_DistanceToReturnOutletDeliveryPlantOne; }
			set { dF_DistanceToReturnOutletDeliveryPlantOne = value; }
		}

		public int DF_DistanceToReturnOutletDeliveryPlantTwo
		{
			get { return dF_DistanceToReturnOutletDeliveryPlantTwo; }
			set { dF_DistanceToReturnOutletDeliveryPlantTwo = value; }
		}

		public int SensorTopDigitalInLogicId
		{
			get { return sensorTopDigitalInLogicId; }
			set { sensorTopDigitalInLogicId = value; }
		}

		public int SensorMiddleDigitalInLogicId
		{
			get { return sensorMiddleDigitalInLogicId; }
			set { sensorMiddleDigitalInLogicId = value; }
		}

		public int SensorBottomDigitalInLogicId
		{
			get { return sensorBottomDigitalInLogicId; }
			set { sensorBottomDigitalInLogicId = value; }
		}

		/// <summary>
		/// Returns a shallow copy of this instance: lists and referenced objects are shared.
		/// </summary>
		public new MP_Mixsilo clone()
		{
			// Calling clone through a Silo-typed reference runs Silo.clone instead, since new
			// hides rather than overrides; the cast throws InvalidCastException if Silo.clone
			// returns an object that is not an MP_Mixsilo.
			return (MP_Mixsilo)base.clone();
		}

		/// <summary>
		/// Does nothing beyond chaining, so restoring the fields of this class rests entirely on
		/// the Silo serialization constructor.
		/// </summary>
		public MP_Mixsilo(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}

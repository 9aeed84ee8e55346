using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// A feed hopper under a mixsilo of a dry-feed delivery plant (table feedhopper). It was taared
	/// at two analog speeds (TaringLow/High...): getCalculatedAmountPrRound and
	/// getCalculatedAmountPrMin give the amount at another speed on the straight line through them.
	/// </summary>
	[Serializable()]
	public class DF_Feedhopper
	{
		private int id;
		private int deliveryPlantId;
		private int discCountToZeroPoint;
		private bool isRunning;
		private long lastStopped;
		private double amountInKgPrRound;
		private long startPulseValue;
		private long stopPulseValue;
		private long totalPulseCount;
		private int taringLowAnalogPercent;
		private double taringLowAnalogAmount;
		private int taringHighAnalogPercent;
		private double taringHighAnalogAmount;
		private double amountInKgPrMin;
		private int analogFeedhopperSpeedInPercent;
		private double taringLowAnalogAmountPrMin;
		private double taringHighAnalogAmountPrMin;
		private FEEDHOPPER_RUNNING_AS runningAs;

		[NonSerialized()]
		internal IList m_list;

		public DF_Feedhopper()
		{
		}

		public DF_Feedhopper(int dbId, int dbDeliveryPlantId, int dbDiscCountToZeroPoint, int dbIsRunning, long dbLastStopped, double dbAmountInKgPrRound, long dbStartPulseValue, long dbStopPulseValue, long dbTotalPulseCount, int dbTaringLowAnalogPercent, double dbTaringLowAnalogAmount, int dbTaringHighAnalogPercent, double dbTaringHighAnalogAmount, double dbAmountInKgPrMin, int dbAnalogFeedhopperSpeedInPercent, double dbTaringLowAnalogAmountPrMin, double dbTaringHighAnalogAmountPrMin, int dbRunningAs)
		{
			id = dbId;
			deliveryPlantId = dbDeliveryPlantId;
			discCountToZeroPoint = dbDiscCountToZeroPoint;
			isRunning = dbIsRunning != 0;
			lastStopped = dbLastStopped;
			amountInKgPrRound = dbAmountInKgPrRound;
			startPulseValue = dbStartPulseValue;
			stopPulseValue = dbStopPulseValue;
			totalPulseCount = dbTotalPulseCount;
			taringLowAnalogPercent = dbTaringLowAnalogPercent;
			taringLowAnalogAmount = dbTaringLowAnalogAmount;
			taringHighAnalogPercent = dbTaringHighAnalogPercent;
			taringHighAnalogAmount = dbTaringHighAnalogAmount;
			amountInKgPrMin = dbAmountInKgPrMin;
			analogFeedhopperSpeedInPercent = dbAnalogFeedhopperSpeedInPercent;
			taringLowAnalogAmountPrMin = dbTaringLowAnalogAmountPrMin;
			taringHighAnalogAmountPrMin = dbTaringHighAnalogAmountPrMin;
			runningAs = (FEEDHOPPER_RUNNING_AS)dbRunningAs;
		}

		/// <summary>
		/// Key of the hopper in the holder: delivery plant id, a hyphen, then hopper id, e.g. "1-4".
		/// </summary>
		public string UniqueKey
		{
			get { return "" + deliveryPlantId + "-" + id; }
		}

		/// <summary>
		/// Kg per round at the given analog speed, on the line through the two taring points.
		/// Without two distinct taring speeds the stored AmountInKgPrRound is returned.
		/// </summary>
		public double getCalculatedAmountPrRound(int analogSpeedInPercent)
		{
			return interpolate(analogSpeedInPercent, taringLowAnalogAmount, taringHighAnalogAmount, amountInKgPrRound);
		}

		/// <summary>
		/// Kg per minute at the given analog speed, on the line through the two taring points.
		/// Without two distinct taring speeds the stored AmountInKgPrMin is returned.
		/// </summary>
		public double getCalculatedAmountPrMin(int analogSpeedInPercent)
		{
			return interpolate(analogSpeedInPercent, taringLowAnalogAmountPrMin, taringHighAnalogAmountPrMin, amountInKgPrMin);
		}

		private double interpolate(int analogSpeedInPercent, double lowAmount, double highAmount, double storedAmount)
		{
			if (taringHighAnalogPercent == taringLowAnalogPercent)
			{
				return storedAmount;
			}
			return lowAmount + (analogSpeedInPercent - taringLowAnalogPercent) * (highAmount - lowAmount) / (taringHighAnalogPercent - taringLowAnalogPercent);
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

		public int DiscCountToZeroPoint
		{
			get { return discCountToZeroPoint; }
			set { discCountToZeroPoint = value; }
		}

		public bool IsRunning
		{
			get { return isRunning; }
			set { isRunning = value; }
		}

		public long LastStopped
		{
			get { return lastStopped; }
			set { lastStopped = value; }
		}

		public double AmountInKgPrRound
		{
			get { return amountInKgPrRound; }
			set { amountInKgPrRound = value; }
		}

		public long StartPulseValue
		{
			get { return startPulseValue; }
			set { startPulseValue = value; }
		}

		public long StopPulseValue
		{
			get { return stopPulseValue; }
			set { stopPulseValue = value; }
		}

		public long TotalPulseCount
		{
			get { return totalPulseCount; }
			set { totalPulseCount = value; }
		}

		public int TaringLowAnalogPercent
		{
			get { return taringLowAnalogPercent; }
			set { taringLowAnalogPercent = value; }
		}

		public double TaringLowAnalogAmount
		{
			get { return taringLowAnalogAmount; }
			set { taringLowAnalogAmount = value; }
		}

		public int TaringHighAnalogPercent
		{
			get { return taringHighAnalogPercent; }
			set { taringHighAnalogPercent = value; }
		}

		public double TaringHighAnalogAmount
		{
			get { return taringHighAnalogAmount; }
			set { taringHighAnalogAmount = value; }
		}

		public double AmountInKgPrMin
		{
			get { return amountInKgPrMin; }
			set { amountInKgPrMin = value; }
		}

		public int AnalogFeedhopperSpeedInPercent
		{
			get { return analogFeedhopperSpeedInPercent; }
			set { analogFeedhopperSpeedInPercent = value; }
		}

		public double TaringLowAnalogAmountPrMin
		{
			get { return taringLowAnalogAmountPrMin; }
			set { taringLowAnalogAmountPrMin = value; }
		}

		public double TaringHighAnalogAmountPrMin
		{
			get { return taringHighAnalogAmountPrMin; }
			set { taringHighAnalogAmountPrMin = value; }
		}

		public FEEDHOPPER_RUNNING_AS RunningAs
		{
			get { return runningAs; }
			set { runningAs = value; }
		}

		/// <summary>
		/// Returns a shallow copy of this instance: lists and referenced objects are shared.
		/// </summary>
		public DF_Feedhopper clone()
		{
			DF_Feedhopper copy = (DF_Feedhopper)this.MemberwiseClone();
			copy.m_list = null;
			return copy;
		}
	}
}

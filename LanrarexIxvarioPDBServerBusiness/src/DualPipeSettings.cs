/*
 * Carries the four dual pipe timing and speed values as ints, set from a database row by the
 * positional constructor or restored through SerializationHelper by the ISerializable pair.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Settings of the dual pipe distribution (table dualpipesettings), times in seconds.
	/// </summary>
	[Serializable()]
	public class DualPipeSettings : ISerializable
	{
		private int pumpStartUpTime;
		private int pumpSpeedIncreasementInPercent;
		private int recirculationTimeAtMaxPumpSpeed;
		private int adjustPumpToDistributionSpeedTime;

		/// <summary>
		/// Leaves every value at 0 until a row or a stream fills it.
		/// </summary>
		public DualPipeSettings()
		{
		}

		/// <summary>
		/// Argument order matches the field order; all four are int, so the compiler cannot catch
		/// swapped arguments.
		/// </summary>
		public DualPipeSettings(int dbPumpStartUpTime, int dbPumpSpeedIncreasementInPercent, int dbRecirculationTimeAtMaxPumpSpeed, int dbAdjustPumpToDistributionSpeedTime)
		{
			pumpStartUpTime = dbPumpStartUpTime;
			pumpSpeedIncreasementInPercent = dbPumpSpeedIncreasementInPercent;
			recirculationTimeAtMaxPumpSpeed = dbRecirculationTimeAtMaxPumpSpeed;
			adjustPumpToDistributionSpeedTime = dbAdjustPumpToDistributionSpeedTime;
		}

		public int PumpStartUpTime
		{
			get { return pumpStartUpTime; }
			set { pumpStartUpTime = value; }
		}

		public int PumpSpeedIncreasementInPercent
		{
			get { return pumpSpeedIncreasementInPercent; }
			set { pumpSpeedIncreasementInPercent = value; }
		}

		public int RecirculationTimeAtMaxPumpSpeed
		{
			get { return recirculationTimeAtMaxPumpSpeed; }
			set { recirculationTimeAtMaxPumpSpeed = value; }
		}

		public int AdjustPumpToDistributionSpeedTime
		{
			get { return adjustPumpToDistributionSpeedTime; }
			set { adjustPumpToDistributionSpeedTime = value; }
		}

		/// <summary>
		/// Needed for ISerializable deserialization; it and GetObjectData both pass this instance
		/// to SerializationHelper.
		/// </summary>
		public DualPipeSettings(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}

/*
 * TaskSchedule is a settings record of timing values and a mixing speed. It is filled by its
 * constructor or setters, with no checks or derived values, and sent through ISerializable, where
 * both directions hand the whole object to SerializationHelper.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// The task schedule (table taskschedule): update intervals of the measurements and the
	/// mixing of the tanks.
	/// </summary>
	[Serializable()]
	public class TaskSchedule : ISerializable
	{
		private int updateIntervalPh;
		private int updateIntervalTemperature;
		private int updateIntervalWaterUsage;
		private int mixingInterval;
		private int mixingTime;
		private int mixingTanks;
		/// <summary>
		/// The one field that is not an int. The constructor and setter store it as given.
		/// </summary>
		private AgitatorSpeed mixingSpeed;

		/// <summary>
		/// Leaves every interval and time at 0, with mixingSpeed at its type's default.
		/// </summary>
		public TaskSchedule()
		{
		}

		/// <summary>
		/// Six ints followed by the speed. The ints are all the same type, so callers must keep
		/// their order exact or values land in the wrong setting without any compile error.
		/// </summary>
		public TaskSchedule(int dbUpdateIntervalPh, int dbUpdateIntervalTemperature, int dbUpdateIntervalWaterUsage, int dbMixingInterval, int dbMixingTime, int dbMixingTanks, AgitatorSpeed dbMixingSpeed)
		{
			updateIntervalPh = dbUpdateIntervalPh;
			updateIntervalTemperature = dbUpdateIntervalTemperature;
			updateIntervalWaterUsage = dbUpdateIntervalWaterUsage;
			mixingInterval = dbMixingInterval;
			mixingTime = dbMixingTime;
			mixingTanks = dbMixingTanks;
			mixingSpeed = dbMixingSpeed;
		}

		public int UpdateIntervalPh
		{
			get { return updateIntervalPh; }
			set { updateIntervalPh = value; }
		}

		public int UpdateIntervalTemperature
		{
			get { return updateIntervalTemperature; }
			set { updateIntervalTemperature = value; }
		}

		public int UpdateIntervalWaterUsage
		{
			get { return updateIntervalWaterUsage; }
			set { updateIntervalWaterUsage = value; }
		}

		public int MixingInterval
		{
			get { return mixingInterval; }
			set { mixingInterval = value; }
		}

		public int MixingTime
		{
			get { return mixingTime; }
			set { mixingTime = value; }
		}

		public int MixingTanks
		{
			get { return mixingTanks; }
			set { mixingTanks = value; }
		}

		public AgitatorSpeed MixingSpeed
		{
			get { return mixingSpeed; }
			set { mixingSpeed = value; }
		}

		/// <summary>
		/// No field has an initializer, so the deserialized values all come from
		/// SerializationHelper.
		/// </summary>
		public TaskSchedule(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}

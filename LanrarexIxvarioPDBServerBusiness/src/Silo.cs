/*
 * Silo is a serializable silo record. Its scalar settings come from the database constructor,
 * while its two batch lists start empty and are filled through the BatchAL and AllBatchesAL
 * properties. clone gives a shallow copy with m_list cleared. Writing and reading go through
 * SerializationHelper in the ISerializable members.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// A component silo (table silo). BatchAL holds the open batches of the silo, AllBatchesAL every
	/// batch taken into it; the batch holder keeps both. LogicIOSiloAlarmIn is the logic id of the
	/// alarm input (22300 + Id).
	/// </summary>
	[Serializable()]
	public class Silo : ISerializable
	{
		private int id;
		private string name = "";
		private double alarmLimit;
		private double maxLimit;
		private double actualContentKg;
		private double totalConsumption;
		private int pcId;
		private int scaleId;
		private double dailyUseOfComponent;
		private double useSinceLastMidnightCalculation;
		private int intakeAtPcId;
		private int intakeAtScaleId;
		private int mixsiloId;
		/// <summary>
		/// Each new Silo gets its own two empty lists, under the deserialization constructor too,
		/// since field initializers run there before SerializationHelper.
		/// </summary>
		private ArrayList batchAL = new ArrayList();
		private ArrayList allBatchesAL = new ArrayList();
		/// <summary>
		/// Not set by the database constructor, so it reads 0 until assigned.
		/// </summary>
		private int logicIOSiloAlarmIn;

		/// <summary>
		/// Not serialized and cleared by clone, so only the original object keeps this reference.
		/// </summary>
		[NonSerialized()]
		internal IList m_list;

		public Silo()
		{
		}

		/// <summary>
		/// The batch lists and LogicIOSiloAlarmIn are not parameters here.
		/// </summary>
		public Silo(int dbId, string dbName, double dbAlarmLimit, double dbMaxLimit, double dbActualContentKg, double dbTotalConsumption, int dbPcId, int dbScaleId, double dbDailyUseOfComponent, double dbUseSinceLastMidnightCalculation, int dbIntakeAtPcId, int dbIntakeAtScaleId, int dbMixsiloId)
		{
			id = dbId;
			name = dbName;
			alarmLimit = dbAlarmLimit;
			maxLimit = dbMaxLimit;
			actualContentKg = dbActualContentKg;
			totalConsumption = dbTotalConsumption;
			pcId = dbPcId;
			scaleId = dbScaleId;
			dailyUseOfComponent = dbDailyUseOfComponent;
			useSinceLastMidnightCalculation = dbUseSinceLastMidnightCalculation;
			intakeAtPcId = dbIntakeAtPcId;
			intakeAtScaleId = dbIntakeAtScaleId;
			mixsiloId = dbMixsiloId;
		}

		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public double AlarmLimit
		{
			get { return alarmLimit; }
			set { alarmLimit = value; }
		}

		public double MaxLimit
		{
			get { return maxLimit; }
			set { maxLimit = value; }
		}

		public double ActualContentKg
		{
			get { return actualContentKg; }
			set { actualContentKg = value; }
		}

		public double TotalConsumption
		{
			get { return totalConsumption; }
			set { totalConsumption = value; }
		}

		public int PcId
		{
			get { return pcId; }
			set { pcId = value; }
		}

		public int ScaleId
		{
			get { return scaleId; }
			set { scaleId = value; }
		}

		public double DailyUseOfComponent
		{
			get { return dailyUseOfComponent; }
			set { dailyUseOfComponent = value; }
		}

		public double UseSinceLastMidnightCalculation
		{
			get { return useSinceLastMidnightCalculation; }
			set { useSinceLastMidnightCalculation = value; }
		}

		public int IntakeAtPcId
		{
			get { return intakeAtPcId; }
			set { intakeAtPcId = value; }
		}

		public int IntakeAtScaleId
		{
			get { return intakeAtScaleId; }
			set { intakeAtScaleId = value; }
		}

		public int MixsiloId
		{
			get { return mixsiloId; }
			set { mixsiloId = value; }
		}

		public ArrayList BatchAL
		{
			get { return batchAL; }
			// Replaces the list object rather than its contents. Other holders of the old
			// ArrayList keep seeing the old list, and a null assigned here is stored.
			set { batchAL = value; }
		}

		public ArrayList AllBatchesAL
		{
			get { return allBatchesAL; }
			set { allBatchesAL = value; }
		}

		public int LogicIOSiloAlarmIn
		{
			get { return logicIOSiloAlarmIn; }
			set { logicIOSiloAlarmIn = value; }
		}

		/// <summary>
		/// Returns a shallow copy of this instance: lists and referenced objects are shared.
		/// </summary>
		public Silo clone()
		{
			// batchAL and allBatchesAL are copied as references. A batch added to the copy's
			// BatchAL therefore also appears in this silo's BatchAL unless new lists are assigned
			// to the copy.
			Silo copy = (Silo)this.MemberwiseClone();
			copy.m_list = null;
			return copy;
		}

		public Silo(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}

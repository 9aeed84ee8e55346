using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// One point of a feeding curve (table curvepoint): at day DayNo or weight Weight the pen gets
	/// KgPerDay of the mixes Mix1..Mix4, PercentMix1 of mix 1 and PercentMix2 (100 - PercentMix1,
	/// set by the curve holder) of mix 2. AverageIncreasePrDay is the gram gain per day from the
	/// previous point, also set by the holder.
	/// </summary>
	[Serializable()]
	public class CurvePoint : ISerializable
	{
		private int id;
		private int pointNo;
		private int mix1;
		private int mix2;
		private int mix3;
		private int mix4;
		private int dayNo;
		private double weight;
		private double kgPerDay;
		private int percentMix1;
		private int fK_Curve_ID;
		private double kgPerDayPiglet;
		private int multiphaseMixId;
		private long datoTid;
		private int percentMix2;
		private int averageIncreasePrDay;

		[NonSerialized()]
		internal IList m_list;

		public CurvePoint()
		{
		}

		public CurvePoint(int dbId, int dbPointNo, int dbMix1, int dbMix2, int dbMix3, int dbMix4, int dbDayNo, double dbWeight, double dbKgPerDay, int dbPercentMix1, int dbFK_Curve_ID, double dbKgPerDayPiglet, int dbMultiphaseMixId, long dbDatoTid)
		{
			id = dbId;
			pointNo = dbPointNo;
			mix1 = dbMix1;
			mix2 = dbMix2;
			mix3 = dbMix3;
			mix4 = dbMix4;
			dayNo = dbDayNo;
			weight = dbWeight;
			kgPerDay = dbKgPerDay;
			percentMix1 = dbPercentMix1;
			fK_Curve_ID = dbFK_Curve_ID;
			kgPerDayPiglet = dbKgPerDayPiglet;
			multiphaseMixId = dbMultiphaseMixId;
			datoTid = dbDatoTid;
		}

		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public int PointNo
		{
			get { return pointNo; }
			set { pointNo = value; }
		}

		public int Mix1
		{
			get { return mix1; }
			set { mix1 = value; }
		}

		public int Mix2
		{
			get { return mix2; }
			set { mix2 = value; }
		}

		public int Mix3
		{
			get { return mix3; }
			set { mix3 = value; }
		}

		public int Mix4
		{
			get { return mix4; }
			set { mix4 = value; }
		}

		public int DayNo
		{
			get { return dayNo; }
			set { dayNo = value; }
		}

		public double Weight
		{
			get { return weight; }
			set { weight = value; }
		}

		public double KgPerDay
		{
			get { return kgPerDay; }
			set { kgPerDay = value; }
		}

		public int PercentMix1
		{
			get { return percentMix1; }
			set { percentMix1 = value; }
		}

		public int FK_Curve_ID
		{
			get { return fK_Curve_ID; }
			set { fK_Curve_ID = value; }
		}

		public double KgPerDayPiglet
		{
			get { return kgPerDayPiglet; }
			set { kgPerDayPiglet = value; }
		}

		public int MultiphaseMixId
		{
			get { return multiphaseMixId; }
			set { multiphaseMixId = value; }
		}

		public long DatoTid
		{
			get { return datoTid; }
			set { datoTid = value; }
		}

		public int PercentMix2
		{
			get { return percentMix2; }
			set { percentMix2 = value; }
		}

		public int AverageIncreasePrDay
		{
			get { return averageIncreasePrDay; }
			set { averageIncreasePrDay = value; }
		}

		/// <summary>
		/// Returns a shallow copy of this instance: lists and referenced objects are shared.
		/// </summary>
		public CurvePoint clone()
		{
			CurvePoint copy = (CurvePoint)this.MemberwiseClone();
			copy.m_list = null;
			return copy;
		}

		public CurvePoint(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}

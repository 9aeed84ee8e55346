/*
 * Data holder for a feeding curve and its points, serialized through ISerializable via
 * SerializationHelper. The database-style constructor converts stored ints into the curve enums.
 * clone gives a memberwise copy.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// A feeding curve (table curve). CurvePointHT holds its CurvePoint objects keyed by PointNo;
	/// the curve holder fills it.
	/// </summary>
	[Serializable()]
	public class Curve : ISerializable
	{
		private int id;
		/// <summary>
		/// Starts as an empty string rather than null when the default constructor is used.
		/// </summary>
		private string name = "";
		private CURVE_REG_TYPE regType;
		private CURVE_QUANTITY_AMOUNT quantityAmount;
		private CURVE_USE use;
		private CURVE_FEEDING_TYPE feedingType;
		private double startWeight_GUI;
		private double endWeight_GUI;
		private double dailyWeight_GUI;
		private int daysBetweenPoints_GUI;
		private int basicCurve_GUI;
		/// <summary>
		/// A long, as it comes from the database constructor.
		/// </summary>
		private long datoTid;
		/// <summary>
		/// Starts empty, and the database constructor leaves it empty.
		/// </summary>
		private Hashtable curvePointHT = new Hashtable();

		public Curve()
		{
		}

		/// <summary>
		/// Casting an int to an enum does not check it, so a stored value with no named member
		/// becomes an unnamed enum value rather than an error.
		/// </summary>
		public Curve(int dbId, string dbName, int dbRegType, int dbQuantityAmount, int dbUse, int dbFeedingType, double dbStartWeight_GUI, double dbEndWeight_GUI, double dbDailyWeight_GUI, int dbDaysBetweenPoints_GUI, int dbBasicCurve_GUI, long dbDatoTid)
		{
			id = dbId;
			name = dbName;
			regType = (CURVE_REG_TYPE)dbRegType;
			quantityAmount = (CURVE_QUANTITY_AMOUNT)dbQuantityAmount;
			use = (CURVE_USE)dbUse;
			feedingType = (CURVE_FEEDING_TYPE)dbFeedingType;
			startWeight_GUI = dbStartWeight_GUI;
			endWeight_GUI = dbEndWeight_GUI;
			dailyWeight_GUI = dbDailyWeight_GUI;
			daysBetweenPoints_GUI = dbDaysBetweenPoints_GUI;
			basicCurve_GUI = dbBasicCurve_GUI;
			datoTid = dbDatoTid;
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

		public CURVE_REG_TYPE RegType
		{
			get { return regType; }
			set { regType = value; }
		}

		public CURVE_QUANTITY_AMOUNT QuantityAmount
		{
			get { return quantityAmount; }
			set { quantityAmount = value; }
		}

		public CURVE_USE Use
		{
			get { return use; }
			set { use = value; }
		}

		public CURVE_FEEDING_TYPE FeedingType
		{
			get { return feedingType; }
			set { feedingType = value; }
		}

		public double StartWeight_GUI
		{
			get { return startWeight_GUI; }
			set { startWeight_GUI = value; }
		}

		public double EndWeight_GUI
		{
			get { return endWeight_GUI; }
			set { endWeight_GUI = value; }
		}

		public double DailyWeight_GUI
		{
			get { return dailyWeight_GUI; }
			set { dailyWeight_GUI = value; }
		}

		public int DaysBetweenPoints_GUI
		{
			get { return daysBetweenPoints_GUI; }
			set { daysBetweenPoints_GUI = value; }
		}

		public int BasicCurve_GUI
		{
			get { return basicCurve_GUI; }
			set { basicCurve_GUI = value; }
		}

		public long DatoTid
		{
			get { return datoTid; }
			set { datoTid = value; }
		}

		public Hashtable CurvePointHT
		{
			get { return curvePointHT; }
			set { curvePointHT = value; }
		}

		/// <summary>
		/// Returns a shallow copy of this instance: lists and referenced objects are shared.
		/// </summary>
		public Curve clone()
		{
			// The clone shares the same CurvePointHT object as the original, so adding or removing
			// a point through either one changes both.
			return (Curve)this.MemberwiseClone();
		}

		/// <summary>
		/// The special constructor that ISerializable deserialization calls; it fills this instance
		/// through SerializationHelper.
		/// </summary>
		public Curve(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Writes this instance into info through SerializationHelper, the counterpart of the
		/// constructor above.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}

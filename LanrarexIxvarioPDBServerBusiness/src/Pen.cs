/*
 * Holds one pen's record: tracking ids, operator and timestamp fields, feeding figures, valve,
 * section, group and curve links, plus a table of Sow objects keyed by sow id. Each property
 * setter checks its value against a fixed range and either throws DataValidatingException or
 * clamps it, and most getters recheck the stored field, so a bad value also surfaces when it is
 * read. When m_list is set, every setter except SowHT's raises an ItemChanged notification through
 * the owning PenList_Adv at this pen's index. The two field-setting constructors differ only in
 * taking DateTimes and the enum, or raw ticks and an int. clone copies through the getters and
 * deep-copies the sows, and serialization is handed to SerializationHelper.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Serializable plus ISerializable makes the formatter call GetObjectData and the
	/// (SerializationInfo, StreamingContext) constructor, and m_list is marked NonSerialized so the
	/// formatter does not write it to the stream.
	/// </summary>
	[Serializable()]
	public class Pen : ISerializable
	{
		/// <summary>
		/// The fields themselves carry no checks; all range rules live in the properties, and the
		/// shown code writes these fields only through those properties.
		/// </summary>
		private int tid;
		private int recStatus;
		private int prevtID;
		private int nexttID;
		private int oprAf;
		private DateTime oprDatoTid;
		private int retAf;
		private DateTime retDatoTid;
		private int id;
		private int pcid;
		/// <summary>
		/// Starts empty so Name returns a string rather than null for a pen made with the
		/// parameterless constructor.
		/// </summary>
		private string name = "";
		private int days;
		private double weight;
		private int noOfSows;
		private int noOfPigs;
		private int mixture;
		/// <summary>
		/// Defaults to '!', one of the three characters the Deviation getter accepts, so this field
		/// reads without throwing on a freshly built pen.
		/// </summary>
		private char deviation = '!';
		private int deviationDays;
		private int deviationPercent;
		private double distributionQuantityKg;
		private double percentOfMaxDailyQuantity;
		private int penDays;
		private double summation;
		private double fixedQuantity;
		private FEEDINGVALVE_STATUS valveStatus;
		private int feedingValve_Id;
		private int section_Id;
		private int section_tID;
		private int group_ID;
		private int curve_ID;
		private string multiphaseMixture = "";
		private int prevGroupId;
		/// <summary>
		/// Sows of this pen, keyed by SowId in clone; it is allocated in the parameterless
		/// constructor and both field-setting constructors, and it is handed out by reference
		/// through SowHT.
		/// </summary>
		private Hashtable sowHT;

		/// <summary>
		/// Leaves every numeric field at 0 and both DateTimes at their default, and only allocates
		/// the sow table; values are then set through the validating properties.
		/// </summary>
		public Pen()
		{
			sowHT = new Hashtable();
		}

		/// <summary>
		/// Assigns every field through its property, so a bad argument throws
		/// DataValidatingException here, or is clamped for Days, Weight, PercentOfMaxDailyQuantity,
		/// PenDays and Summation. m_list is still null, so no list notification fires, and the sow
		/// table always starts new and empty, which clone relies on before filling it.
		/// </summary>
		public Pen(int tid, int recStatus, int prevtID, int nexttID, int oprAf, DateTime oprDatoTid,
			int retAf, DateTime retDatoTid, int id, string name, int days, double weight, int noOfSows,
			int noOfPigs, int mixture, char deviation, int deviationDays, int deviationPercent, double distributionQuantityKg,
			double percentOfMaxDailyQuantity, int penDays, double summation, double fixedQuantity, FEEDINGVALVE_STATUS valveStatus,
			int feedingValve_Id, int dbSection_Id, int dbSection_tID, int dbGroup_ID, int dbCurve_ID, string dbMultiphaseMixture, int dbPrevGroupId, int pcid)
		{
			Tid = tid;
			this.RecStatus = recStatus;
			PrevtID = prevtID;
			NexttID = nexttID;
			OprAf = oprAf;
			OprDatoTid = new DateTime();
			OprDatoTid = oprDatoTid;
			RetAf = retAf;
			RetDatoTid = new DateTime();
			RetDatoTid = retDatoTid;
			Id = id;
			Name = name;
			Days = days;
			Weight = weight;
			NoOfSows = noOfSows;
			NoOfPigs = noOfPigs;
			Mixture = mixture;
			Deviation = deviation;
			DeviationDays = deviationDays;
			DeviationPercent = deviationPercent;
			DistributionQuantityKg = distributionQuantityKg;
			PercentOfMaxDailyQuantity = percentOfMaxDailyQuantity;
			PenDays = penDays;
			Summation = summation;
			FixedQuantity = fixedQuantity;
			ValveStatus = valveStatus;
			FeedingValve_Id = feedingValve_Id;
			Section_Id = dbSection_Id;
			Section_tID = dbSection_tID;
			Group_ID = dbGroup_ID;
			Curve_ID = dbCurve_ID;
			MultiphaseMixture = dbMultiphaseMixture;
			PrevGroupId = dbPrevGroupId;
			PcId = pcid;
			sowHT = new Hashtable();
		}

		/// <summary>
		/// Database-form overload: the two timestamps arrive as tick counts and the valve status as
		/// its underlying int, and every other argument is treated exactly as in the constructor
		/// above.
		/// </summary>
		public Pen(int tid, int recStatus, int prevtID, int nexttID, int oprAf, long dbOprDatoTid,
			int retAf, long dbRetDatoTid, int id, string name, int days, double weight, int noOfSows,
			int noOfPigs, int dbMixture, char deviation, int deviationDays, int deviationPercent, double distributionQuantityKg,
			double percentOfMaxDailyQuantity, int penDays, double summation, double fixedQuantity, int valveStatus,
			int feedingValve_Id, int section_Id, int dbSection_tID, int dbGroup_ID, int dbCurve_ID, string dbMultiphaseMixture, int dbPrevGroupId, int pcid)
		{
			Tid = tid;
			this.RecStatus = recStatus;
			PrevtID = prevtID;
			NexttID = nexttID;
			OprAf = oprAf;
			// Must run before the next line: it resets the field to the default DateTime, whose
			// Ticks is 0, so the AddTicks below builds on zero.
			OprDatoTid = new DateTime();
			// Starting from 0 ticks, AddTicks yields a DateTime whose Ticks equals dbOprDatoTid;
			// for example 864000000000, one day of ticks, gives one day after the default. A
			// negative or too-large count makes AddTicks throw ArgumentOutOfRangeException.
			OprDatoTid = oprDatoTid.AddTicks(dbOprDatoTid);
			RetAf = retAf;
			RetDatoTid = new DateTime();
			// Same tick conversion as for OprDatoTid, again relying on the reset on the line
			// above.
			RetDatoTid = retDatoTid.AddTicks(dbRetDatoTid);
			Id = id;
			Name = name;
			Days = days;
			Weight = weight;
			NoOfSows = noOfSows;
			NoOfPigs = noOfPigs;
			Mixture = dbMixture;
			Deviation = deviation;
			DeviationDays = deviationDays;
			DeviationPercent = deviationPercent;
			DistributionQuantityKg = distributionQuantityKg;
			PercentOfMaxDailyQuantity = percentOfMaxDailyQuantity;
			PenDays = penDays;
			Summation = summation;
			FixedQuantity = fixedQuantity;
			// The cast accepts any int; a value that is not a named member is then rejected by the
			// ValveStatus setter's Enum.IsDefined check.
			ValveStatus = (FEEDINGVALVE_STATUS) valveStatus;
			FeedingValve_Id = feedingValve_Id;
			Section_Id = section_Id;
			Section_tID = dbSection_tID;
			Group_ID = dbGroup_ID;
			Curve_ID = dbCurve_ID;
			MultiphaseMixture = dbMultiphaseMixture;
			PrevGroupId = dbPrevGroupId;
			PcId = pcid;
			sowHT = new Hashtable();
		}

		/// <summary>
		/// Packs PcId and Id into one int. Id is limited to 0–999, so multiplying PcId by 1000
		/// keeps the two parts apart: PcId 12 and Id 345 give 12345. With PcId capped at 199, the
		/// key runs from 0 to 199999. Both values are read through the getters, so an out-of-range
		/// field throws instead of producing a key.
		/// </summary>
		public int getHashKeyForImportExportServer()
		{
			return PcId * 1000 + Id;
		}

		#region Properties

		/// <summary>
		/// Pattern shared by most properties: the setter throws before storing, so a rejected value
		/// leaves the old one in place; it then notifies the owning list, and the getter rechecks
		/// the field. The second exception argument names the property as Pen_&lt;Property&gt;.
		/// </summary>
		public int Tid
		{
			get
			{
				if (tid < 0)
				{
					throw new DataValidatingException("\nTid property less than 0.", "Pen_Tid");
				}
				return tid;
			}

			set
			{
				if (value < 0)
				{
					throw new DataValidatingException("\nTid set value less than 0. Value was " + value + ".", "Pen_Tid");
				}
				tid = value;
				// The notification is raised only after the new value is stored, so a listener
				// reading this pen at index m_list.IndexOf(this) sees the updated value.
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Only 0, 1 and 2 are accepted, both on write and on read.
		/// </summary>
		public int RecStatus
		{
			get
			{
				if (0 > recStatus || recStatus > 2)
				{
					throw new DataValidatingException("\nRecStatus property not between 0 and 2.", "Pen_RecStatus");
				}
				return recStatus;
			}

			set
			{
				if (0 > value || value > 2)
				{
					throw new DataValidatingException("\nRecStatus set value not between 0 and 2. Value was " + value + ".", "Pen_RecStatus");
				}
				recStatus = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int PrevtID
		{
			get
			{
				if (prevtID < 0)
				{
					throw new DataValidatingException("\nPrevtID property less than 0.", "Pen_PrevtID");
				}
				return prevtID;
			}

			set
			{
				if (value < 0)
				{
					throw new DataValidatingException("\nPrevtID set value less than 0. Value was " + value + ".", "Pen_PrevtID");
				}
				prevtID = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int NexttID
		{
			get
			{
				if (nexttID < 0)
				{
					throw new DataValidatingException("\nNexttID property less than 0.", "Pen_NexttID");
				}
				return nexttID;
			}

			set
			{
				if (value < 0)
				{
					throw new DataValidatingException("\nNexttID set value less than 0. Value was " + value + ".", "Pen_NexttID");
				}
				nexttID = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// OprAf and RetAf below follow the same rule: any value of 0 or more is accepted, and a
		/// negative one throws.
		/// </summary>
		public int OprAf
		{
			get
			{
				if (oprAf < 0)
				{
					throw new DataValidatingException("\nOprAf property less than 0.", "Pen_OprAf");
				}
				return oprAf;
			}

			set
			{
				if (value < 0)
				{
					throw new DataValidatingException("\nOprAf set value less than 0. Value was " + value + ".", "Pen_OprAf");
				}
				oprAf = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public DateTime OprDatoTid
		{
			get
			{
				if (0 > oprDatoTid.Hour || oprDatoTid.Hour > 23 || 0 > oprDatoTid.Minute || oprDatoTid.Minute > 59)
				{
					throw new DataValidatingException("\nOprDatoTid property not a valid DateTime objekt.", "Pen_OprDatoTid");
				}
				return oprDatoTid;
			}

			set
			{
				if (0 > value.Hour || value.Hour > 23 || 0 > value.Minute || value.Minute > 59)
				{
					throw new DataValidatingException("\nOprDatoTid set value not a valid DateTime objekt.", "Pen_OprDatoTid");
				}
				oprDatoTid = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int RetAf
		{
			get
			{
				if (retAf < 0)
				{
					throw new DataValidatingException("\nRetAf property less than 0.", "Pen_RetAf");
				}
				return retAf;
			}

			set
			{
				if (value < 0)
				{
					throw new DataValidatingException("\nRetAf set value less than 0. Value was " + value + ".", "Pen_RetAf");
				}
				retAf = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public DateTime RetDatoTid
		{
			get
			{
				if (0 > retDatoTid.Hour || retDatoTid.Hour > 23 || 0 > retDatoTid.Minute || retDatoTid.Minute > 59)
				{
					throw new DataValidatingException("\nRetDatoTid property not a valid DateTime objekt.", "Pen_RetDatoTid");
				}
				return retDatoTid;
			}

			set
			{
				if (0 > value.Hour || value.Hour > 23 || 0 > value.Minute || value.Minute > 59)
				{
					throw new DataValidatingException("\nRetDatoTid set value not a valid DateTime objekt.", "Pen_RetDatoTid");
				}
				retDatoTid = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// The 0–999 bound is what lets getHashKeyForImportExportServer place Id below PcId * 1000
		/// without collisions.
		/// </summary>
		public int Id
		{
			get
			{
				if (0 > id || id > 999)
				{
					throw new DataValidatingException("\nId property not between 0 and 999.", "Pen_Id");
				}
				return id;
			}

			set
			{
				if (0 > value || value > 999)
				{
					throw new DataValidatingException("\nId set value not between 0 and 999. Value was " + value + ".", "Pen_Id");
				}
				id = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// PcId is limited to 0–199, which bounds the import/export key at 199999.
		/// </summary>
		public int PcId
		{
			get
			{
				if (0 > pcid || pcid > 199)
				{
					throw new DataValidatingException("\nPcId property not between 0 and 199.", "Pen_PcId");
				}
				return pcid;
			}

			set
			{
				if (0 > value || value > 199)
				{
					throw new DataValidatingException("\nPcId set value not between 0 and 199. Value was " + value + ".", "Pen_PcId");
				}
				pcid = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// The getter performs no check and returns whatever the setter stored.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}

			set
			{
				// Apostrophes are removed before storing, so "Pen's row" becomes "Pens row". A
				// null value throws NullReferenceException from Replace before anything is stored.
				value = value.Replace("'", "");
				name = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}


		/// <summary>
		/// Unlike most properties, this one clamps instead of throwing on write: -5 is stored as -1
		/// and 1200 as 999, so a value set here always passes the getter's check.
		/// </summary>
		public int Days
		{
			get
			{
				if (-1 > days || days > 999)
				{
					throw new DataValidatingException("\nDays property not between -1 and 999.", "Pen_Days");
				}
				return days;
			}

			set
			{
				if (value < -1)
				{
					days = -1;
				}
				else if (value > 999)
				{
					days = 999;
				}
				else
				{
					days = value;
				}
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Clamps like Days, but with a fractional cap: 1000.5 is stored as 999.9 and -2.5 as -1.
		/// </summary>
		public double Weight
		{
			get
			{
				if (-1 > weight || weight > 999.9)
				{
					throw new DataValidatingException("\nWeight property not between -1 and 999,9.", "Pen_Weight");
				}
				return weight;
			}

			set
			{
				if (value < -1)
				{
					weight = -1;
				}
				else if (value > 999.9)
				{
					weight = 999.9;
				}
				else
				{
					weight = value;
				}
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Throws rather than clamps; -1 is the lowest accepted value, and 50 or more is rejected.
		/// </summary>
		public int NoOfSows
		{
			get
			{
				if (-1 > noOfSows || noOfSows > 49)
				{
					throw new DataValidatingException("\nNoOfSows property not between -1 and 49.", "Pen_NoOfSows");
				}
				return noOfSows;
			}

			set
			{
				if (-1 > value || value > 49)
				{
					throw new DataValidatingException("\nNoOfSows set value not between -1 and 49. Value was " + value + ".", "Pen_NoOfSows");
				}
				noOfSows = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// The same pattern with a cap of 9999.
		/// </summary>
		public int NoOfPigs
		{
			get
			{
				if (-1 > noOfPigs || noOfPigs > 9999)
				{
					throw new DataValidatingException("\nNoOfPigs property not between -1 and 9999.", "Pen_NoOfPigs");
				}
				return noOfPigs;
			}

			set
			{
				if (-1 > value || value > 9999)
				{
					throw new DataValidatingException("\nNoOfPigs set value not between -1 and 9999. Value was " + value + ".", "Pen_NoOfPigs");
				}
				noOfPigs = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Accepts -1 to 50 and throws outside that range.
		/// </summary>
		public int Mixture
		{
			get
			{
				if (-1 > mixture || mixture > 50)
				{
					throw new DataValidatingException("\nMixture property not between -1 and 50.", "Pen_Mixture");
				}
				return mixture;
			}

			set
			{
				if (-1 > value || value > 50)
				{
					throw new DataValidatingException("\nMixture set value not between -1 and 50. Value was " + value + ".", "Pen_Mixture");
				}
				mixture = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Only '!', '+' and '-' are accepted; CompareTo returning 0 means the two characters are
		/// equal.
		/// </summary>
		public char Deviation
		{
			get
			{
				if (deviation.CompareTo('!') == 0 || deviation.CompareTo('+') == 0 || deviation.CompareTo('-') == 0)
				{
					return deviation;
				}
				else
				{
					throw new DataValidatingException("\nDeviation property not a '!','+' or a '-'.", "Pen_Deviation");
				}
			}

			set
			{
				// A rejected character throws before the notification below, so the list is told
				// only about accepted changes.
				if (value.CompareTo('!') == 0 || value.CompareTo('+') == 0 || value.CompareTo('-') == 0)
				{
					deviation = value;
				}
				else
				{
					throw new DataValidatingException("\nDeviation set value not a '!','+' or a '-'. Value was " + value + ".", "Pen_Deviation");
				}
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// DeviationDays accepts -1 to 9 and DeviationPercent accepts -1 to 99; both throw outside
		/// those ranges.
		/// </summary>
		public int DeviationDays
		{
			get
			{
				if (-1 > deviationDays || deviationDays > 9)
				{
					throw new DataValidatingException("\nDeviationDays property not between -1 and 9.", "Pen_DeviationDays");
				}
				return deviationDays;
			}

			set
			{
				if (-1 > value || value > 9)
				{
					throw new DataValidatingException("\nDeviationDays set value not between -1 and 9. Value was " + value + ".", "Pen_DeviationDays");
				}
				deviationDays = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int DeviationPercent
		{
			get
			{
				if (-1 > deviationPercent || deviationPercent > 99)
				{
					throw new DataValidatingException("\nDeviationPercent property not between -1 and 99.", "Pen_DeviationPercent");
				}
				return deviationPercent;
			}

			set
			{
				if (-1 > value || value > 99)
				{
					throw new DataValidatingException("\nDeviationPercent set value not between -1 and 99. Value was " + value + ".", "Pen_DeviationPercent");
				}
				deviationPercent = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Throws outside -1 to 9999.9 instead of clamping.
		/// </summary>
		public double DistributionQuantityKg
		{
			get
			{
				if (-1 > distributionQuantityKg || distributionQuantityKg > 9999.9)
				{
					throw new DataValidatingException("\nDistributionQuantityKg property not between -1 and 9999,9.", "Pen_DistributionQuantityKg");
				}
				return distributionQuantityKg;
			}

			set
			{
				if (-1 > value || value > 9999.9)
				{
					throw new DataValidatingException("\nDistributionQuantityKg set value not between -1 and 9999,9. Value was " + value + ".", "Pen_DistributionQuantityKg");
				}
				distributionQuantityKg = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// The getter throws on an out-of-range field, but the setter clamps: 1500 is stored as
		/// 999.9 and -3 as -1.
		/// </summary>
		public double PercentOfMaxDailyQuantity
		{
			get
			{
				if (-1 > percentOfMaxDailyQuantity || percentOfMaxDailyQuantity > 999.9)
				{
					throw new DataValidatingException("\nPercentOfMaxDailyQuantity property not between -1 and 999,9.", "Pen_PercentOfMaxDailyQuantity");
				}
				return percentOfMaxDailyQuantity;
			}

			set
			{
				if (value < -1)
				{
					percentOfMaxDailyQuantity = -1;
				}
				else if (value > 999.9)
				{
					percentOfMaxDailyQuantity = 999.9;
				}
				else
				{
					percentOfMaxDailyQuantity = value;
				}
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Clamps like Days: values below -1 become -1 and values above 999 become 999.
		/// </summary>
		public int PenDays
		{
			get
			{
				if (-1 > penDays || penDays > 999)
				{
					throw new DataValidatingException("\nPenDays property not between -1 and 999.", "Pen_PenDays");
				}
				return penDays;
			}

			set
			{
				if (value < -1)
				{
					penDays = -1;
				}
				else if (value > 999)
				{
					penDays = 999;
				}
				else
				{
					penDays = value;
				}
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Clamps to the range -1 to 99999.9; for example, 123456.0 is stored as 99999.9.
		/// </summary>
		public double Summation
		{
			get
			{
				if (-1 > summation || summation > 99999.9)
				{
					throw new DataValidatingException("\nSummation property not between -1 and 99.999,9.", "Pen_Summation");
				}
				return summation;
			}

			set
			{
				if (value < -1)
				{
					summation = -1;
				}
				else if (value > 99999.9)
				{
					summation = 99999.9;
				}
				else
				{
					summation = value;
				}
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Throws rather than clamps, with a two-decimal cap of 999.99.
		/// </summary>
		public double FixedQuantity
		{
			get
			{
				if (-1 > fixedQuantity || fixedQuantity > 999.99)
				{
					throw new DataValidatingException("\nFixedQuantity property not between -1 and 999,99.", "Pen_FixedQuantity");
				}
				return fixedQuantity;
			}

			set
			{
				if (-1 > value || value > 999.99)
				{
					throw new DataValidatingException("\nFixedQuantity set value not between -1 and 999,99. Value was " + value + ".", "Pen_FixedQuantity");
				}
				fixedQuantity = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public FEEDINGVALVE_STATUS ValveStatus
		{
			get
			{
				// Enum.IsDefined accepts only values equal to a named member of
				// FEEDINGVALVE_STATUS, so an int cast from an unknown number fails here.
				if (!Enum.IsDefined(valveStatus.GetType(), valveStatus))
				{
					throw new DataValidatingException("\nValveStatus property not a valid enum.", "Pen_ValveStatus");
				}
				return valveStatus;
			}

			set
			{
				if (!Enum.IsDefined(value.GetType(), value))
				{
					throw new DataValidatingException("\nValveStatus set value not a valid enum. Value was " + value + ".", "Pen_ValveStatus");
				}
				valveStatus = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// FeedingValve_Id accepts 0 to 999; the Section_Id property below accepts 0 to 99.
		/// </summary>
		public int FeedingValve_Id
		{
			get
			{
				if (0 > feedingValve_Id || feedingValve_Id > 999)
				{
					throw new DataValidatingException("\nFeedingValve_Id property not between 0 and 999.", "Pen_FeedingValve_Id");
				}
				return feedingValve_Id;
			}

			set
			{
				if (0 > value || value > 999)
				{
					throw new DataValidatingException("\nFeedingValve_Id set value not between 0 and 999. Value was " + value + ".", "Pen_FeedingValve_Id");
				}
				feedingValve_Id = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int Section_Id
		{
			get
			{
				if (0 > section_Id || section_Id > 99)
				{
					throw new DataValidatingException("\nSection_Id property not between 0 and 99.", "Pen_Section_Id");
				}
				return section_Id;
			}

			set
			{
				if (0 > value || value > 99)
				{
					throw new DataValidatingException("\nSection_Id set value not between 0 and 99. Value was " + value + ".", "Pen_Section_Id");
				}
				section_Id = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Section_tID only has to be 0 or more.
		/// </summary>
		public int Section_tID
		{
			get
			{
				if (section_tID < 0)
				{
					throw new DataValidatingException("\nSection_tID property less than 0.", "Pen_Section_tID");
				}
				return section_tID;
			}

			set
			{
				if (value < 0)
				{
					throw new DataValidatingException("\nSection_tID set value less than 0. Value was " + value + ".", "Pen_Section_tID");
				}
				section_tID = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Curve_ID accepts 0 to 40, while Group_ID and PrevGroupId accept 0 to 999.
		/// </summary>
		public int Curve_ID
		{
			get
			{
				if (0 > curve_ID || curve_ID > 40)
				{
					throw new DataValidatingException("\nCurve_ID property not between 0 and 40.", "Pen_Curve_ID");
				}
				return curve_ID;
			}

			set
			{
				if (0 > value || value > 40)
				{
					throw new DataValidatingException("\nCurve_ID set value not between 0 and 40. Value was " + value + ".", "Pen_Curve_ID");
				}
				curve_ID = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int Group_ID
		{
			get
			{
				if (0 > group_ID || group_ID > 999)
				{
					throw new DataValidatingException("\nGroup_ID property not between 0 and 999.", "Pen_Group_ID");
				}
				return group_ID;
			}

			set
			{
				if (0 > value || value > 999)
				{
					throw new DataValidatingException("\nGroup_ID set value not between 0 and 999. Value was " + value + ".", "Pen_Group_ID");
				}
				group_ID = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Returns and replaces the table by reference, with no check and no list notification. If
		/// null is assigned, clone's enumeration throws inside its try, and the copy is returned
		/// with an empty table.
		/// </summary>
		public Hashtable SowHT
		{
			get
			{
				return sowHT;
			}

			set
			{
				sowHT = value;
			}
		}

		public string MultiphaseMixture
		{
			get
			{
				return multiphaseMixture;
			}

			set
			{
				// Apostrophes are stripped as in Name, and a null value throws
				// NullReferenceException from Replace.
				value = value.Replace("'", "");
				multiphaseMixture = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int PrevGroupId
		{
			get
			{
				if (0 > prevGroupId || prevGroupId > 999)
				{
					throw new DataValidatingException("\nPrevGroupId property not between 0 and 999.", "Pen_PrevGroupId");
				}
				return prevGroupId;
			}

			set
			{
				if (0 > value || value > 999)
				{
					throw new DataValidatingException("\nPrevGroupId set value not between 0 and 999. Value was " + value + ".", "Pen_PrevGroupId");
				}
				prevGroupId = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
		#region clone method
		/// <summary>
		/// Builds the copy through the full constructor by reading every getter, so an invalid
		/// stored field throws here, outside the try. The copy's m_list stays null, so changes to
		/// it raise no list events.
		/// </summary>
		public Pen clone()
		{
			Pen pen = new Pen(Tid, RecStatus, PrevtID, NexttID, OprAf, OprDatoTid, RetAf, RetDatoTid, Id, Name, Days, Weight, NoOfSows, NoOfPigs, Mixture, Deviation, DeviationDays, DeviationPercent, DistributionQuantityKg, PercentOfMaxDailyQuantity, PenDays, Summation, FixedQuantity, ValveStatus, FeedingValve_Id, Section_Id, Section_tID, Group_ID, Curve_ID, MultiphaseMixture, PrevGroupId, PcId);
			try
			{
				// Each sow is cloned rather than shared, and it is keyed by the copy's SowId. If
				// two entries give the same SowId, or a value is not a Sow, the exception ends the
				// loop; the sows already added stay, and the catch returns the pen without any
				// signal.
				IDictionaryEnumerator enumerator = SowHT.GetEnumerator();
				while (enumerator.MoveNext())
				{
					Sow sow = (Sow)enumerator.Value;
					Sow sowClone = sow.clone();
					pen.SowHT.Add(sowClone.SowId, sowClone);
				}
			}
			catch (Exception )
			{ }
			return pen;
		}
		#endregion


		/// <summary>
		/// Reads through the getters, so it throws DataValidatingException on any out-of-range
		/// field. It leaves out the tracking and timestamp fields, PcId and the sows, and it
		/// formats doubles with the current culture.
		/// </summary>
		public override string ToString()
		{
			return "Pens values are: Id = " + Id + ", Name = " + Name +  ", Days = " + Days +
				", Weight = " + Weight + ", NoOfSows = " + NoOfSows + ", NoOfPigs = " + NoOfPigs +
				", Mixture = " + Mixture + ", Deviation = " + Deviation + ", DeviationDays = " + DeviationDays +
				", DeviationPercent = " + DeviationPercent + ", DistributionQuantityKg = " + DistributionQuantityKg + ", PercentOfMaxDailyQuantity = " + PercentOfMaxDailyQuantity +
				", PenDays = " + PenDays + ", Summation = " + Summation + ", FixedQuantity = " + FixedQuantity +
				", ValveStatus = " + ValveStatus + ", FeedingValve_Id = " + FeedingValve_Id + ", Section_Id = " + Section_Id +
				", Section_tID = " + Section_tID + ", Group_ID = " + Group_ID + ", Curve_ID = " + Curve_ID +
				", MultiphaseMixture = " + MultiphaseMixture + ", PrevGroupId = " + PrevGroupId;
		}

		#endregion

		/// <summary>
		/// Forwards to PenList_Adv.InvokeOnListChanged. m_list must hold a PenList_Adv, because any
		/// other IList makes the cast throw InvalidCastException.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if (m_list != null)
				((PenList_Adv) m_list).InvokeOnListChanged(e);
		}

		/// <summary>
		/// The list that holds this pen, set only from within the assembly. While it is null, the
		/// setters skip notification entirely.
		/// </summary>
		[NonSerialized()]
		internal IList m_list;

		#region ISerializable Members

		/// <summary>
		/// Used by the formatter during deserialization. All restoring is handed to
		/// SerializationHelper.deserializeObject, and this constructor does not itself allocate
		/// sowHT.
		/// </summary>
		public Pen(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}
		/// <summary>
		/// Used by the formatter when serializing. It hands off to
		/// SerializationHelper.serializeObject, which has to write what deserializeObject in the
		/// constructor above reads back.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}

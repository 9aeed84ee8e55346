/*
 * Holds one log record with fixed typed fields (timestamp, entry type, group, scale, program and
 * step numbers, weight) plus five generic slots each of int, double, long, enum and string, and
 * checks many of them in both setters and getters. Every constructor assigns through the
 * properties, so an out-of-range number or an undeclared enum value throws DataValidatingException
 * during construction. When m_list is set, each setter that completes calls InvokeListChanged,
 * which forwards an ItemChanged event with this object's index to the owning LogEventList_Adv.
 * clone rebuilds a copy through the full typed constructor, and serialization is passed in both
 * directions to SerializationHelper.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// LogEvent Business Entity object.<br/>
	/// Created 12-07-2007 13:29:43
	/// </summary>
	[Serializable]
	public class LogEvent : ISerializable
	{

		/// <summary>
		/// Builds a record from already-typed values, such as those clone reads from another
		/// LogEvent. Each assignment goes through its property setter, so a value outside its range
		/// throws DataValidatingException and stops construction partway. A null username is
		/// skipped so the field keeps its empty default, because the Username setter calls Replace
		/// on its value. dbSmsNumber, dbString1 and dbString2 have no such check, so they must be
		/// non-null for the same reason.
		/// </summary>
		public LogEvent(int dbId, DateTime dbDatoTid, LOGEVENT_ENTRY_TYPE dbLogEntryType, int dbRetAf, string dbUsername, LOGEVENT_LOG_GROUP dbLogGroup, int dbScaleNo, int dbProgramProcessNo, int dbStepNo, double dbScaleActualWeight, int dbInt1, int dbInt2, int dbInt3, int dbInt4, int dbInt5, double dbDouble1, double dbDouble2, double dbDouble3, double dbDouble4, double dbDouble5, LOGEVENT_ENUM_DESCRIPTION dbEnum1, LOGEVENT_ENUM_DESCRIPTION dbEnum2, LOGEVENT_ENUM_DESCRIPTION dbEnum3, LOGEVENT_ENUM_DESCRIPTION dbEnum4, LOGEVENT_ENUM_DESCRIPTION dbEnum5, long dbLong1, long dbLong2, long dbLong3, long dbLong4, long dbLong5, string dbSmsNumber, string dbString1, string dbString2)
		{
			this.Id = dbId;
			this.DatoTid = new DateTime();
			this.DatoTid = dbDatoTid;
			this.LogEntryType = dbLogEntryType;
			this.RetAf = dbRetAf;
			if (dbUsername != null)
				this.Username = dbUsername;
			this.LogGroup = dbLogGroup;
			this.ScaleNo = dbScaleNo;
			this.ProgramProcessNo = dbProgramProcessNo;
			this.StepNo = dbStepNo;
			this.ScaleActualWeight = dbScaleActualWeight;
			this.Int1 = dbInt1;
			this.Int2 = dbInt2;
			this.Int3 = dbInt3;
			this.Int4 = dbInt4;
			this.Int5 = dbInt5;
			this.Double1 = dbDouble1;
			this.Double2 = dbDouble2;
			this.Double3 = dbDouble3;
			this.Double4 = dbDouble4;
			this.Double5 = dbDouble5;
			this.Enum1 = dbEnum1;
			this.Enum2 = dbEnum2;
			this.Enum3 = dbEnum3;
			this.Enum4 = dbEnum4;
			this.Enum5 = dbEnum5;
			this.Long1 = dbLong1;
			this.Long2 = dbLong2;
			this.Long3 = dbLong3;
			this.Long4 = dbLong4;
			this.Long5 = dbLong5;
            this.SMSNumber = dbSmsNumber;
			this.String1 = dbString1;
			this.String2 = dbString2;
		}

		/// <summary>
		/// Builds a record from raw numeric columns: the timestamp arrives as a tick count and each
		/// enum as its underlying int. The casts accept any int, but the enum setters reject values
		/// their enum does not declare, so an unknown code throws DataValidatingException. This
		/// overload takes no username, so Username stays empty.
		/// </summary>
		public LogEvent(int dbId, long dbDatoTid, int dbLogEntryType, int dbRetAf, int dbLogGroup, int dbScaleNo, int dbProgramProcessNo, int dbStepNo, double dbScaleActualWeight, int dbInt1, int dbInt2, int dbInt3, int dbInt4, int dbInt5, double dbDouble1, double dbDouble2, double dbDouble3, double dbDouble4, double dbDouble5, int dbEnum1, int dbEnum2, int dbEnum3, int dbEnum4, int dbEnum5, long dbLong1, long dbLong2, long dbLong3, long dbLong4, long dbLong5, string dbSmsNumber, string dbString1, string dbString2)
		{
			this.Id = dbId;
			// Resets the field to tick zero before the next line reads it directly, so the ticks
			// added there are counted from midnight, 1 January of year 1.
			this.DatoTid = new DateTime();
			// Because the field is at tick zero, the result's Ticks equal dbDatoTid. For example,
			// 864000000000 ticks (one day) gives midnight on 2 January of year 1. AddTicks throws
			// ArgumentOutOfRangeException for a negative count or for one past DateTime.MaxValue.
			// The result keeps Kind Unspecified.
			this.DatoTid = datoTid.AddTicks(dbDatoTid);
			this.LogEntryType = (LOGEVENT_ENTRY_TYPE) (dbLogEntryType);
			this.RetAf = dbRetAf;
			this.LogGroup = (LOGEVENT_LOG_GROUP) (dbLogGroup);
			this.ScaleNo = dbScaleNo;
			this.ProgramProcessNo = dbProgramProcessNo;
			this.StepNo = dbStepNo;
			this.ScaleActualWeight = dbScaleActualWeight;
			this.Int1 = dbInt1;
			this.Int2 = dbInt2;
			this.Int3 = dbInt3;
			this.Int4 = dbInt4;
			this.Int5 = dbInt5;
			this.Double1 = dbDouble1;
			this.Double2 = dbDouble2;
			this.Double3 = dbDouble3;
			this.Double4 = dbDouble4;
			this.Double5 = dbDouble5;
			this.Enum1 = (LOGEVENT_ENUM_DESCRIPTION) (dbEnum1);
			this.Enum2 = (LOGEVENT_ENUM_DESCRIPTION) (dbEnum2);
			this.Enum3 = (LOGEVENT_ENUM_DESCRIPTION) (dbEnum3);
			this.Enum4 = (LOGEVENT_ENUM_DESCRIPTION) (dbEnum4);
			this.Enum5 = (LOGEVENT_ENUM_DESCRIPTION) (dbEnum5);
			this.Long1 = dbLong1;
			this.Long2 = dbLong2;
			this.Long3 = dbLong3;
			this.Long4 = dbLong4;
			this.Long5 = dbLong5;
			this.SMSNumber = dbSmsNumber;
			this.String1 = dbString1;
			this.String2 = dbString2;
		}
		/// <summary>
		/// Creates a new entry stamped with the current time. Id stays 0, RetAf stays -1, and every
		/// generic slot keeps its default. That includes the zero value of Enum1 to Enum5, which
		/// their getters still check with Enum.IsDefined.
		/// </summary>
		public LogEvent(LOGEVENT_ENTRY_TYPE dbLogEntryType, LOGEVENT_LOG_GROUP dbLogGroup, int dbScaleNo, int dbProgramProcessNo, int dbStepNo, double dbScaleActualWeight)
		{
			// DateTime.Now gives local time with Kind Local, unlike the tick-count constructor,
			// whose timestamps have Kind Unspecified.
			this.DatoTid = DateTime.Now;
			this.LogEntryType = dbLogEntryType;
			this.LogGroup = dbLogGroup;
			this.ScaleNo = dbScaleNo;
			this.ProgramProcessNo = dbProgramProcessNo;
			this.StepNo = dbStepNo;
			this.ScaleActualWeight = dbScaleActualWeight;
		}

        /// <summary>
        /// Creates an entry with a caller-chosen timestamp, scale, RetAf and the first two int
        /// slots. ProgramProcessNo, StepNo and the weight stay 0. RetAf still goes through its
        /// range check, so -2 or lower throws.
        /// </summary>
        public LogEvent(DateTime date, LOGEVENT_ENTRY_TYPE dbLogEntryType, LOGEVENT_LOG_GROUP dbLogGroup, int dbScaleNo, int dbRetAf, int int1, int int2)
        {
            this.DatoTid = date;
            this.LogEntryType = dbLogEntryType;
            this.LogGroup = dbLogGroup;
            this.ScaleNo = dbScaleNo;
            this.Int1 = int1;
            this.Int2 = int2;
            this.RetAf = dbRetAf;
        }

		/// <summary>
		/// Constructor for LogEvent
		/// </summary>
		public LogEvent()
		{ }


		//////////////////////////////////////////////////////////////////
		//																//
		//		Business Entity object fields	 						//
		//																//
		//////////////////////////////////////////////////////////////////

		#region private fields
			
		private int id;
		/// <summary>
		/// Backing field for DatoTid. The tick-count constructor reads it directly, right after
		/// resetting it through the property.
		/// </summary>
		private DateTime datoTid;
		private LOGEVENT_ENTRY_TYPE logEntryType;
		/// <summary>
		/// Starts at -1, the lowest value the RetAf checks accept, so an object built without a
		/// RetAf argument still passes validation when read.
		/// </summary>
		private int retAf = -1;
		/// <summary>
		/// Empty rather than null, so ToString and clone always see a string when no username was
		/// given. clone passes it back through the setter, which needs a non-null value.
		/// </summary>
		private string username = "";
		private LOGEVENT_LOG_GROUP logGroup;
		private int scaleNo;
		private int programProcessNo;
		private int stepNo;
        /// <summary>
        /// Defaults to empty for the same reason as username: clone hands it to the SMSNumber
        /// setter, which calls Replace on it.
        /// </summary>
        private string smsnumber = String.Empty;
		private double scaleActualWeight;
		private int int1;
		private int int2;
		private int int3;
		private int int4;
		private int int5;
		private double double1;
		private double double2;
		private double double3;
		private double double4;
		private double double5;
		private long long1;
		private long long2;
		private long long3;
		private long long4;
		private long long5;
		private LOGEVENT_ENUM_DESCRIPTION enum1;
		private LOGEVENT_ENUM_DESCRIPTION enum2;
		private LOGEVENT_ENUM_DESCRIPTION enum3;
		private LOGEVENT_ENUM_DESCRIPTION enum4;
		private LOGEVENT_ENUM_DESCRIPTION enum5;
		/// <summary>
		/// string1 and string2 default to empty so clone can pass them back through setters that
		/// call Replace.
		/// </summary>
		private string string1 = "";
		private string string2 = "";
		/// <summary>
		/// description and logGroup_Gui are filled only through their own properties. No
		/// constructor sets them, and ToString leaves them out.
		/// </summary>
		private string description = "";
		private string logGroup_Gui = "";
		
		/// <summary>
		/// Used internally.
		/// </summary>
		[NonSerialized]
		internal System.Collections.IList m_list;
		#endregion
		
		#region public properties
			
		/// <summary>
		/// Property Id
		/// </summary>
		public int Id
		{
			// Re-checks the stored field on every read. A negative id that reached the field
			// without going through the setter throws here instead of being returned.
			get
			{
				// Validate the value.
				if (id < 0)
					throw (new DataValidatingException(
						"\nId property less than 0.", "LogEvent_Id"));

				return id;
			}
			// Zero is accepted and -1 throws. After storing, the object reports ItemChanged at its
			// own index if it belongs to a list. The same notify step ends every setter below.
			set
			{
				// Validate the value.
				if (value < 0)
					throw (new DataValidatingException(
						"\nId set value less than 0. Value was " + value + ".", "LogEvent_Id"));

				id = value;
					
				// If m_list is set but no longer contains this object, IndexOf returns -1, and
				// that index is passed on unchanged in the event.
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property DatoTid
		/// </summary>
		public DateTime DatoTid
		{
			get
			{
				// Validate the value.
				if ( 0 > datoTid.Hour || datoTid.Hour > 23 || 0 > datoTid.Minute || datoTid.Minute > 59 )
					throw (new DataValidatingException(
						"\nDatoTid property not a valid DateTime objekt.", "LogEvent_DatoTid"));

				return datoTid;
			}
			set
			{
				// Validate the value.
				if ( 0 > value.Hour || value.Hour > 23 || 0 > value.Minute || value.Minute > 59 )
					throw (new DataValidatingException(
						"\nDatoTid set value not a valid DateTime objekt. Value was " + value + ".", "LogEvent_DatoTid"));

				datoTid = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property LogEntryType
		/// </summary>
		public LOGEVENT_ENTRY_TYPE LogEntryType
		{
			// Enum.IsDefined matches only a declared member value. An int cast to
			// LOGEVENT_ENTRY_TYPE that names no member therefore throws on read as well as on
			// write.
			get
			{
				// Validate the value.
				if ( !Enum.IsDefined(typeof(LOGEVENT_ENTRY_TYPE), logEntryType) )
					throw (new DataValidatingException(
						"\nLogEntryType property not a valid enum. ", "LogEvent_LogEntryType"));

				return logEntryType;
			}
			set
			{
				// Validate the value.
				if ( !Enum.IsDefined(typeof(LOGEVENT_ENTRY_TYPE), value) )
					throw (new DataValidatingException(
						"\nLogEntryType set value not a valid enum. Value was " + value + ".", "LogEvent_LogEntryType"));

				logEntryType = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property RetAf
		/// </summary>
		public int RetAf
		{
			get
			{
				// Validate the value.
				if (retAf < -1)
					throw (new DataValidatingException(
						"\nRetAf property less than -1.", "LogEvent_RetAf"));

				return retAf;
			}
			// -1 is the floor: -1 and 0 are stored, while -2 throws with the offending value in
			// the message.
			set
			{
				// Validate the value.
				if (value < -1)
					throw (new DataValidatingException(
						"\nRetAf set value less than -1. Value was " + value + ".", "LogEvent_RetAf"));

				retAf = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Username
		/// </summary>
		public string Username
		{
			get
			{
				return username;
			}
			// Removes every single quote before storing, so "it's" becomes "its". A null value
			// throws NullReferenceException from Replace before the field changes or any
			// notification is raised.
			set
			{
				value = value.Replace("'","");

				username = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}

        /// <summary>
        /// Property SMSNumber
        /// </summary>
        public string SMSNumber
        {
            get
            {
                return smsnumber;
            }
            // Strips single quotes the same way as Username, so text with apostrophes is stored
            // shorter than it was given. A null value throws before anything is stored.
            set
            {
                value = value.Replace("'", "");

                smsnumber = value;

                if (this.m_list != null)
                    this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
            }
        }
			
		/// <summary>
		/// Property LogGroup
		/// </summary>
		public LOGEVENT_LOG_GROUP LogGroup
		{
			get
			{
				// Validate the value.
				if ( !Enum.IsDefined(typeof(LOGEVENT_LOG_GROUP), logGroup) )
					throw (new DataValidatingException(
						"\nLogGroup property not a valid enum. ", "LogEvent_LogGroup"));

				return logGroup;
			}
			// Applies the same declared-member rule as LogEntryType, here to LOGEVENT_LOG_GROUP.
			// The int-based constructor relies on it to reject unknown group codes.
			set
			{
				// Validate the value.
				if ( !Enum.IsDefined(typeof(LOGEVENT_LOG_GROUP), value) )
					throw (new DataValidatingException(
						"\nLogGroup set value not a valid enum. Value was " + value + ".", "LogEvent_LogGroup"));

				logGroup = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property ScaleNo
		/// </summary>
		public int ScaleNo
		{
			get
			{
				// Validate the value.
				if ( 0 > this.scaleNo || this.scaleNo > 5 )
					throw (new DataValidatingException(
						"\nScaleNo property not between 0 and 5.", "LogEvent_ScaleNo"));

				return scaleNo;
			}
			// Accepts 0 through 5 inclusive: 5 is stored, while 6 or -1 throws.
			set
			{
				// Validate the value.
				if ( 0 > value || value > 5 )
					throw (new DataValidatingException(
						"\nScaleNo set value not between 0 and 5. Value was " + value + ".", "LogEvent_ScaleNo"));

				scaleNo = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property ProgramProcessNo
		/// </summary>
		public int ProgramProcessNo
		{
			get
			{
				// Validate the value.
				if ( 0 > this.programProcessNo || this.programProcessNo > 99 )
					throw (new DataValidatingException(
						"\nProgramProcessNo property not between 0 and 99.", "LogEvent_ProgramProcessNo"));

				return programProcessNo;
			}
			// Accepts 0 through 99 inclusive; 100 throws.
			set
			{
				// Validate the value.
				if ( 0 > value || value > 99 )
					throw (new DataValidatingException(
						"\nProgramProcessNo set value not between 0 and 99. Value was " + value + ".", "LogEvent_ProgramProcessNo"));

				programProcessNo = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property StepNo
		/// </summary>
		public int StepNo
		{
			get
			{
				// Validate the value.
				if ( 0 > this.stepNo || this.stepNo > 25 )
					throw (new DataValidatingException(
						"\nStepNo property not between 0 and 25.", "LogEvent_StepNo"));

				return stepNo;
			}
			// Accepts 0 through 25 inclusive; 26 throws.
			set
			{
				// Validate the value.
				if ( 0 > value || value > 25 )
					throw (new DataValidatingException(
						"\nStepNo set value not between 0 and 25. Value was " + value + ".", "LogEvent_StepNo"));

				stepNo = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property ScaleActualWeight
		/// </summary>
		public double ScaleActualWeight
		{
			// Only the upper bound 99999.9999 is tested. 100000.0 throws, while -5.0 passes, and
			// NaN also passes because every comparison with NaN is false.
			get
			{
				// Validate the value.
				if ( this.scaleActualWeight > 99999.9999 )
					throw (new DataValidatingException(
						"\nScaleActualWeight property not between 0 and 99.999,9999.", "LogEvent_ScaleActualWeight"));

				return scaleActualWeight;
			}
			// The same single upper-bound test applies on write, so any value up to and including
			// 99999.9999 is stored.
			set
			{
				// Validate the value.
				if ( value > 99999.9999 )
					throw (new DataValidatingException(
						"\nScaleActualWeight set value not between 0 and 99.999,9999. Value was " + value + ".", "LogEvent_ScaleActualWeight"));

				scaleActualWeight = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Long1
		/// </summary>
		public long Long1
		{
			get
			{
				return long1;
			}
			// The long, int and double slots (Long1 through Double5) carry no validation. Their
			// setters only store the value and notify the list.
			set
			{
				long1 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Long2
		/// </summary>
		public long Long2
		{
			get
			{
				return long2;
			}
			set
			{
				long2 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Long3
		/// </summary>
		public long Long3
		{
			get
			{
				return long3;
			}
			set
			{
				long3 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Long4
		/// </summary>
		public long Long4
		{
			get
			{
				return long4;
			}
			set
			{
				long4 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Long5
		/// </summary>
		public long Long5
		{
			get
			{
				return long5;
			}
			set
			{
				long5 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Int1
		/// </summary>
		public int Int1
		{
			get
			{
				return int1;
			}
			set
			{
				int1 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Int2
		/// </summary>
		public int Int2
		{
			get
			{
				return int2;
			}
			set
			{
				int2 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Int3
		/// </summary>
		public int Int3
		{
			get
			{
				return int3;
			}
			set
			{
				int3 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Int4
		/// </summary>
		public int Int4
		{
			get
			{
				return int4;
			}
			set
			{
				int4 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Int5
		/// </summary>
		public int Int5
		{
			get
			{
				return int5;
			}
			set
			{
				int5 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Double1
		/// </summary>
		public double Double1
		{
			get
			{
				return double1;
			}
			set
			{
				double1 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Double2
		/// </summary>
		public double Double2
		{
			get
			{
				return double2;
			}
			set
			{
				double2 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Double3
		/// </summary>
		public double Double3
		{
			get
			{
				return double3;
			}
			set
			{
				double3 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Double4
		/// </summary>
		public double Double4
		{
			get
			{
				return double4;
			}
			set
			{
				double4 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Double5
		/// </summary>
		public double Double5
		{
			get
			{
				return double5;
			}
			set
			{
				double5 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Enum1
		/// </summary>
		public LOGEVENT_ENUM_DESCRIPTION Enum1
		{
			// Enum1 to Enum5 share one enum type and the same declared-member check on read and
			// write. A slot left at its default passes only if LOGEVENT_ENUM_DESCRIPTION declares
			// a member with value 0.
			get
			{
				// Validate the value.
				if ( !Enum.IsDefined(typeof(LOGEVENT_ENUM_DESCRIPTION), enum1) )
					throw (new DataValidatingException(
						"\nEnum1 property not a valid enum. ", "LogEvent_Enum1"));

				return enum1;
			}
			set
			{
				// Validate the value.
				if ( !Enum.IsDefined(typeof(LOGEVENT_ENUM_DESCRIPTION), value) )
					throw (new DataValidatingException(
						"\nEnum1 set value not a valid enum. Value was " + value + ".", "LogEvent_Enum1"));

				enum1 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Enum2
		/// </summary>
		public LOGEVENT_ENUM_DESCRIPTION Enum2
		{
			get
			{
				// Validate the value.
				if ( !Enum.IsDefined(typeof(LOGEVENT_ENUM_DESCRIPTION), enum2) )
					throw (new DataValidatingException(
						"\nEnum2 property not a valid enum. ", "LogEvent_Enum2"));

				return enum2;
			}
			set
			{
				// Validate the value.
				if ( !Enum.IsDefined(typeof(LOGEVENT_ENUM_DESCRIPTION), value) )
					throw (new DataValidatingException(
						"\nEnum2 set value not a valid enum. Value was " + value + ".", "LogEvent_Enum2"));

				enum2 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Enum3
		/// </summary>
		public LOGEVENT_ENUM_DESCRIPTION Enum3
		{
			get
			{
				// Validate the value.
				if ( !Enum.IsDefined(typeof(LOGEVENT_ENUM_DESCRIPTION), enum3) )
					throw (new DataValidatingException(
						"\nEnum3 property not a valid enum. ", "LogEvent_Enum3"));

				return enum3;
			}
			set
			{
				// Validate the value.
				if ( !Enum.IsDefined(typeof(LOGEVENT_ENUM_DESCRIPTION), value) )
					throw (new DataValidatingException(
						"\nEnum3 set value not a valid enum. Value was " + value + ".", "LogEvent_Enum3"));

				enum3 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Enum4
		/// </summary>
		public LOGEVENT_ENUM_DESCRIPTION Enum4
		{
			get
			{
				// Validate the value.
				if ( !Enum.IsDefined(typeof(LOGEVENT_ENUM_DESCRIPTION), enum4) )
					throw (new DataValidatingException(
						"\nEnum4 property not a valid enum. ", "LogEvent_Enum4"));

				return enum4;
			}
			set
			{
				// Validate the value.
				if ( !Enum.IsDefined(typeof(LOGEVENT_ENUM_DESCRIPTION), value) )
					throw (new DataValidatingException(
						"\nEnum4 set value not a valid enum. Value was " + value + ".", "LogEvent_Enum4"));

				enum4 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Enum5
		/// </summary>
		public LOGEVENT_ENUM_DESCRIPTION Enum5
		{
			get
			{
				// Validate the value.
				if ( !Enum.IsDefined(typeof(LOGEVENT_ENUM_DESCRIPTION), enum5) )
					throw (new DataValidatingException(
						"\nEnum5 property not a valid enum. ", "LogEvent_Enum5"));

				return enum5;
			}
			set
			{
				// Validate the value.
				if ( !Enum.IsDefined(typeof(LOGEVENT_ENUM_DESCRIPTION), value) )
					throw (new DataValidatingException(
						"\nEnum5 set value not a valid enum. Value was " + value + ".", "LogEvent_Enum5"));

				enum5 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property Description
		/// </summary>
		public string Description
		{
			// Not validated or quote-stripped, unlike Username and the string slots. clone copies
			// it separately after construction.
			get
			{
				return description;
			}
			// Accepts null, since this setter calls no method on the value.
			set
			{
				description = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property LogGroup_Gui
		/// </summary>
		public string LogGroup_Gui
		{
			// clone does not copy this value, so a clone starts with it empty.
			get
			{
				return logGroup_Gui;
			}
			set
			{
				logGroup_Gui = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property String1
		/// </summary>
		public string String1
		{
			get
			{
				return string1;
			}
			// Strips single quotes as Username does; a null value throws NullReferenceException
			// from Replace.
			set
			{
				value = value.Replace("'","");

				string1 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
			
		/// <summary>
		/// Property String2
		/// </summary>
		public string String2
		{
			get
			{
				return string2;
			}
			// Same quote stripping and null behaviour as String1.
			set
			{
				value = value.Replace("'","");

				string2 = value;
					
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
			}
		}
		#endregion
		
		#region public methods
	
		/// <summary>
		/// Make deep copy of this object.
		/// </summary>
		public LogEvent clone()
		{
			// Reads every value through its getter, so a field holding an invalid value makes
			// clone throw DataValidatingException. Values are written back through the typed
			// constructor's setters, which strip quotes again; this changes nothing, since stored
			// text has none. String references are shared, which is harmless because strings are
			// immutable. m_list is not copied, so changes to the clone raise no list
			// notifications.
			LogEvent _newObj = new LogEvent(this.Id, this.DatoTid, this.LogEntryType, this.RetAf, this.Username, this.LogGroup, this.ScaleNo, this.ProgramProcessNo, this.StepNo, this.ScaleActualWeight, this.Int1, this.Int2, this.Int3, this.Int4, this.Int5, this.Double1, this.Double2, this.Double3, this.Double4, this.Double5, this.Enum1, this.Enum2, this.Enum3, this.Enum4, this.Enum5, this.Long1, this.Long2, this.Long3, this.Long4, this.Long5, this.SMSNumber, this.String1, this.String2);
			// Description is not a constructor parameter, so it is copied here. LogGroup_Gui is
			// not copied and stays empty.
			_newObj.Description = this.Description;
			
			return _newObj;
		}


			
		/// <summary>
		/// Returns an string that contains all the LogEvents values.
		/// </summary>
		public override string ToString()
		{
			string outText = "";

			// Builds the text through the validating getters, so an invalid stored value makes
			// ToString throw. DatoTid and the doubles are formatted with the current culture, so
			// the output differs between locales.
			outText += ("LogEvents values are: " +
"Id = " + this.Id + 
", DatoTid = " + this.DatoTid + 
", LogEntryType = " + this.LogEntryType + 
", RetAf = " + this.RetAf + 
", Username = " + this.Username + 
", LogGroup = " + this.LogGroup + 
", ScaleNo = " + this.ScaleNo + 
", ProgramProcessNo = " + this.ProgramProcessNo + 
", StepNo = " + this.StepNo + 
", ScaleActualWeight = " + this.ScaleActualWeight + 
", Int1 = " + this.Int1 + 
", Int2 = " + this.Int2 + 
", Int3 = " + this.Int3 + 
", Int4 = " + this.Int4 + 
", Int5 = " + this.Int5 + 
", Double1 = " + this.Double1 + 
", Double2 = " + this.Double2 + 
", Double3 = " + this.Double3 + 
", Double4 = " + this.Double4 + 
", Double5 = " + this.Double5 + 
", Enum1 = " + this.Enum1 + 
", Enum2 = " + this.Enum2 + 
", Enum3 = " + this.Enum3 + 
", Enum4 = " + this.Enum4 + 
", Enum5 = " + this.Enum5 + 
", Long1 = " + this.Long1 + 
", Long2 = " + this.Long2 + 
", Long3 = " + this.Long3 + 
", Long4 = " + this.Long4 + 
", Long5 = " + this.Long5 +
", SMSNumber = " + this.SMSNumber + 
", String1 = " + this.String1 + 
", String2 = " + this.String2);
			return outText;
		}			
		
		/// <summary>
		/// Use this instead of OnListChanged to ensure that m_list is not null.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			// The cast requires m_list to be a LogEventList_Adv; any other IList implementation
			// throws InvalidCastException on the first property change. The null check lets
			// callers, including subclasses, invoke this without testing m_list themselves.
			if (this.m_list != null )
				((LogEventList_Adv) this.m_list).InvokeOnListChanged(e);
		}
		#endregion
		
		#region Serialize
		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public LogEvent (SerializationInfo info, StreamingContext context) 
		{
			// Field initializers run before this body, so retAf is -1 and the strings are empty
			// before SerializationHelper.deserializeObject receives info and this object.
			SerializationHelper.deserializeObject(info, this);
		} 


		/// <summary>
		/// Writes the object's data for serialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// Passes info and this object to SerializationHelper.serializeObject. The
			// deserialization constructor above hands the same kind of info to deserializeObject.
			SerializationHelper.serializeObject(info, this);
		} 
		#endregion
	} // End of class LogEvent
} // End of namespace Lanrarex.Ixvario.PDBServer.BusinessEntities

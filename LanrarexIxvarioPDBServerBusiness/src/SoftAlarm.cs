/*
 * Represents one soft alarm record: where it arose (scale, program process, step, line type), its
 * code and status, two timestamps, and three free slots each of int, double and string. Most
 * values go through a property that checks a range or enum membership and throws
 * DataValidatingException in both get and set, so a bad value is caught when stored and again when
 * read. The first constructor turns raw integers and tick counts into typed values. The second
 * takes typed values and is the one clone uses, rereading every property through its checking
 * getter. Serialization is handed to SerializationHelper in both directions.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// BusinessEntities adapter class for Table: "SoftAlarm".
	/// </summary>
	[Serializable]
    public class SoftAlarm : ISerializable
    {
		#region Membvars

		private int id;
		private int scaleId;
		private int programProcessNo;
		private int stepNo;
		private ProgramLineType programLineType;
        /// <summary>
        /// Enum fields hold typed values, but a cast integer can carry any number, which is why the
        /// enum setters and getters test membership with Enum.IsDefined.
        /// </summary>
        private SOFT_ALARM_CODE softAlarmCode;
        private SOFT_ALARM_STATUS alarmStatus;
        private DateTime alarmTime;
		private DateTime alarmProgramTime;
		private int int1;
		private int int2;
		private int int3;
		private double double1;
		private double double2;
		private double double3;
		/// <summary>
		/// The three strings start empty rather than null, so an alarm made by the short or
		/// parameterless constructor returns empty text from String1 to String3.
		/// </summary>
		private string string1 = "";
		private string string2 = "";
		private string string3 = "";

		#endregion


        #region Constructors

        /// <summary>
        /// Constructor that takes long dbAlarmTime as a param.
        /// </summary>
        public SoftAlarm(
            int dbId,
            int dbScaleId,
            int dbProgramProcessNo,
            int dbStepNo,
            int dbProgramLineType,
            int dbSoftAlarmCode,
            int dbAlarmStatus,
            long dbAlarmTime,
			long dbAlarmProgramTime,
			int dbInt1,
			int dbInt2,
			int dbInt3,
			double dbDouble1,
			double dbDouble2,
			double dbDouble3,
			string dbString1,
			string dbString2,
			string dbString3)
        {
            // Each assignment runs a validating setter, so one database value out of range throws
            // here and the constructor returns no object.
            Id = dbId;
            ScaleId = dbScaleId;
            ProgramProcessNo = dbProgramProcessNo;
            // The cast from int does not fail by itself; it is the ProgramLineType setter's
            // Enum.IsDefined check that rejects a number with no named member.
            ProgramLineType = (ProgramLineType)dbProgramLineType;
            StepNo = dbStepNo;
            AlarmCode = (SOFT_ALARM_CODE)dbSoftAlarmCode;
            AlarmStatus = (SOFT_ALARM_STATUS)dbAlarmStatus;

            // dbAlarmTime is a tick count from the default DateTime, midnight on 1 January of year
            // 1. For example, 864000000000 ticks is one day and gives 2 January of year 1 at
            // 00:00. AddTicks throws ArgumentOutOfRangeException if the result falls before the
            // default DateTime or past DateTime.MaxValue.
            AlarmTime = new DateTime();
			// DateTime is a value type and AddTicks returns a new value instead of changing this
			// one, so the result has to be assigned back to the property.
			DateTime tempAlarmTime = AlarmTime;
            AlarmTime = tempAlarmTime.AddTicks(dbAlarmTime);

			// Same tick conversion for the program time, done without the temporary copy.
			AlarmProgramTime = new DateTime();
			AlarmProgramTime = AlarmProgramTime.AddTicks(dbAlarmProgramTime);

			Int1 = dbInt1;
			Int2 = dbInt2;
			Int3 = dbInt3;
			Double1 = dbDouble1;
			Double2 = dbDouble2;
			Double3 = dbDouble3;

			// Strings are stored as given, null included, because the String setters have no
			// check.
			String1 = dbString1;
			String2 = dbString2;
			String3 = dbString3;
        }


		/// <summary>
		/// Constructor that takes DateTime dbAlarmTime as a param.
		/// </summary>
		public SoftAlarm(
			int dbId,
			int dbScaleId,
			int dbProgramProcessNo,
			int dbStepNo,
			ProgramLineType dbProgramLineType,
			SOFT_ALARM_CODE dbSoftAlarmCode,
			SOFT_ALARM_STATUS dbAlarmStatus,
			DateTime dbAlarmTime,
			DateTime dbAlarmProgramTime,
			int dbInt1,
			int dbInt2,
			int dbInt3,
			double dbDouble1,
			double dbDouble2,
			double dbDouble3,
			string dbString1,
			string dbString2,
			string dbString3)
		{
			// Even with typed parameters, the enum setters still run Enum.IsDefined, so an
			// out-of-range integer cast to the enum before the call is rejected here.
			Id = dbId;
			ScaleId = dbScaleId;
			ProgramProcessNo = dbProgramProcessNo;
			StepNo = dbStepNo;
			ProgramLineType = dbProgramLineType;
			AlarmCode = dbSoftAlarmCode;
			AlarmStatus = dbAlarmStatus;

			AlarmTime = new DateTime();
			AlarmTime = dbAlarmTime;

			AlarmProgramTime = new DateTime();
			AlarmProgramTime = dbAlarmProgramTime;

			Int1 = dbInt1;
			Int2 = dbInt2;
			Int3 = dbInt3;
			Double1 = dbDouble1;
			Double2 = dbDouble2;
			Double3 = dbDouble3;

			String1 = dbString1;
			String2 = dbString2;
			String3 = dbString3;
		}


		/// <summary>
		/// Constructor that takes DateTime dbAlarmTime as a param.
		/// </summary>
		public SoftAlarm(
			int dbScaleId,
			SOFT_ALARM_CODE dbSoftAlarmCode,
			SOFT_ALARM_STATUS dbAlarmStatus,
			DateTime dbAlarmTime,
			DateTime dbAlarmProgramTime)
		{
			// Short form for raising a new alarm. Id, process, step, line type and the numeric and
			// text slots keep their field defaults: zeros and empty strings.
			ScaleId = dbScaleId;
			AlarmCode = dbSoftAlarmCode;
			AlarmStatus = dbAlarmStatus;
			AlarmTime = dbAlarmTime;
			AlarmProgramTime = dbAlarmProgramTime;
		}

		/// <summary>
		/// Leaves every field at its default: numbers zero, strings empty.
		/// </summary>
		public SoftAlarm() : base()
		{
		}

		#endregion


		#region Properties

		public int Id
		{
			get
			{
				// On read, a negative id is refused.
				if (0 > id)
				{
					throw new DataValidatingException("\nId property not over 0.", "SoftAlarm_Id");
				}
				return id;
			}
			set
			{
				if (0 > id)
				{
					throw new DataValidatingException("\nId property not over 0. Value was " + value + ".", "SoftAlarm_Id");
				}
				id = value;
			}
		}

		public int ScaleId
		{
			get
			{
				if (0 > scaleId || scaleId > 5)
				{
					throw new DataValidatingException("\nScaleId property not between 0 and 5.", "SoftAlarm_ScaleId");
				}
				return scaleId;
			}
			set
			{
				// Accepts 0 to 5 inclusive: 5 is stored, while 6 or -1 throws and leaves the old
				// scale id in place.
				if (0 > value || value > 5)
				{
					throw new DataValidatingException("\nScaleId set value not between 0 and 5. Value was " + value + ".", "SoftAlarm_ScaleId");
				}
				scaleId = value;
			}
		}

		public int ProgramProcessNo
		{
			get
			{
				if (0 > scaleId || scaleId > 99)
				{
					throw new DataValidatingException("\nProgramProcessNo property not between 0 and 99.", "SoftAlarm_ProgramProcessNo");
				}
				return programProcessNo;
			}
			set
			{
				// Accepts 0 to 99 inclusive. For example, 100 throws and the old value stays,
				// because the field is written only after the check passes.
				if (0 > value || value > 99)
				{
					throw new DataValidatingException("\nProgramProcessNo set value not between 0 and 99. Value was " + value + ".", "SoftAlarm_ProgramProcessNo");
				}
				programProcessNo = value;
			}
		}

		public int StepNo
		{
			get
			{
				if (0 > scaleId || scaleId > 25)
				{
					throw new DataValidatingException("\nStepNo property not between 0 and 25.", "SoftAlarm_StepNo");
				}
				return stepNo;
			}
			set
			{
				// Accepts 0 to 25 inclusive, so 26 throws and the field is not written.
				if (0 > value || value > 25)
				{
					throw new DataValidatingException("\nStepNo set value not between 0 and 25. Value was " + value + ".", "SoftAlarm_StepNo");
				}
				stepNo = value;
			}
		}

		public ProgramLineType ProgramLineType
		{
			get
			{
				// The getter checks the stored value again, so a value that reached the field by a
				// path other than this setter is still caught on read.
				if (!Enum.IsDefined(typeof(ProgramLineType), programLineType))
				{
					throw new DataValidatingException("\nProgramLineType property not a valid enum.", "SoftAlarm_ProgramLineType");
				}
				return programLineType;
			}
			set
			{
				if (!Enum.IsDefined(typeof(ProgramLineType), value))
				{
					throw new DataValidatingException("\nProgramLineType set value not a valid enum. Value was " + value + ".", "SoftAlarm_ProgramLineType");
				}
				programLineType = value;
			}
		}
	
		public SOFT_ALARM_CODE AlarmCode
		{
			get
			{
				if (!Enum.IsDefined(typeof(SOFT_ALARM_CODE), softAlarmCode))
				{
					throw new DataValidatingException("\nAlarmCode property not a valid enum.", "SoftAlarm_AlarmCode");
				}
				return softAlarmCode;
			}
			set
			{
				// A value that is not a named member of SOFT_ALARM_CODE throws and is not stored.
				if (!Enum.IsDefined(typeof(SOFT_ALARM_CODE), value))
				{
					throw new DataValidatingException("\nAlarmCode set value not a valid enum. Value was " + value + ".", "SoftAlarm_AlarmCode");
				}
				softAlarmCode = value;
			}
		}

		public SOFT_ALARM_STATUS AlarmStatus
		{
			get
			{
				if (!Enum.IsDefined(typeof(SOFT_ALARM_STATUS), alarmStatus))
				{
					throw new DataValidatingException("\nAlarmStatus property not a valid enum.", "SoftAlarm_AlarmStatus");
				}
				return alarmStatus;
			}
			set
			{
				// Same membership rule for the status: unnamed values throw before the field is
				// written.
				if (!Enum.IsDefined(typeof(SOFT_ALARM_STATUS), value))
				{
					throw new DataValidatingException("\nAlarmStatus set value not a valid enum. Value was " + value + ".", "SoftAlarm_AlarmStatus");
				}
				alarmStatus = value;
			}
		}

		public DateTime AlarmTime
		{
			get
			{
				if (0 > alarmTime.Hour || alarmTime.Hour > 23 || 0 > alarmTime.Minute || alarmTime.Minute > 59)
				{
					throw new DataValidatingException("\nAlarmTime property not a valid DateTime objekt.", "SoftAlarm_AlarmTime");
				}
				return alarmTime;
			}
			set
			{
				// Only Hour and Minute are examined; the date part, seconds and Kind are stored
				// without any check.
				if (0 > value.Hour || value.Hour > 23 || 0 > value.Minute || value.Minute > 59)
				{
					throw new DataValidatingException("\nAlarmTime set value not a valid DateTime objekt.", "SoftAlarm_AlarmTime");
				}
				alarmTime = value;
			}
		}

		public DateTime AlarmProgramTime
		{
			get
			{
				if (0 > alarmProgramTime.Hour || alarmProgramTime.Hour > 23 || 0 > alarmProgramTime.Minute || alarmProgramTime.Minute > 59)
				{
					throw new DataValidatingException("\nAlarmProgramTime property not a valid DateTime objekt.", "SoftAlarm_AlarmProgramTime");
				}
				return alarmProgramTime;
			}
			set
			{
				// The program time follows the same rule as AlarmTime: only Hour and Minute are
				// looked at before storing.
				if (0 > value.Hour || value.Hour > 23 || 0 > value.Minute || value.Minute > 59)
				{
					throw new DataValidatingException("\nAlarmProgramTime set value not a valid DateTime objekt.", "SoftAlarm_AlarmProgramTime");
				}
				alarmProgramTime = value;
			}
		}

        public int Int1
		{
			get
			{
				if (0 > int1 || int1 > 99999)
				{
					throw new DataValidatingException("\nInt1 property not between 0 and 99.999.", "SoftAlarm_Int1");
				}
				return int1;
			}
			set
			{
				// Accepts 0 to 99999 inclusive; 100000 throws. The message writes the bound with a
				// dot as a thousands separator.
				if (0 > value || value > 99999)
				{
					throw new DataValidatingException("\nInt1 set value not between 0 and 99.999. Value was " + value + ".", "SoftAlarm_Int1");
				}
				int1 = value;
			}
		}

        public int Int2
		{
			get
			{
				if (0 > int2 || int2 > 99999)
				{
					throw new DataValidatingException("\nInt2 property not between 0 and 99.999.", "SoftAlarm_Int2");
				}
				return int2;
			}
			set
			{
				// Same 0 to 99999 inclusive range as Int1.
				if (0 > value || value > 99999)
				{
					throw new DataValidatingException("\nInt2 set value not between 0 and 99.999. Value was " + value + ".", "SoftAlarm_Int2");
				}
				int2 = value;
			}
		}

        public int Int3
		{
			get
			{
				if (0 > int3 || int3 > 99999)
				{
					throw new DataValidatingException("\nInt3 property not between 0 and 99.999.", "SoftAlarm_Int3");
				}
				return int3;
			}
			set
			{
				// Same 0 to 99999 inclusive range as Int1.
				if (0 > value || value > 99999)
				{
					throw new DataValidatingException("\nInt3 set value not between 0 and 99.999. Value was " + value + ".", "SoftAlarm_Int3");
				}
				int3 = value;
			}
		}

        public double Double1
        {
            get
            {
                if (0.0D > double1 || double1 > 99999.999)
                {
                    throw new DataValidatingException("\nDouble1 property not between 0 and 99.999,999.", "SoftAlarm_Double1");
                }
                return double1;
            }
            set
            {
                // Bounds are inclusive: 99999.999 is stored, while 99999.9991 or -0.001 throws.
                // NaN makes both comparisons false, so it gets through this check.
                if (0.0D > value || value > 99999.999)
				{
					throw new DataValidatingException("\nDouble1 set value not between 0 and 99.999,999. Value was " + value + ".", "SoftAlarm_Double1");
				}
				double1 = value;
			}
		}

        public double Double2
        {
            get
            {
                if (0.0D > double2 || double2 > 99999.999)
                {
                    throw new DataValidatingException("\nDouble2 property not between 0 and 99.999,999.", "SoftAlarm_Double2");
                }
                return double2;
            }
            set
            {
                // Same inclusive 0 to 99999.999 range as Double1, written in the message with a
                // comma as the decimal mark.
                if (0.0D > value || value > 99999.999)
				{
					throw new DataValidatingException("\nDouble2 set value not between 0 and 99.999,999. Value was " + value + ".", "SoftAlarm_Double2");
				}
				double2 = value;
			}
		}

        public double Double3
		{
			get
			{
				if (0.0D > double3 || double3 > 99999.999)
				{
					throw new DataValidatingException("\nDouble3 property not between 0 and 99.999,999.", "SoftAlarm_Double3");
				}
				return double3;
			}
			set
			{
				// Same inclusive 0 to 99999.999 range as Double1.
				if (0.0D > value || value > 99999.999)
				{
					throw new DataValidatingException("\nDouble3 set value not between 0 and 99.999,999. Value was " + value + ".", "SoftAlarm_Double3");
				}
				double3 = value;
			}
		}

		/// <summary>
		/// The three string slots have no length or content limits.
		/// </summary>
		public string String1
		{
			get
			{
				return string1;
			}
			set
			{
				string1 = value;
			}
		}

		public string String2
		{
			get
			{
				return string2;
			}
			set
			{
				string2 = value;
			}
		}

		public string String3
		{
			get
			{
				return string3;
			}
			set
			{
				string3 = value;
			}
		}

		#endregion


        #region Methods

        public SoftAlarm clone()
		{
			// Every value is read through its checking getter, so clone throws
			// DataValidatingException if any stored value fails a getter check. Passing the typed
			// constructor means times are copied as DateTime values, not rebuilt from ticks. The
			// string references are shared, which is fine because strings are immutable.
			SoftAlarm item = new SoftAlarm
				(
				Id,
                ScaleId,
                ProgramProcessNo,
				StepNo,
				ProgramLineType,
				AlarmCode,
				AlarmStatus,
				AlarmTime,
				AlarmProgramTime,
				Int1,
				Int2,
				Int3,
				Double1,
				Double2,
				Double3,
				String1,
				String2,
				String3
				);

			return item;
		}

        /// <summary>
        /// This constructor is used by the .NET Serialization functionality.
        /// </summary>
        /// <param name="inInfo">.NET input parameter.</param>
        /// <param name="inContext">.NET input parameter.</param>
        public SoftAlarm(SerializationInfo inInfo, StreamingContext inContext)
		{
			// Field initializers still run before this body, so the strings start empty before
			// SerializationHelper fills the object from inInfo.
			SerializationHelper.deserializeObject(inInfo, this);
		}

		/// <summary>
		/// This method is used by the .NET Serialization functionality.
		/// </summary>
		/// <param name="inInfo">.NET input parameter.</param>
		/// <param name="inContext">.NET input parameter.</param>
		public void GetObjectData(SerializationInfo inInfo, StreamingContext inContext)
		{
			// The data written here is what the serialization constructor reads back; both go
			// through SerializationHelper, so they should be changed together.
			SerializationHelper.serializeObject(inInfo, this);
		}

		#endregion
	}
}

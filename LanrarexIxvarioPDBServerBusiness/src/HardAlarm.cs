/*
 * Holds one hard alarm record as a serializable entity whose typed properties check their value on
 * every write and every read. A failed check throws DataValidatingException with a key such as
 * "HardAlarm_ScaleId". One constructor takes raw database integers and tick counts and casts or
 * converts them; the other two take typed values. Every constructor assigns through the setters,
 * so the checks run during construction and the first failing field aborts it. clone and ToString
 * read back through the getters, and Enum1 is a second, enum-typed view of the same storage as
 * Int3.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class HardAlarm : ISerializable 
	{
		// Variables
		private int id = 0;
		/// <summary>
		/// This field has no initializer, so it starts at the enum's zero value. After the default
		/// constructor, reading AlarmType throws unless HARD_ALARM_TYPE defines a member equal to
		/// 0.
		/// </summary>
		private HARD_ALARM_TYPE alarmType;
		/// <summary>
		/// The enum fields set to 0 behave the same way: their getters throw until a defined value
		/// is stored, unless 0 is itself a defined member of that enum.
		/// </summary>
		private HARD_ALARM_DESCRIPTION alarmDescription = 0;
		private int scaleId = 0;
		private HARD_ALARM_STATUS alarmStatus = 0;
		/// <summary>
		/// DateTime fields that a constructor does not set keep the default DateTime of zero ticks.
		/// </summary>
		private DateTime programTime;
		private DateTime actualTime;
		/// <summary>
		/// Stored as an int flag; the IsActive property admits only 0 or 1.
		/// </summary>
		private int isActive = 0;
		/// <summary>
		/// Int1 to Int3 share the inclusive range 0 to 99999, and int3 is also read and written by
		/// Enum1.
		/// </summary>
		private int int1 = 0;
		private int int2 = 0;
		private int int3 = 0;
		/// <summary>
		/// Double1 to Double3 admit 0 through 99999.999 inclusive.
		/// </summary>
		private double double1 = 0;
		private double double2 = 0;
		private double double3 = 0;
		/// <summary>
		/// Only the two full constructors set this field; the constructor without strings leaves it
		/// at 0.
		/// </summary>
		private long hardAlarmNo = 0;
		/// <summary>
		/// The strings start empty rather than null, and their properties do no checking.
		/// </summary>
		private string string1 = "";
		private string string2 = "";
		private string string3 = "";

    
		/// <summary>
		/// Default constructor.
		/// </summary>
		public HardAlarm() 
		{
		}

    
		/// <summary>
		/// Constructor using "unvalidated" data from db.
		/// </summary>
		public HardAlarm(int dbId, int dbAlarmType, int dbAlarmDescription,
			int dbScaleId, int dbAlarmStatus, long dbProgramTime, long dbActualTime,
			int dbIsActive, int dbInt1, int dbInt2, int dbInt3, double dbDouble1,
			double dbDouble2, double dbDouble3, long dbHardAlarmNo,
			string dbString1, string dbString2, string dbString3) 
		{
			// Each assignment goes through the validating setter in this order. For example, a
			// dbScaleId of 7 throws with key HardAlarm_ScaleId after Id, AlarmType and
			// AlarmDescription are already stored, and no object is returned.
			this.Id = dbId;
			// The cast itself accepts any int; the AlarmType setter then rejects any value with no
			// named member by calling Enum.IsDefined.
			this.AlarmType = (HARD_ALARM_TYPE)(dbAlarmType);
			this.AlarmDescription = (HARD_ALARM_DESCRIPTION)(dbAlarmDescription);
			this.ScaleId = dbScaleId;
			this.AlarmStatus = (HARD_ALARM_STATUS)(dbAlarmStatus);
			ProgramTime = new DateTime();
			// dbProgramTime is a tick count added to a zero-tick DateTime, so the stored value has
			// exactly that many ticks; 36000000000 ticks, for example, give 01:00 on the first
			// day. AddTicks throws ArgumentOutOfRangeException for a negative count or one past
			// DateTime.MaxValue.
			ProgramTime = ProgramTime.AddTicks(dbProgramTime);
			ActualTime = new DateTime();
			// The actual time is converted from ticks the same way, with the same range limits.
			ActualTime = ActualTime.AddTicks(dbActualTime);
			this.IsActive = dbIsActive;
			this.Int1 = dbInt1;
			this.Int2 = dbInt2;
			this.Int3 = dbInt3;
			this.Double1 = dbDouble1;
			this.Double2 = dbDouble2;
			this.Double3 = dbDouble3;
			this.HardAlarmNo = dbHardAlarmNo;
			this.String1 = dbString1;
			this.String2 = dbString2;
			this.String3 = dbString3;
		}
    

		/// <summary>
		/// Constructor using validated data.
		/// </summary>
		public HardAlarm(int id, HARD_ALARM_TYPE dbAlarmType, HARD_ALARM_DESCRIPTION dbAlarmDescription,
			int dbScaleId, HARD_ALARM_STATUS dbAlarmStatus, DateTime dbProgramTime, DateTime dbActualTime,
			int dbIsActive, int dbInt1, int dbInt2, int dbInt3, double dbDouble1,
			double dbDouble2, double dbDouble3, long dbHardAlarmNo,
			string dbString1, string dbString2, string dbString3) 
		{
			// Uses the same assignment order and validation as the database constructor, but the
			// enums and times arrive already typed, so no cast or tick conversion happens here.
			this.Id = id;
			this.AlarmType = dbAlarmType;
			this.AlarmDescription = dbAlarmDescription;
			this.ScaleId = dbScaleId;
			this.AlarmStatus = dbAlarmStatus;
			ProgramTime = new DateTime();
			ProgramTime = dbProgramTime;
			ActualTime = new DateTime();
			ActualTime = dbActualTime;
			this.IsActive = dbIsActive;
			this.Int1 = dbInt1;
			this.Int2 = dbInt2;
			this.Int3 = dbInt3;
			this.Double1 = dbDouble1;
			this.Double2 = dbDouble2;
			this.Double3 = dbDouble3;
			this.HardAlarmNo = dbHardAlarmNo;
			// String1 to String3 are taken as given, including null.
			this.String1 = dbString1;
			this.String2 = dbString2;
			this.String3 = dbString3;
		}
		/// <summary>
		/// Constructor using validated data with out the string information.
		/// </summary>
		public HardAlarm(int id, HARD_ALARM_TYPE dbAlarmType, HARD_ALARM_DESCRIPTION dbAlarmDescription,
			int dbScaleId, HARD_ALARM_STATUS dbAlarmStatus, DateTime dbProgramTime, DateTime dbActualTime,
			int dbIsActive, int dbInt1, int dbInt2, int dbInt3, double dbDouble1,
			double dbDouble2, double dbDouble3) 
		{
			// This overload has no parameters for HardAlarmNo or the strings, so HardAlarmNo stays
			// at 0 and String1 to String3 keep their empty initial values.
			this.Id = id;
			this.AlarmType = dbAlarmType;
			this.AlarmDescription = dbAlarmDescription;
			this.ScaleId = dbScaleId;
			this.AlarmStatus = dbAlarmStatus;
			ProgramTime = new DateTime();
			ProgramTime = dbProgramTime;
			ActualTime = new DateTime();
			ActualTime = dbActualTime;
			this.IsActive = dbIsActive;
			this.Int1 = dbInt1;
			this.Int2 = dbInt2;
			this.Int3 = dbInt3;
			this.Double1 = dbDouble1;
			this.Double2 = dbDouble2;
			this.Double3 = dbDouble3;
		}
   

		/// <summary>
		/// Providing a overrided ToString
		/// </summary>
		public override string ToString()
		{
			// Builds the text through the validating getters, so it throws DataValidatingException
			// if any stored value fails its check. That includes an instance from the default
			// constructor whose enum fields hold an undefined zero. String1 to String3 come before
			// HardAlarmNo in the output, and a null string adds nothing to the concatenation.
			return "HardAlarms values are: " +
				"Id = " + this.Id + ", " + 
				"AlarmType = " + this.AlarmType + ", " + 
				"AlarmDescription = " + this.AlarmDescription + ", " +
				"ScaleId = " + this.ScaleId + ", " +
				"AlarmStatus = " + this.AlarmStatus + ", " +
				"ProgramTime = " + this.ProgramTime + ", " +
				"ActualTime = " + this.ActualTime + ", " +
				"IsActive = " + this.IsActive + ", " + 
				"Int1 = " + this.Int1 + ", " +
				"Int2 = " + this.Int2 + ", " +
				"Int3 = " + this.Int3 + ", " +
				"Double1 = " + this.Double1 + ", " +
				"Double2 = " + this.Double2 + ", " +
				"Double3 = " + this.Double3 + ", " +
				"String1 = " + this.String1 + ", " +
				"String2 = " + this.String2 + ", " +
				"String3 = " + this.String3 + ", " +
				"HardAlarmNo = " + this.HardAlarmNo;
		}

		// Properties
		public int Id
		{
			get 
			{
				// Zero is accepted; only negative ids throw. The getter repeats the setter's
				// check, so a value placed in the field without the setter is still caught on
				// read.
				if (0 > this.id)
				{
					throw new DataValidatingException("\nId property not over 0.", "HardAlarm_Id");
				}
				else 
				{
					return this.id;
				}
			}
			set 
			{
				if (0 > value)
				{
					throw new DataValidatingException("\nId property not over 0. Value was " + value + ".", "HardAlarm_Id");
				}
				else
				{
					this.id = value;
				}
			}
		}
     
		public HARD_ALARM_TYPE AlarmType
		{
			get 
			{
				// Enum.IsDefined rejects any number without a named member, such as an int cast in
				// the database constructor.
				if (!Enum.IsDefined(typeof(HARD_ALARM_TYPE), this.alarmType))
				{
					throw new DataValidatingException("\nAlarmType property not a valid enum.", "HardAlarm_AlarmType");
				}
				else 
				{
					return this.alarmType;
				}
			}
			set 
			{
				if (!Enum.IsDefined(typeof(HARD_ALARM_TYPE), value))
				{
					throw new DataValidatingException("\nAlarmType set value not a valid enum. Value was " + value + ".", "HardAlarm_AlarmType");
				}
				else
				{
					this.alarmType = value;
				}
			}
		}
     
		public HARD_ALARM_DESCRIPTION AlarmDescription
		{
			get 
			{
				if (!Enum.IsDefined(typeof(HARD_ALARM_DESCRIPTION), this.alarmDescription))
				{
					throw new DataValidatingException("\nAlarmDescription property not a valid enum.", "HardAlarm_AlarmDescription");
				}
				else 
				{
					return this.alarmDescription;
				}
			}
			set 
			{
				if (!Enum.IsDefined(typeof(HARD_ALARM_DESCRIPTION), value))
				{
					throw new DataValidatingException("\nAlarmDescription set value not a valid enum. Value was " + value + ".", "HardAlarm_AlarmDescription");
				}
				else
				{
					this.alarmDescription = value;
				}
			}
		}
     
		public int ScaleId
		{
			get 
			{
				// Both ends are inclusive: 0 and 5 pass, while -1 and 6 throw.
				if ( (0 > this.scaleId) || (this.scaleId > 5))
				{
					throw new DataValidatingException("\nScaleId property not between 0 and 5.", "HardAlarm_ScaleId");
				}
				else 
				{
					return this.scaleId;
				}
			}
			set 
			{
				if ( (0 > value) || (value > 5)) 
				{
					throw new DataValidatingException("\nScaleId set value not between 0 and 5. Value was " + value + ".", "HardAlarm_ScaleId");
				}
				else
				{
					this.scaleId = value;
				}
			}
		}
     
		public HARD_ALARM_STATUS AlarmStatus
		{
			get 
			{
				if (!Enum.IsDefined(typeof(HARD_ALARM_STATUS), this.alarmStatus))
				{
					throw new DataValidatingException("\nAlarmStatus property not a valid enum.", "HardAlarm_AlarmStatus");
				}
				else 
				{
					return this.alarmStatus;
				}
			}
			set 
			{
				if (!Enum.IsDefined(typeof(HARD_ALARM_STATUS), value))
				{
					throw new DataValidatingException("\nAlarmStatus set value not a valid enum. Value was " + value + ".", "HardAlarm_AlarmStatus");
				}
				else
				{
					this.alarmStatus = value;
				}
			}
		}
     
		public DateTime ProgramTime
		{
			get 
			{
				if ((0 > this.programTime.Hour) || (this.programTime.Hour > 23) || (0 > this.programTime.Minute) || (this.programTime.Minute > 59))
				{
					throw new DataValidatingException("\nProgramTime property not a valid DateTime objekt.", "HardAlarm_ProgramTime");
				}
				else 
				{
					return this.programTime;
				}
			}
			set 
			{
				if ((0 > value.Hour) || (value.Hour > 23) || (0 > value.Minute) || (value.Minute > 59)) 
				{
					throw new DataValidatingException("\nProgramTime set value not a valid DateTime objekt.", "HardAlarm_ProgramTime");
				}
				else
				{
					this.programTime = value;
				}
			}
		}
     
		public DateTime ActualTime
		{
			get 
			{
				if ((0 > this.actualTime.Hour) || (this.actualTime.Hour > 23) || (0 > this.actualTime.Minute) || (this.actualTime.Minute > 59))
				{
					throw new DataValidatingException("\nActualTime property not a valid DateTime objekt.", "HardAlarm_ActualTime");
				}
				else 
				{
					return this.actualTime;
				}
			}
			set 
			{
				if ((0 > value.Hour) || (value.Hour > 23) || (0 > value.Minute) || (value.Minute > 59)) 
				{
					throw new DataValidatingException("\nActualTime set value not a valid DateTime objekt.", "HardAlarm_ActualTime");
				}
				else
				{
					this.actualTime = value;
				}
			}
		}
     
		public int IsActive
		{
			get 
			{
				// Only 0 and 1 pass; 2 or -1 throw with key HardAlarm_IsActive.
				if ( (0 > this.isActive) || (this.isActive > 1))
				{
					throw new DataValidatingException("\nIsActive property not between 0 and 1.", "HardAlarm_IsActive");
				}
				else 
				{
					return this.isActive;
				}
			}
			set 
			{
				if ( (0 > value) || (value > 1)) 
				{
					throw new DataValidatingException("\nIsActive set value not between 0 and 1. Value was " + value + ".", "HardAlarm_IsActive");
				}
				else
				{
					this.isActive = value;
				}
			}
		}
     
		public int Int1
		{
			get 
			{
				// Inclusive range 0 to 99999. The message writes the upper bound with a dot as the
				// thousands separator.
				if ( (0 > this.int1) || (this.int1 > 99999))
				{
					throw new DataValidatingException("\nInt1 property not between 0 and 99.999.", "HardAlarm_Int1");
				}
				else 
				{
					return this.int1;
				}
			}
			set 
			{
				if ( (0 > value) || (value > 99999)) 
				{
					throw new DataValidatingException("\nInt1 set value not between 0 and 99.999. Value was " + value + ".", "HardAlarm_Int1");
				}
				else
				{
					this.int1 = value;
				}
			}
		}
     
		public int Int2
		{
			get 
			{
				if ( (0 > this.int2) || (this.int2 > 99999))
				{
					throw new DataValidatingException("\nInt2 property not between 0 and 99.999.", "HardAlarm_Int2");
				}
				else 
				{
					return this.int2;
				}
			}
			set 
			{
				if ( (0 > value) || (value > 99999)) 
				{
					throw new DataValidatingException("\nInt2 set value not between 0 and 99.999. Value was " + value + ".", "HardAlarm_Int2");
				}
				else
				{
					this.int2 = value;
				}
			}
		}
     
		public int Int3
		{
			get 
			{
				if ( (0 > this.int3) || (this.int3 > 99999))
				{
					throw new DataValidatingException("\nInt3 property not between 0 and 99.999.", "HardAlarm_Int3");
				}
				else 
				{
					return this.int3;
				}
			}
			set 
			{
				if ( (0 > value) || (value > 99999)) 
				{
					throw new DataValidatingException("\nInt3 set value not between 0 and 99.999. Value was " + value + ".", "HardAlarm_Int3");
				}
				else
				{
					this.int3 = value;
				}
			}
		}
     
		public double Double1
		{
			get 
			{
				// Inclusive range 0 to 99999.999, compared as double, so 99999.999 passes and
				// 100000 throws.
				if ( (0 > this.double1) || (this.double1 > 99999.999))
				{
					throw new DataValidatingException("\nDouble1 property not between 0 and 99.999,999.", "HardAlarm_Double1");
				}
				else 
				{
					return this.double1;
				}
			}
			set 
			{
				if ( (0 > value) || (value > 99999.999)) 
				{
					throw new DataValidatingException("\nDouble1 set value not between 0 and 99.999,999. Value was " + value + ".", "HardAlarm_Double1");
				}
				else
				{
					this.double1 = value;
				}
			}
		}
     
		public double Double2
		{
			get 
			{
				if ( (0 > this.double2) || (this.double2 > 99999.999))
				{
					throw new DataValidatingException("\nDouble2 property not between 0 and 99.999,999.", "HardAlarm_Double2");
				}
				else 
				{
					return this.double2;
				}
			}
			set 
			{
				if ( (0 > value) || (value > 99999.999)) 
				{
					throw new DataValidatingException("\nDouble2 set value not between 0 and 99.999,999. Value was " + value + ".", "HardAlarm_Double2");
				}
				else
				{
					this.double2 = value;
				}
			}
		}
     
		public double Double3
		{
			get 
			{
				if ( (0 > this.double3) || (this.double3 > 99999.999))
				{
					throw new DataValidatingException("\nDouble3 property not between 0 and 99.999,999.", "HardAlarm_Double3");
				}
				else 
				{
					return this.double3;
				}
			}
			set 
			{
				if ( (0 > value) || (value > 99999.999)) 
				{
					throw new DataValidatingException("\nDouble3 set value not between 0 and 99.999,999. Value was " + value + ".", "HardAlarm_Double3");
				}
				else
				{
					this.double3 = value;
				}
			}
		}
     
		public long HardAlarmNo
		{
			get 
			{
				// Any non-negative long passes, including 0.
				if ( this.hardAlarmNo < 0)
				{
					throw new DataValidatingException("\nHardAlarmNo property less than 0.", "HardAlarm_HardAlarmNo");
				}
				else 
				{
					return this.hardAlarmNo;
				}
			}
			set 
			{
				if (value < 0) 
				{
					throw new DataValidatingException("\nHardAlarmNo set value less than 0. Value was " + value + ".", "HardAlarm_HardAlarmNo");
				}
				else
				{
					this.hardAlarmNo = value;
				}
			}
		}

		/// <summary>
		/// No validation here: any string, null or empty, is stored as given.
		/// </summary>
		public string String1
		{
			get { return this.string1; }
			set { this.string1 = value; }
		}
		public string String2
		{
			get { return this.string2; }
			set { this.string2 = value; }
		}
		public string String3
		{
			get { return this.string3; }
			set { this.string3 = value; }
		}

		/// <summary>
		/// Reinterprets int3 as HARD_ALARM_DESCRIPTION_ENUM, so Int3 and Enum1 always describe the
		/// same stored number and writing one changes the other.
		/// </summary>
		public HARD_ALARM_DESCRIPTION_ENUM Enum1
		{
			get 
			{
				// Throws when the current int3 has no named member in HARD_ALARM_DESCRIPTION_ENUM,
				// even if it is a valid Int3 within 0 to 99999.
				if (!Enum.IsDefined(typeof(HARD_ALARM_DESCRIPTION_ENUM), this.int3))
				{
					throw new DataValidatingException("\nEnum1 property not a valid enum.", "HardAlarm_Enum1");
				}
				else 
				{
					return (HARD_ALARM_DESCRIPTION_ENUM)this.int3;
				}
			}
			set 
			{
				if (!Enum.IsDefined(typeof(HARD_ALARM_DESCRIPTION_ENUM), value))
				{
					throw new DataValidatingException("\nEnum1 set value not a valid enum. Value was " + value + ".", "HardAlarm_Enum1");
				}
				else
				{
					// Writes int3 directly rather than through the Int3 setter, so the 0 to 99999
					// range check does not run on this path.
					this.int3 = (int)value;
				}
			}
		}
     
		public HardAlarm clone() 
		{
			// Reads every value through its getter and passes it to the validated constructor, so
			// the copy is checked twice and cloning throws if the source holds an invalid value.
			// The strings are passed as the same references.
			return new HardAlarm(Id, AlarmType, AlarmDescription, ScaleId, AlarmStatus, 
				ProgramTime, ActualTime, IsActive, Int1, Int2, Int3, Double1, Double2, Double3, 
				HardAlarmNo, String1, String2, String3);
		}

		#region ISerializable methods
		/// <summary>
		/// Constructor that restores all data from the serialization info.
		/// </summary>
		/// <param name="info">Serializationinfo to deserialize from.</param>
		/// <param name="context">Streamingcontext connect to serialisation stream.</param>
		public HardAlarm (SerializationInfo info, StreamingContext context) 
		{	
			// Restoring the fields is left entirely to SerializationHelper.deserializeObject. The
			// field initializers have already run before this call, so they give the starting
			// values.
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Sets all data in Serialize info.
		/// </summary>
		/// <param name="info">Serializationinfo to serialize to.</param>
		/// <param name="context">Streamingcontext connect to serialisation stream.</param>
		public void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			// Writing the fields out is left to SerializationHelper.serializeObject, the
			// counterpart of the restoring constructor above.
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}

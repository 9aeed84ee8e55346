/*
 * Serializable record of one log on or log off event: a step id, a user number, a time and a
 * LOGONOFF_STATUS. Values can come either typed or as raw database integers and ticks. The public
 * properties check ranges on both read and write. The constructors assign the fields directly, so
 * they bypass those checks until a property is read. Serialization goes through
 * SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for LogOnOff.
	/// </summary>
	[Serializable]
	public class LogOnOff : ISerializable
	{
		/// <summary>
		/// Id of Step.
		/// </summary>
		private int			    tid;
		/// <summary>
		/// Number of User
		/// </summary>
		private int				userId;
		/// <summary>
		/// LogTime
		/// </summary>
		private DateTime	logTime;
		/// <summary>
		/// Status
		/// </summary>
		private LOGONOFF_STATUS	status;

		public LogOnOff(int dbTid, int dbUserId, DateTime dbLogTime, LOGONOFF_STATUS dbStatus)
		{
			this.tid			= dbTid;
			this.userId			= dbUserId;
			this.logTime		= dbLogTime;
			this.status			= dbStatus;
		}
        /// <summary>
        /// Builds the record from raw stored values. The time arrives as a tick count and the
        /// status as a plain integer.
        /// </summary>
        public LogOnOff(int dbTid, int dbUserId, long dbLogTime, int dbStatus)
        {
            this.tid            = dbTid;
            this.userId         = dbUserId;
            // new DateTime() has zero ticks, so after AddTicks the result's Ticks equals
            // dbLogTime. For example, 864000000000 (one day of ticks) gives midnight one day after
            // DateTime.MinValue. A negative count or a too-large count makes AddTicks throw
            // ArgumentOutOfRangeException.
            this.logTime        = new DateTime();
            this.logTime        = this.logTime.AddTicks(dbLogTime);
            // The cast does not check the value, so an undefined status is stored here and is only
            // rejected later by the Status getter.
            this.status         = (LOGONOFF_STATUS) dbStatus;
        }

		/// <summary>
		/// Leaves every field at its default, so status holds the enum's zero value.
		/// </summary>
		public LogOnOff()
		{
		}

		public int Tid
		{
			get
			{
				// Checked on read as well as write, because the constructors set the field without
				// going through this setter.
				if (tid < 0)
					throw new DataValidatingException("\nTid property less than 0.", "LogOnOff_Tid");
				return tid;
			}
			set
			{
				if ( value < 0)
					throw new DataValidatingException("\nTid set value less than 0. Value was " + value + ".", "LogOnOff_Tid");
				tid = value; 
			}
		}

		public int UserId
		{
			get
			{
				if (userId < 0)
					throw new DataValidatingException("\nUserId property less than 0.", "LogOnOff_UserId");
				return userId;
			}
			set
			{
				if ( value < 0)
					throw new DataValidatingException("\nUserId set value less than 0. Value was " + value + ".", "LogOnOff_UserId");
				userId = value; 
			}
		}

		public DateTime LogTime
		{
			get
			{
				if (logTime.Hour < 0 || logTime.Hour > 23 || logTime.Minute < 0 || logTime.Minute > 59 )
					throw new DataValidatingException("\nLogTime property not a valid DateTime objekt.", "LogOnOff_LogTime");
				return logTime;
			}
			set
			{
				if (value.Hour < 0 || value.Hour > 23 || value.Minute < 0 || value.Minute > 59 )
					throw new DataValidatingException("\nLogTime set value not a valid DateTime objekt.", "LogOnOff_LogTime");
				logTime = value; 
			}
		}

		public LOGONOFF_STATUS Status
		{
			get
			{
				// Rechecked on read, since the integer constructor can leave a status that is not
				// a defined LOGONOFF_STATUS member.
				if (!Enum.IsDefined(typeof(LOGONOFF_STATUS), status))
					throw new DataValidatingException("\nStatus property not a valid enum.", "LogOnOff_Status");
				return status;
			}
			set
			{
				if (!Enum.IsDefined(typeof(LOGONOFF_STATUS), value))
					throw new DataValidatingException("\nStatus set value not a valid enum. Value was " + value + ".", "LogOnOff_Status");
				status = value; 
			}
		}

		public override string ToString ()
		{	
			// Reads through the validating properties, so ToString throws DataValidatingException
			// if any field is out of range.
			return "LogOnOffs values are: Tid = " + this.Tid +
				", UserId = " + this.UserId +
				", LogTime = " + this.LogTime +
				", Status = " + this.Status;
		}        
        
        public LogOnOff(SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.deserializeObject(info, this);
		}
    
		public void GetObjectData (SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}

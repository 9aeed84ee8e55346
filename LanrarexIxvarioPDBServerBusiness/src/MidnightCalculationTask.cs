/*
 * Describes a scheduled task that carries four settings: how many days of backup data to keep,
 * whether to back up automatically every midnight, and maximum ages for events and for statistical
 * data. The constructor sets the TaskType tag and the start time and interval on the Task base,
 * then stores the settings without range checks. Serialization is handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for MidnightCalculationTask.
	/// </summary>
	/// 
	[Serializable]
	public class MidnightCalculationTask : Task, ISerializable
	{
		#region Private members

		private int saveBackupDataForDays;
        private bool automaticBackupEveryMidnight;
        private int eventsMaxAge;
        private int statisticalDataMaxAge;
		#endregion

		#region Public properties
		public int SaveBackupDataForDays
		{
			get
			{
				return saveBackupDataForDays;
			}
			set
			{
				saveBackupDataForDays = value;
			}
		}

		public bool AutomaticBackupEveryMidnight
		{
			get
			{
				return automaticBackupEveryMidnight;
			}
			set
			{
				automaticBackupEveryMidnight = value;
			}
		}

		public int EventsMaxAge
		{
			get
			{
				return eventsMaxAge;
			}
			set
			{
				eventsMaxAge = value;
			}
		}

		public int StatisticalDataMaxAge
		{
			get
			{
				return statisticalDataMaxAge;
			}
			set
			{
				statisticalDataMaxAge = value;
			}
		}
		#endregion

		#region Constructors
	
		// Constructor for the Midnight calculationtask.
		public MidnightCalculationTask(DateTime startTime, TimeSpan startInterval, int saveBackupDataForDays, bool automaticBackupEveryMidnight, int eventsMaxAge, int statisticalDataMaxAge)
		{
			// This is the only place in the class that sets the type tag. The deserialization
			// constructor does not assign it, so there it holds whatever SerializationHelper fills
			// in.
			TaskType = TASK_TYPE.MIDNIGHT_CALCULATION_TASK;
			StartTime = startTime;
			StartInterval = startInterval;
			// Writes the field directly instead of going through SaveBackupDataForDays. Both are
			// plain assignments, so the result is the same.
			this.saveBackupDataForDays = saveBackupDataForDays;
            AutomaticBackupEveryMidnight = automaticBackupEveryMidnight;
            EventsMaxAge = eventsMaxAge;
            StatisticalDataMaxAge = statisticalDataMaxAge;
		}
		#endregion
	
        #region ISerializable Members
        public MidnightCalculationTask(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion
    }
}

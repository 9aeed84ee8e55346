/*
 * Holds a status snapshot: the local time, the program time, the current operation message, a hard
 * alarm, a table of soft alarms, and a weight and a name for each scale. It is a pure data holder.
 * All properties are unchecked get/set over their fields, and serialization is handed to
 * SerializationHelper.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for PDBSummary.
	/// </summary>
	[Serializable]
	public class PDBSummary : ISerializable
	{
		#region Private members
		private DateTime localTime;
		private DateTime programTime;
		private OperationMessage operationMessage;
		private HardAlarm hardAlarm;
		/// <summary>
		/// Starts as an empty table rather than null, so a default instance can take entries
		/// directly. The SoftAlarms setter replaces it with whatever table is given.
		/// </summary>
		private Hashtable softAlarm = new Hashtable();
		/// <summary>
		/// Five slots, indexed 0 to 4, that start at 0.0. The ScaleWeights setter replaces the
		/// whole array without a length check, so its length is five only until it is set.
		/// </summary>
		private double [] scaleWeights = new double[5];
		/// <summary>
		/// Five slots that start as null strings. Like ScaleWeights, the setter can replace the
		/// array with one of any length.
		/// </summary>
		private string [] scaleNames = new String[5];
        
		#endregion

		#region Public properties
		public DateTime LocalTime
		{
			get
			{
				return localTime;
			}
			set
			{
				localTime = value;
			}
		}

		public DateTime ProgramTime
		{
			get
			{
				return programTime;
			}
			set
			{
				programTime = value;
			}
		}

		public  OperationMessage OperationMessage
		{
			get
			{
				return operationMessage;
			}
			set
			{
				operationMessage = value;
			}
		}

		public HardAlarm HardAlarm
		{
			get
			{
				return hardAlarm;
			}
			set
			{
				hardAlarm = value;
			}
		}
		public Hashtable SoftAlarms
		{
			get
			{
				return softAlarm;
			}
			set
			{
				softAlarm = value;
			}
		}

		public double[] ScaleWeights
		{
			get
			{
				return scaleWeights;
			}
			set
			{
				scaleWeights = value;
			}
		}

		public string[] ScaleNames
		{
			get
			{
				return scaleNames;
			}
			set
			{
				scaleNames = value;
			}
		}
		#endregion

		#region Constructors

		public PDBSummary()
		{
		}

		#endregion

        #region ISerializable Members
        public PDBSummary(SerializationInfo info, StreamingContext context)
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

/*
 * Holds one pen log record as plain fields, each exposed through a get/set property. The long
 * constructor fills every field from database-style values and turns the ticks count into a
 * DateTime. The parameterless constructor leaves all fields at their defaults. Serialization runs
 * through ISerializable, and both directions hand the whole object to SerializationHelper.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// A pen log entry (table penlog): dead and moved animals of a pen. TimeStamp is the text stamp
	/// "yyyyMMdd HHmmss"; TimeStamp_DateTime the same moment (stored as ticks).
	/// </summary>
	[Serializable()]
	public class PenLog : ISerializable
	{
		private int tid;
		private int penId;
		private string sowId;
		private int noOfDead;
		private double avgWeightOfDead;
		private int noOfMoved;
		private double avgWeightOfMoved;
		private int movedToId;
		private int movedToNodeId;
		private int movedFromNodeId;
		private string timeStamp;
		private DateTime timeStamp_DateTime;

		/// <summary>
		/// Leaves numbers at zero, strings null and TimeStamp_DateTime at DateTime.MinValue.
		/// </summary>
		public PenLog()
		{
		}

		/// <summary>
		/// The text stamp and the ticks value are stored separately, and nothing here checks that
		/// they describe the same moment.
		/// </summary>
		public PenLog(int dbTid, int dbPenId, string dbSowId, int dbNoOfDead, double dbAvgWeightOfDead, int dbNoOfMoved, double dbAvgWeightOfMoved, int dbMovedToId, int dbMovedToNodeId, int dbMovedFromNodeId, string dbTimeStamp, long dbTimeStamp_DateTime)
		{
			tid = dbTid;
			penId = dbPenId;
			sowId = dbSowId;
			noOfDead = dbNoOfDead;
			avgWeightOfDead = dbAvgWeightOfDead;
			noOfMoved = dbNoOfMoved;
			avgWeightOfMoved = dbAvgWeightOfMoved;
			movedToId = dbMovedToId;
			movedToNodeId = dbMovedToNodeId;
			movedFromNodeId = dbMovedFromNodeId;
			timeStamp = dbTimeStamp;
			// The long is read as 100-nanosecond ticks, so 0 gives DateTime.MinValue, and a value
			// outside DateTime's range, such as a negative one, throws
			// ArgumentOutOfRangeException.
			timeStamp_DateTime = new DateTime(dbTimeStamp_DateTime);
		}

		public int Tid
		{
			get { return tid; }
			set { tid = value; }
		}

		public int PenId
		{
			get { return penId; }
			set { penId = value; }
		}

		public string SowId
		{
			get { return sowId; }
			set { sowId = value; }
		}

		public int NoOfDead
		{
			get { return noOfDead; }
			set { noOfDead = value; }
		}

		public double AvgWeightOfDead
		{
			get { return avgWeightOfDead; }
			set { avgWeightOfDead = value; }
		}

		public int NoOfMoved
		{
			get { return noOfMoved; }
			set { noOfMoved = value; }
		}

		public double AvgWeightOfMoved
		{
			get { return avgWeightOfMoved; }
			set { avgWeightOfMoved = value; }
		}

		public int MovedToId
		{
			get { return movedToId; }
			set { movedToId = value; }
		}

		public int MovedToNodeId
		{
			get { return movedToNodeId; }
			set { movedToNodeId = value; }
		}

		public int MovedFromNodeId
		{
			get { return movedFromNodeId; }
			set { movedFromNodeId = value; }
		}

		public string TimeStamp
		{
			get { return timeStamp; }
			set { timeStamp = value; }
		}

		public DateTime TimeStamp_DateTime
		{
			get { return timeStamp_DateTime; }
			set { timeStamp_DateTime = value; }
		}

		/// <summary>
		/// The formatter calls this constructor when it deserializes, and the fields hold their
		/// defaults until the helper fills them.
		/// </summary>
		public PenLog(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// The formatter calls this when it serializes, so the fields written here must match what
		/// the deserializing constructor reads back.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}

using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// One IO command or event inside an IOMsg: the logic id, the physical address (Node = IO module,
	/// PhysicalId, ExitType) and the value.
	/// </summary>
	[Serializable()]
	public class IODataMessage : ISerializable
	{
		private int logicalId;
		private int physicalId;
		private int node;
		private PHYSICIO_EXIT_TYPE exitType;
		private int theValue;
		private IO_MESSAGE_TYPE ioMessageType;
		private int eventID;
		private int threshold;

		public IODataMessage()
		{
		}

		public int LogicalId
		{
			get { return logicalId; }
			set { logicalId = value; }
		}

		public int PhysicalId
		{
			get { return physicalId; }
			set { physicalId = value; }
		}

		public int Node
		{
			get { return node; }
			set { node = value; }
		}

		public PHYSICIO_EXIT_TYPE ExitType
		{
			get { return exitType; }
			set { exitType = value; }
		}

		public int TheValue
		{
			get { return theValue; }
			set { theValue = value; }
		}

		public IO_MESSAGE_TYPE IoMessageType
		{
			get { return ioMessageType; }
			set { ioMessageType = value; }
		}

		public int EventID
		{
			get { return eventID; }
			set { eventID = value; }
		}

		public int Threshold
		{
			get { return threshold; }
			set { threshold = value; }
		}

		/// <summary>
		/// Returns a shallow copy of this instance: lists and referenced objects are shared.
		/// </summary>
		public IODataMessage clone()
		{
			return (IODataMessage)this.MemberwiseClone();
		}

		public IODataMessage(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}

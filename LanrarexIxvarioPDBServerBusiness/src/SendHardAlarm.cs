/*
 * A parameter object of type SEND_HARD_ALARM that carries one HARD_ALARM_DESCRIPTION. Both
 * ordinary constructors set Type, the second also stores the description, and serialization goes
 * through SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class SendHardAlarm : PCParam, ISerializable
	{
		private HARD_ALARM_DESCRIPTION hardAlarmDescription;

		public HARD_ALARM_DESCRIPTION HardAlarmDescription
		{
			get{ return hardAlarmDescription; }
			set{ hardAlarmDescription = value; }
		}

		/// <summary>
		/// The description keeps its enum default until HardAlarmDescription is set.
		/// </summary>
		public SendHardAlarm()
		{
			Type = REMOTE_PARAM.SEND_HARD_ALARM;
		}

		public SendHardAlarm(HARD_ALARM_DESCRIPTION hardAlarmDesc)
		{
			Type = REMOTE_PARAM.SEND_HARD_ALARM;
			hardAlarmDescription = hardAlarmDesc;
		}

		/// <summary>
		/// Type is not set here; it comes from what SerializationHelper restores.
		/// </summary>
		public SendHardAlarm(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info,this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info,this);
		}
	}
}

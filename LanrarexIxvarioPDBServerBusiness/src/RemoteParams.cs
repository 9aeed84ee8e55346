using System;
using System.Runtime.Serialization;
using System.ComponentModel;



namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	#region SendSms
	/// <summary>
	/// Beskrivelse for SendSms
	/// </summary>
	[Serializable]
	public class SendSms: PCParam, ISerializable {

		/// <summary>
		/// A remote command to send a text message. Neither the text nor the parameter array is
		/// checked, so null for either is accepted and stored.
		/// </summary>
		private SmsText thesmSmsText;
		private string[] listOfParams;

		public SmsText TheSmsText {
			get	{
				return thesmSmsText;
			}
			set	{
				thesmSmsText = value;
			}
		}
		/// <summary>
		/// The array is stored and returned as the same reference, with no copy. Changes a caller
		/// makes to it are visible through this object.
		/// </summary>
		public string[] ListOfParams {
			get	{
				return listOfParams;
			}
			set	{
				listOfParams = value;
			}
		}
		
		/// <summary>
		/// Constructor for SendSms
		/// </summary>
		public SendSms(SmsText theSmsText, string[] listOfParams) {
			this.thesmSmsText = theSmsText;
			this.listOfParams = listOfParams;
			// Type identifies the remote command to the receiver, so every constructor sets it.
			this.Type = REMOTE_PARAM.SEND_SMS;
		}
		/// <summary>
		/// Constructor for SendSms
		/// </summary>
		public SendSms() {
			this.Type = REMOTE_PARAM.SEND_SMS;
		}
		
		#region De-/Serialization
		
		/// <summary>
		/// Constructor for SendSms Deserializing
		/// </summary>
		public SendSms(SerializationInfo info, StreamingContext context)
		{
			// Deserialize
			SerializationHelper.deserializeObject(info, this);
			
		}
		/// <summary>
		/// Method for SendSms Serializing
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			// Serialize
			SerializationHelper.serializeObject(info, this);
		}
		
		#endregion

	}
	#endregion

	#region ResetRemoteAlarm
	/// <summary>
	/// Description for ResetRemoteAlarm
	/// </summary>
	[Serializable]
	public class ResetRemoteAlarm: PCParam, ISerializable {

		/// <summary>
		/// Identifies the alarm to reset. Any long is accepted, with no range check.
		/// </summary>
		private long errorId;

		public long ErrorId {
			get {
				return errorId;
			}
			set {
				errorId = value;
			}
		}
		
		/// <summary>
		/// Constructor for ResetRemoteAlarm
		/// </summary>
		public ResetRemoteAlarm(long errorId) {
			ErrorId = errorId;
			// Type is set after ErrorId. The two are independent, so their order does not matter.
			this.Type = REMOTE_PARAM.RESET_REMOTE_ALARM;
		}
		/// <summary>
		/// Constructor for ResetRemoteAlarm
		/// </summary>
		public ResetRemoteAlarm() {
			this.Type = REMOTE_PARAM.RESET_REMOTE_ALARM;
		}
		
		#region De-/Serialization
		
		/// <summary>
		/// Constructor for ResetRemoteAlarm Deserializing
		/// </summary>
		public ResetRemoteAlarm(SerializationInfo info, StreamingContext context)
		{
			// Deserialize
			SerializationHelper.deserializeObject(info, this);
			
		}
		/// <summary>
		/// Method for ResetRemoteAlarm Serializing
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			// Serialize
			SerializationHelper.serializeObject(info, this);
		}
	
		#endregion
	}
	#endregion

}

namespace SMSGateway
{
	/// <summary>
	/// context commands of the modem
	/// </summary>
	public enum COMMANDTYPE
	{ 
		/// <summary>
		/// Values are implicit from 0, so inserting a member shifts every later value.
		/// </summary>
		MODEM_RESET,
		PIN,
		PIN_STATUS,
		RECIEVE_SMS_INFO,
		NETWORK_STATUS,
		SMS_OUT,
		DELETE_SMS,
		STORAGE,
		SMS_IN,
		NONE
	}
}

namespace SMSGateway
{
	/// <summary>
	/// CLASS_ALL is listed first but is 4; default value 0 means CLASS_REC_UNREAD.
	/// </summary>
	public enum SMS_IN_TYPE
	{
		//
		// Summary:
		//     All messages
		CLASS_ALL = 4,
		//
		// Summary:
		//     Incoming message unread
		CLASS_REC_UNREAD = 0,
		//
		// Summary:
		//     Incoming message read
		CLASS_REC_READ = 1,
		//
		// Summary:
		//     Outgoing message unsent
		CLASS_STO_UNSENT = 2,
		//
		// Summary:
		//     Outgoing message sent
		CLASS_STO_SENT = 3
	}

}

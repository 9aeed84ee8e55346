namespace SMSGateway
{
	/// <summary>
	/// error codes, only valid within context of the send or recieved SMS
	/// </summary>
	public enum ERROR_CODE
	{
		/// <summary>
		/// Zero is the default, so an unset code reads as NO_ERROR.
		/// </summary>
		NO_ERROR=0,
		SERIEL_COMMUNICATION,
		SEND_TIMEOUT,
		NO_PIN_CODE,
		COMMAND_SEND_ERROR
	}
}

namespace SMSGateway
{
	/// <summary>
	/// message encondings of the GSM network
	/// </summary>
	public enum MESSAGE_ENCODING
	{
		/// <summary>
		/// Values are explicit, so reordering these members keeps their numbers.
		/// </summary>
		MESSAGE_ENCODING_7BIT=0,
		MESSAGE_ENCODING_8BIT=1,
		MESSAGE_ENCODING_UNICODE=2
	}
}

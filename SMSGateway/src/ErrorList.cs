/*
 * Defines result codes, initialization stages and command kinds; a kind's numeric value doubles as
 * its queue priority, and lower values are sent first.
 */
namespace SMSGateway
{
	/// <summary>
	/// Error List
	/// </summary>
	public enum ERROR_CODE
	{
		COMMAND_TIMEOUT=0,
		COMMAND_SEND_ERROR=1,
		PIN_ERROR=3,
		SEND_TIMEOUT=4,
		NO_ERROR=100
	};	
	
	public enum INIT_STATE_PROGRESS
	{	PIN_NOT_ENTERED=0,
		PENDING_PIN_STATUS=1,
		PIN_OK=2,
		READY=3
	};
	
	public enum COMMANDTYPE
	{	PIN_STATUS=0,
		PIN=1,
		RECIEVE_SMS_INFO=2,
		SETTINGS=3,
		SMS_IN=4,
		NONE=99};
}

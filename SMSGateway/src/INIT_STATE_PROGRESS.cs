/*
 * Lists initialization stages as an enum with implicit values 0 through 3, declared from
 * PIN_NOT_ENTERED to READY.
 */
namespace SMSGateway
{
	public enum INIT_STATE_PROGRESS
	{
		PIN_NOT_ENTERED,
		PENDING_PIN_STATUS,
		PIN_OK,
		READY
	}
}

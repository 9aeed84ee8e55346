/*
 * Thirty members with written numbers, 0 through 29, with no gaps, so each number maps to exactly
 * one name. Reordering lines leaves every value unchanged. An unnumbered member would take the
 * previous value plus one, which duplicates the next member if inserted mid-list, or gives 30 if
 * appended at the end.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum REMOTE_RETURN_TYPE
	{		
		LIQUID_MINERALS_COMPONENT_SYNC = 0,
		REMOTE_REFERENCE = 1,
		ORDER_STATUS = 2,
		REMOTE_INTAKE_BATCH = 3,
		REMOTE_ALLOCATION_STATUS = 4,
		REMOTE_REG_MIX_INTAKE_ON_SCALE_STATUS = 5,
		REMOTE_SCALE = 6,
		REMOTE_MIX = 7,
		REMOTE_INTAKEN_AMOUNT = 8,
		REMOTE_REGISTER_MOVE_MIXTURE_RESULT = 9,
		REMOTE_TRANSFER_ID = 10,
		RETURN_REG_MOVE_MIXTURE = 11,
		RETURN_REMOTE_REGISTER_LOSS_OR_GAIN_ON_BATCH = 12,
		RETURN_REG_INTAKE_FROM_SILO = 13,
		RETURN_DELETE_TEMP_BATCHCONSISTOF = 14,
		CHECK_REMOTE_COMPONENT_RESULT = 15,
		REMOTE_RESULT	= 16,
		REMOTE_SILO	= 17,
		REMOTE_NUMBER_OF_ORDERS_WAITING	= 18,
		REMOTE_PEN	= 19,
		REMOTE_CHECK_OUTLET_CLOSED_AND_TANK_EMPTY	= 20,
		REMOTE_CHECK_IF_TANK_IS_DELIVERING_TO_WANTED_MIXSILO	= 21,
		REMOTE_CHECK_ROOM_IN_TANK	= 22,
		UPDATE_SCALE_STATUS	= 23,
		COMPONENT_BATCH		= 24,
		REMOTE_REG_TRANSFER_FROM_MIXISLO	= 25,
		CHECK_REMOTE_MIXSILO_COMPONENT_RESULT = 26,
		REMOTE_LOGORDER_COUNT = 27,
		REMOTE_BIT = 28,
		T_NUMBER_OF_WAITING_ORDERS = 29
	}
}

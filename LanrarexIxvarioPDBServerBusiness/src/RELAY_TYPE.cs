/*
 * Written values run 0 through 16 with no gaps; NONE is 0 and therefore also what an unassigned
 * variable of this type holds.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum RELAY_TYPE
	{
		NONE = 0,
		CYCLE_HEATER = 1,
		CONTINUE_HEATER = 2,
		CLIMZONE2_HEAT = 3,
		FAN_1 = 4,
		FAN_2 = 5,
		FAN_3 = 6,
		FAN_4 = 7,
		FAN_5 = 8,
		COOL = 9,
		WINCH_OPEN = 10,
		WINCH_CLOSE = 11,
		SPRINKLER = 12,
		WASHING = 13,
		EXTRA_SYSTEM = 14,
		ALARM = 15,
		TRIAC = 16
	}
}

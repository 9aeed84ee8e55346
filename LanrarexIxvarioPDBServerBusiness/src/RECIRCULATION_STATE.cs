/*
 * Values run 0 to 8 in declaration order, DEFAULT at 0 and RECIRCULATION_DONE last at 8; inserting
 * a member shifts every later value.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum RECIRCULATION_STATE
	{
		DEFAULT = 0,
		STARTING_RECIRCULATION,
		WAITING_FOR_EQUIPMENT,
		CLOSING_SHUTOFF_VALVE,
		SCALE_AND_PIPE_VALVES_OPEN_WAITING_FOR_PUMP_TO_START,
		SCALE_AND_PIPE_VALVES_OPEN_PUMP_RUNNING,
		SCALE_AND_PIPE_VALVES_OPEN_PUMP_STOPPED,
		SCALE_AND_PIPE_VALVES_CLOSED,
		RECIRCULATION_DONE
	}
}

/*
 * Values run 0 to 9 in declaration order, INIT at 0; inserting a member shifts every later value
 * up by one.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum RESIDUE_FREE_FEEDING_STATE
	{
		INIT = 0,
		CALCULATING,
		INIT_CHANGING_BATCH_ON_PIPE,
		CHANGING_BATCH_ON_PIPE,
		REGISTER_CHANGING_BATCH_ON_PIPE,
		CHANGE_BATCH_ON_PIPE_DONE,
		READY_TO_FEED_FROM_FEEDING_TANK,
		READY_TO_FEED_FROM_SHOVE_MIXTURE_TANK,
		FEEDING_FROM_FEEDING_MIXTURE_TANK,
		FEEDING_FROM_SHOVE_MIXTURE_TANK
	}
}

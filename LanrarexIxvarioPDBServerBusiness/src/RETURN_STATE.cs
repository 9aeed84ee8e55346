/*
 * RETURN and END_STATE take 1 and 2 by position, so the written 3 follows without a clash.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum RETURN_STATE
	{
		FIRST_STATE = 0,
		RETURN,
		END_STATE,
		STATE_RETURN_INITIATED = 3
	}
}

/*
 * NOTRUNNINGPROGRAM is 0 and RUNNINGPROGRAM takes 1 by position.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum ProgramState
	{
		NOTRUNNINGPROGRAM = 0,
		RUNNINGPROGRAM
	}
}

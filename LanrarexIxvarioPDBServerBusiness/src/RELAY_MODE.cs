/*
 * NORM_OPEN is 0, and so the default; NORM_CLOSED is 1.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum RELAY_MODE
	{
		NORM_OPEN = 0,
		NORM_CLOSED = 1
	}
}

/*
 * NORMAL is 0, and so the default, while DUAL_PIPED takes 1.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum RECIRCULATION_TYPE
	{
		NORMAL = 0,
		DUAL_PIPED
	}
}

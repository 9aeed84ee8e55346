/*
 * FEEDING_MIXTURE is 0, and so the default; SHOVE_MIXTURE is 1.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum RESIDUE_FREE_INTAKE_OF
	{
		FEEDING_MIXTURE = 0,
		SHOVE_MIXTURE
	}
}

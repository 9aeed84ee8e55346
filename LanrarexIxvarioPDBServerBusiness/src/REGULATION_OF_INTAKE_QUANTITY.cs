/*
 * SUPPLEMENT is 0, and so the type's default; MINIMUM_AMOUNT is 1.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum REGULATION_OF_INTAKE_QUANTITY
	{
		SUPPLEMENT = 0,
		MINIMUM_AMOUNT = 1
	}
}

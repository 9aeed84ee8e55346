/*
 * No numbers are written, so SET is 0 and the default, and OUTSTANDING is 3.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum REFERENCE_STATUS
	{
		SET,
		CLEARED,
		RESPONDED,
		OUTSTANDING
	}
}

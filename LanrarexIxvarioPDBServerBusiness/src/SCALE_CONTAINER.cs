/*
 * MAIN is 0 and the default; SUBCONTAINER_1 is 1, SUBCONTAINER_2 is 2 and ALL is 3.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum SCALE_CONTAINER
	{
		MAIN = 0,
		SUBCONTAINER_1,
		SUBCONTAINER_2,
		ALL
	}
}

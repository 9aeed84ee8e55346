/*
 * NOT_ASSIGNED is 0, and so the default; INSERT is 1 and UPDATE 2.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum RegisterIntakeOfComponent_Type
	{
		NOT_ASSIGNED = 0,
		INSERT,		
		UPDATE
	}
}

/*
 * Written values 0 to 2: INSERT, UPDATE, DELETE in that order.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum REGISTER_SOW_WITH
	{
		INSERT = 0,
		UPDATE = 1,
		DELETE = 2
	}
}

/*
 * Two command states: NOT_ACTIVE is 0 and the default, ACTIVE is 1.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum COMMAND_STATE { NOT_ACTIVE, ACTIVE }
}

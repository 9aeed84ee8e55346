/*
 * Pipe role: PRIMARY is 0 and the default, SECONDARY is 1.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum PIPE_IS_PRIMARY_OR_SECONDARY
    {
        PRIMARY = 0,
        SECONDARY = 1,
    }
}

/*
 * Time rule kinds, with TIME at 0, PERIOD at 1 and ALWAYS at 2.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum WhichTime
    {
        TIME,
        PERIOD,
        ALWAYS
    }
}

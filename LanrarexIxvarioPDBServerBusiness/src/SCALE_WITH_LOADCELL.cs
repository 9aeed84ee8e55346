/*
 * FALSE is 0 and TRUE is 1, the same as Convert.ToInt32 gives for a bool.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SCALE_WITH_LOADCELL
    {
        FALSE,
        TRUE
    }
}

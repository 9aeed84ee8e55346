/*
 * Mixing kind: NORMAL is 0 and the default, DUAL_PIPED is 1.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum MIXING_TYPE
    {
        NORMAL = 0,
        DUAL_PIPED = 1
    }
}

/*
 * Transfer source, where DEFAULT at 0 is the value an unset field holds.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum TRANSFER_FROM
    {
        DEFAULT,
        LIQUID_FEEDING,
        LIQUID_MINERALS
    }
}

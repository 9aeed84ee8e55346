/*
 * Three quantity kinds, from ORDERED_QUANTITY at 0 to RESIDUAL_QUANTITY at 2.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum TRANSFER
    {
        ORDERED_QUANTITY,
        QUANTITY,
        RESIDUAL_QUANTITY
    }
}

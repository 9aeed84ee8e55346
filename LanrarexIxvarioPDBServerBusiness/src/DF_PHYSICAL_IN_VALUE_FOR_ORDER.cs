/*
 * Four physical input values for orders: LOW is 0, HIGH is 1.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DF_PHYSICAL_IN_VALUE_FOR_ORDER { LOW, HIGH, ORDER_WHEN_TROUGH_NOT_EMPTY, ORDER_WHEN_TROUGH_EMPTY }
}

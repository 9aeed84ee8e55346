/*
 * Eight order conditions numbered 0 to 7; ALWAYS is 0, so it is the default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DF_ORDER_CONDITION { ALWAYS, EMPTY_SENSOR, FULL_SENSOR, LEVEL_SENSOR, ORDER_WHEN_EMPTY_TROUGH, ORDER_WHEN_FULL_TROUGH, ORDER_WHEN_LVL_SENSOR, ORDER_FOR_OCCASION }
}

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// ALWAYS is 0 and the default order condition.
    /// </summary>
    public enum DF_ORDER_CONDITION { ALWAYS, EMPTY_SENSOR, FULL_SENSOR, LEVEL_SENSOR }
}

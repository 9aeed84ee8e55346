namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// ACTIVE is 0 here, while LOG_ORDER_STATUS uses 1 for ACTIVE. Do not cast between the two.
    /// </summary>
    public enum LOG_BATCH_STATUS
    {
        ACTIVE = 0,
        NOT_ACTIVE = 1
    }
}

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// NOT_ACTIVE is 0 and ACTIVE is 1, the reverse of LOG_BATCH_STATUS.
    /// </summary>
    public enum LOG_ORDER_STATUS
    {
        NOT_ACTIVE = 0,
        ACTIVE = 1,
        DONE = 2,
        CANCELED = 3,
        READY_FOR_INTAKE = 4,
        READY_FOR_TRANSFER = 5,
        DELIVERY_RUNNING = 6,
        READY_FOR_DELIVERY = 7,
        INCLUDED_IN_DELIVERY = 8
    }
}

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// ACTIVE is 0 here, while LOG_ORDER_STATUS uses 1 for ACTIVE. Do not cast between the two.
    /// </summary>
    public enum LOG_BATCH_STATUS
    {
        ACTIVE = 0,
        NOT_ACTIVE = 1,
        AT_DESTINATION = 2,
        BAT_DELETED = 3,
        FROM_BATCH = 6,
        TO_BATCH = 7,
        DONE = 9,
        ACTIV_FEEDING = 10,
        // Other names the server uses for members above; each has that member's value.
        LOG_BATCH_STATUS_ACTIVE = ACTIVE,
        ACTIV = ACTIVE,
        LOG_BATCH_STATUS_NOT_ACTIVE = NOT_ACTIVE,
        INACTIVE = NOT_ACTIVE,
        INACTIV = NOT_ACTIVE
    }
}

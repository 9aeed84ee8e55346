namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Values are explicit up to 11. Keep them stable, because the numbers identify the batch entry
    /// kind.
    /// </summary>
    public enum LOG_BATCH_TYPE
    {
        PUT_ON_STOCK = 0,
        INTAKE = 1,
        FEEDING = 2,
        TRANSFER_TO_OTHER_SCALE = 3,
        REGULATION = 4,
        RECIRCULATION = 5,
        LOSS_OR_GAIM_BY_RECIRCULATION = 6,
        LOSS_ON_BATCH = 7,
        LOSS_OR_GAIN_BY_FEEDING = 8,
        PS_ORDERING = 9,
        CHANGE_BATCH_ON_PIPE = 10,
        PUT_REMOTEBATCH_ON_STOCK = 11
    }
}

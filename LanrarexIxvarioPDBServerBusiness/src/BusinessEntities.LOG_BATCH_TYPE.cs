/*
 * Kinds of batch log entry, numbered 0 to 21 with no gaps. Every value is set explicitly, so a new
 * member needs its own fresh number.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum LOG_BATCH_TYPE
    {
        PUT_ON_STOCK = 0,
        INTAKE = 1,
        FEEDING = 2,
        TRANSFER_TO_OTHER_SCALE = 3,
        REGULATION = 4,
        RECIRCULATION = 5,
        /// <summary>
        /// This is 6 and LOSS_GAIN_BY_RECIRCULATION is 13, so the similar names are separate
        /// values, not aliases; LOSS_ON_BATCH (7) and LOSS_GAIN_ON_BATCH (14) work the same way.
        /// </summary>
        LOSS_OR_GAIM_BY_RECIRCULATION = 6,
        LOSS_ON_BATCH = 7,
        LOSS_OR_GAIN_BY_FEEDING = 8,
        PS_ORDERING = 9,
        CHANGE_BATCH_ON_PIPE = 10,
        PUT_REMOTEBATCH_ON_STOCK = 11,
        SHOVED_KG_OUT_ON_PIPE = 12,
        LOSS_GAIN_BY_RECIRCULATION = 13,
        LOSS_GAIN_ON_BATCH = 14,
        SILO = 15,
        RECEPTION = 16,
        GAIN = 17,
        USE = 18,
        BORTF_TIL_FODRINGSSEKTION = 19,
        PEN_FEEDING = 20,
        SILO_BATCH_VARIATION = 21
    }
}

/*
 * States of the midnight calculation, valued 0 to 8; DEFAULT is 0, so it is what
 * default(MIDNIGHT_CALCULATION_STATE) returns.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum MIDNIGHT_CALCULATION_STATE
    {
        DEFAULT = 0,
        /// <summary>
        /// START (1) and STARTED (6) are distinct values, as are DONE (4) and ENDED (7).
        /// </summary>
        MIDNIGHT_CALCULATION_START = 1,
        CALCULATING = 2,
        MIDNIGHT_CALCULATION_PAUSED = 3,
        MIDNIGHT_CALCULATION_DONE = 4,
        PENS_TRANSACTION_STARTED = 5,
        MIDNIGHT_CALCULATION_STARTED = 6,
        MIDNIGHT_CALCULATION_ENDED = 7,
        MIDNIGHT_CALCULATION_STOPPED = 8
    }
}

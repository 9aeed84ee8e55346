/*
 * Numbers the plant kinds from 1 to 31 with no gaps; no member has the value 0, so a default
 * PLANT_TYPE value matches no name.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Values 1 to 5 match PCTYPE. FARM_DB and OVERVIEW_DB (6 and 7) exist only here.
    /// </summary>
    public enum PLANT_TYPE
    {
        MILL = 1,
        VENTILATION = 2,
        LIQUID_FEEDING = 3,
        DRY_FEEDING = 4,
        LIQUID_MINERALS = 5,
        FARM_DB = 6,
        OVERVIEW_DB = 7,
        FEEDMILLPLANT = 8,
        /// <summary>
        /// DRYFEED (9), DRY_FEEDING (4) and DRY_FEED_SYSTEM (23) are separate values, and so are
        /// MILL (1), MILL_PLANT (22) and PORTABLE_MILL (14).
        /// </summary>
        DRYFEED = 9,
        LOGIC = 10,
        MINERAL = 11,
        FEEDHOPPER = 12,
        FARM = 13,
        PORTABLE_MILL = 14,
        MIX_CONTROLLER = 15,
        PLANTTYPE_MIXPLANT = 16,
        PLANTTYPE_SILOPLANT = 17,
        PLANT_CP = 18,
        PLANT_DF = 19,
        DELIVERYPLANT = 20,
        CENTRAL_COUNTER = 21,
        MILL_PLANT = 22,
        DRY_FEED_SYSTEM = 23,
        AMENU = 24,
        THREAD = 25,
        SIDE_STREAM = 26,
        PERSISTENT_PROGRAM_LINE = 27,
        THE_CENTER = 28,
        PCR = 29,
        L1 = 30,
        PLANT_TYPE_FEEDING_TABLE_SYSTEM = 31
    }
}

/*
 * Order kinds valued 0 to 9, each set explicitly, with LIQUID_MINERAL_ORDER as the default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum ORDER_TYPE
    {
        LIQUID_MINERAL_ORDER = 0,
        LIQUID_FEEDING_ORDER = 1,
        MILL_ORDER = 2,
        DRY_FEED_ORDER = 3,
        /// <summary>
        /// INTAKE is 4 here but LOG_BATCH_TYPE.INTAKE is 1, so converting between the two enums by
        /// number lands on a different member.
        /// </summary>
        INTAKE = 4,
        INQUIRY_ORDER = 5,
        LYOFILIZE = 6,
        DRYFEED = 7,
        SCALE_IS_SLAVE = 8,
        SCALE_IS_MASTER = 9
    }
}

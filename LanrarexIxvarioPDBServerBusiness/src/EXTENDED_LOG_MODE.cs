/*
 * Two logging enums. EXTENDED_LOGGING numbers its sixteen members 1 to 16, so 0 matches none of
 * them and default(EXTENDED_LOGGING) is unnamed; EXTENDED_LOG_MODE runs 0 to 9 with NONE as
 * default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum EXTENDED_LOGGING { LOW = 1, NORMAL = 2, HIGH = 3,
        YES = 4,
        ONE = 5,
        CALL_TIME = 6,
        DELTA_TIMING = 7,
        EXTENDED_LOGGING_LEVEL_1 = 8,
        ENABLED = 9,
        ALARM = 10,
        DELEGATES = 11,
        FLOWCHANGEMONITORING = 12,
        MEDIUM = 13,
        nonEssential = 14,
        DeviceControl = 15,
        COMMUNICATION = 16
    };
    public enum EXTENDED_LOG_MODE { NONE = 0, MINOR = 1, NORMAL = 2, ALL = 3, LEVEL_NONE = 4, LEVEL_LOW = 5, LEVEL_NORMAL = 6, LEVEL_HIGH = 7, INTAKE = 8, LOSS_LOG = 9 };
}

/*
 * Gives each log event group a fixed number; every member is set explicitly, and the values run
 * from 0 to 32 with no gaps and no shared values.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Groups are ordered from operator actions up to hard alarms.
    /// </summary>
    public enum LOGEVENT_LOG_GROUP
    {
        MANUAL_OPERATIONS = 0,
        OPERATION_STATUS = 1,
        SOFT_ALARMS = 2,
        HARD_ALARMS = 3,
        ALARM = 4,
        ProgramLineLogGroup = 5,
        Scale = 6,
        RECIPE_LINES = 7,
        PROGRAM_PROCESS_EVENT = 8,
        PLC = 9,
        INFORMATION = 10,
        PROCESS = 11,
        PROGRAMLINE = 12,
        GENERAL = 13,
        /// <summary>
        /// HARD_ALARM (14) and SOFT_ALARM (15) are separate values from HARD_ALARMS (3) and
        /// SOFT_ALARMS (2), so code that compares against one form will not match the other.
        /// </summary>
        HARD_ALARM = 14,
        SOFT_ALARM = 15,
        PERIODE_PROGRAM = 16,
        SYSTEM = 17,
        EVENT = 18,
        PDBSERVER_RUN_TIME_LOG = 19,
        LOGEVENT_GROUP_PROGRAM = 20,
        FORKLIFT = 21,
        DELIVERY = 22,
        APPLICATION_LOG = 23,
        LOGGROUP_BATCHINGPROCESS = 24,
        Distribution = 25,
        PROGRAM_EVENT = 26,
        BATCH_OPERATION = 27,
        FILL_LOG = 28,
        I = 29,
        MIXING = 30,
        LOG_GROUP_PROGRAM = 31,
        MIXES = 32
    }
}

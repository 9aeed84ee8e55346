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
        HARD_ALARMS = 3
    }
}

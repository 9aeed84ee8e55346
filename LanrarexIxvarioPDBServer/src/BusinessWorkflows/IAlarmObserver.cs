/*
 * Callback contract for soft and hard alarms and for their resets, with each callback receiving
 * the alarm object.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public interface IAlarmObserver
    {
        void softAlarm(SoftAlarm softAlarm);
        void hardAlarm(HardAlarm hardAlarm);
        void hardAlarmReset(HardAlarm hardAlarm);
        void softAlarmReset(SoftAlarm softAlarm);
    }
}

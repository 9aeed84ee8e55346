/*
 * Declares an assembly-internal delegate type that takes one HardAlarm and returns nothing; it is
 * a separate type from HardAlarmObserver.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    delegate void HardAlarmResetObserver(HardAlarm hardAlarm);
}

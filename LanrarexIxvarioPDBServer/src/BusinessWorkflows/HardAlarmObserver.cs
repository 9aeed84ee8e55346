/*
 * Declares an assembly-internal delegate type that takes one HardAlarm and returns nothing.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    delegate void HardAlarmObserver(HardAlarm hardAlarm);
}

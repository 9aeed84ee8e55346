/*
 * Declares an assembly-internal delegate type that takes one SoftAlarm and returns nothing; it is
 * a separate type from SoftAlarmObserver.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    delegate void SoftAlarmResetObserver(SoftAlarm softAlarm);
}

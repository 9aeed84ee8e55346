using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Declares an assembly-internal delegate type that takes one SoftAlarm and returns nothing.
    /// </summary>
    delegate void SoftAlarmObserver(SoftAlarm softAlarm);
}

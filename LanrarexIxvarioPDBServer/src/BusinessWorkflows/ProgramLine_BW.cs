/*
 * Contract for executing a ProgramLine and controlling that run, including resuming from a
 * PersistentProgramLineState; implementers also observe alarms and set points.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public interface ProgramLine_BW : IAlarmObserver, ISetPointObserver
    {
        void execute(ProgramLine programLine);
        void stopExecuting();
        void resumeExecuting();
        void reset();
        void resumeAfterBreakdown(PersistentProgramLineState oldstate);
    }
}

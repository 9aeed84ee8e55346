/*
 * Contract to register an ITimerObserver together with a TimeSpan.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public interface ITimerHandler
    {
        void addTimer(ITimerObserver observer, TimeSpan time);
    }
}

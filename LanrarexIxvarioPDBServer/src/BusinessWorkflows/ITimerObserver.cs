/*
 * Contract with a single callback that takes no parameters and returns nothing.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public interface ITimerObserver
    {
        void TimerDone();
    }
}

/*
 * Through one shared instance, this drops the calling thread to Lowest priority for a critical
 * calculation, then sets it to Normal afterwards rather than back to whatever priority it had
 * before.
 */
using System.Threading;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    public class ChangeThreadPriority_BC
    {
        private static ChangeThreadPriority_BC instance;

        public static ChangeThreadPriority_BC Instance
        {
            // The instance is created on first access and reused after that.
            get { return instance == null ? instance = new ChangeThreadPriority_BC() : instance; }
        }

        private ChangeThreadPriority_BC() { }

        public void enteringCriticalCalculation()
        {
            Thread.CurrentThread.Priority = ThreadPriority.Lowest;
        }

        public void leavingCriticalCalculation()
        {
            Thread.CurrentThread.Priority = ThreadPriority.Normal;
        }
    }
}

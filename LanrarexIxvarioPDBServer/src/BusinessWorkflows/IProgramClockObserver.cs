/*
 * Contract with a single callback that receives a DateTime value.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public interface IProgramClockObserver
    {
        void programClockChanged(DateTime time);
    }
}

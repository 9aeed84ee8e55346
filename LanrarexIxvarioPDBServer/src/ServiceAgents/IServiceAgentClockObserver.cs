/*
 * Contract with two callbacks that each receive a DateTime: one for the time and one for the
 * program clock time.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.ServiceAgents
{
    public interface IServiceAgentClockObserver
    {
        void updateTime(DateTime time);
        void updateProgramClockTime(DateTime time);
    }
}

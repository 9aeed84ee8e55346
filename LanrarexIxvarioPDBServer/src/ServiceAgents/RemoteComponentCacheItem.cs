using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.ServiceAgents
{
    /// <summary>
    /// One answer of another server about one of its components, kept by
    /// RemoteComponentCacheAgent with the time it was fetched.
    /// </summary>
    public class RemoteComponentCacheItem
    {
        private int componentId;
        private int pcId;
        private Result result;
        private DateTime time;

        public RemoteComponentCacheItem(int componentId, int pcId, Result result, DateTime time)
        {
            this.componentId = componentId;
            this.pcId = pcId;
            this.result = result;
            this.time = time;
        }

        public int ComponentId
        {
            get { return componentId; }
        }

        public int PCID
        {
            get { return pcId; }
        }

        public Result Result
        {
            get { return result; }
        }

        public DateTime Time
        {
            get { return time; }
        }
    }
}

/*
 * Caches successful remote component results, keyed by component id and PC id, for five minutes in
 * one shared list guarded by a lock. Update stores a result only when it succeeded. Get scans the
 * whole list on each lookup, drops expired entries, and returns a fresh matching result or null.
 */
using System;
using System.Collections.Generic;

using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.ServiceAgents
{
    public class RemoteComponentCacheAgent
    {
        TimeSpan MAX_CACHE_TIME = new TimeSpan(0, 5, 0);
        List<RemoteComponentCacheItem> m_cache = new List<RemoteComponentCacheItem>();

        long m_cacheCounter = 0;
        
        private static RemoteComponentCacheAgent instance;

        public static RemoteComponentCacheAgent Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RemoteComponentCacheAgent();
                }
                return instance;
            }
        }

        public Result Get(int componentId, int pcid)
        {
            Result result = null;

            lock (m_cache)
            {
                List<RemoteComponentCacheItem> removeableItems = new List<RemoteComponentCacheItem>();
                foreach (RemoteComponentCacheItem item in m_cache)
                {
                    // An entry added at 10:00 and read at 10:06 is six minutes old, past the five
                    // minute limit, so it is dropped even if it matches.
                    if (DateTime.Now.Subtract(item.Time).TotalMilliseconds > MAX_CACHE_TIME.TotalMilliseconds)
                    {
                        LogToFile.Instance.LogALineToNetworklog("Cached value expired", true);
                        removeableItems.Add(item);
                    }
                    else if (item.ComponentId == componentId && item.PCID == pcid)
                    {
                        ++m_cacheCounter;
                        LogToFile.Instance.LogALineToNetworklog("Found in cache (" + m_cacheCounter + ")", true);

                        // The loop keeps going, so when there are several matches the last one in
                        // insertion order, which is the newest, is returned.
                        result = item.Result;
                    }                    
                }
                // Removal waits until the scan ends because changing the list inside its foreach
                // would throw.
                foreach (RemoteComponentCacheItem removeableItem in removeableItems)
                {
                    m_cache.Remove(removeableItem);
                }
            }

            return result;
        }
        public void Update(int componentId, int pcid, Result result)
        {
            if (result.Succeed)
            {
                lock (m_cache)
                {
                    // Entries with the same key are not replaced; each Update appends a new entry.
                    m_cache.Add(new RemoteComponentCacheItem(componentId, pcid, result, DateTime.Now));
                }
            }
        }
    }
}

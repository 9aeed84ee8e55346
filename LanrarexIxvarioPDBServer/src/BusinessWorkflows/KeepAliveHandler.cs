/*
 * Tracks client liveness by PC id. createKeepAliveObserver registers a client with the current
 * time, and updateKeepAlive stamps a fresh time on matching entries. The first access to Instance
 * starts a background thread that sweeps the list once per second and drops entries older than the
 * grace period. Every list access takes a lock on the list itself.
 */
using System;
using System.Collections;
using System.Threading;

using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows {
    // Singleton object which tracks the keep alive signals of connected clients.
    // Clients that have not renewed their keep alive in time are removed.
    public class KeepAliveHandler {
        private static KeepAliveHandler instance;

        /// <summary>
        /// Grace period in seconds. With the one-second sweep, a silent client is removed between
        /// five and about six seconds after its last renewal.
        /// </summary>
        private int MAX_TIME_BETWEEN_KEEP_ALIVE_IN_SEC = 5;

        private ArrayList keepAliveClients = new ArrayList();

        private KeepAliveHandler() {
			Thread workerThread = new Thread(keepAliveThread);
			workerThread.Start();
        }
        
        public static KeepAliveHandler Instance {
            get {
                if(instance == null) {
                    instance = new KeepAliveHandler();
                }
                return instance;
            }
        }

        public void createKeepAliveObserver(IOMsg msg) {
            lock(keepAliveClients) {
                // Nothing checks for an existing entry, so registering the same PC twice leaves
                // two entries, and updateKeepAlive renews both.
                keepAliveClients.Add(new KeepAliveClient(msg.FromPcId, msg, DateTime.Now));
            }
        }

        public void updateKeepAlive(int PCId) {
            Console.WriteLine("KeepAlive renewed : PCId = " + PCId + " DateTime : " + DateTime.Now.ToLongTimeString());
            lock(keepAliveClients) {
            for(int i = 0; i < keepAliveClients.Count; i++) {
                KeepAliveClient client = (KeepAliveClient)keepAliveClients[i];
                if(client.PCId == PCId) {
                    Console.WriteLine("KeepAlive renewed");
                    Console.WriteLine("PCId : " + client.PCId);
                    Console.WriteLine("Time now : " + DateTime.Now.ToLongTimeString());
                    client.LastKeepAlive = DateTime.Now;
                }
            }
            }
        }

        /// <summary>
        /// The caller must already hold the lock on keepAliveClients, as keepAliveThread does.
        /// </summary>
        private void checkKeepAlive() {
            // Walks backwards so that removing an entry does not shift the entries still to be
            // visited. Example: last renewal at 10:00:00 means removal at the first sweep after
            // 10:00:05.
            for(int i = keepAliveClients.Count; i > 0; i--) {
                KeepAliveClient client = (KeepAliveClient)keepAliveClients[i-1];
                if(DateTime.Now > client.LastKeepAlive.Add(new TimeSpan(0, 0, MAX_TIME_BETWEEN_KEEP_ALIVE_IN_SEC))) {
                    Console.WriteLine("KeepAlive Not renewed");
                    Console.WriteLine("PCId : " + client.PCId);
                    Console.WriteLine("Time now : " + DateTime.Now.ToLongTimeString());
                    keepAliveClients.Remove(client);
                }
            }
        }

        private void keepAliveThread() {
            while(true) {
                lock(keepAliveClients) {
                    if(keepAliveClients.Count > 0) {
                        checkKeepAlive();
                    }
                }
                Thread.Sleep(1000);
            }
        }
    }
}

/*
 * Keeps one shared PCMessageHandler, created on first read of Instance, through which observers
 * are subscribed and unsubscribed per PC id.
 */
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public class PCMessageHandler
    {
        private static PCMessageHandler instance = null;

        /// <summary>
        /// Private, so Instance is the only way to get a handler.
        /// </summary>
        private PCMessageHandler()
        {
        }


        public static  PCMessageHandler Instance
        {
            get
            {
                // The first read creates the handler, and every later read returns that same
                // object.
                if (instance == null)
                {
                    instance = new PCMessageHandler();
                }
                return instance;
            }
        }

        public void subcribePC(IPCMessageObserver observer, int PCId)
        {
        }

        public void unSubscribePC(IPCMessageObserver observer, int PCId)
        {
        }

        private void updateObservers()
        {
        }

        public void notifyObservers()
        {
        }
    }
}

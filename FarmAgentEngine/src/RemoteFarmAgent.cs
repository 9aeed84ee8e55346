/*
 * Remotely called object through which another farm agent registers a callback, removes it, and
 * pushes its PDB list. attach keeps the callback in the caller's GenuineChannels session so that a
 * later detach in the same session can find it, and both hand it to RemoteFarmAgentHandler.
 */
using System;
using System.Collections;
using Belikov.GenuineChannels;

namespace FarmAgentEngine
{
	public class RemoteFarmAgent : System.MarshalByRefObject, FarmAgentInterface.IRemoteFarmAgent
    {
		public RemoteFarmAgent()
		{
		}

        // Create a Dispatcher that invokes the called backup FarmAgent
        // in order to inform him about changes in this PDBs state
        public void attach(FarmAgentInterface.IRemoteFarmAgent callback)
        {
            try
            {                
                // If storing in the session fails, the error is swallowed and the callback is
                // still added to the dispatcher below.
                GenuineUtility.CurrentSession["Callback"] = callback;

            }
            catch (Exception e)
            {
                string s = e.Message;
            }

            FarmAgentEngine.RemoteFarmAgentHandler.Instance.addToDispatcher(callback);
        }

        public void detach()
        {
             try
            {

                FarmAgentInterface.IRemoteFarmAgent callback = (FarmAgentInterface.IRemoteFarmAgent)GenuineUtility.CurrentSession["Callback"];

                // remove
                FarmAgentEngine.RemoteFarmAgentHandler.Instance.removeFromDispatcher(callback);
            }
            catch (Exception e)
            {
                string s = e.Message;
            }
        }
        public void updatedPdbList(Hashtable nodeList)
        {
            // Entries pushed from another agent are marked non-local before FarmAgentObjectHolder
            // merges them.
            foreach (global::FarmAgent.PDBServer f in nodeList.Values)
                f.LocalPdb = false;
            FarmAgentObjectHolder.Instance.setUpdatedRemoteNodes(nodeList);
        }
        public override object InitializeLifetimeService()
        {
            // Null means no lease, so the remoting lifetime manager never discards this object.
            return null;
        }
    }
}

/*
 * A lazily created singleton keeps a list of remote farm agent addresses, loaded from
 * remoteIps.ini where entries are separated by '#', and mirrors that list into a Genuine Channels
 * broadcast dispatcher. Two timers drive it. Every 40 seconds useChangedList detaches and drops
 * the receivers queued for removal, then connects and attaches to each listed address not yet in
 * the dispatcher, registering the GTCP channel when it is first needed. Every 15 seconds the node
 * list, filtered to local PDB servers, is broadcast through the dispatcher's proxy.
 * persistremoteFarmAgentList rewrites the file, queues the addresses that dropped out for the next
 * pass and replaces the list.
 */
using System;
using System.IO;
using System.Runtime;
using System.Collections;
using FarmAgent;
using Belikov.GenuineChannels.BroadcastEngine;

using Belikov.GenuineChannels;
using Belikov.GenuineChannels.GenuineTcp;

using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;

using FarmAgentInterface;


namespace FarmAgentEngine
{
    /// <summary>
    /// Handles the remote connections among farm agents
    /// For broadcast of messages it uses GEnuine Channels
    /// </summary>
	public class RemoteFarmAgentHandler
	{
        /// <summary>
        /// Created and initialized on the first read of Instance.
        /// </summary>
        private static RemoteFarmAgentHandler instance;
        /// <summary>
        /// Holds RemoteFarmAgentInfo entries; persistremoteFarmAgentList replaces it with a new
        /// list instead of editing it.
        /// </summary>
        private ArrayList remoteFarmAgents = new ArrayList();
        private System.Timers.Timer checkConnectionsTimer = new System.Timers.Timer(40000);
        private System.Timers.Timer sendNodesListTimer = new System.Timers.Timer(15000);
        /// <summary>
        /// Holds raw address strings as stored in Ip, not URLs; each useChangedList pass converts
        /// them to URLs, processes them and clears the list.
        /// </summary>
        private ArrayList toBeRemoved = new ArrayList();

        /// <summary>
        /// One call on this dispatcher's transparent proxy is forwarded to every receiver added to
        /// it.
        /// </summary>
        private Dispatcher dispatcher = new Belikov.GenuineChannels.BroadcastEngine.Dispatcher(typeof(IRemoteFarmAgent));
        /// <summary>
        /// Becomes true only after the channel registers successfully, so a failed registration is
        /// attempted again on the next pass.
        /// </summary>
        private bool clientChannelCreated = false;

        /// <summary>
        /// Handed to every remote agent through attach.
        /// </summary>
        private RemoteFarmAgent remoteFarmAgentCallback = new RemoteFarmAgent();

        /// <summary>
        /// Written after every address, so a saved file ends with '#' and splitting it yields a
        /// trailing empty string, which loadRemoteIps skips.
        /// </summary>
        private char fileSpacer = '#';

        private RemoteFarmAgentHandler()
        {
        }


        /// <summary>
        /// Addresses are loaded before the timers start, so the first timed pass already has a list
        /// to connect to. Calls return without waiting, the dispatcher's own AsyncEventStub takes
        /// the results, and a receiver is excluded after 2 consecutive failures.
        /// </summary>
        public void initialize()
        {
            loadRemoteIps();
            this.dispatcher.BroadcastCallFinishedHandler = new BroadcastCallFinishedHandler(this.dispatcher.AsyncEventStub);
            this.dispatcher.BroadcastReceiverHasBeenExcluded += new BroadcastReceiverHasBeenExcludedEventHandler(dispatcher_BroadcastReceiverHasBeenExcluded);
            this.dispatcher.CallIsAsync = true;
            this.dispatcher.MaximumNumberOfConsecutiveFailsToExcludeReceiverAutomatically = 2;

            checkConnectionsTimer.Enabled = true;
            checkConnectionsTimer.Elapsed += new System.Timers.ElapsedEventHandler(checkConnectionsTimer_Elapsed);

            sendNodesListTimer.Enabled = true;
            sendNodesListTimer.Elapsed += new System.Timers.ElapsedEventHandler(sendNodesListTimer_Elapsed);

        }
        /// <summary>
        /// Later reads return the same object, so all callers share one list and one dispatcher.
        /// </summary>
        public static RemoteFarmAgentHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RemoteFarmAgentHandler();
                    instance.initialize();
                }
                return instance;
            }
        }

        public ArrayList RemoteFarmAgents
        {
            get
            {
                return this.remoteFarmAgents;
            }
        }

        /// <summary>
        /// The agent must be a MarshalByRefObject, or the cast throws.
        /// </summary>
        public void addToDispatcher(IRemoteFarmAgent iRemoteFarmAgent)
        {
            dispatcher.Add((MarshalByRefObject)iRemoteFarmAgent);
        }

        public void removeFromDispatcher(IRemoteFarmAgent iRemoteFarmAgent)
        {
            bool removed = dispatcher.Remove((MarshalByRefObject)iRemoteFarmAgent);
            string stop = removed.ToString();
        }

        /// <summary>
        /// Runs the removals first and then adds any missing receivers.
        /// </summary>
        public void useChangedList()
        {
            try
            {
                // Each address is turned into the same URL form used when adding, so the lookup
                // finds the receiver registered for it.
                foreach (string currentIp in toBeRemoved)
                {
                    try
                    {
                        ReceiverInfo info = dispatcher.GetReceiverInfo(convertToValidUrl(currentIp));
                        if (info != null && info.MbrObject != null)
                        {
                            ((IRemoteFarmAgent)info.MbrObject).detach();
                            bool removed = this.dispatcher.Remove(info.MbrObject);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // The list is cleared even when some removals failed, so those removals are not
                // tried again.
                toBeRemoved.Clear();
                
                // With an empty list no channel is registered.
                if (remoteFarmAgents.Count > 0)
                {
                    if (!this.clientChannelCreated)
                        createFarmAgentClientChannel();
                    ArrayList newOnes = new ArrayList();
                    foreach (RemoteFarmAgentInfo info in remoteFarmAgents)
                    {
                        if (dispatcher.GetReceiverInfo(this.convertToValidUrl(info.Ip)) == null)
                            newOnes.Add(this.convertToValidUrl(info.Ip));
                    }

                    foreach (string newIp in newOnes)
                    {
                        try
                        {
                            // The attach call is the first remote call made on this proxy. If the
                            // agent cannot be reached, it throws before the add, so that address
                            // stays unconnected and is tried again on the next pass.
                            IRemoteFarmAgent newFarmAgent = (IRemoteFarmAgent)Activator.GetObject(typeof(IRemoteFarmAgent), newIp);
                            newFarmAgent.attach(this.remoteFarmAgentCallback);
                            string testUri = GenuineUtility.FetchDotNetUriFromMbr((MarshalByRefObject)newFarmAgent);
                            this.dispatcher.Add((MarshalByRefObject)newFarmAgent);
                        }
                        catch (Exception e)
                        {
                            string test = e.Message;
                        }
                    }

                }
            }
            catch (Exception e)
            {
                // Only failures outside the per-address handlers reach this point.
                Console.WriteLine(e.Message + " - " + e.StackTrace);
            }
        }

        private string convertToValidUrl(string s)
        {
            if (s.IndexOf(':') == -1)
                s += ":10000";
            return "gtcp://" + s + "/RemoteFarmAgentTCP";
        }


        private void createFarmAgentClientChannel()
        {
            try
            {
                IDictionary properties = new Hashtable();
                properties["name"] = "GTCPFarmAgentToFarmAgent";
                properties["priority"] = (100).ToString();
                properties["Compression"] = "false";
                properties["MaxQueuedItems"] = (150).ToString();
                properties["NoSizeChecking"] = "true";

                GenuineTcpChannel gtcpChannel = new GenuineTcpChannel(properties, null, null);
                ChannelServices.RegisterChannel(gtcpChannel);
                clientChannelCreated = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + "\r\n" + e.StackTrace);
            }
        }

        /// <summary>
        /// A single call fans out to every receiver in the dispatcher.
        /// </summary>
        public void sendUpdatedNodeList(Hashtable nodeList)
        {
            ((IRemoteFarmAgent)this.dispatcher.TransparentProxy).updatedPdbList(nodeList);
        }

        /// <summary>
        /// Pieces are appended to the existing list without clearing it first. A missing file
        /// throws and is caught, which leaves the list unchanged.
        /// </summary>
        public void loadRemoteIps()
        {
            try
            {
                string fileName = Path.Combine(System.Environment.CurrentDirectory, "remoteIps.ini");
                FileInfo f = new FileInfo(fileName);
                StreamReader reader = f.OpenText();
                string fileText = reader.ReadToEnd();
                string[] splitted = fileText.Split(this.fileSpacer);
                foreach (string s in splitted)
                {
                    if(s.Length > 0)
                        this.remoteFarmAgents.Add(new RemoteFarmAgentInfo(s));
                }
                reader.Close();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// The list is swapped in only after the file has been written, so a failed write leaves
        /// the list and the removal queue unchanged.
        /// </summary>
        public void persistremoteFarmAgentList(ArrayList list)
        {

            try
            {

                string fileName = Path.Combine(System.Environment.CurrentDirectory, "remoteIps.ini");
                FileInfo f = new FileInfo(fileName);
                StreamWriter writer = f.CreateText();
                foreach (RemoteFarmAgentInfo s in list)
                    writer.Write(s.Ip + this.fileSpacer);
                writer.Close();


                // For example, if the old list is A, B, C and the new list is B, D, then A and C
                // are queued for removal. D has no receiver yet, so the next useChangedList pass
                // adds it.
                Hashtable removedItems = new Hashtable();
                foreach (RemoteFarmAgentInfo info in this.remoteFarmAgents)
                    removedItems[info.Ip] = 1;
                foreach (RemoteFarmAgentInfo info in list)
                    removedItems.Remove(info.Ip);

                foreach (string s in removedItems.Keys)
                    toBeRemoved.Add(s);

                // This is a shallow copy: later changes to the caller's ArrayList do not affect
                // it, but both lists share the same RemoteFarmAgentInfo objects.
                this.remoteFarmAgents = (ArrayList)list.Clone();

                

            }
            catch (Exception e)
            {
                string s = e.Message;
            }

        }

        /// <summary>
        /// Fires when the dispatcher excludes a receiver after repeated failures; the URI is only
        /// printed.
        /// </summary>
        private void dispatcher_BroadcastReceiverHasBeenExcluded(MarshalByRefObject marshalByRefObject, ReceiverInfo receiverInfo)
        {
            Console.WriteLine("Uri excluded from dispatcher: " + GenuineUtility.FetchDotNetUriFromMbr(marshalByRefObject));
        }

        private void checkConnectionsTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.useChangedList();

        }

        /// <summary>
        /// Broadcasts only the nodes whose PDBServer has LocalPdb set.
        /// </summary>
        private void sendNodesListTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Working on a clone lets entries be removed without changing the shared NodeList.
                Hashtable list = (Hashtable)FarmAgentObjectHolder.Instance.NodeList.Clone();
                // This local list is separate from the field of the same name.
                ArrayList toBeRemoved = new ArrayList();
                foreach (DictionaryEntry entry in list)
                {
                    if (!((PDBServer)entry.Value).LocalPdb)
                        toBeRemoved.Add(entry.Key);
                }
                foreach (string s in toBeRemoved)
                    list.Remove(s);

                RemoteFarmAgentHandler.Instance.sendUpdatedNodeList(list);
            }
            catch (Exception e2)
            {
                string message = e2.Message;
            }

        }

    }
}

using System;
using System.Threading;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Configuration;
using Belikov.GenuineChannels;
using Belikov.GenuineChannels.Connection;
using Belikov.GenuineChannels.DotNetRemotingLayer;
using Belikov.GenuineChannels.BroadcastEngine;
using Belikov.GenuineChannels.GenuineTcp;
using BroadcastEngine = Belikov.GenuineChannels.BroadcastEngine;
using Belikov.GenuineChannels.GenuineUdp;
using Belikov.GenuineChannels.Parameters;
using Belikov.GenuineChannels.Security; 

using System.Net;
using System.Net.Sockets;

using FarmAgent;
using FarmAgentInterface;

namespace FarmAgentEngine
{
    public class FarmAgentObjectHolder
    {
        private static FarmAgentObjectHolder instance = null;
        private const int TIME_DISCONNECTED_TO_LIVE = 44000;
        private const int TIME_NOT_RECIEVED_TO_LIVE = 45000;
        private const int SEND_INTERVAL = 10000;
        private ArrayList localIPs = new ArrayList();
        
        string primaryIp = "";
        public delegate void ConnectedPDBsChanged();
        public event ConnectedPDBsChanged connectedPDBsChanged;

        private BroadcastEngine.Dispatcher dispatcher = null;
        private Hashtable nodeList = new Hashtable();
        private Hashtable localPdbs = new Hashtable();
        private Hashtable localCallbacks = new Hashtable();
        private Hashtable remoteNodesList = new Hashtable();
        private static Hashtable nodes = new Hashtable();
        private int lastTickCount = 0;
        private int tickCountsRolloverCount = 0;

        // the dispatcher and stuff related to the callback interface towards the GUI
        Dispatcher guiDispatcher = new Dispatcher(typeof(IFarmAgentPdbListCallback));
        private IFarmAgentPdbListCallback guiCallback;

        private FarmAgentObjectHolder() { }
        private void init()
        {
            object o = System.Configuration.ConfigurationSettings.GetConfig("DNS");            

            findLocalIps();
            findPrimaryIp();

            // PART 1 In this block a gudp broadcast reciever is engaged to listen to multicast messages
            Hashtable prop = new Hashtable();
            try
            {
                FarmAgentMulticast obj = new FarmAgentMulticast();
                // The channel is set up to listen on port 11000
                prop["name"] = "BroadcastFetcher";
                prop["Compression"] = "false";
                prop["Address"] = "gudp://0.0.0.0:11000";
                prop["JoinTo"] = "227.37.37.37";
                prop["UdpAddress"] = "gudp://0.0.0.0:11000";
                prop["UdpJoinTo"] = "227.37.37.37";
                // register the channel
                GenuineUdpChannel broadcastReciever = new GenuineUdpChannel(prop, null, null);
                ChannelServices.RegisterChannel(broadcastReciever);
                // register object that handles the recieved broadcast messages
                RemotingServices.Marshal(obj, "FarmAgent.rem");
                BroadcastEngine.CourtCollection.Attach("FarmAgentCourt250b-pcName", obj, null);
            }
            catch (Exception)
            {
            }

            GenuineGlobalEventProvider.GenuineChannelsGlobalEvent += new GenuineChannelsGlobalEventHandler(GenuineGlobalEventProvider_GenuineChannelsGlobalEvent);

            // PART 2 Desribed below is the part that registers a service and protects it
            // using GenuineChannels. Specify TCP server channel to listen to port 10000
            prop = new Hashtable();
            prop["name"] = "PDBServerWatcher";
            // The following string results in a message "PingIntervalNegotiator: negotiated ping interval is 15.0000 sec"
            // which means in practice that a ping is sent when no packet is sent or recieved from the client to server
            // during 15 seconds. If no packet is recieved after 35 seconds, the client is considered to be disconnected,
            // seee below
            prop["priority"] = "100";
            prop["port"] = "10000";
            prop["PingTimeOut"] = "15000";
            prop["ConnectTimeOut"] = "35000";
            prop["TimeoutToRememberClient"] = "35000";
   
            BinaryServerFormatterSinkProvider serverSinkProvider = (BinaryServerFormatterSinkProvider)GenuineUtility.GetDefaultServerSinkChain();
            GenuineTcpChannel myChannel = new GenuineTcpChannel(prop, null, serverSinkProvider);
            ChannelServices.RegisterChannel(myChannel);           

            // after GenuineChannels initialized, continue with Remoting configuration
            // specify that the class FarmAgent may be obtained as a well-known singleton
            WellKnownServiceTypeEntry obj2 = new WellKnownServiceTypeEntry(typeof(FarmAgent), "FarmAgentTCP", WellKnownObjectMode.Singleton);
            RemotingConfiguration.RegisterWellKnownServiceType(obj2);

            obj2 = new WellKnownServiceTypeEntry(typeof(RemoteFarmAgent), "RemoteFarmAgentTCP", WellKnownObjectMode.Singleton);
            RemotingConfiguration.RegisterWellKnownServiceType(obj2);
            
            // Register a channel to allow multicast. It is a gudp channel, but gbudp protocol is specified in MulticastTo URL
            createSender();

            // connected pdbs change to guiCallback is being taken care of by a Dispatcher
            this.guiDispatcher.BroadcastCallFinishedHandler = BroadcastCallFinishedHandler;            
            this.guiDispatcher.CallIsAsync = true;
            this.guiCallback = (IFarmAgentPdbListCallback)this.guiDispatcher.TransparentProxy;

            Thread multiSenderThread = new Thread(intervalMultiSenderThread);
            multiSenderThread.IsBackground = true;
            multiSenderThread.Start();

            // initialize the RemoteFarmAgentHandler
            RemoteFarmAgentHandler rfah = RemoteFarmAgentHandler.Instance;
        }
        public static FarmAgentObjectHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FarmAgentObjectHolder();
                    instance.init();
                }
                return instance; 
            }
        }

        // the method that dispatcher calls when sending derectly to a given list of interested objects
        public void BroadcastCallFinishedHandler(Dispatcher dispatcher, IMessage message, ResultCollector resultCollector)
        {
        }

        // read this computers IP-adresses to the list ArrayList localIPs
        public void findLocalIps()
        {
            ArrayList localIPsFound = new ArrayList();
            IPHostEntry ipHostEntry = Dns.GetHostByName(Dns.GetHostName());

            foreach(IPAddress ipAddress in ipHostEntry.AddressList)
                localIPsFound.Add( "" + ipAddress);
                    
            localIPs = localIPsFound;
        }

        public void findPrimaryIp()
        {
            try
            {
                IPHostEntry primaryIPEntry = Dns.GetHostByName(Dns.GetHostName());

                if (primaryIPEntry.AddressList.Length > 0)
                    if (primaryIPEntry.AddressList.Length > 1)
                        primaryIp =	""+ primaryIPEntry.AddressList[1];
                    else
                        primaryIp = "" + primaryIPEntry.AddressList[0];
            }
            catch (Exception e)
            {
            }
        }

        public string PrimaryIp
        {
            get { return primaryIp; }
        }


        public long TotalTickCountWithRollover
        {
            get
            {
                int ticks = Environment.TickCount;
                if ((uint)ticks < (uint)lastTickCount)
                    tickCountsRolloverCount++;
                lastTickCount = ticks;
                return (uint)ticks + ((long)uint.MaxValue + 1) * tickCountsRolloverCount;
            }
        }

        public void addGuiCallback(IFarmAgentPdbListCallback guiCallback)
        {
            guiDispatcher.Add((MarshalByRefObject)(object)guiCallback);
        }

        public void callConnectedPDBsChanged()
        {
            if (connectedPDBsChanged != null)
                connectedPDBsChanged();

            Hashtable nodeListTemp;
            ArrayList toDelete;

            string s;
            try
            {
                nodeListTemp = (Hashtable)nodeList.Clone();
                toDelete = new ArrayList();

                foreach (DictionaryEntry de in nodeListTemp)
                    if (((PDBServer)de.Value).Ghost)
                        toDelete.Add(de.Key);

                foreach (string delString in toDelete)
                    nodeListTemp.Remove(delString);

                guiCallback.updatedPdbList(nodeListTemp);
            }
            catch (Exception e)
            {
                s = e.Message;
            }
        }

        public void connectedPdb(PDBServer pdb)
        {
            lock (localPdbs)
            {
                localPdbs[pdb.Key] = pdb;
            }
            lock (nodeList)
            {
                nodeList[pdb.Key] = pdb;
            }

            IDictionary session = FetchClientSession(null);
            if (session["Callback"] != null)
                localCallbacks[pdb.Key] = session["Callback"];

            pdb.ConnectedAtTime = TotalTickCountWithRollover;
            sendCurrentRegistered();
            callConnectedPDBsChanged();
        }
        public void disconnectedFromPdb(PDBServer pdb)
        {
            pdb.Disconnected = true;
            pdb.DisconnectedAtTime = TotalTickCountWithRollover;
            sendCurrentRegistered();
            callConnectedPDBsChanged();
        }

        public Hashtable NodeList
        {
            get { return nodeList; }
        }

        public Hashtable LocalPdbs
        {
            get { return localPdbs; }
        }

        // Fetch a session of object referencing to a client
        // This session is just Hashtable that contains two information:
        // - Time when the client connected (only for logging)
        // - PDBserver object representing this class
        public static IDictionary FetchClientSession(string clientUri)
        {
            lock (nodes)
            {
                if (clientUri == null)
                    clientUri = GenuineUtility.FetchCurrentRemoteUri();

                if (!nodes.ContainsKey(clientUri))
                {
                    IDictionary dict = Hashtable.Synchronized(new Hashtable());
                    dict["Connected"] = DateTime.Now;
                    nodes[clientUri] = dict;
                }

                return nodes[clientUri] as IDictionary;
            }
        }

        private void intervalMultiSenderThread()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(SEND_INTERVAL);
                    sendCurrentRegistered();
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error sending current registered: " + e.Message + " - " + e.StackTrace);
                }
            }
        }

        private void createSender()
        {
            // broadcase listener for multicast broadcasts. The gudp channel can send and recieve broadcasts
            try
            {
                IDictionary prop = new Hashtable();
                prop["name"] = "BroadcastSender1";
                prop["Compression"] = "false";

                // only a source IP and port number is required, destination info must be not here
                prop["Address"] = "gudp://0.0.0.0:0";
                prop["MulticastTo"] = "gbudp://227.37.37.37:11000";
                prop["UdpAddress"] = "gudp://0.0.0.0:0";
                prop["UdpMulticastTo"] = "gbudp://227.37.37.37:11000";                

                GenuineUdpChannel broadcastSender = new GenuineUdpChannel(prop, null, null);
                ChannelServices.RegisterChannel(broadcastSender);
            }
            catch (Exception e)
            {
                String s = e.StackTrace;
            }

            // MultiCall must know what object it brodcast since data arrives on the form: 
            // Table + RecordID + Field1 + Field2....
            // In order to identify the recieved data, the object on the recieving computer
            // must be the same as the sender. This object is currently called FarmAgent.rem.
            try
            {
                WellKnownServiceTypeEntry obj2 = new WellKnownServiceTypeEntry(typeof(FarmAgentInterface.IFarmAgentMulticast), "FarmAgent.rem", WellKnownObjectMode.Singleton);
                RemotingConfiguration.RegisterWellKnownServiceType(obj2);
            }
            catch (Exception e)
            {
                String s = e.StackTrace;
            }
            try
            {
                // create a broadcast sender for our object
                BroadcastEngine.IBroadcastSenderProvider provider = ChannelServices.GetChannel("BroadcastSender1") as BroadcastEngine.IBroadcastSenderProvider;
                // I decided to use the precreated object to make a sender. Sure, it may be done automaitcally.

                BroadcastEngine.Dispatcher disp = new BroadcastEngine.Dispatcher(typeof(FarmAgentInterface.IFarmAgentMulticast));
                disp.BroadcastCallFinishedHandler = BroadcastCallFinishedHandler;
                disp.CallIsAsync = true;

                // it is a hard work to remove unavailable recievers from the list
                // if recieves the broadcast, it is included in the list. Therefore, we need to remove unavailable receivers explicitly
                // (or to wait until courts does it automatically every 30-40 seconds)
                disp.Add(provider.GetBroadcastSender("FarmAgentCourt250b-pcName"));

                disp.MaximumNumberOfConsecutiveFailsToEnableSimulationMode = 0;
                disp.MaximumNumberOfConsecutiveFailsToExcludeReceiverAutomatically = 0;


                dispatcher = disp;
            }
            catch (Exception e)
            {
                String s = e.StackTrace;
            }
        }

        public void disconnectAllLocalPDBs()
        {
            bool didAnything = false;
            lock (localPdbs)
            {
                foreach(PDBServer pdb in localPdbs.Values)
                    if (!pdb.Disconnected)
                    {
                        pdb.Disconnected = true;
                        pdb.DisconnectedAtTime = TotalTickCountWithRollover;
                        didAnything = true;
                    }
            }
            if(didAnything)
                sendCurrentRegistered();
        }

        public void sendCurrentRegistered()
        {
            Console.WriteLine("In sendCurrentRegistered()");

            findPrimaryIp();

            // it is important NOT to lock localPdbs and nodeList at the same place

            // fix IP addresses. They will be communicated to other PDBFarmAgents BEFORE PDB is configured
            // so GUI gets IP as 127.0.0.1. So, here is a fix

            // Set IP addresses
            bool changed = false;
            

            try
            {
                changed = false;
                lock (localPdbs)
                {
                    foreach (PDBServer pdb in localPdbs.Values)
                    {
                        if (pdb.Ip != primaryIp)
                        {
                            pdb.Ip = primaryIp;
                            changed = true;
                        }
                        pdb.TimeConnected = TotalTickCountWithRollover - pdb.ConnectedAtTime;
                    }
                }
                long totalTickCount = TotalTickCountWithRollover;

                ArrayList toDelete = new ArrayList();
                lock (nodeList)
                {
                    foreach (PDBServer n in nodeList.Values)
                    {
                        Console.WriteLine("" + (totalTickCount - n.DisconnectedAtTime) + "");
                        if (n.Disconnected && totalTickCount - n.DisconnectedAtTime > TIME_DISCONNECTED_TO_LIVE)
                        {
                            toDelete.Add(n.Key);
                            Console.WriteLine("to be deleted: " + n.Ip + ":" + n.Port);
                            changed = true;
                        }
                        if (!n.Disconnected && !localPdbs.ContainsKey(n.Key) && totalTickCount - n.RecievedAtTime > TIME_NOT_RECIEVED_TO_LIVE)
                        {
                            n.Disconnected = true;
                            n.DisconnectedAtTime = totalTickCount;
                            changed = true;
                            Console.WriteLine("Not hear from FarmAgent with: " + n.Ip + ":" + n.Port);
                        }
                    } // foreach (PDBServer n in nodeList.Values)

                    foreach (String s in toDelete)
                    {
                        nodeList.Remove(s);
                        localPdbs.Remove(s);
                        localCallbacks.Remove(s);
                    }
                }

                if (toDelete.Count > 0 || changed)
                    callConnectedPDBsChanged();

            }
            catch (Exception e)
            {
                string s = e.StackTrace;
            }

            try 
            {
                if (dispatcher == null)
                    createSender();

                object[] recievers;

                dispatcher.GetListOfReceivers(out recievers, null, null);
                Console.WriteLine("Recievers: " + recievers.Length);

                IFarmAgentMulticast fam = (IFarmAgentMulticast)dispatcher.TransparentProxy;

                fam.synchronizeNodeList(localPdbs);

                if (remoteNodesList.Count > 0)
                    fam.synchronizeNodeList(remoteNodesList);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        // This method is called when a multicast message is recieved. The multicast message contains a table of PDBServers (the table 'nodeList')
        // If the message comes from one of this computer's own IP addresses, nothing is done.
        public void synchronizeNodeList(Hashtable nodeList)
        {
            findLocalIps();
            bool isMe = false;
            string senderAddress = GenuineUtility.CurrentRemoteHost.PhysicalAddress.ToString();
            foreach (string s in localIPs)
                if (senderAddress == s || senderAddress.StartsWith(s + ":"))
                {
                    isMe = true;
                    break;
                }
            
            if (!isMe)
            {
                bool needToCallConnectedToPDBsChanged = false;
                PDBServer pdb = null;
                
                Hashtable localPdbsTemp = new Hashtable();
                lock (localPdbs)
                {
                    foreach (PDBServer p in localPdbs.Values)
                        localPdbsTemp[p.Id] = p;
                }

                // for each node in the considered node list, do the first three 'ifs' below.
                // Then, the new data are "added" to the main-node-list i.e the branch 'else'.
                lock (this.nodeList)
                {
                    long totalTickCount = TotalTickCountWithRollover;
                    foreach (DictionaryEntry nodeEntry in nodeList)
                    {
                        pdb = (PDBServer)nodeEntry.Value;

                        // Do we have this node in the nodeList
                        if (this.nodeList.ContainsKey(nodeEntry.Key))
                        {
                            // if this PDB is present locally and has a bigger TimeConnected
                            if (pdb.ServerType == SERVER_TYPE.PDB &&
                                !pdb.Disconnected &&
                                !pdb.Ghost &&
                                localPdbsTemp.ContainsKey(pdb.Id) &&
                                !((PDBServer)localPdbsTemp[pdb.Id]).Disconnected)
                                if (totalTickCount - ((PDBServer)localPdbsTemp[pdb.Id]).ConnectedAtTime < pdb.TimeConnected)
                                {
                                    // Make PDB a ghost and set local PDB below, so that PDB will behave as client
                                    if (localCallbacks[pdb.Key] != null && !((PDBServer)localPdbsTemp[pdb.Id]).Ghost)
                                    {
                                        PdbCallerThread pdbCaller = new PdbCallerThread(null, (IFarmAgentPdbListCallback)localCallbacks[pdb.Key], CALLBACK_TYPE.SET_TO_GHOST);
                                        Thread pdbCallerThread = new Thread(pdbCaller.send);
                                        pdbCallerThread.Start();
                                    }
                                    ((PDBServer)localPdbsTemp[pdb.Id]).Ghost = true;
                                }
                                else
                                {
                                    pdb.Ghost = true;
                                }

                            // update the current entry values
                            PDBServer existingPdb = (PDBServer)this.nodeList[nodeEntry.Key];
                            existingPdb.RecievedAtTime = totalTickCount;
                            if (!existingPdb.Disconnected && pdb.Disconnected)
                            {
                                existingPdb.Disconnected = true;
                                existingPdb.DisconnectedAtTime = totalTickCount;
                                needToCallConnectedToPDBsChanged = true;
                            }
                            else if(existingPdb.Disconnected && !pdb.Disconnected) 
                            {
                                existingPdb.Disconnected = false;
                                needToCallConnectedToPDBsChanged = true;
                            }
                            if (pdb.Id != existingPdb.Id && localPdbs[pdb.Key] == null)
                            {
                                existingPdb.Id = pdb.Id;
                                needToCallConnectedToPDBsChanged = true;
                            }

                             if (pdb.FarmName != existingPdb.FarmName && localPdbs[pdb.Key] == null)
                             {
                                 existingPdb.FarmName = pdb.FarmName;
                                 needToCallConnectedToPDBsChanged = true;
                             }
                             if (pdb.Ghost != existingPdb.Ghost && localPdbs[pdb.Key] == null)
                             {
                                 existingPdb.Ghost = pdb.Ghost;
                                 needToCallConnectedToPDBsChanged = true;
                             }                             
                             if (pdb.AlarmStatus != existingPdb.AlarmStatus && localPdbs[pdb.Key] == null)
                             {
                                 existingPdb.AlarmStatus = pdb.AlarmStatus;
                                 needToCallConnectedToPDBsChanged = true;
                             }

                             if (pdb.Ip != existingPdb.Ip && localPdbs[pdb.Key] == null)
                             {
                                 existingPdb.Ip = pdb.Ip;
                                 needToCallConnectedToPDBsChanged = true;
                             }

                             if (pdb.FarmId != existingPdb.FarmId && localPdbs[pdb.Key] == null)
                             {
                                 existingPdb.FarmId = pdb.FarmId;
                                 needToCallConnectedToPDBsChanged = true;
                             }

                             if (pdb.PcName != existingPdb.PcName && localPdbs[pdb.Key] == null)
                             {
                                 existingPdb.PcName = pdb.PcName;
                                 needToCallConnectedToPDBsChanged = true;
                             }
                            

                        }
                        else
                        {
                            // update the node list with the new data
                            if (!pdb.Disconnected)
                            {

                                // Do not add local pdbs into the list
                                // This is important to check, since nodeList object may be changed
                                // both in the loop above and in code below. Our object may be updated
                                // after we got the reference to it. This may happen a lot of time
                                // on reconnecting etc... since we must return an updated object
                                //
                                bool isMeDeeper = false;
                                string strPDB = pdb.Ip;
                                foreach (string s in localIPs)
                                    if (strPDB == s || strPDB.StartsWith(s + ":"))
                                    {
                                        isMeDeeper = true;
                                        break;
                                    }

                                if (!isMeDeeper)
                                {
                                    pdb.RecievedAtTime = totalTickCount;
                                    this.nodeList[nodeEntry.Key] = pdb;
                                }
                                needToCallConnectedToPDBsChanged = true;
                            }
                        }
                    } //foreach (DictionaryEntry nodeEntry in nodeList)
                } //lock (this.nodeList)

                if (needToCallConnectedToPDBsChanged)
                    callConnectedPDBsChanged();
            }
        }

        public void setUpdatedRemoteNodes(Hashtable remoteNodes)
        {
            synchronizeNodeList(remoteNodes);
            remoteNodesList = remoteNodes;
        }

        public void sendFarmNameToLanFarmAgents(string farmName, int farmId)
        {
            if (dispatcher == null)
                createSender();

            IFarmAgentMulticast fam = (IFarmAgentMulticast)dispatcher.TransparentProxy;
            fam.setFarmName(farmName, farmId);
        }

        public void setFarmNameToLocalPdbs(string farmName, int farmId)
        {
            try
            {
                ArrayList pdbsToUpdate = new ArrayList();
                PdbCallerThread pdbCaller;
                lock (nodeList)
                {
                    foreach (PDBServer p in nodeList.Values)
                        if (localPdbs[p.Key] != null && p.FarmId == farmId)
                            pdbsToUpdate.Add(p);
                }
                foreach (PDBServer p in pdbsToUpdate)
                {
                    if (localCallbacks[p.Key] != null)
                    {
                        pdbCaller = new PdbCallerThread(farmName, (IFarmAgentPdbListCallback)localCallbacks[p.Key],CALLBACK_TYPE.SET_FARM_NAME);
                        Thread callerThread = new Thread(pdbCaller.send);
                        callerThread.Start();
                    }
                    p.FarmName = farmName;
                }
                if (pdbsToUpdate.Count > 0)
                    callConnectedPDBsChanged();
            }
            catch (Exception e)
            {
            }
            
        }


        // Called when connection status changes
        private void GenuineGlobalEventProvider_GenuineChannelsGlobalEvent(object sender, GenuineEventArgs e)
        {
            Console.WriteLine(""+ e.EventType + " - " + e.HostInformation);

            // Start listening for Events connected to Client Session
            if (e.EventType == GenuineEventType.SessionSettingsRequired)
            {
                // Create a session for calling client
                IDictionary session = FetchClientSession(e.HostInformation.Uri);

                if (session["PDBobject"] != null)
                    connectedPdb((PDBServer)session["PDBobject"]);
            }
            else if (e.EventType == GenuineEventType.Disconnected)
            {
                lock (nodes)
                {
                    IDictionary session = FetchClientSession(e.HostInformation.Uri);
                    if (session["PDBobject"] != null)
                        disconnectedFromPdb((PDBServer)session["PDBobject"]);
                }
            }
            else if (e.EventType == GenuineEventType.ErrorConnect)
            {
                if (e.HostInformation != null && e.HostInformation.Url != null && 
                    e.HostInformation.Url.IndexOf("tcp") >= 0 &&
                    e.HostInformation.ITransportContext != null &&
                    e.HostInformation.ITransportContext.ConnectionManager != null)
                    e.HostInformation.ITransportContext.ConnectionManager.ReleaseConnections(e.HostInformation, GenuineConnectionType.Outgoing, new Exception());

                if (e.HostInformation != null)
                {
                    IDictionary session = FetchClientSession(e.HostInformation.Uri);
                    if (session["PDBobject"] != null)
                        disconnectedFromPdb((PDBServer)session["PDBobject"]);
                }
            }
            else if (e.EventType == GenuineEventType.SessionTimeOut ||
                e.EventType == GenuineEventType.ErrorLogging)
            {
                lock (nodes)
                {
                    if (e.HostInformation != null && e.HostInformation.Uri != null)
                    {
                        lock (nodes)
                        {
                        IDictionary session = FetchClientSession(e.HostInformation.Uri);
                        // just disconnect since session timed out
                            if (session["PDBobject"] != null && !((PDBServer)session["PDBobject"]).Disconnected)
                                disconnectedFromPdb((PDBServer)session["PDBobject"]);
                        }
                        nodes.Remove(e.HostInformation.Uri);
                    }

                    if (e.EventType == GenuineEventType.ErrorLogging &&
                        e.HostInformation != null && e.HostInformation.Url != null &&
                        e.HostInformation.Url.IndexOf("tcp") >= 0 &&
                        e.HostInformation.ITransportContext != null &&
                        e.HostInformation.ITransportContext.ConnectionManager != null)
                        e.HostInformation.ITransportContext.ConnectionManager.ReleaseConnections(e.HostInformation, GenuineConnectionType.Outgoing, new Exception());
                }
            }
        }

        // Calls a local PDB callback on its own thread
        private class PdbCallerThread
        {
            private object val;
            private IFarmAgentPdbListCallback callback;
            private CALLBACK_TYPE callback_type;

            public PdbCallerThread(object val, IFarmAgentPdbListCallback callback, CALLBACK_TYPE callback_type)
            {
                this.val = val;
                this.callback = callback;
                this.callback_type = callback_type;
            }

            public void send()
            {
                if (callback_type == CALLBACK_TYPE.SET_TO_GHOST)
                    callback.setToGhost();
                if (callback_type == CALLBACK_TYPE.SET_FARM_NAME)
                    callback.setFarmName("" + val);
            }
        }

    }
}

/*
 * Runs the farm agent inside the test process and drives it three ways: over remoting as a PDB
 * server would, by reading and changing its object holder directly, and through real server
 * processes that register with it. The node lists live in the holder's NodeList and LocalPdbs, and
 * these are locked here when they are walked or cleared. Time-outs are tested without waiting, by
 * moving a node's receive and disconnect times into the past and asking the holder to run its
 * check. Each test uses its own ports and ids, because the node list is shared by every test of
 * the collection.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Threading;
using System.Windows.Forms;
using Belikov.GenuineChannels.BroadcastEngine;
using Belikov.GenuineChannels.GenuineUdp;
using FarmAgent;
using FarmAgentEngine;
using FarmAgentInterface;
using MibeVoTests;
using Server.Tests;
using Xunit;

namespace FarmAgentTests
{
    /// <summary>
    /// The farm agent as FarmAgent.exe starts it (FarmAgentObjectHolder.Instance: TCP 10000, UDP 11000),
    /// reached over remoting on 127.0.0.1 as a PDB server reaches it. GENUINECHANNELS_SENDTO points
    /// every address the code sends to (multicast group, remote agents) at 127.0.0.1.
    /// The farm agent is one per process and its first use starts it, so the classes that use it
    /// share the collection "FarmAgent" and do not run at the same time.
    /// </summary>
    [Collection("FarmAgent")]
    public class FarmAgentTests
    {
        /// <summary>
        /// The variable is set in the static constructor, so it is in place before any test first
        /// touches the holder.
        /// </summary>
        static FarmAgentTests()
        {
            Environment.SetEnvironmentVariable("GENUINECHANNELS_SENDTO", "127.0.0.1");
        }

        private static FarmAgentObjectHolder Holder
        {
            get { return FarmAgentObjectHolder.Instance; }
        }

        private static IFarmAgent Agent()
        {
            FarmAgentObjectHolder started = Holder; // the agent's TCP server starts with it
            // Returns a remoting proxy to the agent's TCP endpoint on port 10000, reached the same
            // way a server reaches it.
            return (IFarmAgent)Activator.GetObject(typeof(IFarmAgent), "gtcp://127.0.0.1:10000/FarmAgentTCP");
        }

        private static ArrayList Registered(int port)
        {
            ArrayList found = new ArrayList();
            // NodeList is locked while it is walked, because the agent changes it from its own
            // threads.
            lock (Holder.NodeList)
                foreach (PDBServer pdb in Holder.NodeList.Values)
                    if (pdb.Port == port)
                        found.Add(pdb);
            // Every entry on the port is returned, so a test can see whether a server registered
            // more than once.
            return found;
        }

        private static PDBServer Find(int port)
        {
            ArrayList found = Registered(port);
            // Returns the first match, or null when the port is not listed.
            return found.Count > 0 ? (PDBServer)found[0] : null;
        }

        // the farm agent stops (until the server has found it lost) and starts again with no servers listed;
        // for the given milliseconds after its start it takes no registration (connectedPdb waits for LocalPdbs)
        private static void Restart(ServerProcess server, int slowMs)
        {
            IChannelReceiver channel = (IChannelReceiver)ChannelServices.GetChannel("PDBServerWatcher");
            // Stops the listener of the "PDBServerWatcher" channel, so the server's next calls to
            // the agent fail.
            channel.StopListening(null);
            lock (Holder.NodeList)
            {
                // Both lists are emptied under the NodeList lock, so the agent comes back knowing
                // no servers.
                Holder.NodeList.Clear();
                Holder.LocalPdbs.Clear();
            }
            // The server has to notice the loss first, so its later reconnect is a fresh
            // registration.
            Assert.True(server.WaitFor("The farm agent is lost", 60), server.Output);
            lock (Holder.LocalPdbs)
            {
                // Listening resumes while LocalPdbs is held, so registrations can arrive but wait
                // on that lock for slowMs milliseconds before they are taken.
                channel.StartListening(null);
                Thread.Sleep(slowMs);
            }
        }

        // ages a node by the given milliseconds and lets the agent run its timeouts
        private static void Age(PDBServer pdb, long ms)
        {
            // Both times move back by the same amount, so the node is aged whichever time the
            // check reads.
            pdb.RecievedAtTime -= ms;
            pdb.DisconnectedAtTime -= ms;
            Holder.sendCurrentRegistered();
        }

        // a farm agent of another farm (address 127.0.0.2) multicasts its node list, as createSender does
        private static void BroadcastFromOtherFarm(Hashtable nodes)
        {
            FarmAgentObjectHolder listening = Holder; // the agent's UDP receiver starts with it
            Hashtable prop = new Hashtable();
            // A fresh name on each call lets a new channel be created every time.
            prop["name"] = "OtherFarmSender" + Guid.NewGuid();
            prop["Address"] = "gudp://127.0.0.2:0";
            // The multicast group uses port 11000, the UDP port the agent receives on.
            prop["MulticastTo"] = "gbudp://227.37.37.37:11000";
            GenuineUdpChannel sender = new GenuineUdpChannel(prop, null, null);
            Dispatcher dispatcher = new Dispatcher(typeof(IFarmAgentMulticast));
            // Calls on the dispatcher's proxy go out through the broadcast sender added here.
            dispatcher.Add(sender.GetBroadcastSender("FarmAgentCourt250b-pcName"));
            ((IFarmAgentMulticast)dispatcher.TransparentProxy).synchronizeNodeList(nodes);
        }

        private static PDBServer WaitFor(string key)
        {
            // The wait's result is not checked. If the key never appears, the Hashtable indexer
            // yields null and the caller's assertion fails.
            ServerProcess.WaitFor(() => Holder.NodeList.ContainsKey(key), 5);
            return (PDBServer)Holder.NodeList[key];
        }

        [Fact]
        public void ConnectedPdbIsListedWithItsData()
        {
            bool changed = false;
            // The handler only records that the event fired during connect.
            Holder.connectedPDBsChanged += delegate { changed = true; };

            // Port 7101 and id 101 are used by this test only, and the entry is found by its port
            // below.
            Assert.True(Agent().connect("PDB", 7101, 101, "Farm A", true, 5, "pc101"));

            PDBServer pdb = Find(7101);
            // The agent records its own primary address as the server's IP.
            Assert.Equal(Holder.PrimaryIp, pdb.Ip);
            Assert.Equal("PDB", pdb.Type.ToString());
            Assert.False(string.IsNullOrEmpty(pdb.Hostname));
            Assert.Equal(PDB_ALARM_STATUS.NONE, pdb.AlarmStatus);
            Assert.Equal("Farm A", pdb.FarmName);
            Assert.Equal(5, pdb.FarmId);
            Assert.Equal(101, pdb.Id);
            Assert.Equal(SERVER_TYPE.PDB, pdb.ServerType);
            Assert.True(pdb.LocalPdb && !pdb.Ghost && !pdb.Disconnected);
            Assert.True(changed);
        }

        [Fact]
        public void SetAlarmStatusChangesTheCallersPdb()
        {
            IFarmAgent agent = Agent();
            agent.connect("PDB", 7102, 102, "Farm A", false, 5, "pc102");

            // The call names no server; the assertion expects the entry this proxy connected with,
            // port 7102, to take the status.
            agent.setAlarmStatus(PDB_ALARM_STATUS.HARD_ALARM);

            Assert.Equal(PDB_ALARM_STATUS.HARD_ALARM, Find(7102).AlarmStatus);
        }

        [Fact]
        public void DisconnectedPdbIsRemovedAfterItsTimeToLive()
        {
            IFarmAgent agent = Agent();
            agent.connect("PDB", 7103, 103, "Farm A", false, 5, "pc103");
            PDBServer pdb = Find(7103);

            // Disconnecting marks the entry as disconnected but keeps it listed.
            agent.disconnect();
            Assert.True(pdb.Disconnected);

            // With 30 seconds of age the entry is still listed; at 45 seconds in all it is gone
            // from both lists, so the time to live lies between the two.
            Age(pdb, 30000);
            Assert.Same(pdb, Find(7103));
            Age(pdb, 15000);
            Assert.Null(Find(7103));
            Assert.False(Holder.LocalPdbs.ContainsKey(pdb.Key));
        }

        [Fact]
        public void SecondPdbWithTheSameIdBecomesAGhost()
        {
            IFarmAgent agent = Agent();
            Assert.True(agent.connect("PDB", 7104, 104, "Farm A", false, 5, "pc104"));

            // A second connect with id 104 on another port returns false.
            Assert.False(agent.connect("PDB", 7105, 104, "Farm A", false, 5, "pc104"));

            PDBServer ghost = Find(7105);
            Assert.True(ghost.Ghost);
            // The ghost's id becomes -1, and the first entry keeps its place.
            Assert.Equal(-1, ghost.Id);
            Assert.False(Find(7104).Ghost);
        }

        // the PDB server's callback, as it subscribes before it connects
        private class PdbCallback : MarshalByRefObject, IFarmAgentPdbListCallback
        {
            public string FarmName;
            public void updatedPdbList(Hashtable nodeList) { }
            public void setFarmName(string farmName) { FarmName = farmName; }
            public void setToGhost() { }
        }

        [Fact]
        public void FarmNameSentToTheLanReachesTheLocalPdbsOfThatFarm()
        {
            IFarmAgent agent = Agent();
            PdbCallback callback = new PdbCallback();
            // The callback subscribes before connecting, in the same order the server uses.
            agent.subscribeOnPdbChanges(callback);
            agent.connect("PDB", 7106, 106, "Farm A", false, 6, "pc106");

            // Farm id 6 is the one this PDB connected with, so the name should reach it.
            Holder.sendFarmNameToLanFarmAgents("Farm C", 6);

            // The callback may arrive after the send returns, so the test waits for the field to
            // change.
            ServerProcess.WaitFor(() => callback.FarmName == "Farm C", 5);
            Assert.Equal("Farm C", callback.FarmName);
            Assert.Equal("Farm C", Find(7106).FarmName);
        }

        [Fact]
        public void StartedServerTakesTheFarmNameAndRegistersAgainWithARestartedFarmAgent()
        {
            FarmAgentObjectHolder started = Holder; // the farm agent the server registers with at its start
            // The seed adds farm 17 and gives the process controller id and farm id 17, matching
            // the last constructor argument.
            using (ServerProcess server = new ServerProcess(2, ServerProcess.Seed("seed-ventilation.sql",
                "INSERT INTO farmlist (id, name, farmdbport, farmdbip) VALUES (17, 'Farm 17', 0, '127.0.0.1');\n" +
                "UPDATE processcontroller SET id = 17, fk_farm_id = 17 WHERE id = 1;"), 18840, "", 0, 17))
            {
                Assert.True(server.WaitFor("Press Return to close the server", 120), server.Output);
                // Port 18840 is the server's port, as passed to its constructor.
                Assert.True(ServerProcess.WaitFor(() => Find(18840) != null, 10), server.Output);

                // Farm id 17 matches the seeded farm, so the server should take the name.
                Holder.sendFarmNameToLanFarmAgents("Farm A", 17);
                string xml = Path.Combine(server.Folder, "ProcessController.xml");
                // The server writes the new name into ProcessController.xml in its folder, and the
                // test polls that file.
                Assert.True(ServerProcess.WaitFor(() => File.ReadAllText(xml).Contains("<FarmName>Farm A</FarmName>"), 10), server.Output);

                Restart(server, 0);
                // After a restart with no delay, the server must register again within the wait.
                Assert.True(ServerProcess.WaitFor(() => Find(18840) != null, 60), server.Output);
            }
        }

        [Fact]
        public void StartedServerRegistersOnceWithAFarmAgentThatComesBackSlowly()
        {
            FarmAgentObjectHolder started = Holder; // the farm agent the server registers with at its start
            // The seed sets id and farm id 250 for this server, which runs on port 20100.
            using (ServerProcess server = new ServerProcess(2, ServerProcess.Seed("seed-ventilation.sql",
                "UPDATE processcontroller SET id = 250, fk_farm_id = 250 WHERE id = 1;"), 20100, "", 0, 250))
            {
                Assert.True(server.WaitFor("Press Return to close the server", 120), server.Output);
                Assert.True(ServerProcess.WaitFor(() => Find(20100) != null, 10), server.Output);

                Restart(server, 5000); // the server's per-second reconnects meet a farm agent slow to answer
                Assert.True(ServerProcess.WaitFor(() => Find(20100) != null, 60), server.Output);
                // This WaitFor is expected to give up: no second entry for port 20100 may appear
                // while the reconnects queued behind the lock are taken.
                Assert.False(ServerProcess.WaitFor(() => Registered(20100).Count > 1, 5), server.Output);
            }
        }

        [Fact]
        public void FarmNameDialogStaysOpenAfterARefusedFarmId()
        {
            FarmNameDialog dialog = new FarmNameDialog();
            // A farm id that is not a number, so OK must be refused.
            dialog.Controls["txtFarmId"].Text = "abc";
            bool openAfterTheMessage = false;
            using (DialogDriver messages = new DialogDriver())
            {
                messages.Leave(dialog);
                // Clicking OK shows the refusal message. BeginInvoke queues the check to run after
                // the click: it records whether the dialog is still visible and then closes the
                // dialog, so that ShowDialog returns.
                dialog.Shown += delegate
                {
                    ((Button)dialog.Controls["btnOk"]).PerformClick();
                    dialog.BeginInvoke((MethodInvoker)delegate { openAfterTheMessage = dialog.Visible; dialog.Close(); });
                };
                dialog.ShowDialog();
                // Exactly one message is expected, with this text.
                Assert.Equal(new[] { "The farm id must be a number." }, messages.Messages);
            }
            Assert.True(openAfterTheMessage);
        }

        [Fact]
        public void RemoteAgentListIsSavedAndReadBack()
        {
            // The handler keeps its remote agents in remoteIps.ini in the current directory.
            string file = Path.Combine(Environment.CurrentDirectory, "remoteIps.ini");
            RemoteFarmAgentHandler handler = RemoteFarmAgentHandler.Instance;
            ArrayList list = new ArrayList();
            list.Add(new RemoteFarmAgentInfo("127.0.0.1"));
            try
            {
                handler.persistremoteFarmAgentList(list);
                // The single address is written followed by '#'.
                Assert.Equal("127.0.0.1#", File.ReadAllText(file));

                handler.RemoteFarmAgents.Clear();
                // Clearing the in-memory list first means the entry checked below can only have
                // come from the file.
                handler.loadRemoteIps();

                Assert.Single(handler.RemoteFarmAgents);
                Assert.Equal("127.0.0.1", ((RemoteFarmAgentInfo)handler.RemoteFarmAgents[0]).Ip);
            }
            finally
            {
                // The list and the file are cleared even when an assertion fails, because the
                // handler is a shared instance.
                handler.RemoteFarmAgents.Clear();
                File.Delete(file);
            }
        }

        [Fact]
        public void NodeListBroadcastOfAnotherFarmIsReceived()
        {
            PDBServer remote = new PDBServer("127.0.0.2", 7201, "PDB", "otherhost", "Farm B", 201, 0, SERVER_TYPE.PDB);
            remote.AlarmStatus = PDB_ALARM_STATUS.SOFT_ALARM;
            Hashtable nodes = new Hashtable();
            // The table is keyed by the node's Key, the same key the agent lists it under.
            nodes[remote.Key] = remote;

            BroadcastFromOtherFarm(nodes);

            PDBServer received = WaitFor(remote.Key);
            Assert.NotNull(received);
            Assert.Equal("Farm B", received.FarmName);
            Assert.Equal(PDB_ALARM_STATUS.SOFT_ALARM, received.AlarmStatus);
        }

        [Fact]
        public void RemoteNodeNotHeardFromIsDisconnectedThenRemoved()
        {
            PDBServer remote = new PDBServer("127.0.0.2", 7202, "PDB", "otherhost", "Farm B", 202, 0, SERVER_TYPE.PDB);
            Hashtable nodes = new Hashtable();
            nodes[remote.Key] = remote;
            BroadcastFromOtherFarm(nodes);
            PDBServer received = WaitFor(remote.Key);

            // After 46 seconds of age the node is marked disconnected but kept; after 91 seconds
            // in all it is removed.
            Age(received, 46000);
            Assert.True(received.Disconnected);
            Assert.True(Holder.NodeList.ContainsKey(remote.Key));

            Age(received, 45000);
            Assert.False(Holder.NodeList.ContainsKey(remote.Key));
        }
    }
}

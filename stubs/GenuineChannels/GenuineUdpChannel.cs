// Stands in for Belikov.GenuineChannels.GenuineUdp.GenuineUdpChannel and the broadcast courts:
// own replacement over UDP sockets. A channel with Address gudp://ip:port listens there (joining the
// JoinTo multicast group); one with MulticastTo gbudp://group:port hands out broadcast senders. A
// broadcast call goes as one datagram (court, method, arguments) and is run on every object that
// CourtCollection.Attach put in that court. The SendTo setting (ChannelSettings) replaces the
// group: with it set to 127.0.0.1 nothing leaves this machine and no group is joined; the datagrams
// then go out from the host's own address, as a multicast does, so receivers still know the sender.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Belikov.GenuineChannels.BroadcastEngine;
using Belikov.GenuineChannels.Parameters;
using Belikov.GenuineChannels.TransportContext;

namespace Belikov.GenuineChannels.BroadcastEngine
{
    public interface IBroadcastSenderProvider
    {
        GeneralBroadcastSender GetBroadcastSender(string court);
    }

    /// <summary>Sends broadcast calls to a court over the channel's multicast address.</summary>
    public class GeneralBroadcastSender
    {
        private string court;
        private UdpClient socket;
        private IPEndPoint target;

        internal GeneralBroadcastSender(string court, UdpClient socket, IPEndPoint target)
        {
            this.court = court;
            this.socket = socket;
            this.target = target;
        }

        internal string Court { get { return court; } }

        internal void Send(IMethodCallMessage call)
        {
            MemoryStream stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, new object[] { court, call.MethodBase.DeclaringType.AssemblyQualifiedName, call.MethodName, call.MethodSignature, call.Args });
            socket.Send(stream.GetBuffer(), (int)stream.Length, target);
        }
    }

    public class CourtCollection
    {
        private static Hashtable courts = new Hashtable();

        /// <summary>Puts the object in the court: it receives the broadcast calls sent to the court.</summary>
        public static void Attach(string court, MarshalByRefObject receiver, IChannel channel)
        {
            lock (courts)
            {
                ArrayList list = (ArrayList)courts[court];
                if (list == null)
                    courts[court] = list = new ArrayList();
                if (!list.Contains(receiver))
                    list.Add(receiver);
            }
        }

        internal static object[] GetReceivers(string court)
        {
            lock (courts)
            {
                ArrayList list = (ArrayList)courts[court];
                return list == null ? new object[0] : list.ToArray();
            }
        }
    }
}

namespace Belikov.GenuineChannels.GenuineUdp
{
    public class GenuineUdpChannel : IChannel, IBroadcastSenderProvider
    {
        private string name;
        private int priority;
        private UdpClient socket;
        private IPEndPoint multicastTo;

        public GenuineUdpChannel(IDictionary properties, IClientChannelSinkProvider clientSinkProvider, IServerChannelSinkProvider serverSinkProvider)
        {
            name = ChannelSettings.GetString(properties, "name", "gudp");
            priority = ChannelSettings.GetInt(properties, "priority", 1);
            string address = ChannelSettings.GetString(properties, "Address", "gudp://0.0.0.0:0");
            IPEndPoint local = ChannelSettings.ParseEndPoint(address);
            string multicast = ChannelSettings.GetString(properties, "MulticastTo", null);
            string sendTo = ChannelSettings.SendTo;
            if (multicast != null)
            {
                multicastTo = ChannelSettings.ParseEndPoint(multicast);
                if (sendTo != null)
                {
                    multicastTo = ChannelSettings.ParseEndPoint("gbudp://" + sendTo + ":" + multicastTo.Port);
                    // sent from this host's own address, as the multicast would be, so that the
                    // receivers still know it for this host's
                    if (local.Address.Equals(IPAddress.Any))
                        foreach (IPAddress own in Dns.GetHostAddresses(Dns.GetHostName()))
                            if (own.AddressFamily == AddressFamily.InterNetwork)
                            {
                                local = new IPEndPoint(own, local.Port);
                                break;
                            }
                }
            }
            socket = new UdpClient(local);

            string joinTo = ChannelSettings.GetString(properties, "JoinTo", null);
            if (joinTo != null)
            {
                IPAddress group = ChannelSettings.ParseEndPoint("gudp://" + ChannelSettings.MapHost(joinTo)).Address;
                if ((group.GetAddressBytes()[0] & 0xF0) == 0xE0)
                    socket.JoinMulticastGroup(group);
            }

            if (local.Port != 0)
            {
                Thread receiver = new Thread(new ThreadStart(receive));
                receiver.IsBackground = true;
                receiver.Start();
            }
        }

        public string ChannelName { get { return name; } }
        public int ChannelPriority { get { return priority; } }

        public string Parse(string url, out string objectURI)
        {
            objectURI = null;
            return null;
        }

        public GeneralBroadcastSender GetBroadcastSender(string court)
        {
            if (multicastTo == null)
                throw new OperationException("The channel " + name + " has no MulticastTo address.");
            return new GeneralBroadcastSender(court, socket, multicastTo);
        }

        private void receive()
        {
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                object[] call;
                try
                {
                    byte[] datagram = socket.Receive(ref from);
                    call = (object[])new BinaryFormatter().Deserialize(new MemoryStream(datagram));
                }
                catch (Exception e)
                {
                    Console.WriteLine("GenuineUdpChannel " + name + ": " + e.Message);
                    continue;
                }
                Type type = Type.GetType((string)call[1]);
                MethodInfo method = type == null ? null : type.GetMethod((string)call[2], (Type[])call[3]);
                if (method == null)
                    continue;
                HostInformation host = new HostInformation("gudp://" + from, "gudp://" + from, from, null);
                foreach (object receiver in CourtCollection.GetReceivers((string)call[0]))
                {
                    if (!type.IsInstanceOfType(receiver))
                        continue;
                    HostInformation previous = GenuineUtility.currentHost;
                    GenuineUtility.currentHost = host;
                    try
                    {
                        method.Invoke(receiver, (object[])call[4]);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("GenuineUdpChannel " + name + ": broadcast call " + method.Name + " failed: " + e.GetBaseException().Message);
                    }
                    finally
                    {
                        GenuineUtility.currentHost = previous;
                    }
                }
            }
        }
    }
}

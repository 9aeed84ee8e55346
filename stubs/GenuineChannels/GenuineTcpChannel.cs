// Stands in for Belikov.GenuineChannels.GenuineTcp.GenuineTcpChannel: own replacement handing on to
// System.Runtime.Remoting's TcpClientChannel / TcpServerChannel. Its URLs are gtcp://host:port/Uri
// (sent on as tcp://); with the port property it also listens. Properties used: name, priority,
// port, PingTimeOut (the clients' ping interval), ConnectTimeOut (silence after which a client is
// Disconnected), TimeoutToRememberClient (how long a disconnected client's session is kept).
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using Belikov.GenuineChannels.Connection;
using Belikov.GenuineChannels.Messaging;
using Belikov.GenuineChannels.Parameters;
using Belikov.GenuineChannels.TransportContext;

namespace Belikov.GenuineChannels.GenuineTcp
{
    public class GenuineTcpChannel : IChannelSender, IChannelReceiver, ITransportContext
    {
        private string name;
        private int priority;
        private TcpClientChannel client;
        private TcpServerChannel server;
        private ChannelDataStore channelData;
        private int pingInterval;
        private int connectTimeOut;
        private int timeoutToRememberClient;
        private Hashtable clients = new Hashtable();
        private Timer clientTimer;

        public GenuineTcpChannel(IDictionary properties, IClientChannelSinkProvider clientSinkProvider, IServerChannelSinkProvider serverSinkProvider)
        {
            name = ChannelSettings.GetString(properties, "name", "gtcp");
            priority = ChannelSettings.GetInt(properties, "priority", 1);
            pingInterval = ChannelSettings.GetInt(properties, "PingTimeOut", ConnectionManager.DefaultPingInterval);
            connectTimeOut = ChannelSettings.GetInt(properties, "ConnectTimeOut", 120000);
            timeoutToRememberClient = ChannelSettings.GetInt(properties, "TimeoutToRememberClient", 180000);

            IClientChannelSinkProvider formatter = clientSinkProvider != null ? clientSinkProvider : new BinaryClientFormatterSinkProvider();
            IClientChannelSinkProvider last = formatter;
            while (last.Next != null)
                last = last.Next;
            last.Next = new ClientIdentitySinkProvider(this);
            Hashtable clientProps = new Hashtable();
            clientProps["name"] = name + "-client";
            client = new TcpClientChannel(clientProps, formatter);

            string port = ChannelSettings.GetString(properties, "port", null);
            if (port != null)
            {
                Hashtable serverProps = new Hashtable();
                serverProps["name"] = name + "-server";
                serverProps["port"] = port;
                IServerChannelSinkProvider next = serverSinkProvider != null ? serverSinkProvider : GenuineUtility.GetDefaultServerSinkChain();
                server = new TcpServerChannel(serverProps, new SessionServerSinkProvider(this, next));
                channelData = new ChannelDataStore(toGenuine(((ChannelDataStore)server.ChannelData).ChannelUris));
                SessionPing.Publish();
                clientTimer = new Timer(new TimerCallback(checkClients), null, 1000, 1000);
            }
        }

        public string ChannelName { get { return name; } }
        public int ChannelPriority { get { return priority; } }
        public object ChannelData { get { return channelData; } }
        public ConnectionManager ConnectionManager { get { return ConnectionManager.Instance; } }
        internal int PingInterval { get { return pingInterval; } }

        public string Parse(string url, out string objectURI)
        {
            objectURI = null;
            if (url == null || !url.StartsWith("gtcp://"))
                return null;
            string rest = url.Substring(7);
            int slash = rest.IndexOf('/');
            if (slash >= 0)
                objectURI = rest.Substring(slash + 1);
            return "gtcp://" + (slash < 0 ? rest : rest.Substring(0, slash));
        }

        public IMessageSink CreateMessageSink(string url, object remoteChannelData, out string objectURI)
        {
            objectURI = null;
            if (url == null && remoteChannelData is IChannelDataStore)
                foreach (string uri in ((IChannelDataStore)remoteChannelData).ChannelUris)
                    if (uri.StartsWith("gtcp://"))
                    {
                        url = uri;
                        break;
                    }
            if (url == null || !url.StartsWith("gtcp://"))
                return null;
            // gtcp://host:port/Uri -> tcp://host:port/Uri, the host replaced where the SendTo setting says so
            string rest = url.Substring(7);
            int colon = rest.IndexOf(':');
            string host = colon < 0 ? rest : rest.Substring(0, colon);
            return client.CreateMessageSink("tcp://" + ChannelSettings.MapHost(host) + (colon < 0 ? "" : rest.Substring(colon)), null, out objectURI);
        }

        public string[] GetUrlsForUri(string objectURI)
        {
            return server == null ? new string[0] : toGenuine(server.GetUrlsForUri(objectURI));
        }

        // Stopped: the TCP server channel keeps serving the connections it has, so while stopped the
        // session sink refuses their calls too, as a server that is gone would.
        internal bool Stopped;

        public void StartListening(object data)
        {
            Stopped = false;
            if (server != null)
                server.StartListening(data);
        }

        public void StopListening(object data)
        {
            Stopped = true;
            if (server != null)
                server.StopListening(data);
        }

        private static string[] toGenuine(string[] tcpUrls)
        {
            string[] urls = new string[tcpUrls.Length];
            for (int i = 0; i < urls.Length; i++)
                urls[i] = "g" + tcpUrls[i];
            return urls;
        }

        // a client's call came in: its session (made on first contact), noted as heard from now
        internal HostInformation ClientCalled(ITransportHeaders headers)
        {
            object ip = headers[CommonTransportKeys.IPAddress];
            string uri = headers[ClientIdentitySink.HostHeader] as string;
            if (uri == null)
                uri = "gtcp://" + ip + "/" + headers[CommonTransportKeys.ConnectionId];
            HostInformation host;
            bool newConnection = false;
            lock (clients)
            {
                host = (HostInformation)clients[uri];
                if (host == null)
                {
                    clients[uri] = host = new HostInformation(uri, "gtcp://" + ip, ip, this);
                    newConnection = true;
                }
                else if (host.IsDisconnected)
                {
                    host.IsDisconnected = false;
                    newConnection = true;
                }
                host.LastContact = Environment.TickCount;
            }
            if (newConnection)
                GenuineGlobalEventProvider.Fire(this, GenuineEventType.SessionSettingsRequired, host);
            return host;
        }

        private void checkClients(object state)
        {
            ArrayList disconnected = new ArrayList();
            ArrayList timedOut = new ArrayList();
            lock (clients)
            {
                foreach (HostInformation host in clients.Values)
                {
                    int silence = unchecked(Environment.TickCount - host.LastContact);
                    if (silence > connectTimeOut + timeoutToRememberClient)
                        timedOut.Add(host);
                    else if (silence > connectTimeOut && !host.IsDisconnected)
                    {
                        host.IsDisconnected = true;
                        disconnected.Add(host);
                    }
                }
                foreach (HostInformation host in timedOut)
                    clients.Remove(host.Uri);
            }
            foreach (HostInformation host in disconnected)
                GenuineGlobalEventProvider.Fire(this, GenuineEventType.Disconnected, host);
            foreach (HostInformation host in timedOut)
                GenuineGlobalEventProvider.Fire(this, GenuineEventType.SessionTimeOut, host);
        }
    }
}

// Stands in for Belikov.GenuineChannels (HostInformation, ISessionSupport, ITransportContext,
// ConnectionManager, the client identity and the sinks that carry it): own replacement. A client
// process sends its identity in a transport header with every call; the server keeps one
// HostInformation (the session) per identity. Clients ping the servers they talk to while idle, at
// the interval the server names; a server that hears nothing from a client for its ConnectTimeOut
// reports it Disconnected, and after TimeoutToRememberClient more forgets it (SessionTimeOut).
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using Belikov.GenuineChannels.Connection;
using Belikov.GenuineChannels.TransportContext;

namespace Belikov.GenuineChannels.DotNetRemotingLayer
{
    public interface ISessionSupport
    {
        object this[string key] { get; set; }
    }
}

namespace Belikov.GenuineChannels.TransportContext
{
    public interface ITransportContext
    {
        ConnectionManager ConnectionManager { get; }
    }

    /// <summary>A remote host: a client (its session) or a server that this process calls.</summary>
    public class HostInformation : Belikov.GenuineChannels.DotNetRemotingLayer.ISessionSupport
    {
        private Hashtable session = Hashtable.Synchronized(new Hashtable());
        private string uri;
        private string url;
        private object physicalAddress;
        private ITransportContext transportContext;
        internal int LastContact = Environment.TickCount;
        internal bool IsDisconnected;
        internal int PingInterval;

        internal HostInformation(string uri, string url, object physicalAddress, ITransportContext transportContext)
        {
            this.uri = uri;
            this.url = url;
            this.physicalAddress = physicalAddress;
            this.transportContext = transportContext;
        }

        /// <summary>The host's identity, the key of its session.</summary>
        public string Uri { get { return uri; } }
        public string PrimaryUri { get { return uri; } }
        /// <summary>Where the host is reached, e.g. gtcp://127.0.0.1:10000.</summary>
        public string Url { get { return url; } }
        /// <summary>The IP address (or UDP end point) the host's call came from.</summary>
        public object PhysicalAddress { get { return physicalAddress; } }
        public ITransportContext ITransportContext { get { return transportContext; } }

        public object this[string key]
        {
            get { return session[key]; }
            set { session[key] = value; }
        }

        public override string ToString()
        {
            return "HostInformation (" + uri + (url != null && url != uri ? ", " + url : "") + ")";
        }
    }
}

namespace Belikov.GenuineChannels.Security
{
    /// <summary>The identity this process shows the servers it calls (one per application domain).</summary>
    public class ClientIdentity
    {
        public static readonly string LocalUri = "gtcp://" + Guid.NewGuid().ToString("N");
    }
}

namespace Belikov.GenuineChannels.Connection
{
    public enum GenuineConnectionType
    {
        Outgoing,
    }

    /// <summary>Keeps the servers this process calls and pings them while the connection is idle.</summary>
    public class ConnectionManager
    {
        internal const int DefaultPingInterval = 15000;
        internal static readonly ConnectionManager Instance = new ConnectionManager();
        private Hashtable servers = new Hashtable();
        private Timer timer;
        private int pinging;

        private ConnectionManager()
        {
            timer = new Timer(new TimerCallback(pingIdleServers), null, 1000, 1000);
        }

        /// <summary>Stops keeping (pinging) the server; it is taken up again when it is called next.</summary>
        public void ReleaseConnections(HostInformation hostInformation, GenuineConnectionType genuineConnectionType, Exception reason)
        {
            lock (servers)
                servers.Remove(hostInformation.Url);
        }

        // a call to the server at baseUrl (gtcp://host:port) got its answer
        internal void Answered(string baseUrl, ITransportContext context, object pingInterval)
        {
            lock (servers)
            {
                HostInformation host = (HostInformation)servers[baseUrl];
                if (host == null)
                    servers[baseUrl] = host = new HostInformation(baseUrl, baseUrl, null, context);
                host.LastContact = Environment.TickCount;
                host.PingInterval = pingInterval == null ? DefaultPingInterval : int.Parse(pingInterval.ToString());
            }
        }

        private void pingIdleServers(object state)
        {
            if (Interlocked.Exchange(ref pinging, 1) == 1)
                return;
            try
            {
                ArrayList idle = new ArrayList();
                lock (servers)
                    foreach (HostInformation host in servers.Values)
                        if (unchecked(Environment.TickCount - host.LastContact) >= host.PingInterval)
                            idle.Add(host);
                foreach (HostInformation host in idle)
                {
                    try
                    {
                        ((SessionPing)Activator.GetObject(typeof(SessionPing), host.Url + "/" + SessionPing.ObjectUri)).Ping();
                    }
                    catch (Exception)
                    {
                        host.LastContact = Environment.TickCount; // tried again after the interval
                        GenuineGlobalEventProvider.Fire(this, GenuineEventType.ErrorConnect, host);
                    }
                }
            }
            finally
            {
                pinging = 0;
            }
        }
    }

    /// <summary>The object each server channel publishes for the clients' pings.</summary>
    public class SessionPing : MarshalByRefObject
    {
        internal const string ObjectUri = "GenuineSessionPing.rem";
        private static bool published;

        internal static void Publish()
        {
            lock (typeof(SessionPing))
            {
                if (!published)
                    RemotingServices.Marshal(new SessionPing(), ObjectUri);
                published = true;
            }
        }

        public void Ping()
        {
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}

namespace Belikov.GenuineChannels.Messaging
{
    internal class ClientIdentitySinkProvider : IClientChannelSinkProvider
    {
        private IClientChannelSinkProvider next;
        private Belikov.GenuineChannels.GenuineTcp.GenuineTcpChannel channel;

        public ClientIdentitySinkProvider(Belikov.GenuineChannels.GenuineTcp.GenuineTcpChannel channel)
        {
            this.channel = channel;
        }

        public IClientChannelSinkProvider Next { get { return next; } set { next = value; } }

        public IClientChannelSink CreateSink(IChannelSender channel, string url, object remoteChannelData)
        {
            return new ClientIdentitySink(next.CreateSink(channel, url, remoteChannelData), url, this.channel);
        }
    }

    /// <summary>Adds this process's identity to each request and notes that the server answered.</summary>
    internal class ClientIdentitySink : BaseChannelSinkWithProperties, IClientChannelSink
    {
        internal const string HostHeader = "__GenuineHost";
        internal const string PingHeader = "__GenuinePingInterval";
        private IClientChannelSink next;
        private string baseUrl;
        private ITransportContext context;

        public ClientIdentitySink(IClientChannelSink next, string tcpUrl, Belikov.GenuineChannels.GenuineTcp.GenuineTcpChannel channel)
        {
            this.next = next;
            this.context = channel;
            // tcp://host:port/uri -> gtcp://host:port
            string objectUri;
            this.baseUrl = channel.Parse("g" + tcpUrl, out objectUri);
        }

        public IClientChannelSink NextChannelSink { get { return next; } }

        public void ProcessMessage(IMessage msg, ITransportHeaders requestHeaders, Stream requestStream, out ITransportHeaders responseHeaders, out Stream responseStream)
        {
            requestHeaders[HostHeader] = Belikov.GenuineChannels.Security.ClientIdentity.LocalUri;
            next.ProcessMessage(msg, requestHeaders, requestStream, out responseHeaders, out responseStream);
            ConnectionManager.Instance.Answered(baseUrl, context, responseHeaders == null ? null : responseHeaders[PingHeader]);
        }

        public void AsyncProcessRequest(IClientChannelSinkStack sinkStack, IMessage msg, ITransportHeaders headers, Stream stream)
        {
            headers[HostHeader] = Belikov.GenuineChannels.Security.ClientIdentity.LocalUri;
            next.AsyncProcessRequest(sinkStack, msg, headers, stream);
        }

        public void AsyncProcessResponse(IClientResponseChannelSinkStack sinkStack, object state, ITransportHeaders headers, Stream stream)
        {
            sinkStack.AsyncProcessResponse(headers, stream);
        }

        public Stream GetRequestStream(IMessage msg, ITransportHeaders headers)
        {
            return next.GetRequestStream(msg, headers);
        }
    }

    internal class SessionServerSinkProvider : IServerChannelSinkProvider
    {
        private IServerChannelSinkProvider next;
        private Belikov.GenuineChannels.GenuineTcp.GenuineTcpChannel channel;

        public SessionServerSinkProvider(Belikov.GenuineChannels.GenuineTcp.GenuineTcpChannel channel, IServerChannelSinkProvider next)
        {
            this.channel = channel;
            this.next = next;
        }

        public IServerChannelSinkProvider Next { get { return next; } set { next = value; } }

        public IServerChannelSink CreateSink(IChannelReceiver channel)
        {
            return new SessionServerSink(this.channel, next.CreateSink(channel));
        }

        public void GetChannelData(IChannelDataStore channelData)
        {
        }
    }

    /// <summary>Finds the caller's session and holds it as the current remote host while its call runs.</summary>
    internal class SessionServerSink : BaseChannelSinkWithProperties, IServerChannelSink
    {
        private Belikov.GenuineChannels.GenuineTcp.GenuineTcpChannel channel;
        private IServerChannelSink next;

        public SessionServerSink(Belikov.GenuineChannels.GenuineTcp.GenuineTcpChannel channel, IServerChannelSink next)
        {
            this.channel = channel;
            this.next = next;
        }

        public IServerChannelSink NextChannelSink { get { return next; } }

        public ServerProcessing ProcessMessage(IServerChannelSinkStack sinkStack, IMessage requestMsg, ITransportHeaders requestHeaders, Stream requestStream, out IMessage responseMsg, out ITransportHeaders responseHeaders, out Stream responseStream)
        {
            if (channel.Stopped)
                throw new RemotingException("The channel has stopped listening");
            // the TCP server sink leaves a gtcp request URI whole: gtcp://host:port/Uri -> Uri
            string requestUri = requestHeaders[CommonTransportKeys.RequestUri] as string;
            if (requestUri != null && requestUri.StartsWith("gtcp://"))
            {
                channel.Parse(requestUri, out requestUri);
                requestHeaders[CommonTransportKeys.RequestUri] = requestUri;
            }
            HostInformation previous = GenuineUtility.currentHost;
            GenuineUtility.currentHost = channel.ClientCalled(requestHeaders);
            try
            {
                ServerProcessing processing = next.ProcessMessage(sinkStack, requestMsg, requestHeaders, requestStream, out responseMsg, out responseHeaders, out responseStream);
                if (responseHeaders != null)
                    responseHeaders[ClientIdentitySink.PingHeader] = channel.PingInterval.ToString();
                return processing;
            }
            finally
            {
                GenuineUtility.currentHost = previous;
            }
        }

        public void AsyncProcessResponse(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers, Stream stream)
        {
            sinkStack.AsyncProcessResponse(msg, headers, stream);
        }

        public Stream GetResponseStream(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers)
        {
            return null;
        }
    }
}

// Stands in for Belikov.GenuineChannels (GenuineUtility, OperationException, the global events):
// own replacement written from its callers in FarmAgentEngine and LanrarexIxvarioPDBServer.
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;
using Belikov.GenuineChannels.DotNetRemotingLayer;
using Belikov.GenuineChannels.TransportContext;

namespace Belikov.GenuineChannels
{
    /// <summary>Thrown when a call needs the remote host and none is there (e.g. not inside a remote call).</summary>
    [Serializable]
    public class OperationException : Exception
    {
        public OperationException(string message) : base(message) { }
        protected OperationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public class GenuineUtility
    {
        // set by the server sink (TCP) or the UDP receiver for the time a remote call runs on this thread
        [ThreadStatic]
        internal static HostInformation currentHost;

        /// <summary>The remote host whose call is being served on this thread.</summary>
        public static HostInformation CurrentRemoteHost
        {
            get
            {
                if (currentHost == null)
                    throw new OperationException("No remote host: the thread does not serve a remote call.");
                return currentHost;
            }
        }

        /// <summary>The session of the client connection whose call is being served: one per client.</summary>
        public static ISessionSupport CurrentSession
        {
            get { return CurrentRemoteHost; }
        }

        public static string FetchCurrentRemoteUri()
        {
            return CurrentRemoteHost.Uri;
        }

        /// <summary>Binary formatter (full type filter level: the callers pass callbacks as arguments).</summary>
        public static IServerChannelSinkProvider GetDefaultServerSinkChain()
        {
            BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
            provider.TypeFilterLevel = TypeFilterLevel.Full;
            return provider;
        }

        /// <summary>The object's URI; for a proxy got from a URL, that URL.</summary>
        public static string FetchDotNetUriFromMbr(MarshalByRefObject mbr)
        {
            return RemotingServices.GetObjectUri(mbr);
        }
    }

    public enum GenuineEventType
    {
        SessionSettingsRequired,
        Disconnected,
        ErrorConnect,
        SessionTimeOut,
        ErrorLogging,
    }

    public class GenuineEventArgs : EventArgs
    {
        private GenuineEventType eventType;
        private HostInformation hostInformation;

        public GenuineEventArgs(GenuineEventType eventType, HostInformation hostInformation)
        {
            this.eventType = eventType;
            this.hostInformation = hostInformation;
        }

        public GenuineEventType EventType { get { return eventType; } }
        public HostInformation HostInformation { get { return hostInformation; } }
    }

    public delegate void GenuineChannelsGlobalEventHandler(object sender, GenuineEventArgs e);

    public class GenuineGlobalEventProvider
    {
        public static event GenuineChannelsGlobalEventHandler GenuineChannelsGlobalEvent;

        internal static void Fire(object sender, GenuineEventType type, HostInformation host)
        {
            GenuineChannelsGlobalEventHandler handler = GenuineChannelsGlobalEvent;
            if (handler == null)
                return;
            try
            {
                handler(sender, new GenuineEventArgs(type, host));
            }
            catch (Exception e)
            {
                Console.WriteLine("GenuineChannels event handler failed: " + e.Message);
            }
        }
    }
}

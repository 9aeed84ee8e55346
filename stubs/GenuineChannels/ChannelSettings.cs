// Stands in for Belikov.GenuineChannels (Parameters): reading the channel property dictionaries the
// callers fill, and the one setting of this replacement, "GenuineChannels.SendTo" (appSettings key,
// or the GENUINECHANNELS_SENDTO environment variable): when set, every address a channel sends or
// connects to (gtcp hosts, the gbudp multicast group) is replaced by it, e.g. 127.0.0.1.
using System;
using System.Collections;
using System.Configuration;
using System.Net;

namespace Belikov.GenuineChannels.Parameters
{
    public class ChannelSettings
    {
        public static string SendTo
        {
            get
            {
                string s = null;
                try { s = ConfigurationManager.AppSettings["GenuineChannels.SendTo"]; }
                catch (Exception) { }
                if (s == null || s.Length == 0)
                    s = Environment.GetEnvironmentVariable("GENUINECHANNELS_SENDTO");
                return (s == null || s.Length == 0) ? null : s;
            }
        }

        /// <summary>The host to send to: the given one, or the SendTo setting where that is set.</summary>
        public static string MapHost(string host)
        {
            string sendTo = SendTo;
            return sendTo == null ? host : sendTo;
        }

        public static string GetString(IDictionary properties, string key, string defaultValue)
        {
            if (properties == null || properties[key] == null)
                return defaultValue;
            return properties[key].ToString();
        }

        public static int GetInt(IDictionary properties, string key, int defaultValue)
        {
            string s = GetString(properties, key, null);
            return s == null ? defaultValue : int.Parse(s);
        }

        /// <summary>"gudp://0.0.0.0:11000" or "gbudp://227.37.37.37:11000" gives host and port.</summary>
        public static IPEndPoint ParseEndPoint(string url)
        {
            string s = url.Substring(url.IndexOf("://") + 3).TrimEnd('/');
            int colon = s.LastIndexOf(':');
            string host = colon < 0 ? s : s.Substring(0, colon);
            int port = colon < 0 ? 0 : int.Parse(s.Substring(colon + 1));
            IPAddress address;
            if (!IPAddress.TryParse(host, out address))
                address = Dns.GetHostAddresses(host)[0];
            return new IPEndPoint(address, port);
        }
    }
}

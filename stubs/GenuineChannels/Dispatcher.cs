// Stands in for Belikov.GenuineChannels.BroadcastEngine.Dispatcher and its companions: own
// replacement. The dispatcher's TransparentProxy (a RealProxy for the receivers' interface) runs
// each call on every receiver (an object, local or a remoting proxy, or a GeneralBroadcastSender
// that sends it over UDP), on pool threads when CallIsAsync. A receiver whose calls fail
// MaximumNumberOfConsecutiveFailsToExcludeReceiverAutomatically times in a row (0: never) is
// removed and BroadcastReceiverHasBeenExcluded raised.
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using Belikov.GenuineChannels.TransportContext;

namespace Belikov.GenuineChannels.BroadcastEngine
{
    public delegate void BroadcastCallFinishedHandler(Dispatcher dispatcher, IMessage message, ResultCollector resultCollector);
    public delegate void BroadcastReceiverHasBeenExcludedEventHandler(MarshalByRefObject marshalByRefObject, ReceiverInfo receiverInfo);

    /// <summary>Chooses the receivers of a call among the dispatcher's ReceiverInfo entries.</summary>
    public interface IMulticastFilter
    {
        object[] GetReceivers(object[] cachedReceiverList, IMessage iMessage);
    }

    public class ReceiverInfo
    {
        private MarshalByRefObject mbrObject;
        private GeneralBroadcastSender sender;
        private object tag;
        internal string Uri;
        internal int ConsecutiveFails;

        internal ReceiverInfo(string uri, MarshalByRefObject mbrObject, GeneralBroadcastSender sender, object tag)
        {
            this.Uri = uri;
            this.mbrObject = mbrObject;
            this.sender = sender;
            this.tag = tag;
        }

        public MarshalByRefObject MbrObject { get { return mbrObject; } }
        public GeneralBroadcastSender GeneralBroadcastSender { get { return sender; } }
        /// <summary>The host (session) that added the receiver from a remote call, else null.</summary>
        public object Tag { get { return tag; } }
    }

    /// <summary>Handed to the BroadcastCallFinishedHandler; the receivers' answers are not collected
    /// (no caller reads them).</summary>
    public class ResultCollector
    {
    }

    public class Dispatcher
    {
        private Hashtable receivers = new Hashtable();
        private BroadcastProxy proxy;
        public bool CallIsAsync;
        public BroadcastCallFinishedHandler BroadcastCallFinishedHandler;
        public int MaximumNumberOfConsecutiveFailsToExcludeReceiverAutomatically = 4;
        /// <summary>Kept as set; the simulation mode (retrying a failed UDP receiver over its own
        /// connection) is not rebuilt, the callers switch it off (0).</summary>
        public int MaximumNumberOfConsecutiveFailsToEnableSimulationMode;
        public event BroadcastReceiverHasBeenExcludedEventHandler BroadcastReceiverHasBeenExcluded;

        public Dispatcher(Type interfaceType)
        {
            this.proxy = new BroadcastProxy(this, interfaceType);
        }

        public object TransparentProxy
        {
            get { return proxy.GetTransparentProxy(); }
        }

        public void Add(MarshalByRefObject receiver)
        {
            string uri = GenuineUtility.FetchDotNetUriFromMbr(receiver);
            lock (receivers)
                receivers[uri] = new ReceiverInfo(uri, receiver, null, GenuineUtility.currentHost);
        }

        public void Add(GeneralBroadcastSender sender)
        {
            lock (receivers)
                receivers["court:" + sender.Court] = new ReceiverInfo("court:" + sender.Court, null, sender, null);
        }

        public bool Remove(MarshalByRefObject receiver)
        {
            string uri = GenuineUtility.FetchDotNetUriFromMbr(receiver);
            lock (receivers)
            {
                bool found = receivers.ContainsKey(uri);
                receivers.Remove(uri);
                return found;
            }
        }

        public ReceiverInfo GetReceiverInfo(string uri)
        {
            lock (receivers)
                return (ReceiverInfo)receivers[uri];
        }

        /// <summary>The ReceiverInfo entries that get the message (all of them, or as the filter chooses).</summary>
        public void GetListOfReceivers(out object[] receiverInfos, IMessage message, IMulticastFilter filter)
        {
            lock (receivers)
            {
                receiverInfos = new object[receivers.Count];
                receivers.Values.CopyTo(receiverInfos, 0);
            }
            if (filter != null)
            {
                ArrayList chosen = new ArrayList();
                foreach (object o in filter.GetReceivers(receiverInfos, message))
                    if (o != null)
                        chosen.Add(o);
                receiverInfos = chosen.ToArray();
            }
        }

        /// <summary>A BroadcastCallFinishedHandler that does nothing, for callers that want none.</summary>
        public void AsyncEventStub(Dispatcher dispatcher, IMessage message, ResultCollector resultCollector)
        {
        }

        internal void Broadcast(IMethodCallMessage call)
        {
            object[] infos;
            GetListOfReceivers(out infos, call, null);
            ResultCollector results = new ResultCollector();
            if (!CallIsAsync)
            {
                foreach (ReceiverInfo info in infos)
                    invoke(info, call);
                finished(call, results);
                return;
            }
            int left = infos.Length;
            if (left == 0)
                finished(call, results);
            foreach (ReceiverInfo info in infos)
            {
                ReceiverInfo receiver = info;
                ThreadPool.QueueUserWorkItem(delegate(object state)
                {
                    invoke(receiver, call);
                    if (Interlocked.Decrement(ref left) == 0)
                        finished(call, results);
                });
            }
        }

        private void invoke(ReceiverInfo info, IMethodCallMessage call)
        {
            try
            {
                if (info.GeneralBroadcastSender != null)
                    info.GeneralBroadcastSender.Send(call);
                else
                    call.MethodBase.Invoke(info.MbrObject, call.Args);
                info.ConsecutiveFails = 0;
            }
            catch (Exception)
            {
                int max = MaximumNumberOfConsecutiveFailsToExcludeReceiverAutomatically;
                if (Interlocked.Increment(ref info.ConsecutiveFails) >= max && max > 0)
                {
                    lock (receivers)
                    {
                        if (receivers[info.Uri] != info)
                            return;
                        receivers.Remove(info.Uri);
                    }
                    BroadcastReceiverHasBeenExcludedEventHandler excluded = BroadcastReceiverHasBeenExcluded;
                    if (excluded != null)
                        excluded(info.MbrObject, info);
                }
            }
        }

        private void finished(IMethodCallMessage call, ResultCollector results)
        {
            BroadcastCallFinishedHandler handler = BroadcastCallFinishedHandler;
            if (handler != null)
                handler(this, call, results);
        }

        private class BroadcastProxy : RealProxy
        {
            private Dispatcher dispatcher;

            public BroadcastProxy(Dispatcher dispatcher, Type interfaceType) : base(interfaceType)
            {
                this.dispatcher = dispatcher;
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                dispatcher.Broadcast(call);
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}

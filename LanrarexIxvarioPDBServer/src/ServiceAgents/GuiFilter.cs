/*
 * Chooses which broadcast receivers get a multicast call: from the cached receiver list, it keeps
 * each receiver whose session holds both the subscription key and a ready flag, leaving out the
 * host whose primary URI equals the given updater. The updater and subscription type are fixed at
 * construction and used on every call.
 */
using System;
using System.Runtime.Remoting.Messaging;
using Belikov.GenuineChannels.BroadcastEngine;
using Belikov.GenuineChannels.DotNetRemotingLayer;

namespace Lanrarex.Ixvario.PDBServer.ServiceAgents
{
    public class GuiFilter : IMulticastFilter
    {


        /// <summary>
        /// A null updater means no host is left out.
        /// </summary>
        public GuiFilter( string updater, object subscriptionType )
        {
            this.updater = updater;
            this.subscriptionType = subscriptionType;
        }

        #region IMulticastFilter Members

        public object[] GetReceivers( object[] cachedReceiverList, IMessage iMessage )
        {
            IMethodCallMessage iMethodCallMessage = (IMethodCallMessage) iMessage;

            // Sized to the full cached list, so the slots after count stay null whenever receivers
            // are filtered out.
            object[] receivers = new object[cachedReceiverList.Length];
            int count = 0;
            for ( int index=0; index<cachedReceiverList.Length; index++ )
            {
                ReceiverInfo receiverInfo = cachedReceiverList[index] as ReceiverInfo;
                if ( receiverInfo == null ) continue;

                ISessionSupport getUriOfUpdater = (ISessionSupport)receiverInfo.Tag;
                try
                {
                    if (    getUriOfUpdater[ subscriptionType.ToString() ] != null &&
                            getUriOfUpdater[ "readyToRecieve" ] != null  ) 
                    {
                        if (updater == null || ((Belikov.GenuineChannels.TransportContext.HostInformation)receiverInfo.Tag).PrimaryUri != updater)
                            receivers[count++] = receiverInfo;
                    }
                    
                }
                catch(Exception eX)
                {
                    // A receiver that throws is logged and left out, and the loop goes on with the
                    // rest.
                    Console.WriteLine(eX.Message + "\n" + eX.StackTrace);
                }

            }

            return receivers;

        }

        #endregion
        private string updater;
        private Object subscriptionType;

    }
}

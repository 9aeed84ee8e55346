using System;
using System.Threading;
using Belikov.GenuineChannels;
using Belikov.GenuineChannels.BroadcastEngine;
using ComInterfaces;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.ServiceAgents
{
    /// <summary>
    /// The server's updates to the connected GUI clients: a broadcast dispatcher over the clients'
    /// callback objects. Entity updates go to the clients whose session subscribed to the entity
    /// type (GuiFilter); times, alarms and program line status go to every client.
    /// </summary>
    public class ClientServiceAgent : IServiceAgentClockObserver
    {
        private static ClientServiceAgent instance;
        private static object instanceLock = new object();
        private Dispatcher dispatcher = new Dispatcher(typeof(IGuiClientCallback));
        private IGuiClientCallback allClients;
        private OperationMessage m_operationMessage;

        private ClientServiceAgent()
        {
            dispatcher.CallIsAsync = true;
            dispatcher.BroadcastCallFinishedHandler = new BroadcastCallFinishedHandler(dispatcher.AsyncEventStub);
            allClients = (IGuiClientCallback)dispatcher.TransparentProxy;
        }

        public static ClientServiceAgent Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                        instance = new ClientServiceAgent();
                    return instance;
                }
            }
        }

        /// <summary>The last program line status sent to the clients.</summary>
        public OperationMessage M_operationMessage
        {
            get { return m_operationMessage; }
        }

        /// <summary>Adds the calling client's callback object; its session (the receiver's Tag) holds its subscriptions.</summary>
        public void attachClient(MarshalByRefObject client)
        {
            dispatcher.Add(client);
        }

        /// <summary>Tells the subscribers of the type about the entity, except the client whose call made the change.</summary>
        public void updateEntitySubscribers(EntityType type, object entity, Status status)
        {
            string updater = null;
            try
            {
                updater = GenuineUtility.CurrentRemoteHost.PrimaryUri;
            }
            catch (OperationException)
            {
            }
            send(new GuiFilter(updater, type), type, entity, status);
        }

        public void updateEntitySubscribersIncludeTheCaller(EntityType type, object entity, Status status)
        {
            send(new GuiFilter(null, type), type, entity, status);
        }

        private void send(GuiFilter filter, EntityType type, object entity, Status status)
        {
            object[] receivers;
            dispatcher.GetListOfReceivers(out receivers, null, filter);
            foreach (ReceiverInfo receiverInfo in receivers)
            {
                IGuiClientCallback client = (IGuiClientCallback)receiverInfo.MbrObject;
                ThreadPool.QueueUserWorkItem(delegate(object state)
                {
                    try
                    {
                        client.updateEntity(type, entity, status);
                    }
                    catch (Exception e)
                    {
                        LogToFile.Instance.logALineToFile("ClientServiceAgent: update of " + type + " failed: " + e.Message, false);
                    }
                });
            }
        }

        public void programLineStatus(OperationMessage operationMessage)
        {
            m_operationMessage = operationMessage;
            allClients.programLineStatus(operationMessage);
        }

        public void sendHardAlarmToClients(HardAlarm hardAlarm)
        {
            allClients.hardAlarm(hardAlarm);
        }

        public void sendSoftAlarmToClients(SoftAlarm softAlarm)
        {
            allClients.softAlarm(softAlarm);
        }

        public void forceGarbageCollectionOnClients()
        {
            allClients.forceGarbageCollection();
        }

        public void updateTime(DateTime time)
        {
            allClients.updateTime(time);
        }

        public void updateProgramClockTime(DateTime time)
        {
            allClients.updateProgramClockTime(time);
        }
    }
}

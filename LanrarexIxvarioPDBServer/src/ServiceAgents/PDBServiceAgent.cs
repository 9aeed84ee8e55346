using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceInterface;

namespace Lanrarex.Ixvario.PDBServer.ServiceAgents
{
    /// <summary>
    /// The object every PDB server publishes for the other servers of the farm: one call per
    /// PCParam, answered by a PCComObj.
    /// </summary>
    public interface IPDBServiceInterface
    {
        PCComObj sendMsg(PCParam msg);
    }

    /// <summary>
    /// Asks whether a reference of the called server is set (answer RemoteReference).
    /// </summary>
    [Serializable]
    public class RemoteRef : PCParam
    {
        private int refId;

        public RemoteRef(int refId)
        {
            Type = REMOTE_PARAM.REMOTE_REF;
            this.refId = refId;
        }

        public int RefId
        {
            get { return refId; }
        }
    }

    /// <summary>
    /// Asks the called server for one of its silos (answer RemoteSilo).
    /// </summary>
    [Serializable]
    public class GetRemoteSilo : PCParam
    {
        private int siloId;

        public GetRemoteSilo(int siloId)
        {
            Type = REMOTE_PARAM.GET_REMOTE_SILO;
            this.siloId = siloId;
        }

        public int SiloId
        {
            get { return siloId; }
        }
    }

    /// <summary>
    /// Calls the other PDB servers of the farm over the GenuineChannels client channel
    /// "GTCPPdbToPDB" at gtcp://(process controller name):PORT/PDBServiceInterface, PORT being the
    /// IXVARIO_PDB_PORT_(process controller id) environment variable where that is set (two servers
    /// of a farm on one machine), else IXVARIO_PDB_PORT (default DEFAULT_PORT). The channel's
    /// GenuineChannels.SendTo setting points every such host at one address (127.0.0.1 here).
    /// A server that cannot be reached gives RemotePDBServerOfflineException.
    /// </summary>
    public class PDBServiceAgent
    {
        public const int DEFAULT_PORT = 8737;
        public const string OBJECT_URI = "PDBServiceInterface";

        private static PDBServiceAgent instance;
        private static object instanceLock = new object();

        private PDBServiceAgent()
        {
        }

        public static PDBServiceAgent Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new PDBServiceAgent();
                        // Registers the client channel.
                        StartPDBServiceInterface startChannel = StartPDBServiceInterface.Instance;
                    }
                    return instance;
                }
            }
        }

        public static int Port
        {
            get
            {
                string s = Environment.GetEnvironmentVariable("IXVARIO_PDB_PORT");
                return (s == null || s.Length == 0) ? DEFAULT_PORT : int.Parse(s);
            }
        }

        public PCComObj sendMsg(PCParam msg, int pcId)
        {
            string url = null;
            try
            {
                ProcessController pc = (ProcessController)ProcessControllerHolder.Instance.getProcessController(pcId).EntityObject;
                string port = Environment.GetEnvironmentVariable("IXVARIO_PDB_PORT_" + pcId);
                url = "gtcp://" + pc.Name + ":" + ((port == null || port.Length == 0) ? Port : int.Parse(port)) + "/" + OBJECT_URI;
                IPDBServiceInterface remote = (IPDBServiceInterface)Activator.GetObject(typeof(IPDBServiceInterface), url);
                return remote.sendMsg(msg);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("PDBServiceAgent: " + msg.Type + " to pc " + pcId + " (" + url + ") failed: " + e.Message, false);
                throw new RemotePDBServerOfflineException(e.Message, pcId);
            }
        }

        public bool executeIOMsg(IOMsg msg, int pcId)
        {
            return ((RemoteExecuteIOMsgStatus)sendMsg(new RemoteExecuteIOMsg(msg), pcId)).IOActionPerformed;
        }

        public void resetRemoteAlarm(long errorId, int pcId)
        {
            sendMsg(new ResetRemoteAlarm(errorId), pcId);
        }

        public bool checkRemoteReference(int pcId, int refId)
        {
            return ((RemoteReference)sendMsg(new RemoteRef(refId), pcId)).IsSet;
        }

        public bool clearRemoteReference(int pcId, int refId)
        {
            return ((RemoteReference)sendMsg(new ClearRemoteRef(refId), pcId)).IsCleared;
        }

        public bool checkRemoteOrder(int remoteOrderId, int pcId)
        {
            return ((RemoteOrderStatus)sendMsg(new CheckRemoteOrder(remoteOrderId), pcId)).DoesOrderExist;
        }

        public Batch GetRemoteIntakeBatch(int remoteOrderId, int pcId, Scale scale, ORDER_TYPE orderType)
        {
            GetRemoteIntakeBatch msg = new GetRemoteIntakeBatch(remoteOrderId, ProcessControllerHolder.Instance.ThisMachine.Id,
                scale.Id, TRANSFER_FROM.DEFAULT, orderType);
            return ((RemoteIntakeBatch)sendMsg(msg, pcId)).IntakeBatch;
        }

        public Silo getRemoteSilo(int siloId, int pcId)
        {
            return ((RemoteSilo)sendMsg(new GetRemoteSilo(siloId), pcId)).RemoteSiloObj;
        }

        public RemoteOrderStatus sendOrder(Batch batch, int fromScaleId, int toPcId, int toScaleId, ORDER_TYPE orderType, long transferId)
        {
            return sendOrder(batch, fromScaleId, toPcId, toScaleId, orderType, transferId, 0, 0, 0, 0, 0, 0, 0, 0,
                default(DF_DELIVERY_FOR), 0, 0, 0);
        }

        public RemoteOrderStatus sendOrder(Batch batch, int fromScaleId, int toPcId, int toScaleId, ORDER_TYPE orderType, long transferId,
            int siloId, int priority, int deliveryPlantId, int mixtureId, int mixSiloId1, int mixSiloId2,
            double percentOfMixSiloId1, double percentOfMixSiloId2, DF_DELIVERY_FOR orderFor, int receiverId, double amount,
            int orderedAs)
        {
            RemoteOrder order = new RemoteOrder(batch, ProcessControllerHolder.Instance.ThisMachine.Id, fromScaleId, toPcId, toScaleId,
                orderType, transferId, siloId, priority, deliveryPlantId, mixtureId, mixSiloId1, mixSiloId2,
                percentOfMixSiloId1, percentOfMixSiloId2, orderFor, receiverId, amount, (LOGORDER_ORDERED_AS)orderedAs);
            return (RemoteOrderStatus)sendMsg(order, toPcId);
        }

        /// <summary>
        /// Tells the server pcId which of its components the coming intake on scaleId uses.
        /// </summary>
        public void synchronizeComponents(Batch components, int pcId, int scaleId)
        {
            sendMsg(new LMRemoteComponentSync(components), pcId);
        }

        /// <summary>
        /// components holds one batch of components per process controller id.
        /// </summary>
        public void synchronizeComponents(Hashtable components, int scaleId)
        {
            IDictionaryEnumerator enumerator = components.GetEnumerator();
            while (enumerator.MoveNext())
            {
                synchronizeComponents((Batch)enumerator.Value, (int)enumerator.Key, scaleId);
            }
        }

        /// <summary>
        /// Fetches the component batch from the server pcId; true when it was sent.
        /// </summary>
        public bool synchronizeComponentBatch(int componentBatchId, int pcId)
        {
            PCComObj answer = sendMsg(new GetRemoteComponentBatch(componentBatchId, pcId), pcId);
            return answer is RemoteComponentBatch && ((RemoteComponentBatch)answer).ComponentBatch != null;
        }
    }
}

using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    /// <summary>
    /// One entry to the holders of any server of the farm: what lives on this server (pc id 0 or
    /// this machine's id) is asked of the local holder, what lives on another server is asked of
    /// that server through PDBServiceAgent.
    /// </summary>
    public class HolderFacade_BC
    {
        #region Singleton

        private static HolderFacade_BC instance;
        private HolderFacade_BC()
        {
        }

        public static HolderFacade_BC Instance
        {
            get
            {
                if (instance == null)
                    instance = new HolderFacade_BC();
                return instance;
            }
        }
        #endregion Singleton

        private static bool isLocal(int pcId)
        {
            return pcId <= 0 || pcId == ProcessControllerHolder.Instance.ThisMachine.Id;
        }

        private static Result failed(ERROR_CODE errorCode)
        {
            Result result = new Result();
            result.setResult(false, null);
            result.ErrorCode = errorCode;
            return result;
        }

        public Scale getScale(int scaleId, int pcId)
        {
            if (isLocal(pcId))
            {
                return (Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject;
            }
            return ((RemoteScaleFromPcId)PDBServiceAgent.Instance.sendMsg(new GetScaleFromRemotePcId(scaleId, pcId), pcId)).ScaleFromRemotePcId;
        }

        /// <summary>
        /// A new transfer id from the server that registers the transfer.
        /// </summary>
        public long getTransferId(int pcId)
        {
            if (isLocal(pcId))
            {
                return TransferIdHolder.Instance.getTransferId();
            }
            return ((RemoteTransferId)PDBServiceAgent.Instance.sendMsg(new GetRemoteTransferId(pcId), pcId)).TransferId;
        }

        /// <summary>
        /// Registers the mixture a change of batch on the pipes moved into the receiving scale at
        /// its server (pc id 0: this one). False when that server cannot be reached.
        /// </summary>
        public bool changeBatchOnPipeRegMixIntakeOnRemoteScale(long transferId, Batch transferredBatch, ArrayList batchConsistOfAL,
            ArrayList batchAL, int receiverScaleId, int receiverPcId, double receiverScaleStartWeight)
        {
            try
            {
                PCComObj answer = PDBServiceAgent.Instance.sendMsg(new CBOPRegMixOnRemoteScale(transferId, batchConsistOfAL, batchAL,
                    receiverScaleId, receiverPcId, receiverScaleStartWeight, transferredBatch), isLocal(receiverPcId) ? ProcessControllerHolder.Instance.ThisMachine.Id : receiverPcId);
                return answer != null;
            }
            catch (RemotePDBServerOfflineException ex)
            {
                LogToFile.Instance.logALineToFile("HolderFacade_BC.changeBatchOnPipeRegMixIntakeOnRemoteScale : " + ex.Message, true);
                return false;
            }
        }

        /// <summary>
        /// Books the intake of newComponent against the silo that holds it. Only a silo of this
        /// server can be booked here; for another server's silo the Result fails with
        /// COMMUNICATION_ERROR and the caller books it on this server's default component.
        /// </summary>
        public Result regIntakeFromSilo(BatchConsistOf newComponent, int logOrderId, LogEvent logEvent,
            PersistentProgramLineState persistentProgramLineState, Silo silo)
        {
            if (!isLocal(silo.PcId))
            {
                LogToFile.Instance.logALineToFile("HolderFacade_BC.regIntakeFromSilo: silo " + silo.Id + " is held by pc " + silo.PcId, true);
                return failed(ERROR_CODE.COMMUNICATION_ERROR);
            }
            return BatchHolder.Instance.regIntakeFromSilo(newComponent, logOrderId, logEvent, persistentProgramLineState,
                persistentProgramLineState.TransferId, false);
        }

        /// <summary>
        /// Deletes the temporary component record of the transfer the state holds, at the
        /// silo's server.
        /// </summary>
        public Result deleteTempBatchConsistOf(PersistentProgramLineState persistentProgramLineState, Silo silo)
        {
            if (isLocal(silo.PcId))
            {
                return BatchHolder.Instance.deleteTempBatchConsistOf(persistentProgramLineState.TransferId);
            }
            try
            {
                DeleteTempBatchConsistOfResult answer = (DeleteTempBatchConsistOfResult)PDBServiceAgent.Instance.sendMsg(
                    new DeleteTempBatchConsistOf(persistentProgramLineState.TransferId), silo.PcId);
                Result result = new Result();
                result.setResult(answer.RegistrationOk, answer.NewComponent);
                return result;
            }
            catch (RemotePDBServerOfflineException)
            {
                return failed(ERROR_CODE.COMMUNICATION_ERROR);
            }
        }

        /// <summary>
        /// Books the amount moved from the tank behind silo (the silo's scale) into scale scaleId
        /// as a loss on the tank's content batch. Only a tank of this server can be booked here;
        /// for another server's tank the Result fails with COMMUNICATION_ERROR.
        /// </summary>
        public Result registerMoveMixture(int scaleId, double receiverStartWeight, double amount, Silo silo,
            bool intakeDone, bool flowWasUnderLimit)
        {
            if (!isLocal(silo.PcId))
            {
                LogToFile.Instance.logALineToFile("HolderFacade_BC.registerMoveMixture: tank scale " + silo.ScaleId + " is held by pc " + silo.PcId, true);
                return failed(ERROR_CODE.COMMUNICATION_ERROR);
            }
            Result r = ScaleHolder.Instance.getScale(silo.ScaleId);
            if (!r.Succeed || ((Scale)r.EntityObject).ActualContentBatch == null)
            {
                return failed(ERROR_CODE.OBJECT_NOT_FOUND);
            }
            LogToFile.Instance.logALineToFile("registerMoveMixture: " + amount + " kg from scale " + silo.ScaleId + " to scale " + scaleId +
                " (start weight " + receiverStartWeight + ", flow under limit " + flowWasUnderLimit + ")", false);
            return BatchHolder.Instance.registerLossOrGainOnBatch(((Scale)r.EntityObject).ActualContentBatch, -amount, new LogEvent(), null);
        }

        /// <summary>
        /// Orders of scale scaleId still waiting for the mixsiloes fromMixsiloId..toMixsiloId, at
        /// server pcId; -1 when they could not be counted.
        /// </summary>
        public int GetUnfinishedOrderCountForMixsiloes(int scaleId, int fromMixsiloId, int toMixsiloId, int pcId)
        {
            if (isLocal(pcId))
            {
                int count = 0;
                for (int mixsiloId = fromMixsiloId; mixsiloId <= toMixsiloId; mixsiloId++)
                {
                    int n = LogOrderHolder.Instance.getNumberOfWaitingOrdersForMixsilo(scaleId, mixsiloId);
                    if (n < 0)
                    {
                        return -1;
                    }
                    count += n;
                }
                return count;
            }
            try
            {
                return ((ReturnNumberOfUnfinishedOrdersForMixsiloes)PDBServiceAgent.Instance.sendMsg(
                    new GetNumberOfUnfinishedOrdersForMixsiloes(scaleId, fromMixsiloId, toMixsiloId), pcId)).Count;
            }
            catch (RemotePDBServerOfflineException)
            {
                return -1;
            }
        }

        /// <summary>
        /// The component batch componentBatchId of server remotePcId: from the batches held here,
        /// else asked of that server, else the component's current batch.
        /// </summary>
        public Result getComponentBatch(int componentBatchId, int remotePcId, int componentId)
        {
            Result result = BatchHolder.Instance.getBatchFromBatchHT(componentBatchId, remotePcId);
            if (result.Succeed)
            {
                return result;
            }
            if (!isLocal(remotePcId))
            {
                try
                {
                    Batch batch = ((RemoteComponentBatch)PDBServiceAgent.Instance.sendMsg(
                        new GetRemoteComponentBatch(componentBatchId, remotePcId), remotePcId)).ComponentBatch;
                    if (batch != null)
                    {
                        result = new Result();
                        result.setResult(true, batch);
                        return result;
                    }
                }
                catch (RemotePDBServerOfflineException)
                {
                }
            }
            return ComponentHolder.Instance.checkComponent(componentId);
        }

        /// <summary>
        /// Recounts the waiting orders of a mixsilo held on this server; a mixsilo of another
        /// server counts them when it next asks.
        /// </summary>
        public void updateNumberOfWaitingOrders(int mixsiloId, int pcId)
        {
            if (!isLocal(pcId))
            {
                LogToFile.Instance.logALineToFile("updateNumberOfWaitingOrders: mixsilo " + mixsiloId + " is held by pc " + pcId, false);
                return;
            }
            if (!MP_MixsiloHolder.Instance.updateNumberOfWaitingOrders(mixsiloId).Succeed)
            {
                LogToFile.Instance.logALineToFile("updateNumberOfWaitingOrders: mixsilo " + mixsiloId + " failed", true);
            }
        }
    }
}

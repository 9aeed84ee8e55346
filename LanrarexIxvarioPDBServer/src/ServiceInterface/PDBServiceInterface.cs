/*
 * Dispatches each server-to-server message from another PDB server to this server's holders and
 * workflows. sendMsg switches on msg.Type, casts msg to the PCParam subclass for that type, calls
 * one singleton or static controller, and wraps what comes back in a PCComObj reply type. The
 * class keeps no state of its own, so every effect lands in those shared singletons. Unknown types
 * are logged and get null back, as does a mix intake whose insert fails. The mix intake case
 * checks its transfer id before inserting and records it only after a successful insert.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using Lanrarex.Ixvario.PDBServer.Simulate;

namespace Lanrarex.Ixvario.PDBServer.ServiceInterface
{
    /// <summary>
    /// The receiving side of PDBServiceAgent: published by the server's start as
    /// PDBServiceAgent.OBJECT_URI, it hands each PCParam another PDB server of the farm sends to
    /// the holder or workflow of this server that does that thing, and answers with the reply the
    /// sender casts to.
    /// </summary>
    public class PDBServiceInterface : MarshalByRefObject, IPDBServiceInterface
    {
        /// <summary>
        /// Type and the runtime class of msg must agree, because each case casts without checking;
        /// a mismatched pair throws InvalidCastException back to the remote caller.
        /// </summary>
        public PCComObj sendMsg(PCParam msg)
        {
            switch (msg.Type)
            {
                // The IO message is turned into physical ids on this server, run, and then given a
                // keep alive observer.
                case REMOTE_PARAM.REMOTE_EXECUTE_IOMSG:
                    RemoteExecuteIOMsgStatus ioStatus = new RemoteExecuteIOMsgStatus();
                    // The sender readdressed each command to this server's logical id (LogicalId); its
                    // channel here comes from this server's logic IO.
                    ioStatus.IOActionPerformed = ExecuteIOMsg.Instance.executeIOMsg(LogicalToPhysicalHolder.Instance.getPhysicalIds(((RemoteExecuteIOMsg)msg).RemoteMsg));
                    // The sender's keep alives (RemoteEquipmentWatchDog) renew what it runs here.
                    KeepAliveHandler.Instance.createKeepAliveObserver(((RemoteExecuteIOMsg)msg).RemoteMsg);
                    // The reply carries only what executeIOMsg returned; the caller learns nothing
                    // else about the command.
                    return ioStatus;
                case REMOTE_PARAM.RESET_REMOTE_ALARM:
                    // The alarm is reset under this machine's own Id; only the ErrorId comes from
                    // the sender.
                    SmsServiceAgent.Instance.resetAlarm(ProcessControllerHolder.Instance.ThisMachine.Id, ((ResetRemoteAlarm)msg).ErrorId);
                    return new PCComObj();
                case REMOTE_PARAM.REMOTE_SEND_ALARM_SMS:
                    RemoteSendAlarmSMS alarmSms = (RemoteSendAlarmSMS)msg;
                    // The sender's pc id is passed on as CalledByPcid, together with the alarm id
                    // and object.
                    AlarmController.Instance.sendAlarmSMS(alarmSms.CalledByPcid, alarmSms.AlarmId, alarmSms.AlarmObj);
                    return new PCComObj();
                case REMOTE_PARAM.REMOTE_REF:
                    // The reply is whatever checkReference returns, so that method's result must
                    // itself be a PCComObj.
                    return ReferenceHolder.Instance.checkReference(((RemoteRef)msg).RefId);
                case REMOTE_PARAM.CLEAR_REMOTE_REF:
                    RemoteReference cleared = new RemoteReference(((ClearRemoteRef)msg).RefId);
                    // The RefId is echoed back, and IsCleared tells the sender whether
                    // clearReference succeeded here.
                    cleared.IsCleared = ReferenceHolder.Instance.clearReference(cleared.RefId);
                    return cleared;
                case REMOTE_PARAM.CHECK_REMOTE_ORDER:
                    // The first argument is always true; only the second, whether the order
                    // exists, depends on this server.
                    return new RemoteOrderStatus(true, LogOrderHolder.Instance.doesOrderExsit(((CheckRemoteOrder)msg).RemoteOrderId));
                case REMOTE_PARAM.REMOTE_ORDER:
                    RemoteOrder order = (RemoteOrder)msg;
                    // Dry feed orders use the two-mixsilo split (ids and percents), the delivery
                    // plant, the mixture and the amount; they ignore FromScaleId, SiloId and
                    // Priority.
                    if (order.OrderType == ORDER_TYPE.DRYFEED)
                    {
                        return LogOrderHolder.Instance.addDryFeedOrderToOrderQueue(order.PCBatch, order.FromPcId, order.ToPcId,
                            order.ToScaleId, order.OrderType, order.TransferId, order.MixSiloId1, order.MixSiloId2,
                            order.PercentOfMixSiloId1, order.PercentOfMixSiloId2, order.DeliveryPlantId, order.MixtureId,
                            order.OrderFor, order.ReceiverId, order.Amount, order.OrderedAs);
                    }
                    // Every other order type takes this path, with a source scale, a silo and a
                    // priority instead.
                    return LogOrderHolder.Instance.addOrderToOrderQueue(order.PCBatch, order.FromPcId, order.FromScaleId,
                        order.ToPcId, order.ToScaleId, order.OrderType, order.TransferId, order.SiloId, order.Priority);
                case REMOTE_PARAM.GET_REMOTE_INTAKE_BATCH:
                    // The log order's EntityObject is cast without checking Succeed, and its
                    // IfMixesId batch is looked up on this machine's own Id.
                    LogOrder logOrder = (LogOrder)LogOrderHolder.Instance.getLogOrder(((GetRemoteIntakeBatch)msg).RemoteOrderId).EntityObject;
                    return new RemoteIntakeBatch((Batch)BatchHolder.Instance.getBatchFromBatchHT(logOrder.IfMixesId,
                        ProcessControllerHolder.Instance.ThisMachine.Id).EntityObject);
                case REMOTE_PARAM.GET_REMOTE_SILO:
                    return new RemoteSilo((Silo)SiloHolder.Instance.getSilo(((GetRemoteSilo)msg).SiloId).EntityObject);
                case REMOTE_PARAM.REMOTE_COMPONENT_SYNC:
                    // Acknowledged only: nothing on this server reads the components the coming intake uses.
                    return new PCComObj();
                case REMOTE_PARAM.GET_REMOTE_COMPONENT_BATCH:
                    GetRemoteComponentBatch componentBatch = (GetRemoteComponentBatch)msg;
                    // Unlike the intake batch above, this lookup uses the pc id the sender
                    // supplies.
                    return new RemoteComponentBatch((Batch)BatchHolder.Instance.getBatchFromBatchHT(componentBatch.ComponentBatchId, componentBatch.PcId).EntityObject);
                case REMOTE_PARAM.REMOTE_REG_TRANSFER_FROM_MIXSILO:
                    RemoteRegTransferFromMixsilo transfer = (RemoteRegTransferFromMixsilo)msg;
                    // A new LogEvent and a null argument are passed, and the sender's transfer id
                    // is forwarded.
                    Result transferResult = MP_MixsiloHolder.Instance.regTransferFromMixsilo(transfer.MixsiloId, transfer.TransferedAmountKg,
                        new LogEvent(), null, transfer.TransferId);
                    // The sender gets back both the success flag and the BatchConsistOf the
                    // registration produced.
                    return new ReturnRemoteRegTransferFromMixsilo(transferResult.Succeed, (BatchConsistOf)transferResult.EntityObject);
                case REMOTE_PARAM.GET_NUMBERS_OF_WAITING_ORDERS_FOR_MIXSILO:
                    return new RemoteNumberOfWaitingOrders(LogOrderHolder.Instance.getNumberOfWaitingOrdersForMixsilo(((RemoteGetNumberOfWaitingOrders)msg).MixsiloId));
                case REMOTE_PARAM.GET_UNFINISHED_LOG_ORDER_COUNT:
                    GetNumberOfUnfinishedOrdersForMixsiloes unfinished = (GetNumberOfUnfinishedOrdersForMixsiloes)msg;
                    // Counts unfinished orders for the given scale and mixsilo range.
                    return new ReturnNumberOfUnfinishedOrdersForMixsiloes(LogOrderHolder.Instance.getNumberOfUnfinishedOrdersForMixsiloes(
                        unfinished.ScaleId, unfinished.FromMixsiloId, unfinished.ToMixsiloId));
                case REMOTE_PARAM.GET_SCALE:
                    return new RemoteScaleFromPcId((Scale)ScaleHolder.Instance.getScale(((GetScaleFromRemotePcId)msg).ScaleId).EntityObject);
                case REMOTE_PARAM.GET_TRANSFER_ID:
                    // A fresh transfer id is drawn from this server's TransferIdHolder for the
                    // sender to use.
                    return new RemoteTransferId(TransferIdHolder.Instance.getTransferId());
                case REMOTE_PARAM.DELETE_TEMP_BATCHCONSISTOF:
                    Result deleted = BatchHolder.Instance.deleteTempBatchConsistOf(((DeleteTempBatchConsistOf)msg).BatchConsistOfId);
                    // The reply carries the delete's success flag and the BatchConsistOf it
                    // returned.
                    return new DeleteTempBatchConsistOfResult(deleted.Succeed, (BatchConsistOf)deleted.EntityObject);
                case REMOTE_PARAM.SIM_INTAKE_ON_SCALE:
                    SimIntakeOnScale simIntake = (SimIntakeOnScale)msg;
                    SimulationController.AddToScale(simIntake.ScaleId, simIntake.Amount);
                    return new PCComObj();
                case REMOTE_PARAM.KEEP_ALIVE:
                    // Records that FromPcId is still alive.
                    KeepAliveHandler.Instance.updateKeepAlive(((KeepAlive)msg).FromPcId);
                    return new PCComObj();
                case REMOTE_PARAM.CBOP_REG_MIX_INTAKE_ON_REMOTE_SCALE:
                    // The mix a change of batch on the pipes pushed into a scale of this server
                    // becomes the batch in its tank, once per transfer id (a failed call is resent
                    // with the same id). The sender gives the tank's weight (a load cell's,
                    // the push included) or its batch's kg (without the push), as
                    // UniversalDistribution_BW's local push counts them.
                    CBOPRegMixOnRemoteScale pushed = (CBOPRegMixOnRemoteScale)msg;
                    // A transfer id that is already known means the batch was inserted earlier, so
                    // the call only acknowledges. For example, the first call with id 17 inserts
                    // and records 17, and a resend with 17 skips straight to the reply.
                    if (!TransferIdHolder.Instance.checkTransferId(pushed.TransferId))
                    {
                        Scale receiver = (Scale)ScaleHolder.Instance.getScale(pushed.ReceiverScaleId).EntityObject;
                        // The batch is readdressed to the receiving scale before insertion.
                        pushed.TransferredBatch.ScaleId = receiver.Id;
                        // Start weight 200 kg with a 50 kg batch gives 250 on a scale without a
                        // load cell and 200 on one with it.
                        if (!BatchHolder.Instance.insertMixesBatch(pushed.TransferredBatch, receiver.ActualContentBatch,
                            pushed.ReceiverScaleStartWeight + (receiver.ScaleWithLoadCell ? 0 : pushed.TransferredBatch.Amount), new LogEvent(), null).Succeed)
                            return null;
                        // Recorded only after a successful insert, so a failed call returns null
                        // with the id unrecorded and a resend tries again.
                        TransferIdHolder.Instance.addNewTransferId(new TransferId(pushed.TransferId, DateTime.Now));
                    }
                    // New and already-seen transfers get the same empty acknowledgement.
                    return new PCComObj();
            }
            // The log line names the unhandled Type through the enum's ToString.
            LogToFile.Instance.logALineToFile("PDBServiceInterface: no case for " + msg.Type, true);
            // The caller gets null rather than an exception for a type with no case.
            return null;
        }
    }
}

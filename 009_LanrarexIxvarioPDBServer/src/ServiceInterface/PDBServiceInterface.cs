using System;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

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
        public PCComObj sendMsg(PCParam msg)
        {
            LogToFile.Instance.logALineToFile("PDBServiceInterface: " + msg.Type + " received", false);
            switch (msg.Type)
            {
                case REMOTE_PARAM.REMOTE_ORDER:
                    RemoteOrder order = (RemoteOrder)msg;
                    if (order.OrderType == ORDER_TYPE.DRYFEED)
                    {
                        return LogOrderHolder.Instance.addDryFeedOrderToOrderQueue(order.PCBatch, order.FromPcId, order.ToPcId,
                            order.ToScaleId, order.OrderType, order.TransferId, order.MixSiloId1, order.MixSiloId2,
                            order.PercentOfMixSiloId1, order.PercentOfMixSiloId2, order.DeliveryPlantId, order.MixtureId,
                            order.OrderFor, order.ReceiverId, order.Amount, order.OrderedAs);
                    }
                    return LogOrderHolder.Instance.addOrderToOrderQueue(order.PCBatch, order.FromPcId, order.FromScaleId,
                        order.ToPcId, order.ToScaleId, order.OrderType, order.TransferId, order.SiloId, order.Priority);
            }
            LogToFile.Instance.logALineToFile("PDBServiceInterface: no case for " + msg.Type, true);
            return new PCComObj();
        }
    }
}

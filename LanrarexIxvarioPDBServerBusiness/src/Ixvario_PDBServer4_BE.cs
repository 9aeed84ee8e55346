/*
 * Defines two serializable request-parameter objects, GetRemoteIntakeBatch and CheckRemoteOrder,
 * each of which tags itself with a REMOTE_PARAM value so a receiver can tell which remote call it
 * stands for. Each holds plain get/set values; the full constructor fills them in one step, while
 * the parameterless one leaves them at their defaults. Both implement ISerializable by handing
 * reading and writing to SerializationHelper, one call for each direction.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    ///  Parameter class for getRemoteIntakeBatch
    /// </summary>
    [Serializable()]
    public class GetRemoteIntakeBatch : PCParam, ISerializable
    {
        private int remoteOrderId;
        public int RemoteOrderId
        {
            get { return remoteOrderId; }
            set { remoteOrderId = value; }
        }
        private int pcId;
        public int PcId
        {
            get { return pcId; }
            set { pcId = value; }
        }
        private int scaleId;
        public int ScaleId
        {
            get { return scaleId; }
            set { scaleId = value; }
        }
        private TRANSFER_FROM transferFrom;
        public TRANSFER_FROM TransferFrom
        {
            get { return transferFrom; }
            set { transferFrom = value; }
        }
        private ORDER_TYPE orderType;
        public ORDER_TYPE OrderType
        {
            get { return orderType; }
            set { orderType = value; }
        }

        /// <summary>
        /// Tags the object as a GET_REMOTE_INTAKE_BATCH request and copies the five request values
        /// in.
        /// </summary>
        public GetRemoteIntakeBatch(int remoteOrderId, int pcId, int scaleId, TRANSFER_FROM transferFrom, ORDER_TYPE orderType)
        {
            this.Type = REMOTE_PARAM.GET_REMOTE_INTAKE_BATCH;
            this.remoteOrderId = remoteOrderId;
            this.pcId = pcId;
            this.scaleId = scaleId;
            this.transferFrom = transferFrom;
            this.orderType = orderType;
        }

        /// <summary>
        /// Still sets Type, but leaves the three ints at 0 and both enums at their zero value.
        /// </summary>
        public GetRemoteIntakeBatch() { this.Type = REMOTE_PARAM.GET_REMOTE_INTAKE_BATCH; }

        /// <summary>
        /// Deserialization constructor used by ISerializable; it lets
        /// SerializationHelper.deserializeObject fill this instance and does not assign Type here
        /// itself.
        /// </summary>
        public GetRemoteIntakeBatch(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Counterpart to the constructor above: SerializationHelper.serializeObject writes this
        /// instance's data into info.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
    }

    /// <summary>
    /// Parameter class for checkRemoteOrder
    /// </summary>
    [Serializable()]
    public class CheckRemoteOrder : PCParam, ISerializable
    {
        private int remoteOrderId;
        public int RemoteOrderId
        {
            get { return remoteOrderId; }
            set { remoteOrderId = value; }
        }

        /// <summary>
        /// Carries only the remote order id, tagged as a CHECK_REMOTE_ORDER request.
        /// </summary>
        public CheckRemoteOrder(int remoteOrderId)
        {
            this.Type = REMOTE_PARAM.CHECK_REMOTE_ORDER;
            this.remoteOrderId = remoteOrderId;
        }

        public CheckRemoteOrder() { this.Type = REMOTE_PARAM.CHECK_REMOTE_ORDER; }

        /// <summary>
        /// Same pattern as GetRemoteIntakeBatch: SerializationHelper fills the instance, and Type
        /// is not assigned here.
        /// </summary>
        public CheckRemoteOrder(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
    }
}

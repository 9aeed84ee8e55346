/*
 * Request parameter that carries a mixsilo id, a PC id, a tank id and a log order status. It is
 * tagged with GET_LOG_ORDERS_COUNT in the inherited Type. The only ordinary constructor takes all
 * four values, and the ids have no defaults other than zero. Reading and writing of the fields for
 * serialization is delegated to SerializationHelper.
 */
using System;
using System.Linq;

using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Remote request container. Sent from PDBProducerController to PCService. 
    /// Request the count of log orders.
    /// </summary>
    [Serializable()]
    public class GetRemoteLogOrderCount : PCParam, ISerializable
    {
        private int mixsiloId;
        private int pcid;
        private int tankId;
        /// <summary>
        /// Field initializers also run before the serialization constructor body, so
        /// READY_FOR_INTAKE is the value present before SerializationHelper fills the fields.
        /// </summary>
        private LOG_ORDER_STATUS logOrderStatus = LOG_ORDER_STATUS.READY_FOR_INTAKE;

        public int MixsiloId
        {
            get
            {
                return mixsiloId;
            }
            set
            {
                mixsiloId = value;
            }
        }

        public int Pcid
        {
            get
            {
                return pcid;
            }
            set
            {
                pcid = value;
            }
        }

        public int TankId
        {
            get
            {
                return tankId;
            }
            set
            {
                tankId = value;
            }
        }

        public LOG_ORDER_STATUS LogOrderStatus
        {
            get { return logOrderStatus; }
            set { logOrderStatus = value; }
        }

        /// <summary>
        /// There is no parameterless constructor, so every caller must supply all four filter
        /// values; Type is set first, then each value is copied through its property.
        /// </summary>
        public GetRemoteLogOrderCount(int mixsiloId, int pcid, int tankId, LOG_ORDER_STATUS logOrderStatus)
        {
            Type = REMOTE_PARAM.GET_LOG_ORDERS_COUNT;
            MixsiloId = mixsiloId;
            Pcid = pcid;
            TankId = tankId;
            LogOrderStatus = logOrderStatus;
        }
        
        // For serialization
        public GetRemoteLogOrderCount(SerializationInfo info, StreamingContext context)
        {
            // Chains to no base serialization constructor, so whatever is restored, including
            // Type, depends on SerializationHelper.deserializeObject.
            SerializationHelper.deserializeObject(info, this);            
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {      
            // Must stay symmetric with the serialization constructor above, since both go through
            // SerializationHelper.
            SerializationHelper.serializeObject(info, this);
        }
    }
}

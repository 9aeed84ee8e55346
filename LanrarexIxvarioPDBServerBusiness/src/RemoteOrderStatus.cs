using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    ///  Remote order status container. Sent from Producervice.PDBServerProducerService to the 
    ///  PDBProducerController. Passas back the status of either set order amounts or available water.
    ///  Originally it was used only to indicate if an order was sucessfully stored in the PDBServer
    ///  for further processing. As such that is why some of the member names and property names
    ///  relate to order.
    /// </summary>
    [Serializable()]
    public class RemoteOrderStatus : PCComObj, ISerializable
    {
        // Determines if the order was sucessfully recPCComObjived and processed by PCSrvice
        private bool orderCreateSucceeded = false;

        // Determines if order lookup in PDB db succeeded (if it exits)
        private bool doesOrderExist = false;

        /// <summary>
        /// -1 means no queue position was given; only the order constructors set it.
        /// </summary>
        private int positionInOrderQueue = -1;

        // Id of the successfully processed order
        private int orderId = -1;

        // Water amount available
        private double waterAmountInKg = -1;

        /// <summary>
        /// Constructor for orders.
        /// </summary>
        /// <param name="orderCreateSucceeded"></param>
        /// <param name="positionInOrderQueue"></param>
        public RemoteOrderStatus(bool orderCreateSucceeded, int positionInOrderQueue)
        {
            // Every constructor sets the same type tag, so receivers cannot tell order results
            // from water results by type alone.
            Type = REMOTE_RETURN_TYPE.ORDER_STATUS;
            OrderCreateSucceeded = orderCreateSucceeded;
            PositionInOrderQueue = positionInOrderQueue;
        }

        /// <summary>
        /// Constructor for water only
        /// </summary>
        public RemoteOrderStatus()
        {
            // Leaves all order fields at their -1 or false defaults; the caller sets
            // WaterAmountInKg afterwards.
            Type = REMOTE_RETURN_TYPE.ORDER_STATUS;          
        }

        /// <summary>
        /// Constructor for orders.
        /// </summary>
        /// <param name="orderCreateSucceeded"></param>
        /// <param name="doesOrderExist"></param>
        public RemoteOrderStatus(bool orderCreateSucceeded, bool doesOrderExist)
        {
            Type = REMOTE_RETURN_TYPE.ORDER_STATUS;
            OrderCreateSucceeded = orderCreateSucceeded;
            DoesOrderExist = doesOrderExist;
        }

        /// <summary>
        /// Added to deal with fixing RFR logged order for intake
        /// </summary>
        /// <param name="orderCreateSucceeded"></param>
        /// <param name="doesOrderExist"></param>
        /// <param name="orderId"></param>
        /// <param name="positionInOrderQueue"></param>
        public RemoteOrderStatus(bool orderCreateSucceeded, bool doesOrderExist, int orderId, int positionInOrderQueue)
        {
            // Used when both the lookup result and the queue slot of a known order must be
            // returned.
            Type = REMOTE_RETURN_TYPE.ORDER_STATUS;
            OrderCreateSucceeded = orderCreateSucceeded;
            DoesOrderExist = doesOrderExist;
            OrderId = orderId;
            PositionInOrderQueue = positionInOrderQueue;
        }

        public bool OrderCreateSucceeded
        {
            get
            {
                return orderCreateSucceeded;
            }
            set
            {
                orderCreateSucceeded = value;
            }
        }

        public bool DoesOrderExist
        {
            get
            {
                return doesOrderExist;
            }
            set
            {
                doesOrderExist = value;
            }
        }

        public int PositionInOrderQueue
        {
            get
            {
                return positionInOrderQueue;
            }
            set
            {
                positionInOrderQueue = value;
            }
        }

        public int OrderId
        {
            get
            {
                return orderId;
            }
            set
            {
                orderId = value;
            }
        }

        /// <summary>
        /// Stays -1 unless set, so -1 reads as "no water amount reported".
        /// </summary>
        public double WaterAmountInKg
        {
            get { return waterAmountInKg; }
            set { waterAmountInKg = value; }
        }

        public override string ToString()
        {
            // Leaves out orderId and waterAmountInKg, so this text does not show water results.
            return "orderCreateSucceeded: " + orderCreateSucceeded +
                "\npositionInOrderQueue: " + positionInOrderQueue +
                "\ndoesOrderExist: " + doesOrderExist;
        }

        // For serialization
        public RemoteOrderStatus(SerializationInfo info, StreamingContext context)
        {
            // Field defaults are applied first and the helper then overwrites whatever it
            // restores.
            SerializationHelper.deserializeObject(info, this);          
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {    
            SerializationHelper.serializeObject(info, this);
        }
    }
}

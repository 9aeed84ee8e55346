/*
 * Pairs a delivery plant id with a pulse count and the time it was checked, as a simple mutable
 * record set in full by its constructor.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public class DF_DeliveryPlantMinimumSpeed
    {
        #region  "Properties Declaration"

        private int deliveryplantId;

        public int DeliveryplantId
        {
            get { return deliveryplantId; }
            set { deliveryplantId = value; }
        }

        private long pulseCount;

        public long PulseCount
        {
            get { return pulseCount; }
            set { pulseCount = value; }
        }

        /// <summary>
        /// Starts as DateTime.MinValue, which the constructor always overwrites.
        /// </summary>
        private DateTime checkTime = new DateTime();

        public DateTime CheckTime
        {
            get { return checkTime; }
            set { checkTime = value; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// No argument is validated, so any id, count or time is stored as given.
        /// </summary>
        public DF_DeliveryPlantMinimumSpeed(int deliveryplantId, long pulseCount, DateTime checkTime)
        {
            this.DeliveryplantId = deliveryplantId;
            this.PulseCount = pulseCount;
            this.CheckTime = checkTime;
        }
        #endregion
    }
}

/*
 * Pairs a Batch with an amount in liters and keeps that amount at zero or above. The setter
 * refuses negative values, the getter checks again on read, and clone builds a new pair from the
 * same Batch and amount.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// BusinessEntities adapter class
    /// </summary>
    public class BatchInPipe
    {
        #region Membvars

        private Batch batch;
        private double amountInLiters;

        #endregion

        #region Constructors

        public BatchInPipe()
        {
        }

        public BatchInPipe(Batch inBatch, double inAmountInLiters)
        {
            Batch = inBatch;
            AmountInLiters = inAmountInLiters;
        }

        #endregion

        #region Properties

        public Batch Batch
        {
            get { return batch; }

            set { batch = value; }
        }

        public double AmountInLiters
        {
            get
            {
                if (amountInLiters < 0)
                {
                    throw new DataValidatingException("\nAmountInLiters property less than 0.", "BatchInPipe_AmountInKg");
                }
                return amountInLiters;
            }
            set
            {
                // A negative value throws DataValidatingException before the field changes, so the
                // old amount stays; zero is allowed.
                if (0 > value)
                {
                    throw new DataValidatingException("\nAmountInLiters set value less than 0. Value was " + value + ".", "BatchInPipe_AmountInKg");
                }
                amountInLiters = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The Batch is handed over as is, not cloned, and the amount passes through the setter
        /// check again in the constructor.
        /// </summary>
        public BatchInPipe clone()
        {
            return new BatchInPipe
                (
                Batch,
                AmountInLiters
                );
        }

        #endregion Methods
    }
}

/*
 * Pairs a Batch with a double amount in one mutable holder. The constructor assigns both values
 * through the public properties, which read and write their backing fields with no checks.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public class BatchAmount
    { 
        private Batch m_batch;
        private double m_amount;
        public BatchAmount(Batch batch, double amount)
        {
            Batch = batch;
            Amount = amount;
        
        }
        public Batch Batch
        {
            get { return m_batch; }
            set { m_batch = value; }
        }

        public double Amount
        {
            get { return m_amount; }
            set { m_amount = value; }
        }
    }
}

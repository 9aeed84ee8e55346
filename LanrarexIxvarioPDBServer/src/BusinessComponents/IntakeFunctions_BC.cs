/*
 * Blends the fermentation percent of two batches into one value for the intake logic. Each batch's
 * ComponentAmount values are summed to get its weight. That weight is fed with the batch's
 * ActualFermPercent into an amount-weighted mean. The result is rounded to a whole percent.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    public class IntakeFunctions_BC
    {
        /// <summary>
        /// Created on first read of Instance and reused on every later read.
        /// </summary>
        static IntakeFunctions_BC instance;

        private IntakeFunctions_BC() { }

        public static IntakeFunctions_BC Instance
        {
            get 
            {
                if (instance != null)
                {
                    return instance;
                }
                else
                {
                    return instance = new IntakeFunctions_BC();
                }
            }            
        }

        /// <summary>
        /// Amount-weighted mean: percent1 10, percent2 20, amount1 100, amount2 300 gives (1000 +
        /// 6000) / 400 = 17.5; both amounts zero returns 0.
        /// </summary>
        public double calcResultingPercent(double percent1, double percent2, double amount1, double amount2)
        {
            if (amount1 != 0 || amount2 !=0)
                return (amount1 * percent1 + amount2 * percent2) / (amount1 + amount2);            
            else
                return 0;
        }

        public int calcResultingFermPercentOfTwoBatches(Batch batch1, Batch batch2)
        {
            double amount1 = 0;
            double amount2 = 0;

            foreach (BatchConsistOf batchConsist in batch1.BatchConsistOfHT.Values)
            {
                amount1 = amount1 + batchConsist.ComponentAmount;
            }
            foreach (BatchConsistOf batchConsist in batch2.BatchConsistOfHT.Values)
            {
                amount2 = amount2 + batchConsist.ComponentAmount;
            }

            // Math.Round with zero digits rounds a .5 midpoint to the even integer, so 17.5
            // becomes 18 but 16.5 becomes 16.
            return (int) Math.Round(calcResultingPercent(batch1.ActualFermPercent, batch2.ActualFermPercent, amount1, amount2), 0);
        }
    }
}

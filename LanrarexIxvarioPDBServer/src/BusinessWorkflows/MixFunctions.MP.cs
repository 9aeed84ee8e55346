/*
 * Works out a pen's feed amount in kg for one intake in multiphase feeding. If no wanted mix is
 * passed, one is built from two stored mixes and their percentages. If the pen's curve gives
 * amounts in something other than kg, the per-animal values are turned into kg through the mix's
 * average analysis value or price per kg. The kg amounts are then multiplied by the pig and sow
 * counts, passed through updatePenQuantityAccordingToPenDeviation and cut to the intake's percent.
 * The work runs between entering and leaving ChangeThreadPriority_BC's critical calculation, and
 * any exception gives 0 kg.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class MixFunctions
    {
        /// <summary>
        /// Multiphase counterpart of calcPenAmountInKg: the pen's amount from the per-animal curve
        /// values pigAmount and sowAmount, fed as the wanted mix (made of percentMix1 of mix1Id and
        /// percentMix2 of mix2Id when not given). Curves in analysis units or price are turned into
        /// kg through the wanted mix's analysis values; the result is the pen's deviation-corrected
        /// amount times percentOfDailyQuantity / 100.
        /// </summary>
        public double MPcalcPenAmountInKg(Pen pen, int intakeNumber, double pigAmount, double sowAmount, double percentOfDailyQuantity,
            Mixes mix, FEEDINGVALVE_STATUS valveStatus, int mix1Id, int mix2Id, bool residueFree, int percentMix1, int percentMix2, bool dualPipe)
        {
            // This is entered before the try, so the finally at the end leaves it on every return
            // path, including the early zero returns and exceptions.
            ChangeThreadPriority_BC.Instance.enteringCriticalCalculation();
            try
            {
                if (mix == null)
                    mix = MPCreateWantedBatchMix(percentMix1, percentMix2,
                        (Mixes)MixesHolder.Instance.getMixes(mix1Id).EntityObject, (Mixes)MixesHolder.Instance.getMixes(mix2Id).EntityObject);
                // A Curve_ID of 0 means the pen has no curve, so the curve amounts are taken as
                // kg.
                Curve curve = pen.Curve_ID != 0 ? (Curve)CurveHolder.Instance.getCurve(pen.Curve_ID).EntityObject : null;
                if (curve != null && curve.QuantityAmount != CURVE_QUANTITY_AMOUNT.KG)
                {
                    double totalValueOfMix = 0, totalFeedingAmount = 0;
                    if (mix != null)
                    {
                        // The lock keeps other code that locks the same SyncRoot from changing the
                        // composition while it is summed.
                        lock (mix.MixesConsistOfHT.SyncRoot)
                        {
                            foreach (DictionaryEntry de in mix.MixesConsistOfHT)
                            {
                                MixesConsistOf mc = (MixesConsistOf)de.Value;
                                // A component with no batch adds nothing to either total.
                                Batch batch = (Batch)ComponentHolder.Instance.checkComponent(mc.FK_Component_ID).EntityObject;
                                if (batch == null)
                                    continue;
                                switch (curve.QuantityAmount)
                                {
                                    case CURVE_QUANTITY_AMOUNT.ANA_V_1: totalValueOfMix += batch.Ana_v_1 * mc.ComponentAmount; break;
                                    case CURVE_QUANTITY_AMOUNT.ANA_V_2: totalValueOfMix += batch.Ana_v_2 * mc.ComponentAmount; break;
                                    case CURVE_QUANTITY_AMOUNT.ANA_V_3: totalValueOfMix += batch.Ana_v_3 * mc.ComponentAmount; break;
                                    case CURVE_QUANTITY_AMOUNT.PRICE: totalValueOfMix += batch.Price * mc.ComponentAmount; break;
                                }
                                // The kg total counts every component with a batch, even if the
                                // curve unit matches no case above.
                                totalFeedingAmount += mc.ComponentAmount;
                            }
                        }
                    }
                    // This guard keeps the division below from dividing by zero or a negative
                    // value.
                    if (totalValueOfMix <= 0 || totalFeedingAmount <= 0)
                    {
                        m_log.logALineToFile("MPcalcPenAmountInKg: analysis values for the mix of pen " + pen.Id + " (mix " + mix1Id + "/" + mix2Id + ") are missing or 0.", true);
                        return 0.0;
                    }
                    double valuePerKg = totalValueOfMix / totalFeedingAmount;
                    // Example: 600 value units over 50 kg gives 12 per kg, so 24 units per pig
                    // becomes 2 kg. For ANA_V_3 the factor is 100 times larger.
                    double factor = curve.QuantityAmount == CURVE_QUANTITY_AMOUNT.ANA_V_3 ? 100.0 / valuePerKg : 1.0 / valuePerKg;
                    pigAmount *= factor;
                    sowAmount *= factor;
                }
                double ret = 0.0;
                // If neither amount is positive, the deviation correction is skipped and 0 is
                // returned.
                if (pigAmount > 0 || sowAmount > 0)
                    ret = updatePenQuantityAccordingToPenDeviation(pen, pen.NoOfPigs * pigAmount + pen.NoOfSows * sowAmount) * percentOfDailyQuantity / 100.0;
                m_log.logALineToFile("MPcalcPenAmountInKg pen " + pen.Id + " intake " + intakeNumber + " valve " + valveStatus + ": mix " + mix1Id + " " + percentMix1 + "% / mix " + mix2Id + " " + percentMix2 + "% = " + ret + " kg", true);
                return ret;
            }
            catch (Exception e)
            {
                m_log.logALineToFile("MPcalcPenAmountInKg for pen " + pen.Id + " failed, returning 0.0 Kg : " + e.Message, true);
                return 0.0;
            }
            finally
            {
                ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
            }
        }
    }
}

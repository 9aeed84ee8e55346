using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class MixFunctions
    {
        /// <summary>
        /// Percent of the daily quantity an intake gives a pen: where maxIntakeAtPen is set, at
        /// most what is left of it after the part of the day already fed.
        /// </summary>
        private double getPenIntakePercent(Pen pen, int maxIntakeAtPen, double intakeInPercentOfDailyQuantity)
        {
            if (maxIntakeAtPen > 0)
                return Math.Min(intakeInPercentOfDailyQuantity, Math.Max(0, maxIntakeAtPen - pen.PercentOfMaxDailyQuantity));
            return intakeInPercentOfDailyQuantity;
        }

        /// <summary>
        /// Dual pipe: the pen's share of its daily curve amount and the two curve mixes with their
        /// percentages (shares below minMixDiff dropped, see determineTheValueForCurvePoint).
        /// </summary>
        private double DPPenAmount(Pen pen, int maxIntakeAtPen, double intakeInPercentOfDailyQuantity, double minMixDiff,
            out Mixes mix1, out Mixes mix2, out double mix1Percent, out double mix2Percent)
        {
            Mixes mix;
            double pigKgPerDay, sowKgPerDay;
            determineTheValueForCurvePoint(pen, out mix, out mix1Percent, out mix2Percent, out mix1, out mix2, 1, pen.Curve_ID,
                out pigKgPerDay, out sowKgPerDay, minMixDiff);
            double daily = updatePenQuantityAccordingToPenDeviation(pen, pen.NoOfPigs * pigKgPerDay + pen.NoOfSows * sowKgPerDay);
            return daily * getPenIntakePercent(pen, maxIntakeAtPen, intakeInPercentOfDailyQuantity) / 100.0;
        }

        /// <summary>
        /// Dual pipe amount of a pen; the pen gets it as its DistributionQuantityKg. A manually
        /// blocked or disabled valve gets nothing.
        /// </summary>
        public double DPCalcPenAmountInKg(Pen pen, int maxIntakeAtPen, double intakeInPercentOfDailyQuantity, double minMixDiff,
            out Mixes wantedMix, out double mix1Percent, out double mix2Percent, out int mix1Id, out int mix2Id, FEEDINGVALVE_STATUS valveStatus)
        {
            Mixes mix1, mix2;
            double amount = DPPenAmount(pen, maxIntakeAtPen, intakeInPercentOfDailyQuantity, minMixDiff, out mix1, out mix2, out mix1Percent, out mix2Percent);
            if (valveStatus == FEEDINGVALVE_STATUS.V1_FEED_VALVE_MANUALLY_BLOCKED || valveStatus == FEEDINGVALVE_STATUS.Disabled)
                amount = 0;
            mix1Id = mix1 != null && mix1Percent > 0 ? mix1.MixId : 0;
            mix2Id = mix2 != null && mix2Percent > 0 ? mix2.MixId : 0;
            wantedMix = MPCreateWantedBatchMix(mix1Percent, mix2Percent, mix1Id != 0 ? mix1 : null, mix2Id != 0 ? mix2 : null);
            pen.DistributionQuantityKg = amount;
            m_log.logALineToFile("DPCalcPenAmountInKg pen " + pen.Id + ": " + amount + " kg, mix " + mix1Id + " " + mix1Percent + "% / mix " + mix2Id + " " + mix2Percent + "%", true);
            return amount;
        }

        /// <summary>
        /// Dual pipe amounts of the pens fromPen..toPen (pens without curve count nothing).
        /// </summary>
        public double DPCalcTotalPenAmountInKg(int fromPen, int toPen, int maxIntakeAtPen, double intakeInPercentOfDailyQuantity)
        {
            return DPCalcTotalPenAmountInKg(fromPen, toPen, maxIntakeAtPen, intakeInPercentOfDailyQuantity, 0);
        }

        /// <summary>
        /// As above; with a mixture only that mix's share of each pen's amount counts.
        /// </summary>
        public double DPCalcTotalPenAmountInKg(int fromPen, int toPen, int maxIntakeAtPen, double intakeInPercentOfDailyQuantity, int mixture)
        {
            double total = 0;
            for (int penId = fromPen; penId <= toPen; penId++)
            {
                Result result = PenHolder.Instance.getPen(penId);
                if (!result.Succeed || ((Pen)result.EntityObject).Curve_ID == 0)
                    continue;
                Mixes mix1, mix2;
                double percent1, percent2;
                double amount = DPPenAmount((Pen)result.EntityObject, maxIntakeAtPen, intakeInPercentOfDailyQuantity, 0.0, out mix1, out mix2, out percent1, out percent2);
                if (mixture == 0)
                    total += amount;
                else
                {
                    if (mix1 != null && mix1.MixId == mixture)
                        total += amount * percent1 / 100.0;
                    if (mix2 != null && mix2.MixId == mixture)
                        total += amount * percent2 / 100.0;
                }
            }
            m_log.logALineToFile("DPCalcTotalPenAmountInKg pens " + fromPen + "-" + toPen + " mixture " + mixture + ": " + total + " kg", true);
            return total;
        }

        /// <summary>
        /// The two mixes of the first pen of the range with a curve: normalMix its first curve
        /// mix, mirrorMix the second when it has a share. Without a curve mix the pen's own
        /// mixture is the normal mix.
        /// </summary>
        public void determineTheMPMix(int fromPen, int toPen, out Mixes normalMix, out Mixes mirrorMix)
        {
            normalMix = null;
            mirrorMix = null;
            for (int penId = fromPen; penId <= toPen && normalMix == null; penId++)
            {
                Result result = PenHolder.Instance.getPen(penId);
                if (!result.Succeed)
                    continue;
                Pen pen = (Pen)result.EntityObject;
                if (pen.Curve_ID != 0)
                {
                    Mixes mix, mix1, mix2;
                    double percent1, percent2, pigKgPerDay, sowKgPerDay;
                    determineTheValueForCurvePoint(pen, out mix, out percent1, out percent2, out mix1, out mix2, 1, pen.Curve_ID,
                        out pigKgPerDay, out sowKgPerDay, 0.0);
                    normalMix = mix1 != null ? mix1 : mix;
                    if (mix2 != null && percent2 > 0 && (normalMix == null || mix2.MixId != normalMix.MixId))
                        mirrorMix = mix2;
                }
                if (normalMix == null)
                    normalMix = (Mixes)MixesHolder.Instance.getMixes(pen.Mixture).EntityObject;
            }
        }

        /// <summary>
        /// The two curve mixes of the pens fromPen..toPen with their percentages weighted by each
        /// pen's daily amount, and the average per-animal amounts (pig, sow) of those pens.
        /// </summary>
        public void MPGetTheValueForTheCurvePointAndMixDescription(int fromPen, int toPen, out double percentMix1, out double percentMix2,
            out Mixes mix1, out Mixes mix2, out double pigKgPerDay, out double sowKgPerDay)
        {
            percentMix1 = 0;
            percentMix2 = 0;
            mix1 = null;
            mix2 = null;
            pigKgPerDay = 0;
            sowKgPerDay = 0;
            double total = 0, totalMix1 = 0, totalMix2 = 0;
            int pens = 0;
            for (int penId = fromPen; penId <= toPen; penId++)
            {
                Result result = PenHolder.Instance.getPen(penId);
                if (!result.Succeed || ((Pen)result.EntityObject).Curve_ID == 0)
                    continue;
                Pen pen = (Pen)result.EntityObject;
                Mixes mix, penMix1, penMix2;
                double p1, p2, pig, sow;
                determineTheValueForCurvePoint(pen, out mix, out p1, out p2, out penMix1, out penMix2, 1, pen.Curve_ID, out pig, out sow, 0.0);
                double daily = pen.NoOfPigs * pig + pen.NoOfSows * sow;
                if (mix1 == null && penMix1 != null)
                    mix1 = penMix1;
                if (mix2 == null && penMix2 != null && p2 > 0)
                    mix2 = penMix2;
                if (penMix1 != null && mix1 != null && penMix1.MixId == mix1.MixId)
                    totalMix1 += daily * p1 / 100.0;
                if (penMix2 != null && mix2 != null && penMix2.MixId == mix2.MixId)
                    totalMix2 += daily * p2 / 100.0;
                total += daily;
                pigKgPerDay += pig;
                sowKgPerDay += sow;
                pens++;
            }
            if (pens > 0)
            {
                pigKgPerDay /= pens;
                sowKgPerDay /= pens;
            }
            if (totalMix1 + totalMix2 > 0)
            {
                percentMix1 = totalMix1 / (totalMix1 + totalMix2) * 100.0;
                percentMix2 = 100.0 - percentMix1;
            }
            else if (mix1 != null)
                percentMix1 = 100.0;
            m_log.logALineToFile("MPGetTheValueForTheCurvePointAndMixDescription pens " + fromPen + "-" + toPen + ": " + total + " kg/day, mix "
                + (mix1 != null ? mix1.MixId : 0) + " " + percentMix1 + "% / mix " + (mix2 != null ? mix2.MixId : 0) + " " + percentMix2 + "%", true);
        }

        /// <summary>
        /// The components still to be taken in for amount kg when what is left in the tank and/or
        /// on the pipes of the pens counts as part of the mix: the mix for amount plus the rest,
        /// less the rest's own components. restBatch holds the rest, totalAmount is amount plus
        /// rest and fermentedInRest the fermented component already in the rest.
        /// </summary>
        public Batch decompositionOf(double amount, Mixes mix, int scaleId, int fromPen, int toPen, bool restOnPipes, bool restInTank,
            out double fermentedInRest, out Batch restBatch, out double totalAmount)
        {
            restBatch = new Batch();
            if (restInTank)
            {
                Scale scale = (Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject;
                if (scale != null)
                    addRest(restBatch, scale.ActualContentBatch, scale.ActualContentKg);
            }
            if (restOnPipes)
            {
                Hashtable pipesHT = new Hashtable();
                for (int penId = fromPen; penId <= toPen; penId++)
                {
                    Result result = PipeHolder.Instance.locatePipe(penId);
                    if (result.Succeed && !pipesHT.ContainsKey(((Pipe)result.EntityObject).Id))
                        pipesHT.Add(((Pipe)result.EntityObject).Id, result.EntityObject);
                }
                foreach (Pipe pipe in pipesHT.Values)
                    addRest(restBatch, (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchPipe_ID).EntityObject, pipe.PipeVolume);
            }

            fermentedInRest = 0;
            SystemSettings fermented = (SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.FerComponentRemove).EntityObject;
            if (fermented != null && restBatch.BatchConsistOfHT[fermented.Value1] != null)
                fermentedInRest = ((BatchConsistOf)restBatch.BatchConsistOfHT[fermented.Value1]).ComponentAmount;

            totalAmount = amount + restBatch.Amount;
            double wantedAmount;
            Batch batch = createWantedBatch(totalAmount, mix, totalAmount, out wantedAmount);
            batch.Amount = 0;
            foreach (BatchConsistOf bc in batch.BatchConsistOfHT.Values)
            {
                BatchConsistOf rest = (BatchConsistOf)restBatch.BatchConsistOfHT[bc.FK_Component_ID];
                if (rest != null)
                    bc.ComponentAmount = Math.Max(0, bc.ComponentAmount - rest.ComponentAmount);
                bc.CalculatedAmount = bc.ComponentAmount;
                batch.Amount += bc.ComponentAmount;
            }
            m_log.logALineToFile("decompositionOf " + amount + " kg: rest " + restBatch.Amount + " kg, to take in " + batch.Amount + " kg", true);
            return batch;
        }

        /// <summary>
        /// Adds restKg of the batch to the rest, each component its share of the batch.
        /// </summary>
        private void addRest(Batch restBatch, Batch batch, double restKg)
        {
            if (batch == null || batch.Amount <= 0 || restKg <= 0)
                return;
            foreach (BatchConsistOf bc in batch.BatchConsistOfHT.Values)
            {
                double part = bc.ComponentAmount / batch.Amount * restKg;
                BatchConsistOf rest = (BatchConsistOf)restBatch.BatchConsistOfHT[bc.FK_Component_ID];
                if (rest == null)
                {
                    rest = new BatchConsistOf();
                    rest.FK_Component_ID = bc.FK_Component_ID;
                    restBatch.BatchConsistOfHT[bc.FK_Component_ID] = rest;
                }
                rest.ComponentAmount += part;
                rest.CalculatedAmount = rest.ComponentAmount;
                restBatch.Amount += part;
            }
        }

        /// <summary>
        /// Feed needed for residue free feeding from a feed tank with a shove tank behind it: the
        /// pens' amounts plus, per feeding sequence (each pipe when split per pipe, else each
        /// linked pipe chain), what the sequence's pipe volume in kg (mix density) holds beyond
        /// its pens' amounts.
        /// </summary>
        public double CalculateFeedingAmountForResidueFree3TankFeeding(INTAKE_MIX intakeMix, int fromPen, int toPen, int intakeNumber,
            int maxIntakeAtPen, int mixture, double intakeInPercentOfDailyQuantity, bool splitFeedingPrPipe)
        {
            Mixes mix = (Mixes)MixesHolder.Instance.getMixes(mixture).EntityObject;
            double density = mix != null && mix.Density > 0 ? mix.Density : 1.0;

            Hashtable seqAmountHT = new Hashtable();
            Hashtable seqPipesHT = new Hashtable();
            for (int penId = fromPen; penId <= toPen; penId++)
            {
                Result result = PipeHolder.Instance.locatePipe(penId);
                if (!result.Succeed)
                    continue;
                Pipe pipe = (Pipe)result.EntityObject;
                int seqId = pipe.Id;
                if (!splitFeedingPrPipe)
                {
                    Pipe top = pipe;
                    while (top.LinkedPipe && top.PrevPipeId > 0)
                    {
                        Pipe prev = (Pipe)PipeHolder.Instance.getPipe(top.PrevPipeId).EntityObject;
                        if (prev == null || !prev.LinkedPipe)
                            break;
                        top = prev;
                    }
                    seqId = top.Id;
                }
                if (!seqPipesHT.ContainsKey(seqId))
                {
                    seqPipesHT.Add(seqId, new Hashtable());
                    seqAmountHT.Add(seqId, 0.0);
                }
                ((Hashtable)seqPipesHT[seqId])[pipe.Id] = pipe;
                seqAmountHT[seqId] = (double)seqAmountHT[seqId] + calcMixtureQuantity(penId, penId, intakeNumber, maxIntakeAtPen, mixture,
                    intakeInPercentOfDailyQuantity, true);
            }

            double needed = 0;
            foreach (int seqId in seqAmountHT.Keys)
            {
                double volume = 0;
                foreach (Pipe pipe in ((Hashtable)seqPipesHT[seqId]).Values)
                    volume += pipe.PipeVolume;
                double amount = (double)seqAmountHT[seqId];
                needed += amount + Math.Max(0, volume * density - amount);
            }
            m_log.logALineToFile("CalculateFeedingAmountForResidueFree3TankFeeding " + intakeMix + " pens " + fromPen + "-" + toPen + ": " + needed + " kg", true);
            return needed;
        }
    }
}

using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class MixFunctions
    {
        private static readonly MixFunctions instance = new MixFunctions();
        private LogToFile m_log = LogToFile.Instance;
        private Hashtable m_cachedBatchValuesHT = Hashtable.Synchronized(new Hashtable());
        private volatile bool m_shouldBeRunning = true;

        private MixFunctions()
        {
        }

        public static MixFunctions Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Per-animal amounts for a pen. A pen without curve (combo pen) gets its fixed quantity;
        /// a curve pen gets the curve values, looked up at the pen's point when none are given.
        /// </summary>
        public void setPigAndSowQuantity(Curve curve, Pen pen, double pigCurveValue, double sowCurveValue, out double pigAmount, out double sowAmount)
        {
            if (curve == null)
            {
                pigAmount = pen.FixedQuantity;
                sowAmount = pen.FixedQuantity;
                return;
            }
            if (pigCurveValue == 0.0 && sowCurveValue == 0.0)
            {
                Mixes mix, mix1, mix2;
                double percent1, percent2;
                determineTheValueForCurvePoint(pen, out mix, out percent1, out percent2, out mix1, out mix2, 0, curve.Id, out pigCurveValue, out sowCurveValue, 0.0);
            }
            pigAmount = pigCurveValue;
            sowAmount = sowCurveValue;
        }

        /// <summary>
        /// Raises ('+') or lowers ('-') the pen's amount by its deviation percent.
        /// </summary>
        private double updatePenQuantityAccordingToPenDeviation(Pen pen, double amount)
        {
            if (pen.DeviationPercent <= 0)
                return amount;
            if (pen.Deviation == '+')
                return amount * (100.0 + pen.DeviationPercent) / 100.0;
            if (pen.Deviation == '-')
                return amount * (100.0 - pen.DeviationPercent) / 100.0;
            return amount;
        }

        /// <summary>
        /// The mix's components scaled to intakeAmount out of mixTotal. Returns the grain
        /// components' parts by component id; total is the mix's own total, totalOfParts the sum
        /// of the scaled parts of all components (grain, water and others).
        /// </summary>
        private Hashtable getMixComponentParts(out double total, out double totalOfParts, Mixes mix, double mixTotal, double intakeAmount)
        {
            Hashtable grainHT = new Hashtable();
            total = 0;
            totalOfParts = 0;
            foreach (DictionaryEntry de in mix.MixesConsistOfHT)
            {
                MixesConsistOf mc = (MixesConsistOf)de.Value;
                double part = mc.ComponentAmount / mixTotal * intakeAmount;
                total += mc.ComponentAmount;
                totalOfParts += part;
                Component comp = (Component)ComponentHolder.Instance.getComponent(mc.FK_Component_ID).EntityObject;
                if (comp != null && comp.ComponentType == COMPONENT_TYPE.GRAIN)
                    grainHT[mc.FK_Component_ID] = part;
                m_log.logALineToFile("Component :" + mc.FK_Component_ID + ", amount:" + part, true);
            }
            return grainHT;
        }

        /// <summary>
        /// Each grain component of the mix as a percent of total, by component id.
        /// </summary>
        private Hashtable getMixPercentsOfGrainComponents(double total, Mixes mix)
        {
            Hashtable returnHT = new Hashtable();
            foreach (DictionaryEntry de in mix.MixesConsistOfHT)
            {
                MixesConsistOf mc = (MixesConsistOf)de.Value;
                Component comp = (Component)ComponentHolder.Instance.getComponent(mc.FK_Component_ID).EntityObject;
                if (comp != null && comp.ComponentType == COMPONENT_TYPE.GRAIN)
                {
                    returnHT[mc.FK_Component_ID] = mc.ComponentAmount / total * 100.0;
                    m_log.logALineToFile("Component :" + mc.FK_Component_ID + ", px:" + returnHT[mc.FK_Component_ID], true);
                }
            }
            return returnHT;
        }
        /// <summary>
        /// The intake's share of the pens' daily amounts of the mixture. Where maxIntakeAtPen (a
        /// percent of the daily amount) is set, a pen gets at most what that leaves after the part
        /// of its day already fed (PercentOfMaxDailyQuantity).
        /// </summary>
        public double calcMixtureQuantity(int fromPen, int toPen, int intakeNumber, int maxIntakeAtPen, int mixture,
            double intakeInPercentOfDailyQuantity, bool residueFree)
        {
            double total = 0;
            for (int penId = fromPen; penId <= toPen; penId++)
            {
                Result result = PenHolder.Instance.getPen(penId);
                if (!result.Succeed)
                    continue;
                Pen pen = (Pen)result.EntityObject;
                double percent = getPenIntakePercent(pen, maxIntakeAtPen, intakeInPercentOfDailyQuantity);
                total += calcPenAmountInKg(pen, intakeNumber, mixture) * percent / 100.0;
            }
            m_log.logALineToFile("calcMixtureQuantity pens " + fromPen + "-" + toPen + " mixture " + mixture + ": " + total + " kg", true);
            return total;
        }

        /// <summary>
        /// A mix made of percent1 of mix1 and percent2 of mix2: each component's amount is its
        /// share of its own mix times that mix's percent, summed over both.
        /// </summary>
        public Mixes MPCreateWantedBatchMix(double percent1, double percent2, Mixes mix1, Mixes mix2)
        {
            Mixes template = mix1 != null ? mix1 : mix2;
            if (template == null)
                return null;
            Mixes wanted = template.clone();
            wanted.MixesConsistOfHT.Clear();
            addMixShare(wanted, mix1, percent1);
            addMixShare(wanted, mix2, percent2);
            return wanted;
        }

        private void addMixShare(Mixes wanted, Mixes mix, double percent)
        {
            if (mix == null || percent <= 0)
                return;
            double total = getTotalOfMix(mix);
            if (total <= 0)
                return;
            foreach (DictionaryEntry de in mix.MixesConsistOfHT)
            {
                MixesConsistOf mc = (MixesConsistOf)de.Value;
                MixesConsistOf part = (MixesConsistOf)wanted.MixesConsistOfHT[mc.FK_Component_ID];
                if (part == null)
                {
                    part = mc.clone();
                    part.ComponentAmount = 0;
                    part.FK_Mixes_ID = wanted.MixId;
                    wanted.MixesConsistOfHT.Add(part.FK_Component_ID, part);
                }
                part.ComponentAmount += mc.ComponentAmount / total * percent;
            }
        }

        /// <summary>
        /// Multiphase intake for the pens fromPen..toPen: each pen's curve point gives its daily
        /// amount and the shares of the curve's two mixes. Returns the intake's share of the
        /// amounts (capped per pen as in calcMixtureQuantity), with the resulting two-mix
        /// percentages, mix ids and the wanted mix.
        /// </summary>
        public double MPCalcTotalPenAmountInKg(int fromPen, int toPen, int maxIntakeAtPen, double intakeInPercentOfDailyQuantity,
            out Mixes wantedMix, out int percentMix1, out int percentMix2, out int mix1Id, out int mix2Id, bool residueFree)
        {
            double total = 0, totalMix1 = 0, totalMix2 = 0;
            Mixes mix1 = null, mix2 = null;
            for (int penId = fromPen; penId <= toPen; penId++)
            {
                Result result = PenHolder.Instance.getPen(penId);
                if (!result.Succeed || ((Pen)result.EntityObject).Curve_ID == 0)
                    continue;
                Pen pen = (Pen)result.EntityObject;
                Mixes mix, curveMix1, curveMix2;
                double curvePercent1, curvePercent2, pigKgPerDay, sowKgPerDay;
                determineTheValueForCurvePoint(pen, out mix, out curvePercent1, out curvePercent2, out curveMix1, out curveMix2,
                    0, pen.Curve_ID, out pigKgPerDay, out sowKgPerDay, 0.0);
                double percent = getPenIntakePercent(pen, maxIntakeAtPen, intakeInPercentOfDailyQuantity);
                double amount = updatePenQuantityAccordingToPenDeviation(pen, pen.NoOfPigs * pigKgPerDay + pen.NoOfSows * sowKgPerDay) * percent / 100.0;
                total += amount;
                if (curveMix1 != null && curvePercent1 > 0)
                {
                    if (mix1 == null)
                        mix1 = curveMix1;
                    if (curveMix1.MixId == mix1.MixId)
                        totalMix1 += amount * curvePercent1 / 100.0;
                    else
                        m_log.logALineToFile("MPCalcTotalPenAmountInKg: pen " + penId + " uses mix " + curveMix1.MixId + " besides " + mix1.MixId, true);
                }
                if (curveMix2 != null && curvePercent2 > 0)
                {
                    if (mix2 == null)
                        mix2 = curveMix2;
                    if (curveMix2.MixId == mix2.MixId)
                        totalMix2 += amount * curvePercent2 / 100.0;
                    else
                        m_log.logALineToFile("MPCalcTotalPenAmountInKg: pen " + penId + " uses mix " + curveMix2.MixId + " besides " + mix2.MixId, true);
                }
            }
            percentMix1 = totalMix1 + totalMix2 > 0 ? (int)Math.Round(totalMix1 / (totalMix1 + totalMix2) * 100.0) : (mix1 != null ? 100 : 0);
            percentMix2 = mix2 != null ? 100 - percentMix1 : 0;
            mix1Id = mix1 != null ? mix1.MixId : 0;
            mix2Id = mix2 != null ? mix2.MixId : 0;
            wantedMix = MPCreateWantedBatchMix(percentMix1, percentMix2, mix1, mix2);
            m_log.logALineToFile("MPCalcTotalPenAmountInKg pens " + fromPen + "-" + toPen + ": " + total + " kg, mix " + mix1Id + " " + percentMix1 + "% / mix " + mix2Id + " " + percentMix2 + "%", true);
            return total;
        }

        /// <summary>
        /// The batch the mix gives for amount kg: each component its share of the mix. The
        /// batch total is handed out as batchAmount.
        /// </summary>
        public Batch createWantedBatch(double amount, Mixes mix, double totalAmount, out double batchAmount)
        {
            Batch batch = new Batch();
            batch.FK_ifMix_ID = mix.MixId;
            double mixTotal = getTotalOfMix(mix);
            batchAmount = 0;
            foreach (DictionaryEntry de in mix.MixesConsistOfHT)
            {
                MixesConsistOf mc = (MixesConsistOf)de.Value;
                BatchConsistOf bc = new BatchConsistOf();
                bc.FK_Component_ID = mc.FK_Component_ID;
                bc.ComponentAmount = mixTotal > 0 ? mc.ComponentAmount / mixTotal * totalAmount : 0;
                bc.CalculatedAmount = bc.ComponentAmount;
                batch.BatchConsistOfHT[bc.FK_Component_ID] = bc;
                batchAmount += bc.ComponentAmount;
            }
            batch.Amount = batchAmount;
            m_log.logALineToFile("createWantedBatch mix " + mix.MixId + ": " + batchAmount + " kg (" + amount + " asked)", true);
            return batch;
        }

        /// <summary>
        /// The pen's curve points in key order (keys run from 1), or null without a usable curve.
        /// </summary>
        private ArrayList getCurvePoints(int curveId)
        {
            Curve curve = curveId != 0 ? (Curve)CurveHolder.Instance.getCurve(curveId).EntityObject : null;
            if (curve == null || curve.CurvePointHT.Count < 2)
                return null;
            ArrayList points = new ArrayList();
            CurvePoint cp;
            for (int i = 1; (cp = (CurvePoint)curve.CurvePointHT[i]) != null; i++)
                points.Add(cp);
            return points.Count > 1 ? points : null;
        }

        /// <summary>
        /// The weight on the pen's curve at the given age, between the points around it; -1 when
        /// the curve does not cover it.
        /// </summary>
        public double getWeightFromAge(int days, Pen pen)
        {
            ArrayList points = getCurvePoints(pen.Curve_ID);
            if (points == null)
                return -1;
            for (int i = 1; i < points.Count; i++)
            {
                CurvePoint low = (CurvePoint)points[i - 1], high = (CurvePoint)points[i];
                if (low.DayNo <= days && days <= high.DayNo && high.DayNo > low.DayNo)
                    return low.Weight + (high.Weight - low.Weight) * (days - low.DayNo) / (high.DayNo - low.DayNo);
            }
            return -1;
        }

        /// <summary>
        /// The age on the pen's curve at the given weight, between the points around it; -1 when
        /// the curve does not cover it.
        /// </summary>
        public int getAgeFromWeight(double weight, Pen pen)
        {
            ArrayList points = getCurvePoints(pen.Curve_ID);
            if (points == null)
                return -1;
            for (int i = 1; i < points.Count; i++)
            {
                CurvePoint low = (CurvePoint)points[i - 1], high = (CurvePoint)points[i];
                if (low.Weight <= weight && weight <= high.Weight && high.Weight > low.Weight)
                    return (int)Math.Round(low.DayNo + (high.DayNo - low.DayNo) * (weight - low.Weight) / (high.Weight - low.Weight));
            }
            return -1;
        }

        /// <summary>
        /// Daily growth in kg at the given weight: the slope of the curve between the points
        /// around it; 0 when the curve does not cover it.
        /// </summary>
        public double getPigGrowthFromWeight(double weight, int curveId)
        {
            ArrayList points = getCurvePoints(curveId);
            if (points == null)
                return 0;
            for (int i = 1; i < points.Count; i++)
            {
                CurvePoint low = (CurvePoint)points[i - 1], high = (CurvePoint)points[i];
                if (low.Weight <= weight && weight <= high.Weight && high.DayNo > low.DayNo)
                    return (high.Weight - low.Weight) / (high.DayNo - low.DayNo);
            }
            return 0;
        }

        /// <summary>
        /// A positive amount is kept within the pen's section's MinKg and MaxKg (where set).
        /// </summary>
        public double updatePenAmountAccordingToSectionMinAndMaxAmountPerPen(double amount, Pen pen)
        {
            if (amount <= 0)
                return amount;
            Section section = (Section)SectionHolder.Instance.getSection(pen.Section_Id).EntityObject;
            if (section == null)
                return amount;
            if (section.MinKg > 0 && amount < section.MinKg)
                amount = section.MinKg;
            if (section.MaxKg > 0 && amount > section.MaxKg)
                amount = section.MaxKg;
            return amount;
        }

        public bool isThereSpaceInTank(double quantity, int scaleId)
        {
            Scale scale = (Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject;
            return scale.MaxInTank - scale.ActualContentKg >= quantity;
        }

        /// <summary>
        /// The SET_SCALE_THRESHOLD message for the scale: it raises eventId when the scale's
        /// content passes thresholdInKg (as an AD value, see calculateScaleADSignalValue).
        /// </summary>
        public IODataMessage createScaleThresholdMessage(Scale scale, double thresholdInKg, int eventId)
        {
            IODataMessage threshold = new IODataMessage();
            threshold.LogicalId = scale.FK_LogicIO_ID;
            threshold = LogicalToPhysicalHolder.Instance.getPhysicalId(threshold);
            threshold.IoMessageType = IO_MESSAGE_TYPE.SET_SCALE_THRESHOLD;
            threshold.Threshold = calculateScaleADSignalValue(scale.Id, thresholdInKg);
            threshold.TheValue = threshold.Threshold;
            threshold.EventID = eventId;
            return threshold;
        }

        /// <summary>
        /// What is still to be taken in when the rest left in the tank (its weight before the
        /// intake) counts towards the quantity.
        /// </summary>
        public double minusRestAmountInTank(double quantity, double weightBeforeIntake, int scaleId)
        {
            double rest = Math.Max(0, weightBeforeIntake);
            m_log.logALineToFile("Rest amount in tank of scale " + scaleId + ": " + rest, true);
            return Math.Max(0, quantity - rest);
        }

        public double updateMixQuantityAccordingToRegulationquantity(ADD_QUANTITY addQuantity, double quantity, double regulationQuantity)
        {
            switch (addQuantity)
            {
                case ADD_QUANTITY.ADD:
                    return quantity + regulationQuantity;
                case ADD_QUANTITY.DECREMENT:
                    return Math.Max(0, quantity - regulationQuantity);
                case ADD_QUANTITY.MIN_QUANTITY:
                    return Math.Max(quantity, regulationQuantity);
                default:
                    return quantity;
            }
        }

        /// <summary>
        /// Set by the distributions while they run; cleared when they stop.
        /// </summary>
        public bool ShouldBeRunning
        {
            get { return m_shouldBeRunning; }
            set { m_shouldBeRunning = value; }
        }

        /// <summary>
        /// The amount in the section's summation unit, from the batch's average values per kg
        /// (ANA_V_3 is a percentage). A unit without a batch value gives 0.
        /// </summary>
        public double convertAmountIntoUnit(double amountKg, Batch batch, SECTION_SUMMATION_UNIT unit)
        {
            switch (unit)
            {
                case SECTION_SUMMATION_UNIT.KG:
                case SECTION_SUMMATION_UNIT.TRANSFERED_AMOUNT:
                    return amountKg;
                case SECTION_SUMMATION_UNIT.PRICE:
                case SECTION_SUMMATION_UNIT.FINANCIAL_VALUE:
                    return amountKg * batch.Price;
                case SECTION_SUMMATION_UNIT.ANA_V_1:
                    return amountKg * batch.Ana_v_1;
                case SECTION_SUMMATION_UNIT.ANA_V_2:
                    return amountKg * batch.Ana_v_2;
                case SECTION_SUMMATION_UNIT.ANA_V_3:
                    return amountKg * batch.Ana_v_3 / 100.0;
                default:
                    m_log.logALineToFile("convertAmountIntoUnit: no batch value for unit " + unit, true);
                    return 0.0;
            }
        }

        /// <summary>
        /// Keeps the batch's values as they are before feeding, so summation during the feeding
        /// is not changed by intakes into the same batch.
        /// </summary>
        public void cacheComponentValuesBeforeFeeding(Batch batch)
        {
            if (batch != null)
                m_cachedBatchValuesHT[batch.BatchNo] = batch.clone();
        }

        public void emptyCacheOfComponentValues()
        {
            m_cachedBatchValuesHT.Clear();
        }

        public double convertAmountIntoUnitFromCachedComponentValues(double amountKg, Batch batch, SECTION_SUMMATION_UNIT unit)
        {
            Batch cached = (Batch)m_cachedBatchValuesHT[batch.BatchNo];
            return convertAmountIntoUnit(amountKg, cached != null ? cached : batch, unit);
        }
    }
}

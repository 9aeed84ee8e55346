/*
 * Use this class to implement mixing functions.
 */

using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class MixFunctions
    {
        /// <summary>
        /// Returns the feed in kg that one pen should get from the given mix id. The pen's kind
        /// picks the branch. Curve_ID 0 uses the section's summation unit. Intake number 0 uses the
        /// pen's curve with the pen's own mixture. Any other intake uses the mix that
        /// determineTheValueForCurvePoint finds for that curve point. In each branch, per-animal
        /// pig and sow amounts are turned into kg, multiplied by the animal counts and passed
        /// through updatePenQuantityAccordingToPenDeviation. A pen not on the requested mix ends
        /// with both amounts at 0 and returns 0.0.
        /// </summary>
        public double calcPenAmountInKg(Pen pen, int intakeNumber, int mixture)
        {
            // Every return below first calls leavingCriticalCalculation, so the enter and leave
            // calls stay paired on all paths, including the early return and the catch.
            ChangeThreadPriority_BC.Instance.enteringCriticalCalculation();

            // The mix looked up here comes from the pen's own Mixture, not from the mixture
            // argument. The analysis loops in the first two branches read it, and the log messages
            // name it.
            BusinessEntities.Mixes mixture_ = (BusinessEntities.Mixes)BusinessEntities.MixesHolder.Instance.getMixes(pen.Mixture).EntityObject;
            if (mixture_ == null)
            {
                System.Console.WriteLine("Mixture don't exist....returning 0.0");
                ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
                return 0.0;
            }

            // ret collects the kg result. The amount and total fields below start at 0, so a
            // branch that skips its work leaves ret at 0.0.
            double ret = 0.0;

            double pigAmount = 0;
            double sowAmount = 0;
            double pigCurveValue = 0;
            double sowCurveValue = 0;
            double pigCurvePointValue = 0;
            double sowCurvePointValue = 0;
            double totalValueOfMix = 0;
            double totalFeedingAmount = 0;
            Mixes curveMixture = null;
            Mixes curvePointMixture = null;
            Mixes pigCurvePointMixture = null;

            try
            {
                // ComboPen
                if (pen.Curve_ID == 0)
                {
                    // Combo pens without a curve only count toward the mix they are set to. For
                    // any other mix id, the jump skips to the summation with both amounts still 0,
                    // so the result is 0.0.
                    if (pen.Mixture != mixture)
                    {
                        // not this mix do nothing
                        goto ret;
                    }
                    else
                    {
                        FeedingValve valve = (FeedingValve)BusinessEntities.FeedingValveHolder.Instance.getFeedingValve(pen.FeedingValve_Id).EntityObject;
                        // The section's summation unit tells whether the configured amounts are
                        // analysis values, a price, food units or plain kg.
                        Section section = (Section)BusinessEntities.SectionHolder.Instance.getSection(pen.Section_Id).EntityObject;

                        switch (section.SummationUnit)
                        {
                            case SECTION_SUMMATION_UNIT.ANA_V_1:
                            case SECTION_SUMMATION_UNIT.ANA_V_2:
                            case SECTION_SUMMATION_UNIT.ANA_V_3:
                            case SECTION_SUMMATION_UNIT.PRICE:
                            case SECTION_SUMMATION_UNIT.FOOD_UNITS:
                                // With no curve and zero curve values, setPigAndSowQuantity
                                // supplies the per-animal amounts that are scaled into kg below.
                                setPigAndSowQuantity(null, pen, 0.0, 0.0, out pigAmount, out sowAmount);

                                // The loop holds the lock on the table's SyncRoot, so code that
                                // locks the same root cannot change the mix's components while
                                // they are summed.
                                lock (mixture_.MixesConsistOfHT.SyncRoot)
                                {
                                    foreach (DictionaryEntry obj in mixture_.MixesConsistOfHT)
                                    {
                                        MixesConsistOf obj1 = (MixesConsistOf)obj.Value;
                                        // Components that don't resolve to a Batch are skipped, so
                                        // they add neither to the value nor to the weight.
                                        Batch batch = (Batch)BusinessEntities.ComponentHolder.Instance.checkComponent(obj1.FK_Component_ID).EntityObject;

                                        if (batch != null)
                                        {
                                            // FOOD_UNITS has no case here, so both totals stay 0
                                            // and that unit always ends in the missing-analysis
                                            // log below.
                                            switch (section.SummationUnit)
                                            {
                                                case SECTION_SUMMATION_UNIT.ANA_V_1:
                                                    totalValueOfMix += batch.Ana_v_1 * obj1.ComponentAmount;
                                                    totalFeedingAmount += obj1.ComponentAmount;
                                                    break;
                                                case SECTION_SUMMATION_UNIT.ANA_V_2:
                                                    totalValueOfMix += batch.Ana_v_2 * obj1.ComponentAmount;
                                                    totalFeedingAmount += obj1.ComponentAmount;
                                                    break;
                                                case SECTION_SUMMATION_UNIT.ANA_V_3:
                                                    totalValueOfMix += batch.Ana_v_3 * obj1.ComponentAmount;
                                                    totalFeedingAmount += obj1.ComponentAmount;
                                                    break;
                                                case SECTION_SUMMATION_UNIT.PRICE:
                                                    totalValueOfMix += batch.Price * obj1.ComponentAmount;
                                                    totalFeedingAmount += obj1.ComponentAmount;
                                                    break;
                                            }
                                        }

                                    }

                                }

                                // totalValueOfMix / totalFeedingAmount is the weighted average
                                // value per kg of the mix. Example: components of 10 kg at 20 and
                                // 20 kg at 5 give 300 / 30 = 10 per kg.
                                if (totalValueOfMix > 0 && totalFeedingAmount > 0)
                                {
                                    if (section.SummationUnit == SECTION_SUMMATION_UNIT.ANA_V_3)
                                    {
                                        // For ANA_V_3 the amount is multiplied by 100 over the
                                        // average. With an average of 10 and a pig amount of 2.0,
                                        // the factor is 10 and the result is 20 kg.
                                        pigAmount *= (100.0 / (totalValueOfMix / totalFeedingAmount));
                                        sowAmount *= (100.0 / (totalValueOfMix / totalFeedingAmount));
                                    }
                                    else
                                    {
                                        // For the other units the amount is divided by the average
                                        // value per kg. A pig amount of 2.0 at 10 per kg gives 0.2
                                        // kg.
                                        pigAmount /= (totalValueOfMix / totalFeedingAmount);
                                        sowAmount /= (totalValueOfMix / totalFeedingAmount);
                                    }
                                }
                                else
                                {
                                   // In this combo-pen branch a missing or zero analysis is only
                                   // logged. The amounts from setPigAndSowQuantity pass on
                                   // unscaled, whereas the curve branches return 0.0 in this case.
                                   m_log.logALineToFile("Analysis values for mix (" + mixture_.Name + ") is missing or 0." , true);
                                }
                                break;
                            case SECTION_SUMMATION_UNIT.KG:
                                setPigAndSowQuantity(null, pen, 0.0, 0.0, out pigAmount, out sowAmount);
                                // For KG sections the sow amount is set equal to the pig amount,
                                // so each animal counts with the same kg figure.
                                sowAmount = pigAmount;

                                break;
                        }

                   }
		}
		else if (intakeNumber == 0)
		{
                    // A curve pen at intake 0 is matched on its own Mixture, just like a combo
                    // pen.
                    if (pen.Mixture != mixture)
                    {
                        // not this mix ignore it!
                        goto ret;
                    }
                    else
                    {
                        Curve curve = (Curve)BusinessEntities.CurveHolder.Instance.getCurve(pen.Curve_ID).EntityObject;

                        switch (curve.QuantityAmount)
                        {
                            case CURVE_QUANTITY_AMOUNT.ANA_V_1:
                            case CURVE_QUANTITY_AMOUNT.ANA_V_2:
                            case CURVE_QUANTITY_AMOUNT.ANA_V_3:
                            case CURVE_QUANTITY_AMOUNT.PRICE:

                                // determineTheValueForCurvePoint fills the pig and sow curve
                                // values through out parameters. Only those two values are read in
                                // this branch, and they go into setPigAndSowQuantity next.
                                determineTheValueForCurvePoint(pen, out curveMixture, out pigCurvePointValue, out sowCurvePointValue, out curvePointMixture, out pigCurvePointMixture, intakeNumber, pen.Curve_ID, out pigCurveValue, out sowCurveValue, 0.0);

                                setPigAndSowQuantity(curve, pen, pigCurveValue, sowCurveValue, out pigAmount, out sowAmount);

                                m_log.logALineToFile("The amount for the curvepoint at pen " + pen.Id + ": (PIG) " + pigAmount + " (SOW) " + sowAmount, true);

                                // This is the same weighted sum as in the combo branch, keyed by
                                // the curve's QuantityAmount instead of the section's summation
                                // unit.
                                lock (mixture_.MixesConsistOfHT.SyncRoot)
                                {
                                    foreach (DictionaryEntry obj in mixture_.MixesConsistOfHT)
                                    {
                                        MixesConsistOf obj1 = (MixesConsistOf)obj.Value;
                                        Batch batch = (Batch)BusinessEntities.ComponentHolder.Instance.checkComponent(obj1.FK_Component_ID).EntityObject;

                                        if (batch != null)
                                        {
                                            switch (curve.QuantityAmount)
                                            {
                                                case CURVE_QUANTITY_AMOUNT.ANA_V_1:
                                                    totalValueOfMix += batch.Ana_v_1 * obj1.ComponentAmount;
                                                    totalFeedingAmount += obj1.ComponentAmount;
                                                    break;
                                                case CURVE_QUANTITY_AMOUNT.ANA_V_2:
                                                    totalValueOfMix += batch.Ana_v_2 * obj1.ComponentAmount;
                                                    totalFeedingAmount += obj1.ComponentAmount;
                                                    break;
                                                case CURVE_QUANTITY_AMOUNT.ANA_V_3:
                                                    totalValueOfMix += batch.Ana_v_3 * obj1.ComponentAmount;
                                                    totalFeedingAmount += obj1.ComponentAmount;
                                                    break;
                                                case CURVE_QUANTITY_AMOUNT.PRICE:
                                                    totalValueOfMix += batch.Price * obj1.ComponentAmount;
                                                    totalFeedingAmount += obj1.ComponentAmount;
                                                    break;
                                            }
                                        }

                                    }

                                }

                                // Here a missing or zero analysis returns 0.0 at once, so no
                                // unscaled amount reaches the pen.
                                if (totalValueOfMix > 0 && totalFeedingAmount > 0)
                                {
                                    if (curve.QuantityAmount == CURVE_QUANTITY_AMOUNT.ANA_V_3)
                                    {
                                        pigAmount *= (100.0 / (totalValueOfMix / totalFeedingAmount));
                                        sowAmount *= (100.0 / (totalValueOfMix / totalFeedingAmount));
                                    }
                                    else
                                    {
                                        pigAmount /= (totalValueOfMix / totalFeedingAmount);
                                        sowAmount /= (totalValueOfMix / totalFeedingAmount);
                                    }
                                }
                                else
                                {
                                    m_log.logALineToFile("Analysis values for mix (" + mixture_.Name + ") is missing or 0.", true);
                                    ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
                                    return 0.0;
                                }

                                break;
                            // KG curves use the curve amounts directly as kg, with no analysis
                            // scaling.
                            case CURVE_QUANTITY_AMOUNT.KG:
                                determineTheValueForCurvePoint(pen, out curveMixture, out pigCurvePointValue, out sowCurvePointValue, out curvePointMixture, out pigCurvePointMixture, intakeNumber, pen.Curve_ID, out pigCurveValue, out sowCurveValue, 0.0);
                                setPigAndSowQuantity(curve, pen, pigCurveValue, sowCurveValue, out pigAmount, out sowAmount);

                                m_log.logALineToFile("The amount for the curvepoint at pen " + pen.Id + ": (PIG) " + pigAmount + " (SOW) " + sowAmount, true);
                                break;
                        }
                    }
		}
		else
		{
                    // For any other intake, the curve point decides the mix, so the point is
                    // looked up first and its mix id is compared with the requested one. Pigs and
                    // sows share curveMixture here. The pig and point mixtures returned alongside
                    // it are not read in this method.
                    determineTheValueForCurvePoint(pen, out curveMixture, out pigCurvePointValue, out sowCurvePointValue, out curvePointMixture, out pigCurvePointMixture, intakeNumber, pen.Curve_ID, out pigCurveValue, out sowCurveValue, 0.0);

                    if (curveMixture.MixId == mixture)
                    {

                        Curve curve = (Curve)BusinessEntities.CurveHolder.Instance.getCurve(pen.Curve_ID).EntityObject;

                        switch (curve.QuantityAmount)
                        {
                            case CURVE_QUANTITY_AMOUNT.ANA_V_1:
                            case CURVE_QUANTITY_AMOUNT.ANA_V_2:
                            case CURVE_QUANTITY_AMOUNT.ANA_V_3:
                            case CURVE_QUANTITY_AMOUNT.PRICE:

                                // The curve point values go in here. This path sums over the curve
                                // point's mix, not over the pen's Mixture.
                                setPigAndSowQuantity(curve, pen, pigCurveValue, sowCurveValue, out pigAmount, out sowAmount);

                                // The if-chain gives the same per-unit sums as the switch in the
                                // other branches. Batch lookups that fail add nothing.
                                lock (curveMixture.MixesConsistOfHT.SyncRoot)
                                {
                                    foreach (DictionaryEntry obj in curveMixture.MixesConsistOfHT)
                                    {
                                        MixesConsistOf obj1 = (MixesConsistOf)obj.Value;
                                        Batch batch = (Batch)BusinessEntities.ComponentHolder.Instance.checkComponent(obj1.FK_Component_ID).EntityObject;

                                        if (batch != null)
                                        {
                                            if (curve.QuantityAmount == CURVE_QUANTITY_AMOUNT.ANA_V_1)
                                            {
                                                totalValueOfMix += batch.Ana_v_1 * obj1.ComponentAmount;
                                                totalFeedingAmount += obj1.ComponentAmount;
                                            }
                                            else if (curve.QuantityAmount == CURVE_QUANTITY_AMOUNT.ANA_V_2)
                                            {
                                                totalValueOfMix += batch.Ana_v_2 * obj1.ComponentAmount;
                                                totalFeedingAmount += obj1.ComponentAmount;
                                            }
                                            else if (curve.QuantityAmount == CURVE_QUANTITY_AMOUNT.ANA_V_3)
                                            {
                                                totalValueOfMix += batch.Ana_v_3 * obj1.ComponentAmount;
                                                totalFeedingAmount += obj1.ComponentAmount;
                                            }
                                            else if (curve.QuantityAmount == CURVE_QUANTITY_AMOUNT.PRICE)
                                            {
                                                totalValueOfMix += batch.Price * obj1.ComponentAmount;
                                                totalFeedingAmount += obj1.ComponentAmount;
                                            }
                                        }
                                    }

                                }

                                if (totalValueOfMix > 0 && totalFeedingAmount > 0)
                                {
                                    if (curve.QuantityAmount == CURVE_QUANTITY_AMOUNT.ANA_V_3)
                                    {
                                        pigAmount *= (100.0 / (totalValueOfMix / totalFeedingAmount));
                                        sowAmount *= (100.0 / (totalValueOfMix / totalFeedingAmount));
                                    }
                                    else
                                    {
                                        pigAmount /= (totalValueOfMix / totalFeedingAmount);
                                        sowAmount /= (totalValueOfMix / totalFeedingAmount);
                                    }
                                }
                                else
                                {
                                    // The log line names the pen's mixture_, while the sums above
                                    // came from curveMixture.
                                    m_log.logALineToFile("Analysis values for mix (" + mixture_.Name + ") is missing or 0.", true);
                                    ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
                                    return 0.0;
                                }

                                break;
                            case CURVE_QUANTITY_AMOUNT.KG:

                                setPigAndSowQuantity(curve, pen, pigCurveValue, sowCurveValue, out pigAmount, out sowAmount);

                                m_log.logALineToFile("The amount for the curvepoint at pen " + pen.Id + ": (PIG) " + pigAmount + " (SOW) " + sowAmount, true);


                                break;
                        }

                    }
		}
                // Every branch ends here, either by falling through or by the goto for a mix that
                // doesn't match.
                ret:

                if ((pigAmount > 0) || (sowAmount > 0))
                {
                    // The kg result is pigs times the pig amount plus sows times the sow amount.
                    // Example: 10 pigs at 0.2 and 2 sows at 1.5 give 5.0 before the deviation
                    // step.
                    ret += pen.NoOfPigs * pigAmount;
                    ret += pen.NoOfSows * sowAmount;

                    // The pen deviation is applied only when some amount is positive, so a zero
                    // result is never passed to it.
                    ret = updatePenQuantityAccordingToPenDeviation(pen, ret);
                }
            }
            catch (Exception e)
            {
                // Any failure during the calculation gives 0.0 kg for this pen, after the message
                // and stack trace are written to the console.
                System.Console.WriteLine("Calculation for pen " + pen.Id + " failed returning 0.0 Kg : " + e.Message);
                System.Console.WriteLine(e.StackTrace);

                ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();

                return 0.0;
            }

            ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();

            return ret;
        }

		/// <summary>
		/// Turns a weight into a raw scale signal by straight-line interpolation between the
		/// scale's calibrated null and max points. Example: NullAd 2000, MaxAd 10000 and MaxKg 400
		/// give 20 units per kg, so 50 kg gives 1000 + 2000 = 3000.
		/// </summary>
		public int calculateScaleADSignalValue(int scaleId, double valueInKg)
		{
			double retADValue = 0.0;

			try
			{
				Scale scale = (Scale)BusinessEntities.ScaleHolder.Instance.getScale(scaleId).EntityObject;

				// First the signal span between empty and full load is taken, then it is divided
				// into a per-kg slope.
				retADValue = scale.ActualMaxAd - scale.ActualNullAd;
				retADValue = retADValue / scale.ActualMaxKg;
				retADValue = retADValue * valueInKg;
				retADValue = retADValue + scale.ActualNullAd;
				m_log.logALineToFile("ValueInKg: " + valueInKg + " ADSignal: " + retADValue, true);
			}
			catch (Exception exc)
			{
				Console.WriteLine(exc.Message);
				// If the scale lookup or any other step throws, the message goes to the console
				// and the signal is 0.
				return 0;
			}

			// The cast truncates toward zero, so a computed 2999.9 becomes 2999.
			return (int)retADValue;
		}

		/// <summary>
		/// Walks the intake batch's component table and adds, for each entry, the price of the
		/// referenced component batch times the calculated amount. Each component batch is looked
		/// up by its batch id together with the remote PC id.
		/// </summary>
		public void sumUpSectionData(Batch intakeBatch)
		{
            ChangeThreadPriority_BC.Instance.enteringCriticalCalculation();
            double totalSectionValue = 0;
            try
            {
                IDictionaryEnumerator ie = intakeBatch.BatchConsistOfHT.GetEnumerator();
                BatchConsistOf bc = null;
                while (ie.MoveNext())
                {
                    bc = (BatchConsistOf)ie.Value;
                    Batch batch = (Batch)BusinessEntities.BatchHolder.Instance.getBatchFromBatchHT(bc.FK_ComponentBatch_ID, bc.RemotePcId).EntityObject;
                    totalSectionValue += batch.Price * bc.CalculatedAmount;
                }
            }
            catch (Exception exc)
            {
                ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
            }
            ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
		}

		/// <summary>
		/// Works out how much of the fermented feed mix can go into an intake and rewrites
		/// resultBatch to match. Grain is taken away per component, water is reduced, and one
		/// fermented component is added. fermPercent returns the chosen percentage, or 0 when the
		/// computed limit is NaN or negative. Failures are logged, the critical section is left,
		/// and the exception is thrown again to the caller.
		/// </summary>
		public Batch calcFermentedFeed(double intakeAmount, Mixes mixture, Batch resultBatch, double KFB, double DK, out double fermPercent)
		{
            ChangeThreadPriority_BC.Instance.enteringCriticalCalculation();
            fermPercent = 0;
			double total = 0;
			double totalOfMix = 0;
			double totalGrain = 0;
            double totalGrainOfMix = 0;
            double restFermentedAmount = 0;
            double restFermentedAmountInc;
            double newFerm = 0;
            Mixes pxMix = null;
            SystemSettings ss = null;
			Hashtable pxHT = new Hashtable();
			Hashtable fixHT = new Hashtable();
			Hashtable dxHT = new Hashtable();

            try
            {

                m_log.logALineToFile("*******************************************************", true);
                m_log.logALineToFile("Calculate fermented mix...", true);

                // The FerFeedMixNum system setting holds, in Value1, the id of the mix that holds
                // the fermented feed.
                ss = (SystemSettings)BusinessEntities.SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.FerFeedMixNum).EntityObject;

                pxMix = (Mixes)BusinessEntities.MixesHolder.Instance.getMixes(ss.Value1).EntityObject;

				// Beregn px
                m_log.logALineToFile("Printing Kfx....", true);
                // The fermented mix's parts are read with both factors at 1.0. The total and
                // totalGrain out values feed the KF log line and the grain-part percentage used
                // later.
                pxHT = getMixComponentParts(out total, out totalGrain, pxMix, 1.0, 1.0);

                m_log.logALineToFile("***************************************", true);
                m_log.logALineToFile("KF:" + total, true);
                m_log.logALineToFile("***************************************", true);

				// mix skal regnes ud - Kx skal regnes ud
                m_log.logALineToFile("Printing Kx....", true);
                // This call runs for the intake mix scaled to the intake amount. Only its
                // totalOfMix out value is read afterwards, in the K log line.
                getMixComponentParts(out totalOfMix, out totalGrainOfMix, mixture, getTotalOfMix(mixture), intakeAmount);
                
                m_log.logALineToFile("K:" + totalOfMix, true);
				
				// fixHT her

                m_log.logALineToFile("Printing px....", true);

                // fixHT holds the per-component percentages of the fermented mix's grain. It is
                // used both to measure the intake and to take grain away from it.
                fixHT = getMixPercentsOfGrainComponents(total, pxMix);

                m_log.logALineToFile("Printing fix....", true);

                // dxHT gives, per grain component in the result batch, how much fermented feed
                // that component's amount would match. Components missing from the batch have no
                // entry.
                dxHT = getIntakeAsFermentedFromResultBatch(resultBatch.BatchConsistOfHT, fixHT);

                // The smallest dx value limits the feed, because the scarcest grain component runs
                // out first. Example: a minimum of 40, KFB 10 and DK 200 give (40 + 10) / 200 *
                // 100 = 25 percent. NaN arises when, for example, both the numerator and DK are 0.
                restFermentedAmount = (getMinOf(dxHT) + KFB) / DK * 100.0;
                if ((!double.IsNaN(restFermentedAmount)) && (restFermentedAmount >= 0.0))
                {
                    m_log.logALineToFile("Max fermenteret (beregnet): " + restFermentedAmount, true);
                    // The mix's own FermPercent caps the value. With the 25 above and a
                    // FermPercent of 20, 20 is chosen.
                    restFermentedAmount = mixture.FermPercent < restFermentedAmount ? mixture.FermPercent : restFermentedAmount;
                    m_log.logALineToFile("Max fermenteret (Valgt): " + restFermentedAmount, true);
                    // The chosen percent is turned back into an amount of DK, and KFB is
                    // subtracted. Example: 20 * 200 / 100 = 40, and 40 - 10 gives newFerm 30,
                    // rounded to three decimals.
                    double ferminAmount = restFermentedAmount * DK / 100.0;
                    m_log.logALineToFile("Fermenteret ønsket : " + ferminAmount, true);
                    newFerm = System.Math.Round(ferminAmount - KFB, 3);
                    m_log.logALineToFile("rest fermenteret : " + newFerm, true);

                    // The grain amount is grossed up by the grain share of the fermented mix.
                    // Example: pxHT values summing to 60 with totalGrain 100 give 60 percent, so
                    // 30 * 100 / 60 = 50.
                    restFermentedAmountInc = newFerm * 100 / getPercentGrainPart(pxHT, totalGrain);

                    m_log.logALineToFile("rest fermenteret (inkl. vand): " + restFermentedAmountInc, true);
                    fermPercent = restFermentedAmount;
                    // The batch is only changed when the grossed-up amount is positive. The order
                    // is grain first, then water by the non-grain remainder (50 - 30 = 20 in the
                    // example), then the fermented component with the full 50. When the fixHT
                    // shares add up to 100 and enough water exists, the batch total ends up
                    // unchanged.
                    if (restFermentedAmountInc > 0)
                    {
                        resultBatch = updateGrainPartOfResultBatch(resultBatch, fixHT, newFerm);
                        resultBatch = devaluateWaterAmount(resultBatch, restFermentedAmountInc - newFerm);
                        resultBatch = addFermentedComponentToResultBatch(resultBatch, restFermentedAmountInc);
                    }
                }
                else
                {
                    fermPercent = 0;
                    m_log.logALineToFile("FermPercent not good", false);

                }
            }
            catch (Exception exc)
            {
                m_log.logALineToFile("CalcFermented failed : " + exc.Message + ", " + exc.StackTrace, true);
                ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
                throw exc;
            }
            ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
			return resultBatch;
		}

        /// <summary>
        /// Adds the fermented feed as one new line of the batch and raises the batch total by the
        /// same amount. The component id comes from Value1 of the FerComponentRemove system
        /// setting.
        /// </summary>
        private Batch addFermentedComponentToResultBatch(Batch resultBatch, double restFermentedAmount)
        {
            BatchConsistOf bc = new BatchConsistOf();
            SystemSettings ss = (SystemSettings)BusinessEntities.SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.FerComponentRemove).EntityObject;
            bc.ComponentAmount = restFermentedAmount;
            bc.FK_Component_ID = ss.Value1;

            // Hashtable.Add throws ArgumentException if the batch already has a line with this
            // component id.
            resultBatch.BatchConsistOfHT.Add(bc.FK_Component_ID, bc);

            resultBatch.Amount += restFermentedAmount;

            return resultBatch;
        }

        /// <summary>
        /// Takes waterAmount away from the batch's WATER lines in enumeration order. It stops as
        /// soon as the amount is used up or the lines run out. Lines that are fully consumed are
        /// removed, and a line that is partly used is reduced. Example: water lines of 15 and 10
        /// with 20 to remove leave no first line and 5 on the second, when they are met in that
        /// order.
        /// </summary>
        public Batch devaluateWaterAmount(Batch intakeBatch, double waterAmount)
		{
			BatchConsistOf bc = null;
			double restWaterAmount = waterAmount;

            int removedComponents = 0;
            // Ids to remove are gathered here and removed after the loop, because changing a
            // Hashtable while enumerating it makes the enumerator throw. The array is sized to the
            // table's count, so it can hold every entry.
            int[] removedItems = new int[intakeBatch.BatchConsistOfHT.Count];

            IDictionaryEnumerator ie = intakeBatch.BatchConsistOfHT.GetEnumerator();
            
            Component c = null;

            LogToFile.Instance.logALineToFile("Devaluate water amount (From Batch): " + waterAmount, true);

            while (ie.MoveNext() && restWaterAmount > 0)
            {
                bc = (BatchConsistOf)ie.Value;

                c = (Component)BusinessEntities.ComponentHolder.Instance.getComponent(bc.FK_Component_ID).EntityObject;

                if (c.ComponentType == COMPONENT_TYPE.WATER)
                {
                    if (restWaterAmount >= bc.ComponentAmount)
                    {
                        // The batch total is reduced only while it is still positive. A batch
                        // whose total is already 0 or less keeps that total while its lines
                        // shrink.
                        intakeBatch.Amount -= intakeBatch.Amount > 0 ? bc.ComponentAmount : 0.0;
                        restWaterAmount -= bc.ComponentAmount;
                        bc.ComponentAmount = 0;
                        removedItems[removedComponents++] = bc.FK_Component_ID;
                    }
                    else
                    {
                        intakeBatch.Amount -= intakeBatch.Amount > 0 ? restWaterAmount : 0.0;
                        bc.ComponentAmount -= restWaterAmount;
                        restWaterAmount = 0;
                    }
                }
            }

            for (int i = 0; i < removedComponents; i++)
            {
                intakeBatch.BatchConsistOfHT.Remove(removedItems[i]);
            }

			return intakeBatch;
		}

		
		/// <summary>
		/// Removes each grain component's percent share of restFermentedAmount from the matching
		/// batch line. The pxHT argument maps component ids to percentages, and the caller passes
		/// fixHT here.
		/// </summary>
		private Batch updateGrainPartOfResultBatch(Batch resultBatch, Hashtable pxHT, double restFermentedAmount)
		{
			IDictionaryEnumerator ie = null;

			double tempVal = 0;

			ie = pxHT.GetEnumerator();

			while (ie.MoveNext())
			{
				tempVal = (double)ie.Value;

				if (resultBatch.BatchConsistOfHT[ie.Key] == null)
					continue;

				// Keys missing from the batch are skipped. The component loses its percent share
				// of the fermented grain, e.g.
				// 25 percent of 30 is 7.5, and never goes below 0.
				if (((BatchConsistOf)resultBatch.BatchConsistOfHT[ie.Key]).ComponentAmount > tempVal * restFermentedAmount / 100)
				{
					((BatchConsistOf)resultBatch.BatchConsistOfHT[ie.Key]).ComponentAmount -= tempVal * restFermentedAmount / 100;
				}
				else
				{
					((BatchConsistOf)resultBatch.BatchConsistOfHT[ie.Key]).ComponentAmount = 0.0;
				}

				// The batch total drops by the full share, even when the line above was clamped to
				// 0 instead.
				resultBatch.Amount -= tempVal * restFermentedAmount / 100;
			}

			return resultBatch;
		}

		/// <summary>
		/// Returns the sum of the table's values as a percentage of totalAmount. Example: values
		/// summing to 60 against 100 give 60. A totalAmount of 0 gives Infinity or NaN under double
		/// division.
		/// </summary>
		private double getPercentGrainPart(Hashtable kfxHT, double totalAmount)
		{
			double part = 0;
			double total = 0;
			IDictionaryEnumerator ie = null;

			ie = kfxHT.GetEnumerator();

			while (ie.MoveNext())
			{
				total += (double)ie.Value;
			}

			part = total / (double)totalAmount * 100;

			return part;
		}

		/// <summary>
		/// Returns the smallest value in the table, or 0 when the table is empty, because the
		/// double.MaxValue sentinel is never replaced then.
		/// </summary>
		private double getMinOf(Hashtable fixHT)
		{
			double min = double.MaxValue;
			IDictionaryEnumerator ie = null;

			ie = fixHT.GetEnumerator();

			while (ie.MoveNext())
			{
				if (min > (double)ie.Value)
				{
					min = (double)ie.Value;
				}
			}   
			
			return min < double.MaxValue ? min : 0;
		}

        /// <summary>
        /// Adds up ComponentAmount over the batch lines whose component is of type GRAIN. Other
        /// types are ignored.
        /// </summary>
        private double getTotalAmountOfGrain(Batch batch)
        {
            double total = 0;
            IDictionaryEnumerator ie = null;
            BatchConsistOf bc = null;
            Component comp = null;

            ie = batch.BatchConsistOfHT.GetEnumerator();

            while (ie.MoveNext())
            {
                bc = (BatchConsistOf)ie.Value;
                comp = (Component)BusinessEntities.ComponentHolder.Instance.getComponent(bc.FK_Component_ID).EntityObject;

                if (comp.ComponentType == COMPONENT_TYPE.GRAIN)
                    total += bc.ComponentAmount;
            }

            return total;
        }


		/// <summary>
		/// For each component id in pxHT, the matching result-batch amount is divided by its
		/// percentage and scaled to 100. Example: 12 kg at 30 percent gives 40. Ids missing from
		/// the batch are left out of the result, and their log line shows an empty value. Errors
		/// are logged and thrown again.
		/// </summary>
		private Hashtable getIntakeAsFermentedFromResultBatch(Hashtable resultHT, Hashtable pxHT)
		{
			Hashtable returnHT = new Hashtable();

            double px = 0;
            try
            {
                IDictionaryEnumerator ie = null;

                ie = pxHT.GetEnumerator();


                while (ie.MoveNext())
                {
                    px = (double)ie.Value;

                    m_log.logALineToFile("px = " + px, true);

                    m_log.logALineToFile("component id: " + (int)ie.Key, true);

                    if (resultHT[(int)ie.Key] != null)
                    {
                        returnHT.Add((int)ie.Key, ((BatchConsistOf)resultHT[(int)ie.Key]).ComponentAmount / px * 100);
                    }

                    m_log.logALineToFile("Component: " + ie.Key + " fi: " + returnHT[(int)ie.Key], true);
                }
            }
            catch (Exception e)
            {
                m_log.logALineToFile("Failed during calc of FixHT: " + e.Message + ", " + e.StackTrace, true);
                throw e;
            }


			return returnHT;
		}

		/// <summary>
		/// Returns the sum of ComponentAmount over all of the mix's components. An empty mix gives
		/// 0.
		/// </summary>
		private double getTotalOfMix(Mixes mix)
		{
			double total = 0;
			IDictionaryEnumerator ie = null;

			ie = mix.MixesConsistOfHT.GetEnumerator();

			while (ie.MoveNext())
			{
				total += ((MixesConsistOf)ie.Value).ComponentAmount;
			}
			
			return total;
		}

		/// <summary>
		/// Subtracts, per component id, the existing mix batch's amount from the dx value and
		/// returns the differences in a new table. Every key in dxHT has to be present in the
		/// batch, because a missing line is dereferenced directly.
		/// </summary>
		private Hashtable updateDxValues(Hashtable dxHT, Batch existingMixBatch)
		{
			IDictionaryEnumerator ie = null;
			Hashtable returnHT = new Hashtable();
			double tempVal = 0;

			BusinessEntities.BatchConsistOf bc = null;

			ie = dxHT.GetEnumerator();

			while (ie.MoveNext())
			{
				tempVal = (double)ie.Value;

				bc = (BatchConsistOf)existingMixBatch.BatchConsistOfHT[ie.Key];

				tempVal -= bc.ComponentAmount;

				m_log.logALineToFile("Component:" + (int)ie.Key + "Amount:" + tempVal, true);

				returnHT.Add((int)ie.Key, tempVal);
			}

			return returnHT;
		}

		/// <summary>
		/// Returns the smallest dx / px * 100 over the keys of pxHT. An empty pxHT returns
		/// double.MaxValue. Every key of pxHT needs a value in dxHT, because a missing value can't
		/// be unboxed to double.
		/// </summary>
		private double getMinimumComponentAmount(Hashtable pxHT, Hashtable dxHT)
		{
			double pxMin = double.MaxValue;
			double pxVal = 0;
			double dxVal = 0;
			IDictionaryEnumerator ie = null;

			ie = pxHT.GetEnumerator();

			while (ie.MoveNext())
			{
				pxVal = (double)ie.Value;
				dxVal = (double)dxHT[(int)ie.Key];

				if (pxMin > dxVal / pxVal * 100)
				{
					pxMin = dxVal / pxVal * 100;
				}
			}

			return pxMin;
		}

		/// <summary>
		/// Scales total by each component's share of intakeAmount and also adds those parts into
		/// totalGrain. Example: total 500, a component of 20 and intakeAmount 100 give 100. The
		/// trailing * 100 / 100 leaves the value unchanged apart from rounding.
		/// </summary>
		private Hashtable getAmountOfGrainAccordingToMixRatio(double total, Hashtable kxHT, out double totalGrain, double intakeAmount)
		{
			Hashtable returnHT = new Hashtable();
			IDictionaryEnumerator ie = null;

			ie = kxHT.GetEnumerator();

			totalGrain = 0;
			while (ie.MoveNext())
			{
				totalGrain += total * ((double)ie.Value / intakeAmount) * 100 / 100;

				m_log.logALineToFile("Component :" + (int)ie.Key + ", amount:" + total * ((double)ie.Value / intakeAmount) * 100 / 100, true);

				returnHT.Add((int)ie.Key, total * ((double)ie.Value / intakeAmount) * 100 / 100);
			}

			return returnHT;
		}

		/// <summary>
		/// For each id in pxHT, the kx amount is divided by its percentage and scaled to 100, the
		/// same ratio used on the result batch above. Every key of pxHT has to be in kxHT.
		/// </summary>
		private Hashtable getIntakeAsFermented(Hashtable kxHT, Hashtable pxHT)
		{
			Hashtable returnHT = new Hashtable();
			IDictionaryEnumerator ie = pxHT.GetEnumerator();
			double kxl = 0;
			double px = 0;

			while (ie.MoveNext())
			{
				px = (double)ie.Value;
				kxl = (double)kxHT[(int)ie.Key];

				m_log.logALineToFile("Component :" + (int)ie.Key + ", amount:" + kxl / px * 100, true);

				returnHT.Add((int)ie.Key, kxl / px * 100);

			}

			return returnHT;
		}

		/// <summary>
		/// Expresses each fx value as a percentage of K. Example: 30 against a K of 120 gives 25. A
		/// K of 0 gives Infinity or NaN entries.
		/// </summary>
		private Hashtable getIntakeAsFermentedInPercentOfLimit(Hashtable fxHT, double K)
		{
			Hashtable returnHT = new Hashtable();
			IDictionaryEnumerator ie = fxHT.GetEnumerator();
			double fxVal = 0;

			while (ie.MoveNext())
			{
				fxVal = (double)ie.Value;

				m_log.logALineToFile("Component :" + (int)ie.Key + ", amount:" + fxVal / K * 100, true);

				returnHT.Add((int)ie.Key, fxVal / K * 100);
			}

			return returnHT;
		}
	}

}

/*
 * Feeds a planned amount from a scale to each pen and books what each pen got. Per-pen amounts are
 * built into FeedingPenData objects and scaled down to what the scale (or both scales for dual
 * pipe) can give above AlarmMin. The pens are then fed one by one, each waiting on a scale
 * threshold event. Residue free and batch change runs also take in a shove component and an
 * additive before feeding goes on. Progress (pen being fed, start weights, kg fed before a stop)
 * lives in m_persistentProgramLineState and is saved to the database after each change.
 */
using System;
using System.Collections;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class UniversalDistribution_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
        /// <summary>
        /// True for four enum values. Those types take the dual pipe branch in
        /// createFeedingPenDataObjects, startDistributionToPens and setpointChanged.
        /// </summary>
        private bool isDualPipe(DISTRIBUTION_TYPE distributionType)
        {
            return distributionType == DISTRIBUTION_TYPE.DUAL || distributionType == DISTRIBUTION_TYPE.DUAL_PIPE
                || distributionType == DISTRIBUTION_TYPE.DUAL_PIPE_PEN || distributionType == DISTRIBUTION_TYPE.DualPipeDistribution;
        }

        /// <summary>
        /// True for two enum values. It picks startDistributionToPensResidueFree in
        /// adjustDistributionQuantity, is passed to calcMixtureQuantity and turns on the MinInTank
        /// stop in feedPen.
        /// </summary>
        private bool isResidueFree(DISTRIBUTION_TYPE distributionType)
        {
            return distributionType == DISTRIBUTION_TYPE.ResidueFreeDistribution || distributionType == DISTRIBUTION_TYPE.ResidueFreeShoveDistribution;
        }

        /// <summary>
        /// One FeedingPenData per pen, in the given order, with the pen's amount for this
        /// distribution (a dual pipe pen also its two mixes' shares). The pen gets the amount as
        /// DistributionQuantityKg and valveStatus, and is stored; pens with nothing to get are
        /// stored with 0 and left out.
        /// </summary>
        private ArrayList createFeedingPenDataObjects(ArrayList pensAL, DISTRIBUTION_TYPE distributionType, int distributionNo,
            int maximumDistributionforPen, int mixId, int distributionPctOfDailyQuantity, RESIDUAL_QUANTITY_PRIORITY residualQuantityPriority,
            FEEDINGVALVE_STATUS valveStatus)
        {
            // Holds only pens with a positive amount, in pensAL order.
            ArrayList feedingPenDataAL = new ArrayList();
            // prevPipe and minMixDiff carry over from pen to pen: calcMinMixDiff gets the previous
            // pen's pipe and the running value (first 20.0) and returns the next value.
            Pipe prevPipe = null;
            double minMixDiff = 20.0;
            foreach (Pen pen in pensAL)
            {
                // Checked per pen, so a stop aborts mid-list; pens saved before the stop keep
                // their saved amounts.
                if (!m_shouldBeRunning)
                    throw new StopProgramLineException("m_shouldBeRunning == false");
                // The clone is what gets changed, saved and wrapped in FeedingPenData; the pens in
                // pensAL are not assigned to here.
                Pen penClone = pen.clone();
                FeedingPenData feedingPenData = new FeedingPenData(penClone);
                double amount;
                double fullAmount;
                if (isDualPipe(distributionType))
                {
                    Pipe pipe;
                    minMixDiff = MixFunctions.Instance.calcMinMixDiff(penClone, prevPipe, out pipe, minMixDiff);
                    prevPipe = pipe;
                    Mixes mix;
                    double mix1Percent, mix2Percent;
                    int mix1Id, mix2Id;
                    // The call with 0 and 100 gives the pen's full-day reference amount, which is
                    // kept as Pen100ProcentDistributionAmountInKg. The next call applies this
                    // distribution's cap and percentage.
                    fullAmount = MixFunctions.Instance.DPCalcPenAmountInKg(penClone, 0, 100, minMixDiff, out mix, out mix1Percent, out mix2Percent, out mix1Id, out mix2Id, penClone.ValveStatus);
                    amount = MixFunctions.Instance.DPCalcPenAmountInKg(penClone, maximumDistributionforPen, distributionPctOfDailyQuantity, minMixDiff,
                        out mix, out mix1Percent, out mix2Percent, out mix1Id, out mix2Id, penClone.ValveStatus);
                    // The percentages are truncated to int for display, but the mix amounts use
                    // the unrounded values: 12 kg at 62.5 % gives Mix1Percent 62, mix 1 7.5 kg and
                    // mix 2 4.5 kg.
                    feedingPenData.Mix1Percent = (int)mix1Percent;
                    feedingPenData.Mix2Percent = (int)mix2Percent;
                    feedingPenData.Mix1distributionAmount = amount * mix1Percent / 100.0;
                    feedingPenData.Mix2distributionAmount = amount * mix2Percent / 100.0;
                }
                else if (distributionType == DISTRIBUTION_TYPE.WATERING_DOSAGE)
                {
                    Mixes mix, mix1, mix2;
                    double percent1, percent2, pigKgPerDay, sowKgPerDay;
                    // Only pigKgPerDay and sowKgPerDay from the curve point at m_curveId are used;
                    // the other outputs are dropped.
                    MixFunctions.Instance.determineTheValueForCurvePoint(penClone, out mix, out percent1, out percent2, out mix1, out mix2, 1, m_curveId,
                        out pigKgPerDay, out sowKgPerDay, 0.0);
                    // For example, 10 pigs at 2.0 kg and 1 sow at 5.0 kg give 25 kg; at 40 % the
                    // amount is 10 kg. This branch applies no maximumDistributionforPen cap.
                    fullAmount = penClone.NoOfPigs * pigKgPerDay + penClone.NoOfSows * sowKgPerDay;
                    amount = fullAmount * distributionPctOfDailyQuantity / 100.0;
                    feedingPenData.Mix1Percent = 100;
                }
                else if (distributionType == DISTRIBUTION_TYPE.RESIDUE_FREE_BETWEEN_PENS_AFTER_PIPE || distributionType == DISTRIBUTION_TYPE.RESIDUE_FREE_BETWEEN_PENS_FOR_PIPE)
                {
                    Mixes mix;
                    int percent1, percent2, mix1Id, mix2Id;
                    // The first call (cap 0, 100 %) is the reference amount; the second uses the
                    // real cap and percentage.
                    fullAmount = MixFunctions.Instance.MPCalcTotalPenAmountInKg(penClone.Id, penClone.Id, 0, 100.0, out mix, out percent1, out percent2, out mix1Id, out mix2Id, true);
                    amount = MixFunctions.Instance.MPCalcTotalPenAmountInKg(penClone.Id, penClone.Id, maximumDistributionforPen, distributionPctOfDailyQuantity,
                        out mix, out percent1, out percent2, out mix1Id, out mix2Id, true);
                    feedingPenData.Mix1Percent = percent1;
                    feedingPenData.Mix2Percent = percent2;
                }
                else
                {
                    // The reference comes from calcPenAmountInKg, the amount from
                    // calcMixtureQuantity, which also gets the residue free flag.
                    fullAmount = MixFunctions.Instance.calcPenAmountInKg(penClone, distributionNo, mixId);
                    amount = MixFunctions.Instance.calcMixtureQuantity(penClone.Id, penClone.Id, distributionNo, maximumDistributionforPen, mixId,
                        distributionPctOfDailyQuantity, isResidueFree(distributionType));
                    feedingPenData.Mix1Percent = 100;
                }
                // Negative amounts become 0. The pen is saved before the skip below, so a pen with
                // nothing to get still has its stored amount and valve status overwritten.
                penClone.DistributionQuantityKg = Math.Max(0, amount);
                penClone.ValveStatus = valveStatus;
                savePenCloneToDataBase(penClone);
                if (penClone.DistributionQuantityKg <= 0)
                    continue;
                // These reference values are set only on pens that stay in the list.
                feedingPenData.Pen100ProcentDistributionAmountInKg = fullAmount;
                feedingPenData.FeedingDistributionInProcentOfDailyQuantity = distributionPctOfDailyQuantity;
                feedingPenData.MaxFeedingDistributionInProcentOfDailyQuantity = maximumDistributionforPen;
                // A failed valve lookup aborts the whole build by exception; pens saved earlier
                // stay saved.
                Result valveResult = FeedingValveHolder.Instance.getFeedingValve(penClone.FeedingValve_Id);
                if (!valveResult.Succeed)
                    throw new GetObjectFailedException("getFeedingValve with id : " + penClone.FeedingValve_Id + " failed");
                feedingPenData.FeedingValveToPen = (FeedingValve)valveResult.EntityObject;
                feedingPenDataAL.Add(feedingPenData);
                LogToFile.Instance.logALineToFile("Distribution - pen " + penClone.Id + " : " + penClone.DistributionQuantityKg + " kg (" + residualQuantityPriority + ")", true);
            }
            return feedingPenDataAL;
        }

        /// <summary>
        /// Priority to the pens: when the scale holds less (above AlarmMin) than the pens are to
        /// get, every pen's amount is cut by the same factor. Unless onlyAdjust, the distribution
        /// of the line's type is started afterwards.
        /// </summary>
        private void adjustDistributionQuantity(bool onlyAdjust)
        {
            // For example, content 900 kg, AlarmMin 100 kg and total 1000 kg give available 800
            // and factor 0.8, so every pen gets 80 % of its amount. With total 0 nothing is
            // scaled.
            double total = getRemainingDistributionAmount(m_allFeedingPenDataAL, 0);
            double available = m_scale.ActualContentKg - m_scale.AlarmMin;
            if (total > 0 && available < total)
            {
                // Math.Max(0) turns a scale already below AlarmMin into factor 0. Because
                // available < total, the factor stays below 1.
                double factor = Math.Max(0, available) / total;
                foreach (FeedingPenData feedingPenData in m_allFeedingPenDataAL)
                {
                    feedingPenData.Pen.DistributionQuantityKg *= factor;
                    savePenCloneToDataBase(feedingPenData.Pen);
                }
                LogToFile.Instance.logALineToFile("Distribution - amounts adjusted to scale content, factor " + factor, true);
            }
            // With onlyAdjust the amounts are cut and saved, but no feeding starts.
            if (onlyAdjust)
                return;
            if (isResidueFree(m_distributionType))
                startDistributionToPensResidueFree();
            else
                startDistributionToPens();
        }

        /// <summary>
        /// adjustDistributionQuantity for two scales: the factor is set by the scale that falls
        /// shortest of its mix's total.
        /// </summary>
        private void dualPipeAdjustDistributionQuantity()
        {
            // Each scale's factor is its usable content divided by its mix total, and the smaller
            // one wins. For example, mix 1 at 300/400 = 0.75 and mix 2 at 180/200 = 0.9 give 0.75
            // for both mixes, so each pen keeps its mix ratio.
            double totalMix1 = calculateTotalDistributionAmountDualPipe(m_allFeedingPenDataAL, PIPE_MIX_NUMBER.Feedingpipe1);
            double totalMix2 = calculateTotalDistributionAmountDualPipe(m_allFeedingPenDataAL, PIPE_MIX_NUMBER.Feedingpipe2);
            // Starts at 1.0 so amounts are only ever cut. A mix with a total of 0 does not limit
            // the factor.
            double factor = 1.0;
            if (totalMix1 > 0)
                factor = Math.Min(factor, Math.Max(0, m_scaleMix1.ActualContentKg - m_scaleMix1.AlarmMin) / totalMix1);
            if (totalMix2 > 0)
                factor = Math.Min(factor, Math.Max(0, m_scaleMix2.ActualContentKg - m_scaleMix2.AlarmMin) / totalMix2);
            // When nothing needs cutting, the method returns without saving or logging.
            if (factor >= 1.0)
                return;
            foreach (FeedingPenData feedingPenData in m_allFeedingPenDataAL)
            {
                feedingPenData.Pen.DistributionQuantityKg *= factor;
                feedingPenData.Mix1distributionAmount *= factor;
                feedingPenData.Mix2distributionAmount *= factor;
                savePenCloneToDataBase(feedingPenData.Pen);
            }
            LogToFile.Instance.logALineToFile("Distribution - dual pipe amounts adjusted to scale contents, factor " + factor, true);
        }

        /// <summary>
        /// Feeds the pens pipe by pipe: the scale and pipe equipment is started for each pipe, the
        /// pens on it fed in order and the equipment stopped. Dual pipe pens are fed from both
        /// scales through their primary and secondary pipe.
        /// </summary>
        private void startDistributionToPens()
        {
            ProgramInterpreter.Instance.startFeedDistribution(m_scale.Id);
            // Fills the component value cache that registerFeedingToPen uses to convert sums; it
            // is emptied again after feeding.
            MixFunctions.Instance.cacheComponentValuesBeforeFeeding(m_scale.ActualContentBatch);
            if (m_allFeedingPenDataAL.Count > 0)
            {
                FeedingPenData first = (FeedingPenData)m_allFeedingPenDataAL[0];
                // Bool5 marks that the start event and start message were already sent and is
                // persisted. A second call, such as additiveIntakeDone restarting the feeding,
                // does not send them again.
                if (!m_persistentProgramLineState.Bool5)
                {
                    createStartAtPenLogEvent(first.Pen.Id);
                    sendStartOperationMessageToGui(first.Pen.Id);
                    m_persistentProgramLineState.Bool5 = true;
                    savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                }
            }
            stateChanged(DISTRIBUTION_STATE.DISTRIBUTES);

            if (isDualPipe(m_distributionType))
            {
                // For dual pipe the whole list serves as the pipe list, so getNextFeedingPenData
                // sees every pen.
                m_feedingPenDataOnPipeAL = m_allFeedingPenDataAL;
                Pipe primaryPipe = null, secondaryPipe = null;
                startPumpKeepAliveTimer(PIPE_MIX_NUMBER.MIX_1);
                startPumpKeepAliveTimer(PIPE_MIX_NUMBER.MIX_2);
                // Iterating a copy keeps the loop independent of changes made to the list while a
                // pen is fed.
                foreach (FeedingPenData feedingPenData in (ArrayList)m_allFeedingPenDataAL.Clone())
                {
                    primaryPipe = getPipeToPen(feedingPenData.Pen);
                    // The secondary pipe is looked up through the primary pipe's SecondaryPipeId.
                    secondaryPipe = (Pipe)PipeHolder.Instance.getPipe(primaryPipe.SecondaryPipeId).EntityObject;
                    // Int9 is set to the pen about to be fed and saved before feeding starts.
                    m_persistentProgramLineState.Int9 = feedingPenData.Pen.Id;
                    savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                    feedPenDualPipe(feedingPenData, primaryPipe, secondaryPipe);
                }
                // After the last pen its valve is closed, and the pipe shutdown runs with the last
                // pen's pipes, but only if at least one pen was fed.
                if (m_lastFeedingPenData != null)
                    closeFeedingValveAtEvent(m_lastFeedingPenData.FeedingValveToPen, -1);
                if (primaryPipe != null)
                    feedDistributionOnDualPipeDone(primaryPipe, secondaryPipe);
            }
            else
            {
                // Pipe ids are sorted, so pipes are fed one at a time in ascending id order.
                Hashtable pipesHT = getPipesToPens(m_allFeedingPenDataAL);
                ArrayList pipeIds = new ArrayList(pipesHT.Keys);
                pipeIds.Sort();
                // firstSeq is true only for the first pipe that has pens; pipes without pens are
                // skipped before any equipment is prepared.
                bool firstSeq = true;
                foreach (int pipeId in pipeIds)
                {
                    ArrayList pipesAL = new ArrayList();
                    pipesAL.Add(pipesHT[pipeId]);
                    m_feedingPenDataOnPipeAL = getPensToPipes(pipesAL, m_allFeedingPenDataAL);
                    if (m_feedingPenDataOnPipeAL.Count == 0)
                        continue;
                    prepareScalePipesForResidueFreeFeeding(m_scale, pipesAL, firstSeq);
                    firstSeq = false;
                    foreach (FeedingPenData feedingPenData in (ArrayList)m_feedingPenDataOnPipeAL.Clone())
                    {
                        m_persistentProgramLineState.Int9 = feedingPenData.Pen.Id;
                        savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                        feedPen(feedingPenData, (Pipe)pipesHT[pipeId]);
                        // A pen leaves m_allFeedingPenDataAL only after feedPen returns. If
                        // feedPen throws, the pen stays and is still counted by
                        // getRemainingDistributionAmount.
                        m_allFeedingPenDataAL.Remove(feedingPenData);
                    }
                    if (m_lastFeedingPenData != null)
                        closeFeedingValveAtEvent(m_lastFeedingPenData.FeedingValveToPen, -1);
                    // Clearing this keeps the next pipe's first pen from treating this pipe's
                    // valve as the previous one in changeFeedingValve.
                    m_lastFeedingPenData = null;
                    stopEquipmentForResidueFreeFeeding(m_scale, pipesAL);
                    m_equipmentMessage.FeedingValveActive = false;
                    informGui(m_equipmentMessage);
                }
            }

            // The stop event and message name Int8, the last pen booked by registerFeedingToPen.
            MixFunctions.Instance.emptyCacheOfComponentValues();
            ProgramInterpreter.Instance.stopFeedDistribution(m_scale.Id);
            createStopAtPenLogEvent(m_persistentProgramLineState.Int8);
            sendStopOperationMessageToGui(m_persistentProgramLineState.Int8);
            // The stop check comes before resetMemberVariables, so a stopped run keeps its member
            // state and never reaches programLineDone.
            if (!m_shouldBeRunning)
                throw new StopProgramLineException("m_shouldBeRunning == false");
            resetMemberVariables();
            ProgramInterpreter.Instance.programLineDone();
        }

        /// <summary>
        /// Feeds one pen from m_scale: its valve opens (the previous pen's closes), and at the
        /// scale threshold (start weight less the pen's amount, the afterflow and what an earlier
        /// stop already fed) it closes at the CAN event. A residue free feeding that would take the
        /// scale below MinInTank stops there and asks for the component intake; the pen then stays
        /// in the lists with the fed part kept in Double12.
        /// </summary>
        private void feedPen(FeedingPenData feedingPenData, Pipe pipe)
        {
            Pen pen = feedingPenData.Pen;
            FeedingValve feedingValve = feedingPenData.FeedingValveToPen;
            LogToFile.Instance.logALineToFile("Distribution - Start distribution to pen : " + pen.Id, true);
            // Per-pen state is reset; the single pipe path always uses event id 1.
            m_eventId = 1;
            m_pauseTimeBetweenFeedingValve = 0;
            m_correction = 0;
            m_activeFeedingPenData = feedingPenData;
            m_nextFeedingPenData = getNextFeedingPenData(m_feedingPenDataOnPipeAL, pen);
            m_penNoXXXXQuantityTooSmall = false;

            // Only the first pen on the pipe gets the pipe correction. '+' lowers the start weight
            // and therefore the threshold: with a 2 kg correction the scale must drop 2 kg more.
            // '-' does the opposite, and any other sign gives no correction.
            if (isFirstPenOnPipe(pen, m_pensIncludedInDistributionAL, m_residueFree == RESIDUE_FREE.YES))
            {
                if (pipe.SignForCorrection == '+')
                    m_correction = pipe.CorrectionOnFirstFeedValveKg;
                else if (pipe.SignForCorrection == '-')
                    m_correction = -pipe.CorrectionOnFirstFeedValveKg;
            }
            // Double11 keeps the raw start weight without the correction, and setpointChanged
            // subtracts m_correction from it again.
            m_persistentProgramLineState.Double11 = m_scale.ActualContentKg;
            savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);

            double startWeight = m_scale.ActualContentKg - m_correction;
            double afterflow = feedingValve.AfterflowInKg;
            double amount = pen.DistributionQuantityKg;
            m_setpoint = amount;
            // Expected time is amount divided by rate; a rate of 0 or less gives 0.
            m_calculatedDistributionTimeInSec = pipe.FeedDistributionRate > 0 ? amount / pipe.FeedDistributionRate : 0;
            // For example, content 1000, no correction, amount 50, Double12 10 and afterflow 3
            // give threshold 1000 − 37 = 963. The valve closes there, the afterflow brings the
            // scale to about 960, and 40 + 10 = 50 kg are fed.
            double threshold = startWeight - (amount - m_persistentProgramLineState.Double12 - afterflow);
            bool stopsAtMinInTank = false;
            // Until the component intake is done, a residue free threshold is never below
            // MinInTank. With MinInTank 970, the example above stops at 970, only part of the
            // amount is fed, and the rest waits for the intake.
            if (isResidueFree(m_distributionType) && !ComponentIntakeDone && threshold < m_scale.MinInTank)
            {
                threshold = m_scale.MinInTank;
                stopsAtMinInTank = true;
            }

            if (pen.Section_Id > 0)
            {
                Result res = SectionHolder.Instance.getSection(pen.Section_Id);
                if (!res.Succeed)
                    throw new GetObjectFailedException("Get section with id : " + pen.Section_Id + " failed");
                // The pause between valves comes from the pen's section; it stays 0 without a
                // section.
                m_pauseTimeBetweenFeedingValve = ((Section)res.EntityObject).PauseTimeBetweenPens;
            }

            // The previous pen's valve is handed over, or null for the first pen on a pipe.
            changeFeedingValve(m_lastFeedingPenData != null ? m_lastFeedingPenData.FeedingValveToPen : null, feedingValve);
            EntityUpdater.Instance.setWantedFlowRateToScaleAnalogPump(m_scale.Id, pipe.FeedDistributionRate, feedingValve.AnalogPumpeSpeedMix1);
            FlowRateMonitor flowRateMonitor = new FlowRateMonitor(m_scale, pen.Id, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, m_programLine.Type);
            flowRateMonitor.start();
            m_distributionStartTime = DateTime.Now;
            m_equipmentMessage.FeedingValveActive = true;
            informGui(m_equipmentMessage);

            // The valve close is tied to the event before the threshold is set. m_thresholdReached
            // is cleared before the threshold goes to the scale, so a reach signalled after that
            // is not overwritten.
            closeFeedingValveAtEvent(feedingValve, m_eventId);
            m_thresholdReached = false;
            setThresholdToScale(m_scale, threshold, m_eventId);

            DateTime lastMessage = DateTime.MinValue;
            // Polls every 100 ms until m_thresholdReached is true; setpointChanged sets it when a
            // new threshold is already passed.
            while (!m_thresholdReached)
            {
                if (!m_shouldBeRunning)
                {
                    // On stop, the kg fed so far is added to Double12. Feeding this pen again then
                    // lowers its remaining amount by that part: 12 kg fed of 50 leaves 38 kg.
                    m_persistentProgramLineState.Double12 += startWeight - m_scale.ActualContentKg;
                    savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                    EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(m_scale.Id);
                    flowRateMonitor.stop();
                    throw new StopProgramLineException("m_shouldBeRunning == false");
                }
                // A progress message goes out at most once a second. The fed value includes
                // Double12, and both values are truncated to int.
                if (DateTime.Now.Subtract(lastMessage).TotalSeconds >= 1)
                {
                    sendDistributionMessage(pen.Id, (int)amount, (int)(startWeight - m_scale.ActualContentKg + m_persistentProgramLineState.Double12),
                        pen.Section_Id, afterflow, 0, 0, 0);
                    lastMessage = DateTime.Now;
                }
                KeepPumpMix1Running = true;
                Thread.Sleep(100);
            }
            DateTime distributionEndTime = DateTime.Now;
            EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(m_scale.Id);
            flowRateMonitor.stop();
            clearEventOnCan(m_eventId);
            m_lastFeedingPenData = feedingPenData;

            // After a MinInTank stop the fed part goes into Double12 and the intake is flagged.
            // The method returns without booking, so Double12 is not reset and the pen is fed on
            // later.
            if (stopsAtMinInTank)
            {
                m_persistentProgramLineState.Double12 += startWeight - m_scale.ActualContentKg;
                m_readyForResidueFreeComponentIntake = true;
                savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                return;
            }

            // The time check is skipped when m_penNoXXXXQuantityTooSmall was set during this pen's
            // feeding.
            if (!m_penNoXXXXQuantityTooSmall)
                checkDistributionTime(feedingPenData, m_distributionStartTime, distributionEndTime, m_calculatedDistributionTimeInSec, PIPE_MIX_NUMBER.MIX_1);
            performPauseBetweenFeedingValves(m_pauseBetweenFeedingValves, m_scale, pipe, m_pauseTimeBetweenFeedingValve);
            // The after weight is read after the pause, so any scale drop during the pause is
            // booked to this pen.
            registerFeedingToPen(pen, pipe, startWeight, m_scale.ActualContentKg, afterflow, m_correction, feedingPenData.Pen100ProcentDistributionAmountInKg);
        }

        /// <summary>
        /// Books the scale drop (plus what an earlier stop fed, Double12, and the afterflow unless
        /// the afterflow is balanced between tanks) to the pen, with its share of the daily
        /// quantity, summation and the log event, and moves Int9 on to the next pen.
        /// </summary>
        private void registerFeedingToPen(Pen pen, Pipe pipe, double scaleWeightBeforeDistribution, double scaleWeightAfterDistribution,
            double afterflow, double correction, double pen100ProcentDistributionAmountInKg)
        {
            // For example, before 1000, after 962 and Double12 10 give 48 kg distributed; with
            // afterflow 3 added, 51 kg are dispensed. The value is clamped at 0.
            double quantityDistributionKG = Math.Max(0, scaleWeightBeforeDistribution - scaleWeightAfterDistribution + m_persistentProgramLineState.Double12);
            double quantityDispencedKG = quantityDistributionKG;
            // The afterflow is left out only when there is a pause time and the mode is
            // BALANCE_BETWEEN_TANK.
            if (m_pauseTimeBetweenFeedingValve <= 0 || m_pauseBetweenFeedingValves != PAUSE_BETWEEN_FEEDINGVALVES.BALANCE_BETWEEN_TANK)
                quantityDispencedKG += afterflow;
            LogToFile.Instance.logALineToFile("Distribution - Feed to pen " + pen.Id + " with afterflow : " + quantityDispencedKG + " (pipe " + pipe.Id + ")", true);

            LogEvent le = new LogEvent();
            // The log event is filled only when the scale logs per feed; otherwise an empty
            // LogEvent is passed on. Double1 here holds the amount without afterflow.
            if (m_scale.LogLinePer == (int)SCALE_LOGLINEPER.FEED)
            {
                le = new LogEvent(LOGEVENT_ENTRY_TYPE.DISTR_DONE_PEN, LOGEVENT_LOG_GROUP.PERIODE_PROGRAM, m_scale.Id, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, m_scale.ActualContentKg);
                le.Int1 = pen.Id;
                le.Int2 = m_mixId;
                le.Double1 = Math.Round(quantityDistributionKG, 1);
                le.Double3 = Math.Round(afterflow, 1);
            }

            // The planned kg is read before the clone's amount is replaced by what was dispensed.
            double plannedKg = pen.DistributionQuantityKg;
            Pen p = pen.clone();
            p.DistributionQuantityKg = quantityDispencedKG;
            double percentOfDailyQuantity = 0;
            // Only for deviation '+' or '-' is the percentage the pen's previous share plus this
            // feeding's share. For example, 20 % plus 51/255 gives 0.4, stored as 40. Any other
            // deviation stores 0.
            if (p.Deviation == '+' || p.Deviation == '-')
                percentOfDailyQuantity = p.PercentOfMaxDailyQuantity / 100.0
                    + (pen100ProcentDistributionAmountInKg > 0 ? quantityDispencedKG / pen100ProcentDistributionAmountInKg : 0);
            p.PercentOfMaxDailyQuantity = percentOfDailyQuantity * 100.0;
            // Summation is added only for pens with a section. It is converted through the cached
            // component values unless the section counts in kg or is null.
            if (p.Section_Id > 0)
            {
                Section section = (Section)SectionHolder.Instance.getSection(p.Section_Id).EntityObject;
                if (section != null && section.SummationUnit != SECTION_SUMMATION_UNIT.KG)
                    p.Summation += MixFunctions.Instance.convertAmountIntoUnitFromCachedComponentValues(quantityDispencedKG, m_scale.ActualContentBatch, section.SummationUnit);
                else
                    p.Summation += quantityDispencedKG;
            }
            p.ValveStatus = FEEDINGVALVE_STATUS.NEVER_USED;

            // Int9 moves to the next pen on the pipe list; for the last pen it keeps the current
            // id.
            FeedingPenData next = getNextFeedingPenData(m_feedingPenDataOnPipeAL, pen);
            if (next != null)
                m_persistentProgramLineState.Int9 = next.Pen.Id;
            // Double12 is zeroed and Int8 set before registerFeeding, which gets the state
            // together with the feeding and the log event.
            m_persistentProgramLineState.Double12 = 0;
            m_persistentProgramLineState.Int8 = pen.Id;
            if (!BatchHolder.Instance.registerFeeding(p, m_scale, le, m_persistentProgramLineState, correction, 0, plannedKg).Succeed)
                throw new DatabaseErrorException("registerFeeding failed");

            m_penNoXXXXQuantityTooSmall = false;
            // After more than three counted cases, an information hard alarm is raised and the
            // line stops; this pen's feeding is already booked.
            if (m_penNoXXXXQuantityTooSmallCounter > 3)
            {
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.INFORMATION, HARD_ALARM_DESCRIPTION.WEIGHING_RATE_TOO_LOW,
                    m_scale.Id, HARD_ALARM_STATUS.OCCURRED, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, m_scale.Id, 0, 0, 0, 0, 0));
                throw new StopProgramLineException("Hard Alarm");
            }
            LogToFile.Instance.logALineToFile("Distribution - Distribution to pen : " + pen.Id + " done", true);
        }

        /// <summary>
        /// A new setpoint (kg for the active pen) moves the scale threshold(s): start weight less
        /// the new amount plus afterflow and what was fed before a stop. A threshold the scale has
        /// already passed ends the pen at once.
        /// </summary>
        private void setpointChanged()
        {
            try
            {
                FeedingPenData active = m_activeFeedingPenData;
                // Acts only while a pen is active and the state is DISTRIBUTES or
                // FEEDING_ON_PIPE_IN_OP; otherwise the new setpoint has no effect here.
                if (active != null && (m_state == DISTRIBUTION_STATE.DISTRIBUTES || m_state == DISTRIBUTION_STATE.FEEDING_ON_PIPE_IN_OP))
                {
                    if (isDualPipe(m_distributionType))
                    {
                        // Each mix's threshold starts from its own saved start weight (Double11
                        // with Double12, Double14 with Double15) and takes its share of the
                        // setpoint: 20 kg at 60 % gives 12 kg for mix 1. A mix whose event already
                        // fired is left alone.
                        if (active.Mix1Percent > 0 && !m_event1Succeeded)
                            setThresholdToScale(m_scaleMix1, m_persistentProgramLineState.Double11 - m_correction
                                - (m_setpoint * active.Mix1Percent / 100.0 - m_persistentProgramLineState.Double12 - m_primaryAfterflow), 1);
                        if (active.Mix2Percent > 0 && !m_event2Succeeded)
                            setThresholdToScale(m_scaleMix2, m_persistentProgramLineState.Double14 - m_correction
                                - (m_setpoint * active.Mix2Percent / 100.0 - m_persistentProgramLineState.Double15 - m_secondaryAfterflow), 2);
                    }
                    else
                    {
                        // For example, Double11 1000, no correction, new setpoint 30, Double12 0
                        // and afterflow 3 give 973. A scale already at 970 sets the flag, and
                        // feedPen's wait loop ends.
                        double threshold = m_persistentProgramLineState.Double11 - m_correction
                            - (m_setpoint - m_persistentProgramLineState.Double12 - active.FeedingValveToPen.AfterflowInKg);
                        setThresholdToScale(m_scale, threshold, m_eventId);
                        if (m_scale.ActualContentKg <= threshold)
                            m_thresholdReached = true;
                    }
                    LogToFile.Instance.logALineToFile("Distribution - setpoint of pen " + active.Pen.Id + " changed to " + m_setpoint + " kg", true);
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
            finally
            {
                // m_changingSetpoint is always cleared under m_setpointLock, even after an error.
                lock (m_setpointLock)
                {
                    m_changingSetpoint = false;
                }
            }
        }

        /// <summary>
        /// Mix 1 of the dual pipe pen reached its threshold: its event is cleared, the weight after
        /// it kept and its pipe recirculates until mix 2 is done too.
        /// </summary>
        private void distributionDualPipePenDoneMix1()
        {
            // Event 1 belongs to mix 1.
            clearEventOnCan(1);
            m_weightAfterThresholdMix1 = m_scaleMix1.ActualContentKg;
            m_feedingMix1Done = DateTime.Now;
            m_doneMeasuringAfterflowMix1 = true;
            m_equipmentMessage.FeedingValveActive = false;
            informGui(m_equipmentMessage);
            // Mix 1's pipe recirculates only if mix 2 is still feeding. m_event1Succeeded is set
            // afterwards and stops setpointChanged from moving mix 1's threshold.
            if (!m_event2Succeeded)
                m_startRecirculationMix1 = true;
            m_event1Succeeded = true;
            // The time check is skipped after a too-small quantity flag for mix 1, and the flag is
            // reset for the next pen.
            if (!m_penNoXXXXQuantityTooSmallMix1 && m_activeFeedingPenData != null)
                checkDistributionTime(m_activeFeedingPenData, m_distributionStartTime, m_feedingMix1Done, m_calculatedDistributionTimeInSec, PIPE_MIX_NUMBER.MIX_1);
            m_penNoXXXXQuantityTooSmallMix1 = false;
        }

        /// <summary>
        /// Mirrors the mix 1 handler for event 2 and the secondary valve; mix 2's pipe recirculates
        /// only while mix 1 is still feeding.
        /// </summary>
        private void distributionDualPipePenDoneMix2()
        {
            clearEventOnCan(2);
            m_weightAfterThresholdMix2 = m_scaleMix2.ActualContentKg;
            m_feedingMix2Done = DateTime.Now;
            m_doneMeasuringAfterflowMix2 = true;
            m_equipmentMessage.SecondaryFeedingValveActive = false;
            informGui(m_equipmentMessage);
            if (!m_event1Succeeded)
                m_startRecirculationMix2 = true;
            m_event2Succeeded = true;
            if (!m_penNoXXXXQuantityTooSmallMix2 && m_activeFeedingPenData != null)
                checkDistributionTime(m_activeFeedingPenData, m_distributionStartTime, m_feedingMix2Done, m_calculatedDistributionTimeInSec, PIPE_MIX_NUMBER.MIX_2);
            m_penNoXXXXQuantityTooSmallMix2 = false;
        }

        /// <summary>
        /// Every intake here targets m_scale with the line's mix and gets the quantity in two
        /// positions.
        /// </summary>
        private IntakeParam createIntakeParam(int componentId, int alternativeComponentId, double quantity)
        {
            return new IntakeParam(m_scale.Id, m_programLine.DigitalAgitatorSpeed, m_programLine.AnalogAgitatorSpeed, componentId, alternativeComponentId,
                PREPARATIONTYPE.NONE, quantity, false, null, false, 0, quantity, ProcessControllerHolder.Instance.ThisMachine.Id, m_scale.Id,
                m_mixId, 0, m_persistentProgramLineState, INTAKE_COMPONENT_CALLED_BY.ProgramProcessUsingStandardPath,
                m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, 0);
        }

        /// <summary>
        /// Residue free / batch change: the shove component (the alternative when the first is
        /// missing) is taken into the emptied scale to push the feed out of the pipes, then the
        /// additive, and the distribution goes on.
        /// </summary>
        private void componentIntake()
        {
            // When the program line is not a FeedDistribution, there is no alternative shove
            // component and no additive.
            FeedDistribution feedDistribution = m_programLine as FeedDistribution;
            // With a feeding sequence stack, the shove amount comes from
            // calculateResidueFreeShoveComponentIntakeAmount; otherwise it is what the pens still
            // have to get.
            double quantity = m_feedingSeqStack != null && m_feedingSeqStack.Count > 0 ? calculateResidueFreeShoveComponentIntakeAmount()
                : getRemainingDistributionAmount(m_allFeedingPenDataAL, 0);
            LogToFile.Instance.logALineToFile("Distribution - shove component " + m_shoveComponentId + " intake : " + quantity + " kg", true);
            stateChanged(DISTRIBUTION_STATE.COMPONENT_INTAKE);
            // With no quantity or no shove component the intake is skipped, but the chain still
            // goes on to the additive step.
            if (quantity > 0 && m_shoveComponentId > 0)
            {
                // An existing intake executor is reused, so resumeExecuting acts on the same one.
                componentIntakeExec_BW = componentIntakeExec_BW != null ? componentIntakeExec_BW : new ComponentIntakeExec_BW();
                componentIntakeExec_BW.execute(createIntakeParam(m_shoveComponentId, feedDistribution != null ? feedDistribution.AlternativeShoveComponentNo : 0, quantity));
            }
            shoveComponentIntakeDone();
        }

        private void shoveComponentIntakeDone()
        {
            if (!m_shouldBeRunning)
                throw new StopProgramLineException("m_shouldBeRunning == false");
            FeedDistribution feedDistribution = m_programLine as FeedDistribution;
            // The additive is taken in only when both its number and its amount are positive.
            if (feedDistribution != null && feedDistribution.AdditiveShoveComponentNo > 0 && feedDistribution.AdditiveShoveComponentAmount > 0)
            {
                stateChanged(DISTRIBUTION_STATE.ADDITIVE_INTAKE);
                componentIntakeExec_BW = componentIntakeExec_BW != null ? componentIntakeExec_BW : new ComponentIntakeExec_BW();
                componentIntakeExec_BW.execute(createIntakeParam(feedDistribution.AdditiveShoveComponentNo, 0, feedDistribution.AdditiveShoveComponentAmount));
            }
            additiveIntakeDone();
        }

        /// <summary>
        /// After the intakes the scale weight is the start of the shove batch (Double13); the
        /// distribution continues where it stopped.
        /// </summary>
        private void additiveIntakeDone()
        {
            if (!m_shouldBeRunning)
                throw new StopProgramLineException("m_shouldBeRunning == false");
            // ComponentIntakeDone being true lifts feedPen's MinInTank limit for the rest of the
            // run.
            m_intakeOfComponentDone = true;
            ComponentIntakeDone = true;
            m_readyForResidueFreeComponentIntake = false;
            ReadyForComponentIntake = false;
            // Double13 keeps the scale weight after both intakes as the start of the shove batch.
            m_persistentProgramLineState.Double13 = m_scale.ActualContentKg;
            savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
            // Batch change goes on through startDistributionToPens; every other type goes on
            // through the residue free path.
            if (m_distributionType == DISTRIBUTION_TYPE.Change_batch)
                startDistributionToPens();
            else
                startDistributionToPensResidueFree();
        }

        /// <summary>
        /// Resumes the interrupted shove intake, then goes on with the additive step.
        /// </summary>
        private void resumeIntake()
        {
            componentIntakeExec_BW = componentIntakeExec_BW != null ? componentIntakeExec_BW : new ComponentIntakeExec_BW();
            componentIntakeExec_BW.resumeExecuting();
            shoveComponentIntakeDone();
        }

        /// <summary>
        /// Resumes the interrupted additive intake, then continues the distribution.
        /// </summary>
        private void resumeAdditiveIntake()
        {
            componentIntakeExec_BW = componentIntakeExec_BW != null ? componentIntakeExec_BW : new ComponentIntakeExec_BW();
            componentIntakeExec_BW.resumeExecuting();
            additiveIntakeDone();
        }
    }
}

/*
 * Works out how much each pen gets, feeds the pens one at a time by waiting for a scale to drop to
 * a threshold, books each feeding, and turns the scale drops into liters for the pipe contents.
 * createFeedingPenDataObjects builds the pen list. feedPen feeds one pen and then calls
 * registerFeedingToPen, unless the feed scale has to hand over to the shove scale. The persistent
 * program line state carries a pen across stops and setpoint changes: Double11 holds the scale
 * weight at the pen's start, Double12 the kg the pen has already received, Int8 the last pen
 * booked and Int9 the next pen. setpointChanged rebuilds the threshold from these same values.
 */
using System;
using System.Collections;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ResidueFreeFeeding_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
        /// <summary>
        /// One FeedingPenData per pen, in the given order, with the pen's amount (one mix, or the
        /// pen's curve mixes for mixture feeding). The pen gets the amount as
        /// DistributionQuantityKg and valveStatus, and is stored; pens with nothing to get are
        /// stored with 0 and left out.
        /// </summary>
        private ArrayList createFeedingPenDataObjects(ArrayList pensAL, DISTRIBUTION_TYPE distributionType, int distributionNo,
            int maximumDistributionforPen, int mixId, int distributionPctOfDailyQuantity, RESIDUAL_QUANTITY_PRIORITY residualQuantityPriority,
            FEEDINGVALVE_STATUS valveStatus)
        {
            ArrayList feedingPenDataAL = new ArrayList();
            foreach (Pen pen in pensAL)
            {
                // Each pen is cloned, so the amount and valve status are set on the clone and
                // stored from it, and the caller's Pen objects stay unchanged.
                Pen penClone = pen.clone();
                FeedingPenData feedingPenData = new FeedingPenData(penClone);
                double amount, fullAmount;
                // For MP component distributions, MPCalcTotalPenAmountInKg is called twice: once
                // with no maximum and 100 % to get the pen's full amount, and once with the real
                // maximum and percentage to get this distribution's amount. The second call also
                // yields the two mix percentages.
                if (distributionType == DISTRIBUTION_TYPE.MP_COMPONENT || distributionType == DISTRIBUTION_TYPE.MPCOMPONENTINTAKE_INIT)
                {
                    Mixes mix;
                    int percent1, percent2, mix1Id, mix2Id;
                    fullAmount = MixFunctions.Instance.MPCalcTotalPenAmountInKg(penClone.Id, penClone.Id, 0, 100.0, out mix, out percent1, out percent2, out mix1Id, out mix2Id, true);
                    amount = MixFunctions.Instance.MPCalcTotalPenAmountInKg(penClone.Id, penClone.Id, maximumDistributionforPen, distributionPctOfDailyQuantity,
                        out mix, out percent1, out percent2, out mix1Id, out mix2Id, true);
                    feedingPenData.Mix1Percent = percent1;
                    feedingPenData.Mix2Percent = percent2;
                }
                else
                {
                    // For a single mix, separate calls give the full amount and this
                    // distribution's share, and the pen takes 100 % of that one mix.
                    fullAmount = MixFunctions.Instance.calcPenAmountInKg(penClone, distributionNo, mixId);
                    amount = MixFunctions.Instance.calcMixtureQuantity(penClone.Id, penClone.Id, distributionNo, maximumDistributionforPen, mixId,
                        distributionPctOfDailyQuantity, true);
                    feedingPenData.Mix1Percent = 100;
                }
                // A negative amount is stored as 0. The clone is saved before the check below, so
                // a pen that gets nothing still has its status and a 0 quantity written to the
                // database.
                penClone.DistributionQuantityKg = Math.Max(0, amount);
                penClone.ValveStatus = valveStatus;
                savePenCloneToDataBase(penClone);
                if (penClone.DistributionQuantityKg <= 0)
                    continue;
                feedingPenData.Pen100ProcentDistributionAmountInKg = fullAmount;
                feedingPenData.FeedingDistributionInProcentOfDailyQuantity = distributionPctOfDailyQuantity;
                feedingPenData.MaxFeedingDistributionInProcentOfDailyQuantity = maximumDistributionforPen;
                Result valveResult = FeedingValveHolder.Instance.getFeedingValve(penClone.FeedingValve_Id);
                if (!valveResult.Succeed)
                    throw new GetObjectFailedException("getFeedingValve with id : " + penClone.FeedingValve_Id + " failed");
                feedingPenData.FeedingValveToPen = (FeedingValve)valveResult.EntityObject;
                feedingPenDataAL.Add(feedingPenData);
                // residualQuantityPriority is used only in this log line.
                LogToFile.Instance.logALineToFile("ResidueFreeFeeding - pen " + penClone.Id + " : " + penClone.DistributionQuantityKg + " kg (" + residualQuantityPriority + ")", true);
            }
            return feedingPenDataAL;
        }

        /// <summary>
        /// Scale kg per kg of feed in the pens: 1 on the feed scale; on the shove scale the shove
        /// mixture pushes the feed out of the pipe volume for volume.
        /// </summary>
        private double ScaleKgPerFeedKg
        {
            get
            {
                // Example: with a shove mixture of 1.0 kg/l and feed of 1.05 kg/l, 1 kg of feed
                // takes 0.952 l, which the shove scale loses as 0.952 kg, so the factor is 1.0 /
                // 1.05. Before the switch, or when either density is missing, the factor stays 1.
                if (!SwitchedToShoveScaleDone || ShoveMixtureDensity <= 0 || FeedMixtureDensity <= 0)
                    return 1.0;
                return ShoveMixtureDensity / FeedMixtureDensity;
            }
        }

        /// <summary>
        /// Feeds one pen from m_scale. On the feed scale, once what the pens still get
        /// (remainingFeedAmountKg) is no more than the feed in the pipe, the scale stops after
        /// delivering the difference and the shove scale is asked for; the pen then stays in the
        /// lists with the fed part kept in Double12.
        /// </summary>
        private void feedPen(FeedingPenData feedingPenData, Pipe pipe, double remainingFeedAmountKg, double feedAmountInPipeInLiters)
        {
            Pen pen = feedingPenData.Pen;
            FeedingValve feedingValve = feedingPenData.FeedingValveToPen;
            LogToFile.Instance.logALineToFile("ResidueFreeFeeding - Start distribution to pen : " + pen.Id, true);
            // Every pen works with event id 1; clearEventOnCan releases the event once the pen is
            // done, so the next pen can use it again.
            m_eventId = 1;
            m_pauseTimeBetweenFeedingValve = 0;
            m_correction = 0;
            m_activeFeedingPenData = feedingPenData;
            m_penNoXXXXQuantityTooSmall = false;
            // The pipe's correction applies only to the first pen of the run, when no pen has been
            // fed yet; later pens start with a correction of 0.
            if (m_lastFeedingPenData == null)
            {
                if (pipe.SignForCorrection == '+')
                    m_correction = pipe.CorrectionOnFirstFeedValveKg;
                else if (pipe.SignForCorrection == '-')
                    m_correction = -pipe.CorrectionOnFirstFeedValveKg;
            }
            // Storing the start weight lets setpointChanged rebuild this pen's threshold while the
            // loop below is waiting.
            m_persistentProgramLineState.Double11 = m_scale.ActualContentKg;
            savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);

            double factor = ScaleKgPerFeedKg;
            double startWeight = m_scale.ActualContentKg - m_correction;
            double afterflow = feedingValve.AfterflowInKg;
            // Double12 is what the pen already received before a stop or a scale switch, so only
            // the remainder is fed now.
            double amount = pen.DistributionQuantityKg - m_persistentProgramLineState.Double12;
            m_setpoint = pen.DistributionQuantityKg;
            // Example: scale at 800 kg, no correction, pen set to 50 kg with nothing in Double12,
            // afterflow 2 kg and factor 1 give 800 − 48 = 752 kg. The scale stops there, and the 2
            // kg of afterflow make up the rest.
            double threshold = startWeight - (amount - afterflow) * factor;
            bool switchToShoveScale = false;
            if (!SwitchedToShoveScaleDone)
            {
                // Example: 120 kg still due and 80 l in the pipe at 1.0 kg/l leave 40 kg for the
                // feed scale. A pen due 50 kg then gets a threshold of startWeight − 40, with no
                // afterflow deducted, and is finished after the switch. If the pipe holds more
                // than is still due, the threshold equals startWeight.
                double mainScaleLeft = remainingFeedAmountKg - feedAmountInPipeInLiters * FeedMixtureDensity;
                if (mainScaleLeft < amount)
                {
                    threshold = startWeight - Math.Max(0, mainScaleLeft);
                    switchToShoveScale = true;
                }
            }

            if (pen.Section_Id > 0)
            {
                Result res = SectionHolder.Instance.getSection(pen.Section_Id);
                if (!res.Succeed)
                    throw new GetObjectFailedException("Get section with id : " + pen.Section_Id + " failed");
                // Only pens in a section get a pause; the others keep 0.
                m_pauseTimeBetweenFeedingValve = ((Section)res.EntityObject).PauseTimeBetweenPens;
            }

            // The first pen has no previous valve, so null is passed.
            changeFeedingValve(m_lastFeedingPenData != null ? m_lastFeedingPenData.FeedingValveToPen : null, feedingValve);
            EntityUpdater.Instance.setWantedFlowRateToScaleAnalogPump(m_scale.Id, pipe.FeedDistributionRate, feedingValve.AnalogPumpeSpeedMix1);
            FlowRateMonitor flowRateMonitor = new FlowRateMonitor(m_scale, pen.Id, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, m_programLine.Type);
            // The monitor and the wanted flow rate are undone on both ways out of the loop: the
            // normal end and a stop.
            flowRateMonitor.start();
            m_equipmentMessage.FeedingValveActive = true;
            informGui(m_equipmentMessage);

            // The close is tied to m_eventId, the same id the threshold below is set with.
            closeFeedingValveAtEvent(feedingValve, m_eventId);
            // Cleared just before the threshold goes out, so a value left over from the previous
            // pen cannot end this loop.
            m_thresholdReached = false;
            setThresholdToScale(m_scale, threshold, m_eventId);

            DateTime lastMessage = DateTime.MinValue;
            // Polls every 100 ms. m_thresholdReached is set outside this loop, for example by
            // setpointChanged when the scale has already passed a new threshold.
            while (!m_thresholdReached)
            {
                if (!m_shouldBeRunning)
                {
                    // On a stop, the part already fed, converted to feed kg, is added to Double12
                    // and saved, so after a restart the pen is fed only the remainder.
                    m_persistentProgramLineState.Double12 += (startWeight - m_scale.ActualContentKg) / factor;
                    savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                    EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(m_scale.Id);
                    flowRateMonitor.stop();
                    throw new StopProgramLineException("m_shouldBeRunning == false");
                }
                // The GUI gets at most one progress message per second. The actual value shown is
                // this run's drop in feed kg plus what Double12 already held.
                if (DateTime.Now.Subtract(lastMessage).TotalSeconds >= 1)
                {
                    sendDistributionMessage(m_scale.Id, pen.Id, (int)pen.DistributionQuantityKg,
                        (int)((startWeight - m_scale.ActualContentKg) / factor + m_persistentProgramLineState.Double12), pen.Section_Id, afterflow, 0, 0, 0);
                    lastMessage = DateTime.Now;
                }
                KeepPumpMix1Running = true;
                Thread.Sleep(100);
            }
            EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(m_scale.Id);
            flowRateMonitor.stop();
            clearEventOnCan(m_eventId);
            // The next pen sees this one as the previous pen: it gets no first-pen correction, and
            // changeFeedingValve switches over from this valve.
            m_lastFeedingPenData = feedingPenData;

            if (switchToShoveScale)
            {
                // No factor is applied here, because the switch is only chosen while on the feed
                // scale, where the factor is 1. The pen is not booked yet; its fed part waits in
                // Double12 until the shove scale finishes it.
                m_persistentProgramLineState.Double12 += startWeight - m_scale.ActualContentKg;
                FeedingAmountPushedOnPipeInLiters = feedAmountInPipeInLiters;
                m_readyToSwitchToShoveScale = true;
                savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                return;
            }

            // Pauses, then books the pen from the drop between startWeight and the current scale
            // weight.
            performPauseBetweenFeedingValves(m_pauseBetweenFeedingValves, m_scale, pipe, m_pauseTimeBetweenFeedingValve);
            registerFeedingToPen(pen, pipe, startWeight, m_scale.ActualContentKg, afterflow, m_correction, feedingPenData.Pen100ProcentDistributionAmountInKg);
        }

        /// <summary>
        /// Books what the scale drop (in feed kg) plus Double12 and the afterflow gave the pen, from
        /// the feed scale's batch, and moves Int9 on to the next pen.
        /// </summary>
        private void registerFeedingToPen(Pen pen, Pipe pipe, double scaleWeightBeforeDistribution, double scaleWeightAfterDistribution,
            double afterflow, double correction, double pen100ProcentDistributionAmountInKg)
        {
            // Example: a 48 kg drop on the feed scale with nothing in Double12 gives 48 kg
            // distributed; adding 2 kg of afterflow makes 50 kg dispensed. The value is clamped at
            // 0, so a rising scale books nothing negative.
            double quantityDistributionKG = Math.Max(0, (scaleWeightBeforeDistribution - scaleWeightAfterDistribution) / ScaleKgPerFeedKg
                + m_persistentProgramLineState.Double12);
            double quantityDispencedKG = quantityDistributionKG;
            // Afterflow is left out only when there is a pause and the mode is
            // BALANCE_BETWEEN_TANK.
            if (m_pauseTimeBetweenFeedingValve <= 0 || m_pauseBetweenFeedingValves != PAUSE_BETWEEN_FEEDINGVALVES.BALANCE_BETWEEN_TANK)
                quantityDispencedKG += afterflow;
            LogToFile.Instance.logALineToFile("ResidueFreeFeeding - Feed to pen " + pen.Id + " with afterflow : " + quantityDispencedKG + " (pipe " + pipe.Id + ")", true);

            Scale feedScale = (Scale)ScaleHolder.Instance.getScale(m_programLine.ScaleId).EntityObject;
            LogEvent le = new LogEvent();
            // Scales that do not log per feeding pass an empty LogEvent to the booking.
            if (feedScale.LogLinePer == (int)SCALE_LOGLINEPER.FEED)
            {
                le = new LogEvent(LOGEVENT_ENTRY_TYPE.DISTR_DONE_PEN, LOGEVENT_LOG_GROUP.PERIODE_PROGRAM, feedScale.Id, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, m_scale.ActualContentKg);
                le.Int1 = pen.Id;
                le.Int2 = m_mixId;
                le.Double1 = Math.Round(quantityDistributionKG, 1);
                le.Double3 = Math.Round(afterflow, 1);
            }

            // The pen's planned amount is kept for the booking, while the clone carries what was
            // actually dispensed.
            double plannedKg = pen.DistributionQuantityKg;
            Pen p = pen.clone();
            p.DistributionQuantityKg = quantityDispencedKG;
            double percentOfDailyQuantity = 0;
            // Only pens with a + or − deviation get a percentage; the others are booked with 0.
            // Example: 30 % stored, with 50 kg dispensed out of a 200 kg full amount, gives 0.30 +
            // 0.25 = 0.55, stored as 55.
            if (p.Deviation == '+' || p.Deviation == '-')
                percentOfDailyQuantity = p.PercentOfMaxDailyQuantity / 100.0
                    + (pen100ProcentDistributionAmountInKg > 0 ? quantityDispencedKG / pen100ProcentDistributionAmountInKg : 0);
            p.PercentOfMaxDailyQuantity = percentOfDailyQuantity * 100.0;
            if (p.Section_Id > 0)
            {
                Section section = (Section)SectionHolder.Instance.getSection(p.Section_Id).EntityObject;
                // Sections that sum in another unit convert the kg through the feed scale's batch.
                // A missing section, or one that sums in kg, adds kg. Pens without a section get
                // no summation.
                if (section != null && section.SummationUnit != SECTION_SUMMATION_UNIT.KG)
                    p.Summation += MixFunctions.Instance.convertAmountIntoUnitFromCachedComponentValues(quantityDispencedKG, feedScale.ActualContentBatch, section.SummationUnit);
                else
                    p.Summation += quantityDispencedKG;
            }
            // The booked pen's valve status goes back to NEVER_USED.
            p.ValveStatus = FEEDINGVALVE_STATUS.NEVER_USED;

            // Int9 keeps its old value when this is the last pen on the pipe. Double12 is reset
            // because the pen is now fully booked, and the state is saved together with the
            // feeding.
            FeedingPenData next = getNextFeedingPenData(m_feedingPenDataOnPipeAL, pen);
            if (next != null)
                m_persistentProgramLineState.Int9 = next.Pen.Id;
            m_persistentProgramLineState.Double12 = 0;
            m_persistentProgramLineState.Int8 = pen.Id;
            if (!BatchHolder.Instance.registerFeeding(p, feedScale, le, m_persistentProgramLineState, correction, 0, plannedKg).Succeed)
                throw new DatabaseErrorException("registerFeeding failed");
            m_penNoXXXXQuantityTooSmall = false;
            LogToFile.Instance.logALineToFile("ResidueFreeFeeding - Distribution to pen : " + pen.Id + " done", true);
        }

        /// <summary>
        /// A new setpoint (kg for the active pen) moves the scale threshold; one the scale has
        /// already passed ends the pen at once.
        /// </summary>
        private void setpointChanged()
        {
            try
            {
                FeedingPenData active = m_activeFeedingPenData;
                // Ignored when no pen is active or its threshold has already been reached.
                if (active != null && !m_thresholdReached)
                {
                    // Same formula as in feedPen, rebuilt from the start weight saved in Double11,
                    // so a mid-pen change still counts what Double12 holds. Example: start at 800
                    // kg, new setpoint 40 kg, afterflow 2 kg and factor 1 give 762 kg; if the
                    // scale already reads 760 kg, the pen ends at once.
                    double threshold = m_persistentProgramLineState.Double11 - m_correction
                        - (m_setpoint - m_persistentProgramLineState.Double12 - active.FeedingValveToPen.AfterflowInKg) * ScaleKgPerFeedKg;
                    setThresholdToScale(m_scale, threshold, m_eventId);
                    if (m_scale.ActualContentKg <= threshold)
                        m_thresholdReached = true;
                    LogToFile.Instance.logALineToFile("ResidueFreeFeeding - setpoint of pen " + active.Pen.Id + " changed to " + m_setpoint + " kg", true);
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
            finally
            {
                // Errors above are only logged. The flag is still cleared under m_setpointLock, so
                // a later setpoint change can run.
                lock (m_setpointLock)
                {
                    m_changingSetpoint = false;
                }
            }
        }

        /// <summary>
        /// After feeding the pipes hold what was pushed onto them: the feed batch (the liters the
        /// feed scale delivered) and, once switched, the shove batch behind it.
        /// </summary>
        private void regNewPipeContentsAfterFeeding()
        {
            Scale feedScale = (Scale)ScaleHolder.Instance.getScale(m_programLine.ScaleId).EntityObject;
            Scale shoveScale = (Scale)ScaleHolder.Instance.getScale(m_programLine.SecondaryScaleId).EntityObject;
            // A missing density counts as 1 kg/l, so kg are taken as liters.
            double feedDensity = FeedMixtureDensity > 0 ? FeedMixtureDensity : 1.0;
            double shoveDensity = ShoveMixtureDensity > 0 ? ShoveMixtureDensity : 1.0;
            double feedLiters, shoveLiters = 0;
            // After a switch, the feed liters come from the stored value and the shove liters from
            // the shove scale's drop since ShoveScaleStartWeightInKg. Otherwise only the feed
            // scale's drop since ScaleWeightAtFeedingStartInKg counts; for example, 800 kg down to
            // 590 kg at 1.05 kg/l gives 200 l.
            if (SwitchedToShoveScaleDone)
            {
                feedLiters = FeedAmountBeforeSwitchedToShoveScaleInLiters;
                shoveLiters = Math.Max(0, (ShoveScaleStartWeightInKg - shoveScale.ActualContentKg) / shoveDensity);
            }
            else
                feedLiters = Math.Max(0, (ScaleWeightAtFeedingStartInKg - feedScale.ActualContentKg) / feedDensity);

            ArrayList remainsOnPipeBatches;
            ArrayList pushedOutBatches;
            PipeContents_BC.Instance.postFeedingOnLinkedPipeAlgorithm(shoveScale.ActualContentBatch.BatchNo, shoveLiters, FeedingFromBatchNo, feedLiters,
                LastPipeInOperation, out remainsOnPipeBatches, out pushedOutBatches, feedScale.Id, feedDensity, shoveDensity);
            // Batches pushed off the pipe get their average analysis values before they are
            // registered.
            foreach (Batch batch in pushedOutBatches)
                MixFunctions.Instance.calcAverageAnalysisValuesForBatch(batch);
            // The persistent state is passed as a clone.
            if (!BatchHolder.Instance.regNewBatchOnPipe(feedScale.ActualContentBatch, remainsOnPipeBatches, pushedOutBatches, 0, new LogEvent(), m_persistentProgramLineState.clone()).Succeed)
                throw new DatabaseErrorException("regNewBatchOnPipe failed");
        }
    }
}

/*
 * Pushes a new batch of mixture from a scale onto a chain of pipes until a weight threshold is
 * reached, then records the new pipe batch. It first works out how many liters to push. If that
 * push will also feed, the first scale stops at its threshold, the delivered part is recorded, and
 * the method calls itself on the secondary scale for the rest. Flags, amounts and a transfer id
 * are saved to the persistent program-line state between steps, so a restarted run can continue a
 * part-done change. Waiting is a 100 ms polling loop that ends when m_thresholdReached becomes
 * true or when an exception is thrown.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ResidueFreeFeeding_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
        /// <summary>
        /// Blocks the calling thread until the push ends. It throws StopProgramLineException on a
        /// hard alarm or when m_shouldBeRunning goes false. It throws DatabaseErrorException when a
        /// registration fails. pipesAL must hold at least one Pipe, because the lowest-Id and
        /// highest-Id pipes found below are dereferenced without a null check. On the feeding path
        /// the method calls itself once with the secondary scale, and that inner call ends the
        /// whole change.
        /// </summary>
        private void changeBatchOnPipes(Scale scale, ArrayList pipesAL, bool firstSeq)
        {
            // Cleared at the start and set true again only at the end of the non-feeding branch,
            // so it stays false while any part of the change is in progress.
            PipeReadyForFeeding = false;

            stateChanged(DISTRIBUTION_STATE.PIPES_CHANGE_BATCH_ON_PIPE);

            /*Declare important variables*/
            bool feedingDoneInThisChangeBatchOnPipe = false;
            double totalChangeBatchOnPipeAmountInLiters = 0;
            Pipe lastPipe = null;
            Pipe firstPipeInOp = null;

            /*Find first and last pipe in operations*/
            foreach (Pipe pipe in pipesAL)
            {
                // One pass keeps the pipe with the lowest Id in firstPipeInOp and the pipe with
                // the highest Id in lastPipe. For Ids 4, 2 and 7, firstPipeInOp is pipe 2 and
                // lastPipe is pipe 7. With one pipe, both refer to it.
                if (firstPipeInOp == null || firstPipeInOp.Id > pipe.Id)
                {
                    firstPipeInOp = pipe;
                }
                if (lastPipe == null || lastPipe.Id < pipe.Id)
                {
                    lastPipe = pipe;
                }
            }

            // Safety margins, and later the slow-down threshold and feed rates, come from the
            // highest-Id pipe. LastPipeInOperation is given the lowest Id.
            preSafetyMarginInLiters = lastPipe.PreSafetyMargin;
            postSafetyMarginInLiters = lastPipe.PostSafetyMargin;
            LastPipeInOperation = firstPipeInOp.Id;

            // On a restart, including the recursive call after the switch to the secondary scale,
            // the amount is the remainder saved before. The volume calculation and the hard-alarm
            // check below are then skipped.
            if (RestartChangeBatchOnPipe)
            {
                totalChangeBatchOnPipeAmountInLiters = RemainingChangeBatchOnPipeAmountInLiters;
            }
            else
            {

                /*  Calculate the amount in liters for change batch that is required
                 *  prePipeBufferVolume
                 *  postPipeBufferVolume
                 *  pipe plug
                 *  flowVolume
                 *  recircIn
                 *  recircOut
                */

                Pipe tempPipe1 = firstPipeInOp;
                // Starts with the full pipe and flow volume of the lowest-Id pipe. It then walks
                // back through PrevPipeId, adding each earlier pipe's flow volume, and also its
                // recirculation and pipe volume when that pipe is linked.
                double totalPipeVolumeInLiters = tempPipe1.PipeVolume + tempPipe1.FlowVolume;

                while (tempPipe1.PrevPipeId > 0)
                {
                    // The walk stops at the first pipe whose PrevPipeId is zero or negative. A
                    // cycle in the PrevPipeId links would keep this loop running.
                    tempPipe1 = (Pipe)PipeHolder.Instance.getPipe(tempPipe1.PrevPipeId).EntityObject;
                    totalPipeVolumeInLiters += tempPipe1.FlowVolume;

                    if (tempPipe1.LinkedPipe)
                    {
                        totalPipeVolumeInLiters += tempPipe1.RecirculationVolume + tempPipe1.PipeVolume;
                    }
                }

                // Example: first pipe 100 L + 20 L flow, one earlier unlinked pipe with 10 L flow
                // gives 130 L. With a pre margin of 15 L, 5 L already in the pipe and nothing
                // pushed before the switch, 130 + 15 − 5 − 0 = 140 L.
                totalChangeBatchOnPipeAmountInLiters = totalPipeVolumeInLiters + preSafetyMarginInLiters - FeedAmountInPipeInLiters;
                totalChangeBatchOnPipeAmountInLiters -= AmountPushedOnPipeBeforeSwitchedToShoveScaleInLiters;

                

                // After the switch, the check uses m_scale, which is the secondary scale by then.
                // Example: 500 kg content, MinInTank 100,
                // LEGAL_CHANGE_BATCH_AMOUNT_BELOW_MININTANK 10 gives 410 kg usable. 140 L × 1.1 =
                // 154 kg fits, so no alarm is raised.
                if (SwitchedToShoveScaleDone)
                {
                    //check if scale remaining amount + change batch liters is < Min in tank - 10 kg if in liters -> create hard alarm
                    if ((m_scale.ActualContentKg - (m_scale.MinInTank - LEGAL_CHANGE_BATCH_AMOUNT_BELOW_MININTANK)) < (totalChangeBatchOnPipeAmountInLiters * ShoveMixtureDensity))
                    {
                        AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                                                                                 HARD_ALARM_TYPE.FATAL_ERROR,
                                                                                 HARD_ALARM_DESCRIPTION.FEEDER_IN_WET_WITH_10KG_MINTANK_UNDER_MINV,
                                                                                 scale.Id, //radId
                                                                                 HARD_ALARM_STATUS.UN_ACK,
                                                                                 ProgramClock.Instance.getTime(),
                                                                                 Clock.Instance.getTime(),
                                                                                 0,
                                                                                 scale.Id,
                                                                                 Convert.ToInt32((totalChangeBatchOnPipeAmountInLiters * ShoveMixtureDensity)), 0, 0, 0, 0));

                        // The hard alarm carries the required kilograms, rounded by
                        // Convert.ToInt32, and the scale id. The program line is then stopped.
                        throw new StopProgramLineException("Hardalarm created!");
                    }
                }

                else
                {

                    // Builds the kilograms still to be fed: the post-safety margin, plus the
                    // pre-safety margin only when the pipe holds no feed yet, plus each pen's
                    // distribution quantity.
                    double remainingFeedingAmountKg = postSafetyMarginInLiters * FeedMixtureDensity;

                    if (FeedAmountInPipeInLiters == 0)
                    {
                        remainingFeedingAmountKg += preSafetyMarginInLiters * FeedMixtureDensity;
                    }

                    foreach (FeedingPenData feedingPenDataOnPipe in m_allFeedingPenDataAL)
                    {
                        remainingFeedingAmountKg += feedingPenDataOnPipe.Pen.DistributionQuantityKg;
                    }

                    // The clone is consumed item by item, so m_remainingFeedingSequencesAL keeps
                    // its items.
                    ArrayList tempFeedingSequencesAL = (ArrayList)m_remainingFeedingSequencesAL.Clone();
                    FeedingSequence feedingSequence = null;

                    double sumRequiredPipeVol = 0;
                    double pipeVolToAdd = 0;
                    double pipeVolPerSeq = 0;
                    // Sequences are taken from the end of the list backwards. sumRequiredPipeVol
                    // holds the kilograms already accounted for by later sequences.
                    while (tempFeedingSequencesAL.Count > 0)
                    {
                        pipeVolPerSeq = 0;
                        feedingSequence = (FeedingSequence)tempFeedingSequencesAL[tempFeedingSequencesAL.Count - 1];
                        tempFeedingSequencesAL.RemoveAt(tempFeedingSequencesAL.Count - 1);

                        // A sequence adds the part of its pipe volume, in kg, not covered by later
                        // sequences or by its own feeding. Example at density 1: the last sequence
                        // has 200 kg of pipe and 150 kg of feed, so it adds 50 and the sum becomes
                        // 200. An earlier sequence has 300 kg of pipe and 80 kg of feed: 300 − 200
                        // = 100 > 80, so it adds 20. The total added is 70 kg.
                        if (feedingSequence.TotalPipeVolInLiters * FeedMixtureDensity - sumRequiredPipeVol > feedingSequence.TotalFeedingAmountInKg)
                        {
                            pipeVolPerSeq = (feedingSequence.TotalPipeVolInLiters * FeedMixtureDensity) - sumRequiredPipeVol - feedingSequence.TotalFeedingAmountInKg;
                            pipeVolToAdd += pipeVolPerSeq;
                        }
                        sumRequiredPipeVol += feedingSequence.TotalFeedingAmountInKg + pipeVolPerSeq;
                    }
                    remainingFeedingAmountKg += pipeVolToAdd;

                    // Stored before the two reductions below. After the first scale stops, the
                    // remainder for the secondary scale is taken from this unreduced value.
                    CalculatedChangeBatchOnPipeAmountInLiters = totalChangeBatchOnPipeAmountInLiters;
                    LogToFile.Instance.logALineToFile("CalculatedChangeBatchOnPipeAmountInLiters : " + CalculatedChangeBatchOnPipeAmountInLiters, true);
                    LogToFile.Instance.logALineToFile("totalChangeBatchOnPipeAmountInLiters * FeedMixtureDensity: " + (totalChangeBatchOnPipeAmountInLiters * FeedMixtureDensity), true);
                    LogToFile.Instance.logALineToFile("FeedAmountInPipeInLiters: " + FeedAmountInPipeInLiters, true);
                    LogToFile.Instance.logALineToFile("remainingFeedingAmountKg: " + remainingFeedingAmountKg, true);

                    //Check if change batch on pipe should contain feeding also (i.e not feeding process = is only creating a new batch on the pipes)
                    //If it should then adjust the change batch amount in liters

                    if (totalChangeBatchOnPipeAmountInLiters * FeedMixtureDensity > (remainingFeedingAmountKg - (FeedAmountInPipeInLiters * FeedMixtureDensity)))
                    {
                        LogToFile.Instance.logALineToFile("Change amount", true);

                        totalChangeBatchOnPipeAmountInLiters = (remainingFeedingAmountKg / FeedMixtureDensity) - FeedAmountInPipeInLiters;

                        LogToFile.Instance.logALineToFile("NEW totalChangeBatchOnPipeAmountInLiters: " + totalChangeBatchOnPipeAmountInLiters, true);
                        feedingDoneInThisChangeBatchOnPipe = true;
                    }

                    //Check that it does not go below min in tank if change batch on pipe since it is feeding process, (alarms should still be triggered if this occurs)
                    if (scale.ActualContentKg - (totalChangeBatchOnPipeAmountInLiters * FeedMixtureDensity) < (scale.MinInTank - LEGAL_CHANGE_BATCH_AMOUNT_BELOW_MININTANK))
                    {
                        // Caps the amount at the scale content above MinInTank −
                        // LEGAL_CHANGE_BATCH_AMOUNT_BELOW_MININTANK, converted to liters. A capped
                        // push is also handled as feeding, so the rest continues on the secondary
                        // scale.
                        totalChangeBatchOnPipeAmountInLiters = (scale.ActualContentKg - (scale.MinInTank - LEGAL_CHANGE_BATCH_AMOUNT_BELOW_MININTANK)) / FeedMixtureDensity;
                        feedingDoneInThisChangeBatchOnPipe = true;
                    }
                }

            }

            // Only replaces ScaleStartWeightInKg when it is zero or less. A start weight saved
            // from an interrupted run is kept, and the threshold is still measured from it.
            double thresholdInLiters = preparePipesForChangeBatchOnPipe(scale, pipesAL, firstSeq);

            if (ScaleStartWeightInKg <= 0)
            {
                ScaleStartWeightInKg = thresholdInLiters;
            }

            // Saved before any equipment is commanded, so a restart can tell that a change batch
            // was under way.
            ChangeBatchOnPipeRunning = true;
            savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);

            double liveMixtureDensity = FeedMixtureDensity;

            if (SwitchedToShoveScaleDone)
            {
                liveMixtureDensity = ShoveMixtureDensity;
            }

            // Example: start weight 500 kg, 140 L at 1.1 kg/L gives a threshold of 500 − 154 = 346
            // kg on the scale.
            double thresholdInKg = (ScaleStartWeightInKg) - (totalChangeBatchOnPipeAmountInLiters * liveMixtureDensity);

            LogToFile.Instance.logALineToFile("@change batch on pipe thresholdInKg : " + thresholdInKg, true);
            // m_setpoint is the target weight in kg for this push and is sent to the GUI as an
            // int.
            m_setpoint = totalChangeBatchOnPipeAmountInLiters * liveMixtureDensity;

            /*Command the equipment that will be operated*/
            int eventID = scale.Id;

            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();

            // When feeding, the digital feed pump runs at standard speed and the analog pump gets
            // 0. Otherwise each pipe's recirculation valve and the selected buffer tank's flush
            // water valve are commanded false.
            if (feedingDoneInThisChangeBatchOnPipe)
            {
                msg = ScaleEquipment_BC.Instance.addDigitalFeedPump(scale.Id, FEED_PUMP_SPEED.STANDARD, msg);
                msg = ScaleEquipment_BC.Instance.addAnalogFeedPump(scale.Id, 0, msg);
            }
            else
            {
                foreach (Pipe pipe in pipesAL)
                {
                    msg = PipeEquipment_BC.Instance.addRecirculationValve(pipe.Id, false, msg);
                }

                //If shove can be used, use Shove buffer tank instead
                if (SwitchedToShoveScaleDone)
                {
                    msg = ScaleEquipment_BC.Instance.addScaleEquipment(m_programLine.ShoveTankBuffertankId, SCALE_DESCRIPTION.FLUSH_WATER_VALVE_OPEN, false, msg);
                }
                else
                {
                    msg = ScaleEquipment_BC.Instance.addScaleEquipment(m_programLine.FeedingTankBuffertankId, SCALE_DESCRIPTION.FLUSH_WATER_VALVE_OPEN, false, msg);
                }
            }

            // Every sub-message gets the scale id as its event id. The same id is passed to
            // setThresholdToScale just below.
            foreach (IODataMessage iomsg in msg.MessagesAL)
            {
                iomsg.EventID = eventID;
            }
            executeIOMsg(msg);

            // Cleared before the threshold is set up, so a true value left from an earlier run
            // cannot end the wait loop at once. This method never sets it to true.
            m_thresholdReached = false;
            /*Setup with setpoint on the correct scale*/
            setThresholdToScale(scale, thresholdInKg, eventID); //Setup on store which scale should use this setpoint


            /*Setup timer to check if rate never goes up if less than x kg missing*/
            ChangeBatchFlowRateMonitor changeBatchFlowRateMonitor = new ChangeBatchFlowRateMonitor(scale,
                                                                           0, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, ProgramLineType.FEEDING);
            // Stopped on both normal exits: in the stop branch inside the loop and after the loop
            // ends.
            changeBatchFlowRateMonitor.start();

            /*Idle wait*/
            DateTime lastGuiUpdateTime = DateTime.Now;
            DateTime pollTime = DateTime.Now;
            OperationMessage uiOpMsg = null;
            double missingAmount = lastPipe.ChangeFeedSpeedAtKgMissing;
            double currentWeightKg;
            // Polls every 100 ms. Inside the loop, the only ways out are m_thresholdReached
            // turning true or the StopProgramLineException below.
            while (!m_thresholdReached)
            {

                // Before throwing, it removes both wanted flow rates, stops the monitor, and stops
                // and releases any shut-off valve timer, so none of them stay active after the
                // stop.
                if (!m_shouldBeRunning)
                {
                    EntityUpdater.Instance.removeWantedFlowRateFromScale(scale.Id);
                    EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(scale.Id);
                    changeBatchFlowRateMonitor.stop();

                    if (m_openingShutOffValveTimer != null)
                    {
                        m_openingShutOffValveTimer.Stop();
                        m_openingShutOffValveTimer.Dispose();
                        m_openingShutOffValveTimer = null;
                    }
                    throw new StopProgramLineException("ShouldBeRunning == false");
                }

                // A one-shot request. Both wanted flow rates are set to 9.9, the analog one with
                // 100 as its third argument, and the flag is cleared so this runs once per
                // request.
                if (m_startAdjustingFlowSpeed)
                {
                    LogToFile.Instance.logALineToFile("Start adjusting flow speed (MAX)", true);

                    EntityUpdater.Instance.setWantedFlowRateToScale(scale.Id, 9.9);
                    EntityUpdater.Instance.setWantedFlowRateToScaleAnalogPump(scale.Id, 9.9, 100);

                    m_startAdjustingFlowSpeed = false;

                }

                pollTime = DateTime.Now;
                // Compares only the Second field of the clock, so the GUI is sent at most one
                // update per wall-clock second.
                if (pollTime.Second != lastGuiUpdateTime.Second)
                {
                    // The amount delivered so far, start weight minus current content. It is cast
                    // to int for the message.
                    currentWeightKg = ScaleStartWeightInKg - m_scale.ActualContentKg;
                    uiOpMsg = new OperationMessage(new DateTime(m_persistentProgramLineState.Long2), ProgramLineType.RESIDUE_FREE_FEEDING,
                                                       PROGRAMLINE_STATUS_MESSAGE.REGISTERING_BATCH_ON_SCALE,
                                                       m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber,
                                                       scale.Id, m_programLine.DigitalAgitatorSpeed, (int)m_setpoint, (int)currentWeightKg, 0);

                    informGui(uiOpMsg);
                    lastGuiUpdateTime = pollTime;
                }

                /*Change flow-speed at closer to the end*/
                if (!feedingDoneInThisChangeBatchOnPipe
                    && scale.ActualContentKg - thresholdInKg < missingAmount
                    && scale.FlowSetpoint != lastPipe.FeedDistributionRate) //Check so it's not already on Feed Rate...
                {

                    // Runs when this is not a feeding push and less than
                    // ChangeFeedSpeedAtKgMissing is left above the threshold. Example: threshold
                    // 346 kg and 20 kg gives a switch once the content drops below 366 kg. It then
                    // stops any shut-off valve opening and lowers the flow to the last pipe's feed
                    // rate.
                    if (m_openingShutOffValve == true)
                    {
                        if (m_openingShutOffValveTimer != null)
                        {
                            m_openingShutOffValveTimer.Stop();
                            stopShutOffValve();
                        }
                    }

                    // Clearing m_startAdjustingFlowSpeed here stops a pending max-speed request
                    // from raising the flow again after the slow-down. The FlowSetpoint test keeps
                    // the slow-down from being sent twice.
                    if (m_openingShutOffValveTimer != null)
                    {
                        m_openingShutOffValveTimer.Dispose();
                        m_openingShutOffValveTimer = null;
                        m_startAdjustingFlowSpeed = false;
                    }

                    LogToFile.Instance.logALineToFile("Change flow speed setpoint to feeding speed", true);
                    EntityUpdater.Instance.setWantedFlowRateToScale(scale.Id, lastPipe.FeedDistributionRate);
                    EntityUpdater.Instance.setWantedFlowRateToScaleAnalogPump(scale.Id, lastPipe.FeedDistributionRate, lastPipe.AnalogFeedPumpSpeed);
                }

                //wait for 100 ms
                System.Threading.Thread.Sleep(100);
            }

            // Normal exit: the monitor and both wanted flow rates are released before the batch
            // bookkeeping starts.
            changeBatchFlowRateMonitor.stop();
            EntityUpdater.Instance.removeWantedFlowRateFromScale(scale.Id);
            EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(scale.Id);

            // Feeding branch: only part of the change came from this scale. It is recorded here,
            // then the rest is pushed from the secondary scale.
            if (feedingDoneInThisChangeBatchOnPipe)
            {
                stopEquipmentForResidueFreeFeeding(scale, pipesAL);
                /******************************NEW, fixing change batches (requests) to new RFF scales when shove scale is used*/
                Scale changeBatchRFFScale = null;
                // The receiving buffer tank is chosen by which program-line scale m_scale is: the
                // feeding tank for ScaleId, the shove tank for SecondaryScaleId.
                if (m_scale.Id == m_programLine.ScaleId)
                {
                    changeBatchRFFScale = HolderFacade_BC.Instance.getScale(m_programLine.FeedingTankBuffertankId, m_programLine.BuffertankPcid);
                }
                else if (m_scale.Id == m_programLine.SecondaryScaleId)
                {
                    changeBatchRFFScale = HolderFacade_BC.Instance.getScale(m_programLine.ShoveTankBuffertankId, m_programLine.BuffertankPcid);
                }

                ArrayList batchConsistOfAL;
                ArrayList updatedFeedingBatchesAL;
                Batch pipeBatch;
                // Here the delivered kilograms go in the fourth argument and 0 in the second. The
                // non-feeding branch passes them the other way round.
                PipeContents_BC.Instance.postChangeBatchOnLinkedPipeAlgorithm(scale.ActualContentBatch.BatchNo, 0, FeedingFromBatchNo, ScaleStartWeightInKg - scale.ActualContentKg, pipesAL,
                                                                  out batchConsistOfAL,
                                                                  out updatedFeedingBatchesAL,
                                                                  out pipeBatch,
                                                                  scale.Id, changeBatchRFFScale.Id,
                                                                  FeedMixtureDensity, ShoveMixtureDensity);

                // Recomputes the average analysis values of each updated feeding batch returned by
                // the algorithm.
                foreach (Batch batch in updatedFeedingBatchesAL)
                {
                    MixFunctions.Instance.calcAverageAnalysisValuesForBatch(batch);
                }
                double totalBatchAmountKg = 0;
                // A scale with a load cell reports its measured content. Otherwise the kilograms
                // recorded on its current batch are used.
                if (changeBatchRFFScale.ScaleWithLoadCell)
                {
                    totalBatchAmountKg = changeBatchRFFScale.ActualContentKg;
                }
                else
                {
                    totalBatchAmountKg = changeBatchRFFScale.ActualContentBatch.SumKg;
                }
                double tempTotalSum = 0;
                foreach (BatchConsistOf totalConsistOfAndMaterials in pipeBatch.BatchConsistOfHT.Values)
                {
                    tempTotalSum += totalConsistOfAndMaterials.ComponentAmount;
                }

                // Scales each component so the batch matches the measured delivered amount.
                // Example: components 60 and 40 (sum 100) with 120 kg delivered become 72 and 48.
                double correctedSumKg = ScaleStartWeightInKg - scale.ActualContentKg;
                pipeBatch.Amount = correctedSumKg;
                pipeBatch.SumKg = correctedSumKg;
                foreach (BatchConsistOf consistOfAndMaterial in pipeBatch.BatchConsistOfHT.Values)
                {
                    // With a zero component sum, every amount is set to 0 instead of dividing by
                    // zero.
                    if (tempTotalSum > 0)
                    {
                        consistOfAndMaterial.ComponentAmount = consistOfAndMaterial.ComponentAmount * (correctedSumKg / tempTotalSum);
                    }
                    else
                    {
                        consistOfAndMaterial.ComponentAmount = 0;
                    }
                }
                DISTRIBUTION_STATE prevState = m_state;
                stateChanged(DISTRIBUTION_STATE.REGENERATING_INFORMATION);
                // A transfer id is fetched only when none is stored, and it is saved before the
                // remote call. A retry after a restart therefore reuses the same id.
                if (m_persistentProgramLineState.TransferId <= 0)
                {
                    m_persistentProgramLineState.TransferId = HolderFacade_BC.Instance.getTransferId(m_programLine.BuffertankPcid);
                    savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                }

                ArrayList batchConsistOfList = new ArrayList();
                ArrayList updatedFeedingBatches = new ArrayList();

                foreach (BatchConsistOf batchConsistOfAndMaterials in pipeBatch.BatchConsistOfHT.Values)
                {
                    batchConsistOfList.Add(batchConsistOfAndMaterials);
                    // Only component batches found in BatchHolder go into updatedFeedingBatches.
                    // Missing ones are left out, but their consist-of entries are still sent.
                    Result result = BatchHolder.Instance.getBatchFromBatchHT(batchConsistOfAndMaterials.FK_ComponentBatch_ID, batchConsistOfAndMaterials.RemotePcId);

                    if (result.Succeed)
                    {
                        updatedFeedingBatches.Add((Batch)result.EntityObject);
                    }
                }

                // On failure the state shown before REGENERATING_INFORMATION is restored before
                // throwing. The saved TransferId is kept.
                if (!HolderFacade_BC.Instance.changeBatchOnPipeRegMixIntakeOnRemoteScale(m_persistentProgramLineState.TransferId,
                                                                                                 pipeBatch, batchConsistOfList, updatedFeedingBatches,
                                                                                                 changeBatchRFFScale.Id, m_programLine.BuffertankPcid, totalBatchAmountKg))
                {
                    stateChanged(prevState);
                    throw new DatabaseErrorException("changeBatchOnPipeRegMixIntakeOnRemoteScale failed");
                }                

                // Cleared and saved only after the remote registration succeeds.
                m_persistentProgramLineState.TransferId = 0;
                savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);

                LogEvent batchEvent = new LogEvent(LOGEVENT_ENTRY_TYPE.NEW_BATCH_ON_PIPE, LOGEVENT_LOG_GROUP.MIXING,
                                                       m_scale.Id, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber,
                                                       m_scale.ActualContentKg);
                // Int1 is the lowest pipe Id, Int2 is the delivered kg truncated to int, and Int3
                // to Int5 identify the scale, buffer tank and buffer tank PC.
                batchEvent.Int1 = LastPipeInOperation;
                batchEvent.Int2 = (int)(ScaleStartWeightInKg - scale.ActualContentKg);
                batchEvent.Int3 = m_scale.Id;
                batchEvent.Int4 = m_programLine.FeedingTankBuffertankId;
                batchEvent.Int5 = m_programLine.BuffertankPcid;

                prevState = m_state;
                // The state is moved first, and moved back if the registration fails.
                stateChanged(DISTRIBUTION_STATE.PIPES_READY_FOR_FEEDING);

                if (!BatchHolder.Instance.regNewBatchOnPipe(m_scale.ActualContentBatch, batchConsistOfAL, updatedFeedingBatchesAL, 0, batchEvent, m_persistentProgramLineState.clone()).Succeed)
                {
                    stateChanged(prevState);
                    throw new DatabaseErrorException("regNewBatchOnPipe failed");
                }

                // Stops the agitator of the program line's primary scale, not that of the scale
                // passed in.
                AgitatorStartStop_BW.Instance.stopAgitator(m_programLine.ScaleId);

                // Example: 110 kg delivered at 1.1 kg/L is 100 L pushed. With 140 L calculated, 40
                // L remain for the secondary scale.
                AmountPushedOnPipeBeforeSwitchedToShoveScaleInLiters = (ScaleStartWeightInKg - scale.ActualContentKg) / liveMixtureDensity;
                FeedingAmountPushedOnPipeInLiters = AmountPushedOnPipeBeforeSwitchedToShoveScaleInLiters;
                RemainingChangeBatchOnPipeAmountInLiters = CalculatedChangeBatchOnPipeAmountInLiters - AmountPushedOnPipeBeforeSwitchedToShoveScaleInLiters;

                // Switches to the secondary scale. ScaleStartWeightInKg is reset to 0, so the next
                // call takes a fresh start weight from preparePipesForChangeBatchOnPipe.
                UseShoveScale = true;
                ScaleStartWeightInKg = 0;
                m_scale = (Scale)ScaleHolder.Instance.getScale(m_programLine.SecondaryScaleId).EntityObject;
                ShoveScaleStartWeightInKg = m_scale.ActualContentKg;
                SwitchedToShoveScaleDone = true;
                savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);

                // Saved before the recursive call, so a restart during the second push also
                // continues with RemainingChangeBatchOnPipeAmountInLiters.
                RestartChangeBatchOnPipe = true;
                savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                // In the inner call RestartChangeBatchOnPipe is true, so
                // feedingDoneInThisChangeBatchOnPipe stays false and the inner call ends in the
                // non-feeding branch. The shove density is used because SwitchedToShoveScaleDone
                // is now true.
                changeBatchOnPipes(m_scale, pipesAL, firstSeq);
            }
            else
            {
                // Non-feeding branch: the push is finished. The GUI is first told that the three
                // recirculation valves are no longer active.
                m_equipmentMessage.RecirculationValveOverSecondaryMixingtankActive = false;
                m_equipmentMessage.CentralRecirculationValveMix1Active = false;
                m_equipmentMessage.DecentralRecirculationValveMix1Active = false;

                informGui(m_equipmentMessage);
                /******************************NEW, fixing change batches (requests) to new RFF scales when shove scale is used*/
                Scale changeBatchRFFScale = null;
                if (m_scale.Id == m_programLine.ScaleId)
                {
                    changeBatchRFFScale = HolderFacade_BC.Instance.getScale(m_programLine.FeedingTankBuffertankId, m_programLine.BuffertankPcid);
                }
                else if (m_scale.Id == m_programLine.SecondaryScaleId)
                {
                    changeBatchRFFScale = HolderFacade_BC.Instance.getScale(m_programLine.ShoveTankBuffertankId, m_programLine.BuffertankPcid);
                }

                ArrayList batchConsistOfAL;
                ArrayList updatedFeedingBatchesAL;
                Batch pipeBatch;
                // The delivered kilograms go in the second argument here, with 0 in the fourth.
                PipeContents_BC.Instance.postChangeBatchOnLinkedPipeAlgorithm(scale.ActualContentBatch.BatchNo, ScaleStartWeightInKg - scale.ActualContentKg, FeedingFromBatchNo, 0, pipesAL,
                                                                  out batchConsistOfAL,
                                                                  out updatedFeedingBatchesAL,
                                                                  out pipeBatch,
                                                                  scale.Id, changeBatchRFFScale.Id,
                                                                  FeedMixtureDensity, ShoveMixtureDensity);

                foreach (Batch batch in updatedFeedingBatchesAL)
                {
                    MixFunctions.Instance.calcAverageAnalysisValuesForBatch(batch);
                }

                double totalBatchAmountKg = 0;
                if (changeBatchRFFScale.ScaleWithLoadCell)
                {
                    totalBatchAmountKg = changeBatchRFFScale.ActualContentKg;
                }
                else
                {
                    totalBatchAmountKg = changeBatchRFFScale.ActualContentBatch.SumKg;
                }

                double tempTotalSum = 0;
                foreach (BatchConsistOf totalConsistOfAndMaterials in pipeBatch.BatchConsistOfHT.Values)
                {
                    tempTotalSum += totalConsistOfAndMaterials.ComponentAmount;
                }

                // Same proportional rescaling as in the feeding branch, to the kilograms delivered
                // in this push.
                double correctedSumKg = ScaleStartWeightInKg - scale.ActualContentKg;
                pipeBatch.Amount = correctedSumKg;
                pipeBatch.SumKg = correctedSumKg;
                foreach (BatchConsistOf consistOfAndMaterial in pipeBatch.BatchConsistOfHT.Values)
                {
                    if (tempTotalSum > 0)
                    {
                        consistOfAndMaterial.ComponentAmount = consistOfAndMaterial.ComponentAmount * (correctedSumKg / tempTotalSum);
                    }
                    else
                    {
                        consistOfAndMaterial.ComponentAmount = 0;
                    }
                }
                DISTRIBUTION_STATE prevState = m_state;
                stateChanged(DISTRIBUTION_STATE.REGENERATING_INFORMATION);
                // Same transfer-id handling: fetched only when missing and saved before the remote
                // call.
                if (m_persistentProgramLineState.TransferId <= 0)
                {
                    m_persistentProgramLineState.TransferId = HolderFacade_BC.Instance.getTransferId(m_programLine.BuffertankPcid);
                    savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                }

                ArrayList batchConsistOfList = new ArrayList();
                ArrayList updatedFeedingBatches = new ArrayList();

                foreach (BatchConsistOf batchConsistOfAndMaterials in pipeBatch.BatchConsistOfHT.Values)
                {
                    batchConsistOfList.Add(batchConsistOfAndMaterials);
                    Result result = BatchHolder.Instance.getBatchFromBatchHT(batchConsistOfAndMaterials.FK_ComponentBatch_ID, batchConsistOfAndMaterials.RemotePcId);

                    if (result.Succeed)
                    {
                        updatedFeedingBatches.Add((Batch)result.EntityObject);
                    }
                }

                if (!HolderFacade_BC.Instance.changeBatchOnPipeRegMixIntakeOnRemoteScale(m_persistentProgramLineState.TransferId,
                                                                                                 pipeBatch, batchConsistOfList, updatedFeedingBatches,
                                                                                                 changeBatchRFFScale.Id, m_programLine.BuffertankPcid, totalBatchAmountKg))
                {
                    stateChanged(prevState);
                    throw new DatabaseErrorException("changeBatchOnPipeRegMixIntakeOnRemoteScale failed");
                }                

                m_persistentProgramLineState.TransferId = 0;
                savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);

                LogEvent batchEvent = new LogEvent(LOGEVENT_ENTRY_TYPE.NEW_BATCH_ON_PIPE, LOGEVENT_LOG_GROUP.MIXING,
                                                       m_scale.Id, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber,
                                                       m_scale.ActualContentKg);
                batchEvent.Int1 = LastPipeInOperation;
                batchEvent.Int2 = (int)(ScaleStartWeightInKg - scale.ActualContentKg);
                // After a switch, the event names the secondary scale and the shove buffer tank.
                // Otherwise it names m_scale and the feeding tank buffer tank.
                if (SwitchedToShoveScaleDone)
                {
                    batchEvent.Int3 = m_programLine.SecondaryScaleId;
                    batchEvent.Int4 = m_programLine.ShoveTankBuffertankId;
                }
                else
                {
                    batchEvent.Int3 = m_scale.Id;
                    batchEvent.Int4 = m_programLine.FeedingTankBuffertankId;
                }                
                
                batchEvent.Int5 = m_programLine.BuffertankPcid;

                prevState = m_state;
                stateChanged(DISTRIBUTION_STATE.PIPES_READY_FOR_FEEDING);

                // As in the feeding branch, the state is restored if registration fails, and
                // DatabaseErrorException is thrown.
                if (!BatchHolder.Instance.regNewBatchOnPipe(m_scale.ActualContentBatch, batchConsistOfAL, updatedFeedingBatchesAL, 0, batchEvent, m_persistentProgramLineState.clone()).Succeed)
                {
                    stateChanged(prevState);
                    throw new DatabaseErrorException("regNewBatchOnPipe failed");
                }

                // Adds this push plus what the first scale pushed before the switch. Example: 44
                // kg at 1.1 kg/L is 40 L, plus 100 L pushed earlier, so 140 L is added to the feed
                // in the pipe.
                FeedAmountInPipeInLiters += ((ScaleStartWeightInKg - scale.ActualContentKg) / liveMixtureDensity) + AmountPushedOnPipeBeforeSwitchedToShoveScaleInLiters;
                AmountPushedOnPipeBeforeSwitchedToShoveScaleInLiters = 0;
                ScaleStartWeightInKg = 0;
                ChangeBatchOnPipeRunning = false;
                UseShoveScale = false;
                // Resets the amounts and flags and marks the pipe ready for feeding, then saves.
                // SwitchedToShoveScaleDone and m_scale are left unchanged.
                PipeReadyForFeeding = true;
                RestartChangeBatchOnPipe = false;
                savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
            }
            // m_scale is the secondary scale whenever a switch happened. After a recursive call
            // these lines are logged twice: once by the inner call, then again by the outer one.
            LogToFile.Instance.logALineToFile("@After change batch on pipe", true);
            LogToFile.Instance.logALineToFile("@m_scale.Id : " + m_scale.Id, true);
            LogToFile.Instance.logALineToFile("@m_scale.ActualContentKg : " + m_scale.ActualContentKg, true);
        }
    }
}

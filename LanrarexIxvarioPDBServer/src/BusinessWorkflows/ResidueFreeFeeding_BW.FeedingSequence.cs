/*
 * Runs one residue-free feeding pass on a scale for the pens in the feeding sequence, feeding pens
 * one by one until none remain or a switch to the secondary ("shove") scale is requested. It first
 * works out how much feed already sits in the pipe chain, then adds the extra feed that later
 * sequences' pipe volumes will need to each pen order, and calls feedPen per pen. When the primary
 * scale runs low, it stops the equipment and loads the secondary scale from the program line into
 * m_scale. It then calls itself with that scale, so the rest of the pens are fed from it. Flags
 * such as SwitchedToShoveScaleDone, FeedingRunning and the persistent program line state are saved
 * to the database after each change, so a restart can pick up from the saved state.
 */
using System.Collections;
using System.Collections.Generic;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ResidueFreeFeeding_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
        /// <summary>
        /// Each switch to the secondary scale recurses once; the recursive call sees
        /// SwitchedToShoveScaleDone set, so it skips both the low-content switch below and the
        /// pipe-chain sum.
        /// </summary>
        private void residueFreeFeeding(Scale scale, ArrayList pipesAL, ArrayList pensInFeedingSeqAL, int feedingBatchId)
        {
            // Stores the batch's mix component values before any feed is sent, so the rest of the
            // pass works from those cached values.
            MixFunctions.Instance.cacheComponentValuesBeforeFeeding((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(feedingBatchId).EntityObject);

            #region Fixa en massa med delvariabler som kommer att behövas i feedingprocessen
            
            // dummyPipe ends as the pipe with the lowest Id and dummyPipe2 as the one with the
            // highest. The safety margins are read from the highest-Id pipe only.
            Pipe dummyPipe = null;
            Pipe dummyPipe2 = null;
            Pipe firstPipe = null;
            foreach (Pipe pipe in pipesAL)
            {
                if (dummyPipe == null || pipe.Id < dummyPipe.Id)
                {
                    dummyPipe = pipe;
                }
                if (dummyPipe2 == null || pipe.Id > dummyPipe2.Id)
                {
                    dummyPipe2 = pipe;
                }
            }
            firstPipe = dummyPipe;

            
            preSafetyMarginInLiters = dummyPipe2.PreSafetyMargin;
            postSafetyMarginInLiters = dummyPipe2.PostSafetyMargin;
            
            #endregion

            ArrayList feedingSequencesAL;
            FeedingSequence fs;
            double residue, residuePerSeq, remainingAmountForSeq;
 
            // Vi börjar med att sätta det aktuella startvärdet i den aktuella pipen.
            double startFeedingAmountInPipeInLiters = 0;

            #region Switch-check of some kind
            // After a switch to the secondary scale, the start amount is what was already pushed
            // onto the pipe, less both safety margins. For example, 300 L pushed with margins of
            // 20 L and 10 L gives 270 L.
            if (SwitchedToShoveScaleDone)
            {
                startFeedingAmountInPipeInLiters = FeedingAmountPushedOnPipeInLiters - (preSafetyMarginInLiters + postSafetyMarginInLiters);
                LogToFile.Instance.logALineToFile("Case 1: startFeedingAmountInPipeInLiters: " + startFeedingAmountInPipeInLiters, true);
            }
            else
            {
                // Without a switch, the amount is summed from the first pipe back through its
                // PrevPipeId chain. The walk stops at the first pipe that is not linked, and that
                // pipe's volumes are not counted. Only the post margin is subtracted here.
                double sum = firstPipe.PipeVolume + firstPipe.FlowVolume;
                Pipe pipe = firstPipe;
                while (pipe.PrevPipeId > 0)
                {
                    pipe = (Pipe)PipeHolder.Instance.getPipe(pipe.PrevPipeId).EntityObject;
                    if (!pipe.LinkedPipe)
                        break;
                    sum += pipe.RecirculationVolume;
                    sum += pipe.PipeVolume;
                    sum += pipe.FlowVolume;
                }
                startFeedingAmountInPipeInLiters = sum - postSafetyMarginInLiters;
                LogToFile.Instance.logALineToFile("Case 2: startFeedingAmountInPipeInLiters: " + startFeedingAmountInPipeInLiters, true);
            }
            #endregion Switch-check of some kind

            // Halvfärdigt if-hopkok för att fortfarande kunna köra med assemblyn i MIX80/60-maskiner med endast en våg.
            if(scale.ActualContentKg <= scale.MinInTank && SwitchedToShoveScaleDone == false)
            {                
                stopEquipmentForResidueFreeFeeding(scale, pipesAL);
                m_scaleAndPipeEquipmentRunning = false;
                UseShoveScale = true;

                #region Reset things for shove scale

                // Vi ska switcha till shove

                savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);


                m_scale = (Scale)ScaleHolder.Instance.getScale(m_programLine.SecondaryScaleId).EntityObject;
                ShoveScaleStartWeightInKg = m_scale.ActualContentKg;

                SwitchedToShoveScaleDone = true;
                m_readyToSwitchToShoveScale = false;

                savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);

                // The pass restarts on the secondary scale with the same pipes and pens, and this
                // call ends once it returns.
                residueFreeFeeding(m_scale, pipesAL, pensInFeedingSeqAL, feedingBatchId);

                #endregion Reset things for shove scale
                return;
            }

            // Start weight is recorded only once per feeding. Later calls, including recursive
            // ones, keep the first value while FeedingRunning stays true.
            if (FeedingRunning == false)
            {
                ScaleWeightAtFeedingStartInKg = scale.ActualContentKg;
                FeedingRunning = true;

                savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
            }

            if (pensInFeedingSeqAL.Count > 0)
            {
                #region Running scale and pipe equipment (if they in fact aren't running)

                // Equipment is prepared only if it is not already marked as running, which it is
                // not after the stop done for a switch.
                if (m_scaleAndPipeEquipmentRunning == false)
                {
                    prepareScalePipesForResidueFreeFeeding(scale, pipesAL, false);                        
                }
                #endregion

                FeedingPenData feedingPenData = getNextFeedingPenData(pensInFeedingSeqAL, null);

                // Bool5 records that the start-at-pen event has been logged. The first call logs
                // it and tells the GUI the operation has started. Later calls instead send a
                // distribution message with the pen's mix 1 and mix 2 shares of its quantity, e.g.
                // 200 kg at 60 % and 40 % gives 120 and 80.
                if (m_persistentProgramLineState.Bool5 == false && feedingPenData != null)
                {
                    createStartAtPenLogEvent(feedingPenData.Pen.Id);
                    sendStartOperationMessageToGui(m_scale.Id, feedingPenData.Pen.Id);
                    m_persistentProgramLineState.Bool5 = true;
                    savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                }
                else if(m_persistentProgramLineState.Bool5 && feedingPenData != null)
                {
                    sendDistributionMessage(m_scale.Id, feedingPenData.Pen.Id, (int)(feedingPenData.Pen.DistributionQuantityKg * feedingPenData.Mix1Percent / 100), (int)m_persistentProgramLineState.Double12, feedingPenData.Pen.Section_Id, feedingPenData.FeedingValveToPen.AfterflowInKg, (int)(feedingPenData.Pen.DistributionQuantityKg * feedingPenData.Mix2Percent / 100), (int)m_persistentProgramLineState.Double15, feedingPenData.FeedingValveToPen.SecondaryAfterflowInKg);
                }

                // Double11 keeps the scale weight at the start of this sequence and Int9 the pen
                // being fed, both saved for later use.
                ScaleWeightAtStartFeedingSeq = m_scale.ActualContentKg;
                m_persistentProgramLineState.Double11 = m_scale.ActualContentKg;
                m_persistentProgramLineState.Int9 = feedingPenData.Pen.Id;
                savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);                

                this.stateChanged(DISTRIBUTION_STATE.RUNNING);

                #region Behöver skicka beställt antal kg per pippla - AAAARGH!

                // Each pass feeds the current pen, then moves to the next pen, until the list is
                // empty or a switch is requested.
                while (pensInFeedingSeqAL.Count > 0)
                {
                    // Det här är andan av det hela. Titta noga på den. Det är så vi beräknar.
                    // Vi lägger korrektion i FEED PER BATCH
                    double orgFeedPerBatchAmount = 0;
                    // The base order is the sum of DistributionQuantityKg over all pens still in
                    // m_allFeedingPenDataAL, so it shrinks as fed pens are removed.
                    foreach (FeedingPenData fpd in m_allFeedingPenDataAL)
                    {
                        orgFeedPerBatchAmount += fpd.Pen.DistributionQuantityKg;
                    }

                    // The remaining sequences, except the first, are walked from last to first. A
                    // sequence whose pipe volume in kg, less what later sequences already account
                    // for, exceeds its feeding amount adds that excess as residue. For example,
                    // with density 1.1, 100 L (110 kg) and 80 kg, the excess is 30 kg.
                    // residuePerSeq then becomes 110. A next sequence with 55 kg of pipe adds
                    // nothing, since 55 − 110 is below its amount.
                    feedingSequencesAL = (ArrayList)m_remainingFeedingSequencesAL.Clone();
                    feedingSequencesAL.RemoveAt(0); // Remove old 1 as priority
                    fs = null;
                    residue = 0;
                    residuePerSeq = 0;
                    remainingAmountForSeq = 0;
                    while (feedingSequencesAL.Count > 0)
                    {
                        remainingAmountForSeq = 0;
                        fs = (FeedingSequence)feedingSequencesAL[feedingSequencesAL.Count - 1];
                        feedingSequencesAL.RemoveAt(feedingSequencesAL.Count - 1);
                        if ((fs.TotalPipeVolInLiters * FeedMixtureDensity) - residuePerSeq > fs.TotalFeedingAmountInKg)
                        {
                            remainingAmountForSeq = (fs.TotalPipeVolInLiters * FeedMixtureDensity) - residuePerSeq - fs.TotalFeedingAmountInKg;
                            residue += remainingAmountForSeq;
                        }
                        residuePerSeq += fs.TotalFeedingAmountInKg + remainingAmountForSeq;

                    }
                    // The residue is added to the order so the pipes stay filled with feed after
                    // the last pen.
                    orgFeedPerBatchAmount += residue;                        


                    feedPen(feedingPenData, (Pipe)PipeHolder.Instance.locatePipe(feedingPenData.Pen.Id).EntityObject, orgFeedPerBatchAmount, startFeedingAmountInPipeInLiters);

                    // The pen is removed only when no switch is pending. Otherwise it stays in
                    // pensInFeedingSeqAL so the secondary scale can continue it.
                    // m_feedingPenDataOnPipeAL is then set to that same list.
                    if (this.m_readyToSwitchToShoveScale == false)
                    {
                        m_allFeedingPenDataAL.Remove(feedingPenData);
                        pensInFeedingSeqAL.Remove(feedingPenData);

                        m_feedingPenDataOnPipeAL = pensInFeedingSeqAL;
                        feedingPenData = getNextFeedingPenData(pensInFeedingSeqAL, null);

                        if (feedingPenData != null)
                        {
                            m_persistentProgramLineState.Int9 = feedingPenData.Pen.Id;
                            savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                        }
                        else
                        {
                            // When no pen is left, the feeding valve is shown as inactive and the
                            // wanted flow rates for the scale are cleared.
                            m_equipmentMessage.FeedingValveActive = false;
                            informGui(m_equipmentMessage);
                            EntityUpdater.Instance.removeWantedFlowRateFromScale(m_scale.Id);
                            EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(m_scale.Id);
                        }
                    }

                    // The agitator is stopped and flow rates removed while m_scale still refers to
                    // the primary scale, before it is replaced below.
                    if (m_readyToSwitchToShoveScale)
                    {
                        #region Set agitator off
                        // Vi måste släcka agitatorn för nu pga vi tappar referensen i MAIN om vi byter till en ny Scale Id.

                        // Vi börjar med att se till att agitatorn slutar agitera
                        AgitatorStartStop_BW.Instance.stopAgitator(m_scale.Id);

                        // Efter slutat agiterande åtgärdar vi den andra skitigheten.
                        EntityUpdater.Instance.removeWantedFlowRateFromScale(m_scale.Id);
                        EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(m_scale.Id);
                        #endregion Set agitator off

                        UseShoveScale = true;

                        #region Count amount to wait for
                        // Feed already sent from the primary scale, in litres. For example, a 1000
                        // kg start weight, 400 kg now and a density of 1.2 give 500 L.
                        FeedAmountBeforeSwitchedToShoveScaleInLiters = (ScaleWeightAtFeedingStartInKg - scale.ActualContentKg) / FeedMixtureDensity;
                        #endregion Count amount to wait for

                        savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
    
                        if (m_lastFeedingPenData != null)
                        {
                            // The last pen's valve is closed before the equipment stops, so feed
                            // stops flowing to that pen.
                            closeFeedingValveAtEvent(m_lastFeedingPenData.FeedingValveToPen, -1);
                        }

                        stopEquipmentForResidueFreeFeeding(scale, pipesAL);

                        m_equipmentMessage.FeedingValveActive = false;
                        informGui(m_equipmentMessage);

                        break;
                    }
                }

                //fortsätter efter feedning med main pågrund av min. reload av colonner osv
                if (SwitchedToShoveScaleDone && m_shouldBeRunning)
                {
                    EntityUpdater.Instance.removeWantedFlowRateFromScale(m_scale.Id);
                    EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(m_scale.Id);

                    regNewPipeContentsAfterFeeding();

                    FeedAmountBeforeSwitchedToShoveScaleInLiters = 0;

                    FeedingRunning = false;
                    PipeReadyForFeeding = false;
                    AmountPushedOnPipeBeforeSwitchedToShoveScaleInLiters = 0;
                    ScaleStartWeightInKg = 0;

                    savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                }

                // A switch requested inside the loop is carried out here, after the loop has
                // broken out, in the same way as the low-content switch above.
                if (m_readyToSwitchToShoveScale)
                {
                    m_scale = (Scale)ScaleHolder.Instance.getScale(m_programLine.SecondaryScaleId).EntityObject;
                    ShoveScaleStartWeightInKg = m_scale.ActualContentKg;

                    SwitchedToShoveScaleDone = true;
                    m_readyToSwitchToShoveScale = false;
                    savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                    residueFreeFeeding(m_scale, pipesAL, pensInFeedingSeqAL, feedingBatchId);
                }
                #endregion 
            }
        }
    }
}

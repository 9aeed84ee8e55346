/*
 * Closes out, resumes and observes one distribution step of a feeding program line on a scale.
 * reset() finishes the step in whatever state it is in: it registers what went to the pen, updates
 * pipe contents or cuts the open batch, and always clears members at the end.
 * resumeAfterBreakdown() rebuilds the same members from a PersistentProgramLineState after a
 * restart. Numbered slots in that state carry data across: Int9 pen id, Int10 state, Int11
 * counter, Double11/Double14 threshold weights, Double12/Double15 amounts already fed, Bool6/Bool7
 * flags. Alarm, setpoint and CAN callbacks share m_setpointLock and m_changingSetpoint, which
 * decide whether a CAN event counts as reaching the threshold.
 */
#region NameSpaces

using System;
using System.Timers;
using System.Collections;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using System.Diagnostics;

#endregion

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class UniversalDistribution_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {

        #region public methods
        /// <summary>
        /// Forwards to the component intake child when intake is running. When distributing, it
        /// records the quantity fed to the pen and the new pipe contents, using the single-pipe or
        /// dual-pipe path. Then, for a non-residue-free step whose intake is done, it updates pipe
        /// contents after feeding or replaces the pipe's open batch. Any exception is logged and
        /// swallowed, so callers always see a normal return, and resetMemberVariables() runs in
        /// every case.
        /// </summary>
        public void reset()
        {
            // pipeToPen is filled through calcMinMixDiff's out parameter in the dual-pipe branch.
            // The starting weight of 0 is the value passed into that call.
            double ditributionToPenWeight = 0;
            Pipe pipeToPen = null;
            Pipe pipeToMix2 = null;
            try
            {

                // While a component is being taken in, the child workflow owns the running work.
                // Only it is reset, and no feeding is registered for the pen.
                if (m_state == DISTRIBUTION_STATE.INTAKES_COMPONENT)
                {
                    componentIntakeExec_BW.reset();
                }
                else if (m_state == DISTRIBUTION_STATE.DISTRIBUTES)
                {
                    // Double11 is the persisted weight after threshold. Subtracting the correction
                    // gives the quantity registered as pushed to the pen; for example, 120 kg
                    // minus a 2 kg correction gives 118 kg.
                    double minimumQuantityOfKgToPen = m_persistentProgramLineState.Double11 - m_correction;

                    double currentQuantity = m_scale.ActualContentKg;

                    // Int9 holds the id of the pen being fed. A failed lookup throws, the catch
                    // below logs it, and nothing is registered, though member variables are still
                    // reset.
                    Result penResult = PenHolder.Instance.getPen(m_persistentProgramLineState.Int9);

                    if (!penResult.Succeed)
                    {
                        throw new GetObjectFailedException("getPen with id : " + m_persistentProgramLineState.Int9 + " failed");
                    }

                    Pen pen = (Pen)penResult.EntityObject;

                    // The pen's primary pipe is used by both branches: directly for single-pipe
                    // registration, and as the source of the secondary pipe id for dual-pipe
                    // registration.
                    Pipe pipePrimary = getPipeToPen(pen);

                    // The pen's feeding valve supplies the afterflow figures. A failed lookup
                    // aborts the registration the same way as a failed pen lookup.
                    Result feedvalve_result = FeedingValveHolder.Instance.getFeedingValve(pen.FeedingValve_Id);

                    if (!feedvalve_result.Succeed)
                    {
                        throw new GetObjectFailedException("getFeedingValve with id : " + pen.FeedingValve_Id + " failed");
                    }

                    FeedingValve fedvalvetoPen = (FeedingValve)feedvalve_result.EntityObject;

                    double afterFlowInKg = fedvalvetoPen.AfterflowInKg;

                    // The two branches cover every distribution type: all non-dual types take the
                    // single-pipe path, and only DUAL_PIPE_PEN takes the second.
                    if (m_distributionType != DISTRIBUTION_TYPE.DUAL_PIPE_PEN)
                    {
                        //***********************************************************************************************
                        // If the distribution is feeding to a (single pipe) pen, then the content of the pipe(s) are 
                        // assumed to be the full ingredient amount and are reduced with the amount pushed to the pen 
                        // (minimumQuantityOfKgToPen).
                        //***********************************************************************************************
                        registerFeedingToPen(pen, pipePrimary, minimumQuantityOfKgToPen, currentQuantity, afterFlowInKg, m_correction, calculationPen100ProcentDistibutionAmountInKg(pen));

                    }
                    else if (m_distributionType == DISTRIBUTION_TYPE.DUAL_PIPE_PEN)
                    {

                        FeedingPenData feedingPenData = new FeedingPenData(pen);
                        // The valve is attached to FeedingPenData because the afterflow values set
                        // on the members below are read from it.
                        feedingPenData.FeedingValveToPen = (FeedingValve)FeedingValveHolder.Instance.getFeedingValve(pen.FeedingValve_Id).EntityObject;

                        // Returns the distribution weight for the pen and sets pipeToPen. The
                        // weight is then passed into the split calculation below.
                        ditributionToPenWeight = MixFunctions.Instance.calcMinMixDiff(feedingPenData.Pen, pipeToMix2, out pipeToPen, ditributionToPenWeight);

                        Mixes mixes;

                        int checkvalue1;
                        int checkvalue2;
                        double mix1Percent;
                        double mix2Percent;

                        // Splits the pen's distribution between the two mixes and returns each
                        // mix's share as a percentage in mix1Percent and mix2Percent.
                        MixFunctions.Instance.DPCalcPenAmountInKg(feedingPenData.Pen, m_maximumDistributionforPen, m_distributionPctOfDailyQuantity,
                                                             ditributionToPenWeight, out mixes, out mix1Percent, out mix2Percent, out checkvalue1, out checkvalue2, feedingPenData.Pen.ValveStatus );

                        // Converts the percentages to kilograms of the pen's
                        // DistributionQuantityKg. For example, 60% and 40% of 50 kg give 30 kg and
                        // 20 kg.
                        feedingPenData.Mix1distributionAmount = (mix1Percent / 100) * feedingPenData.Pen.DistributionQuantityKg;
                        feedingPenData.Mix2distributionAmount = (mix2Percent / 100) * feedingPenData.Pen.DistributionQuantityKg;

                        // The int cast truncates toward zero, so a share of 62.7 is stored as 62
                        // while the kilogram amounts above keep the fraction.
                        feedingPenData.Mix1Percent = (int)mix1Percent;
                        feedingPenData.Mix2Percent = (int)mix2Percent;

                        pipeToMix2 = pipeToPen;

                        Pipe primaryPipe = pipePrimary;
                        // The secondary pipe is found through the primary pipe's SecondaryPipeId,
                        // so a dual-pipe pen depends on its primary pipe having that link.
                        Pipe secondaryPipe = (Pipe)PipeHolder.Instance.getPipe(primaryPipe.SecondaryPipeId).EntityObject;

                        // Double11 and Double14 are the persisted after-threshold weights for mix
                        // 1 and mix 2. They are also copied to members along with the valve's
                        // primary and secondary afterflow, so other members of the class see the
                        // same values.
                        double weightAfterThresholdMix1 = m_persistentProgramLineState.Double11;
                        double weightAfterThresholdMix2 = m_persistentProgramLineState.Double14;
                        m_weightAfterThresholdMix1      = weightAfterThresholdMix1;
                        m_weightAfterThresholdMix2      = weightAfterThresholdMix2;
                        m_primaryAfterflow = feedingPenData.FeedingValveToPen.AfterflowInKg;
                        m_secondaryAfterflow = feedingPenData.FeedingValveToPen.SecondaryAfterflowInKg;

                        //***********************************************************************************************
                        // If the distribution is feeding to a dual pipe pen, then the pipes can be partially filled 
                        // with ingredient or completely emptied, calculate the new amount in the pipes, after the 
                        // plate is closed.
                        //***********************************************************************************************
                        registerFeedingToPenDualPipe(feedingPenData, pen, primaryPipe, secondaryPipe, 
                            weightAfterThresholdMix1, 
                            weightAfterThresholdMix2, 
                            m_weightAfterThresholdMix1,
                            m_weightAfterThresholdMix2,
                            m_primaryAfterflow,
                            m_secondaryAfterflow,
                            m_correction);

                    }

                }

                // Pipe and batch bookkeeping is done only for steps that are not residue-free.
                // Residue-free steps skip it, whatever the state.
                if (m_residueFree == RESIDUE_FREE.FALSE)
                {
                    // Nothing is done unless component intake has finished. Of the two cases
                    // below, feeding takes precedence over a batch change when both flags are set.
                    if (this.ComponentIntakeDone)
                    {
                        if (FeedingRunning)
                        {
                            //***********************************************************************************************
                            // After feeding update the pipecontents, then update the open batchs content and the 
                            // message to the gui through state since the weight and batch numbers might have change.
                            //***********************************************************************************************
                            regNewPipeContentsAfterFeeding();
                        }
                        else if (ChangeBatchOnPipeRunning)
                        {
                            //***********************************************************************************************
                            // If we are changing the open Batch on the pipe, then create a new batchreport and cut-off   
                            // the old open batch and change and insert a new open batch to be connected to the pipe.
                            // This behaviour of changing open batch on a pipe can only occur on feeded pipes.
                            //***********************************************************************************************

                            ArrayList broadcastStringAL;
                            ArrayList commandoAL;
                            Batch newBatch;


                            // The secondary scale holds the mix that received the component
                            // intake. Its id and its open batch are needed both for the batch
                            // change call and for the new mixes batch.
                            Result result = ScaleHolder.Instance.getScale(((FeedDistribution)m_programLine).SecondaryScaleId);
                            Scale scaleMixInComponentIntake = (Scale)result.EntityObject;

                            // The only additional pipe passed to the batch change is the last pipe
                            // that was in operation.
                            ArrayList additionalPipesAL = new ArrayList();
                            additionalPipesAL.Add(PipeHolder.Instance.getPipe(LastPipeInOperation).EntityObject);


                            // The second argument is the weight drawn from the primary scale since
                            // the step began; for example, a start weight of 500 kg and a current
                            // content of 380 kg give 120 kg. The call returns the broadcast
                            // strings, the commands and the new batch that the two inserts below
                            // use.
                            PipeContents_BC.Instance.postChangeBatchOnLinkedPipeAlgorithm(
                                m_scale.ActualContentBatch.BatchNo,   
                                ScaleStartWeight - m_scale.ActualContentKg,	
                                FeedingFromBatchNo,                                         
                                AmountPushedOnPipeBeforeComponentIntake,                    
                                additionalPipesAL,                                      
                                out broadcastStringAL,                                      
                                out commandoAL,                                             
                                out newBatch,  
                                m_scale.Id,
                                scaleMixInComponentIntake.Id, 1, 1);                                          

                            // A scale with a load cell reports the mix weight directly. Otherwise
                            // the weight is the open batch's SumKg plus the amount drawn since
                            // start; for example, 200 kg plus (500 - 380) gives 320 kg.
                            double auxTotalMixWeight = 0;
                            if (scaleMixInComponentIntake.ScaleWithLoadCell)
                            {
                                auxTotalMixWeight = scaleMixInComponentIntake.ActualContentKg;
                            }
                            else
                            {
                                auxTotalMixWeight = scaleMixInComponentIntake.ActualContentBatch.SumKg + (ScaleStartWeight - m_scale.ActualContentKg);
                            }

                            // The state shows CUTS_THE_OPEN_BATCH while the new batch is inserted.
                            // On failure it is put back to the previous state before throwing, so
                            // it is not left in the intermediate step.
                            DISTRIBUTION_STATE oldState = m_state;
                            stateChanged(DISTRIBUTION_STATE.CUTS_THE_OPEN_BATCH);

                            if (!BatchHolder.Instance.insertMixesBatch(newBatch, scaleMixInComponentIntake.ActualContentBatch, auxTotalMixWeight, new LogEvent(), m_persistentProgramLineState).Succeed)
                            {
                                stateChanged(oldState);
                                throw new DatabaseErrorException("insertMixesBatch failed");
                            }

                            // oldState is taken again here and now holds CUTS_THE_OPEN_BATCH, so a
                            // failure of the second insert rolls back only one step, not to the
                            // state before the batch cut.
                            oldState = m_state;
                            stateChanged(DISTRIBUTION_STATE.FEEDS_AFTER_DISTRIBUTION);

                            // A clone of the persistent state is passed here, while the first
                            // insert received the instance itself.
                            if (!BatchHolder.Instance.regNewBatchOnPipe(m_scale.ActualContentBatch, broadcastStringAL, commandoAL, 0, new LogEvent(), m_persistentProgramLineState.clone()).Succeed)
                            {
                                stateChanged(oldState);
                                throw new DatabaseErrorException("regNewBatchOnPipe failed");
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Message and stack trace are logged at level true. The exception is not rethrown,
                // so a failed registration is visible only in the log.
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
            finally
            {
                // Runs on success and failure alike, so the workflow's members are always cleared
                // after reset.
                resetMemberVariables();
            }
        }




        /// <summary>
        /// Called after a breakdown, i.e. when PDBSERVER is started on a transport to resume a step
        /// that was executing at the time when the breakdown occured. 
        /// 
        /// OBS - State variables from FeedingIngredient.cs are only resumed in the FeedingIngredient.cs
		/// </summary>
		/// <param name="oldstate"></param>
        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
            try
            {
                // Marks the start of the resume in the log, before any of the lookups that can
                // fail.
                LogToFile.Instance.logALineToFile("Distribution - resumeAfterBreakdown", true);

                // The saved state replaces the current one. Every later member is rebuilt from its
                // slots, so this assignment must come first.
                m_persistentProgramLineState = oldstate;

                // The program process is loaded by the saved process number, and the step is then
                // looked up in its ProgramLineHT by the saved step number.
                Result result = ProgramProcessHolder.Instance.getProgramProcess(m_persistentProgramLineState.ProgramProcessNumber);
                if (!result.Succeed)
                {
                    throw new GetObjectFailedException("Get programprocess with Id : " + m_persistentProgramLineState.ProgramProcessNumber + " failed");
                }


                m_programLine = (ProgramLine)((ProgramProcess)result.EntityObject).ProgramLineHT[m_persistentProgramLineState.StepNumber];

                // If the step now at that number has a different type than when it was saved, the
                // resume is refused. The generic catch below raises a hard alarm.
                if (m_persistentProgramLineState.ProgramLineType != m_programLine.Type)
                {
                    throw new Exception("ProgramLine type has changed during execution");
                }

                // Int10 stores the DISTRIBUTION_STATE as an integer. It decides below whether
                // already fed amounts are recomputed.
                m_state = (DISTRIBUTION_STATE)m_persistentProgramLineState.Int10;

                result = ScaleHolder.Instance.getScale(m_programLine.ScaleId);
                if (!result.Succeed)
                {
                    throw new GetObjectFailedException("Get scale with id : " + m_programLine.ScaleId + " failed");
                }


                m_scale = (Scale)result.EntityObject;

                // Int11 holds the quantity-too-small counter, so the count survives the restart.
                m_penNoXXXXQuantityTooSmallCounter = m_persistentProgramLineState.Int11;

                m_intakeOfComponentDone = m_persistentProgramLineState.Bool6;

                // The list of pen data on the pipe starts empty after a resume.
                m_feedingPenDataOnPipeAL = new ArrayList();

                if (m_programLine.Type == ProgramLineType.FEED_DISTRIBUTION)
                {
                    FeedDistribution feedDistribution = (FeedDistribution)m_programLine;

                    m_shoveComponentId = feedDistribution.ShoveComponentNo;

                    // For PEN and EMPTIES_PIPE, Int9 is read as the source pen id when the step is
                    // residue-free. Otherwise it is read as the target pen id, together with the
                    // distribution number, limits, mix and daily percentage. For TWO_PIPES, it is
                    // the source pen id.
                    switch (feedDistribution.FeedDistributionType)
                    {
                        case FEED_DISTRIBUTION_TYPE.PEN:
                            if (feedDistribution.ResidueFree == RESIDUE_FREE.TRUE)
                            {
                                m_residueFree = RESIDUE_FREE.TRUE;
                                m_distributionType = DISTRIBUTION_TYPE.RESIDUEFREE_PEN;

                                m_distributionFromPenId = m_persistentProgramLineState.Int9;
                            }
                            else
                            {
                                m_residueFree = RESIDUE_FREE.FALSE;
                                m_distributionType = DISTRIBUTION_TYPE.PEN;

                                m_distributionToPenId = m_persistentProgramLineState.Int9;
                                m_distributionNo = feedDistribution.DistributionNo;
                                m_maximumDistributionforPen = feedDistribution.MaximumDistributionforPen;
                                m_mixId = feedDistribution.Mix;
                                m_distributionPctOfDailyQuantity = feedDistribution.DistributionPctOfDailyQuantity;
                            }
                            break;

                        case FEED_DISTRIBUTION_TYPE.EMPTIES_PIPE:
                            if (feedDistribution.ResidueFree == RESIDUE_FREE.TRUE)
                            {
                                m_residueFree = RESIDUE_FREE.TRUE;
                                m_distributionType = DISTRIBUTION_TYPE.RESIDUEFREE_EMPTYPIPE;

                                m_distributionFromPenId = m_persistentProgramLineState.Int9;
                            }
                            else
                            {
                                m_residueFree = RESIDUE_FREE.FALSE;
                                m_distributionType = DISTRIBUTION_TYPE.EMPTY_PIPE;

                                m_distributionToPenId = m_persistentProgramLineState.Int9;
                                m_distributionNo = feedDistribution.DistributionNo;
                                m_maximumDistributionforPen = feedDistribution.MaximumDistributionforPen;
                                m_mixId = feedDistribution.Mix;
                                m_distributionPctOfDailyQuantity = feedDistribution.DistributionPctOfDailyQuantity;
                            }
                            break;

                        case FEED_DISTRIBUTION_TYPE.TWO_PIPES:
                            m_distributionType = DISTRIBUTION_TYPE.DUAL_PIPE_PEN;

                            // The dual-pipe mode needs the secondary scale. If it cannot be
                            // loaded, the resume stops with a GetObjectFailedException and a hard
                            // alarm.
                            result = ScaleHolder.Instance.getScale(feedDistribution.SecondaryScaleId);

                            if (result.Succeed)
                            {
                                m_scale2 = (Scale)result.EntityObject;
                            }
                            else
                            {
                                throw new GetObjectFailedException("Get scale with id : " + feedDistribution.SecondaryScaleId + " failed");
                            }

                            m_mix1Id = feedDistribution.Mix;
                            m_mix2Id = feedDistribution.SecondaryMix;


                            // Mix 1 is weighed on the step's own scale and mix 2 on the secondary
                            // scale. The recomputation below reads both.
                            m_scaleMix1 = this.m_scale;
                            m_scaleMix2 = this.m_scale2;

                            m_distributionFromPenId = m_persistentProgramLineState.Int9;
                            break;
                    }
                }
                else if (m_programLine.Type == ProgramLineType.ADJUST_WEIGHT)
                {
                    // Adjust-weight steps only set the distribution type; none of the feed
                    // distribution members are restored.
                    m_distributionType = DISTRIBUTION_TYPE.AJUSTMENT;
                }
                

                if (m_state == DISTRIBUTION_STATE.DISTRIBUTES)
                {
                    if (m_distributionType != DISTRIBUTION_TYPE.DUAL_PIPE_PEN)
                    {
                        // The scale loses weight as feed leaves it, so the after-threshold weight
                        // minus the current content is what was fed before the breakdown. For
                        // example, 300 kg minus 280 kg adds 20 kg to Double12, while zero or a
                        // negative result adds nothing.
                        double amountInPipeDoneMeasure = m_persistentProgramLineState.Double11 - m_scale.ActualContentKg;

                        if (amountInPipeDoneMeasure > 0)
                        {
                            m_persistentProgramLineState.Double12 += amountInPipeDoneMeasure; 

                            // The updated total is saved right away, so a second breakdown resumes
                            // from the new Double12.
                            this.savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);

                            
                        }
                    }
                    else if (m_distributionType == DISTRIBUTION_TYPE.DUAL_PIPE_PEN)
                    {

                        LogToFile.Instance.logALineToFile("Distribution - m_scaleMix1 startweight : " + m_scaleMix1.ActualContentKg, true);
                        LogToFile.Instance.logALineToFile("Distribution - m_scaleMix2 startweight : " + m_scaleMix2.ActualContentKg, true);
               
                        //for dual pipe, mix1
                        double amountInPipeDoneMeasureMix1 = m_persistentProgramLineState.Double11 - m_scaleMix1.ActualContentKg;

                        if (amountInPipeDoneMeasureMix1 > 0)
                        {
                            m_persistentProgramLineState.Double12 += amountInPipeDoneMeasureMix1; 
                        }                        

                        LogToFile.Instance.logALineToFile("Distribution - Mix1 amount already feed : " + m_persistentProgramLineState.Double12, true);
                        //for dual pipe, mix2
                        double amountInPipeDoneMeasureMix2 = m_persistentProgramLineState.Double14 - m_scaleMix2.ActualContentKg;

                        if (amountInPipeDoneMeasureMix2 > 0)
                        {
                            m_persistentProgramLineState.Double15 += amountInPipeDoneMeasureMix2;
                        }
                        LogToFile.Instance.logALineToFile("Distribution - Mix2 amount already feed : " + m_persistentProgramLineState.Double15, true);

                        this.savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                    }
                }

                // Bool7 restores whether the step was ready for a residue-free component intake.
                m_readyForResidueFreeComponentIntake = m_persistentProgramLineState.Bool7;

                // An existing equipment message is kept. A new one takes its timestamp from Long2,
                // read as DateTime ticks, and reports DISTRIBUTES_FEED for the restored step.
                if (m_equipmentMessage == null)
                {
                    m_equipmentMessage = new OperationMessage(new DateTime(m_persistentProgramLineState.Long2),
                                                                     m_programLine.Type,
                                                                     PROGRAMLINE_STATUS_MESSAGE.DISTRIBUTES_FEED,
                                                                     m_programLine.FK_ProgramProcess_Number,
                                                                     m_programLine.StepNumber,
                                                                     m_programLine.ScaleId,
                                                                     m_programLine.DigitalAgitatorSpeed,
                                                                     0,
                                                                     0,
                                                                     0);
                }
            }
            catch (RemotePDBServerOfflineException roe)
            {
                // An offline remote server gets its own hard alarm that carries the server's Pcid.
                // This catch comes before the generic one, so that case never reaches the generic
                // alarm.
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                                                                       HARD_ALARM_TYPE.OPERATION_ALARM,
                                                                       HARD_ALARM_DESCRIPTION.BREAKDOWN_RESUME_FEEDING_DIST_REMOTE_PDBSERVER_OFFLINE,
                                                                       m_programLine.ScaleId,
                                                                       HARD_ALARM_STATUS.NONACKNOWLEDGED,
                                                                       Clock.Instance.getTime(),
                                                                       ProgramClock.Instance.getTime(),
                                                                       0,
                                                                       roe.Pcid,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0)
                                                     );
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                // Any other failure is logged and raised as a general resume-after-breakdown hard
                // alarm on the step's scale.
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                                                                       HARD_ALARM_TYPE.OPERATION_ALARM,
                                                                       HARD_ALARM_DESCRIPTION.ERROR_DURING_RESUME_OF_PROGRAM_LINE_AFTER_BREAKDOWN,
                                                                       m_programLine.ScaleId,
                                                                       HARD_ALARM_STATUS.NONACKNOWLEDGED,
                                                                       Clock.Instance.getTime(),
                                                                       ProgramClock.Instance.getTime(),
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0)
                );
            }
        }
        #endregion

        #region Interface implementations Alarm

        /// <summary>
        /// Forwards the alarm to the component intake child first, then reacts itself only to
        /// DISTRIBUTION_QUANTITY_TOO_SMALL; every other soft alarm code is ignored here.
        /// </summary>
        public void softAlarm(SoftAlarm softAlarm)
        {
            // Entry marker at extended logging level 1, paired with the exit marker at the end of
            // the method.
            LogToFile.Instance.logALineToFile("del;AO_sa;bwFeedD;1", false, EXTENDED_LOGGING.EXTENDED_LOGGING_LEVEL_1);

            if (componentIntakeExec_BW != null)
            {
                componentIntakeExec_BW.softAlarm(softAlarm);
            }


            try
            {
                if (softAlarm.AlarmCode == SOFT_ALARM_CODE.DISTRIBUTION_QUANTITY_TOO_SMALL)
                {
                    if (m_distributionType != DISTRIBUTION_TYPE.DUAL_PIPE_PEN)
                    {
                        LogToFile.Instance.logALineToFile("PEN NO " + softAlarm.Int1 + " QUANTITY TOO SMALL", true);
                        //This lock is necessary since penNoXXXXQuantityTooSmall is used within setPointChanged()
                        lock (m_setpointLock)
                        {
                            m_changingSetpoint = true;
                        }

                        // The pending CAN event is cleared before the valve is closed, so the
                        // closing cannot fire the old threshold event.
                        clearEventOnCan(m_eventId);
                        closeFeedingValveOnesAtEvent(this.m_activeFeedingPenData.FeedingValveToPen, -1);

                        // The counter is incremented and stored in Int11, then saved, so
                        // resumeAfterBreakdown restores the same count.
                        m_penNoXXXXQuantityTooSmallCounter++;

                        m_penNoXXXXQuantityTooSmall = true;

                        m_persistentProgramLineState.Int11 = m_penNoXXXXQuantityTooSmallCounter;

                        this.savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                        //This lock is necessary since penNoXXXXQuantityTooSmall is used within setPointChanged()
                        lock (m_setpointLock)
                        {
                            m_changingSetpoint = false;
                        }
                        // Set only after the flag is released, so the distribution closes down
                        // even though the CAN event was cleared.
                        m_thresholdReached = true;
                    }
                    else if (m_distributionType == DISTRIBUTION_TYPE.DUAL_PIPE_PEN)
                    {
                        LogToFile.Instance.logALineToFile("PEN NO " + softAlarm.Int1 + " QUANTITY TOO SMALL", true);
                        //This lock is necessary since penNoXXXXQuantityTooSmall is used within setPointChanged()
                        lock (m_setpointLock)
                        {
                            m_changingSetpoint = true;
                        }

                        
                        // Builds a binary output write with value 0 to switch off the output of
                        // the mix whose scale raised the alarm.
                        IOMsg iomsg = new IOMsg();
                        iomsg.Id = UniqueIdCreater.Instance.getUniqueId();

                        IODataMessage iodatamsg = new IODataMessage();
                        iodatamsg.IoMessageType = IO_MESSAGE_TYPE.WRITE_BINARY_OUTPUT;
                        iodatamsg.TheValue = 0;

                        // Mix 1 uses CAN event id 1 and mix 2 uses event id 2, the same ids
                        // eventOnCANSucceeded dispatches on. A scale id matching neither leaves
                        // LogicalId unset.
                        if (softAlarm.ScaleId == m_scaleMix1.Id)
                        {
                            clearEventOnCan(1);
                            iodatamsg.LogicalId = m_activeFeedingPenData.FeedingValveToPen.LogicIOOnesForMix1Out;
                        }
                        else if (softAlarm.ScaleId == m_scaleMix2.Id)
                        {
                            clearEventOnCan(2);
                            iodatamsg.LogicalId = m_activeFeedingPenData.FeedingValveToPen.LogicIOOnesForMix2Out;

                        }
                        
                        // Maps the logical output to its physical id, including the CAN id, before
                        // the message is executed.
                        iodatamsg = LogicalToPhysicalHolder.Instance.getPhysicalId(iodatamsg); //Include CAN-id

                        iomsg.addDataMessage(iodatamsg);
                        executeIOMsg(iomsg);
                        
                        m_penNoXXXXQuantityTooSmallCounter++;
                        // Remembers which scale reported the too-small quantity, next to the
                        // shared counter saved in Int11.
                        m_weighingRateTooLowScaleId = softAlarm.ScaleId;
                        m_persistentProgramLineState.Int11 = m_penNoXXXXQuantityTooSmallCounter;

                        this.savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                        //This lock is necessary since penNoXXXXQuantityTooSmall is used within setPointChanged()
                        lock (m_setpointLock)
                        {
                            m_changingSetpoint = false;
                        }
                        // The mix is marked too small and its afterflow measurement as done, and
                        // its done method runs directly on this thread, unlike the CAN path, which
                        // uses a new thread.
                        if (softAlarm.ScaleId == m_scaleMix1.Id)
                        {
                            m_penNoXXXXQuantityTooSmallMix1 = true;
                            m_doneMeasuringAfterflowMix1 = true;
                            distributionDualPipePenDoneMix1();
                        }
                        else if (softAlarm.ScaleId == m_scaleMix2.Id)
                        {
                            m_penNoXXXXQuantityTooSmallMix2 = true;
                            m_doneMeasuringAfterflowMix2 = true;
                            distributionDualPipePenDoneMix2();

                        }

                    }
                }
                
            }
            catch (Exception e)
            {
                // Errors in the handling are logged and swallowed, so the exit marker below is
                // still written.
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
            LogToFile.Instance.logALineToFile("del;AO_sa;bwFeedD;-1", false, EXTENDED_LOGGING.EXTENDED_LOGGING_LEVEL_1);
        }



        /// <summary>
        /// Any hard alarm marks the scale and pipe equipment as stopped before it is forwarded to
        /// the child.
        /// </summary>
        public void hardAlarm(HardAlarm hardAlarm)
        {
            m_scaleAndPipeEquipmentRunning = false;

            if (componentIntakeExec_BW != null)
            {
                componentIntakeExec_BW.hardAlarm(hardAlarm);
            }
        }

        public void hardAlarmReset(HardAlarm hardAlarm)
        {
            // Only resetting the remote-server-offline alarm zeroes the quantity-too-small
            // counter. The zero is not written to Int11 here.
            if (hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.REMOTE_PDBSERVER_OFFLINE)
            {
                m_penNoXXXXQuantityTooSmallCounter = 0;
            }

            if (componentIntakeExec_BW != null)
            {
                componentIntakeExec_BW.hardAlarmReset(hardAlarm);
            }
        }

        /// <summary>
        /// Soft alarm resets are only forwarded; this workflow keeps no soft alarm state of its
        /// own.
        /// </summary>
        public void softAlarmReset(SoftAlarm softAlarm)
        {
            if (componentIntakeExec_BW != null)
            {
                componentIntakeExec_BW.softAlarmReset(softAlarm);
            }
        }

        #endregion

        #region Interface implementations SetPoint
        /// <summary>
        /// The flag and the new value are set together under the lock before the worker thread
        /// starts. From then on, CAN callbacks stop treating events as the threshold being reached.
        /// The work itself runs in setpointChanged on that thread, so this call returns at once.
        /// </summary>
        public void setPointChanged(int setPoint)
        {
            try
            {
                lock (m_setpointLock)
                {
                    m_changingSetpoint = true;
                    m_setpoint = setPoint;
                }

                new Thread(new ThreadStart(setpointChanged)).Start();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
        }

        /// <summary>
        /// During component intake or CLOSE_SHOVE_FEED, the child's setpoint is reported, or 0 if
        /// no child exists. In every other state, the stored setpoint is returned, converted to
        /// int.
        /// </summary>
        public int getSetPoint()
        {
            if (m_state == DISTRIBUTION_STATE.INTAKES_COMPONENT ||
                m_state == DISTRIBUTION_STATE.CLOSE_SHOVE_FEED
                )
            {
                if (componentIntakeExec_BW != null)
                {
                    return componentIntakeExec_BW.getSetPoint();
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return (int)m_setpoint;
            }
        }

        #endregion

        #region Interface implementations IIOMessDispatcherObserver


        /// <summary>
        /// No action is taken for logical unit changes.
        /// </summary>
        public void logicalUnitChanged(IOMsg msg)
        {
        }


        #endregion


        #region IIOMessageObserver members
        /// <summary>
        /// IO results are not acted on; the success and failure callbacks are both empty.
        /// </summary>
        public void IOActionPerformed(IOMsg msg)
        {
        }

        public void IOActionFailed(IOMsg msg)
        {
        }
        #endregion

        #region ICanEvnObserver members
        /// <summary>
        /// This notifier is activated if the event on the CAN was successful or failed.
        /// </summary>
        /// <param name="eventId"></param>
        public void eventOnCANSucceeded(int eventId)
        {
            // Logs the event id and flag. Under m_setpointLock, it marks the threshold as reached
            // unless a setpoint change or a too-small alarm is in progress. For dual-pipe
            // distribution, event 1 starts the mix 1 done handling and event 2 the mix 2 done
            // handling. Errors are logged without the true flag used elsewhere.
            try
            {
                LogToFile.Instance.logALineToFile("UniversalDistribution_BW.eventOnCANSucceeded = ", false);

                LogToFile.Instance.logALineToFile("eventId = " + eventId, false);
                LogToFile.Instance.logALineToFile("m_changingSetpoint = " + m_changingSetpoint, false);

                lock (m_setpointLock)
                {
                    if (!m_changingSetpoint)
                    {
                        m_thresholdReached = true;

                        /* FeedingIngredient needs the last actual startweight on the scale that was read before setpoint was reached.
                        * When the event on the CAN has been cleared the last read setpoint will be used to calculate the first actual
                        * start weight for child process FeedingIngredient.cs
                        * 
                        * Use this weight to check significant fluctuation on the scale before feeding.
                        * 
                        */


                        if (this.m_scale != null)
                        {
                            // The scale weight at the threshold is logged only when a scale is
                            // set, since m_scale can be null here.
                            LogToFile.Instance.logALineToFile("Distribution * scale weight at threshold : " + this.m_scale.ActualContentKg, true);
                        }
                    }

                    if (m_distributionType == DISTRIBUTION_TYPE.DUAL_PIPE_PEN)
                    {
                        //This one should not be started within a lock (Since, it calls distributionDualPipePenDoneMix1() that calls clearevents()
                        if (eventId == 1)
                        {
                            // The done methods run on their own threads rather than inside this
                            // lock. Any other event id starts nothing.
                            new Thread(new ThreadStart(distributionDualPipePenDoneMix1)).Start();
                        }
                        else if (eventId ==2)
                        {
                            new Thread(new ThreadStart(distributionDualPipePenDoneMix2)).Start();
                        }
                    }

                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, false);
                LogToFile.Instance.logALineToFile(e.StackTrace, false);
            }
        }

        /// <summary>
        /// Follows the same rule as a successful event, but without the dual-pipe dispatch, so a
        /// failed event never starts the per-mix done handling.
        /// </summary>
        public void eventOnCANFailed(int eventId)
        {
            lock (m_setpointLock)
            {
                if (!m_changingSetpoint)
                {
                    //Even if the clear event on can failed the distribution has reached the threshold
                    //and we must close down.
                    m_thresholdReached = true;
                }
            }
        }
        #endregion

        #region ICanEventReceiverObserver members

        /// <summary>
        /// Every event from the CAN receiver is handled as a successful event with its id, so event
        /// ids 1 and 2 drive the dual-pipe mix handling.
        /// </summary>
        public void CanEvent(object sender, CANEventArgs args)
        {
            LogToFile.Instance.logALineToFile("UniversalDistribution_BW : EventId = " + args.CanEventId, false);

            this.eventOnCANSucceeded(args.CanEventId);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Sets the keep-running flag for the chosen mix and starts a new repeating timer with a
        /// 5000 ms interval for that mix's elapsed handler. A mix number other than the first or
        /// second pipe does nothing.
        /// </summary>
        private void startPumpKeepAliveTimer(PIPE_MIX_NUMBER mixNo)
        {
            if (mixNo == PIPE_MIX_NUMBER.FIRST_PIPE)
            {
                this.KeepPumpMix1Running = true;

                m_pumpKeepAliveTimerMix1 = new System.Timers.Timer(5000);
                m_pumpKeepAliveTimerMix1.Elapsed += new ElapsedEventHandler(m_pumpKeepAliveTimerMix1_Elapsed);
                m_pumpKeepAliveTimerMix1.AutoReset = true;

                m_pumpKeepAliveTimerMix1.Start();
            }
            else if (mixNo == PIPE_MIX_NUMBER.SECOND_PIPE)
            {
                this.KeepPumpMix2Running = true;

                m_pumpKeepAliveTimerMix2 = new System.Timers.Timer(5000);
                m_pumpKeepAliveTimerMix2.Elapsed += new ElapsedEventHandler(m_pumpKeepAliveTimerMix2_Elapsed);
                m_pumpKeepAliveTimerMix2.AutoReset = true;

                m_pumpKeepAliveTimerMix2.Start();
            }
        }

        /// <summary>
        /// Stops, closes and drops the chosen mix's timer and does nothing if none exists. The
        /// KeepPump flag set by the start method is not changed here.
        /// </summary>
        private void stopPumpKeepAliveTimer(PIPE_MIX_NUMBER mixNo)
        {
            if (mixNo == PIPE_MIX_NUMBER.FIRST_PIPE)
            {
                if (m_pumpKeepAliveTimerMix1 != null)
                {
                    this.m_pumpKeepAliveTimerMix1.Stop();
                    this.m_pumpKeepAliveTimerMix1.Close();
                    this.m_pumpKeepAliveTimerMix1 = null;
                }
            }
            else if (mixNo == PIPE_MIX_NUMBER.SECOND_PIPE)
            {
                if (m_pumpKeepAliveTimerMix2 != null)
                {
                    this.m_pumpKeepAliveTimerMix2.Stop();
                    this.m_pumpKeepAliveTimerMix2.Close();
                    this.m_pumpKeepAliveTimerMix2 = null;
                }
            }
        }

        #endregion
    }
}

/*
 * Runs residue-free feed distribution for one scale. startDistributionToPensResidueFree checks the
 * scale weight and the pipe setup once, then works through a stack of pipe sequences, changing the
 * batch on each sequence's pipes via changeBatchOnPipes and feeding its pens through
 * residueFreeFeeding. residueFreeFeeding starts the equipment with
 * prepareScalePipesForResidueFreeFeeding when it is not running and feeds pens one at a time. It
 * then either halts for component intake or books the new pipe contents with
 * regNewPipeContentsAfterFeeding. preparePipesForChangeBatchOnPipe sets up the flow and
 * recirculation valves, the pump and the secondary scale for a batch change. Progress flags and
 * weights live in m_persistentProgramLineState, which is written to the database after most
 * changes.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Threading;

    using Lanrarex.Ixvario.PDBServer.BusinessComponents;
    using Lanrarex.Ixvario.PDBServer.BusinessEntities;

    public partial class UniversalDistribution_BW : ProgramLine_BW, IAlarmObserver,
        ISetPointObserver, IIOMessageObserver {

        /// <summary>
        /// Opens flow and recirculation valves on every pipe in pipesAL, starts the feed pump at
        /// the recirculation speed of the lowest-Id pipe and presses the secondary scale, then
        /// returns the scale content in kg. pipesAL must hold at least one pipe, since the chosen
        /// pipe is dereferenced when the pump starts. With firstSeq the pump is stopped and the
        /// shut-off valve closed beforehand, and a pressure test runs before the secondary scale is
        /// pressed.
        /// </summary>
        private double preparePipesForChangeBatchOnPipe(Scale scale, ArrayList pipesAL, bool firstSeq) {
            // Get the pipe closest to the scale: 
            Pipe pipeFromScale = null;
            // Picks the pipe with the smallest Id, so for Ids 7, 3 and 5 the result is pipe 3; it
            // stays null for an empty list.
            foreach (Pipe pipe in pipesAL) {
                if (pipeFromScale == null || pipe.Id < pipeFromScale.Id) {
                    pipeFromScale = pipe;
                }
            }

            // Long2 of the persisted state is read as DateTime ticks; the agitator speed goes in
            // as the digital speed, and the analog speed and both weights are sent as 0.
            OperationMessage opMsg =
                new OperationMessage(new System.DateTime(m_persistentProgramLineState.Long2),
                m_programLine.Type, // Type of program line
                PROGRAMLINE_STATUS_MESSAGE.FEEDING_ON_PIPE_IN_OP, // Program line status
                m_programLine.FK_ProgramProcess_Number, // Program process number
                m_programLine.StepNumber, // Step number
                m_programLine.ScaleId,
                m_programLine.DigitalAgitatorSpeed, // Recirculation digital feed pump speed
                0, // Analog feed pump speed
                0, // Required weight kg
                0); // Actual weight kg

            this.informGui(opMsg);
            // Only the first sequence stops the running pump and closes the shut-off valve; later
            // sequences continue with the equipment as it is.
            if (firstSeq) {
                FeedPumpStartStop_BW.Instance.stopFeedPump(scale.Id);
                closeShutOffValve(scale.Id);
            }
            
            foreach (Pipe pipe in pipesAL) {
                ProgramInterpreter.Instance.activateLightOnPipe(pipe);
            }

            // All valve changes below are collected into one message with a fresh id and sent
            // together by executeIOMsg.
            IOMsg ioMsg = new IOMsg();
            ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            ioMsg = ScaleEquipment_BC.Instance.addThrottleValve(scale.Id, this.m_throttleValve, ioMsg);
            ioMsg = ScaleEquipment_BC.Instance.addMixingTankValve(scale.Id, true, ioMsg);
            ioMsg = ScaleEquipment_BC.Instance.addShutOffValve(scale.Id, SHUTOFF_VALVE.FIRST_CLOSED, ioMsg);

            // Directions not listed in the switch add no pump-direction or by-pass entry;
            // FORWARD_BACKWARD sets both directions in the same message.
            switch (this.m_pumpDirection) {
                case PUMP_DIRECTION.FORWARD:
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionForward(scale.Id, true, ioMsg);
                    break;
                case PUMP_DIRECTION.BACKWARD:
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionBackward(scale.Id, true, ioMsg);
                    break;
                case PUMP_DIRECTION.BY_PASS:
                    ioMsg = ScaleEquipment_BC.Instance.addByPassValve(scale.Id, true, ioMsg);
                    break;
                case PUMP_DIRECTION.FORWARD_BACKWARD:
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionForward(scale.Id, true, ioMsg);
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionBackward(scale.Id, true, ioMsg);
                    break;
            }

            // Each pipe gets four MIX1 entries: flow inlet, flow outlet, recirculation inlet and
            // recirculation outlet.
            foreach (Pipe pipe in pipesAL) {
                // Open all the valves on the pipes
                ioMsg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FLOW,
                    PIPE_VALVE_POSITION.INLET, PIPE_MIX_NUMBER.MIX1, true, ioMsg);

                ioMsg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FLOW,
                    PIPE_VALVE_POSITION.OUTLET, PIPE_MIX_NUMBER.MIX1, true, ioMsg);

                ioMsg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RECIRCULATION,
                    PIPE_VALVE_POSITION.INLET, PIPE_MIX_NUMBER.MIX1, true, ioMsg);

                ioMsg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RECIRCULATION,
                    PIPE_VALVE_POSITION.OUTLET, PIPE_MIX_NUMBER.MIX1, true, ioMsg);
            }

            // The GUI flags are set before the message is executed and are only sent to the GUI
            // further down.
            this.m_equipmentMessage.CentralFlowValveMix1Active = true;
            this.m_equipmentMessage.DecentralFlowValveMix1Active = true;
            this.m_equipmentMessage.CentralRecirculationValveMix1Active = true;
            this.m_equipmentMessage.DecentralRecirculationValveMix1Active = true;

            // The weight is read before the valve message runs, so the pressure test below gets
            // the content from before these valve changes.
            double startWeight = scale.ActualContentKg;

            this.executeIOMsg(ioMsg);

            this.m_speedRegulatingState = SpeedRegulatingState.Startup;

            // Create a timer that resets the shutOffValve
            this.m_stopShutoffValveTimer = new System.Timers.Timer(20000);
            // With AutoReset false, Elapsed is raised once, 20 seconds after Start, on a separate
            // thread while the steps below carry on.
            this.m_stopShutoffValveTimer.AutoReset = false;
            this.m_stopShutoffValveTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_stopShutoffValveTimer_Elapsed);
            this.m_stopShutoffValveTimer.Start();

            this.m_equipmentMessage.ThrottleValveActive = true;
            this.m_equipmentMessage.MixingtankValveActive = true;
            informGui(this.m_equipmentMessage);

            // The pump starts only after waitForPumpStartDelay returns and after the valve message
            // has been executed; the analog speed is fixed at 100.
            this.waitForPumpStartDelay(scale);
            FeedPumpStartStop_BW.Instance.startFeedPump(scale.Id, pipeFromScale.RecirculationDigitalFeedPumpSpeed, 100);
            this.m_equipmentMessage.FeedPumpActive = true;
            informGui(this.m_equipmentMessage);

            // The pressure test runs only for the first sequence, using the weight read before the
            // valves were switched.
            if (firstSeq) {
                presureTestPipe(scale, pipeFromScale, startWeight);
            }

            ioMsg = new IOMsg();
            ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
            // A second message presses the secondary scale of the program line; the cast means
            // m_programLine must be a FeedDistribution here.
            ioMsg = ScaleEquipment_BC.Instance.addScaleEquipment(
                ((FeedDistribution)m_programLine).SecondaryScaleId, SCALE_DESCRIPTION.SECONDARY_SCALE_PRESSED, true, ioMsg);
            this.executeIOMsg(ioMsg);
            // Marks the equipment as running, which residueFreeFeeding checks before preparing it
            // again.
            this.m_scaleAndPipeEquipmentRunning = true;
            this.informGui(this.m_equipmentMessage);

            // The returned weight is read after the pump start and any pressure test, so it can
            // differ from startWeight.
            return scale.ActualContentKg;
        }

        /// <summary>
        /// Sets up scale and pipes for feeding pens. Unlike the batch-change setup, it opens only
        /// the flow valves, sends no shut-off valve entry, starts the pump at the digital and
        /// analog feed speeds of the lowest-Id pipe, and starts no timer or secondary scale. It
        /// returns the scale content in kg afterwards, and pipesAL must not be empty.
        /// </summary>
        private double prepareScalePipesForResidueFreeFeeding(Scale scale, ArrayList pipesAL, bool firstSeq) {
            // Get the pipe closest to the scale: 
            Pipe pipeFromScale = null;
            foreach (Pipe pipe in pipesAL) {
                if (pipeFromScale == null || pipe.Id < pipeFromScale.Id) {
                    pipeFromScale = pipe;
                }
            }
            
            // On the first sequence the shut-off valve is opened and then set to the
            // OpeningPercentage of the lowest-Id pipe.
            if (firstSeq) {
                openShutOffValve(scale.Id);

                setShutOffValveInPosition(scale.Id, pipeFromScale.OpeningPercentage);
            }

            foreach (Pipe pipe in pipesAL) {
                ProgramInterpreter.Instance.activateLightOnPipe(pipe);
            }

            IOMsg ioMsg = new IOMsg();
            ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            ioMsg = ScaleEquipment_BC.Instance.addThrottleValve(scale.Id, this.m_throttleValve, ioMsg);
            ioMsg = ScaleEquipment_BC.Instance.addMixingTankValve(scale.Id, true, ioMsg);


            switch (this.m_pumpDirection) {
                case PUMP_DIRECTION.FORWARD:
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionForward(scale.Id, true, ioMsg);
                    break;
                case PUMP_DIRECTION.BACKWARD:
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionBackward(scale.Id, true, ioMsg);
                    break;
                case PUMP_DIRECTION.BY_PASS:
                    ioMsg = ScaleEquipment_BC.Instance.addByPassValve(scale.Id, true, ioMsg);
                    break;
                case PUMP_DIRECTION.FORWARD_BACKWARD:
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionForward(scale.Id, true, ioMsg);
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionBackward(scale.Id, true, ioMsg);
                    break;
            }

            // Recirculation valves get no entry in this message, so they keep whatever state they
            // already have.
            foreach (Pipe pipe in pipesAL) { // Open the flow valves on the pipes
                ioMsg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FLOW,
                    PIPE_VALVE_POSITION.INLET, PIPE_MIX_NUMBER.MIX1, true, ioMsg);

                ioMsg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FLOW,
                    PIPE_VALVE_POSITION.OUTLET, PIPE_MIX_NUMBER.MIX1, true, ioMsg);
            }

            this.m_equipmentMessage.CentralFlowValveMix1Active = true;
            this.m_equipmentMessage.DecentralFlowValveMix1Active = true;

            double startWeight = scale.ActualContentKg;

            this.executeIOMsg(ioMsg);

            this.m_equipmentMessage.ThrottleValveActive = true;
            this.m_equipmentMessage.MixingtankValveActive = true;
            informGui(this.m_equipmentMessage);

            this.waitForPumpStartDelay(scale);
            FeedPumpStartStop_BW.Instance.startFeedPump(scale.Id, pipeFromScale.DigitalFeedPumpSpeed, pipeFromScale.AnalogFeedPumpSpeed);
            this.m_equipmentMessage.FeedPumpActive = true;
            informGui(this.m_equipmentMessage);

            if (firstSeq) {
                presureTestPipe(scale, pipeFromScale, startWeight);
            }
            this.m_scaleAndPipeEquipmentRunning = true;
            this.informGui(this.m_equipmentMessage);

            return scale.ActualContentKg;
        }

        /// <summary>
        /// Feeds the pens of one pipe sequence in order, removing each fed pen from both
        /// pensInFeedingSeqAL and m_allFeedingPenDataAL. This goes on until the list is empty or
        /// m_readyForResidueFreeComponentIntake is set. In the second case the pen being fed stays
        /// in both lists, the equipment stops and ReadyForComponentIntake is raised so the caller
        /// leaves its loop. When the list empties while the line should run, the pipe contents are
        /// booked and the feeding flags reset.
        /// </summary>
        private void residueFreeFeeding(Scale scale, ArrayList pipesAL, ArrayList pensInFeedingSeqAL, int feedingBatchId) {
            // Component values of the batch with feedingBatchId are cached before any pen is fed;
            // the caller empties this cache when distribution ends without component intake.
            MixFunctions.Instance.cacheComponentValuesBeforeFeeding((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(feedingBatchId).EntityObject);

            Pipe pipeFromScale = null;
            foreach (Pipe pipe in pipesAL) {
                if (pipeFromScale == null || pipe.Id < pipeFromScale.Id) {
                    pipeFromScale = pipe;
                }
            }

            FeedingPenData feedingPenData = null;
            

            // A scale at or below MinInTank before component intake has run asks for intake and
            // returns without feeding or starting anything; with MinInTank 150, a content of 150
            // kg already returns here.
            if (scale.ActualContentKg <= scale.MinInTank && !this.ComponentIntakeDone) {
                this.ReadyForComponentIntake = true;
                savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                return;
            }

            // The start weight is recorded only while feeding is not flagged as running, so a
            // repeated call after intake keeps the weight from the first call.
            if (!this.FeedingRunning) {

                this.ScaleWeightAtFeedingStart = scale.ActualContentKg;

                this.FeedingRunning = true;
                savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
            }
            if (pensInFeedingSeqAL.Count > 0) {

                // Equipment is set up with firstSeq false, so no shut-off valve opening or
                // pressure test happens from here.
                if (!this.m_scaleAndPipeEquipmentRunning) {
                    prepareScalePipesForResidueFreeFeeding(scale, pipesAL, false);
                }

                feedingPenData = getNextFeedingPenData(pensInFeedingSeqAL, null);

                // Bool5 records that the start-at-pen event was logged; the first pass logs it and
                // sends the start message, later passes send a distribution message instead.
                if (!m_persistentProgramLineState.Bool5 && feedingPenData != null) {
                    createStartAtPenLogEvent(feedingPenData.Pen.Id);
                    sendStartOperationMessageToGui(feedingPenData.Pen.Id);
                    m_persistentProgramLineState.Bool5 = true;
                    savePersistentProgramLineStateToDatabase(this.m_persistentProgramLineState);
                } else if (m_persistentProgramLineState.Bool5 && feedingPenData != null) {
                    // Amounts are the pen's distribution quantity split by mix percentage and
                    // truncated to int: 250 kg with Mix1Percent 40 gives 100, and with Mix2Percent
                    // 60 gives 150. Double12 and Double15 of the persisted state are truncated
                    // too.
                    sendDistributionMessage(feedingPenData.Pen.Id,
                        (int)((feedingPenData.Pen.DistributionQuantityKg * feedingPenData.Mix1Percent) / 100),
                        (int)m_persistentProgramLineState.Double12,
                        feedingPenData.Pen.Section_Id, 
                        feedingPenData.FeedingValveToPen.AfterflowInKg,
                        (int)((feedingPenData.Pen.DistributionQuantityKg * feedingPenData.Mix2Percent) / 100),
                        (int)m_persistentProgramLineState.Double15,
                        feedingPenData.FeedingValveToPen.SecondaryAfterflowInKg);
                }

                // Double11 takes the weight of m_scale and Int9 the pen about to be fed, both
                // saved before feeding starts.
                m_persistentProgramLineState.Double11 = m_scale.ActualContentKg;
                m_persistentProgramLineState.Int9 = feedingPenData.Pen.Id;
                savePersistentProgramLineStateToDatabase(this.m_persistentProgramLineState);

                stateChanged(DISTRIBUTION_STATE.FEEDING_ON_PIPE_IN_OP);

                while (pensInFeedingSeqAL.Count > 0) {
                    feedPen(feedingPenData, pipeFromScale);

                    // Only a pen fed without the intake flag being raised is removed;
                    // m_feedingPenDataOnPipeAL then refers to the same list object as
                    // pensInFeedingSeqAL.
                    if (!this.m_readyForResidueFreeComponentIntake) {

                        this.m_allFeedingPenDataAL.Remove(feedingPenData);
                        pensInFeedingSeqAL.Remove(feedingPenData);

                        this.m_feedingPenDataOnPipeAL = pensInFeedingSeqAL;

                        feedingPenData = getNextFeedingPenData(pensInFeedingSeqAL, null);
                       
                        // With no next pen the feeding valve is shown as inactive.
                        if (feedingPenData != null) {
                            m_persistentProgramLineState.Int9 = feedingPenData.Pen.Id;
                            savePersistentProgramLineStateToDatabase(this.m_persistentProgramLineState);
                        } else {
                            this.m_equipmentMessage.FeedingValveActive = false;
                            informGui(this.m_equipmentMessage);
                        }
                    }

                    if (this.m_readyForResidueFreeComponentIntake) {
                        this.ReadyForComponentIntake = true;

                        // Amount fed so far in this run: 1200 kg at start and 800 kg now gives 400
                        // kg, which regNewPipeContentsAfterFeeding uses once intake has run.
                        this.FeedAmountBeforeComponentIntake = this.ScaleWeightAtFeedingStart - scale.ActualContentKg;

                        savePersistentProgramLineStateToDatabase(this.m_persistentProgramLineState);

                        // The last pen's feeding valve is closed here, except for hydraulic liquid
                        // dosing.
                        if (this.m_lastFeedingPenData != null &&
                            this.m_distributionType != DISTRIBUTION_TYPE.HYDRAULIC_LIQUID_DOSING) {
                            this.closeFeedingValveAtEvent(this.m_lastFeedingPenData.FeedingValveToPen, -1);
                        }

                        stopEquipmentForResidueFreeFeeding(scale, pipesAL);
                        this.m_equipmentMessage.FeedingValveActive = false;
                        this.informGui(this.m_equipmentMessage);

                        // Breaking leaves the current pen in both lists, so a later call starts
                        // with it again.
                        break;
                    }
                } // while (pensInFeedingSeqAL.Count > 0)
                // Runs only when the loop ended with all pens fed; after a break for intake, or
                // when the line should stop, the flags and weights are kept.
                if (!this.ReadyForComponentIntake && this.m_shouldBeRunning) {
                    regNewPipeContentsAfterFeeding();
                    this.FeedAmountBeforeComponentIntake = 0;
                    this.FeedingRunning = false;
                    this.PipeReadyForFeeding = false;
                    this.AmountPushedOnPipeBeforeComponentIntake = 0;
                    this.ScaleStartWeight = 0;
                    savePersistentProgramLineStateToDatabase(this.m_persistentProgramLineState);
                }
            }

        } // residueFreeFeeding(...)

        /// <summary>
        /// Books what the run pushed onto the pipe as new batch records, but only once component
        /// intake has run; otherwise it returns without change. Both branches run the linked-pipe
        /// algorithm, compute average analysis values for the pushed-out batches and register the
        /// result. If registration fails, the previous state is restored and DatabaseErrorException
        /// is thrown; on success the state stays WAIT.
        /// </summary>
        private void regNewPipeContentsAfterFeeding() {
            if (!this.ComponentIntakeDone) {
                return;
            }

            if (this.FeedAmountBeforeComponentIntake > 0) {
                
                double amountPushedOnPipe = this.FeedAmountBeforeComponentIntake;
                // With an amount fed before intake, the scale difference is taken from Double13 of
                // the persisted state: 1500 kg there and 900 kg now gives 600 kg.
                double scaleWeightDiff = m_persistentProgramLineState.Double13 - m_scale.ActualContentKg;

                // Remains on Pipe:
                ArrayList remainsOnPipeBatches = new ArrayList();

                // Feeded amount of components from mixer:
                ArrayList pushedOutBatches = new ArrayList();
                PipeContents_BC.Instance.postFeedingOnLinkedPipeAlgorithm(
                   this.m_scale.ActualContentBatch.BatchNo,
                   scaleWeightDiff,
                   this.FeedingFromBatchNo,
                   amountPushedOnPipe,
                   this.LastPipeInOperation,
                   out remainsOnPipeBatches,
                   out pushedOutBatches,
                   m_scale.Id,
                   1,
                   1);

                foreach (Batch batch in pushedOutBatches) {
                    MixFunctions.Instance.calcAverageAnalysisValuesForBatch(batch);
                }

                // The current state is kept so it can be restored if registration fails.
                DISTRIBUTION_STATE state = this.m_state;
                stateChanged(DISTRIBUTION_STATE.WAIT);
                if (!BatchHolder.Instance.regNewBatchOnPipe(this.m_scale.ActualContentBatch, remainsOnPipeBatches, pushedOutBatches, 0, new LogEvent(), m_persistentProgramLineState.clone()).Succeed)
                {
                    stateChanged(state);
                    throw new DatabaseErrorException("regNewBatchOnPipe failed");
                }
            }
            else {
                // Without an amount fed before intake, the difference is taken from the weight at
                // feeding start, and 0 kg is passed as the pushed amount.
                double scaleWeightDiff = this.ScaleWeightAtFeedingStart - m_scale.ActualContentKg;

                // Remains on Pipe:
                ArrayList remainsOnPipeBatches = new ArrayList();

                // Feeded amount of components from mixer:
                ArrayList pushedOutBatches = new ArrayList();
                PipeContents_BC.Instance.postFeedingOnLinkedPipeAlgorithm(
                   this.m_scale.ActualContentBatch.BatchNo,
                   scaleWeightDiff,
                   this.FeedingFromBatchNo,
                   0,
                   this.LastPipeInOperation,
                   out remainsOnPipeBatches,
                   out pushedOutBatches,
                   m_scale.Id,
                   1,
                   1);

                DISTRIBUTION_STATE state = this.m_state;
                stateChanged(DISTRIBUTION_STATE.WAIT);

                foreach (Batch batch in pushedOutBatches) {
                    MixFunctions.Instance.calcAverageAnalysisValuesForBatch(batch);
                }

                if (!BatchHolder.Instance.regNewBatchOnPipe(this.m_scale.ActualContentBatch, remainsOnPipeBatches, pushedOutBatches, 0, new LogEvent(), m_persistentProgramLineState.clone()).Succeed)
                {
                    stateChanged(state);
                    throw new DatabaseErrorException("regNewBatchOnPipe failed");
                }
            }
        }

        /// <summary>
        /// Drives a whole residue-free distribution. It checks once that the scale holds enough for
        /// all pens, checks the pipe configuration, then handles the sequences on m_feedingSeqStack
        /// from the top. It ends in componentIntake when intake is needed; otherwise it stops
        /// distribution and reports the line done, or throws StopProgramLineException when
        /// m_shouldBeRunning is false.
        /// </summary>
        private void startDistributionToPensResidueFree()
        {
            #region Amount in Scale
            // AmountInScaleChecked is persisted, so a repeated call skips the weight check and its
            // log event.
            if (!this.AmountInScaleChecked)
            {
                FeedDistribution feedDistribution = (FeedDistribution)m_programLine;

                INTAKE_MIX intakeMix = INTAKE_MIX.ALFA_CATTLE;
                // Distribution types not listed keep ALFA_CATTLE.
                switch (feedDistribution.FeedDistributionType)
                {
                    case FEED_DISTRIBUTION_TYPE.CATTLE: intakeMix = INTAKE_MIX.ALFA_CATTLE; break;
                    case FEED_DISTRIBUTION_TYPE.POULTRY: intakeMix = INTAKE_MIX.BETA_POLTRY; break;
                    case FEED_DISTRIBUTION_TYPE.TEST: intakeMix = INTAKE_MIX.TEST; break;
                }
                double eductor1PCT = 0;
                int numberOfPensInExitRange = 0;

                double neededAmount = MixFunctions.Instance.calcNeededAmountForResidueFree(
                    feedDistribution.DistributionForPensFromInclNo,
                    feedDistribution.DistributionForPensToInclNo,
                    intakeMix,
                    feedDistribution.DistributionNo,
                    feedDistribution.MaximumDistributionforPen,
                    feedDistribution.Mix,
                    feedDistribution.DistributionPctOfDailyQuantity,
                    out eductor1PCT,
                    out numberOfPensInExitRange);

                #region Log requiredScaleWeight
                LogEvent logEvent = new LogEvent(
                            Lanrarex.Ixvario.PDBServer.BusinessWorkflows.Clock.Instance.getTime(),
                            LOGEVENT_ENTRY_TYPE.REQUIRED_WEIGHT_ON_SCALE,
                            LOGEVENT_LOG_GROUP.PROGRAMLINE,
                            m_programLine.ScaleId,
                            0,
                            0,
                            0);
                // The needed amount is rounded to one decimal for the log, so 512.36 kg is logged
                // as 512.4.
                logEvent.Double1 = Math.Round(neededAmount, 1);
                logEvent.ProgramProcessNo = m_programLine.FK_ProgramProcess_Number;
                logEvent.StepNo = m_programLine.StepNumber;
                logEvent.ScaleActualWeight = m_scale.ActualContentKg;
                logEvent.RetAf = -1;
                this.saveLogEventToDatabase(logEvent);
                #endregion

                // The scale must hold the needed amount plus MinInTank, less the margin
                // LEGAL_FEEDING_AMOUNT_BELOW_MININTANK. With needed 500, MinInTank 100 and margin
                // 20, at least 580 kg is required, so 579 kg raises the hard alarm.
                if (m_scale.ActualContentKg < (neededAmount + this.m_scale.MinInTank - LEGAL_FEEDING_AMOUNT_BELOW_MININTANK))
                {
                    // Convert.ToInt32 rounds the needed amount to the nearest integer for the
                    // alarm.
                    createHardAlarm(HARD_ALARM_TYPE.CHECK_PIPE_AND_SCALE,
                                    HARD_ALARM_DESCRIPTION.TO_LOW_LEVEL_IN_SCALE_BEFORE_FEEDING,
                                    m_scale.Id, m_scale.Id, System.Convert.ToInt32(neededAmount));
                    throw new StopProgramLineException("hard alarm created");
                }

                this.AmountInScaleChecked = true;
                savePersistentProgramLineStateToDatabase(this.m_persistentProgramLineState);
            }
            #endregion

            ProgramInterpreter.Instance.startFeedDistribution(m_scale.Id);
            Hashtable pipesHT = getPipesToPens(this.m_allFeedingPenDataAL);

            // More than one pipe is allowed only if every pipe is linked. Every pipe Id in pipesHT
            // must also be among the logical pipes of each physical pipe. Any failure raises a
            // hard alarm, stops distribution and throws.
            foreach (Pipe pipe in pipesHT.Values) {
                // A single non-linked pipe passes this test and still goes through the
                // logical-pipe check below.
                if (!pipe.LinkedPipe && pipesHT.Count > 1) {
                    createHardAlarm(HARD_ALARM_TYPE.PROGRAM_FAILURE,
                                    HARD_ALARM_DESCRIPTION.FEEDING_FAILURE_CHECK_PIPE_CONFIGURATION,
                                    m_programLine.ScaleId, 
                                    0, 
                                    HARD_ALARM_DESCRIPTION_ENUM.TO_PENS_PROBLEM_WHEN_USING_NONLINKED_PIPE);
                    ProgramInterpreter.Instance.stopFeedDistribution(m_scale.Id);
                    throw new StopProgramLineException("hard alarm created");
                }
                else {
                    Hashtable allLogicalPipes = getAllLogicalPipesForPhysicalPipe(pipe.Id);
                    // For all the pipes in pipesHT any logical pipe should exists in allLogicalPipes
                    foreach (int pipeId in pipesHT.Keys) {
                        if (!allLogicalPipes.ContainsKey(pipeId)) {
                            createHardAlarm(HARD_ALARM_TYPE.PROGRAM_FAILURE,
                                    HARD_ALARM_DESCRIPTION.FEEDING_FAILURE_CHECK_PIPE_CONFIGURATION,
                                    m_programLine.ScaleId,
                                    0,
                                    HARD_ALARM_DESCRIPTION_ENUM.TO_PENS_PROBLEM_WHEN_USING_NONLINKED_PIPE);
                            ProgramInterpreter.Instance.stopFeedDistribution(m_scale.Id);
                            throw new StopProgramLineException("hard alarm created");
                        }
                    }
                }
            }

            // firstSeq is passed to changeBatchOnPipes and is true only on the first pass of the
            // loop.
            bool firstSeq = true;
            m_feedingSeqStack = splitPipesInFeedingSeqs(pipesHT);
            
            
            
            while (this.m_feedingSeqStack.Count > 0) {
                // Peek rather than Pop: the top sequence stays on the stack until no pens remain
                // for its pipes, so a pass interrupted for intake comes back to it.
                ArrayList pipesAL = (ArrayList)this.m_feedingSeqStack.Peek();

                m_pensInFeedingSeqAL = getPensToPipes(pipesAL, this.m_allFeedingPenDataAL);

                // The batch on the pipes is changed first while PipeReadyForFeeding is clear;
                // feeding follows in the same pass if that flag has become true.
                if (!PipeReadyForFeeding && m_pensInFeedingSeqAL.Count > 0) {
                    LogToFile.Instance.logALineToFile("@Start change batch on pipe", true);
                    stateChanged(DISTRIBUTION_STATE.CHANGE_BATCH_ON_PIPE_EQUIPMENT_RUNNING);
                    changeBatchOnPipes(m_scale, pipesAL, firstSeq);
                    LogToFile.Instance.logALineToFile("@End change batch on pipe", true);
                }

                if (PipeReadyForFeeding && m_pensInFeedingSeqAL.Count > 0) {
                    LogToFile.Instance.logALineToFile("@Start feeding", true);
                    this.m_feedingPenDataOnPipeAL = m_pensInFeedingSeqAL;

                    residueFreeFeeding(m_scale, pipesAL, m_pensInFeedingSeqAL, m_persistentProgramLineState.Int12);
                    LogToFile.Instance.logALineToFile("@End feeding", true);

                    // Pops only when the line should still run and no pen for these pipes remains
                    // in m_allFeedingPenDataAL.
                    if (m_shouldBeRunning && getPensToPipes(pipesAL, this.m_allFeedingPenDataAL).Count == 0) {
                        this.m_feedingSeqStack.Pop();
                    }
                }

                // Intake was requested during feeding: the equipment stops and the loop ends with
                // the sequence still on the stack.
                if (this.ReadyForComponentIntake) {
                    this.stopEquipmentForResidueFreeFeeding(m_scale, pipesAL);
                    this.m_readyForResidueFreeComponentIntake = true;
                    break;
                }

                firstSeq = false;
                // After the last sequence is popped, the equipment of that sequence is stopped.
                if (this.m_feedingSeqStack.Count == 0) {
                    this.stopEquipmentForResidueFreeFeeding(m_scale, pipesAL);
                }
            } // while (this.m_feedingSeqStack.Count > 0)

            // Component intake takes over when the flag is set; otherwise distribution ends, the
            // cache of component values is emptied, and the stop-at-pen event and message use the
            // pen in Int8.
            if (this.m_readyForResidueFreeComponentIntake) {
                this.componentIntake();
            }
            else {
                MixFunctions.Instance.emptyCacheOfComponentValues();
                ProgramInterpreter.Instance.stopFeedDistribution(this.m_scale.Id);
                createStopAtPenLogEvent(m_persistentProgramLineState.Int8);
                sendStopOperationMessageToGui(m_persistentProgramLineState.Int8);
                // Member variables are reset and the line reported done only when it should still
                // run.
                if (this.m_shouldBeRunning) {
                    resetMemberVariables();
                    ProgramInterpreter.Instance.programLineDone();
                }
                else {
                    throw new StopProgramLineException("m_shouldBeRunning == false");
                }
            }
        } // startDistributionToPensResidueFree()

    } // class UniversalDistribution_BW
} // namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows

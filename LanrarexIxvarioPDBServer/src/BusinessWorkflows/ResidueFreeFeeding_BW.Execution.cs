/*
 * Runs, stops and resumes a residue-free feeding program line on a scale. execute takes the pen
 * range from the program line and passes it to prepareForDistribution. stopExecuting clears the
 * running flags, stops both pump keep-alive timers and reports a stopping status to the client.
 * resumeExecuting reloads the line's parameters from m_programLine and
 * m_persistentProgramLineState, settles any pipe batch left from an interrupted pen feed, and
 * re-enters prepareForDistribution according to the saved m_state. The timer handlers each only
 * set one boolean field. Failures in execute and resumeExecuting become hard alarms and log lines
 * instead of propagating, and a StopProgramLineException is swallowed without any alarm.
 */
using System;
using System.Collections;
using System.Timers;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ResidueFreeFeeding_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
        #region Private methods

        /// <summary>
        /// Builds the "distributing feed" status for one pen. The timestamp is
        /// m_persistentProgramLineState.Long2 read as DateTime ticks. Plain kg and litre
        /// distribution report as ResidueFredFeeding with a single MixId. Shove distribution
        /// reports as ComponentBatchFeedingWithDistribution with two mix ids. If m_distributionType
        /// matches none of the four cases, message stays null and informGui receives null.
        /// </summary>
        private void sendStartOperationMessageToGui(int scaleId, int penId)
        {
            OperationMessage message = null;
            switch (m_distributionType)
            {
                case DISTRIBUTION_TYPE.FeedDistributioninkg:
                    message = new OperationMessage(new DateTime(m_persistentProgramLineState.Long2), ProgramLineType.ResidueFredFeeding, PROGRAMLINE_STATUS_MESSAGE.ResidueFreeFeedingDistributingFeed, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, scaleId, m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
                    message.MixId = m_mixId;
                    message.PenId = penId;
                    break;
                case DISTRIBUTION_TYPE.FeedDistributioninlitres:
                    message = new OperationMessage(new DateTime(m_persistentProgramLineState.Long2), ProgramLineType.ResidueFredFeeding, PROGRAMLINE_STATUS_MESSAGE.ResidueFreeFeedingDistributingFeed, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, scaleId, m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
                    message.MixId = m_mixId;
                    message.PenId = penId;
                    break;
                case DISTRIBUTION_TYPE.ShoveAndFeedDistributioninkg:
                    message = new OperationMessage(new DateTime(m_persistentProgramLineState.Long2), ProgramLineType.ComponentBatchFeedingWithDistribution, PROGRAMLINE_STATUS_MESSAGE.ComponentBatchFeedingWithDistributionDistributingFeed, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, scaleId, m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
                    message.MixId1 = m_scale.ActualContentBatch.IfMixID1;
                    message.MixId2 = m_scale.ActualContentBatch.IfMixID2;
                    message.PenId = penId;
                    break;
                case DISTRIBUTION_TYPE.ShoveAndFeedDistributioninlitres:
                    message = new OperationMessage(new DateTime(m_persistentProgramLineState.Long2), ProgramLineType.ComponentBatchFeedingWithDistribution, PROGRAMLINE_STATUS_MESSAGE.ComponentBatchFeedingWithDistributionDistributingFeed, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, scaleId, m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
                    // In the litre shove case the two mix ids come from persisted Int14 and Int15.
                    // The kg shove case and the stop message read them from the scale's current
                    // batch instead.
                    message.MixId1 = m_persistentProgramLineState.Int14;
                    message.MixId2 = m_persistentProgramLineState.Int15;
                    message.PenId = penId;
                    break;
            }
            this.informGui(message);
        }

        /// <summary>
        /// Unlike the start message, this one is stamped with the current clock time rather than
        /// the persisted start ticks. Plain distribution reports Idle, and shove distribution
        /// reports BatchFinished.
        /// </summary>
        private void sendStopOperationMessageToGui(int scaleId, int penId)
        {
            OperationMessage message = null;
            switch (m_distributionType)
            {
                case DISTRIBUTION_TYPE.FeedDistributioninkg:
                    message = new OperationMessage(Clock.Instance.getTime(), ProgramLineType.ResidueFredFeeding, PROGRAMLINE_STATUS_MESSAGE.Idle, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, scaleId, m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
                    message.MixId = m_mixId;
                    message.PenId = penId;
                    break;
                case DISTRIBUTION_TYPE.FeedDistributioninlitres:
                    message = new OperationMessage(Clock.Instance.getTime(), ProgramLineType.ResidueFredFeeding, PROGRAMLINE_STATUS_MESSAGE.Idle, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, scaleId, m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
                    message.MixId = m_mixId;
                    message.PenId = penId;
                    break;
                case DISTRIBUTION_TYPE.ShoveAndFeedDistributioninkg:
                    message = new OperationMessage(Clock.Instance.getTime(), ProgramLineType.ComponentBatchFeedingWithDistribution, PROGRAMLINE_STATUS_MESSAGE.ComponentBatchFeedingWithDistributionBatchFinished, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, scaleId, m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
                    message.MixId1 = m_scale.ActualContentBatch.IfMixID1;
                    message.MixId2 = m_scale.ActualContentBatch.IfMixID2;
                    message.PenId = penId;
                    break;
                case DISTRIBUTION_TYPE.ShoveAndFeedDistributioninlitres:
                    message = new OperationMessage(Clock.Instance.getTime(), ProgramLineType.ComponentBatchFeedingWithDistribution, PROGRAMLINE_STATUS_MESSAGE.ComponentBatchFeedingWithDistributionBatchFinished, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, scaleId, m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
                    // Both shove cases here read the mix ids from the scale's current batch,
                    // including the litre case.
                    message.MixId1 = m_scale.ActualContentBatch.IfMixID1;
                    message.MixId2 = m_scale.ActualContentBatch.IfMixID2;
                    message.PenId = penId;
                    break;
            }
            informGui(message);
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread unless a SynchronizingObject
        /// is set. These flags may therefore be written from a different thread than the one
        /// running the distribution.
        /// </summary>
        private void m_openShutOffValveTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_shutOffValveOpen = true;
        }

        private void m_setShutOffValveInPositionTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_shutOffValveIsInPosition = true;
        }

        private void m_pumpStartDelayTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_pumpStartDelayDone = true;
        }

        private void m_pressureTestingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_pressureTestingDone = true;
        }

        /// <summary>
        /// This handler clears its flag instead of setting one: when the timer elapses, afterflow
        /// measuring is told to stop.
        /// </summary>
        private void m_afterflowMeasuringTimer_Elapsed(object source, ElapsedEventArgs e)
        {
            m_continueMeasuringAfterflow = false;
        }

        private void m_pauseBetweenFeedingValveTimer_Elapsed(object source, ElapsedEventArgs e)
        {
            m_pauseBetweenFeedingValvesDone = true;
        }

        /// <summary>
        /// This handler also clears its flag, ending the wait for the pump stop delay.
        /// </summary>
        private void m_pumpStopDelayTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_waitingForPumpStopDelay = false;
        }

        #endregion

        #region Public methods

        #region ProgramLine_BW implementation

        /// <summary>
        /// Starts a fresh run of the program line. Every failure is converted here into a hard
        /// alarm and/or log lines, so callers never see an exception from this method.
        /// </summary>
        public void execute(ProgramLine programLine)
        {
            try
            {
                // Both the local flag and the shared MixFunctions flag are raised before any work
                // starts. stopExecuting lowers them again.
                m_shouldBeRunning = true;
                MixFunctions.Instance.ShouldBeRunning = true;

                // The working scale is the line's primary ScaleId. resumeExecuting may pick the
                // secondary scale instead.
                m_scale = (Scale)ScaleHolder.Instance.getScale(programLine.ScaleId).EntityObject;

                // If programLine is not a ResidueFreeFeeding, this cast throws
                // InvalidCastException. That lands in the final catch as an UnexpectedError alarm.
                var programLineSpecific = (ResidueFreeFeeding)programLine;

                // Both pen numbers are inclusive bounds, as passed to prepareForDistribution.
                int fromPenId = programLineSpecific.DistributionForPensFromInclNo;
                int toPenId = programLineSpecific.DistributionForPensToInclNo;

                prepareForDistribution(programLine, fromPenId, toPenId);
            }
            catch (StopProgramLineException)
            {
            }
            catch (RemotePDBServerOfflineException e)
            {
                // Every alarm raised in these handlers is tied to m_scale.Id. The offline case
                // also records the peer's Pcid from the exception.
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.Sw, HARD_ALARM_DESCRIPTION.PeerDatabaseServerCommunicationErrors, m_scale.Id, HARD_ALARM_STATUS.Unreg, Clock.Instance.getTime(), ProgramClock.Instance.getTime(), 0, e.Pcid, 0, 0, 0, 0, 0));
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
            catch (DataValidatingException e)
            {
                // For validation failures, the validating component's name from ValidationSender
                // is attached to the alarm as String1.
                var extradata = new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.Sw, HARD_ALARM_DESCRIPTION.SWError, m_scale.Id, HARD_ALARM_STATUS.Unreg, Clock.Instance.getTime(), ProgramClock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0);
                extradata.String1 = e.ValidationSender;
                AlarmController.Instance.systemHardAlarm(extradata);
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
            catch (DatabaseErrorException e)
            {
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.Sw, HARD_ALARM_DESCRIPTION.DatabaseError, m_scale.Id, HARD_ALARM_STATUS.Unreg, Clock.Instance.getTime(), ProgramClock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
            catch (Exception e)
            {
                // Any exception not matched above is logged first and then raised as an
                // UnexpectedError alarm.
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.Sw, HARD_ALARM_DESCRIPTION.UnexpectedError, m_scale.Id, HARD_ALARM_STATUS.Unreg, Clock.Instance.getTime(), ProgramClock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
            }
        }

        /// <summary>
        /// Requests a stop. This method only lowers flags, stops keep-alive timers and reports the
        /// status; it does not wait for distribution to end.
        /// </summary>
        public void stopExecuting()
        {
            try
            {
                m_shouldBeRunning = false;
                MixFunctions.Instance.ShouldBeRunning = false;
                // Lowering m_scaleAndPipeEquipmentRunning together with both running flags marks
                // the equipment as no longer running.
                m_scaleAndPipeEquipmentRunning = false;

                // Keep-alive timers for both pipe mixes A and B are stopped regardless of which
                // one was in use.
                stopPumpKeepAliveTimer(PIPE_MIX_NUMBER.A);
                stopPumpKeepAliveTimer(PIPE_MIX_NUMBER.B);

                // The stopping status carries the persisted start time in Long2 and is kept in
                // m_equipmentMessage. It is sent straight through ClientServiceAgent rather than
                // through informGui.
                m_equipmentMessage = new OperationMessage(new DateTime(m_persistentProgramLineState.Long2), m_programLine.Type, PROGRAMLINE_STATUS_MESSAGE.StoppingProgramLine, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, m_scale.Id, m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
                ClientServiceAgent.Instance.programLineStatus(m_equipmentMessage);
            }
            catch (RemotePDBServerOfflineException e)
            {
                // Unlike execute, the offline case here raises an alarm without logging. Every
                // other exception is only logged, with no alarm.
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.Sw, HARD_ALARM_DESCRIPTION.PeerDatabaseServerCommunicationErrors, m_scale.Id, HARD_ALARM_STATUS.Unreg, Clock.Instance.getTime(), ProgramClock.Instance.getTime(), 0, e.Pcid, 0, 0, 0, 0, 0));
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
        }

        /// <summary>
        /// Continues an interrupted run. All parameters come from the stored m_programLine and
        /// persisted state, not from an argument.
        /// </summary>
        public void resumeExecuting()
        {
            try
            {
                m_shouldBeRunning = true;
                MixFunctions.Instance.ShouldBeRunning = true;

                var lineSpecific = m_programLine;

                // After the switch to the shove scale, that secondary scale is the working scale.
                // Any batch handling below then applies to it.
                if (SwitchedToShoveScaleDone)
                {
                    m_scale = (Scale)ScaleHolder.Instance.getScale(lineSpecific.SecondaryScaleId).EntityObject;
                }
                else
                {
                    m_scale = (Scale)ScaleHolder.Instance.getScale(lineSpecific.ScaleId).EntityObject;
                }

                m_mixId = lineSpecific.Mix;
                m_maximumDistributionforPen = lineSpecific.MaximumDistributionforPen;
                m_distributionPctOfDailyQuantity = lineSpecific.DistributionPctOfDailyQuantity;

                m_throttleValve = lineSpecific.ThrottleValves;
                m_pauseBetweenFeedingValves = lineSpecific.PauseBetweenFeedValves;
                m_pumpDirection = lineSpecific.PumpDirection;

                // The restart range begins at the line's original first pen and ends at the pen
                // stored in persisted Int9.
                m_restartDistributionFromPenId = m_programLine.DistributionForPensFromInclNo;
                m_restartDistributionToPenId = m_persistentProgramLineState.Int9;

                // The saved m_state decides whether pipe batch bookkeeping has to be completed
                // before distribution restarts.
                switch (m_state)
                {
                    // Interruption in these states left no pipe batch to settle, so distribution
                    // simply restarts over the range.
                    case DISTRIBUTION_STATE.CalculatingTargetWeight:
                    case DISTRIBUTION_STATE.DeterminingStartingState:
                    case DISTRIBUTION_STATE.StartingScaleAndPipeEquipment:
                    case DISTRIBUTION_STATE.MeasuringAfterflow:
                        {
                            prepareForDistribution(m_programLine, m_restartDistributionFromPenId, m_restartDistributionToPenId);
                            break;
                        }
                    // Interrupted while feeding a pen. The amount fed from the working scale,
                    // ScaleStartWeightInKg minus the current content, is posted onto the pipe as a
                    // batch change. The shove scale id and both mixture densities are passed
                    // along.
                    case DISTRIBUTION_STATE.FeedingSelectedPen:
                        {
                            var shoveScale = (Scale)ScaleHolder.Instance.getScale(m_programLine.SecondaryScaleId).EntityObject;

                            // Handle temporary pipe batch content
                            ArrayList openedPipeContentBatches;
                            // These out lists are filled by postChangeBatchOnLinkedPipeAlgorithm
                            // and then passed to regNewBatchOnPipe.
                            ArrayList managedPipeContentBatches;
                            Batch managedPipeContentBatch;

                            // Only the pipe recorded in LastPipeInOperation is handed over as a
                            // managed pipe.
                            ArrayList managedPipes = new ArrayList();
                            managedPipes.Add(PipeHolder.Instance.getPipe(LastPipeInOperation).EntityObject);
                            // scale id must be the one with the batch is applied (shoving scale if switched) the other is where we shoved from
                            PipeContents_BC.Instance.postChangeBatchOnLinkedPipeAlgorithm(m_scale.ActualContentBatch.BatchNo, ScaleStartWeightInKg - m_scale.ActualContentKg, FeedingFromBatchNo, AmountPushedOnPipeBeforeSwitchedToShoveScaleInLiters, managedPipes, out openedPipeContentBatches, out managedPipeContentBatches, out managedPipeContentBatch, m_scale.Id, shoveScale.Id, FeedMixtureDensity, ShoveMixtureDensity);

                            // Open reserved batch on scale                      
                            var currentState = m_state;
                            // The state is switched to ChangingScaleBatch before the batch is
                            // registered. If registration fails, the previous state is restored
                            // and a DatabaseErrorException is thrown. That exception is caught
                            // below as a DatabaseError alarm, so distribution is not restarted.
                            stateChanged(DISTRIBUTION_STATE.ChangingScaleBatch);

                            // The persistent state is passed as a clone, not the live object.
                            var batchResult = BatchHolder.Instance.regNewBatchOnPipe(m_scale.ActualContentBatch, openedPipeContentBatches, managedPipeContentBatches, 0, new LogEvent(), m_persistentProgramLineState.clone());

                            if (!batchResult.Succeed)
                            {
                                stateChanged(currentState);
                                throw new DatabaseErrorException("regNewBatchOnPipe failed");
                            }
                            // C# has no implicit fall-through, so goto case continues into the
                            // ChangingScaleBatch steps after a successful registration.
                            goto case DISTRIBUTION_STATE.ChangingScaleBatch;
                        }
                    // Also reached directly when the run was interrupted after the batch was
                    // registered but before the amounts were folded in.
                    case DISTRIBUTION_STATE.ChangingScaleBatch:
                        {
                            // The pipe amount grows by the scale's weight drop plus the amount
                            // pushed before the switch. Example: start 500, current content 320,
                            // pushed 40 gives 180 + 40 = 220 added to FeedAmountInPipeInLiters. Kg
                            // and litre values are added together as they stand.
                            FeedAmountInPipeInLiters = FeedAmountInPipeInLiters + (ScaleStartWeightInKg - m_scale.ActualContentKg) + AmountPushedOnPipeBeforeSwitchedToShoveScaleInLiters;
                            // Both counters are zeroed once folded into the pipe amount.
                            AmountPushedOnPipeBeforeSwitchedToShoveScaleInLiters = 0;
                            ScaleStartWeightInKg = 0;

                            // Batch change and shove use are cleared and the pipe is marked ready.
                            // These flags are saved to the database before distribution restarts.
                            ChangeBatchOnPipeRunning = false;
                            UseShoveScale = false;
                            PipeReadyForFeeding = true;
                            savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);

                            prepareForDistribution(m_programLine, m_restartDistributionFromPenId, m_restartDistributionToPenId);
                            break;
                        }
                    // Any other state restarts distribution over the restart range without extra
                    // bookkeeping.
                    default:
                        {
                            prepareForDistribution(m_programLine, m_restartDistributionFromPenId, m_restartDistributionToPenId);
                            break;
                        }
                }
            }
            catch (StopProgramLineException)
            {
            }
            catch (RemotePDBServerOfflineException re)
            {
                // These handlers mirror execute: each failure becomes a hard alarm on the working
                // scale plus log lines.
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.Sw, HARD_ALARM_DESCRIPTION.PeerDatabaseServerCommunicationErrors, m_scale.Id, HARD_ALARM_STATUS.Unreg, Clock.Instance.getTime(), ProgramClock.Instance.getTime(), 0, re.Pcid, 0, 0, 0, 0, 0));
                LogToFile.Instance.logALineToFile(re.Message, true);
                LogToFile.Instance.logALineToFile(re.StackTrace, true);
            }
            catch (DataValidatingException de)
            {
                // The validating component's name from ValidationSender is again carried on the
                // alarm as String1.
                var extradata = new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.Sw, HARD_ALARM_DESCRIPTION.SWError, m_scale.Id, HARD_ALARM_STATUS.Unreg, Clock.Instance.getTime(), ProgramClock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0);
                extradata.String1 = de.ValidationSender;
                AlarmController.Instance.systemHardAlarm(extradata);
                LogToFile.Instance.logALineToFile(de.Message, true);
                LogToFile.Instance.logALineToFile(de.StackTrace, true);
            }
            catch (DatabaseErrorException e)
            {
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.Sw, HARD_ALARM_DESCRIPTION.DatabaseError, m_scale.Id, HARD_ALARM_STATUS.Unreg, Clock.Instance.getTime(), ProgramClock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
            catch (Exception e)
            {
                // A remaining exception is logged and raised as an UnexpectedError alarm, in the
                // same order as in execute.
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.Sw, HARD_ALARM_DESCRIPTION.UnexpectedError, m_scale.Id, HARD_ALARM_STATUS.Unreg, Clock.Instance.getTime(), ProgramClock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
            }
        }
        #endregion

        #endregion
    }
}

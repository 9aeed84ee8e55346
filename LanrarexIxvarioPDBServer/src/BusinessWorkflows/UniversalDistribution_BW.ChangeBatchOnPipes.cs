#region System References 
using System;
using System.Collections;
using System.Threading;
using System.Timers;
#endregion

#region Other References
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
#endregion

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
	public partial class UniversalDistribution_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
		#region Controll Algorithm chnageBatchOnPipesAlogorithm
		/// <summary>
		///	The control algorithm
		/// </summary>
		/// <param name="scale">Source scale</param>
		/// <param name="pipesAL">The linked pipes</param>
		/// <param name="firstSeq">If this is the first sequence, if not it's a restart within same CG process step</param>
		private void changeBatchOnPipes(Scale scale, ArrayList pipesAL, bool firstSeq)
		{
			var residueFreeFeeding = false;

			// With the tank already at or below MinInTank nothing can be pushed, so the line only
			// flags that component intake is needed and returns without touching equipment.
			if (scale.ActualContentKg <= scale.MinInTank && !ComponentIntakeDone)
			{
				ReadyForComponentIntake = true;
				savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
				return;
			}

			//Get first pipe and last pipe
			Pipe startPipe = null;
			Pipe lastPipe = null;

			foreach (Pipe thisPipe in pipesAL)
			{
				// Pipes are ordered by Id: the lowest Id is taken as the start pipe and the
				// highest as the last pipe, whose speed settings govern the slow-down near the
				// target. An empty list leaves both null and fails below.
				if(startPipe == null || startPipe.Id > thisPipe.Id)
					startPipe = thisPipe;

				if (lastPipe == null || lastPipe.Id < thisPipe.Id)
					lastPipe = thisPipe;
			} 

			LastPipeInOperation = startPipe.Id;

			//1) current amount kg in all pipes containing the first batch = volume + flowVolume
			// If more than one pipe, loop to next pipe
			var pipe = startPipe;
			var currentPipeFill = pipe.PipeVolume + pipe.FlowVolume;

			// Walks back along PrevPipeId up to the first pipe; every earlier pipe adds its
			// recirculation volume as well, which the start pipe does not.
			while (pipe.PrevPipeId > 0)
			{
				pipe = (Pipe)PipeHolder.Instance.getPipe(pipe.PrevPipeId).EntityObject;
				currentPipeFill += pipe.RecirculationVolume + pipe.PipeVolume + pipe.FlowVolume;
			}

			//2) Remove the legal feeding amount below intake level
			var currentPipeFillRemoveLegalFeedingAmount = currentPipeFill - (FeedAmountInPipe - ((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.LEGAL_FEEDING_AMOUNT_BELOW_MININTANK).EntityObject).DoubleValue);

			//3) Remove the amount pushed for residue free feeding
			currentPipeFillRemoveLegalFeedingAmount -=AmountPushedOnPipeBeforeComponentIntake;

			//4) Prepare for pushing batch into pipe
			var setPipesAndScaleReturnValue = preparePipesForChangeBatchOnPipe(scale, pipesAL, true);
			var AmountToFeedByFlowRate = 0d;

			// ScaleStartWeight is kept across restarts; only a value of zero or less takes the
			// fresh reading, so amounts pushed are always measured from the first start.
			if (ScaleStartWeight <= 0)
				ScaleStartWeight = setPipesAndScaleReturnValue;

			ChangeBatchOnPipeRunning = true;
			savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);

			//Calculate how much to feed by flowrate not causing the minintank alarm
			if (ScaleStartWeight - currentPipeFillRemoveLegalFeedingAmount >= scale.MinInTank)
			{
				// Example: start 2000 kg, pipe fill to push 1200 kg gives a threshold of 800 kg
				// left in the tank, with a setpoint of 1200 kg pushed.
				AmountToFeedByFlowRate = ScaleStartWeight - currentPipeFillRemoveLegalFeedingAmount;

				m_setpoint = currentPipeFillRemoveLegalFeedingAmount;
			}
			else if (ScaleStartWeight - currentPipeFillRemoveLegalFeedingAmount < scale.MinInTank && !ComponentIntakeDone)
			{
				// Example: start 900 kg, MinInTank 300 kg, pipe fill 1200 kg: the threshold is 300
				// kg and the setpoint is 600 kg, the rest is pushed after component intake.
				AmountToFeedByFlowRate = scale.MinInTank;

				m_setpoint = ScaleStartWeight - scale.MinInTank;

				residueFreeFeeding = true;
			}
			else
			{
				AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.OPERATING_MODE, HARD_ALARM_DESCRIPTION.PROGRAMLINE_CPM_LEVEL_NOT_SECURE, scale.Id, HARD_ALARM_STATUS.RAISE, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, scale.Id, Convert.ToInt32(currentPipeFillRemoveLegalFeedingAmount), 0, 0, 0, 0));
				throw new StopProgramLineException("HardAlarm created");
			}


			var scaleId = scale.Id;

			//Equipment up to minInTank+LegalFeedingAmountBelowInTank
			var ioMsgStopAtMinInTank = new IOMsg();
			ioMsgStopAtMinInTank.Id = UniqueIdCreater.Instance.getUniqueId();

			if (residueFreeFeeding)
			{
				ioMsgStopAtMinInTank = ScaleEquipment_BC.Instance.addDigitalFeedPump(scale.Id, FEED_PUMP_SPEED.STOP, ioMsgStopAtMinInTank);
				ioMsgStopAtMinInTank = ScaleEquipment_BC.Instance.addAnalogFeedPump(scale.Id, 0, ioMsgStopAtMinInTank);
			}
			else
			{
				foreach (Pipe pipeToStop in pipesAL)
				{
					ioMsgStopAtMinInTank = PipeEquipment_BC.Instance.addRecirculationValve(pipeToStop.Id, false, ioMsgStopAtMinInTank);
				}

				ioMsgStopAtMinInTank = ScaleEquipment_BC.Instance.addScaleEquipment(((FeedDistribution)m_programLine).SecondaryScaleId, SCALE_DESCRIPTION.SCALE_DISTRIBUTION_CALCULATION_RUNNING, false, ioMsgStopAtMinInTank);
			}

			// ...and set EventID
			foreach (IODataMessage ioDataMessage in ioMsgStopAtMinInTank.MessagesAL)
			{
				// Every IO message carries the scale Id as event id, so the scale observer can
				// link the equipment answers to this scale.
				ioDataMessage.EventID = scaleId;
			} // foreach

			//Execute equipment for: closing of needed valves and starting of pump.
			executeIOMsg(ioMsgStopAtMinInTank);

			// Cleared before the threshold is set, so a threshold event from the new setting ends
			// the loop and an older value does not.
			m_thresholdReached = false;

			//Inform observer when weight is reached
			setThresholdToScale(scale, AmountToFeedByFlowRate, scaleId);

			//Feed until lc has the same value.
			// So when the lc senses a change larger than the air pushed pipes can contain,
			// it's time to stop feeding and let the next mixingtank take over.
			// We can't just wait for min weight because the we depend on the LC accuracy
			// (new and old e.g.).

			// Start flow-detection.

			//And the monitor it starts 
			var flowMonitor = new ChangeBatchFlowRateMonitor(scale, 0, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, ProgramLineType.ChangeBatchOnPipes);
			flowMonitor.start();

			//change flow rate when tank content reached
			var feedDistributionRateLegalFeedingModulation = lastPipe.ChangeFeedSpeedAtKgMissing;

			var setFlowrate = false;
			var setLegalFlowrate = false;
			// For debug log
			var logTimer = DateTime.Now;
			var lastDebugLog = DateTime.Now;
			OperationMessage m = null;

			// Polls every 100 ms until the scale observer reports the threshold; a stop request
			// removes the wanted flow rates and stops the monitor before throwing, so no flow
			// control is left running.
			while (false == m_thresholdReached)
			{
				//Check if set to stop
				if (false == m_shouldBeRunning)
				{
					//Turn off flow rate monitor
					EntityUpdater.Instance.removeWantedFlowRateFromScale(scale.Id);
					EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(scale.Id);
					flowMonitor.stop();
					throw new StopProgramLineException("ShouldBeRunning == false");
				}

				// Full speed is requested only once per run; setFlowrate keeps later passes from
				// sending it again.
				if (false == setFlowrate && m_speedRegulatingState == SpeedRegulatingState.FullSpeed)
				{
					EntityUpdater.Instance.setWantedFlowRateToScale(scale.Id, 10 - 0.1);
					EntityUpdater.Instance.setWantedFlowRateToScaleAnalogPump(scale.Id, 10 - 0.1, 100);
					setFlowrate = true;
				}

				// When the remaining kg above the threshold drops below the last pipe's
				// ChangeFeedSpeedAtKgMissing, the pump is slowed to the pipe's distribution rate
				// once. Residue free feeding is left at full speed because the pump is stopped at
				// MinInTank.
				if (false == residueFreeFeeding && false == setLegalFlowrate && m_scale.ActualContentKg - AmountToFeedByFlowRate < feedDistributionRateLegalFeedingModulation)
				{
					EntityUpdater.Instance.setWantedFlowRateToScale(scale.Id, lastPipe.FeedDistributionRate);
					EntityUpdater.Instance.setWantedFlowRateToScaleAnalogPump(scale.Id, lastPipe.FeedDistributionRate, lastPipe.AnalogFeedPumpSpeed);
					setFlowrate = true;
					setLegalFlowrate = true;

					// The shutoff valve timer is stopped and disposed at the slow-down so it
					// cannot act during the final approach.
					if (m_stopShutoffValveTimer != null)
					{
						m_stopShutoffValveTimer.Stop();
						m_stopShutoffValveTimer.Dispose();
						m_stopShutoffValveTimer = null;
					}
				}

				//Inform operation message to interface every second
				lastDebugLog = DateTime.Now;
				// Sends progress about once a second: a message goes out only when the wall clock
				// second changes.
				if (lastDebugLog.Second != logTimer.Second)
				{
					// Amount pushed so far, as the start weight minus the current tank content.
					var scaleDiff = ScaleStartWeight - m_scale.ActualContentKg;

					m = new OperationMessage(
						new DateTime(m_persistentProgramLineState.Long2),
						ProgramLineType.UniversalDistribution,
						PROGRAMLINE_STATUS_MESSAGE.DISTRIBUTING_TO,
						m_programLine.FK_ProgramProcess_Number,
						m_programLine.StepNumber,
						m_programLine.ScaleId,
						m_programLine.DigitalAgitatorSpeed,
						(int)m_setpoint,
						(int)scaleDiff,
						0);

					informGui(m);

					logTimer = lastDebugLog;
				}

				//Sleep
				Thread.Sleep(100);
			} 

			// When threshold reached: Stop flow-meters and lc's.
			flowMonitor.stop();

			// Wanted flow rates are removed after the monitor stops, on both the digital and the
			// analog pump.
			EntityUpdater.Instance.removeWantedFlowRateFromScale(scale.Id);
			EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(scale.Id);

			if (residueFreeFeeding)
			{
				//Start recalculate for secondary scale
				stopEquipmentForResidueFreeFeeding(scale, pipesAL);

				//Get secondary scale
				var toMixingTank = (Scale)ScaleHolder.Instance.getScale(((FeedDistribution)m_programLine).SecondaryScaleId).EntityObject;

				//1. Change content of tanks, toMixingTank got amountKg at batch, fromMixingTank got the amountkg set when scale reached the threshold
				//pre-calc
				PipeContents_BC.Instance.postChangeBatchOnLinkedPipeAlgorithm(
				scale.ActualContentBatch.BatchNo,
				(0),
				FeedingFromBatchNo,
				(ScaleStartWeight - scale.ActualContentKg),
				pipesAL,
				out ArrayList PipesAffectedAL,
				out ArrayList BatchsAffectedAL,
				out Batch batchPushedToMixingtank,
				scale.Id,
				toMixingTank.Id, //The new batch will be in the secondary scale
				1, //What we send to primary scale is not important
				1); //What we send to primary scale is not important

				// Every batch changed by the push gets its analysis averages recalculated before
				// it is saved.
				foreach (Batch batch in BatchsAffectedAL)
				{
					MixFunctions.Instance.calcAverageAnalysisValuesForBatch(batch);
				}

				//For updateform sake
				var oldKgSum = 0d;

				// Without a load cell the secondary tank's content is the stored batch sum plus
				// what was just pushed.
				if (toMixingTank.ScaleWithLoadCell)
				{
					oldKgSum = toMixingTank.ActualContentKg;
				}
				else
				{
					oldKgSum = (double)(toMixingTank.ActualContentBatch.SumKg + (ScaleStartWeight - m_scale.ActualContentKg));
				}

				var oldAmount = 0d;

				// Sum of component amounts before rescaling; each component is scaled so the batch
				// totals the weighed push. Example: components 60 and 40 kg with 150 kg pushed
				// become 90 and 60 kg. A zero sum sets all components to zero to avoid dividing by
				// zero.
				foreach (BatchConsistOf batchConsistOfNoClone in batchPushedToMixingtank.BatchConsistOfHT.Values)
				{
					oldAmount += batchConsistOfNoClone.ComponentAmount;
				}

				var scaleAmount = ScaleStartWeight - scale.ActualContentKg;
				batchPushedToMixingtank.Amount = scaleAmount; //Log
				batchPushedToMixingtank.SumKg = scaleAmount; //Log

				foreach (BatchConsistOf batchConsistOf in batchPushedToMixingtank.BatchConsistOfHT.Values)
				{
					if (oldAmount > 0)
					{
						batchConsistOf.ComponentAmount = batchConsistOf.ComponentAmount * (scaleAmount / oldAmount); //log
					}
					else
					{
						batchConsistOf.ComponentAmount = 0;
					}
				}


				var oldState = m_state;

				// On a failed save the previous state is restored before throwing, so the state
				// shown matches what is stored.
				stateChanged(DISTRIBUTION_STATE.UPDATE_FORM);

				if (false == BatchHolder.Instance.insertMixesBatch
					(batchPushedToMixingtank,
					toMixingTank.ActualContentBatch,
					oldKgSum, // (kg)
					new LogEvent(), //No log here, do it at forms update
					m_persistentProgramLineState).Succeed
					)
				{
					stateChanged(oldState);
					throw new DatabaseErrorException("insertMixesBatch failed");
				}

				//log utsnitt
				var logEvent = new LogEvent(LOGEVENT_ENTRY_TYPE.BATCH_ON_PIPE_PUSHED_COMPONENT_INTAKE_READY,
																		 LOGEVENT_LOG_GROUP.SYSTEM,
																		 m_scale.Id,
																		 m_programLine.FK_ProgramProcess_Number,
																		 m_programLine.StepNumber,
																		 m_scale.ActualContentKg);


				logEvent.Int1 = LastPipeInOperation;
				logEvent.Int2 = (int)(ScaleStartWeight - scale.ActualContentKg);//Amount pushed
				logEvent.Int3 = m_programLine.ScaleId;
				logEvent.Int4 = ((FeedDistribution)m_programLine).SecondaryScaleId;
				logEvent.Int5 = ProcessControllerHolder.Instance.ThisMachine.Id;

				oldState = m_state;
				stateChanged(DISTRIBUTION_STATE.WAITING_FOR_OTHER_EQUIPMENT);

				if (false == BatchHolder.Instance.regNewBatchOnPipe
					(m_scale.ActualContentBatch,
					PipesAffectedAL,
					BatchsAffectedAL,
					0d, //AmountInPipesBeforeBatch,
					logEvent,
					m_persistentProgramLineState.clone()).Succeed)
				{
					stateChanged(oldState);
					throw new DatabaseErrorException("regNewBatchOnPipe failed");
				}

				// Remembered so that the run after component intake subtracts it from the pipe
				// fill, and kept as the rest still to push.
				AmountPushedOnPipeBeforeComponentIntake = ScaleStartWeight - scale.ActualContentKg;
				RemainingChangeBatchOnPipeAmount = currentPipeFillRemoveLegalFeedingAmount - AmountPushedOnPipeBeforeComponentIntake;


				ReadyForComponentIntake = true;
				// Reset so the next run takes a fresh start weight.
				ScaleStartWeight = 0;
				savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);

				m_readyForResidueFreeComponentIntake = true;
			}
			else
			{
				m_equipmentMessage.RecirculationValveOverSecondaryMixingtankActive = false;
				m_equipmentMessage.CentralRecirculationValveMix1Active = false;
				m_equipmentMessage.DecentralRecirculationValveMix1Active = false;

				informGui(m_equipmentMessage);

				//Recalculate for standard feeding within the process
				//Get secondary scale
				var toMixingTank = (Scale)ScaleHolder.Instance.getScale(((FeedDistribution)m_programLine).SecondaryScaleId).EntityObject;

				//1. Change content of tanks, toMixingTank got amountKg at batch, fromMixingTank got the amountkg set when scale reached the threshold
				//pre-calc
				PipeContents_BC.Instance.postChangeBatchOnLinkedPipeAlgorithm(
				scale.ActualContentBatch.BatchNo,
				ScaleStartWeight - scale.ActualContentKg,
				FeedingFromBatchNo,
				(0),
				pipesAL,
				out ArrayList PipesAffectedAL,
				out ArrayList BatchsAffectedAL,
				out Batch batchPushedToMixingtank,
				scale.Id,
				toMixingTank.Id, //The new batch will be in the secondary scale
				1, //What we send to primary scale is not important
				1); //What we send to primary scale is not important

				foreach (Batch batch in BatchsAffectedAL)
				{
					MixFunctions.Instance.calcAverageAnalysisValuesForBatch(batch);
				}

				//For updateform sake
				var oldKgSum = 0d;

				if (toMixingTank.ScaleWithLoadCell)
				{
					oldKgSum = toMixingTank.ActualContentKg;
				}
				else
				{
					oldKgSum = (double)(toMixingTank.ActualContentBatch.SumKg + (ScaleStartWeight - m_scale.ActualContentKg));
				}

				var oldAmount = 0d;

				foreach (BatchConsistOf batchConsistOfNoClone in batchPushedToMixingtank.BatchConsistOfHT.Values)
				{
					oldAmount += batchConsistOfNoClone.ComponentAmount;
				}

				var newAmount = ScaleStartWeight - scale.ActualContentKg;
				batchPushedToMixingtank.Amount = newAmount; //Log
				batchPushedToMixingtank.SumKg = newAmount; //Log

				foreach (BatchConsistOf batchConsistOf in batchPushedToMixingtank.BatchConsistOfHT.Values)
				{
					if (oldAmount > 0)
					{
						batchConsistOf.ComponentAmount = batchConsistOf.ComponentAmount * (newAmount / oldAmount); //log
					}
					else
					{
						batchConsistOf.ComponentAmount = 0;
					}
				}


				var oldState = m_state;

				stateChanged(DISTRIBUTION_STATE.UPDATE_FORM);

				if (false == BatchHolder.Instance.insertMixesBatch
					(batchPushedToMixingtank,
					toMixingTank.ActualContentBatch,
					oldKgSum, // (kg)
					new LogEvent(), //No log here, do it at forms update
					m_persistentProgramLineState).Succeed
					)
				{
					stateChanged(oldState);
					throw new DatabaseErrorException("insertMixesBatch failed");
				}

				//log utsnitt
				var logEvent = new LogEvent(LOGEVENT_ENTRY_TYPE.BATCH_ON_PIPE_PUSHED_COMPONENT_INTAKE_READY,
																		 LOGEVENT_LOG_GROUP.SYSTEM,
																		 m_scale.Id,
																		 m_programLine.FK_ProgramProcess_Number,
																		 m_programLine.StepNumber,
																		 m_scale.ActualContentKg);

				logEvent.Int1 = LastPipeInOperation;
				logEvent.Int2 = (int)(ScaleStartWeight - scale.ActualContentKg);//Amount pushed
				logEvent.Int3 = m_programLine.ScaleId;
				logEvent.Int4 = ((FeedDistribution)m_programLine).SecondaryScaleId;
				logEvent.Int5 = ProcessControllerHolder.Instance.ThisMachine.Id;

				oldState = m_state;
				stateChanged(DISTRIBUTION_STATE.WAITING_FOR_OTHER_EQUIPMENT);

				if (false == BatchHolder.Instance.regNewBatchOnPipe
					(m_scale.ActualContentBatch,
					PipesAffectedAL,
					BatchsAffectedAL,
					0d, //AmountInPipesBeforeBatch,
					logEvent,
					m_persistentProgramLineState.clone()).Succeed)
				{
					stateChanged(oldState);
					throw new DatabaseErrorException("regNewBatchOnPipe failed");
				}

				// Everything pushed in this step, including any part pushed before component
				// intake, now counts as feed in the pipes, and the earlier part is cleared so it
				// is not subtracted again.
				FeedAmountInPipe += ((ScaleStartWeight - scale.ActualContentKg)) + AmountPushedOnPipeBeforeComponentIntake; //FeedAmount In Pipes should always be amount in feedlines that need to be in recirculation, and being in front must by ChangeBatchOnPipesAmount
				AmountPushedOnPipeBeforeComponentIntake = 0;

				ScaleStartWeight = 0;

				ChangeBatchOnPipeRunning = false;

				ReadyForComponentIntake = false;

				PipeReadyForFeeding = true;

				savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
			}
		}

		/// <summary>
		/// Stops the feed pump, waits PumpStopDelay seconds for it to run down, then closes the
		/// throttle, tank, direction and pipe valves.
		/// </summary>
		private void stopEquipmentForResidueFreeFeeding(Scale scale, ArrayList pipesAL)
		{
			//Stop pump and recirculation to mixing tank
			var ioMsgStopKf = new IOMsg();
			ioMsgStopKf.Id = UniqueIdCreater.Instance.getUniqueId();
			ioMsgStopKf = ScaleEquipment_BC.Instance.addDigitalFeedPumpSpeed(scale.Id, FEED_PUMP_SPEED.STOP, ioMsgStopKf);
			ioMsgStopKf = ScaleEquipment_BC.Instance.addAnalogFeedPump(scale.Id, 0, ioMsgStopKf);
			executeIOMsg(ioMsgStopKf);
			m_equipmentMessage.FeedPumpActive = false;
			informGui(m_equipmentMessage);

			var start = DateTime.Now;

			// The wait checks for a stop request on each pass, so a stopped line does not sit out
			// the whole delay.
			while (DateTime.Now.Subtract(start).TotalSeconds < scale.PumpStopDelay)
			{
				if (false == m_shouldBeRunning)
					throw new StopProgramLineException("ShouldBeRunning == false");

				Thread.Sleep(LEGAL_FEEDING_AMOUNT_BELOW_MININTANK);
			}

			ioMsgStopKf = new IOMsg();
			ioMsgStopKf.Id = UniqueIdCreater.Instance.getUniqueId();
			ioMsgStopKf = ScaleEquipment_BC.Instance.addThrottleValve(scale.Id, THROTTLE_VALVE.CLOSE, ioMsgStopKf);
			ioMsgStopKf = ScaleEquipment_BC.Instance.addMixingTankValve(scale.Id, false, ioMsgStopKf);

			//Stop circulation
			switch (m_pumpDirection)
			{
				case PUMP_DIRECTION.FORWARDS: //Was set to forwards
					{
						ioMsgStopKf = ScaleEquipment_BC.Instance.addPumpDirectionForward(scale.Id, false, ioMsgStopKf);
						break;
					}
				case PUMP_DIRECTION.BACKWARDS: //Was set to backwards
					{
						ioMsgStopKf = ScaleEquipment_BC.Instance.addPumpDirectionBackward(scale.Id, false, ioMsgStopKf);
						break;
					}
				case PUMP_DIRECTION.BY_PASS: //Was set to by-pass
					{
						ioMsgStopKf = ScaleEquipment_BC.Instance.addByPassValve(scale.Id, false, ioMsgStopKf);
						break;
					}
				default: //Was set to reverse
					{
						ioMsgStopKf = ScaleEquipment_BC.Instance.addPumpDirectionForward(scale.Id, false, ioMsgStopKf);
						ioMsgStopKf = ScaleEquipment_BC.Instance.addPumpDirectionBackward(scale.Id, false, ioMsgStopKf);
						break;
					}
			} // switch


			

			foreach (Pipe pipeToStop in pipesAL)
			{
				ioMsgStopKf = PipeEquipment_BC.Instance.addPipeValve(pipeToStop.Id, PIPE_VALVE_TYPE.FLOW, PIPE_VALVE_POSITION.CENTRAL, PIPE_MIX_NUMBER.MIX_ONE, false, ioMsgStopKf);
				ioMsgStopKf = PipeEquipment_BC.Instance.addPipeValve(pipeToStop.Id, PIPE_VALVE_TYPE.FLOW, PIPE_VALVE_POSITION.DECENTRAL, PIPE_MIX_NUMBER.MIX_ONE, false, ioMsgStopKf);
				ioMsgStopKf = PipeEquipment_BC.Instance.addPipeValve(pipeToStop.Id, PIPE_VALVE_TYPE.RECIRCULATION, PIPE_VALVE_POSITION.CENTRAL, PIPE_MIX_NUMBER.MIX_ONE, false, ioMsgStopKf);
				ioMsgStopKf = PipeEquipment_BC.Instance.addPipeValve(pipeToStop.Id, PIPE_VALVE_TYPE.RECIRCULATION, PIPE_VALVE_POSITION.DECENTRAL, PIPE_MIX_NUMBER.MIX_ONE, false, ioMsgStopKf);
			}

			// A water dosage has no secondary scale.
			if (m_programLine is FeedDistribution)
				ioMsgStopKf = ScaleEquipment_BC.Instance.addScaleEquipment(((FeedDistribution)m_programLine).SecondaryScaleId, SCALE_DESCRIPTION.SCALE_DISTRIBUTION_CALCULATION_RUNNING, false, ioMsgStopKf);
			executeIOMsg(ioMsgStopKf);
			m_scaleAndPipeEquipmentRunning = false;

			m_equipmentMessage.MixingtankValveActive = false;
			m_equipmentMessage.ThrottleValveActive = false;

			m_equipmentMessage.CentralFlowValveMix1Active = false;
			m_equipmentMessage.DecentralFlowValveMix1Active = false;
			m_equipmentMessage.CentralRecirculationValveMix1Active = false;
			m_equipmentMessage.DecentralRecirculationValveMix1Active = false;
			informGui(m_equipmentMessage);

		}

		#endregion
	}
}

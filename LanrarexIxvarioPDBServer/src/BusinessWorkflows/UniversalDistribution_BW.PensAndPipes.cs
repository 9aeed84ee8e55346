using System;
using System.Collections.Generic;
using System.Collections;

using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;


namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class UniversalDistribution_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
		#region Private Methods

		#region Standard "Feed" DISTRIBUTION TYPES

		private void calculateDistributionAmount()
        {
            findPensInDistribution();

            // With pen priority, every type except dual pipe goes through
            // adjustDistributionQuantity instead of its own case. Dual pipe does its adjustment
            // inside its case.
            if (m_residualQuantityPriority == RESIDUAL_QUANTITY_PRIORITY.Pens && m_distributionType != DISTRIBUTION_TYPE.DualPipeDistribution)
            {
				adjustDistributionQuantity(false);
            }
            else
            {
				switch (m_distributionType)
				{
					case DISTRIBUTION_TYPE.ResidueFreeDistribution:
					case DISTRIBUTION_TYPE.ResidueFreeShoveDistribution:

						startDistributionToPensResidueFree();
						break;

					case DISTRIBUTION_TYPE.Distribution:
					case DISTRIBUTION_TYPE.ShoveDistribution:

						// A batch mismatch only raises a soft alarm and the content check still
						// runs. Shove distribution skips this check.
						if (m_distributionType == DISTRIBUTION_TYPE.Distribution && m_scale.ActualContentBatch.FK_ifMix_ID != m_mixId)
						{
							SoftAlarm sa = new SoftAlarm(m_programLine.ScaleId, SOFT_ALARM_CODE.BatchMismatchInScale, SOFT_ALARM_STATUS.NoRead, Clock.Instance.getTime(), ProgramClock.Instance.getTime());
							sa.Int1 = m_scale.Id;
							sa.ProgramProcessNo = m_programLine.FK_ProgramProcess_Number;
							sa.StepNo = m_programLine.StepNumber;

							AlarmController.Instance.systemSoftAlarm(sa);
						}

						// Only the content above the scale's AlarmMin counts as usable. With 800
						// kg in the scale and AlarmMin 100, 700 kg is usable, so 650 kg of
						// remaining distribution starts and 750 kg does not.
						if (m_scale.ActualContentKg - m_scale.AlarmMin >= getRemainingDistributionAmount(m_allFeedingPenDataAL, m_persistentProgramLineState.Double12))
						{
							startDistributionToPens();
						}
						else
						{
							// Distribution AMOUNT: 296.2 KG - THE AMOUNT IN SCALE IS TOO LITTLE 
							LogEvent le = new LogEvent(Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.UseOfContraBatch, LOGEVENT_LOG_GROUP.Distribution, m_programLine.ScaleId,
								0, 0, 0);
							// The logged figure uses Double12 + Double15, while the check above
							// and the alarm below use Double12 alone.
							le.Double1 = Math.Round(getRemainingDistributionAmount(m_allFeedingPenDataAL, m_persistentProgramLineState.Double12 + m_persistentProgramLineState.Double15), 1);
							le.ProgramProcessNo = m_programLine.FK_ProgramProcess_Number;
							le.StepNo = m_programLine.StepNumber;
							le.ScaleActualWeight = m_scale.ActualContentKg;
							le.RetAf = -1;
							saveLogEventToDatabase(le);

							// Convert.ToInt32 rounds to the nearest integer, with halves going to
							// the even value: 296.5 gives 296 and 297.5 gives 298.
							createHardAlarm(HARD_ALARM_TYPE.Permissive, HARD_ALARM_DESCRIPTION.ContentToLowDistribution,
									m_scale.Id, m_scale.Id, Convert.ToInt32(getRemainingDistributionAmount(m_allFeedingPenDataAL, m_persistentProgramLineState.Double12)));

							// The log event and hard alarm are saved before this throw, which
							// stops the program line without starting distribution.
							throw new StopProgramLineException("hard alarm created");
						}
						break;

					case DISTRIBUTION_TYPE.Change_batch:

						if (m_persistentProgramLineState.Bool6)
						{
							startDistributionToPens();
						}
						else
						{
							componentIntake();
						}

						break;

					case DISTRIBUTION_TYPE.DualPipeDistribution:

						// Quantities are adjusted first so that the per-pipe totals below reflect
						// the adjusted amounts.
						if (m_residualQuantityPriority == RESIDUAL_QUANTITY_PRIORITY.Pens)
						{
							dualPipeAdjustDistributionQuantity();
						}

						double totalDistributionAmountMix1 = calculateTotalDistributionAmountDualPipe(m_allFeedingPenDataAL, PIPE_MIX_NUMBER.Feedingpipe1);
						double totalDistributionAmountMix2 = calculateTotalDistributionAmountDualPipe(m_allFeedingPenDataAL, PIPE_MIX_NUMBER.Feedingpipe2);

						// Distribution AMOUNT MIX 1: 296.2 KG - THE AMOUNT IN SCALE IS TOO LITTLE 
						LogEvent le1 = new LogEvent(Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.UseOfContraBatch, LOGEVENT_LOG_GROUP.Distribution, m_scaleMix1.Id,
							0, 0, 0);
						le1.Double1 = Math.Round(totalDistributionAmountMix1, 1);
						le1.ProgramProcessNo = m_programLine.FK_ProgramProcess_Number;
						le1.StepNo = m_programLine.StepNumber;
						le1.ScaleActualWeight = m_scale.ActualContentKg;
						le1.RetAf = -1;

						// Distribution AMOUNT MIX 2: 296.2 KG - THE AMOUNT IN SCALE IS TOO LITTLE 
						LogEvent le2 = new LogEvent(Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.UseOfContraBatch, LOGEVENT_LOG_GROUP.Distribution, m_scaleMix2.Id,
							0, 0, 0);
						le2.Double1 = Math.Round(totalDistributionAmountMix2, 1);
						le2.ProgramProcessNo = m_programLine.FK_ProgramProcess_Number;
						le2.StepNo = m_programLine.StepNumber;
						le2.ScaleActualWeight = m_scale.ActualContentKg;
						le2.RetAf = -1;

						// Both planned amounts are saved before the content checks, so they are
						// recorded even when an alarm follows.
						saveLogEventToDatabase(le1);
						saveLogEventToDatabase(le2);

						// Each scale is checked on its own, so both can raise an alarm. In this
						// branch nothing throws, and distribution still starts below.
						if (m_scaleMix1.ActualContentKg - m_scaleMix1.AlarmMin < totalDistributionAmountMix1)
						{
			                createHardAlarm(HARD_ALARM_TYPE.Permissive, HARD_ALARM_DESCRIPTION.ContentToLowDistribution,
			                        m_scaleMix1.Id, m_scaleMix1.Id, Convert.ToInt32(totalDistributionAmountMix1));
						}
						if (m_scaleMix2.ActualContentKg - m_scaleMix2.AlarmMin < totalDistributionAmountMix2)
						{
			                createHardAlarm(HARD_ALARM_TYPE.Permissive, HARD_ALARM_DESCRIPTION.ContentToLowDistribution,
			                        m_scaleMix2.Id, m_scaleMix2.Id, Convert.ToInt32(totalDistributionAmountMix2));
						}
						m_equipmentMessage.ScaleId = m_scaleMix1.Id;
						startDistributionToPens();

						break;
				}
            }

		}

		private void findPensInDistribution()
        {
            ArrayList pensInDistributionInterval = null;
            m_pensIncludedInDistributionAL = null;

			// A positive Int9 replaces the start pen for residue-free runs and the end pen
			// otherwise, as prepareForDistribution sets it.
			if (m_persistentProgramLineState.Int9 > 0)
            {
                // && binds tighter than ||, so the WaterDosage cast is reached only for
                // Change_batch. If m_residueFree is neither Yes nor No, the interval stays null.
                if (m_residueFree == RESIDUE_FREE.Yes || m_distributionType == DISTRIBUTION_TYPE.Change_batch &&
                    ((WaterDosage)m_programLine).ResidueFree)
                {
                    pensInDistributionInterval = getPensInDistributionInterval(m_persistentProgramLineState.Int9, m_distributionToPenId);
                }
                else if (m_residueFree == RESIDUE_FREE.No)
                {
                    pensInDistributionInterval = getPensInDistributionInterval(m_distributionFromPenId, m_persistentProgramLineState.Int9);
                }
            }
            else
            {
                pensInDistributionInterval = getPensInDistributionInterval(m_distributionFromPenId, m_distributionToPenId);
            }

            FEEDINGVALVE_STATUS valveStatus;

            // Find pens included in distribution
            m_pensIncludedInDistributionAL = getPensIncludedInDistribution(
                    pensInDistributionInterval, m_distributionType, m_residualQuantityPriority, out valveStatus);

			//save the penDataObjects
			m_allFeedingPenDataAL = createFeedingPenDataObjects(m_pensIncludedInDistributionAL, m_distributionType,
						m_distributionNo, m_maximumDistributionforPen, m_mixId, m_distributionPctOfDailyQuantity, m_residualQuantityPriority, valveStatus);

		}
        
        /// <summary>
        /// Locate all interesting pens in the distribution - no matter what type of distribution it is
        /// </summary>
        private ArrayList getPensInDistributionInterval(int distributionFromPenId, int distributionToPenId)
        {
            ArrayList pensAL = new ArrayList();

            Pen pen = null;

            // The range is inclusive at both ends and is empty when from exceeds to. Ids whose
            // lookup fails, and pens with no pigs and no sows, are skipped.
            for (int penId = distributionFromPenId; penId <= distributionToPenId; penId++)
            {
                Result res = PenHolder.Instance.getPen(penId);

                if (res.Succeed)
                {
                    pen = (Pen)res.EntityObject;
                    if (pen.NoOfPigs > 0 || pen.NoOfSows > 0)
                    {
                        pensAL.Add(pen);
                    }
                }
            }
            return pensAL;
        }

        /// <summary>
        /// Finds pens that will be included in distribution, when the given parameters in parameter list is used.
        /// The valve status of the returned pens will be updated in memory depending on how they fullfill the selection criteria
        /// i.e 2 or 0
        /// </summary>
        private ArrayList getPensIncludedInDistribution(
                ArrayList pensAL, DISTRIBUTION_TYPE feedingType, RESIDUAL_QUANTITY_PRIORITY residualQuantityPriority, out FEEDINGVALVE_STATUS valveStatus)
        {
			double remainingMixAmount = 0;
			Pipe pipePrev = null;
			Pipe pipe = null;
			ArrayList res = new ArrayList();

			// The out value must be set on every path. Types without a case return an empty list
			// with ValveOpenFull.
			valveStatus = FEEDINGVALVE_STATUS.ValveOpenFull;

			switch (feedingType)
            {
            	case DISTRIBUTION_TYPE.Distribution:
            	case DISTRIBUTION_TYPE.ResidueFreeDistribution:

					valveStatus = FEEDINGVALVE_STATUS.ValveOpenFull;
					//Find all valves that will get feed and have the correct mixture.
					foreach (Pen tempPen in pensAL)
					{
						// Only pens in these statuses with the line's mixture are fed. All others
						// are saved as clones with a zero quantity, so a stored quantity from an
						// earlier run is not kept.
						if (tempPen.ValveStatus == FEEDINGVALVE_STATUS.NotInDistribution ||
						    tempPen.ValveStatus == FEEDINGVALVE_STATUS.ValveOpenFull ||
						    tempPen.ValveStatus == FEEDINGVALVE_STATUS.Empty ||
						    tempPen.ValveStatus == FEEDINGVALVE_STATUS.IndividualFeeding ||
						    tempPen.ValveStatus == FEEDINGVALVE_STATUS.ValveOpenFromClosedNoWeighingThree ||
						    tempPen.ValveStatus == FEEDINGVALVE_STATUS.ValveFault)
						{
							if (tempPen.Mixture == m_mixId)
							{
								res.Add(tempPen);
								continue;
							}
						}

						//Not included in distribution, save with zero in distribution quantity
						Pen tempPenDP = tempPen.clone();
						tempPenDP.DistributionQuantityKg = 0;
						savePenCloneToDataBase(tempPenDP);
					}
					
					// Pens already in a distribution are appended after the free pens, so the
					// result lists free pens first.
					if (m_residualQuantityPriority == RESIDUAL_QUANTITY_PRIORITY.Pens)
					{
						//Must Find all valves that is already part of DISTRIBUTION 
						//When residue priority is pens and the distribution is not shove or residue free shove
						foreach (Pen tempPen in pensAL)
						{
							if (tempPen.ValveStatus == FEEDINGVALVE_STATUS.ValveClosed ||
							    tempPen.ValveStatus == FEEDINGVALVE_STATUS.ValveOpen ||
							    tempPen.ValveStatus == FEEDINGVALVE_STATUS.ValveOpenClosing)
							{
								if (tempPen.Mixture == m_mixId)
								{
									res.Add(tempPen);
								}
							}
						}			
					}
					break;


				case DISTRIBUTION_TYPE.ShoveDistribution:
				case DISTRIBUTION_TYPE.ResidueFreeShoveDistribution:
					
					valveStatus = FEEDINGVALVE_STATUS.ValveOpenFull;
					//Find all valves that will get feed
					foreach (Pen tempPen in pensAL)
					{
						if (tempPen.ValveStatus == FEEDINGVALVE_STATUS.NotInDistribution ||
						    tempPen.ValveStatus == FEEDINGVALVE_STATUS.ValveOpenFull ||
						    tempPen.ValveStatus == FEEDINGVALVE_STATUS.Empty ||
						    tempPen.ValveStatus == FEEDINGVALVE_STATUS.IndividualFeeding ||
						    tempPen.ValveStatus == FEEDINGVALVE_STATUS.ValveOpenFromClosedNoWeighingThree ||
						    tempPen.ValveStatus == FEEDINGVALVE_STATUS.ValveFault)
						{
							// Shove distribution selects by valve status only and ignores mixture.
							res.Add(tempPen);	//<--- All pens in shove distribution
						}
						else
						{
							Pen tempPenDP = tempPen.clone();
							tempPenDP.DistributionQuantityKg = 0;
							savePenCloneToDataBase(tempPenDP);
						}
					}
					
					if (m_residualQuantityPriority == RESIDUAL_QUANTITY_PRIORITY.Pens && m_residualQuantityPriority == RESIDUAL_QUANTITY_PRIORITY.Pens)
					{
						//Must Find all valves that is already part of DISTRIBUTION
						foreach (Pen tempPen in pensAL)
						{
							if (tempPen.ValveStatus == FEEDINGVALVE_STATUS.ValveClosed ||
							    tempPen.ValveStatus == FEEDINGVALVE_STATUS.ValveOpen ||
							    tempPen.ValveStatus == FEEDINGVALVE_STATUS.ValveOpenClosing)
							{
								res.Add(tempPen);
							}
						}			
					}
					break;

				case DISTRIBUTION_TYPE.DualPipeDistribution:
                    
					valveStatus = FEEDINGVALVE_STATUS.ValveOpenFull;
					//Find all valves that will get feed and have the correct mixtures.
					foreach (Pen pen in pensAL)
					{
						// The stop flag is checked on every pen because each pen needs its own mix
						// calculation.
						if (!m_shouldBeRunning)
						{
							//Check The stop button
							throw new StopProgramLineException("m_shouldBeRunning == false");
						}

						// remainingMixAmount and pipePrev carry over from one pen to the next, so
						// the result depends on the order of pensAL. pipePrev is updated at the
						// end of every pass, including passes for pens that end up not selected.
						remainingMixAmount = MixFunctions.Instance.calcMinMixDiff(pen, pipePrev, out pipe, remainingMixAmount);

						Mixes mix;
						double mix1Number;
						double mix2Number;
						int mix1Id;
						int mix2Id;

						MixFunctions.Instance.DPCalcPenAmountInKg(pen, m_maximumDistributionforPen, m_distributionPctOfDailyQuantity, 
							remainingMixAmount, out mix, out mix1Number, out mix2Number, out mix1Id, out mix2Id, pen.ValveStatus);

			            // A pen fed 100 % from one mix gets the line's id for the other mix. For
			            // example, with mix1Number 100, mix2Id becomes m_mix2Id, so a single-mix
			            // pen still passes the two-id check below.
			            if (mix1Number == 100)
			            {
			                mix2Id = m_mix2Id;
			            }
			            else if (mix2Number == 100)
			            {
			                mix1Id = m_mix1Id;
			            }

                        // Both mix ids must belong to this line's two mixes. A pen failing this is
                        // left out of the result and gets no zero-quantity save.
                        if (mix1Id == m_mix1Id || mix1Id == m_mix2Id)
                        {
                            if (mix2Id == m_mix1Id || mix2Id == m_mix2Id)
			                {
                                if (pen.ValveStatus == FEEDINGVALVE_STATUS.NotInDistribution ||
                                    pen.ValveStatus == FEEDINGVALVE_STATUS.ValveOpenFull ||
                                    pen.ValveStatus == FEEDINGVALVE_STATUS.Empty ||
                                    pen.ValveStatus == FEEDINGVALVE_STATUS.IndividualFeeding ||
                                    pen.ValveStatus == FEEDINGVALVE_STATUS.ValveOpenFromClosedNoWeighingThree ||
                                    pen.ValveStatus == FEEDINGVALVE_STATUS.ValveFault)
                                {

                                    // Only the saved clone is marked ValveOpenFull. The pen added
                                    // to the result keeps its current status in memory.
                                    Pen pen1 = pen.clone();
                                    pen1.ValveStatus = FEEDINGVALVE_STATUS.ValveOpenFull;
                                    savePenCloneToDataBase(pen1);
                                    res.Add(pen);
                                }
                                else if ((pen.ValveStatus == FEEDINGVALVE_STATUS.ValveOpen ||
				                          pen.ValveStatus == FEEDINGVALVE_STATUS.ValveClosed ||
				                          pen.ValveStatus == FEEDINGVALVE_STATUS.ValveOpenClosing) &&
				                         m_residualQuantityPriority == RESIDUAL_QUANTITY_PRIORITY.Pens)
								{
									//Valve is already part of DISTRIBUTION, add to distribution
									res.Add(pen);														
								}
								else
								{
									//Not included in distribution, save with zero in distribution quantity
									Pen tempPenDP = pen.clone();
									tempPenDP.DistributionQuantityKg = 0;
									savePenCloneToDataBase(tempPenDP);
								}
							}
						}
						pipePrev = pipe;
					}
                	break;

				case DISTRIBUTION_TYPE.Change_batch:

					// Every selected pen is saved as ValveOpenFromClosedNoWeighingThree. The rest
					// are saved with a zero quantity.
					valveStatus = FEEDINGVALVE_STATUS.ValveOpenFromClosedNoWeighingThree;

					//Find ALL valves that will receive feed
					foreach (Pen tempPen in pensAL)
					{
						if (tempPen.ValveStatus == FEEDINGVALVE_STATUS.NotInDistribution ||
						    tempPen.ValveStatus == FEEDINGVALVE_STATUS.ValveOpenFull ||
						    tempPen.ValveStatus == FEEDINGVALVE_STATUS.Empty ||
						    tempPen.ValveStatus == FEEDINGVALVE_STATUS.IndividualFeeding ||
						    tempPen.ValveStatus == FEEDINGVALVE_STATUS.ValveOpenFromClosedNoWeighingThree ||
						    tempPen.ValveStatus == FEEDINGVALVE_STATUS.ValveFault)
						{
							Pen tempPen1 = tempPen.clone();
							tempPen1.ValveStatus = FEEDINGVALVE_STATUS.ValveOpenFromClosedNoWeighingThree;
							savePenCloneToDataBase(tempPen1);
							res.Add(tempPen);
						}
						else
						{
							Pen tempPen1 = tempPen.clone();
							tempPen1.DistributionQuantityKg = 0;
							savePenCloneToDataBase(tempPen1);
						}
					}
					break;
			}

			return res;
        }
        #endregion Standard "Feed" DISTRIBUTION TYPES
        
        /// <summary>
        /// Only used for feeding type DISTRIBUTION_TYPE.ResidueFreeShoveDistribution
        /// </summary>
        private double calculateResidueFreeShoveComponentIntakeAmount()
        {
			double res = 0;
	                
	        double residueFreeLINE_LENGTH = ((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(
	                LIQUID_SYSTEM_SETTINGS.TimeForProductStableInPipe).EntityObject).DoubleValue; 

	        double totResidueFreeAmountInPipe = FeedAmountInPipe - residueFreeLINE_LENGTH;

			// Cloning lets popping leave m_feedingSeqStack intact. Stack.Clone is shallow, so the
			// inner lists are shared but are only read here.
			Stack clonedFeedingSeqStack = (Stack)m_feedingSeqStack.Clone();

			#region UDBW.ChangeBatchOnPipeRunning

			if (ChangeBatchOnPipeRunning)	//"i 9-08-13.doc Samling og tï¿½mmning af rï¿½r.doc"
			{
				totResidueFreeAmountInPipe = totResidueFreeAmountInPipe + AmountPushedOnPipeBeforeComponentIntake;
				res = res + RemainingChangeBatchOnPipeAmount;

				totResidueFreeAmountInPipe = totResidueFreeAmountInPipe + RemainingChangeBatchOnPipeAmount;
				foreach (FeedingPenData feedingPenData in m_pensInFeedingSeqAL)
				{
					res = res + feedingPenData.Pen.DistributionQuantityKg;
				}
				// Stack.Pop throws InvalidOperationException when the stack is empty.
				clonedFeedingSeqStack.Pop(); //remove the last pipe, it doesnt have any components in it.
			}

			#endregion UDBW.ChangeBatchOnPipeRunning

			#region UDBW.FeedingRunning

			// If feeding is running then it is only the pipes before the one that we check that must be illustrated
			else if (FeedingRunning)
			{
				foreach (FeedingPenData feedingPenData in m_feedingPenDataOnPipeAL)
				{
					res = res + feedingPenData.Pen.DistributionQuantityKg;
				}

				// Stack.Pop throws InvalidOperationException when the stack is empty.
				clonedFeedingSeqStack.Pop();  //remove the last pipe, it doesnt have any components in it.
			}

			#endregion UDBW.FeedingRunning

			#region NoMasterPrograms

			//Backward
			while (clonedFeedingSeqStack.Count > 0)
			{
				ArrayList feedingSeqAL = (ArrayList)clonedFeedingSeqStack.Pop(); //feedingseq used

				//locate the pipe that we are backwards checking
				ArrayList feedingPenDataAL = getPensToPipes(feedingSeqAL, m_allFeedingPenDataAL);

				// now locate the pipe that is furthest away in the feedingSeq, which is the pipeID with the lowest value.
				Pipe lowestNotUsedPipe = null;
				foreach (Pipe tempPipe in feedingSeqAL)
				{
					//if a pipe hasnt been set, or we find a lower pipe then set this instead
					if (lowestNotUsedPipe == null || lowestNotUsedPipe.Id > tempPipe.Id)
					{
						lowestNotUsedPipe = tempPipe;
					}
				}

				Pipe tempPipe1 = lowestNotUsedPipe;
				double totalLength = tempPipe1.PipeVolume + tempPipe1.FlowVolume;
				// Walks back through PrevPipeId until it is zero or less. The starting pipe adds
				// no recirculation volume, but every earlier pipe does. For example, a start pipe
				// of 40 + 10 and one earlier pipe of 5 + 30 + 10 give 95.
				while (tempPipe1.PrevPipeId > 0)
				{
					tempPipe1 = (Pipe)PipeHolder.Instance.getPipe(tempPipe1.PrevPipeId).EntityObject;
					totalLength = totalLength + tempPipe1.RecirculationVolume + tempPipe1.PipeVolume + tempPipe1.FlowVolume;
				}

				res = res + totalLength - totResidueFreeAmountInPipe; // all feed for the pipes before the lowest not used pipe + amount brought into that pipe.
				// After this step the running amount equals totalLength. For example, with 60 kg
				// already counted and a totalLength of 95 kg, res grows by 35 and the running
				// amount becomes 95. The next sequence then adds only what lies beyond 95.
				totResidueFreeAmountInPipe = totResidueFreeAmountInPipe + totalLength - totResidueFreeAmountInPipe;

				// the pipe that is currently being used will have an amount that has been fed fromt he unused pens
				foreach (FeedingPenData feedingPenData in feedingPenDataAL)
				{
					res = res + feedingPenData.Pen.DistributionQuantityKg;
				}
			}

			#endregion NoMasterPrograms

			return res;

        }
        
        private Hashtable getPipesToPens(ArrayList feedingPenDataAL)
        {
            // The table is keyed by pipe id, with one entry per pipe even when several pens share
            // it.
            Hashtable pipesHT = new Hashtable();
			Pipe pipe = null;

			foreach (FeedingPenData feedingPenData in feedingPenDataAL)
			{
				try
				{
					pipe = (Pipe)PipeHolder.Instance.locatePipe(feedingPenData.Pen.Id).EntityObject;
				}
				catch (NullReferenceException)
				{
					createHardAlarm(HARD_ALARM_TYPE.NotPermissive, HARD_ALARM_DESCRIPTION.PenHasntValveId, m_programLine.ScaleId,
													0, HARD_ALARM_DESCRIPTION_ENUM.PenHasntValveId);
				}

				if (!pipesHT.ContainsKey(pipe.Id))
				{
					pipesHT.Add(pipe.Id, pipe);
				}
			}
			return pipesHT;
        }

        /// <summary>
        /// Returns a hashtable with all logical pipes for a given physical pipe.
		/// Used with dual pipe, since dual pipe feed uses physical pipes for weighing.
        /// </summary>
        private Hashtable getAllLogicalPipesForPhysicalPipe(int pipeId)
        {
			// The result holds the given pipe plus every pipe reachable through PrevPipeId and
			// NextPipeId. Ids already present are not added again.
			Hashtable pipesHT = new Hashtable();

			Pipe pipe = (Pipe)PipeHolder.Instance.getPipe(pipeId).EntityObject;
			pipesHT.Add(pipe.Id, pipe);

			Pipe tempPipe = pipe;
			while (tempPipe.PrevPipeId > 0)
			{
				tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.PrevPipeId).EntityObject;
				if (!pipesHT.ContainsKey(tempPipe.Id))
				{
					pipesHT.Add(tempPipe.Id, tempPipe);
				}
			}

			tempPipe = pipe;
			while (tempPipe.NextPipeId > 0)
			{
				tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.NextPipeId).EntityObject;
				if (!pipesHT.ContainsKey(tempPipe.Id))
				{
					pipesHT.Add(tempPipe.Id, tempPipe);
				}
			}
			return pipesHT;
		}

        /// <summary>
        /// Pipe ids must be below 999. A run starts at the highest remaining id and continues while
        /// NextPipeId is in the table, taking the next lower id each time. For example, 21→20 and
        /// 12→11→10 become two runs.
        /// </summary>
        private Stack splitPipesInFeedingSeqs(Hashtable pipesHT)
        {
			Stack unsortedSeq = new Stack();

			if (pipesHT.Count > 0)
			{
				//find the pipe with the highest number.
				Pipe firstPipe = getHighestPipeId(pipesHT, 999);
				int lastPipeId = getLowestPipe(pipesHT, 0).Id;

				while (firstPipe != null)
				{
					ArrayList temp = new ArrayList();
					temp.Add(firstPipe);

					while (pipesHT.ContainsKey(firstPipe.NextPipeId))
					{
						firstPipe = getHighestPipeId(pipesHT, firstPipe.Id);
						temp.Add(firstPipe);
					}
					unsortedSeq.Push(temp);
					firstPipe = getHighestPipeId(pipesHT, firstPipe.Id);
				}
				
				//reverse the order of the items in the stack
				Stack sortedSeq = new Stack();
				while (unsortedSeq.Count > 0)
				{
					sortedSeq.Push(unsortedSeq.Pop());
				}

				return sortedSeq;			
			}

			return new Stack();
        }


        /// <summary>
        /// Finds the highest pipe id in the hashtable.
        /// </summary>
        private int getLastPipeId(Hashtable pipesHT)
        {
            Pipe pipeWithHighestPipeId = null;

            foreach (Pipe p in pipesHT.Values)
            {
                if (pipeWithHighestPipeId == null || p.Id > pipeWithHighestPipeId.Id)
                {
                    pipeWithHighestPipeId = p;
                }
            }
            if (pipeWithHighestPipeId != null)
            {
                return pipeWithHighestPipeId.Id;
            }
            else
            {
                return 0;
            }
        }

		/// <summary>
		/// Finds the pipe with the highest pipeid in a hashtable.
		/// </summary>
		private Pipe getHighestPipeId(Hashtable pipesHT, int maxPipeId)
        {
            // Only ids strictly below maxPipeId count. Returns null when none qualify, which ends
            // the run loop in splitPipesInFeedingSeqs.
            Pipe pipeWithHighestPipeId = null;

            foreach (Pipe p in pipesHT.Values)
            {
                if (p.Id < maxPipeId)
                {
                    if (pipeWithHighestPipeId == null || p.Id > pipeWithHighestPipeId.Id)
                    {
                        pipeWithHighestPipeId = p;
                    }
                }
            }
            return pipeWithHighestPipeId;
        }

		/// <summary>
		/// Finds the pipe with the lowest pipeid in a hashtable.
		/// </summary>
		private Pipe getLowestPipe(Hashtable pipesHT, int minValue)
        {
			// Only ids strictly above minValue count. Returns null when none qualify.
			Pipe pipeWithLowestPipeId = null;

			foreach (Pipe p in pipesHT.Values)
			{
				if (p.Id > minValue)
				{
					if (pipeWithLowestPipeId == null || p.Id < pipeWithLowestPipeId.Id)
					{
						pipeWithLowestPipeId = p;
					}
				}
			}
            return pipeWithLowestPipeId;
        }

        /// <summary>
        /// Retrieves the pens in the pipes provided in pipesAL.
        /// </summary>
        private ArrayList getPensToPipes(ArrayList pipesAL, ArrayList feedingPenDataAL)
        {
            ArrayList temp = new ArrayList();
            Hashtable pipesHT = new Hashtable();

            foreach (Pipe p in pipesAL)
            {
                // Hashtable.Add throws ArgumentException if pipesAL holds the same pipe id twice.
                pipesHT.Add(p.Id, p);
            }

            foreach (FeedingPenData feedingPenData in feedingPenDataAL)
            {
                // Pipes are located per pen, so each pen costs one PipeHolder lookup.
                if (pipesHT.ContainsKey(((Pipe)PipeHolder.Instance.locatePipe(feedingPenData.Pen.Id).EntityObject).Id))
                {
                    temp.Add(feedingPenData);
                }
            }
            return temp;

        }

        #endregion Private Methods
    }
}

/*
 * Registers an intake of a component drawn from a silo in two phases, both under one global lock.
 * First it builds clones of the silo, the component and the silo's batches, and subtracts the
 * intake from the silo content. It then walks the batches in comparer order, draining them and
 * building new silo log-batch records plus a list of old log-batch records to delete. Next it
 * hands all of these to insertStatement.regIntakeFromSilo and walks the returned RelatedTable
 * list, pushing each returned object into the matching in-memory holder and the GUI. The holders
 * are only touched in that second phase, and a failure in either phase returns a false Result with
 * its own error code.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public partial class BatchHolder
	{
		#region remoteFunctions - this is used by the receiving machines

		/// <summary>
		/// Returns a Result carrying newComponent, whose FK_ComponentBatch_ID ends up set to the
		/// last silo batch the intake was charged to; changedFromGUI only suppresses the silo
		/// consumption counters, everything else runs the same.
		/// </summary>
		public Result regIntakeFromSilo(BatchConsistOf newComponent, int LogOrderId, LogEvent logEvent, PersistentProgramLineState persistentProgramLineState, long transferId, bool changedFromGUI)
		{
			// The lock is held across both the clone work and the database call, so other code
			// locking the same instance cannot change the holders between reading the silo here
			// and replacing it below.
			lock(DatabaseLock.Instance)
			{  
				LogToFile.Instance.logALineToFile("regIntakeFromSilo-function started.",true);

				Result result = new Result();
				TransferId transId = null;
				// Stamps the intake with this machine's Id; that value is copied into BatchPcid of
				// every log batch built below.
				newComponent.RemotePcId = thisMachine.Id;
				Silo cloneSilo = null;
				Component cloneComponent = null;
				ArrayList batchOnSiloAL = null;
				ArrayList batchOnSiloFromHolderAL = null;
				// Keyed by BatchNo, this collects the cloned batches that are drained and dropped
				// from the silo's active list; in the second phase they are removed from
				// AllBatchesAL. Hashtable.Add throws on a repeated BatchNo, which lands in the
				// first catch.
				Hashtable adjustAllBatchesHT = new Hashtable();
				ArrayList newLogBatchAL = new ArrayList();
				ArrayList deleteLogBatchAL = new ArrayList();
				// Batch itself serves as the comparer, so the drain order is whatever ordering
				// Batch defines; the same comparer re-sorts both batch lists before the silo is
				// replaced.
				IComparer myComparer = new Batch();
				// Holds the kilograms still to be taken; it only shrinks when a non-empty batch is
				// fully drained while more batches remain.
				double adjustSiloKg = 0;
                
				try
				{
					// The transfer record is built from the caller's id and the current time and
					// is only sent along to the database step.
					transId = new TransferId();
					transId.Id = transferId;
					transId.TimeStamp = System.DateTime.Now;

					LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the silo (Clone).",false);
					Component componentObj = (Component)ComponentHolder.Instance.getComponent(newComponent.FK_Component_ID).EntityObject;
					cloneSilo = ((Silo)SiloHolder.Instance.getSilo(componentObj.FK_Silo_ID).EntityObject).clone();
					// A GUI correction still lowers ActualContentKg and the component's
					// DailyUseOfComponent, but leaves TotalConsumption and
					// UseSinceLastMidnightCalculation unchanged.
					if(!changedFromGUI)
					{
						cloneSilo.TotalConsumption = cloneSilo.TotalConsumption + newComponent.ComponentAmount;
					}
					// Kept so the content subtraction can be undone when the last batch on the
					// silo has no stock Amount, as in the final branch below.
					double oldActualContent = cloneSilo.ActualContentKg;
					cloneSilo.ActualContentKg = cloneSilo.ActualContentKg-newComponent.ComponentAmount;
					if(!changedFromGUI)
					{
						cloneSilo.UseSinceLastMidnightCalculation += newComponent.ComponentAmount;
					}
					LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the silo (Clone) done.",false);

					cloneComponent = componentObj.clone();
					cloneComponent.DailyUseOfComponent = cloneComponent.DailyUseOfComponent + newComponent.ComponentAmount;

					batchOnSiloAL = cloneSilo.BatchAL;
					// Each batch is cloned so the SumKg adjustments stay off the held objects
					// until the database step has returned.
					batchOnSiloFromHolderAL = new ArrayList();
					for (int i = 0; i < batchOnSiloAL.Count; i++)
					{
						batchOnSiloFromHolderAL.Add(((Batch)batchOnSiloAL[i]).clone());
					}

					// Only this clone list is sorted; the loop below reads batchInSilo by index
					// from batchOnSiloAL, while the SumKg changes and removals apply to the front
					// of this sorted clone list.
					batchOnSiloFromHolderAL.Sort(myComparer);
					LogToFile.Instance.logALineToFile("--- No batches on silo ---",false);
					adjustSiloKg = newComponent.ComponentAmount;

					// Worked case: intake 100 kg, batches A of 60 kg and B of 80 kg. At A, 60-100
					// < 0 with more batches left, so an inactive log of -60 is built, A is dropped
					// and 40 kg remain; at B, 80-40 > 0, so an active log of -40 is built, the
					// front clone drops to 40 kg and the loop breaks with FK_ComponentBatch_ID set
					// to B. With no batches the loop is skipped and only silo and component totals
					// change.
					for(int batchNo=0; batchNo <batchOnSiloAL.Count; batchNo++)
					{
						Batch batchInSilo = (Batch)batchOnSiloAL[batchNo];
						if(batchInSilo == null)
						{
							LogToFile.Instance.logALineToFile("batchInSilo is null.",false);
						}

						// The batch covers the rest with kg to spare: one active log entry for the
						// remaining amount, the front clone is reduced and the loop ends, so this
						// batch stays on the silo.
						if(batchInSilo.SumKg-adjustSiloKg > 0)
						{

							LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.1 if the current Batch on the Silo contains more than enough kg.",false);
	
							LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the existing Batch in LogBatch.",false);

							LogBatch tempLogBatch = new LogBatch();
							tempLogBatch.DatoTid = System.DateTime.Now;
							tempLogBatch.Type = LOG_BATCH_TYPE.SILO;
							tempLogBatch.Status = LOG_BATCH_STATUS.ACTIVE;
							// Log amounts are negative because the kilograms leave the silo batch;
							// FK_ToBatch_ID ties each entry to the batch receiving the intake.
							tempLogBatch.ActualAmount = -adjustSiloKg;
							tempLogBatch.Description = "Intake of Component "+newComponent.FK_Component_ID;
							tempLogBatch.FK_LogOrder_tID = LogOrderId;
							tempLogBatch.FK_IfSilo_ID = cloneSilo.Id;
							tempLogBatch.FK_Batch_ID = batchInSilo.BatchNo;
							tempLogBatch.FK_ToBatch_ID = newComponent.FK_Batch_ID;
							tempLogBatch.BatchPcid = newComponent.RemotePcId;
							newLogBatchAL.Add(tempLogBatch);

							((Batch)batchOnSiloFromHolderAL[0]).SumKg = ((Batch)batchOnSiloFromHolderAL[0]).SumKg - adjustSiloKg;
							// The intake is tied to this batch because it supplied the last of the
							// amount.
							newComponent.FK_ComponentBatch_ID = batchInSilo.BatchNo;
							LogToFile.Instance.logALineToFile("regIntakeFromSilo: newComponent.FK_ComponentBatch_ID = "+newComponent.FK_ComponentBatch_ID,false);
							LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the existing Batch in LogBatch Done.",false);
							break;
						}
						else if(batchInSilo.SumKg-adjustSiloKg == 0)
						{
							// The batch covers the rest exactly; what happens next depends on
							// whether other batches remain behind it.
							LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.2 & 4.1.3 the current Batch on the Silo contains JUST enough kg.",false);
							// With more batches behind it, the emptied batch is logged inactive
							// and dropped so the next batch becomes the front.
							if(batchOnSiloFromHolderAL.Count>1)
							{
								LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.2 there is more Batch´es on the Silo.",false);

								LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the logbatch (Inactive).",false);

								LogBatch tempLogBatch = new LogBatch();
								tempLogBatch.DatoTid = System.DateTime.Now;
								tempLogBatch.Type = LOG_BATCH_TYPE.SILO;
								tempLogBatch.Status = LOG_BATCH_STATUS.INACTIVE;
								tempLogBatch.ActualAmount = -adjustSiloKg;
								tempLogBatch.Description = "Intake of Component "+newComponent.FK_Component_ID;
								tempLogBatch.FK_LogOrder_tID = LogOrderId;
								tempLogBatch.FK_IfSilo_ID = cloneSilo.Id;
								tempLogBatch.FK_Batch_ID = batchInSilo.BatchNo;
								tempLogBatch.FK_ToBatch_ID = newComponent.FK_Batch_ID;
								tempLogBatch.BatchPcid = newComponent.RemotePcId;
								newLogBatchAL.Add(tempLogBatch);

								LogToFile.Instance.logALineToFile("regIntakeFromSilo: removing the inactive and moving the others down.",false);

								// Dropping the front: it is recorded in adjustAllBatchesHT, the
								// remaining entries shift down one place and the now duplicated
								// last slot is removed, e.g. [A,B,C] becomes [B,C,C] and then
								// [B,C].
								adjustAllBatchesHT.Add(((Batch)batchOnSiloFromHolderAL[0]).BatchNo,(Batch)batchOnSiloFromHolderAL[0]);
								for(int i=0; i < batchOnSiloFromHolderAL.Count-1; i++)
								{
									batchOnSiloFromHolderAL[i] = (Batch)batchOnSiloFromHolderAL[i+1];
								}
								batchOnSiloFromHolderAL.Remove((Batch)batchOnSiloFromHolderAL[batchOnSiloFromHolderAL.Count-1]);

								LogToFile.Instance.logALineToFile("regIntakeFromSilo: removing the inactive and moving the others down Done.",false);

								// Every existing log batch for this BatchNo and remote PC is
								// queued for deletion; the database step receives that list, and
								// its "updateLogBatchAL" entry later takes them out of
								// LogBatchHolder.
								Hashtable oldDeleteLog = LogBatchHolder.Instance.findLogBatchObj(batchInSilo.BatchNo,batchInSilo.RemotePcId);
								IDictionaryEnumerator DELENUM = oldDeleteLog.GetEnumerator();
								while (DELENUM.MoveNext())
								{
									deleteLogBatchAL.Add(DELENUM.Value);
								}

								newComponent.FK_ComponentBatch_ID = batchInSilo.BatchNo;
								LogToFile.Instance.logALineToFile("regIntakeFromSilo: newComponent.FK_ComponentBatch_ID = "+newComponent.FK_ComponentBatch_ID,false);
								LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.2 there is more Batch´es on the Silo Done.",false);
								break;
							}
							else
							{
								// As the only batch, it stays on the silo at 0 kg and keeps being
								// used, with an active log entry rather than being dropped.
								LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.3 the Batch is the last Batch registred on the Silo.",false);
	
								LogToFile.Instance.logALineToFile("regIntakeFromSilo: Continue to use it, update logbatch (Active)",false);

								LogBatch tempLogBatch = new LogBatch();
								tempLogBatch.DatoTid = System.DateTime.Now;
								tempLogBatch.Type = LOG_BATCH_TYPE.SILO;
								tempLogBatch.Status = LOG_BATCH_STATUS.ACTIVE;
								tempLogBatch.ActualAmount = -adjustSiloKg;
								tempLogBatch.Description = "Intake of Component "+newComponent.FK_Component_ID;
								tempLogBatch.FK_LogOrder_tID = LogOrderId;
								tempLogBatch.FK_IfSilo_ID = cloneSilo.Id;
								tempLogBatch.FK_Batch_ID = batchInSilo.BatchNo;
								tempLogBatch.FK_ToBatch_ID = newComponent.FK_Batch_ID;
								tempLogBatch.BatchPcid = newComponent.RemotePcId;
								newLogBatchAL.Add(tempLogBatch);

								((Batch)batchOnSiloFromHolderAL[0]).SumKg = ((Batch)batchOnSiloFromHolderAL[0]).SumKg - adjustSiloKg;
								newComponent.FK_ComponentBatch_ID = batchInSilo.BatchNo;
								// Signals the caller through ExtraMessage that this intake used up
								// the last registered batch on the silo.
								result.ExtraMessage = RESULT_EXTRA_MESSAGE.FIRST_INTAKE_AFTER_EMPTY_SILO;
								LogToFile.Instance.logALineToFile("regIntakeFromSilo: newComponent.FK_ComponentBatch_ID: "+newComponent.FK_ComponentBatch_ID,false);
								LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.3 the Batch is the last Batch registred on the Silo Done.",false);
								break;
							}
						}
						else if(batchInSilo.SumKg-adjustSiloKg < 0)
						{
							// The batch holds less than the rest: with more batches it is drained
							// and the loop moves on, otherwise the whole remaining amount is still
							// charged to it.
							LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.4 & 4.1.5 the current Batch on the Silo DOS NOT contain enough kg.",false);
							if(batchOnSiloFromHolderAL.Count>1)
							{
								LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.4 there are more Batch´es on the Silo.",false);
								// An already empty batch yields no log entry and leaves
								// adjustSiloKg unchanged; it is only dropped, its old logs are
								// queued for deletion, and the loop continues with the next index.
								if(batchInSilo.SumKg == 0)
								{
									LogToFile.Instance.logALineToFile("regIntakeFromSilo: batchInSilo.SumKg == 0.",false);
									LogToFile.Instance.logALineToFile("regIntakeFromSilo: Removing batch from silo",false);
									adjustAllBatchesHT.Add(((Batch)batchOnSiloFromHolderAL[0]).BatchNo,(Batch)batchOnSiloFromHolderAL[0]);
									for(int i=0; i < batchOnSiloFromHolderAL.Count-1; i++)
									{
										batchOnSiloFromHolderAL[i] = (Batch)batchOnSiloFromHolderAL[i+1];
									}
									batchOnSiloFromHolderAL.Remove((Batch)batchOnSiloFromHolderAL[batchOnSiloFromHolderAL.Count-1]);

									LogToFile.Instance.logALineToFile("regIntakeFromSilo: Removed batch from silo",false);

									Hashtable oldDeleteLog = LogBatchHolder.Instance.findLogBatchObj(batchInSilo.BatchNo,batchInSilo.RemotePcId);
									IDictionaryEnumerator DELENUM = oldDeleteLog.GetEnumerator();
									while (DELENUM.MoveNext())
									{
										deleteLogBatchAL.Add(DELENUM.Value);
									}

									LogToFile.Instance.logALineToFile("regIntakeFromSilo: Go to next batch.",false);

								}
								else
								{
									LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the logBatch (Inactive)",false);

									LogBatch tempLogBatch = new LogBatch();
									tempLogBatch.DatoTid = System.DateTime.Now;
									tempLogBatch.Type = LOG_BATCH_TYPE.SILO;
									tempLogBatch.Status = LOG_BATCH_STATUS.INACTIVE;
									// Only what this batch actually holds is logged, not the full
									// remaining amount.
									tempLogBatch.ActualAmount = -batchInSilo.SumKg;
									tempLogBatch.Description = "Intake of Component "+newComponent.FK_Component_ID;
									tempLogBatch.FK_LogOrder_tID = LogOrderId;
									tempLogBatch.FK_IfSilo_ID = cloneSilo.Id;
									tempLogBatch.FK_Batch_ID = batchInSilo.BatchNo;
									tempLogBatch.FK_ToBatch_ID = newComponent.FK_Batch_ID;
									tempLogBatch.BatchPcid = newComponent.RemotePcId;
									newLogBatchAL.Add(tempLogBatch);

									adjustAllBatchesHT.Add(((Batch)batchOnSiloFromHolderAL[0]).BatchNo,(Batch)batchOnSiloFromHolderAL[0]);
									for(int i=0; i < batchOnSiloFromHolderAL.Count-1; i++)
									{
										batchOnSiloFromHolderAL[i] = (Batch)batchOnSiloFromHolderAL[i+1];
									}
									batchOnSiloFromHolderAL.Remove((Batch)batchOnSiloFromHolderAL[batchOnSiloFromHolderAL.Count-1]);

									Hashtable oldDeleteLog = LogBatchHolder.Instance.findLogBatchObj(batchInSilo.BatchNo,batchInSilo.RemotePcId);
									IDictionaryEnumerator DELENUM = oldDeleteLog.GetEnumerator();
									while (DELENUM.MoveNext())
									{
										deleteLogBatchAL.Add(DELENUM.Value);
									}
									newComponent.FK_ComponentBatch_ID = batchInSilo.BatchNo;
									// The rest carries to the next iteration, e.g. 100 kg needed
									// from a 60 kg batch leaves 40.
									adjustSiloKg = adjustSiloKg - batchInSilo.SumKg;

									LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the logBatch (Inactive) done",false);
									LogToFile.Instance.logALineToFile("regIntakeFromSilo: newComponent.FK_ComponentBatch_ID: "+newComponent.FK_ComponentBatch_ID,false);
									LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.4 there are more Batch´es on the Silo Done.",false);
								}
							}
							else
							{
								// As the last batch, it is charged the full remaining amount even
								// though it holds less.
								LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.5 this Batch is the last Batch registred on the Silo.",false);
								
								LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the logbatch (Active).",false);

								LogBatch tempLogBatch = new LogBatch();
								tempLogBatch.DatoTid = System.DateTime.Now;
								tempLogBatch.Type = LOG_BATCH_TYPE.SILO;
								tempLogBatch.Status = LOG_BATCH_STATUS.ACTIVE;
								tempLogBatch.ActualAmount = -adjustSiloKg;
								tempLogBatch.Description = "Intake of Component "+newComponent.FK_Component_ID;
								tempLogBatch.FK_LogOrder_tID = LogOrderId;
								tempLogBatch.FK_IfSilo_ID = cloneSilo.Id;
								tempLogBatch.FK_Batch_ID = batchInSilo.BatchNo;
								tempLogBatch.FK_ToBatch_ID = newComponent.FK_Batch_ID;
								tempLogBatch.BatchPcid = newComponent.RemotePcId;
								newLogBatchAL.Add(tempLogBatch);

								// With a positive Amount the front clone goes negative, e.g. 30 kg
								// held and 50 kg taken leaves -20 kg; otherwise SumKg is left
								// alone and the silo content is put back to its value before this
								// intake.
								if(batchInSilo.Amount > 0)
								{
									LogToFile.Instance.logALineToFile("regIntakeFromSilo: batchInSilo.Amount: "+batchInSilo.Amount,false);
									((Batch)batchOnSiloFromHolderAL[0]).SumKg = ((Batch)batchOnSiloFromHolderAL[0]).SumKg - adjustSiloKg;
								}
								else
								{
									LogToFile.Instance.logALineToFile("regIntakeFromSilo: Stock management not available",false);
									cloneSilo.ActualContentKg = oldActualContent;
								}
								LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the logbatch (Active) done.",false);

								newComponent.FK_ComponentBatch_ID = batchInSilo.BatchNo;
								// Set here as well as in the exact-fit case, so both ways of
								// reaching the last batch report the same ExtraMessage.
								result.ExtraMessage = RESULT_EXTRA_MESSAGE.FIRST_INTAKE_AFTER_EMPTY_SILO;
								LogToFile.Instance.logALineToFile("regIntakeFromSilo: newComponent.FK_ComponentBatch_ID: "+newComponent.FK_ComponentBatch_ID,false);
								LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.5 this Batch is the last Batch registred on the Silo Done.",false);
								break;
							}
						}
					}
				}
				catch (Exception e)
				{
					// No holder has been changed yet, so returning here leaves the in-memory state
					// as it was before the call.
					LogToFile.Instance.logALineToFile("First catch: "+e.StackTrace+", "+e.Message,true);
					result.setResult(false,newComponent);
					result.ErrorCode = ERROR_CODE.FAILED_TO_REGISTER_INTAKE_ON_CLONE;
					return result;
				}
				
				BatchConsistOf tempBatchConsistOf = null;
				// An intake already present in tempBatchConsistOfHT under its Id is passed to the
				// database step as null; only one not yet held is passed.
				if (this.tempBatchConsistOfHT[newComponent.Id] == null)
				{
					tempBatchConsistOf = newComponent;
				}

				ArrayList relatedTables = null;
					
				try
				{
					// Receives only the clones and the collected lists; the returned RelatedTable
					// entries drive every holder and GUI update below.
					relatedTables = insertStatement.regIntakeFromSilo(tempBatchConsistOf,newLogBatchAL,cloneSilo,cloneComponent,deleteLogBatchAL,logEvent,persistentProgramLineState,transId);

					if (relatedTables == null)
					{
						LogToFile.Instance.logALineToFile("*** goodTransaction is null. ***",true);
					}

					// Entries are handled in the order returned, each picked by its TableName; a
					// name matching none of the checks is passed over.
					foreach(RelatedTable rt in relatedTables)
					{
						if(rt == null)
						{
							LogToFile.Instance.logALineToFile("*** rt is null ***",true);
						}
						if(rt.TableName == null)
						{
							LogToFile.Instance.logALineToFile("*** rt.TableName is null ***",true);
						}
						if(rt.TableName.Equals("TempBatchConsistOf"))
						{
							if(rt.ReturnObject == null || rt.ReturnObject.GetType()!=typeof(BatchConsistOf))
							{
								LogToFile.Instance.logALineToFile("(tempBCO) rt.ReturnObject is either null or not a BatchConsistOf",true);
							}
							// The returned intake is cached under its Id; Hashtable.Add throws if
							// that Id is already present, sending control to the second catch.
							tempBatchConsistOf = (BatchConsistOf)rt.ReturnObject;
							if(tempBatchConsistOf != null)
							{
								if(this.tempBatchConsistOfHT == null)
								{
									LogToFile.Instance.logALineToFile("this.tempBatchConsistOfHT is null",true);
								}
								this.tempBatchConsistOfHT.Add(tempBatchConsistOf.Id,tempBatchConsistOf);
							}
						}

						if(rt.TableName.Equals("insertLogBatchAL"))
						{
							if(rt.ReturnObject == null || rt.ReturnObject.GetType()!=typeof(ArrayList))
							{
								LogToFile.Instance.logALineToFile("(insertLogBatchAL) rt.ReturnObject is either null or not an ArrayList",true);
							}
							// The returned list, not the one built locally, is what gets added to
							// LogBatchHolder.
							newLogBatchAL = (ArrayList)rt.ReturnObject;
							if(newLogBatchAL == null)
							{
								LogToFile.Instance.logALineToFile("insertLogBatchAL is null.",true);
							}
							foreach(LogBatch insertLogBatchTemp in newLogBatchAL)
							{
								LogToFile.Instance.logALineToFile("before addNewLogBatch",true);
								LogBatchHolder.Instance.addNewLogBatch(insertLogBatchTemp);
								LogToFile.Instance.logALineToFile("After addNewLogBatch",true);
							}
						}

						if(rt.TableName.Equals("LogEvent"))
						{
							if(rt.ReturnObject == null || rt.ReturnObject.GetType()!=typeof(LogEvent))
							{
								LogToFile.Instance.logALineToFile("(LogEvent) rt.ReturnObject is either null or not a LogEvent",true);
							}
							LogToFile.Instance.logALineToFile("before addNewLogEvent",true);
							// The event goes into LogEventHolder first, then to the GUI.
							LogEventHolder.Instance.addNewLogEvent((LogEvent)rt.ReturnObject);
							LogToFile.Instance.logALineToFile("After addNewLogEvent",true);
							LogToFile.Instance.logALineToFile("before insertLogEvent",true);
							GuiHelperComponent.Instance.insertLogEvent((LogEvent)rt.ReturnObject);
							LogToFile.Instance.logALineToFile("After insertLogEvent",true);
						}

						if(rt.TableName.Equals("PersistentProgramLineState"))
						{
							if(rt.ReturnObject == null || rt.ReturnObject.GetType()!=typeof(PersistentProgramLineState))
							{
								LogToFile.Instance.logALineToFile("(PersistentProgramLineState) rt.ReturnObject is either null or not a PersistentProgramLineState",true);
							}
							if(((PersistentProgramLineState)(rt.ReturnObject)) != null)
							{
								LogToFile.Instance.logALineToFile("before replacePersistentProgramLineState",true);
								// Only a non-null returned state replaces the held one.
								PersistentProgramLineStateHolder.Instance.replacePersistentProgramLineState((PersistentProgramLineState)rt.ReturnObject);
								LogToFile.Instance.logALineToFile("After replacePersistentProgramLineState",true);
							}
						}

						if(rt.TableName.Equals("silo"))
						{
							if(rt.ReturnObject == null || rt.ReturnObject.GetType()!=typeof(Silo))
							{
								LogToFile.Instance.logALineToFile("(Silo) rt.ReturnObject is either null or not a Silo",true);
							}
							// A copy of the pre-database clone is kept because the returned silo's
							// AllBatchesAL is replaced by the clone's list just below.
							Silo sil = cloneSilo.clone();
							cloneSilo = (Silo)rt.ReturnObject;
							if(cloneSilo == null)
							{
								LogToFile.Instance.logALineToFile("cloneSilo is null.",true);
							}
							// The alarm input is derived from the silo Id by a fixed offset, e.g.
							// Id 5 gives 22305.
							cloneSilo.LogicIOSiloAlarmIn = cloneSilo.Id+22300;

							if(cloneSilo.AllBatchesAL == null)
							{
								LogToFile.Instance.logALineToFile("cloneSilo.AllBatchesAL is null",true);
							}
							cloneSilo.AllBatchesAL = sil.AllBatchesAL;
							if(adjustAllBatchesHT == null)
							{
								LogToFile.Instance.logALineToFile("adjustAllBatchesHT is null",true);
							}
							// Each batch dropped during the drain is removed from AllBatchesAL by
							// matching BatchNo.
							IDictionaryEnumerator batchEnumerator = adjustAllBatchesHT.GetEnumerator();
							LogToFile.Instance.logALineToFile("Running through adjustAllBatchesHT.",true);
							while (batchEnumerator.MoveNext())
							{
								if(batchEnumerator.Value == null || batchEnumerator.Value.GetType()!=typeof(Batch))
								{
									LogToFile.Instance.logALineToFile("(tempBatchHT) batchEnumerator.Valuet is either null or not a Batch",true);
								}
								Batch tempBatch = (Batch)batchEnumerator.Value;
								Batch tempBatchAL = null;
								for(int i=0; i < cloneSilo.AllBatchesAL.Count; i++)
								{
									tempBatchAL = (Batch)cloneSilo.AllBatchesAL[i];
									if(tempBatchAL.BatchNo == tempBatch.BatchNo)
									{
										break;
									}
								}
								if(tempBatchAL == null)
								{
									LogToFile.Instance.logALineToFile("tempBatchAL is null",true);
								}
								LogToFile.Instance.logALineToFile("Before cloneSilo.AllBatchesAL.Remove(tempBatchAL)",true);
								cloneSilo.AllBatchesAL.Remove(tempBatchAL);
								LogToFile.Instance.logALineToFile("After cloneSilo.AllBatchesAL.Remove(tempBatchAL)",true);
							}
							
							LogToFile.Instance.logALineToFile("Running through adjustedBatchInSiloAL.",true);
							// Copies the adjusted SumKg of each still-active clone onto the entry
							// with the same BatchNo in AllBatchesAL.
							for(int i = 0; i<batchOnSiloFromHolderAL.Count;i++)
							{
								if(batchOnSiloFromHolderAL[i] == null || batchOnSiloFromHolderAL[i].GetType()!=typeof(Batch))
								{
									LogToFile.Instance.logALineToFile("(tempBatchAL1) tempBatchAL1 is either null or not a Batch",true);
								}
								Batch tempBatchAL1 = (Batch)batchOnSiloFromHolderAL[i];
								for(int j = 0; j<cloneSilo.AllBatchesAL.Count;j++)
								{
									if(cloneSilo.AllBatchesAL[j] == null || cloneSilo.AllBatchesAL[j].GetType()!=typeof(Batch))
									{
										LogToFile.Instance.logALineToFile("(tempBatchAL2) tempBatchAL2 is either null or not a Batch",true);
									}
									Batch tempBatchAL2 = (Batch)cloneSilo.AllBatchesAL[j];
									if(tempBatchAL1.BatchNo == tempBatchAL2.BatchNo)
									{
										LogToFile.Instance.logALineToFile("before tempBatchAL2.SumKg = tempBatchAL1.SumKg",true);
										tempBatchAL2.SumKg = tempBatchAL1.SumKg;
										LogToFile.Instance.logALineToFile("after tempBatchAL2.SumKg = tempBatchAL1.SumKg",true);
									}
								}
							}

							ArrayList adjustedBatchAL = new ArrayList();
							Batch batchInHolder = null;
							LogToFile.Instance.logALineToFile("Running through adjustedBatchInSiloAL.",true);
							// Swaps each active clone for the instance returned by
							// getBatchFromBatchHT and writes the adjusted SumKg into it, so the
							// held batch objects change in place and BatchAL then refers to them.
							foreach(Batch batchInLoop in batchOnSiloFromHolderAL)
							{ 
								LogToFile.Instance.logALineToFile("Before this.getBatchFromBatchHT",true);
								batchInHolder = (Batch)(this.getBatchFromBatchHT(batchInLoop.BatchNo,batchInLoop.RemotePcId)).EntityObject;
								LogToFile.Instance.logALineToFile("After this.getBatchFromBatchHT",true);
								if(batchInHolder == null)
								{
									LogToFile.Instance.logALineToFile("batchInHolder is null ("+batchInLoop.BatchNo+","+batchInLoop.RemotePcId+")",true);
								}
								batchInHolder.SumKg = batchInLoop.SumKg;
								if(adjustedBatchAL == null)
								{
									LogToFile.Instance.logALineToFile("batchOnSiloFromHolderAL is null",true);
								}
								adjustedBatchAL.Add(batchInHolder);
							}
							cloneSilo.BatchAL = adjustedBatchAL;

							adjustedBatchAL = new ArrayList();
							batchInHolder = null;
							LogToFile.Instance.logALineToFile("Running through cloneSilo.AllBatchesAL.",true);
							// The same swap for AllBatchesAL, so both lists of the replaced silo
							// refer to the held batch instances.
							foreach(Batch batchInLoop in cloneSilo.AllBatchesAL)
							{ 
								LogToFile.Instance.logALineToFile("Before this.getBatchFromBatchHT",true);
								batchInHolder = (Batch)(this.getBatchFromBatchHT(batchInLoop.BatchNo,batchInLoop.RemotePcId)).EntityObject;
								LogToFile.Instance.logALineToFile("After this.getBatchFromBatchHT",true);
								if(batchInHolder == null)
								{
									LogToFile.Instance.logALineToFile("batchInHolder is null ("+batchInLoop.BatchNo+","+batchInLoop.RemotePcId+")",true);
								}
								batchInHolder.SumKg = batchInLoop.SumKg;
								if(adjustedBatchAL == null)
								{
									LogToFile.Instance.logALineToFile("batchOnSiloFromHolderAL is null",true);
								}
								adjustedBatchAL.Add(batchInHolder);
							}
							cloneSilo.AllBatchesAL = adjustedBatchAL;
							if(myComparer == null)
							{
								LogToFile.Instance.logALineToFile("myComparer is null",true);
							}
							// Both lists are re-sorted with the drain comparer, so the next intake
							// walks them in the same order.
							cloneSilo.AllBatchesAL.Sort(myComparer);
							cloneSilo.BatchAL.Sort(myComparer);

							LogToFile.Instance.logALineToFile("Before SiloHolder.Instance.replaceSilo(cloneSilo)",true);
							SiloHolder.Instance.replaceSilo(cloneSilo);
							LogToFile.Instance.logALineToFile("After SiloHolder.Instance.replaceSilo(cloneSilo)",true);

							LogToFile.Instance.logALineToFile("Before GuiHelperComponent.Instance.updateSilo((Silo)SiloHolder.Instance.getSilo(cloneSilo.Id).EntityObject)",true);
							// The GUI is given the silo read back from SiloHolder after the
							// replacement, not the local reference.
							GuiHelperComponent.Instance.updateSilo((Silo)(SiloHolder.Instance.getSilo(cloneSilo.Id).EntityObject));
							LogToFile.Instance.logALineToFile("After GuiHelperComponent.Instance.updateSilo((Silo)SiloHolder.Instance.getSilo(cloneSilo.Id).EntityObject)",true);
						}

						if(rt.TableName.Equals("updateLogBatchAL"))
						{
							if(rt.ReturnObject == null || rt.ReturnObject.GetType()!=typeof(ArrayList))
							{
								LogToFile.Instance.logALineToFile("(deleteLogBatchAL) rt.ReturnObject is either null or not an ArrayList",true);
							}
							deleteLogBatchAL = (ArrayList)rt.ReturnObject;
							// Removes the old log batches queued during the drain, using the list
							// the database step returned.
							foreach(LogBatch deleteLogBatchTemp in deleteLogBatchAL)
							{
								LogToFile.Instance.logALineToFile("Before LogBatchHolder.Instance.removeLogBatch",true);
								LogBatchHolder.Instance.removeLogBatch(deleteLogBatchTemp);
								LogToFile.Instance.logALineToFile("After LogBatchHolder.Instance.removeLogBatch",true);
							}
						}

						if(rt.TableName.Equals("TransferId"))
						{
							if(rt.ReturnObject == null || rt.ReturnObject.GetType()!=typeof(TransferId))
							{
								LogToFile.Instance.logALineToFile("(TransferId) rt.ReturnObject is either null or not a TransferId",true);
							}
							if(((TransferId)rt.ReturnObject) != null)
							{
								LogToFile.Instance.logALineToFile("Before addNewTransferId",true);
								// The transfer record is added to TransferIdHolder only when the
								// returned object is non-null.
								TransferIdHolder.Instance.addNewTransferId((TransferId)rt.ReturnObject);
								LogToFile.Instance.logALineToFile("After addNewTransferId",true);
							}
						}

						if(rt.TableName.Equals("Component"))
						{
							if(rt.ReturnObject == null || rt.ReturnObject.GetType()!=typeof(Component))
							{
								LogToFile.Instance.logALineToFile("(Component) rt.ReturnObject is either null or not a Component",true);
							}
							if(rt.ReturnObject != null)
							{
								Component comp = (Component)rt.ReturnObject;
								LogToFile.Instance.logALineToFile("Before replaceComponent",true);
								// Replaces the held component with the returned one; the clone
								// sent in had DailyUseOfComponent raised by the intake amount.
								ComponentHolder.Instance.replaceComponent(comp);
								LogToFile.Instance.logALineToFile("After replaceComponent",true);
							}
						}
					}
				}
				catch (Exception e)
				{
					// Holder and GUI updates already applied for earlier entries stay in place
					// when this catch returns.
					LogToFile.Instance.logALineToFile("Second catch: "+e.StackTrace+", "+e.Message,true);
					result.setResult(false,newComponent);
					result.ErrorCode = ERROR_CODE.FAILED_TO_REGISTER_INTAKE_IN_DATABASE;
					return result;
				}
				LogToFile.Instance.logALineToFile("regIntakeFromSilo-function succeeded.",false);
				// Success returns newComponent with its batch link as set by the drain loop.
				result.setResult(true,newComponent);
				return result;
			}	
		}
		#endregion
	}
}

/*
 * Books a transfer of feed from a mix silo to a pen or section while holding DatabaseLock.Instance
 * for the whole call. A silo owned by another process controller is booked on that controller by
 * message; its component batch is then synchronized, and the local pen and section are charged
 * from that one batch. A local silo instead has its batches drawn down, front of the sorted copy
 * first, until the amount is covered, which yields silo-variation and pen-feeding LogBatch
 * records. Pen, silo and log order are edited as clones, and every change is sent to
 * InsertStatements.df_regDeliveryFromMixsilo in a single call. The in-memory holders and the GUI
 * are updated only after that call returns, table by table, from the RelatedTable list it gives
 * back.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
   public partial class BatchHolder : BaseEntityHolder
   {
      /// <summary>
      /// Returns a Result whose entity is the list of affected tables on success. When
      /// localTransferId was already booked, the entity is localTransferId and Succeed is true.
      /// Failures set Succeed false and an ErrorCode. A receiverType of PEN treats receiverId as a
      /// pen id, and any other value treats it as a section id. resetPenDistributionAmount chooses
      /// whether the pen's DistributionQuantityKg is replaced by the transferred amount or
      /// increased by it.
      /// </summary>
      public Result DF_regTransferFromMixsilo(int receiverId,
                                               DF_DELIVERY_FOR receiverType,
                                               int mixsiloId,
                                               double transferedAmountKg,
                                               long mixsiloTransferId,
                                               long localTransferId,
                                               LogEvent logEvent,
                                               int logOrderId,
                                               bool resetPenDistributionAmount)
      {
         // Everything below, including the duplicate-id check and the final holder updates, runs
         // inside this lock. Another caller that takes the same lock therefore cannot see the
         // silo's batch lists or the TransferId holder half updated.
         lock (DatabaseLock.Instance)
         {
            LogToFile.Instance.logALineToFile("DF_regTransferFromMixsilo-function started.", true);

            Result result = new Result();
            Section section = null;
            Pen pen = null;
            TransferId newTransferId = null;
            // This clone is the copy whose content and consumption are edited and passed to the
            // insert. The holder receives the stored silo only in the "mixsilo" branch near the
            // end, after the insert has succeeded.
            MP_Mixsilo silo = ((MP_Mixsilo)MP_MixsiloHolder.Instance.getMixsilo(mixsiloId).EntityObject).clone();

            // Both lists stay null on the remote path. The batch rebuild that reads
            // tempBatchInSiloAL is guarded by the same PcId test, so it runs only for local silos.
            var batchInSiloAL = null as ArrayList;
            var tempBatchInSiloAL = null as ArrayList;
            // Collects the batches that this transfer empties and removes from the silo, keyed by
            // BatchNo. After the insert they are dropped from the silo's AllBatchesAL.
            // Hashtable.Add throws on a repeated key, so each BatchNo can be added only once per
            // call.
            Hashtable transferedBatchConsistOf = new Hashtable();

            // New LogBatch records to insert: silo variations with a negative amount and pen
            // feedings with a positive amount. Their stored versions come back under
            // "insertLogBatchAL" and are added to LogBatchHolder.
            ArrayList logBatchAL = new ArrayList();
            // Existing LogBatch records of batches emptied by this transfer. They are passed to
            // the insert, and the list returned under "updateLogBatchAL" is removed from
            // LogBatchHolder.
            ArrayList logBatchAL2 = new ArrayList();
            // The Batch comparer fixes the order of the sorted copies, and the entry at index 0 of
            // that order is the one drawn down or removed.
            IComparer myComp = new Batch();
            // Holds the silo content from before the subtraction so that the last-batch branch can
            // put it back when the batch has no stock amount. It stays 0.0 unless a positive
            // amount was subtracted.
            double currentSilosContentKg = 0.0;
            // Receives, per consumed batch, the kg taken from it through
            // addBatchConsistOfsToTransferHT.
            Hashtable batchPerMixsiloAfterTransfer = new Hashtable();

            Batch currentBatch = null;
            #region remote handling
            // A PcId of 0, or one equal to this machine's id, means the silo is handled locally.
            // Any other id belongs to a different process controller, which must book the transfer
            // itself.
            if (((Silo)silo).PcId != 0 && ((Silo)silo).PcId != ProcessControllerHolder.Instance.ThisMachine.Id)
            {
               // A transfer id that is already registered means this transfer was booked before.
               // The call returns success with the same id and changes nothing, before the remote
               // controller is asked again, so a repeated call cannot count the feed twice.
               if (TransferIdHolder.Instance.checkTransferId(localTransferId))
               {
                  result.setResult(true, localTransferId);
                  return result;
               }

               // The remote controller gets the silo, the amount and mixsiloTransferId.
               // localTransferId is used only on this side, to detect repeats and to build the
               // TransferId record that is stored.
               ReturnRemoteRegTransferFromMixsilo returnMsg = (ReturnRemoteRegTransferFromMixsilo)PDBServiceAgent.Instance.sendMsg(new RemoteRegTransferFromMixsilo(mixsiloId, transferedAmountKg, mixsiloTransferId), ((Silo)silo).PcId);
               if (!returnMsg.RegTransferSucceeded)
               {
                  // A failed remote booking returns before any local object is changed, so nothing
                  // is charged to the pen or section.
                  result.setResult(false, null);
                  result.ErrorCode = ERROR_CODE.REMOTE_REG_TRANSFER_FAILED;
                  return result;
               }
               else
               {
                  // The remote reply names the component batch it drew from. That batch is
                  // synchronized into this machine before it is looked up, so getBatchFromBatchHT
                  // can find it.
                  int componentBatchId = returnMsg.TransferedBatchconsistOf.FK_ComponentBatch_ID;
                  var wasSuccessful = PDBServiceAgent.Instance.synchronizeComponentBatch(componentBatchId, ((Silo)silo).PcId);
                  if(!wasSuccessful)
                  {
                     // The hard alarm carries mixsiloId so the silo can be identified. The call
                     // then fails with NO_BATCH_ON_REMOTE_SILO, and the remote booking that has
                     // already succeeded is left as it is.
                     AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                                                                    HARD_ALARM_TYPE.PDBSERVER_ERROR,
                                                                    HARD_ALARM_DESCRIPTION.ERROR_IN_DATABASE,
                                                                    0,
                                                                    HARD_ALARM_STATUS.ALARM_STATUS_NOT_CLEARED,
                                                                    ProgramClock.Instance.getTime(),
                                                                    Clock.Instance.getTime(),
                                                                    0,
                                                                    mixsiloId,
                                                                    0,
                                                                    0,
                                                                    0.0, 0.0, 0.0));
                     result.Succeed = false;
                     result.ErrorCode = ERROR_CODE.NO_BATCH_ON_REMOTE_SILO;
                     return result;
                  }

                  // The synchronized batch is looked up by its id and the owning PcId. The whole
                  // transferred amount is then charged to this single batch.
                  var currentBatchResult = Instance.getBatchFromBatchHT(componentBatchId , ((Silo) silo).PcId);
                  if (currentBatchResult.Succeed)
                  {
                     // The TransferId is stored by the insert and later added to TransferIdHolder.
                     // This is what lets checkTransferId recognise a repeated call with the same
                     // localTransferId.
                     newTransferId = new TransferId();
                     newTransferId.Id = localTransferId;
                     newTransferId.TimeStamp = DateTime.Now;

                     currentBatch = ((Batch)currentBatchResult.EntityObject);
                     #region related objects for pen
                     // For a pen receiver, the pen comes from receiverId and the section from the
                     // pen's Section_Id. The pen is cloned because its edits must reach the holder
                     // only through the insert result.
                     if (receiverType == DF_DELIVERY_FOR.PEN)
                     {
                        Pen currentPen = (Pen)PenHolder.Instance.getPen(receiverId).EntityObject;
                        pen = currentPen.clone();
                        section = (Section)SectionHolder.Instance.getSection(currentPen.Section_Id).EntityObject;

                     }
                     #endregion
                     #region related objects for section
                     else
                     {
                        // For a section receiver, both the section and the pen are fetched with
                        // receiverId. The code treats the section id as a pen id as well, and the
                        // "Section" branch after the insert looks up the pen the same way.
                        section = (Section)SectionHolder.Instance.getSection(receiverId).EntityObject;
                        Pen currentPen = (Pen)PenHolder.Instance.getPen(receiverId).EntityObject;
                        pen = currentPen.clone();
                     }
                     #endregion

                     // These locals hold the curve and mix values that produce
                     // curveMaxDailyQuantity, the pen's full daily quantity used as the divisor
                     // for the percentage below.
                     double curveMaxDailyQuantity = 0.0;
                     LogOrder currentLogOrder = null;
                     double x1 = 0.0, x2 = 0.0;
                     Mixes mixOfX1 = null, mixOfX2 = null;
                     Mixes mix = null;
                     Curve curveOfPen = null;
                     double weightInKg = 0, weight10mm = 0;
                     double pigsInKg = 0, sowsInKg = 0;
                     int mixIdOfX1 = 0, mixIdOfX2 = 0, percentX1AsInt = 0, percentX2AsInt = 0;
                     currentLogOrder = (LogOrder)LogOrderHolder.Instance.getLogOrder(logOrderId).EntityObject;
                     // The log order decides how the daily quantity is found. FEED uses the pen's
                     // mixture directly, and KG goes through the pen's curve and its two mixes.
                     // Any other value leaves the quantity at 0.0.
                     switch ((LOGORDER_ORDERED_AS)currentLogOrder.OrderedAmount)
                     {
                        case LOGORDER_ORDERED_AS.FEED:
                           curveMaxDailyQuantity = MixFunctions.Instance.calcPenAmountInKg(pen, 1, pen.Mixture);
                           break;
                        case LOGORDER_ORDERED_AS.KG:
                           MixFunctions.Instance.determineTheValueForCurvePoint(pen, out mix, out x1,
                                                         out x2, out mixOfX1, out mixOfX2, 1, pen.Curve_ID, out weightInKg,
                                                         out weight10mm, 0.0);


                           // The mix shares are truncated, not rounded. For example, x1 = 62.7
                           // gives 62.
                           percentX1AsInt = (int)x1;
                           percentX2AsInt = (int)x2;

                           // A mix id of 0 stands for no mix in that slot: either no mix was
                           // returned or its share is not above zero.
                           mixIdOfX1 = (mixOfX1 != null && x1 > 0) ? mixOfX1.MixId : 0;
                           mixIdOfX2 = (mixOfX2 != null && x2 > 0) ? mixOfX2.MixId : 0;

                           curveOfPen = (Curve)CurveHolder.Instance.getCurve(pen.Curve_ID).EntityObject;

                           // Both slots are looked up even when their id is 0. The wanted batch
                           // mix is then built from the two integer shares and these mixes.
                           Mixes clonedMixOfX1 = (Mixes)MixesHolder.Instance.getMixes(mixIdOfX1).EntityObject;
                           Mixes clonedMixOfX2 = (Mixes)MixesHolder.Instance.getMixes(mixIdOfX2).EntityObject;
                           Mixes wantedBatchMix = MixFunctions.Instance.MPCreateWantedBatchMix(percentX1AsInt,
                                                                         percentX2AsInt,
                                                                         clonedMixOfX1,
                                                                         clonedMixOfX2);

                           // Splits the pen's feed need into pig and sow amounts using the curve
                           // point's weights. These two values feed the amount calculation that
                           // follows.
                           MixFunctions.Instance.setPigAndSowQuantity(curveOfPen,
                                                       pen, weightInKg,
                                                       weight10mm,
                                                       out pigsInKg, out sowsInKg);

                           // The daily quantity is computed at 100.0 percent with the wanted mix,
                           // so it is the full curve amount for the day that the pen percentage is
                           // measured against.
                           curveMaxDailyQuantity = MixFunctions.Instance.MPcalcPenAmountInKg(pen, 0, pigsInKg,
                                                                        sowsInKg, 100.0, wantedBatchMix,
                                                                        pen.ValveStatus,
                                                                        mixIdOfX1, mixIdOfX2, false,
                                                                        percentX1AsInt,
                                                                        percentX2AsInt,
                                                                        false);
                           break;

                        default:
                           break;
                     }

                     #region Pen data
                     // With the reset flag set, a pen holding 12 kg that receives 3 kg ends at 3
                     // kg. Without the flag it ends at 15 kg.
                     if (resetPenDistributionAmount)
                     {
                        pen.DistributionQuantityKg = transferedAmountKg;
                     }
                     else
                     {
                        pen.DistributionQuantityKg += transferedAmountKg;
                     }

                     // For every unit except TRANSFERED_AMOUNT, a batch with components is
                     // converted by convertAmountIntoUnit. A batch without components multiplies
                     // one of its own values by the kg instead. A unit not listed in the switch
                     // adds nothing.
                     if (section.SummationUnit != SECTION_SUMMATION_UNIT.TRANSFERED_AMOUNT)
                     {
                        if (currentBatch.BatchConsistOfHT.Count > 0)
                        {
                           pen.Summation += MixFunctions.Instance.convertAmountIntoUnit(transferedAmountKg, currentBatch, section.SummationUnit);
                        }
                        else
                        {
                           // The analysis value for each unit is multiplied by the kg without
                           // scaling. For example, a Price of 0.3 on 50 kg adds 15 to Summation.
                           switch (section.SummationUnit)
                           {
                              case SECTION_SUMMATION_UNIT.DIGESTIBLE_ENERGY_DIGESTIBLE:
                                 pen.Summation += currentBatch.Ana_v_1 * transferedAmountKg;
                                 break;

                              case SECTION_SUMMATION_UNIT.DIGESTIBLE_ENERGY_MJ:
                                 pen.Summation += currentBatch.Ana_v_2 * transferedAmountKg;
                                 break;

                              case SECTION_SUMMATION_UNIT.DRY_MATTER:
                                 pen.Summation += currentBatch.Ana_v_3 * transferedAmountKg;
                                 break;

                              case SECTION_SUMMATION_UNIT.FINANCIAL_VALUE:
                                 pen.Summation += currentBatch.Price * transferedAmountKg;
                                 break;
                           }
                        }
                     }
                     // For TRANSFERED_AMOUNT, Summation simply accumulates raw kilograms.
                     if (section.SummationUnit == SECTION_SUMMATION_UNIT.TRANSFERED_AMOUNT)
                     {
                        pen.Summation += transferedAmountKg;
                     }

                     // Both deviation signs use the same formula: the old percent as a fraction
                     // plus DistributionQuantityKg divided by the daily quantity. For example, 40
                     // percent, 2 kg and a daily quantity of 10 kg give 0.4 + 0.2, so the new
                     // value is 60. Any other Deviation character leaves the value at 0, so the
                     // percent becomes 0.
                     double newPercentOfMaxDaily = 0;
                     if (pen.Deviation == '+')
                     {
                        newPercentOfMaxDaily = (pen.PercentOfMaxDailyQuantity / 100) +
                                             (pen.DistributionQuantityKg / curveMaxDailyQuantity);
                     }
                     else if (pen.Deviation == '-')
                     {
                        newPercentOfMaxDaily = (pen.PercentOfMaxDailyQuantity / 100) +
                                             (pen.DistributionQuantityKg / curveMaxDailyQuantity);
                     }

                     // Converts the fraction back to percent. A curveMaxDailyQuantity of 0 gives
                     // an infinite or NaN result under double arithmetic.
                     pen.PercentOfMaxDailyQuantity = (newPercentOfMaxDaily * 100);
                     #endregion

                     #region Section data
                     // Section totals scale each analysis value differently. Dry matter and raw
                     // protein are divided by 100, phosphorus by 1000, and energy and cost are
                     // used as they are. For example, Ana_v_3 = 88 on 50 kg adds 44 to
                     // SumDrymatter.
                     section.RetDatoTid = DateTime.Now;
                     section.SumAmount = section.SumAmount + transferedAmountKg;
                     section.SumDrymatter = section.SumDrymatter + (currentBatch.Ana_v_3 * transferedAmountKg / 100);
                     section.SumEnergy1 = section.SumEnergy1 + (currentBatch.Ana_v_1 * transferedAmountKg);
                     section.SumEnergy2 = section.SumEnergy2 + (currentBatch.Ana_v_2 * transferedAmountKg);
                     section.SumRawProtein = section.SumRawProtein + (currentBatch.Ana_v_4 * transferedAmountKg / 100);
                     section.SumPhosphorus = section.SumPhosphorus + (currentBatch.Ana_v_7 * transferedAmountKg / 1000);
                     section.SumCost = section.SumCost + (currentBatch.Price * transferedAmountKg);
                     // The section's per-component totals are recomputed for this batch and amount
                     // and then assigned back to the section.
                     section.ComponentPerSectionHT = (Hashtable)Instance.adjustComponentPerSection(transferedAmountKg, currentBatch, section.ComponentPerSectionHT, section.Id);
                     #endregion
                     #region set log batch


                     // On the remote path only a pen-feeding record is written. The silo-variation
                     // record for the batch belongs to the controller that owns the silo.
                     LogBatch log2 = new LogBatch();
                     log2.DatoTid = DateTime.Now;
                     log2.Type = LOG_BATCH_TYPE.PEN_FEEDING;
                     log2.Status = LOG_BATCH_STATUS.ACTIV_FEEDING;
                     log2.ActualAmount = transferedAmountKg;
                     log2.Description = "Feeding" ;
                     log2.FK_IfPen_ID = pen.Id;
                     log2.FK_IfPen_tID = pen.Tid;
                     log2.FK_ToBatch_ID = currentBatch.BatchNo;
                     log2.CalcFeedingAmount = transferedAmountKg;
                     log2.BatchPcid = currentBatch.RemotePcId;
                     logBatchAL.Add(log2);
                     #endregion
                  }
                  else
                  {
                     // The synchronized batch could not be found locally. As with a failed
                     // synchronization, the alarm is raised and nothing local is booked.
                     AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.PDBSERVER_ERROR,
                                                                     HARD_ALARM_DESCRIPTION.ERROR_IN_DATABASE, 0, HARD_ALARM_STATUS.ALARM_STATUS_NOT_CLEARED,
                                                                     ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, mixsiloId, 0, 0, 0.0, 0.0, 0.0));
                     result.Succeed = false;
                     result.ErrorCode = ERROR_CODE.NO_BATCH_ON_REMOTE_SILO;
                     return result;
                  }
               }
            }
            #endregion
            else
            {
               // A local silo with an empty batch list cannot supply feed. It fails with the same
               // error code that the remote path uses.
               if (((Silo)silo).BatchAL.Count <= 0)
               {
                  AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.PDBSERVER_ERROR,
                                                                  HARD_ALARM_DESCRIPTION.ERROR_IN_DATABASE, 0, HARD_ALARM_STATUS.ALARM_STATUS_NOT_CLEARED,
                                                                  ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, mixsiloId, 0, 0, 0.0, 0.0, 0.0));
                  result.Succeed = false;
                  result.ErrorCode = ERROR_CODE.NO_BATCH_ON_REMOTE_SILO;
                  return result;
               }

               // Sorted clones of the silo's batches are taken so that the SumKg changes made
               // during the loop do not touch the silo's own batch objects until the insert has
               // returned.
               batchInSiloAL = ((Silo)silo).BatchAL;
               tempBatchInSiloAL = new ArrayList(); // make a copy of the original
               for (int i = 0; i < batchInSiloAL.Count; i++)
               {
                  tempBatchInSiloAL.Add(((Batch)batchInSiloAL[i]).clone());
               }
               tempBatchInSiloAL.Sort(myComp);

               // Pen summation takes the first entry of the unsorted batch list for the whole
               // amount, even when the loop below draws from several batches.
               currentBatch = (Batch)batchInSiloAL[0];

               #region outer try catch
               try
               {
                  #region try to update Batch & LogBatch
                  // The TransferId object is created before the duplicate check. A repeat returns
                  // success and localTransferId before any pen, section or silo value is changed.
                  newTransferId = new TransferId();
                  newTransferId.Id = localTransferId;
                  newTransferId.TimeStamp = DateTime.Now;

                  if (TransferIdHolder.Instance.checkTransferId(localTransferId))
                  {
                     result.setResult(true, localTransferId);
                     return result;
                  }

                  #region related objects
                  // Receiver lookup works the same way as on the remote path: a pen receiver goes
                  // through the pen to its section, and a section receiver uses the one id for
                  // both.
                  if (receiverType == DF_DELIVERY_FOR.PEN)
                  {
                     Pen currentPen = (Pen)PenHolder.Instance.getPen(receiverId).EntityObject;
                     pen = currentPen.clone();
                     section = (Section)SectionHolder.Instance.getSection(currentPen.Section_Id).EntityObject;
                  }
                  else
                  {
                     section = (Section)SectionHolder.Instance.getSection(receiverId).EntityObject;
                     Pen currentPen = (Pen)PenHolder.Instance.getPen(receiverId).EntityObject;
                     pen = currentPen.clone();
                  }
                  #endregion

                  double curveMaxDailyQuantity = 0.0;
                  LogOrder currentLogOrder = null;
                  double x1 = 0.0, x2 = 0.0;
                  Mixes mixOfX1 = null, mixOfX2 = null;
                  Mixes mix = null;
                  Curve curveOfPen = null;
                  double weightInKg = 0, weight10mm = 0;
                  double pigsInKg = 0, sowsInKg = 0;
                  int mixIdOfX1 = 0, mixIdOfX2 = 0, percentX1AsInt = 0, percentX2AsInt = 0;
                  currentLogOrder = (LogOrder)LogOrderHolder.Instance.getLogOrder(logOrderId).EntityObject;

                  // The daily quantity is calculated exactly as in the remote branch, from the log
                  // order's OrderedAmount.
                  switch ((LOGORDER_ORDERED_AS)currentLogOrder.OrderedAmount)
                  {
                     case LOGORDER_ORDERED_AS.FEED:
                        curveMaxDailyQuantity = MixFunctions.Instance.calcPenAmountInKg(pen, 1, pen.Mixture);
                        break;
                     case LOGORDER_ORDERED_AS.KG:
                        MixFunctions.Instance.determineTheValueForCurvePoint(pen, out mix, out x1,
                                                      out x2, out mixOfX1, out mixOfX2, 1, pen.Curve_ID, out weightInKg,
                                                      out weight10mm, 0.0);

                        percentX1AsInt = (int)x1;
                        percentX2AsInt = (int)x2;
                        mixIdOfX1 = (mixOfX1 != null && x1 > 0) ? mixOfX1.MixId : 0;
                        mixIdOfX2 = (mixOfX2 != null && x2 > 0) ? mixOfX2.MixId : 0;
                        curveOfPen = (Curve)CurveHolder.Instance.getCurve(pen.Curve_ID).EntityObject;

                        Mixes clonedMixOfX1 = (Mixes)MixesHolder.Instance.getMixes(mixIdOfX1).EntityObject;
                        Mixes clonedMixOfX2 = (Mixes)MixesHolder.Instance.getMixes(mixIdOfX2).EntityObject;
                        Mixes wantedBatchMix = MixFunctions.Instance.MPCreateWantedBatchMix(percentX1AsInt,
                                                                      percentX2AsInt,
                                                                      clonedMixOfX1,
                                                                      clonedMixOfX2);

                        MixFunctions.Instance.setPigAndSowQuantity(curveOfPen,
                                                    pen, weightInKg,
                                                    weight10mm,
                                                    out pigsInKg, out sowsInKg);

                        curveMaxDailyQuantity = MixFunctions.Instance.MPcalcPenAmountInKg(pen, 0, pigsInKg,
                                                                     sowsInKg, 100.0, wantedBatchMix,
                                                                     pen.ValveStatus,
                                                                     mixIdOfX1, mixIdOfX2, false,
                                                                     percentX1AsInt, percentX2AsInt,
                                                                     false);
                        break;

                     default:
                        break;
                  }
                  // A daily quantity at or below zero is only written to the log file. Processing
                  // continues, and the percent computed below then divides by this value.
                  if (curveMaxDailyQuantity <= 0)
                  {
                     LogToFile.Instance.logALineToFile("***********************************", true);
                     LogToFile.Instance.logALineToFile("Calculated dailyQuantity for pen " + pen.Id + " is <= 0", true);
                     LogToFile.Instance.logALineToFile("***********************************", true);

                  }
                  #region Pen data
                  // Same rule as the remote branch: the flag replaces the pen's distributed kg
                  // instead of adding to it.
                  if (resetPenDistributionAmount)
                  {
                     pen.DistributionQuantityKg = transferedAmountKg;
                  }
                  else
                  {
                     pen.DistributionQuantityKg += transferedAmountKg;
                  }

                  // Same summation rules as the remote branch, applied to the first batch of the
                  // silo list.
                  if (section.SummationUnit != SECTION_SUMMATION_UNIT.TRANSFERED_AMOUNT)
                  {
                     if (currentBatch.BatchConsistOfHT.Count > 0)
                     {
                        pen.Summation += MixFunctions.Instance.convertAmountIntoUnit(transferedAmountKg, currentBatch, section.SummationUnit);
                     }
                     else
                     {
                        switch (section.SummationUnit)
                        {
                           case SECTION_SUMMATION_UNIT.DIGESTIBLE_ENERGY_DIGESTIBLE:
                              pen.Summation += currentBatch.Ana_v_1 * transferedAmountKg;
                              break;

                           case SECTION_SUMMATION_UNIT.DIGESTIBLE_ENERGY_MJ:
                              pen.Summation += currentBatch.Ana_v_2 * transferedAmountKg;
                              break;

                           case SECTION_SUMMATION_UNIT.DRY_MATTER:
                              pen.Summation += currentBatch.Ana_v_3 * transferedAmountKg;
                              break;

                           case SECTION_SUMMATION_UNIT.FINANCIAL_VALUE:
                              pen.Summation += currentBatch.Price * transferedAmountKg;
                              break;
                        }
                     }
                  }
                  if (section.SummationUnit == SECTION_SUMMATION_UNIT.TRANSFERED_AMOUNT)
                  {
                     pen.Summation += transferedAmountKg;
                  }

                  // Same percentage formula as the remote branch. With 40 percent, 2 kg and a
                  // daily quantity of 10 kg, the result is 60.
                  double newPercentOfMaxDaily = 0;
                  if (pen.Deviation == '+')
                  {
                     newPercentOfMaxDaily = (pen.PercentOfMaxDailyQuantity / 100) +
                                          (pen.DistributionQuantityKg / curveMaxDailyQuantity);
                  }
                  else if (pen.Deviation == '-')
                  {
                     newPercentOfMaxDaily = (pen.PercentOfMaxDailyQuantity / 100) +
                                          (pen.DistributionQuantityKg / curveMaxDailyQuantity);
                  }

                  pen.PercentOfMaxDailyQuantity = (newPercentOfMaxDaily * 100);


                  #endregion

                  #region Mixsilo data
                  LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the silo (Clone).", false);
                  LogToFile.Instance.dryfeedLogALineToFile("Amount transfered : " + transferedAmountKg);
                  // Only a positive amount changes the silo totals. For example, content 500 kg
                  // with 20 kg transferred gives 480 kg, and 500 is kept in currentSilosContentKg.
                  if (transferedAmountKg > 0)
                  {
                     silo.TotalConsumption = silo.TotalConsumption + transferedAmountKg;
                     currentSilosContentKg = silo.ActualContentKg;
                     silo.ActualContentKg = silo.ActualContentKg - transferedAmountKg;
                     silo.DailyUseOfComponent = silo.DailyUseOfComponent + transferedAmountKg;
                  }


                  LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the silo (Clone) done.", false);
                  #endregion

                  // The lists are rebuilt from the clone after its totals change. The loop reads
                  // batchInSiloAL by index, while all SumKg edits and removals go to index 0 of
                  // the sorted copy.
                  batchInSiloAL = silo.BatchAL;
                  tempBatchInSiloAL = new ArrayList(); // make a copy of the original
                  for (int i = 0; i < batchInSiloAL.Count; i++)
                  {
                     tempBatchInSiloAL.Add(((Batch)batchInSiloAL[i]).clone());
                  }
                  tempBatchInSiloAL.Sort(myComp);

                  LogToFile.Instance.logALineToFile("--- No batches on silo ---", false);
                  // restAmount is the kg still to be taken. Only an emptied batch that is not the
                  // last one reduces it and lets the loop continue. Every other branch ends the
                  // loop with break.
                  double restAmount = transferedAmountKg;
                  for (int iBiSiloCount = 0; iBiSiloCount < batchInSiloAL.Count; iBiSiloCount++)
                  {
                     // Each batch falls into exactly one of three branches, based on its SumKg
                     // compared with restAmount: more than needed, exactly enough, or too little.
                     Batch batchInSilo2 = (Batch)batchInSiloAL[iBiSiloCount];
                     // When the whole rest transferamount could be used from the current Batch on the straw(Silo)
                     if (batchInSilo2.SumKg - restAmount > 0)
                     {
                        LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.1 if the current Batch on the Silo contains more than enough kg.", false);
                        LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the existing Batch in LogBatch.", false);
                        #region Batch & LogBatch

                        // The batch has more than enough. An active variation of -restAmount is
                        // logged, and the front sorted clone is lowered by restAmount; for
                        // example, 120 kg minus 30 kg leaves 90 kg on the silo.
                        LogBatch log = new LogBatch();
                        log.DatoTid = DateTime.Now;
                        log.Type = LOG_BATCH_TYPE.SILO_BATCH_VARIATION;
                        log.Status = LOG_BATCH_STATUS.ACTIV;
                        log.ActualAmount = -restAmount;
                        log.Description = "Mixsilo " + mixsiloId + " amount used " + restAmount;
                        log.FK_IfSilo_ID = ((Silo)silo).Id;
                        log.FK_Batch_ID = batchInSilo2.BatchNo;
                        log.BatchPcid = batchInSilo2.RemotePcId;
                        logBatchAL.Add(log);

                        ((Batch)tempBatchInSiloAL[0]).SumKg = ((Batch)tempBatchInSiloAL[0]).SumKg - restAmount;
                        LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the existing Batch in LogBatch Done.", false);
                        #endregion

                        #region setting the silo.BatchConsistOfHT
                        // Records how much of this batch went out, so the batch's components can
                        // be followed to the receiver.
                        MP_MixsiloHolder.Instance.addBatchConsistOfsToTransferHT(batchPerMixsiloAfterTransfer, batchInSilo2, restAmount);

                        #endregion

                        #region Section data
                        // The section totals use this batch's analysis values and price for the
                        // amount actually taken from it.
                        section.RetDatoTid = DateTime.Now;
                        section.SumAmount = section.SumAmount + restAmount;
                        section.SumDrymatter = section.SumDrymatter + (batchInSilo2.Ana_v_3 * restAmount / 100);
                        section.SumEnergy1 = section.SumEnergy1 + (batchInSilo2.Ana_v_1 * restAmount);
                        section.SumEnergy2 = section.SumEnergy2 + (batchInSilo2.Ana_v_2 * restAmount);
                        section.SumRawProtein = section.SumRawProtein + (batchInSilo2.Ana_v_4 * restAmount / 100);
                        section.SumPhosphorus = section.SumPhosphorus + (batchInSilo2.Ana_v_7 * restAmount / 1000);
                        section.SumCost = section.SumCost + (batchInSilo2.Price * restAmount);
                        section.ComponentPerSectionHT = (Hashtable)Instance.adjustComponentPerSection(restAmount, batchInSilo2, section.ComponentPerSectionHT, section.Id);
                        #endregion


                        #region set log batch

                        // The feeding record links the pen, including its Tid, to the batch the
                        // feed came from, for the same kg that left the silo.
                        LogBatch log2 = new LogBatch();
                        log2.DatoTid = DateTime.Now;
                        log2.Type = LOG_BATCH_TYPE.PEN_FEEDING;
                        log2.Status = LOG_BATCH_STATUS.ACTIV_FEEDING;
                        log2.ActualAmount = restAmount;
                        log2.Description = "Feeding";
                        log2.FK_IfPen_ID = pen.Id;
                        log2.FK_IfPen_tID = pen.Tid;
                        log2.FK_ToBatch_ID = batchInSilo2.BatchNo;
                        log2.CalcFeedingAmount = restAmount;
                        log2.BatchPcid = batchInSilo2.RemotePcId;
                        logBatchAL.Add(log2);
                        #endregion
                        // The whole amount was covered by this batch, so no later batch is
                        // touched.
                        break;
                     }
                     // If the current batch contains exactly enough kg
                     else if (batchInSilo2.SumKg - restAmount == 0)
                     {
                        // An exact match empties the batch. It is removed from the silo only when
                        // another batch is left to take its place.
                        LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.2 & 4.1.3 the current Batch on the Silo contains JUST enough kg.", false);

                        // When there is two or more Batch´es registred on the Silo
                        if (tempBatchInSiloAL.Count > 1)
                        {
                           LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.2 there is more Batch´es on the Silo.", false);
                           #region setting the silo.BatchConsistOfHT
                           LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the logbatch (Inactive).", false);
                           #region Batch & LogBatch change status to inactive
                           // The variation record is marked INACTIV because the batch leaves the
                           // silo. Its description gives the whole transferred amount, while
                           // ActualAmount gives only restAmount.
                           LogBatch log = new LogBatch();
                           log.DatoTid = DateTime.Now;
                           log.Type = LOG_BATCH_TYPE.SILO_BATCH_VARIATION;
                           log.Status = LOG_BATCH_STATUS.INACTIV;
                           log.ActualAmount = -restAmount;
                           log.Description = "Mixsilo " + mixsiloId + " amount used " + transferedAmountKg;
                           log.FK_IfSilo_ID = ((Silo)silo).Id;
                           log.FK_Batch_ID = batchInSilo2.BatchNo;
                           log.BatchPcid = batchInSilo2.RemotePcId;
                           logBatchAL.Add(log);

                           LogToFile.Instance.logALineToFile("regIntakeFromSilo: removing the inactive and moving the others down.", false);
                           // The front sorted clone is recorded as transferred, so that after the
                           // insert its BatchNo can be removed from the silo's AllBatchesAL.
                           transferedBatchConsistOf.Add(((Batch)tempBatchInSiloAL[0]).BatchNo, (Batch)(tempBatchInSiloAL[0]));

                           // Shifts every entry left, then removes the duplicated tail reference.
                           // The net effect drops the front entry; for example, [A,B,C] becomes
                           // [B,C,C] and then [B,C].
                           for (int i = 0; i < (tempBatchInSiloAL.Count - 1); i++)
                           {
                              tempBatchInSiloAL[i] = ((Batch)tempBatchInSiloAL[i + 1]);
                           }
                           tempBatchInSiloAL.Remove((Batch)tempBatchInSiloAL[tempBatchInSiloAL.Count - 1]);
                           LogToFile.Instance.logALineToFile("regIntakeFromSilo: removing the inactive and moving the others down Done.", false);
                           // All log records already kept for the emptied batch are gathered into
                           // logBatchAL2. The insert updates them, and they are then removed from
                           // LogBatchHolder.
                           Hashtable ht = LogBatchHolder.Instance.findLogBatchObj(batchInSilo2.BatchNo, batchInSilo2.RemotePcId);
                           IDictionaryEnumerator myEnum = ht.GetEnumerator();
                           while (myEnum.MoveNext())
                           {
                              logBatchAL2.Add(((LogBatch)myEnum.Value));
                           }
                           #endregion
                           #endregion
                           LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.2 there is more Batch´es on the Silo Done.", false);

                           #region setting the silo.BatchConsistOfHT
                           MP_MixsiloHolder.Instance.addBatchConsistOfsToTransferHT(batchPerMixsiloAfterTransfer, batchInSilo2, restAmount);

                           #endregion
                           #region Section data
                           section.RetDatoTid = DateTime.Now;
                           section.SumAmount = section.SumAmount + restAmount;
                           section.SumDrymatter = section.SumDrymatter + (batchInSilo2.Ana_v_3 * restAmount / 100);
                           section.SumEnergy1 = section.SumEnergy1 + (batchInSilo2.Ana_v_1 * restAmount);
                           section.SumEnergy2 = section.SumEnergy2 + (batchInSilo2.Ana_v_2 * restAmount);
                           section.SumRawProtein = section.SumRawProtein + (batchInSilo2.Ana_v_4 * restAmount / 100);
                           section.SumPhosphorus = section.SumPhosphorus + (batchInSilo2.Ana_v_7 * restAmount / 1000);
                           section.SumCost = section.SumCost + (batchInSilo2.Price * restAmount);
                           section.ComponentPerSectionHT = (Hashtable)Instance.adjustComponentPerSection(restAmount, batchInSilo2, section.ComponentPerSectionHT, section.Id);
                           #endregion

                           #region set log batch

                           LogBatch log2 = new LogBatch();
                           log2.DatoTid = DateTime.Now;
                           log2.Type = LOG_BATCH_TYPE.PEN_FEEDING;
                           log2.Status = LOG_BATCH_STATUS.ACTIV_FEEDING;
                           log2.ActualAmount = restAmount;
                           log2.Description = "Feeding";
                           log2.FK_IfPen_ID = pen.Id;
                           log2.FK_IfPen_tID = pen.Tid;
                           log2.FK_ToBatch_ID = batchInSilo2.BatchNo;
                           log2.CalcFeedingAmount = restAmount;
                           log2.BatchPcid = batchInSilo2.RemotePcId;
                           logBatchAL.Add(log2);
                           #endregion
                        }
                        // When the Batch is the last registred Batch on the Silo
                        else
                        {
                           // When the last batch is emptied exactly, it stays on the silo at 0 kg
                           // and is not removed, so the silo still has a batch to draw from.
                           LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.3 the Batch is the last Batch registred on the Silo.", false);
                           LogToFile.Instance.logALineToFile("regIntakeFromSilo: Continue to use it, update logbatch (Active)", false);
                           #region setting the silo.BatchConsistOfHT
                           #region Batch & LogBatch
                           // This variation stays ACTIV because the batch remains in use.
                           LogBatch log = new LogBatch();
                           log.DatoTid = DateTime.Now;
                           log.Type = LOG_BATCH_TYPE.SILO_BATCH_VARIATION;
                           log.Status = LOG_BATCH_STATUS.ACTIV;
                           log.ActualAmount = -restAmount;
                           log.Description = "Mixsilo " + mixsiloId + " amount used " + transferedAmountKg;
                           log.FK_IfSilo_ID = ((Silo)silo).Id;
                           log.FK_Batch_ID = batchInSilo2.BatchNo;
                           log.BatchPcid = batchInSilo2.RemotePcId;
                           logBatchAL.Add(log);

                           ((Batch)tempBatchInSiloAL[0]).SumKg = ((Batch)tempBatchInSiloAL[0]).SumKg - restAmount;
                           #endregion

                           // BATCH_NOT_COMPLETED tells the caller that the silo's last batch has
                           // been used up and still needs to be completed or replaced.
                           result.ExtraMessage = RESULT_EXTRA_MESSAGE.BATCH_NOT_COMPLETED;
                           LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.3 the Batch is the last Batch registred on the Silo Done.", false);
                           #endregion
                           #region setting the silo.BatchConsistOfHT
                           MP_MixsiloHolder.Instance.addBatchConsistOfsToTransferHT(batchPerMixsiloAfterTransfer, batchInSilo2, restAmount);

                           #endregion
                           #region Section data
                           section.RetDatoTid = DateTime.Now;
                           section.SumAmount = section.SumAmount + restAmount;
                           section.SumDrymatter = section.SumDrymatter + (batchInSilo2.Ana_v_3 * restAmount / 100);
                           section.SumEnergy1 = section.SumEnergy1 + (batchInSilo2.Ana_v_1 * restAmount);
                           section.SumEnergy2 = section.SumEnergy2 + (batchInSilo2.Ana_v_2 * restAmount);
                           section.SumRawProtein = section.SumRawProtein + (batchInSilo2.Ana_v_4 * restAmount / 100);
                           section.SumPhosphorus = section.SumPhosphorus + (batchInSilo2.Ana_v_7 * restAmount / 1000);
                           section.SumCost = section.SumCost + (batchInSilo2.Price * restAmount);
                           section.ComponentPerSectionHT = (Hashtable)Instance.adjustComponentPerSection(restAmount, batchInSilo2, section.ComponentPerSectionHT, section.Id);
                           #endregion

                           #region set log batch

                           LogBatch log2 = new LogBatch();
                           log2.DatoTid = DateTime.Now;
                           log2.Type = LOG_BATCH_TYPE.PEN_FEEDING;
                           log2.Status = LOG_BATCH_STATUS.ACTIV_FEEDING;
                           log2.ActualAmount = restAmount;
                           log2.Description = "Feeding";
                           log2.FK_IfPen_ID = pen.Id;
                           log2.FK_IfPen_tID = pen.Tid;
                           log2.FK_ToBatch_ID = batchInSilo2.BatchNo;
                           log2.CalcFeedingAmount = restAmount;
                           log2.BatchPcid = batchInSilo2.RemotePcId;
                           logBatchAL.Add(log2);
                           #endregion
                        }
                        break;
                     }
                     // If the Batch doesn´t contain enough kg
                     else if (batchInSilo2.SumKg - restAmount < 0)
                     {
                        // The batch is short. If other batches follow, it is emptied and the loop
                        // moves on. If it is the last one, it absorbs the whole rest.
                        LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.4 & 4.1.5 the current Batch on the Silo DOS NOT contain enough kg.", false);
                        // When there is two or more Batch´es registred on the Silo
                        if (tempBatchInSiloAL.Count > 1)
                        {
                           LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.4 there are more Batch´es on the Silo.", false);
                           // A batch already at 0 kg is removed without any section charge,
                           // feeding record or change to restAmount. The next iteration then takes
                           // the full rest from the following batch.
                           if (batchInSilo2.SumKg == 0)
                           {
                              LogToFile.Instance.logALineToFile("regIntakeFromSilo: batchInSilo.SumKg == 0.", false);

                              #region setting the silo.BatchConsistOfHT
                              LogToFile.Instance.logALineToFile("regIntakeFromSilo: Removing batch from silo", false);
                              transferedBatchConsistOf.Add(((Batch)tempBatchInSiloAL[0]).BatchNo, (Batch)(tempBatchInSiloAL[0]));

                              for (int i = 0; i < (tempBatchInSiloAL.Count - 1); i++)
                              {
                                 tempBatchInSiloAL[i] = ((Batch)tempBatchInSiloAL[i + 1]);
                              }
                              tempBatchInSiloAL.Remove((Batch)tempBatchInSiloAL[tempBatchInSiloAL.Count - 1]);
                              LogToFile.Instance.logALineToFile("regIntakeFromSilo: Removed batch from silo", false);

                              Hashtable ht = LogBatchHolder.Instance.findLogBatchObj(batchInSilo2.BatchNo, batchInSilo2.RemotePcId);
                              IDictionaryEnumerator myEnum = ht.GetEnumerator();
                              while (myEnum.MoveNext())
                                 logBatchAL2.Add(((LogBatch)myEnum.Value));
                              #endregion

                              LogToFile.Instance.logALineToFile("regIntakeFromSilo: Go to next batch.", false);
                           }
                           else
                           {
                              LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the logBatch (Inactive)", false);

                              #region Batch & LogBatch change status to inactive
                              // The batch's entire SumKg is logged as used and the batch is marked
                              // INACTIV before it is taken off the front of the sorted copy.
                              LogBatch log = new LogBatch();
                              log.DatoTid = DateTime.Now;
                              log.Type = LOG_BATCH_TYPE.SILO_BATCH_VARIATION;
                              log.Status = LOG_BATCH_STATUS.INACTIV;
                              log.ActualAmount = -batchInSilo2.SumKg;
                              log.Description = "Mixsilo " + mixsiloId + " amount used " + (batchInSilo2.SumKg);
                              log.FK_IfSilo_ID = ((Silo)silo).Id;
                              log.FK_Batch_ID = batchInSilo2.BatchNo;
                              log.BatchPcid = batchInSilo2.RemotePcId;
                              logBatchAL.Add(log);


                              #endregion
                              LogToFile.Instance.logALineToFile("regIntakeFromSilo: setting the batches.", false);
                              #region setting the silo.BatchConsistOfHT
                              transferedBatchConsistOf.Add(((Batch)tempBatchInSiloAL[0]).BatchNo, (Batch)(tempBatchInSiloAL[0]));

                              for (int i = 0; i < (tempBatchInSiloAL.Count - 1); i++)
                              {
                                 tempBatchInSiloAL[i] = ((Batch)tempBatchInSiloAL[i + 1]);
                              }
                              tempBatchInSiloAL.Remove((Batch)tempBatchInSiloAL[tempBatchInSiloAL.Count - 1]);

                              Hashtable ht = LogBatchHolder.Instance.findLogBatchObj(batchInSilo2.BatchNo, batchInSilo2.RemotePcId);
                              IDictionaryEnumerator myEnum = ht.GetEnumerator();
                              while (myEnum.MoveNext())
                              {
                                 logBatchAL2.Add(((LogBatch)myEnum.Value));
                              }
                              // The batch's kg is subtracted from what is still needed. For
                              // example, a rest of 50 kg and a batch of 20 kg leave 30 kg for the
                              // next batch.
                              restAmount = restAmount - (batchInSilo2.SumKg);
                              #endregion

                              #region setting the silo.BatchConsistOfHT
                              // The charges that follow use the batch's own SumKg, because the
                              // whole batch went to the receiver.
                              MP_MixsiloHolder.Instance.addBatchConsistOfsToTransferHT(batchPerMixsiloAfterTransfer, batchInSilo2, batchInSilo2.SumKg);

                              #endregion
                              #region Section data
                              section.RetDatoTid = DateTime.Now;
                              section.SumAmount = section.SumAmount + batchInSilo2.SumKg;
                              section.SumDrymatter = section.SumDrymatter + (batchInSilo2.Ana_v_3 * batchInSilo2.SumKg / 100);
                              section.SumEnergy1 = section.SumEnergy1 + (batchInSilo2.Ana_v_1 * batchInSilo2.SumKg);
                              section.SumEnergy2 = section.SumEnergy2 + (batchInSilo2.Ana_v_2 * batchInSilo2.SumKg);
                              section.SumRawProtein = section.SumRawProtein + (batchInSilo2.Ana_v_4 * batchInSilo2.SumKg / 100);
                              section.SumPhosphorus = section.SumPhosphorus + (batchInSilo2.Ana_v_7 * batchInSilo2.SumKg / 1000);
                              section.SumCost = section.SumCost + (batchInSilo2.Price * batchInSilo2.SumKg);
                              section.ComponentPerSectionHT = (Hashtable)Instance.adjustComponentPerSection(batchInSilo2.SumKg, batchInSilo2, section.ComponentPerSectionHT, section.Id);
                              #endregion

                              #region set log batch

                              // ActualAmount is the batch's kg, while CalcFeedingAmount is taken
                              // from restAmount after the subtraction. With a rest of 50 kg and a
                              // batch of 20 kg, these are 20 and 30.
                              LogBatch log2 = new LogBatch();
                              log2.DatoTid = DateTime.Now;
                              log2.Type = LOG_BATCH_TYPE.PEN_FEEDING;
                              log2.Status = LOG_BATCH_STATUS.ACTIV_FEEDING;
                              log2.ActualAmount = batchInSilo2.SumKg;
                              log2.Description = "Feeding";
                              log2.FK_IfPen_ID = pen.Id;
                              log2.FK_IfPen_tID = pen.Tid;
                              log2.FK_ToBatch_ID = batchInSilo2.BatchNo;
                              log2.CalcFeedingAmount = restAmount;
                              log2.BatchPcid = batchInSilo2.RemotePcId;
                              logBatchAL.Add(log2);
                              #endregion

                              LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the logBatch (Inactive) done", false);
                              LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.4 there are more Batch´es on the Silo Done.", false);

                           }
                        }
                        // When the Batch is the last registred Batch on the Silo
                        else
                        {
                           LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.5 this Batch is the last Batch registred on the Silo.", false);

                           LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the logbatch (Active).", false);
                           #region Batch & LogBatch
                           // The last batch takes the entire remaining amount even though it holds
                           // less, and it stays on the silo as active.
                           LogBatch log = new LogBatch();
                           log.DatoTid = DateTime.Now;
                           log.Type = LOG_BATCH_TYPE.SILO_BATCH_VARIATION;
                           log.Status = LOG_BATCH_STATUS.ACTIV;
                           log.ActualAmount = -restAmount;
                           log.Description = "Mixsilo " + mixsiloId + " amount used " + restAmount;
                           log.FK_IfSilo_ID = ((Silo)silo).Id;
                           log.FK_Batch_ID = batchInSilo2.BatchNo;
                           log.BatchPcid = batchInSilo2.RemotePcId;
                           logBatchAL.Add(log);

                           // When the batch has a stock amount, its SumKg is lowered and rounded
                           // to 2 decimals and may go below zero; for example, 10 minus 25 gives
                           // -15. Otherwise the silo content is set back to the value saved before
                           // the subtraction.
                           if (batchInSilo2.Amount > 0)
                           {
                              LogToFile.Instance.logALineToFile("regIntakeFromSilo: batchInSilo.Amount: " + batchInSilo2.Amount, false);
                              #region if the amount registered in the stockmanagement is > 0, update
                              ((Batch)tempBatchInSiloAL[0]).SumKg = System.Math.Round(((Batch)tempBatchInSiloAL[0]).SumKg - restAmount, 2);
                              #endregion
                           }
                           else
                           {
                              LogToFile.Instance.logALineToFile("regIntakeFromSilo: Stock management not available", false);
                              ((Silo)silo).ActualContentKg = currentSilosContentKg;
                           }
                           LogToFile.Instance.logALineToFile("regIntakeFromSilo: Updating the logbatch (Active) done.", false);
                           #endregion

                           // Same signal as the exact-match last-batch case: the silo's final
                           // batch has been exhausted.
                           result.ExtraMessage = RESULT_EXTRA_MESSAGE.BATCH_NOT_COMPLETED;
                           LogToFile.Instance.logALineToFile("regIntakeFromSilo: 4.1.5 this Batch is the last Batch registred on the Silo Done.", false);
                           #region setting the silo.BatchConsistOfHT
                           MP_MixsiloHolder.Instance.addBatchConsistOfsToTransferHT(batchPerMixsiloAfterTransfer, batchInSilo2, restAmount);

                           #endregion
                           #region Section data
                           section.RetDatoTid = DateTime.Now;
                           section.SumAmount = section.SumAmount + restAmount;
                           section.SumDrymatter = section.SumDrymatter + (batchInSilo2.Ana_v_3 * restAmount / 100);
                           section.SumEnergy1 = section.SumEnergy1 + (batchInSilo2.Ana_v_1 * restAmount);
                           section.SumEnergy2 = section.SumEnergy2 + (batchInSilo2.Ana_v_2 * restAmount);
                           section.SumRawProtein = section.SumRawProtein + (batchInSilo2.Ana_v_4 * restAmount / 100);
                           section.SumPhosphorus = section.SumPhosphorus + (batchInSilo2.Ana_v_7 * restAmount / 1000);
                           section.SumCost = section.SumCost + (batchInSilo2.Price * restAmount);
                           section.ComponentPerSectionHT = (Hashtable)Instance.adjustComponentPerSection(restAmount, batchInSilo2, section.ComponentPerSectionHT, section.Id);
                           #endregion

                           #region set log batch

                           LogBatch log2 = new LogBatch();
                           log2.DatoTid = DateTime.Now;
                           log2.Type = LOG_BATCH_TYPE.PEN_FEEDING;
                           log2.Status = LOG_BATCH_STATUS.ACTIV_FEEDING;
                           log2.ActualAmount = restAmount;
                           log2.Description = "Feeding";
                           log2.FK_IfPen_ID = pen.Id;
                           log2.FK_IfPen_tID = pen.Tid;
                           log2.FK_ToBatch_ID = batchInSilo2.BatchNo;
                           log2.CalcFeedingAmount = restAmount;
                           log2.BatchPcid = batchInSilo2.RemotePcId;
                           logBatchAL.Add(log2);
                           #endregion
                           // The remaining amount is fully charged, so the loop ends here.
                           break;
                        }
                     }
                  }
                  #endregion
               }
               catch (Exception e)
               {
                  // Any exception in the batch walk returns PROBLEM_WITH_BATCH before the insert.
                  // Only clones and local lists have been changed at this point.
                  LogToFile.Instance.logALineToFile(e.StackTrace + ", " + e.Message, true);

                  result.setResult(false, null);
                  result.ErrorCode = ERROR_CODE.PROBLEM_WITH_BATCH;
                  return result;
               }
               #endregion
            }
            #region set log order

            LogOrder logOrder = null;
            // The receiver's dry-feed log order under delivery (createActiveDelivery set it to
            // WAITING_TILL_DELIVERY_SPECIFIED_AMOUNT) is closed together with this transfer. With
            // none, logOrder stays null and is passed on as null.
            Result logOrderResult = LogOrderHolder.Instance.getDryFeedLogOrder(receiverId, LOG_ORDER_STATUS.WAITING_TILL_DELIVERY_SPECIFIED_AMOUNT);
            if (logOrderResult.Succeed)
            {
               // The clone is marked DEACTIVATED and goes into the same insert. The stored version
               // replaces the holder entry in the "LogOrder" branch.
               logOrder = (((LogOrder)logOrderResult.EntityObject).clone());
               logOrder.Status = LOG_ORDER_STATUS.DEACTIVATED;
            }

            #endregion

            #region call Insert object

            ArrayList alAffectedTables = null;
            try
            {
               // Pen, section, silo, the new and the existing log batches, the event, the transfer
               // id and the log order are all passed together to this single insert call.
               alAffectedTables = new InsertStatements().df_regDeliveryFromMixsilo(pen,
                                                                                   logBatchAL,
                                                                                   silo,
                                                                                   logBatchAL2,
                                                                                   logEvent,
                                                                                   newTransferId,
                                                                                   section,
                                                                                   logOrder);
               // On success the result entity is the list of affected tables. The loop below then
               // copies each stored object back into its holder.
               result.setResult(true, alAffectedTables);
               #region WriteRelatedTableHolder
               // Entries are dispatched by table name. The order of the list decides which holders
               // are already updated if a later entry returns early or throws.
               foreach (RelatedTable rt in alAffectedTables)
               {
                  // The stored pen replaces the holder entry and is pushed to the GUI.
                  if (rt.TableName.Equals("Pen") && rt.ReturnObject != null)
                  {
                     Pen currentPen = (Pen)rt.ReturnObject;
                     PenHolder.Instance.replacePen(currentPen);
                     GuiHelperComponent.Instance.updatePen(currentPen);
                  }
                  // The stored feeding and variation records become part of the in-memory log
                  // batch set.
                  if (rt.TableName.Equals("insertLogBatchAL"))
                  {
                     logBatchAL = (ArrayList)rt.ReturnObject;
                     foreach (LogBatch lB in logBatchAL)
                     {
                        LogBatchHolder.Instance.addNewLogBatch(lB);
                     }
                  }
                  if (rt.TableName.Equals("LogEvent"))
                  {
                     LogEventHolder.Instance.addNewLogEvent((LogEvent)rt.ReturnObject);
                     GuiHelperComponent.Instance.insertLogEvent((LogEvent)rt.ReturnObject);

                  }
                  if (rt.TableName.Equals("PersistentProgramLineState") && (PersistentProgramLineState)rt.ReturnObject != null)
                  {
                     PersistentProgramLineStateHolder.Instance.replacePersistentProgramLineState((PersistentProgramLineState)rt.ReturnObject);
                  }
                  // The stored silo replaces the holder entry. For a local silo, its batch lists
                  // are first rebuilt from this transfer's results.
                  if (rt.TableName.Equals("mixsilo"))
                  {
                     // The pre-insert clone is kept so that its AllBatchesAL can be carried over,
                     // because the remaining steps edit the silo that was returned from storage.
                     MP_Mixsilo oldSilo = silo.clone();
                     silo = (MP_Mixsilo)rt.ReturnObject;
                     #region handle batches in silo
                     // Only a local silo has tempBatchInSiloAL and transferedBatchConsistOf
                     // filled. A remote silo is stored exactly as returned.
                     if ((((Silo)silo).PcId == 0) || (((Silo)silo).PcId == ProcessControllerHolder.Instance.ThisMachine.Id))
                     {
                        ((Silo)silo).AllBatchesAL = ((Silo)oldSilo).AllBatchesAL;
                        // For each emptied batch, the inner loop stops at the entry with the same
                        // BatchNo, and that entry is removed from AllBatchesAL.
                        IDictionaryEnumerator myEnum = transferedBatchConsistOf.GetEnumerator();
                        while (myEnum.MoveNext())
                        {
                           Batch transferedBatch = (Batch)myEnum.Value;
                           Batch myBatch = null;
                           for (int j = 0; j < ((Silo)silo).AllBatchesAL.Count; j++)
                           {
                              myBatch = (Batch)(((Silo)silo).AllBatchesAL[j]);
                              if (myBatch.BatchNo == transferedBatch.BatchNo)
                              {
                                 break;
                              }
                           }
                           ((Silo)silo).AllBatchesAL.Remove(myBatch);
                        }
                        // Copies the reduced SumKg of each remaining sorted clone onto the
                        // AllBatchesAL entry with the same BatchNo, rounded to 2 decimals.
                        for (int i = 0; i < tempBatchInSiloAL.Count; i++)
                        {
                           Batch loopedBatch = (Batch)tempBatchInSiloAL[i];
                           for (int j = 0; j < ((Silo)silo).AllBatchesAL.Count; j++)
                           {
                              Batch siloBatch = (Batch)(((Silo)silo).AllBatchesAL[j]);
                              if (loopedBatch.BatchNo == siloBatch.BatchNo)
                              {
                                 siloBatch.SumKg = System.Math.Round(loopedBatch.SumKg, 2);
                              }
                           }
                        }
                        // BatchAL is rebuilt from the batch holder's objects in the order of the
                        // sorted copy, each given the clone's rounded SumKg.
                        ArrayList tmpBatchConsistOfAL = new ArrayList();
                        Batch newBatch = null;
                        foreach (Batch iteratedBatch in tempBatchInSiloAL)
                        {
                           newBatch = (Batch)Instance.getBatchFromBatchHT(iteratedBatch.BatchNo, iteratedBatch.RemotePcId).EntityObject;
                           newBatch.SumKg = System.Math.Round(iteratedBatch.SumKg, 2);
                           tmpBatchConsistOfAL.Add(newBatch);
                        }
                        ((Silo)silo).BatchAL = tmpBatchConsistOfAL;
                        // AllBatchesAL is rebuilt in the same way from the holder's batch objects.
                        // Both lists are then sorted with the Batch comparer, so the next transfer
                        // starts from the same front.
                        tmpBatchConsistOfAL = new ArrayList();
                        newBatch = null;
                        foreach (Batch iteratedBatch in ((Silo)silo).AllBatchesAL)
                        {
                           newBatch = (Batch)Instance.getBatchFromBatchHT(iteratedBatch.BatchNo, iteratedBatch.RemotePcId).EntityObject;
                           newBatch.SumKg = System.Math.Round(iteratedBatch.SumKg, 2);
                           tmpBatchConsistOfAL.Add(newBatch);
                        }
                        ((Silo)silo).AllBatchesAL = tmpBatchConsistOfAL;

                        ((Silo)silo).AllBatchesAL.Sort(myComp);
                        ((Silo)silo).BatchAL.Sort(myComp);
                     }
                     #endregion
                     // The rebuilt silo is written to MP_MixsiloHolder only after its batch lists
                     // are final.
                     MP_MixsiloHolder.Instance.replaceMixsilo(silo, false);
                  }
                  // Log records of the emptied batches, as returned by the update, are removed
                  // from LogBatchHolder.
                  if (rt.TableName.Equals("updateLogBatchAL"))
                  {
                     logBatchAL2 = (ArrayList)rt.ReturnObject;
                     foreach (LogBatch lB in logBatchAL2)
                     {
                        LogBatchHolder.Instance.removeLogBatch(lB);
                     }
                  }
                  // Storing the transfer id in the holder makes a later call with the same
                  // localTransferId return early as already booked.
                  if (rt.TableName.Equals("TransferId") && (TransferId)rt.ReturnObject != null)
                  {
                     TransferIdHolder.Instance.addNewTransferId((TransferId)rt.ReturnObject);
                  }
                  // The stored section is applied through setAttributes, together with the pen
                  // that has the same id as the section.
                  if (rt.TableName.Equals("Section"))
                  {
                     Section currentSection = (Section)rt.ReturnObject;
                     Pen currentPen = (Pen)PenHolder.Instance.getPen(currentSection.Id).EntityObject;

                     // A failed section update returns SECTION_REGISTRATION_FAILED. Tables handled
                     // earlier in the loop remain applied, and later ones are skipped.
                     if (!SectionHolder.Instance.setAttributes(currentSection, currentPen, true))
                     {
                        result.setResult(false, null);
                        result.ErrorCode = ERROR_CODE.SECTION_REGISTRATION_FAILED;
                        return result;
                     }

                  }
                  // The deactivated log order replaces the holder entry, which closes the order
                  // that was waiting for this delivery.
                  if (rt.TableName.Equals("LogOrder"))
                  {
                     LogOrder currentLogOrder = (LogOrder)rt.ReturnObject;
                     LogOrderHolder.Instance.replaceLogOrder(currentLogOrder);
                  }
               }
               #endregion
            }
            catch (Exception e)
            {
               // An exception in the insert or the holder updates returns DATABASE_ERROR. Holder
               // entries already replaced before the exception stay replaced.
               LogToFile.Instance.logALineToFile(e.StackTrace + ", " + e.Message, true);

               result.setResult(false, null);
               result.ErrorCode = ERROR_CODE.DATABASE_ERROR;
               return result;
            }
            #endregion


            // Reached only after the insert and every holder update have succeeded. The result
            // then carries the affected-table list.
            LogToFile.Instance.logALineToFile("DF_regTransferFromMixsilo-function succeeded.", false);
            return result;
         }
      }
   }
}

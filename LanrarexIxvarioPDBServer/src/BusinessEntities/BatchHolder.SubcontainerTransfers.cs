/*
 * Records that the batch in one of a scale's two subcontainers has been fed out to a pen or a
 * section silo. The first try block builds everything in memory under the database lock: two
 * feeding log batches, a log event, updated pen and section totals, and a scale whose subcontainer
 * and order slot are cleared. The second try block passes them to
 * insertStatement.registerFeedingFromSubcontainer and copies each returned row back into its
 * holder cache and the GUI. The caches change only after that call returns, so a failure in the
 * first block leaves them untouched. Each block returns early with a failed Result.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public partial class BatchHolder
    {
		/// <summary>
		/// Registers the feeding transferred from a scale subcontainer to a pen or a section silo
		/// </summary>
		/// <param name="sectionSiloId">the section silo that receives the feed if receiverType is DF_DELIVERY_FOR.SECTION</param>
		/// <param name="subcontainerId">1 is subcontainer one and 2 is subcontainer two</param>
		/// <param name="penId">is the pen that will be fed from the delivery if receiverType is DF_DELIVERY_FOR.CONTAINER</param>
		/// <returns>
		/// returns true if regTransferFromSubcontainer success. 
		/// </returns>
		public Result regTransferFromSubcontainer(DF_DELIVERY_FOR receiverType, int scaleId, double transferedAmount, int penId,
		int sectionSiloId, int subcontainerId, int logOrderId)
		{
			Result result = new Result();
			
			ArrayList returnList = null;
			ArrayList logBatchAL = new ArrayList();
			ArrayList penAL = new ArrayList();

            DatabaseLock dbLock = DatabaseLock.Instance;
            // The lock spans both phases, so no other code locking the same DatabaseLock instance
            // can run between reading the cached scale, pen, section and order and replacing them.
            lock (dbLock)
            {
                Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile("Start of regTransferFromSubcontainer-function.", false);

                Batch batch = null;
			    LogBatch logBatch = null;
			    LogEvent myLogEvent = null;
			    // scale is the cached object and is only read. All scale changes go to scaleAfter,
			    // and only scaleAfter is written to the database.
			    Scale scale = (Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject;
			    Section section = null;
			    Scale scaleAfter = ((Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject).clone();
			    Pen pen = null;
			    DF_SectionSilo sectionSilo = null;
			    // The order passed in by logOrderId is the one marked DONE_SUCCESS and used to
			    // choose the log event type. The order read from the scale's buffer-container slot
			    // further down is used only for the pen quantity calculation.
			    LogOrder resourceOrder = ((LogOrder)LogOrderHolder.Instance.getLogOrder(logOrderId).EntityObject).clone();
			    try
			    {
				    if (subcontainerId == 1)
					    batch = scale.SubcontainerOneBatch;
				    else if (subcontainerId == 2)
					    batch = scale.SubcontainerTwoBatch;

				    // The transferedAmount argument is replaced by the whole amount of the
				    // subcontainer batch, so the full batch is always booked whatever the caller
				    // passed.
				    transferedAmount = batch.Amount;
				    logBatch = new LogBatch();

				    logBatch.DatoTid = DateTime.Now; 
				    logBatch.Type = LOG_BATCH_TYPE.FEEDING;
				    logBatch.Status = LOG_BATCH_STATUS.DONE;
				    // The scale side is logged as a negative amount and the receiver side as a
				    // positive one. For example, a 250 kg batch gives -250 here and +250 on
				    // logBatch2.
				    logBatch.ActualAmount = -transferedAmount;
				    logBatch.Description = "Feeding";
				    logBatch.FK_Scale_ID = scaleId;
				    logBatch.FK_ToBatch_ID = batch.BatchNo;
				    logBatch.BatchPcid = batch.RemotePcId;
				    logBatchAL.Add(logBatch);
			
				    LogBatch logBatch2 = null;
				    if (receiverType == DF_DELIVERY_FOR.CONTAINER)
				    {
					    pen = ((Pen)PenHolder.Instance.getPen(penId).EntityObject).clone();
					    logBatch2 = new LogBatch();
					    logBatch2.DatoTid = DateTime.Now; 
					    logBatch2.Type = LOG_BATCH_TYPE.FEEDING;
					    logBatch2.Status = LOG_BATCH_STATUS.DONE;
					    logBatch2.ActualAmount = transferedAmount;
					    logBatch2.Description = "Feeding";
					    logBatch2.FK_IfPen_ID = pen.Id;
					    logBatch2.FK_IfPen_tID = pen.Tid;
					    logBatch2.FK_ToBatch_ID = batch.BatchNo;
					    logBatch2.CalcFeedingAmount = transferedAmount;
					    logBatch2.BatchPcid = batch.RemotePcId;
					    logBatchAL.Add(logBatch2);
					    pen.RetDatoTid = DateTime.Now;
					    // The section is found through the pen's Section_Id, so the section totals
					    // below are added to the pen's own section.
					    section = ((Section)SectionHolder.Instance.getSection(pen.Section_Id).EntityObject).clone();

					    #region calculate Summation and DistributionQuantity 
					    //calculate Summation and DailyAmount and DistributionQuantityKg
                        double pigAmount = 0.0;
					    LogOrder order = null;
					    double percentOfMaxDailyQuantity = 0.0;
					    Mixes lowMix = null;
					    Mixes highMix = null;
                        Mixes resultMix = null;
                        Mixes curve = null;
                        double percentLowCurve = 0;
                        double percentHighCurve = 0;
                        double NewPigWeight = 0;
                        double NewSowWeight = 0;
                        int lowMixId = 0;
                        int highMixId = 0;
                        int intLow = 0;
                        int intHigh = 0;

					    // The order that filled this subcontainer is read from the scale's
					    // per-subcontainer order slot. Its OrderedAmount selects how pigAmount,
					    // the pen's reference quantity, is computed.
					    if (subcontainerId == 1)
					    {
						    order = (LogOrder)LogOrderHolder.Instance.getLogOrder(scale.OrderIdDeliveryPlantOneBufferContainer).EntityObject;
					    }
					    else if (subcontainerId == 2)
					    {
						    order = (LogOrder)LogOrderHolder.Instance.getLogOrder(scale.OrderIdDeliveryPlantTwoBufferContainer).EntityObject;
					    }
                        switch ((LOGORDER_ORDERED_AS)order.OrderedAmount)
                        {
                            case LOGORDER_ORDERED_AS.BY_RECIPE:
                                pigAmount = MixFunctions.Instance.calcPenAmountInKg(pen, 1, pen.Mixture);
                                break;
                            case LOGORDER_ORDERED_AS.BY_MIX_QUARTERS:
                                #region Newmethod
                                // For mix-quarter orders, the pen's curve point gives low and high
                                // mixes with their percentages and the new pig and sow weights.
                                // These are blended into resultMix, and the pen amount is computed
                                // from the blend.
                                MixFunctions.Instance.determineTheValueForCurvePoint(pen, out curve, out percentLowCurve, out percentHighCurve, out lowMix, out highMix, 1, pen.Curve_ID, out NewPigWeight, out NewSowWeight, 0.0);

                                // Casting truncates the percentages, so 62.7 becomes 62.
                                intLow = (int)percentLowCurve;
                                intHigh = (int)percentHighCurve;

                                // A mix id stays 0 when its mix is null or its percentage is not
                                // above zero. That 0 is then passed to getMixes and
                                // MPcalcPenAmountInKg.
                                lowMixId = lowMix != null ? (percentLowCurve > 0 ? lowMix.MixId : 0) : 0;
                                highMixId = highMix != null ? (percentHighCurve > 0 ? highMix.MixId : 0) : 0;
                                Curve x_curve = (Curve)CurveHolder.Instance.getCurve(pen.Curve_ID).EntityObject;
                                Mixes mix_1 = (Mixes)MixesHolder.Instance.getMixes(lowMixId).EntityObject;
                                Mixes mix_2 = (Mixes)MixesHolder.Instance.getMixes(highMixId).EntityObject;

                                resultMix = MixFunctions.Instance.MPCreateWantedBatchMix(intLow,intHigh,mix_1,mix_2);
                                // setPigAndSowQuantity writes its results into pigAmount and back
                                // into NewSowWeight. These are then fed into MPcalcPenAmountInKg,
                                // whose return value overwrites pigAmount.
                                MixFunctions.Instance.setPigAndSowQuantity(x_curve, pen, NewPigWeight, NewSowWeight, out pigAmount, out NewSowWeight);
                                pigAmount = MixFunctions.Instance.MPcalcPenAmountInKg(pen,
                                                                                0,
                                                                                pigAmount,
                                                                                NewSowWeight,
                                                                                100.0,
                                                                                resultMix,
                                                                                pen.ValveStatus,
                                                                                lowMixId,
                                                                                highMixId,
                                                                                false,
                                                                                intLow,
                                                                                intHigh,
                                                                                false);

                                #endregion
                                break;
                        }
					    // The pen's distribution quantity is set to this transfer, but Summation
					    // accumulates. It is converted to the section's summation unit unless that
					    // unit is NONE, in which case kilograms are added.
					    pen.DistributionQuantityKg = transferedAmount;
					    if (section.SummationUnit != SECTION_SUMMATION_UNIT.NONE) 
						    pen.Summation +=
							    MixFunctions.Instance.convertAmountIntoUnit(transferedAmount, batch, section.SummationUnit);
					    else if (section.SummationUnit == SECTION_SUMMATION_UNIT.NONE) 
						    pen.Summation += transferedAmount; 

					    percentOfMaxDailyQuantity = 0.0;
					    // The day's percentage becomes the previous percentage plus this transfer
					    // as a fraction of pigAmount. For example, 40% before, with 250 kg against
					    // pigAmount 1000, gives 0.4 + 0.25 = 0.65, stored as 65. The '+' and '-'
					    // branches compute the same value. Any other Deviation leaves the fraction
					    // at 0, so the stored percentage is reset to 0.
					    if (pen.Deviation == '+') percentOfMaxDailyQuantity = (pen.PercentOfMaxDailyQuantity / 100.0) + (pen.DistributionQuantityKg / pigAmount) ;
					    else if (pen.Deviation == '-') percentOfMaxDailyQuantity = (pen.PercentOfMaxDailyQuantity / 100.0) + (pen.DistributionQuantityKg / pigAmount) ;
					    pen.PercentOfMaxDailyQuantity = (percentOfMaxDailyQuantity * 100.0);
					    #endregion
				    }
				    else if (receiverType == DF_DELIVERY_FOR.SECTION)
				    {
					    sectionSilo = ((DF_SectionSilo)DF_SectionSiloHolder.Instance.getSectionSilo(sectionSiloId).EntityObject).clone();
					    // In the silo case, both the pen and the section are looked up by the
					    // silo's SectionSiloId. No pen quantity or summation is changed here, only
					    // RetDatoTid and the log batch.
					    pen = ((Pen)PenHolder.Instance.getPen(sectionSilo.SectionSiloId).EntityObject).clone();
					    logBatch2 = new LogBatch();
					    logBatch2.DatoTid = DateTime.Now; 
					    logBatch2.Type = LOG_BATCH_TYPE.FEEDING;
					    logBatch2.Status = LOG_BATCH_STATUS.DONE;
					    logBatch2.ActualAmount = transferedAmount;
					    logBatch2.Description = "Feeding";
					    logBatch2.FK_IfPen_ID = pen.Id;
					    logBatch2.FK_IfPen_tID = pen.Tid;
					    logBatch2.FK_ToBatch_ID = batch.BatchNo;
					    logBatch2.CalcFeedingAmount = transferedAmount;
					    logBatch2.BatchPcid = batch.RemotePcId;
					    logBatchAL.Add(logBatch2);

					    pen.RetDatoTid = DateTime.Now;
					    section = ((Section)SectionHolder.Instance.getSection(sectionSilo.SectionSiloId).EntityObject).clone();
				    }

				    // Clearing the batch id and putting an empty Batch in the subcontainer marks
				    // it empty once scaleAfter is stored.
				    if (subcontainerId == 1)
				    {
					    scaleAfter.SubcontainerOneBatchId = 0;
					    scaleAfter.SubcontainerOneBatch = new Batch();
				    }
				    else if (subcontainerId == 2)
				    {
					    scaleAfter.SubcontainerTwoBatchId = 0;
					    scaleAfter.SubcontainerTwoBatch = new Batch();
				    }
				
				    // A recipe order logs the batch mix and penId. A mix-quarter order logs both
				    // mixes of the batch and the section silo id instead.
				    if ((LOGORDER_ORDERED_AS)resourceOrder.OrderedAmount == LOGORDER_ORDERED_AS.BY_RECIPE)
				    {
					    myLogEvent = new LogEvent(DateTime.Now, LOGEVENT_ENTRY_TYPE.VALUE_OF_3, LOGEVENT_LOG_GROUP.MIXES, 
						    scaleId, -1, 0, 0);
					    myLogEvent.Int1 = batch.FK_ifMix_ID;
					    myLogEvent.Int2 = penId;
				    }
				    else if ((LOGORDER_ORDERED_AS)resourceOrder.OrderedAmount == LOGORDER_ORDERED_AS.BY_MIX_QUARTERS)
				    {
					    myLogEvent = new LogEvent(DateTime.Now, LOGEVENT_ENTRY_TYPE.VALUE_OF_4, LOGEVENT_LOG_GROUP.MIXES, 
						    scaleId, -1, 0, 0);
					    myLogEvent.Int1 = batch.IfMixID1;
					    myLogEvent.Int2 = batch.IfMixID2;
					    myLogEvent.Int3 = sectionSiloId;
				    }
				    // The event amount is taken from batch.Amount, which equals transferedAmount
				    // after the reassignment above.
				    myLogEvent.Double1 = batch.Amount;
				    switch (receiverType)
				    {
					    case DF_DELIVERY_FOR.CONTAINER: myLogEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.PEN; break;
					    case DF_DELIVERY_FOR.SECTION: myLogEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.SECTION; break;
				    }
				    
				    // Resetting the order slot to 0 detaches the finished order from the
				    // subcontainer, so the next fill can set a new one.
				    if (subcontainerId == 1)
				    {
					    scaleAfter.OrderIdDeliveryPlantOneBufferContainer = 0;
				    }
				    else if (subcontainerId == 2)
				    {
					    scaleAfter.OrderIdDeliveryPlantTwoBufferContainer = 0;
				    }
				    #region calculate section-info

				    // The section totals grow by this transfer, weighted by the batch analysis
				    // values. Dry matter and raw protein are divided by 100, phosphorus by 1000,
				    // and energy and cost are not scaled. For example, Ana_v_3 = 88 and 250 kg add
				    // 88 * 250 / 100 = 220 to SumDrymatter.
				    if (section != null)
				    {
					    section.RetDatoTid = DateTime.Now;
					    section.SumAmount = section.SumAmount + transferedAmount;
					    section.SumDrymatter = section.SumDrymatter + 
						    ((batch.Ana_v_3 * transferedAmount) / 100);
					    section.SumEnergy1 = section.SumEnergy1 + (batch.Ana_v_1 * transferedAmount);
					    section.SumEnergy2 = section.SumEnergy2 + (batch.Ana_v_2 * transferedAmount);
					    section.SumRawProtein = section.SumRawProtein + 
						    ((batch.Ana_v_4 * transferedAmount) / 100);
					    section.SumPhosphorus = section.SumPhosphorus + 
						    ((batch.Ana_v_7 * transferedAmount) / 1000);
					    section.SumCost = section.SumCost + (batch.Price * transferedAmount);
					    // adjustComponentPerSection returns the section's per-component table
					    // updated with this transfer. It is cast back to a Hashtable and stored on
					    // the section before the insert.
					    section.ComponentPerSectionHT = (Hashtable)adjustComponentPerSection(transferedAmount, batch, 
						    section.ComponentPerSectionHT, section.Id);
				    }
				    #endregion
				    // The order is marked successful in memory only. It reaches the database and
				    // the cache through the insert and the "LogOrder" entry below.
				    resourceOrder.Status = LOG_ORDER_STATUS.DONE_SUCCESS;

			    }
			    catch (Exception e)
			    {
                    Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(e.StackTrace, true);
                    Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(e.Message, true);
				    // Any exception while building the records ends the call here. Only local
				    // objects have been changed and nothing has been written, so the caches stay
				    // as they were.
				    result.setResult(false, null);
				    result.ErrorCode = ERROR_CODE.TRANSACTION_ERROR;
				    return result;
			    }

			    try
			    {
				    // One call writes the scale, section, pen, event, log batches and order. It
				    // returns a list of related-table entries that are matched to caches by
				    // TableName.
				    returnList = insertStatement.registerFeedingFromSubcontainer(scaleAfter, section, pen, myLogEvent, logBatchAL, resourceOrder);
				    foreach (DataAccessLogicComponents.RelatedTable obj in returnList)
				    {
					    if (obj.TableName.Equals("InsertLogBatchAL"))
					    {
						    // The returned log batch list replaces the local one, so the cache
						    // receives the objects that came back from the insert.
						    logBatchAL = (ArrayList)obj.ReturnObject;
						    foreach (LogBatch lb in logBatchAL)
						    {
							    LogBatchHolder.Instance.addNewLogBatch(lb);
						    }
					    }
					    if (obj.TableName.Equals("LogEvent"))
					    {
						    LogEventHolder.Instance.addNewLogEvent((LogEvent)obj.ReturnObject);
						    GuiHelperComponent.Instance.insertLogEvent((LogEvent)obj.ReturnObject);
					    }
					    if (obj.TableName.Equals("Pen"))
					    {
						    // The pen variable is replaced by the returned pen. A "Section" entry
						    // handled later passes this pen to setAttributes, and one handled
						    // before it receives the local pen.
						    pen = (Pen)obj.ReturnObject;
						    PenHolder.Instance.replacePen(pen);
						    GuiHelperComponent.Instance.updatePen(pen);
					    }
					    if (obj.TableName.Equals("Section"))
					    {
						    Section section2 = (Section)obj.ReturnObject;
						    // If the section cache cannot take the new values, the call fails with
						    // DATABASE_ERROR. Entries already copied into caches in this loop stay
						    // there.
						    if (! SectionHolder.Instance.setAttributes(section2, pen, true))
						    {
							    result.setResult(false, null);
							    result.ErrorCode = ERROR_CODE.DATABASE_ERROR;
							    return result;
						    }
					    }
					    if (obj.TableName.Equals("Scale"))
					    {
						    Scale scale2 = (Scale)obj.ReturnObject;
						    ScaleHolder.Instance.replaceScale(scale2);
					    }
					    if (obj.TableName.Equals("LogOrder"))
					    {
						    LogOrder logOrder = (LogOrder)obj.ReturnObject;
						    LogOrderHolder.Instance.replaceLogOrder(logOrder);
					    }
				    }
			    }
			    catch (Exception e) 
			    {
                    Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(e.StackTrace, true);
				    // A failure during or after the insert reports DATABASE_ERROR. Rows already
				    // stored and caches already replaced before the exception are left as they
				    // are.
				    result.setResult(false, null);
				    result.ErrorCode = ERROR_CODE.DATABASE_ERROR;
				    return result;
			    }
                Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile("registerFeeding-function succeeded.", false);
			    // The success result carries the cached scale object read at the start, not
			    // scaleAfter. The refreshed scale is in ScaleHolder only if a "Scale" entry was
			    // returned.
			    result.setResult(true, scale);
            }
            return result;
		}

    }
}

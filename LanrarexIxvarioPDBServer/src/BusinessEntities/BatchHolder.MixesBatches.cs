/*
 * Records changes to mixed batches: kilograms pushed out onto pipes, edits to a mixed batch or one
 * of its composition rows, deletion of a temporary composition row, picking the newer of two
 * component batches, recirculation into a new batch, and loss or gain entries. Most methods run
 * under DatabaseLock.Instance, build log entries in memory, pass them to updateStatement,
 * insertStatement or deleteStatement, and then walk the returned RelatedTable list by table name.
 * For each entry they update the in-memory holders (LogBatchHolder, PipeHolder, LogEventHolder,
 * PersistentProgramLineStateHolder, mixesBatchHT, batchHT) and refresh the GUI. Failures are
 * written to the log file with their stack trace and returned as a failed Result with an error
 * code instead of being thrown. mixesBatchHT is keyed by batch number alone, while batchHT is
 * keyed by the string "BatchNo,RemotePcId".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /*
     * Singelton of BatchHolder. It keepts track of all batches in the database.
     * It also has function to update all batches.
     * And function for find batches.
     */  
    public partial class BatchHolder
    {
        //Method to register that the batch is shoved out on a pipe
        public Result regNewBatchOnPipe(Batch mixesBatch, ArrayList pipeAL, ArrayList newBatchesAL, double shovedOutOnPipeInKg, LogEvent logEvent, PersistentProgramLineState persistentProgramLineState)
        {
            // Holding DatabaseLock for the whole method keeps the database write and the in-memory
            // updates that follow from interleaving with other callers that take the same lock.
            lock (DatabaseLock.Instance)
            {
                LogToFile.Instance.logALineToFile("Start of regNewBatchOnPipe-function.", false);
                // Starts empty and is passed to the update statement even when no existing log
                // entries are looked up.
                Hashtable logBatchHT = new Hashtable();
                // Stays null when shovedOutOnPipeInKg is zero, so no shove entry is stored in that
                // case.
                LogBatch logBatch = null;
                try
                {
                    if (shovedOutOnPipeInKg != 0)
                    {
                        logBatch = new LogBatch();
                        logBatch.DatoTid = DateTime.Now;
                        logBatch.Type = LOG_BATCH_TYPE.SHOVED_KG_OUT_ON_PIPE;
                        // The status depends on whether the batch would go below zero. For
                        // example, SumKg 100 with 120 kg shoved gives -20, so FROM_BATCH; with 80
                        // kg shoved it gives 20, so TO_BATCH.
                        if ((mixesBatch.SumKg - shovedOutOnPipeInKg) < 0)
                        {
                            logBatch.Status = LOG_BATCH_STATUS.FROM_BATCH;
                        }
                        else
                        {
                            logBatch.Status = LOG_BATCH_STATUS.TO_BATCH;
                        }
                        // Stored as a negative amount, so shoving 30 kg out records -30.
                        logBatch.ActualAmount = -shovedOutOnPipeInKg;
                        logBatch.Description = "Total kg shoved out on pipes";
                        logBatch.FK_Scale_ID = mixesBatch.ScaleId;
                        logBatch.FK_ToBatch_ID = mixesBatch.BatchNo;
                        logBatch.BatchPcid = mixesBatch.RemotePcId;
                    }
                    // Only when the batch would go below zero are the existing log entries for
                    // this scale, batch number and PC fetched. They are returned under
                    // "UpdateLogbatch" and then removed from LogBatchHolder.
                    if ((mixesBatch.SumKg - shovedOutOnPipeInKg) < 0)
                    {                        
                        logBatchHT = LogBatchHolder.Instance.findLogBatchObj(mixesBatch.ScaleId, mixesBatch.BatchNo, mixesBatch.RemotePcId);
                    }
                }
                catch (Exception e)
                {
                    // Any failure while building the entry ends here with ERR_CREATE_LOG_BATCH,
                    // before anything is written.
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                    Result resultC = new Result();
                    resultC.setResult(false, mixesBatch);
                    resultC.ErrorCode = ERROR_CODE.ERR_CREATE_LOG_BATCH;
                    return resultC;
                }
                ArrayList relatedTableArray = null;
                try
                {
                    // The database call returns RelatedTable entries describing what was stored.
                    // Everything below mirrors those entries into memory, so the holders change
                    // only after this call returns.
                    relatedTableArray = updateStatement.regNewBatchOnPipe(pipeAL, newBatchesAL, logBatch, logEvent, persistentProgramLineState, logBatchHT);
                    // Each entry is tested against every table name independently. String.Equals
                    // is ordinal and case-sensitive, so the names must match exactly what the
                    // statement returns.
                    foreach (RelatedTable relatedTable in relatedTableArray)
                    {
                        if (relatedTable.TableName.Equals("LogEvent"))
                        {
                            LogEventHolder.Instance.addNewLogEvent((LogEvent)relatedTable.ReturnObject);
                            GuiHelperComponent.Instance.insertLogEvent((LogEvent)relatedTable.ReturnObject);
                        }
                        if (relatedTable.TableName.Equals("PersistentProgramLineState") &&
                            (PersistentProgramLineState)relatedTable.ReturnObject != null)
                        {
                            PersistentProgramLineStateHolder.Instance.replacePersistentProgramLineState((PersistentProgramLineState)relatedTable.ReturnObject);
                        }
                        if (relatedTable.TableName.Equals("PipeAL"))
                        {
                            // The local pipe list is replaced with the stored pipes, and each one
                            // replaces its holder entry and its GUI row.
                            pipeAL = (ArrayList)relatedTable.ReturnObject;
                            foreach (Pipe aPipe in pipeAL)
                            {
                                PipeHolder.Instance.replacePipe(aPipe);
                                GuiHelperComponent.Instance.updatePipe(aPipe);
                            }
                        }
                        if (relatedTable.TableName.Equals("Logbatch") && (LogBatch)relatedTable.ReturnObject != null)
                        {
                            LogBatchHolder.Instance.addNewLogBatch((LogBatch)relatedTable.ReturnObject);
                        }
                        if (relatedTable.TableName.Equals("UpdateLogbatch"))
                        {
                            // Only the values of the returned table are used; each value is
                            // removed from LogBatchHolder.
                            IDictionaryEnumerator logBatchIdEnum = ((Hashtable)relatedTable.ReturnObject).GetEnumerator();
                            while (logBatchIdEnum.MoveNext())
                            {
                                LogBatchHolder.Instance.removeLogBatch((LogBatch)logBatchIdEnum.Value);
                            }
                        }
                        if (relatedTable.TableName.Equals("NewBatchesAL"))
                        {
                            // Each new batch gets ComponentType filled in on its composition rows
                            // from ComponentHolder before it is registered in both batch tables.
                            ArrayList newBatchesAllAL = (ArrayList)relatedTable.ReturnObject;
                            string batchHTKey = "";
                            Component component = null;
                            foreach (Batch batch in newBatchesAllAL)
                            {
                                foreach (BatchConsistOf batchConsistOf in batch.BatchConsistOfHT.Values)
                                {
                                    component = (Component)ComponentHolder.Instance.getComponent(batchConsistOf.FK_Component_ID).EntityObject;
                                    batchConsistOf.ComponentType = component.ComponentType;
                                }
                                // Hashtable.Add throws on a duplicate batch number. That lands in
                                // the catch below as ERR_MODIFY_BATCHLIST, after earlier entries
                                // in the list have already been applied to memory.
                                lock (mixesBatchHT.SyncRoot)
                                {
                                    mixesBatchHT.Add(batch.BatchNo, batch);
                                }
                                lock (batchHT.SyncRoot)
                                {
                                    // Composite key of batch number and PC id, for example batch
                                    // 12 from PC 3 gives "12,3".
                                    batchHTKey = batch.BatchNo + "," + batch.RemotePcId;
                                    batchHT.Add(batchHTKey, batch);
                                }
                            }
                        }                        
                    }
                    // The scale is fetched before SumKg changes. The subtraction happens only
                    // after the database call succeeded.
                    Scale scale = (Scale)ScaleHolder.Instance.getScale(mixesBatch.ScaleId).EntityObject;
                    mixesBatch.SumKg = mixesBatch.SumKg - shovedOutOnPipeInKg;
                    // For example, SumKg 100 minus 120 kg shoved leaves -20, so the scale's
                    // current content becomes a new empty Batch. With 80 kg shoved it keeps 20 kg
                    // and its batch.
                    if (mixesBatch.SumKg < 0)
                    {                        
                        scale.ActualContentBatch = new Batch();
                    }
                    GuiHelperComponent.Instance.updateScale(scale);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                    Result resultC = new Result();
                    resultC.setResult(false, mixesBatch);
                    resultC.ErrorCode = ERROR_CODE.ERR_MODIFY_BATCHLIST;
                    return resultC;
                }
                LogToFile.Instance.logALineToFile("regNewBatchOnPipe-function succeeded.", false);
                Result result = new Result();
                // The result carries the same mixesBatch instance the caller passed in, now with
                // the reduced SumKg.
                result.setResult(true, mixesBatch);
                return result;
            }
        }
        //Update a mixes batch.
        public Result updateMixesBatch(Batch newBatch, LogEvent logEvent, PersistentProgramLineState persistentProgramLineState)
        {
            // Serialized with the other database operations so the cached batch and the stored row
            // change together.
            lock (DatabaseLock.Instance)
            {
                LogToFile.Instance.logALineToFile("updateMixesBatch-function started.", false);                
                Result result = new Result();
                Batch oldBatch = null;
                // The batch is looked up in batchHT by number and PC id. A null EntityObject means
                // it is not cached, and the method stops before touching the database.
                oldBatch = (Batch)getBatchFromBatchHT(newBatch.BatchNo, newBatch.RemotePcId).EntityObject;
                if (oldBatch == null)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.ERR_MIXES_BATCH_DOSENT_EXIST;
                    return result;
                }
                // Amount is set from SumKg before storing. After storing, SumKg is read back from
                // Amount, so the two carry the same value across the database round trip.
                newBatch.Amount = newBatch.SumKg;
                // Only persistent-program-line plants restamp the delivery date with the current
                // time on every update.
                if (thisMachine.PlantType == PLANT_TYPE.PERSISTENT_PROGRAM_LINE)
                {
                    newBatch.DeliveryDate = DateTime.Now;
                }
                ArrayList relatedTableAL = null;
                try
                {
                    relatedTableAL = updateStatement.updateMixesBatch(newBatch, logEvent, persistentProgramLineState);
                    foreach (RelatedTable relatedTable in relatedTableAL)
                    {
                        if (relatedTable.TableName.Equals("batch"))
                        {
                            // The stored batch keeps the cached composition table, because only
                            // the batch row comes back from the update.
                            newBatch = (Batch)relatedTable.ReturnObject;
                            newBatch.SumKg = newBatch.Amount;
                            newBatch.BatchConsistOfHT = oldBatch.BatchConsistOfHT;
                            // The stored values are handed to the copy helper together with the
                            // cached oldBatch and "BatchNo". It is oldBatch, not the stored
                            // object, that the method returns.
                            BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newBatch, oldBatch, "BatchNo");
                            GuiHelperComponent.Instance.updateScale((Scale)ScaleHolder.Instance.getScale(newBatch.ScaleId).EntityObject);
                        }
                        // Log events are handled only when the caller supplied one.
                        if (relatedTable.TableName.Equals("LogEvent") && logEvent != null)
                        {
                            LogEventHolder.Instance.addNewLogEvent((LogEvent)relatedTable.ReturnObject);
                            GuiHelperComponent.Instance.insertLogEvent((LogEvent)relatedTable.ReturnObject);
                        }
                        if (relatedTable.TableName.Equals("PersistentProgramLineState") &&
                            (PersistentProgramLineState)relatedTable.ReturnObject != null)
                        {
                            PersistentProgramLineStateHolder.Instance.replacePersistentProgramLineState((PersistentProgramLineState)relatedTable.ReturnObject);
                        }
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.ERR_MODIFY_BATCH;
                    return result;
                } 
                LogToFile.Instance.logALineToFile("updateMixesBatch-function succeeded.", false);
                // Returns the cached instance, so callers keep working with the object held in
                // batchHT.
                result.setResult(true, oldBatch);
                return result;
            }
        }
        //Update a mixes batch consist of.
        public Result updateMixesBatchBCO(BatchConsistOf updatedBCO,int mixesBatchId)
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                BatchConsistOf oldBatchConsistOf = null;
                Batch oldBatch = null;
                // Unlike updateMixesBatch, the lookup uses mixesBatchHT and the batch number
                // alone.
                oldBatch = (Batch)getBatchFromMixesBatchHT(mixesBatchId).EntityObject;
                if (oldBatch == null)
                {
                    result.setResult(false, null);
                    // A missing batch and a missing composition row below both report
                    // ERR_BATCH_WITHDRAWAL_SIZE_MISMATCH, so callers cannot tell the two apart.
                    result.ErrorCode = ERROR_CODE.ERR_BATCH_WITHDRAWAL_SIZE_MISMATCH;
                    return result;
                }
                // Linear scan over the cached rows. The first row with a matching Id is the one
                // that gets updated.
                foreach (BatchConsistOf bco in oldBatch.BatchConsistOfHT.Values)
                {
                    if (bco.Id == updatedBCO.Id)
                    {
                        oldBatchConsistOf = bco;
                        break;
                    }
                }
                if (oldBatchConsistOf == null)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.ERR_BATCH_WITHDRAWAL_SIZE_MISMATCH;
                    return result;
                }

                ArrayList relatedTableAL = null;
                try
                {
                    // Only the composition row is sent to the database. The batch itself is not
                    // rewritten.
                    relatedTableAL = updateStatement.updateMixesBatchBCO(updatedBCO);
                    foreach (RelatedTable relatedTable in relatedTableAL)
                    {
                        if (relatedTable.TableName.Equals("batchconsistof"))
                        {
                            updatedBCO = (BatchConsistOf)relatedTable.ReturnObject;
                            // The stored row is handed to the copy helper with the cached row and
                            // "Id". The cached row is what the method returns.
                            BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(updatedBCO, oldBatchConsistOf, "Id");
                        }
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.ERR_MODIFY_BATCH;
                    return result;
                } LogToFile.Instance.logALineToFile("updateMixesBatchBCO-function succeeded.", false);
                result.setResult(true, oldBatchConsistOf);
                return result;
            }
        }
        //Delete a batch consist of from the database.
        public Result deleteTempBatchConsistOf(long batchConsistOfId)
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                BatchConsistOf batchConsistOf = null;
                // The Hashtable indexer returns null for a missing key instead of throwing.
                batchConsistOf = (BatchConsistOf)tempBatchConsistOfHT[batchConsistOfId];
                if (batchConsistOf == null)
                {
                    // A row that is not cached is reported as success with an empty
                    // BatchConsistOf, but an error code is still set. Callers that check only the
                    // success flag treat it as already deleted.
                    result.setResult(true, new BatchConsistOf());
                    result.ErrorCode = ERROR_CODE.ERR_TEMP_BATCH_CONSIST_OF_DOSENT_EXIST;
                    return result;
                }                
                try
                {
                    // The database delete runs first. The cached row is removed only if that
                    // delete does not throw, so a failed delete leaves it cached.
                    deleteStatement.deleteTempBatchConsistOf(batchConsistOf);
                    tempBatchConsistOfHT.Remove(batchConsistOf.Id);                    
                    result.setResult(true, batchConsistOf);
                }
                catch (Exception)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.ERR_MODIFY_BATCH;
                    return result;
                }                
                return result;
            }
        }
        //Method to find the latest component batch.
        public Batch findLatestComponentBatchId(int componentBatch_ID1, int remotePCId1, int componentId1, int componentBatch_ID2, int remotePCId2, int componentId2)
        {
            // The start and end log lines are written outside the lock. Only the two lookups and
            // the comparison run while holding it.
            LogToFile.Instance.logALineToFile("START: findLatestComponentBatchId", false);
            Batch returnBatch= null;
            lock (DatabaseLock.Instance)
            {
                // Each component batch is looked up by batch id, PC id and component id. A null
                // EntityObject means no match.
                Batch batch1 = (Batch)HolderFacade_BC.Instance.getComponentBatch(componentBatch_ID1, remotePCId1, componentId1).EntityObject;
                Batch batch2 = (Batch)HolderFacade_BC.Instance.getComponentBatch(componentBatch_ID2, remotePCId2, componentId2).EntityObject;
                // If exactly one batch is found, it is returned. If neither is found, the result
                // stays null.
                if (batch1 == null && batch2 != null)
                {
                    returnBatch = batch2;
                }
                else if (batch2 == null && batch1 != null)
                {
                    returnBatch = batch1;
                }
                if (batch1 != null && batch2 != null)
                {
                    // Only the calendar dates are compared, and a tie goes to batch1. For example,
                    // batch1 delivered at 08:00 and batch2 at 17:00 on the same day returns
                    // batch1, while batch2 delivered a day later returns batch2.
                    if (batch1.DeliveryDate.Date.CompareTo(batch2.DeliveryDate.Date) == 0)
                    {
                        returnBatch = batch1;
                    }
                    if (batch1.DeliveryDate.Date.CompareTo(batch2.DeliveryDate.Date) > 0)
                    {
                        returnBatch = batch1;
                    }
                    if (batch1.DeliveryDate.Date.CompareTo(batch2.DeliveryDate.Date) < 0)
                    {
                        returnBatch = batch2;
                    }
                }
            }
            LogToFile.Instance.logALineToFile("SLUT: findLatestComponentBatchId", false);
            return returnBatch;
        }
        //Method to register recirculation.
        public Result registerRecirculation
            (int mixesBatchNo, Batch recirculationBatch,
            ArrayList batchConsistOfAL, ArrayList updatePipesAL, double lossByRecirculation,
            LogEvent logEvent, PersistentProgramLineState persistentProgramLineState)
        {
            // The whole recirculation, from building the entries to updating the holders, runs
            // under the database lock.
            lock (DatabaseLock.Instance)
            {
                ArrayList insertLogBatchAL = new ArrayList();
                ArrayList insertBatchConsistOfAL = new ArrayList();
                ArrayList updateLogBatchAL = new ArrayList();
                try
                {
                    // The new batch is stamped with the current time, this machine's id and a
                    // freshly generated supplier batch number before any amounts are derived.
                    recirculationBatch.DeliveryDate = DateTime.Now;
                    recirculationBatch.RemotePcId = thisMachine.Id;
                    recirculationBatch.SupplierBatchNo = Connection.Instance.generateIdNo("batch_supplierbatchno").ToString();
                    IDictionaryEnumerator batchConsistOfIDEnum = recirculationBatch.BatchConsistOfHT.GetEnumerator();
                    while (batchConsistOfIDEnum.MoveNext())
                    {
                        BatchConsistOf tempBatchConsistOf = (BatchConsistOf)batchConsistOfIDEnum.Value;
                        // Composition amounts are rescaled from the old total Amount to the
                        // weighed SumKg. For example, Amount 200, SumKg 150 and a component of 50
                        // give 150*(50/200) = 37.5. An Amount of 0 zeroes every component, which
                        // also avoids dividing by zero.
                        if (recirculationBatch.Amount == 0)
                            tempBatchConsistOf.ComponentAmount = 0;
                        else
                        {
                            tempBatchConsistOf.ComponentAmount =
                                recirculationBatch.SumKg*(tempBatchConsistOf.ComponentAmount/recirculationBatch.Amount);
                        }
                    }
                    // Amount stays 0 when it was 0. Otherwise it becomes SumKg, matching the
                    // rescaled rows.
                    if (recirculationBatch.Amount != 0)
                        recirculationBatch.Amount = recirculationBatch.SumKg; 
                    //Registrer tap af det recirkulerede batch. Registreres som type 5
                    //Kilden (fromBatch) modtager det registrerede antal negativt
                    LogBatch fromLogBatch = new LogBatch();
                    fromLogBatch.DatoTid = DateTime.Now;
                    fromLogBatch.Type = LOG_BATCH_TYPE.RECIRCULATION;
                    fromLogBatch.Status = LOG_BATCH_STATUS.FROM_BATCH;
                    // The same SumKg is booked twice: negative against the old mixed batch and
                    // positive against the new batch. For example, 150 kg gives -150 and +150.
                    fromLogBatch.ActualAmount = -recirculationBatch.SumKg;
                    fromLogBatch.Description = "Recirculation";
                    fromLogBatch.FK_Scale_ID = recirculationBatch.ScaleId;
                    fromLogBatch.FK_ToBatch_ID = mixesBatchNo;
                    fromLogBatch.BatchPcid = recirculationBatch.RemotePcId;
                    insertLogBatchAL.Add(fromLogBatch);
                    //Destinationen (toBatch) modtager det registrerede antal positivt
                    LogBatch toLogBatch = new LogBatch();
                    toLogBatch.DatoTid = DateTime.Now;
                    toLogBatch.Type = LOG_BATCH_TYPE.RECIRCULATION;
                    toLogBatch.Status = LOG_BATCH_STATUS.TO_BATCH;
                    toLogBatch.ActualAmount = recirculationBatch.SumKg;
                    toLogBatch.Description = "Recirculation";
                    toLogBatch.FK_Scale_ID = recirculationBatch.ScaleId;
                    toLogBatch.FK_ToBatch_ID = recirculationBatch.BatchNo;
                    toLogBatch.BatchPcid = recirculationBatch.RemotePcId;
                    insertLogBatchAL.Add(toLogBatch);
                    //Registrer tap som type 6
                    LogBatch logBatch = new LogBatch();
                    logBatch.DatoTid = DateTime.Now;
                    logBatch.Type = LOG_BATCH_TYPE.LOSS_GAIN_BY_RECIRCULATION;
                    logBatch.Status = LOG_BATCH_STATUS.TO_BATCH;                    
                    // Loss or gain is stored with its sign as given, with TO_BATCH status.
                    logBatch.ActualAmount = lossByRecirculation;
                    logBatch.Description = "Loss or gain by Recirculation";
                    logBatch.FK_Scale_ID = recirculationBatch.ScaleId;
                    logBatch.FK_ToBatch_ID = recirculationBatch.BatchNo;
                    logBatch.BatchPcid = recirculationBatch.RemotePcId;
                    insertLogBatchAL.Add(logBatch);
                    //Find all LogBatcher knyttet til det recirkulerede batch. Disse opdateres så Scalen undtages.
                    Hashtable logBatchHT = LogBatchHolder.Instance.findLogBatchObj(recirculationBatch.ScaleId, mixesBatchNo, recirculationBatch.RemotePcId);
                    IDictionaryEnumerator logBatchIDEnum = logBatchHT.GetEnumerator();
                    while (logBatchIDEnum.MoveNext())
                    {
                        updateLogBatchAL.Add(logBatchIDEnum.Value);
                    }
                    //Tilføj eventuelt nye Coat til det recirkulerede batch that må og skal være i buildupAmount!!!!
                    foreach (BatchConsistOf bco in batchConsistOfAL)
                    {
                        // New rows add to the total. For example, 150 plus added rows of 20 and 10
                        // gives an Amount of 180.
                        recirculationBatch.Amount += bco.ComponentAmount;
                    }
                    //Find mængden af de nye komponenter vha af den faktiske mængde kg om tilsætes.
                    Hashtable updateBatchConsistOfHT = new Hashtable();
                    // Create temp HT to keep total amount that should be recirculated
                    for (int i = 0; i < batchConsistOfAL.Count; i++)
                    {
                        // Clones keep the caller's rows unchanged. A duplicate Id makes
                        // Hashtable.Add throw, which ends in ERR_INTERNAL_DATA_MODULE.
                        updateBatchConsistOfHT.Add(((BatchConsistOf)batchConsistOfAL[i]).Id, ((BatchConsistOf)batchConsistOfAL[i]).clone());
                    }
                    // New rows whose component is already in the batch are merged into the
                    // existing row and dropped from the insert table. For example, an existing
                    // component at 37.5 plus a new row of 20 for the same component becomes 57.5
                    // and is not inserted.
                    foreach (BatchConsistOf bco in batchConsistOfAL)
                    {                        
                        BatchConsistOf oldBatchConsistOf = (BatchConsistOf)updateBatchConsistOfHT[bco.Id];
                        IDictionaryEnumerator bcoIDEnum = recirculationBatch.BatchConsistOfHT.GetEnumerator();
                        while (bcoIDEnum.MoveNext())
                        {
                            BatchConsistOf minimodel = (BatchConsistOf)bcoIDEnum.Value;
                            if (oldBatchConsistOf.FK_Component_ID.Equals(minimodel.FK_Component_ID))
                            {
                                minimodel.ComponentAmount += oldBatchConsistOf.ComponentAmount;
                                updateBatchConsistOfHT.Remove(oldBatchConsistOf.Id);
                            }
                        }
                    }
                    //Nyoprettede komponeter (i form af nye minimodeller) af det recirkulerede batch.
                    IDictionaryEnumerator newBcoEnum = updateBatchConsistOfHT.GetEnumerator();
                    // Whatever clones remain have components the batch did not contain yet, so
                    // they are inserted as new composition rows.
                    while (newBcoEnum.MoveNext())
                    {
                        insertBatchConsistOfAL.Add(((BatchConsistOf)newBcoEnum.Value));
                    }
                    
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                    Result result = new Result();
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.ERR_INTERNAL_DATA_MODULE;
                    return result;
                }
                //Registrer recirculation i databasen
                ArrayList relatedTableAL = null;
                try
                {
                    // One call stores the batch, the log entries, the composition rows, the pipes
                    // and the event. The loop below applies each returned part to memory.
                    relatedTableAL = insertStatement.registerRecirculation(recirculationBatch, insertLogBatchAL, updateLogBatchAL, insertBatchConsistOfAL, updatePipesAL, logEvent, persistentProgramLineState);
                    foreach (RelatedTable relatedTable in relatedTableAL)
                    {
                        if (relatedTable.TableName.Equals("batch"))
                        {
                            recirculationBatch = (Batch)relatedTable.ReturnObject;
                            // The loss or gain is added to the stored batch's SumKg only in
                            // memory, after storing. For example, 150 + (-5) = 145.
                            recirculationBatch.SumKg += lossByRecirculation;
                            string batchHTKey = recirculationBatch.BatchNo + "," + recirculationBatch.RemotePcId;
                            // Both tables use Add, which throws if the number or key is already
                            // present. That case ends in ERR_MODIFY_BATCH.
                            batchHT.Add(batchHTKey, recirculationBatch);
                            mixesBatchHT.Add(recirculationBatch.BatchNo, recirculationBatch);
                            Scale scale = (Scale)ScaleHolder.Instance.getScale(recirculationBatch.ScaleId).EntityObject;
                            // The scale's current content switches to the recirculated batch.
                            scale.ActualContentBatch = recirculationBatch;
                            GuiHelperComponent.Instance.updateScale(scale);

                        }
                        if (relatedTable.TableName.Equals("insertLogBatchAL"))
                        {
                            insertLogBatchAL = (ArrayList)relatedTable.ReturnObject;
                            foreach (LogBatch logBatch in insertLogBatchAL)
                            {
                                LogBatchHolder.Instance.addNewLogBatch(logBatch);
                            }
                        }
                        if (relatedTable.TableName.Equals("updatePipesAL"))
                        {
                            updatePipesAL = (ArrayList)relatedTable.ReturnObject;
                            for (int i = 0; i < updatePipesAL.Count; i++)
                            {
                                Pipe aPipe = (Pipe)updatePipesAL[i];
                                // The instance returned by PipeHolder, not the one from the
                                // statement, is what the GUI shows.
                                aPipe = (Pipe)PipeHolder.Instance.replacePipe(aPipe).EntityObject;
                                GuiHelperComponent.Instance.updatePipe(aPipe);
                            }
                        }
                        if (relatedTable.TableName.Equals("updateLogBatchAL"))
                        {
                            // The entries sent as updates come back here and are removed from
                            // LogBatchHolder.
                            updateLogBatchAL = (ArrayList)relatedTable.ReturnObject;
                            foreach (LogBatch logBatch in updateLogBatchAL)
                            {
                                LogBatchHolder.Instance.removeLogBatch(logBatch);
                            }
                        }
                        if (relatedTable.TableName.Equals("LogEvent"))
                        {
                            LogEventHolder.Instance.addNewLogEvent((LogEvent)relatedTable.ReturnObject);
                            GuiHelperComponent.Instance.insertLogEvent((LogEvent)relatedTable.ReturnObject);
                        }
                        if (relatedTable.TableName.Equals("PersistentProgramLineState"))
                        {
                            PersistentProgramLineStateHolder.Instance.replacePersistentProgramLineState((PersistentProgramLineState)relatedTable.ReturnObject);
                        }
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                    Result result = new Result();
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.ERR_MODIFY_BATCH;
                    return result;
                }
                LogToFile.Instance.logALineToFile("registerRecirculation-function succeeded.", false);
                Result resultR = new Result();
                // Returns the stored batch with its adjusted SumKg, not the object the caller
                // passed in.
                resultR.setResult(true, recirculationBatch);
                return resultR;
            }
        }
        //Method to register loss or gain on batch.
        public Result registerLossOrGainOnBatch(Batch batch, double lossOrGainFromBatch, LogEvent logEvent, PersistentProgramLineState persistentProgramLineState)
        {
            lock (DatabaseLock.Instance)
            {
                // Created outside the try so the insert step below can use it.
                LogBatch lossOrGainEntry = new LogBatch();
                try
                {
                    //Registrer tap som type 7
                    lossOrGainEntry.DatoTid = DateTime.Now;
                    lossOrGainEntry.Type = LOG_BATCH_TYPE.LOSS_GAIN_ON_BATCH;
                    lossOrGainEntry.Status = LOG_BATCH_STATUS.TO_BATCH;
                    // The sign carries the meaning. For example, -2.5 records a 2.5 kg loss and
                    // 2.5 records a gain.
                    lossOrGainEntry.ActualAmount = lossOrGainFromBatch;
                    lossOrGainEntry.Description = "Loss or gain On Batch " + batch.BatchNo;
                    lossOrGainEntry.FK_Scale_ID = batch.ScaleId;
                    lossOrGainEntry.FK_ToBatch_ID = batch.BatchNo;
                    lossOrGainEntry.BatchPcid = batch.RemotePcId;
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                    Result resultC = new Result();
                    resultC.setResult(false, null);
                    resultC.ErrorCode = ERROR_CODE.ERR_INTERNAL_DATA_MODULE;
                    return resultC;
                }
                ArrayList relatedTableAL = null;
                try
                {
                    // The log entry, the event and the line state are stored in one call, and the
                    // returned objects replace the local ones.
                    relatedTableAL = insertStatement.registerLossOnBatch(lossOrGainEntry, logEvent, persistentProgramLineState);
                    foreach (RelatedTable relatedTable in relatedTableAL)
                    {
                        if (relatedTable.TableName.Equals("insertLogBatch"))
                        {
                            lossOrGainEntry = (LogBatch)relatedTable.ReturnObject;
                            LogBatchHolder.Instance.addNewLogBatch(lossOrGainEntry);
                        }
                        if (relatedTable.TableName.Equals("LogEvent"))
                        {
                            LogEventHolder.Instance.addNewLogEvent((LogEvent)relatedTable.ReturnObject);
                            GuiHelperComponent.Instance.insertLogEvent((LogEvent)relatedTable.ReturnObject);
                        }
                        if (relatedTable.TableName.Equals("PersistentProgramLineState") &&
                            (PersistentProgramLineState)relatedTable.ReturnObject != null)
                        {
                            PersistentProgramLineStateHolder.Instance.replacePersistentProgramLineState((PersistentProgramLineState)relatedTable.ReturnObject);
                        }
                    }
                    // SumKg changes only after storing succeeded. For example, 100 + (-2.5) =
                    // 97.5, and the scale display is then refreshed.
                    batch.SumKg += lossOrGainFromBatch;
                    GuiHelperComponent.Instance.updateScale((Scale)ScaleHolder.Instance.getScale(batch.ScaleId).EntityObject);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                    Result result = new Result();
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.ERR_MODIFY_BATCH;
                    return result;
                }
                LogToFile.Instance.logALineToFile("registerLossOnBatch-function succeeded.", false);
                Result resultR = new Result();
                // Returns the caller's own batch instance with its updated SumKg.
                resultR.setResult(true, batch);
                return resultR;
            }
        }
    }
}

/*
 * Keeps an in-memory table of log batches, loaded from the database and keyed by Tid, and answers
 * lookups and weight sums from it. loadLogBatch fills the table and fills in missing PC ids from
 * the batch table. It also resolves two active log batches on one scale by saving the older group
 * as NOT_ACTIVE and loading again. Callers then add or remove entries and query by scale, silo,
 * batch number and PC id. Most methods lock DatabaseLock.Instance, so one thread at a time reads
 * or writes the table or the database through this holder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
    public class LogBatchHolder {

        /// <summary>
        /// Created on first read of Instance and reused afterwards.
        /// </summary>
        private static LogBatchHolder instance;
        /// <summary>
        /// Statement helpers used for loading, updating and deleting log batch rows.
        /// </summary>
        private LoadStatements loadStatement = new LoadStatements();
        private InsertStatements insertStatement = new InsertStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private DeleteStatements deleteStatement = new DeleteStatements();
        /// <summary>
        /// Cache of LogBatch objects keyed by Tid; loadLogBatch replaces the whole table.
        /// </summary>
        private Hashtable LogBatchHT = new Hashtable();
        /// <summary>
        /// Read once, when the single instance is constructed.
        /// </summary>
        private ProcessController thisMachine = ProcessControllerHolder.Instance.ThisMachine;


        private LogBatchHolder() {
        }

        /// <summary>
        /// Lazy singleton: the first get builds the holder, and later gets return that same object.
        /// </summary>
        public static LogBatchHolder Instance {
            get {
                if (instance == null) {
                    instance = new LogBatchHolder();
                }
                return instance;
            }
        }

        public bool loadLogBatch() {
            // C# lock is reentrant, so the recursive call further down and the call from
            // cleanupLogBatch can take this lock again on the same thread.
            lock (DatabaseLock.Instance) {
                try {
                    // The table is replaced before any checks run, so a later exception still
                    // leaves this new data in place.
                    LogBatchHT = loadStatement.loadAllLogBatch();
                    Hashtable AllBatchHt = loadStatement.loadAllBatches();  // only for setting the PCID in the logBatchHt...

                    //Bridge between logBatches and batches, to set BatchPcid in the logbatches.
                    //Needed for batches sent from remote satellite, because before sending we set BatchPcid = 0 to make it fit DB.
                    //Remark: Hold properNames for properties in sync with properNames in LogBatch.cs!



                    foreach (LogBatch logbatch in LogBatchHT.Values) {
                        // Only entries with BatchPcid 0 are filled in. A batch matches if its
                        // BatchNo equals either FK_ToBatch_ID or FK_Batch_ID. If several batches
                        // match, the last one in Hashtable enumeration order sets the value.
                        if (logbatch.BatchPcid == 0) {
                            foreach (Batch b in AllBatchHt.Values) {
                                if ((logbatch.FK_ToBatch_ID == b.BatchNo) || (logbatch.FK_Batch_ID == b.BatchNo)) {
                                    logbatch.BatchPcid = b.RemotePcId;
                                }
                            }
                        }
                    }


                    
                    // Placeholder only; it is replaced by findOldestLogBatch before use.
                    LogBatch oldestLogBatch = new LogBatch();
                    // Copying into a SortedList orders the entries by Tid key, so the pair scan
                    // below visits them in a fixed order rather than hash order.
                    SortedList SortedLogBatchHT = new SortedList();

                    foreach (DictionaryEntry de in LogBatchHT) {
                        SortedLogBatchHT.Add(de.Key, de.Value);
                    }


                    // Pairwise scan over all entries with a scale id above 0. An entry paired with
                    // itself never triggers, because its FK_ToBatch_ID is equal to its own.
                    foreach (LogBatch logBatch in SortedLogBatchHT.Values) {
                        if (logBatch.FK_Scale_ID > 0) {
                            foreach (LogBatch logBatch2 in SortedLogBatchHT.Values) {
                                if (logBatch.FK_Scale_ID == logBatch2.FK_Scale_ID) {
                                    // A conflict means two ACTIVE entries on the same scale that
                                    // point to different mix batches.
                                    if (logBatch.Status.Equals(LOG_BATCH_STATUS.LOG_BATCH_STATUS_ACTIVE) &&
                                        logBatch2.Status.Equals(LOG_BATCH_STATUS.LOG_BATCH_STATUS_ACTIVE) &&
                                        logBatch.FK_ToBatch_ID != logBatch2.FK_ToBatch_ID) {
                                        // Picks the entry with the smaller Tid, and on a tie the
                                        // first argument.
                                        oldestLogBatch = findOldestLogBatch(logBatch, logBatch2);
                                        //Remember: when setting  oldestLogBatch = newestLogBatch, to delete the oldest active batch, the LogToFile will show that the reference to the 
                                        //the oldest is destroyed........ (Same object.....)
                                        
                                        LogToFile.Instance.logALineToFile("Batch: "+oldestLogBatch.FK_ToBatch_ID + " are done NOT_ACTIVE", true);
                                        LogToFile.Instance.logALineToFile("WARNING: two active batches on the same scale with diff. To_batch...", true);
                                        
                                        //Set oldest batch and its ComponentBatches NOT_ACTIVE, and save them.
                                        //It should not give any harm in the database.....

                                        Hashtable HT = null;
                                        
                                        // With FK_ToBatch_ID 0, findLogBatchObj would return
                                        // nothing because it needs batchNo > 0. The InclBatchZero
                                        // variant accepts 0, so those entries are still gathered.
                                        if (oldestLogBatch.FK_ToBatch_ID > 0) {
                                            HT = findLogBatchObj(oldestLogBatch.FK_Scale_ID, oldestLogBatch.FK_ToBatch_ID,oldestLogBatch.BatchPcid);
                                        } else {
                                            HT = findLogBatchObjInclBatchZero(oldestLogBatch.FK_Scale_ID, oldestLogBatch.FK_ToBatch_ID,oldestLogBatch.BatchPcid);
                                        }
                                                       
                                        
                                        // HT holds clones, so this changes only the database rows;
                                        // the cached originals stay ACTIVE until the reload below
                                        // replaces the table.
                                        foreach (LogBatch logbatch in HT.Values) {
                                            logbatch.Status = LOG_BATCH_STATUS.LOG_BATCH_STATUS_NOT_ACTIVE;
                                            updateStatement.updateLogBatch(logbatch);
                                        }

                                        LogToFile.Instance.logALineToFile("Load LogBatchHolder startes forfra.", true);
                                        // Starts again from the database, which now holds
                                        // NOT_ACTIVE for the older group, so each pass can find
                                        // any further conflict. The result of the final pass is
                                        // returned.
                                        return loadLogBatch();  //function ends here.... Another load is done in this function...
                                    }
                                }
                            }
                        }
                    }

                    return true;

                } catch (Exception e) {
                    // Any exception during load or repair gives false.
                    return false;
                }
            }
        }



        private LogBatch findOldestLogBatch(LogBatch logBatch1, LogBatch logBatch2) {
            // A CompareTo result above 0 means logBatch1 is later. For example, Tids 5 and 3
            // return the entry with 3.
            if (logBatch1.Tid.CompareTo(logBatch2.Tid) > 0){   //return logbatch with the earliest Tid
                return logBatch2;
            }
            return logBatch1;
        }

        public Result getAllLogBatchHT() {
            Result result = new Result();

            // This locks the table's SyncRoot and not DatabaseLock. Hashtable.Clone is a shallow
            // copy, so callers get a new table that holds the same LogBatch objects.
            lock (LogBatchHT.SyncRoot) {
                result.setResult(true, LogBatchHT.Clone());
            }

            return result;
        }

        

        public Result FDB_getLogBatches(DateTime fromDate, DateTime toDate) {
            Result result = new Result();
            lock (DatabaseLock.Instance) {

                try {
                    Hashtable logbatches = new Hashtable();

                    // Reads from the database, not from the cache, so entries outside LogBatchHT,
                    // such as inactive ones, can also be returned.
                    Hashtable allLogbatches = loadStatement.loadRetrievalLogBatch();

                    foreach (LogBatch l in allLogbatches.Values) {

                        // Both bounds are inclusive. With fromDate ticks 100 and toDate ticks 200,
                        // DatoTid ticks of 100 and 200 are both kept.
                        if (l.DatoTid.Ticks >= fromDate.Ticks && l.DatoTid.Ticks <= toDate.Ticks) {
                            // A repeated Tid makes Add throw, and that is reported as the
                            // connection error below.
                            logbatches.Add(l.Tid, l);
                        }
                    }
                    result.setResult(true, logbatches);
                } catch (Exception e) {
                    result.setResult(false, null);
                    // Every exception maps to CONNECTIONPROB, whatever its cause.
                    result.ErrorCode = ERROR_CODE.CONNECTIONPROB;
                    return result;
                }
            }
            return result;
        }


        public void addNewLogBatch(LogBatch newLogBatch) {
            lock (DatabaseLock.Instance) {
                try {
                    // Only ACTIVE batches enter the cache; any other status is ignored without an
                    // error.
                    if (newLogBatch.Status.Equals(LOG_BATCH_STATUS.LOG_BATCH_STATUS_ACTIVE)) {
                        // A Tid already in the table makes Add throw ArgumentException. It is
                        // rethrown as a plain Exception carrying only the message.
                        LogBatchHT.Add(newLogBatch.Tid, newLogBatch);
                    }

                } catch (Exception e) {
                    throw new Exception(e.Message);
                }
            }
        }

        public void removeLogBatch(LogBatch logBatch) {
            lock (DatabaseLock.Instance) {
                try {
                    // Hashtable.Remove does nothing for a missing key, so the log line is written
                    // either way.
                    LogBatchHT.Remove(logBatch.Tid);

                    LogToFile.Instance.logALineToFile("Removing LogBatch " + logBatch.Tid + ", with reference to batchno " + logBatch.FK_Batch_ID + " on silo " + logBatch.FK_IfSilo_ID, true);
                } catch (Exception e) {
                    throw new Exception(e.Message);
                }
            }
        }


        /// <summary>
        /// Sums ActualAmount for cached entries on the given scale with FK_ToBatch_ID equal to
        /// batchNo and a matching BatchPcid. For example, matches of 10.5 and 4.5 give 15. No match
        /// gives 0.
        /// </summary>
        public double getSumKgOnMixesBatch(int scaleId, int batchNo, int remotePcId) {
            lock (DatabaseLock.Instance) {
                double result = 0;

                LogBatch logBatch = null;

                try {
                    IDictionaryEnumerator iDictionaryEnumerator = LogBatchHT.GetEnumerator();



                    while (iDictionaryEnumerator.MoveNext()) {
                        logBatch = (LogBatch)iDictionaryEnumerator.Value;
                        if (logBatch.FK_Scale_ID.Equals(scaleId) && (logBatch.BatchPcid == remotePcId)) {
                            if (logBatch.FK_ToBatch_ID.Equals(batchNo)) {
                                result += logBatch.ActualAmount;
                            }
                        }

                    }

                } catch (Exception e) {
                    // -1 marks a failure, which keeps it apart from a genuine sum of 0.
                    return -1;
                }
           
                return result;
            }
        }


        /// <summary>
        /// Same summing as getSumKgOnMixesBatch, but matched on silo, FK_Batch_ID and PC id instead
        /// of scale and FK_ToBatch_ID.
        /// </summary>
        public double getSumKgOnComponentBatch(int batchId, int siloId, int remotePcid) {
            lock (DatabaseLock.Instance) {
                double result = 0;

                LogBatch logBatch = null;

                try {
                    IDictionaryEnumerator iDictionaryEnumerator = LogBatchHT.GetEnumerator();

                    while (iDictionaryEnumerator.MoveNext()) {
                        logBatch = (LogBatch)iDictionaryEnumerator.Value;                        
                        if (logBatch.FK_IfSilo_ID.Equals(siloId)) {
                            if (logBatch.FK_Batch_ID.Equals(batchId) && (logBatch.BatchPcid == remotePcid)) {
                                result += logBatch.ActualAmount;
                            }
                        }
                    }

                } catch (Exception e) {
                    return -1;
                }
            
                return result;
            }
        }


        public Result getBatchContensOfScale(int scaleId){
            lock (DatabaseLock.Instance) {
                Result result = new Result();

                Batch batch = new Batch();
                batch.ScaleId = scaleId;

                try {
                    //Find the active batch with specified FK_Scale_ID.

                    if (scaleId == 0) {
                        // Scale 0 succeeds at once with an empty Batch whose ScaleId is 0.
                        result.setResult(true, batch);
                        return result;
                    }

                    IDictionaryEnumerator ide = LogBatchHT.GetEnumerator();

                    LogBatch logBatch = null;
                    while (ide.MoveNext()) {
                        logBatch = (LogBatch)ide.Value;
                        // The first cached entry on this scale is used, in Hashtable order,
                        // whatever its status. Its FK_ToBatch_ID is resolved through BatchHolder.
                        if (logBatch.FK_Scale_ID.Equals(scaleId)) {
                            result = BatchHolder.Instance.getBatchFromMixesBatchHT(logBatch.FK_ToBatch_ID);

                            if (!result.Succeed) {
                                LogToFile.Instance.logALineToFile("ERROR: a LogBatch with status ACTIVE on scale: " + logBatch.FK_Scale_ID + " has a invalid FK_ToBatch_ID : " + logBatch.FK_ToBatch_ID, true);
                                // The failure still carries the empty Batch with ScaleId set, not
                                // the lookup's own object.
                                result.setResult(false, batch);
                                return result;
                            } else { //only batch found.
                                batch = (Batch)result.EntityObject;
                            }
                            break;
                        }

                    }
                } catch (Exception e) {
                    // On an exception the caller receives null, not a failed Result.
                    return null;
                }
                // With no entry on this scale, this gives success with the empty Batch.
                result.setResult(true, batch);
                return result;
            }
        }

        public bool ifBatchIsActive(int siloId, int batchNo) {
            lock (DatabaseLock.Instance) {
                try {
                    IDictionaryEnumerator ide = LogBatchHT.GetEnumerator();

                    while (ide.MoveNext()) {
                        LogBatch logBatch = (LogBatch)ide.Value;
                        // True only for an entry with this silo and batch number whose status is
                        // ACTIVE; a match in any other status is passed over.
                        if (logBatch.FK_IfSilo_ID.Equals(siloId)) {
                            if (logBatch.FK_Batch_ID.Equals(batchNo) && logBatch.Status.Equals(LOG_BATCH_STATUS.LOG_BATCH_STATUS_ACTIVE)) {
                                return true;
                            }
                        }
                    }

                } catch (Exception e) {
                    // An exception reads the same as "not active".
                    return false;
                }

            }

            return false;
        }


        //Find the LogBatches with specified FK_Batch_ID, returned as NOT_ACTIVE copies.
        public Hashtable findLogBatchObj(int batchNo, int remotePcId) {
            // Returns clones of all cached entries with this FK_Batch_ID and PC id, with
            // NOT_ACTIVE set on each copy. The cache itself is untouched. Returns null on an
            // exception.
            lock (DatabaseLock.Instance) {
                Hashtable result = new Hashtable();

                try {


                    IDictionaryEnumerator ide = LogBatchHT.GetEnumerator();


                    while (ide.MoveNext()) {
                        LogBatch logBatch = (LogBatch)ide.Value;

                        if (logBatch.FK_Batch_ID.Equals(batchNo) && (logBatch.BatchPcid == remotePcId) ) {
                            LogBatch tmpLogBatch = logBatch.clone();
                            tmpLogBatch.Status = LOG_BATCH_STATUS.LOG_BATCH_STATUS_NOT_ACTIVE;
                            result.Add(tmpLogBatch.Tid, tmpLogBatch);
                        }
                    }

                } catch (Exception e) {
                    return null;
                }
                return result;
            }
        }


        public Hashtable findLogBatchObj(int scaleId, int batchNo, int remotePcId) {
            lock (DatabaseLock.Instance) {
                Hashtable result = new Hashtable();

                try {
                    // Needs scaleId > 0 and batchNo > 0; otherwise the result is an empty table,
                    // not null.
                    if (scaleId > 0 && batchNo > 0) {
                        IDictionaryEnumerator ide = LogBatchHT.GetEnumerator();


                        while (ide.MoveNext()) {
                            LogBatch logBatch = (LogBatch)ide.Value;

                            // Matches on FK_ToBatch_ID, the mix batch, plus scale and PC id. The
                            // returned clones are marked NOT_ACTIVE so that loadLogBatch can save
                            // them.
                            if (logBatch.FK_ToBatch_ID.Equals(batchNo)) {
                                if(logBatch.FK_Scale_ID.Equals(scaleId) && logBatch.BatchPcid == remotePcId){
                                    LogBatch tmpLogBatch = logBatch.clone();
                                    tmpLogBatch.Status = LOG_BATCH_STATUS.LOG_BATCH_STATUS_NOT_ACTIVE;
                                    result.Add(tmpLogBatch.Tid, tmpLogBatch);
                                }
                            }
                        }
                    }
                } catch (Exception e) {
                    return null;
                }
                return result;
            }
        }

        //This method returns logbatches including the logbatches with batchno = 0.
        public Hashtable findLogBatchObjInclBatchZero(int scaleId, int batchNo, int remotePcId) {
            // Same as the three-argument findLogBatchObj, except batchNo may be 0, so entries with
            // no mix batch can be gathered too.
            lock (DatabaseLock.Instance) {
                Hashtable result = new Hashtable();

                try {
                    if (scaleId > 0 && batchNo >= 0) {
                        IDictionaryEnumerator ide = LogBatchHT.GetEnumerator();


                        while (ide.MoveNext()) {
                            LogBatch logBatch = (LogBatch)ide.Value;

                            if (logBatch.FK_ToBatch_ID.Equals(batchNo) && logBatch.BatchPcid == remotePcId) {
                                if (logBatch.FK_Scale_ID.Equals(scaleId)) {
                                    LogBatch tmpLogBatch = logBatch.clone();
                                    tmpLogBatch.Status = LOG_BATCH_STATUS.LOG_BATCH_STATUS_NOT_ACTIVE;
                                    result.Add(tmpLogBatch.Tid, tmpLogBatch);
                                }
                            }
                        }
                    }
                } catch (Exception e) {
                    return null;
                }
                return result;
            }
        }


        public bool cleanupLogBatch() {
            lock (DatabaseLock.Instance) {
                LogToFile.Instance.logALineToFile("Start of cleanupLogBatch-function.", false);

                try {

                    // Two database deletes run in this order, each chosen by a CLEANUP_LOGBATCH
                    // value, before the cache is rebuilt.
                    deleteStatement.cleanupLogBatch(CLEANUP_LOGBATCH.IF_PENBATCH);

                    deleteStatement.cleanupLogBatch(CLEANUP_LOGBATCH.ERROR);

                    // Clearing the cache first means nothing stale remains if the reload fails
                    // partway.
                    LogBatchHT.Clear();

                    // Runs inside the same reentrant lock. Its false result does not change the
                    // true returned below; only an exception leads to false.
                    loadLogBatch();

                    
                } catch (Exception e) {
                    // The stack trace is logged and false is returned; the cache may already be
                    // cleared at this point.
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                    return false;
                }
                return true;
            }
        }
    }
}

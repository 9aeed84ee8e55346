/*
 * BatchHolder keeps the batches and their component lines in memory, loaded from the database and
 * kept in step by each register method. loadBatchConsistOfs must run before loadBatches, which
 * hands the loaded lines to their batches. Every load, cleanup and register method holds
 * DatabaseLock.Instance; the get methods take no lock. Register methods build LogBatch rows first,
 * store everything through one insert statement, and feed the returned related tables to the log
 * holders and the GUI through applyRelatedTables. Held batches are changed only after that store
 * returns, so a failed store leaves the cache as it was.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The batch cache. batchHT holds every batch under "BatchNo,RemotePcId"; mixesBatchHT holds
    /// this machine's own batches (numbered here) under BatchNo; tempBatchConsistOfHT holds the
    /// component lines of intakes still running, keyed by Id.
    /// </summary>
    public partial class BatchHolder
    {
        private static BatchHolder instance;
        private Hashtable batchHT = new Hashtable();
        private Hashtable mixesBatchHT = new Hashtable();
        /// <summary>
        /// The batch lines as loaded. loadBatches hands each line to this machine's batch named by
        /// its FK_Batch_ID.
        /// </summary>
        private Hashtable batchConsistOfHT = new Hashtable();
        private Hashtable tempBatchConsistOfHT = new Hashtable();

        private BatchHolder()
        {
        }

        public static BatchHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BatchHolder();
                }
                return instance;
            }
        }

        #region Load
        /// <summary>
        /// Replaces the whole line table. It must run before loadBatches, which reads
        /// batchConsistOfHT.
        /// </summary>
        public bool loadBatchConsistOfs()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // The reference is replaced only when the load returns. On an exception the
                    // previous table stays, and the error is logged and reported as false.
                    batchConsistOfHT = loadStatement.loadAllBatchConsistOfs();
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("loadBatchConsistOfs: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Needs the components, the log batches and the batch lines loaded. A batch drawn from a
        /// silo (SiloId above 0) keeps Amount less what its silo log rows took; a batch made on a
        /// scale keeps Amount, which is stored as its weight. Lines go to this machine's batch
        /// with their FK_Batch_ID.
        /// </summary>
        public bool loadBatches()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // Both tables are built apart and swapped in together at the end, so a load
                    // that throws part way leaves the old cache whole.
                    Hashtable newBatchHT = loadStatement.loadAllBatches();
                    Hashtable newMixesBatchHT = new Hashtable();
                    foreach (Batch batch in newBatchHT.Values)
                    {
                        // SumKg starts at the stored Amount and adds the silo log sum as it comes
                        // back. For example, Amount 1000 with a returned sum of -300 gives SumKg
                        // 700.
                        batch.SumKg = batch.Amount;
                        if (batch.SiloId > 0)
                        {
                            batch.SumKg += LogBatchHolder.Instance.getSumKgOnComponentBatch(batch.BatchNo, batch.SiloId, batch.RemotePcId);
                        }
                        if (batch.RemotePcId == thisMachine.Id)
                        {
                            // Add throws on a second batch of this machine with the same BatchNo,
                            // which aborts the whole load and keeps the old tables.
                            newMixesBatchHT.Add(batch.BatchNo, batch);
                        }
                    }
                    foreach (BatchConsistOf batchConsistOf in batchConsistOfHT.Values)
                    {
                        // Lines are looked up by BatchNo among this machine's batches only. A line
                        // whose batch belongs to another machine, or was not loaded, is skipped.
                        Batch batch = (Batch)newMixesBatchHT[batchConsistOf.FK_Batch_ID];
                        if (batch == null)
                            continue;
                        Component component = (Component)ComponentHolder.Instance.getComponent(batchConsistOf.FK_Component_ID).EntityObject;
                        // ComponentType is filled only when the component's entity comes back
                        // non-null.
                        if (component != null)
                        {
                            batchConsistOf.ComponentType = component.ComponentType;
                        }
                        // The indexer replaces a line already held under the same Id instead of
                        // adding a second one.
                        batch.BatchConsistOfHT[batchConsistOf.Id] = batchConsistOf;
                    }
                    batchHT = newBatchHT;
                    mixesBatchHT = newMixesBatchHT;
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("loadBatches: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }

        public bool loadTempBatchConsistOfs()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    tempBatchConsistOfHT = loadStatement.loadAllTempBatchConsistOfs();
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("loadTempBatchConsistOfs: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Get
        /// <summary>
        /// An unknown batch fails with a null entity.
        /// </summary>
        public Result getBatchFromBatchHT(int batchNo, int remotePcId)
        {
            // The key has the same "BatchNo,RemotePcId" form used throughout; batch 42 of pc 3 is
            // "42,3".
            return BaseEntityHolder.getFrom(batchHT, batchNo + "," + remotePcId);
        }

        public Result getBatchFromMixesBatchHT(int batchNo)
        {
            return BaseEntityHolder.getFrom(mixesBatchHT, batchNo);
        }

        /// <summary>
        /// Hands out the held table itself, not a copy, so later changes to the cache show through
        /// it.
        /// </summary>
        public Result getAllBatchesHT()
        {
            Result result = new Result();
            result.setResult(true, batchHT);
            return result;
        }
        #endregion

        #region Cache
        /// <summary>
        /// Holds a batch another holder stored, under both keys.
        /// </summary>
        public void addNewMixesBatch(Batch batch)
        {
            // The lock is a Monitor lock and is re-entrant, so the register methods can call this
            // while already holding it. The indexers overwrite a batch already held under either
            // key.
            lock (DatabaseLock.Instance)
            {
                batchHT[batch.BatchNo + "," + batch.RemotePcId] = batch;
                mixesBatchHT[batch.BatchNo] = batch;
            }
        }

        public void addTempBatchConsistOfToHT(BatchConsistOf batchConsistOf)
        {
            lock (DatabaseLock.Instance)
            {
                // A line with an Id already held replaces the older copy.
                tempBatchConsistOfHT[batchConsistOf.Id] = batchConsistOf;
            }
        }

        /// <summary>
        /// Adds to the section's per-component totals the share of amount each component of the
        /// batch had: amount times the component's part of the batch's component total. A
        /// component the section has no row for gets a new row (new id, stored with the
        /// section). Returns the table passed in.
        /// </summary>
        public object adjustComponentPerSection(double amount, Batch batch, Hashtable componentPerSectionHT, int sectionId)
        {
            // The component total is the denominator of each share. Example: amount 100 over lines
            // of 300 and 100 kg (total 400) gives shares of 75 and 25.
            double total = 0;
            foreach (BatchConsistOf batchConsistOf in batch.BatchConsistOfHT.Values)
            {
                total += batchConsistOf.ComponentAmount;
            }
            // A batch with no lines, or whose lines sum to 0, would divide by zero, so the table
            // is returned unchanged.
            if (total == 0)
                return componentPerSectionHT;
            foreach (BatchConsistOf batchConsistOf in batch.BatchConsistOfHT.Values)
            {
                double share = amount * batchConsistOf.ComponentAmount / total;
                ComponentPerSection componentPerSection = null;
                // Linear search for the section's row of this component; the first match is used.
                foreach (ComponentPerSection row in componentPerSectionHT.Values)
                {
                    if (row.FK_Component_ID == batchConsistOf.FK_Component_ID)
                    {
                        componentPerSection = row;
                        break;
                    }
                }
                if (componentPerSection == null)
                {
                    // A new row starts at amount 0 and receives its share just below. Its id comes
                    // from the "componentpersection" sequence.
                    componentPerSection = new ComponentPerSection(Connection.Instance.generateIdNo("componentpersection"), 0,
                        batchConsistOf.FK_Component_ID, sectionId, DateTime.Now);
                    componentPerSectionHT.Add(componentPerSection.Id, componentPerSection);
                }
                componentPerSection.Amount += share;
                // Every row touched is stamped with the current time.
                componentPerSection.DatoTid = DateTime.Now;
            }
            return componentPerSectionHT;
        }

        /// <summary>
        /// Empties the contents of a tank: tank index 0, 1 and 2 are scales 1, 2 and 3.
        /// </summary>
        public bool clearTankContents(int tankIndex)
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // The index is shifted by one to a scale id, so tankIndex 2 reads scale 3.
                    Scale scale = (Scale)ScaleHolder.Instance.getScale(tankIndex + 1).EntityObject;
                    // With no scale or no batch in its tank, nothing is deleted and false is
                    // returned.
                    if (scale == null || scale.ActualContentBatch == null)
                        return false;
                    deleteStatement._clearScaleBatch(scale);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("clearTankContents: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes the batches (with their lines and log rows) delivered before the cleanup
        /// cutoff that nothing uses any more: not active on a silo, not on a silo's open list,
        /// not the content of a scale or subcontainer and not on a pipe.
        /// </summary>
        public bool cleanupBatch_BatchConsistOf_LogBatch()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    DateTime cutoff = DeleteSQL_Generator.Instance.setFiveDaysAgo();
                    // inUse uses the same "BatchNo,RemotePcId" keys as batchHT, so ContainsKey
                    // below can match it directly.
                    Hashtable inUse = new Hashtable();
                    foreach (Scale scale in ((Hashtable)ScaleHolder.Instance.getAllScalesHT().EntityObject).Values)
                    {
                        markInUse(inUse, scale.ActualContentBatch);
                        markInUse(inUse, scale.SubcontainerOneBatch);
                        markInUse(inUse, scale.SubcontainerTwoBatch);
                        markInUse(inUse, scale.ScaleContainerBatch);
                        markInUse(inUse, scale.TankContainerBatch);
                    }
                    foreach (Pipe pipe in (PipeList_Adv)PipeHolder.Instance.getAllPipes().EntityObject)
                    {
                        // Pipe batch ids are taken as batches of this machine, so each is keyed
                        // with thisMachine.Id.
                        inUse[pipe.FK_BatchFlow_ID + "," + thisMachine.Id] = true;
                        inUse[pipe.FK_BatchPipe_ID + "," + thisMachine.Id] = true;
                        inUse[pipe.FK_BatchRecirkulation_ID + "," + thisMachine.Id] = true;
                    }
                    foreach (Silo silo in SiloHolder.Instance.getAllSilosHT().Values)
                    {
                        // Every batch on a silo's BatchAL list counts as in use.
                        foreach (Batch batch in silo.BatchAL)
                            markInUse(inUse, batch);
                    }
                    // Candidates are collected first because a Hashtable cannot be changed while
                    // it is being enumerated.
                    ArrayList batchesToCleanup = new ArrayList();
                    foreach (DictionaryEntry entry in batchHT)
                    {
                        Batch batch = (Batch)entry.Value;
                        // A batch is removed only when all three hold: delivered before the
                        // cutoff, not active on a silo, and not marked in use above.
                        if (batch.DeliveryDate < cutoff && !batch.ActiveOnSilo && !inUse.ContainsKey(entry.Key))
                            batchesToCleanup.Add(batch);
                    }
                    // The database rows go first. If this throws, the cache is untouched and false
                    // is returned.
                    deleteStatement.cleanupBatch_BatchConsistOf_LogBatch(batchesToCleanup, thisMachine.Id);
                    foreach (Batch batch in batchesToCleanup)
                    {
                        batchHT.Remove(batch.BatchNo + "," + batch.RemotePcId);
                        // Only this machine's batches are held in mixesBatchHT, so only those are
                        // removed from it.
                        if (batch.RemotePcId == thisMachine.Id)
                            mixesBatchHT.Remove(batch.BatchNo);
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("cleanupBatch_BatchConsistOf_LogBatch: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }

        private static void markInUse(Hashtable inUse, Batch batch)
        {
            // A scale container without a batch is null and adds nothing.
            if (batch != null)
                inUse[batch.BatchNo + "," + batch.RemotePcId] = true;
        }
        #endregion

        #region Register
        /// <summary>
        /// Stores a new batch made on a scale, numbered here, with this machine as its owner. The
        /// startWeight kg left in the tank move from the batch in the tank (contentBatch) into
        /// the new one as a log batch pair, and make up the new batch's first weight. The new
        /// batch becomes the content of its scale's tank.
        /// </summary>
        public Result insertMixesBatch(Batch newBatch, Batch contentBatch, double startWeight, LogEvent logEvent, PersistentProgramLineState persistentProgramLineState)
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                ArrayList logBatchAL = new ArrayList();
                try
                {
                    // The number is taken from the "batch" sequence before the log rows are built,
                    // because the TO_BATCH row needs it.
                    newBatch.BatchNo = Connection.Instance.generateIdNo("batch");
                    newBatch.DeliveryDate = DateTime.Now;
                    newBatch.RemotePcId = thisMachine.Id;
                    newBatch.Amount = startWeight;
                    newBatch.SumKg = startWeight;
                    // The pair is booked only for a positive rest in a stored content batch.
                    // Example: 120 kg left gives -120 FROM_BATCH on the old batch and +120
                    // TO_BATCH on the new one, both on the new batch's scale.
                    if (startWeight > 0 && contentBatch != null && contentBatch.BatchNo > 0)
                    {
                        logBatchAL.Add(newLogBatch(LOG_BATCH_TYPE.INTAKE, LOG_BATCH_STATUS.FROM_BATCH, -startWeight, "Rest in tank",
                            newBatch.ScaleId, contentBatch.BatchNo, contentBatch.RemotePcId));
                        logBatchAL.Add(newLogBatch(LOG_BATCH_TYPE.INTAKE, LOG_BATCH_STATUS.TO_BATCH, startWeight, "Rest in tank",
                            newBatch.ScaleId, newBatch.BatchNo, newBatch.RemotePcId));
                    }
                    // The batch, its log rows, the log event and the program line state are stored
                    // by one statement, which returns what was stored as related tables.
                    ArrayList relatedTables = insertStatement.insertMixesBatch(newBatch, logBatchAL, logEvent, persistentProgramLineState);
                    applyRelatedTables(relatedTables);
                    // The old batch loses the rest only when the pair was booked, e.g. SumKg 800
                    // drops to 680 after 120 kg moved.
                    if (contentBatch != null && logBatchAL.Count > 0)
                    {
                        contentBatch.SumKg -= startWeight;
                    }
                    addNewMixesBatch(newBatch);
                    Scale scale = (Scale)ScaleHolder.Instance.getScale(newBatch.ScaleId).EntityObject;
                    if (scale != null)
                    {
                        // The new batch replaces the scale's tank content in memory, and the GUI
                        // is told about the scale.
                        scale.ActualContentBatch = newBatch;
                        GuiHelperComponent.Instance.updateScale(scale);
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("insertMixesBatch: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.ERR_MODIFY_BATCHLIST;
                    return result;
                }
                result.setResult(true, newBatch);
                return result;
            }
        }

        /// <summary>
        /// Puts the intaken component lines into the batch on the scale: each line is stored as
        /// a line of mixesBatch (new id) with an INTAKE log row on the scale, the batch's weight
        /// grows by the lines and takes the mix percentages. With removeTempLines the lines'
        /// temporary copies (same Id) are deleted. logOrderId goes on the log rows.
        /// </summary>
        public Result regIntakeOnScale(ArrayList batchConsistOfAL, Batch mixesBatch, int logOrderId, LogEvent logEvent,
            PersistentProgramLineState persistentProgramLineState, int percentOfMix1, int percentOfMix2, ArrayList updatePipesAL,
            int lossOrGainKg, bool removeTempLines, Batch transferBatch)
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                ArrayList logBatchAL = new ArrayList();
                ArrayList tempLinesAL = new ArrayList();
                Batch newBatch = null;
                try
                {
                    // All changes are made on a clone, so the held batch stays as it was if
                    // building the rows or the store fails. It is updated below only after the
                    // store.
                    newBatch = mixesBatch.clone();
                    newBatch.PercentMix1 = percentOfMix1;
                    newBatch.PercentMix2 = percentOfMix2;
                    foreach (BatchConsistOf line in batchConsistOfAL)
                    {
                        // Temporary copies are cloned before the store so they can be deleted with
                        // it and dropped from the cache afterwards.
                        if (removeTempLines && tempBatchConsistOfHT[line.Id] != null)
                        {
                            tempLinesAL.Add(((BatchConsistOf)tempBatchConsistOfHT[line.Id]).clone());
                        }
                        // Example: held Amount 500, lines of 200 and 150 kg and a loss of 5 give
                        // newBatch.Amount 845.
                        newBatch.Amount += line.ComponentAmount;
                        LogBatch logBatch = newLogBatch(LOG_BATCH_TYPE.INTAKE, LOG_BATCH_STATUS.TO_BATCH, line.ComponentAmount,
                            "Intake of Component " + line.FK_Component_ID, mixesBatch.ScaleId, mixesBatch.BatchNo, mixesBatch.RemotePcId);
                        logBatch.FK_LogOrder_tID = logOrderId;
                        logBatchAL.Add(logBatch);
                    }
                    // A nonzero loss or gain changes the weight and gets its own
                    // LOSS_GAIN_ON_BATCH row.
                    if (lossOrGainKg != 0)
                    {
                        newBatch.Amount += lossOrGainKg;
                        logBatchAL.Add(newLogBatch(LOG_BATCH_TYPE.LOSS_GAIN_ON_BATCH, LOG_BATCH_STATUS.TO_BATCH, lossOrGainKg,
                            "Loss or gain On Batch " + mixesBatch.BatchNo, mixesBatch.ScaleId, mixesBatch.BatchNo, mixesBatch.RemotePcId));
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("regIntakeOnScale: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.ERR_INTERNAL_DATA_MODULE;
                    return result;
                }
                try
                {
                    // The batch, its lines, log rows, the temp lines to delete and the pipes to
                    // update are stored by one statement.
                    ArrayList relatedTables = insertStatement.regIntakeOnScale(newBatch, batchConsistOfAL, logBatchAL, tempLinesAL, updatePipesAL,
                        logEvent, persistentProgramLineState);
                    applyRelatedTables(relatedTables);
                    foreach (BatchConsistOf line in batchConsistOfAL)
                    {
                        Component component = (Component)ComponentHolder.Instance.getComponent(line.FK_Component_ID).EntityObject;
                        if (component != null)
                            line.ComponentType = component.ComponentType;
                        // The lines join the held batch only after the store, replacing any line
                        // with the same Id.
                        mixesBatch.BatchConsistOfHT[line.Id] = line;
                    }
                    foreach (BatchConsistOf tempLine in tempLinesAL)
                    {
                        // The cache drops the temporary copies the store deleted.
                        tempBatchConsistOfHT.Remove(tempLine.Id);
                    }
                    // With the example above, addedKg is 845 - 500 = 345. SumKg grows by the same
                    // 345, so kg already taken out of the batch stay deducted.
                    double addedKg = newBatch.Amount - mixesBatch.Amount;
                    mixesBatch.Amount = newBatch.Amount;
                    mixesBatch.SumKg += addedKg;
                    mixesBatch.PercentMix1 = percentOfMix1;
                    mixesBatch.PercentMix2 = percentOfMix2;
                    Scale scale = (Scale)ScaleHolder.Instance.getScale(mixesBatch.ScaleId).EntityObject;
                    if (scale != null)
                        GuiHelperComponent.Instance.updateScale(scale);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("regIntakeOnScale: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.ERR_MODIFY_BATCH;
                    return result;
                }
                result.setResult(true, mixesBatch);
                return result;
            }
        }

        /// <summary>
        /// Stores what left a mixsilo as a batch of this machine of its own (numbered here),
        /// weighing the sum of its lines, so the receiving lines can point at it.
        /// </summary>
        public Result insertVirtualComponentBatch(Batch transferBatch)
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                try
                {
                    double amount = 0;
                    // The batch weighs the sum of its lines, e.g. 40 and 60 kg give 100. A batch
                    // with no lines gets 0.
                    foreach (BatchConsistOf line in transferBatch.BatchConsistOfHT.Values)
                    {
                        amount += line.ComponentAmount;
                    }
                    transferBatch.BatchNo = Connection.Instance.generateIdNo("batch");
                    transferBatch.DeliveryDate = DateTime.Now;
                    transferBatch.RemotePcId = thisMachine.Id;
                    transferBatch.Amount = amount;
                    transferBatch.SumKg = amount;
                    // Stored with no log rows, log event or program line state. Whatever the
                    // statement returns still goes through applyRelatedTables.
                    applyRelatedTables(insertStatement.insertMixesBatch(transferBatch, new ArrayList(), null, null));
                    addNewMixesBatch(transferBatch);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("insertVirtualComponentBatch: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.ERR_MODIFY_BATCHLIST;
                    return result;
                }
                result.setResult(true, transferBatch);
                return result;
            }
        }

        /// <summary>
        /// Books pen.DistributionQuantityKg of the batch in the scale's tank to the pen: a FEEDING
        /// row takes it off the scale's batch, a second one (with the calculated amount) gives it
        /// to the pen, the pen's section adds its share of amount, analysis values and components,
        /// and the pen as the caller prepared it is stored. The held batch loses the kg only once
        /// the store succeeded. The correction is already in the amount the caller weighed and is
        /// not booked again.
        /// </summary>
        public Result registerFeeding(Pen pen, Scale scale, LogEvent logEvent, PersistentProgramLineState persistentProgramLineState,
            double correction, int logOrderId, double calcFeedingAmount)
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                // With no batch in the tank, reading batch.BatchNo below throws. That is caught in
                // the first try and returns TRANSACTION_ERROR before anything is stored.
                Batch batch = scale.ActualContentBatch;
                double amount = pen.DistributionQuantityKg;
                ArrayList logBatchAL = new ArrayList();
                Section section = null;
                try
                {
                    // The outgoing row carries the scale id and -amount. The incoming row has
                    // scale 0, the pen's ids and the calculated amount next to the weighed one.
                    LogBatch fromScale = newLogBatch(LOG_BATCH_TYPE.FEEDING, LOG_BATCH_STATUS.DONE, -amount, "Feeding",
                        scale.Id, batch.BatchNo, batch.RemotePcId);
                    fromScale.FK_LogOrder_tID = logOrderId;
                    logBatchAL.Add(fromScale);
                    LogBatch toPen = newLogBatch(LOG_BATCH_TYPE.FEEDING, LOG_BATCH_STATUS.DONE, amount, "Feeding",
                        0, batch.BatchNo, batch.RemotePcId);
                    toPen.FK_LogOrder_tID = logOrderId;
                    toPen.FK_IfPen_ID = pen.Id;
                    toPen.FK_IfPen_tID = pen.Tid;
                    toPen.CalcFeedingAmount = calcFeedingAmount;
                    logBatchAL.Add(toPen);
                    pen.RetDatoTid = DateTime.Now;

                    if (pen.Section_Id > 0)
                    {
                        // The section is changed on a clone, so the held section changes only
                        // through setAttributes after the store. A section id with no held section
                        // throws here and returns TRANSACTION_ERROR.
                        section = ((Section)SectionHolder.Instance.getSection(pen.Section_Id).EntityObject).clone();
                        section.RetDatoTid = DateTime.Now;
                        section.SumAmount = section.SumAmount + amount;
                        // Dry matter and raw protein are taken as percent of amount and phosphorus
                        // as per thousand; energies and cost are per kg. Example: 200 kg with
                        // Ana_v_3 at 30 adds 60 to SumDrymatter.
                        section.SumDrymatter = section.SumDrymatter + ((batch.Ana_v_3 * amount) / 100);
                        section.SumEnergy1 = section.SumEnergy1 + (batch.Ana_v_1 * amount);
                        section.SumEnergy2 = section.SumEnergy2 + (batch.Ana_v_2 * amount);
                        section.SumRawProtein = section.SumRawProtein + ((batch.Ana_v_4 * amount) / 100);
                        section.SumPhosphorus = section.SumPhosphorus + ((batch.Ana_v_7 * amount) / 1000);
                        section.SumCost = section.SumCost + (batch.Price * amount);
                        section.ComponentPerSectionHT = (Hashtable)adjustComponentPerSection(amount, batch, section.ComponentPerSectionHT, section.Id);
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("registerFeeding: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.TRANSACTION_ERROR;
                    return result;
                }
                try
                {
                    ArrayList relatedTables = insertStatement.registerFeeding(pen, section, logBatchAL, logEvent, persistentProgramLineState);
                    foreach (RelatedTable relatedTable in relatedTables)
                    {
                        // A stored pen replaces the held pen and is shown in the GUI.
                        if (relatedTable.TableName.Equals("Pen"))
                        {
                            PenHolder.Instance.replacePen((Pen)relatedTable.ReturnObject);
                            GuiHelperComponent.Instance.updatePen((Pen)relatedTable.ReturnObject);
                        }
                        // A section that setAttributes refuses returns DATABASE_ERROR. This
                        // happens after the store but before applyRelatedTables and before the
                        // batch loses the kg.
                        if (relatedTable.TableName.Equals("Section") &&
                            !SectionHolder.Instance.setAttributes((Section)relatedTable.ReturnObject, pen, true))
                        {
                            result.setResult(false, null);
                            result.ErrorCode = ERROR_CODE.DATABASE_ERROR;
                            return result;
                        }
                    }
                    applyRelatedTables(relatedTables);
                    // The held batch loses the fed kg only after the store and the updates above,
                    // e.g. SumKg 900 becomes 700 after 200 kg.
                    batch.SumKg = batch.SumKg - amount;
                    // The scale is read again from ScaleHolder, so the GUI gets the held object.
                    GuiHelperComponent.Instance.updateScale((Scale)ScaleHolder.Instance.getScale(scale.Id).EntityObject);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("registerFeeding: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.DATABASE_ERROR;
                    return result;
                }
                result.setResult(true, pen);
                return result;
            }
        }

        /// <summary>
        /// The batch the row is booked on goes into FK_ToBatch_ID for both directions; the sign of
        /// actualAmount tells whether kg go in or out. Every row is stamped with the current time.
        /// </summary>
        private static LogBatch newLogBatch(LOG_BATCH_TYPE type, LOG_BATCH_STATUS status, double actualAmount, string description,
            int scaleId, int toBatchNo, int batchPcId)
        {
            LogBatch logBatch = new LogBatch();
            logBatch.DatoTid = DateTime.Now;
            logBatch.Type = type;
            logBatch.Status = status;
            logBatch.ActualAmount = actualAmount;
            logBatch.Description = description;
            logBatch.FK_Scale_ID = scaleId;
            logBatch.FK_ToBatch_ID = toBatchNo;
            logBatch.BatchPcid = batchPcId;
            return logBatch;
        }

        /// <summary>
        /// Puts what a register statement stored into the log holders and the GUI: log batches
        /// ("InsertLogBatchAL"), the log event and the program line state.
        /// </summary>
        private static void applyRelatedTables(ArrayList relatedTables)
        {
            // Each table name is checked on its own. Names not listed here, such as "Pen", are
            // left to the caller.
            foreach (RelatedTable relatedTable in relatedTables)
            {
                if (relatedTable.TableName.Equals("InsertLogBatchAL"))
                {
                    foreach (LogBatch logBatch in (ArrayList)relatedTable.ReturnObject)
                        LogBatchHolder.Instance.addNewLogBatch(logBatch);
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
        #endregion
    }
}

/*
 * Keeps one shared set of scales in memory, keyed by scale Id, together with their load-cell
 * settings. The load methods fill this state from the database while holding DatabaseLock:
 * loadScales takes each scale's batches from BatchHolder, and loadScaleComponents and
 * loadScaleValues then look up scales that loadScales put in scaleHT, so they must run after it.
 * Readers get either the held scale or a clone of it. updateScale writes to the database first and
 * then copies the new values onto the held scale. Load failures are logged and return false;
 * failed lookups and updates return a failed Result with an error code.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The scales (tanks) keyed by Id, with their components (ScaleComponentsHT, keyed by
    /// description), the logic IOs of pump, agitator and mill, the batch in the tank and in the
    /// subcontainers; and the load-cell settings keyed by scale Id.
    /// </summary>
    public class ScaleHolder
    {
        private static ScaleHolder instance;
        private LoadStatements loadStatement = new LoadStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private DeleteStatements deleteStatement = new DeleteStatements();
        /// <summary>
        /// Replaced as a whole by loadScales. loadScaleComponents, loadScaleValues and replaceScale
        /// change its entries in place, so references handed out earlier see those changes.
        /// </summary>
        private Hashtable scaleHT = new Hashtable();
        /// <summary>
        /// Keyed by scale Id and replaced as a whole by loadScaleSettings. Nothing here reads its
        /// entries; it is only handed out through getAllScaleSettingsHT.
        /// </summary>
        private Hashtable scaleSettingsHT = new Hashtable();

        private ScaleHolder()
        {
        }

        public static ScaleHolder Instance
        {
            get
            {
                // The instance is created lazily on first access, and every later call returns
                // that same object.
                if (instance == null)
                {
                    instance = new ScaleHolder();
                }
                return instance;
            }
        }

        #region Load
        /// <summary>
        /// Needs the batches loaded. A scale's tank holds its latest batch made on it (highest
        /// number among this machine's batches with its ScaleId and no silo); the subcontainers
        /// hold the batches their ids name. Missing batches are empty ones.
        /// </summary>
        public bool loadScales()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // Scales are loaded into a separate table and only swapped in after every
                    // scale is filled. An exception partway through therefore leaves the previous
                    // scaleHT untouched.
                    Hashtable newScaleHT = loadStatement.loadAllScales();
                    Hashtable batches = (Hashtable)BatchHolder.Instance.getAllBatchesHT().EntityObject;
                    // Batches with another RemotePcId are skipped, so a scale only takes batches
                    // made on this machine.
                    int thisMachineId = ProcessControllerHolder.Instance.ThisMachine.Id;
                    foreach (Scale scale in newScaleHT.Values)
                    {
                        Batch latest = null;
                        foreach (Batch batch in batches.Values)
                        {
                            // For example, if scale 2 has batches numbered 4 and 7 with SiloId 0
                            // and this machine's id, it takes batch 7. A batch with a nonzero
                            // SiloId, or one from another machine, is never chosen.
                            if (batch.ScaleId == scale.Id && batch.SiloId == 0 && batch.RemotePcId == thisMachineId &&
                                (latest == null || batch.BatchNo > latest.BatchNo))
                                latest = batch;
                        }
                        // When no batch matches, an empty Batch is used, so ActualContentBatch is
                        // never null after a successful load.
                        scale.ActualContentBatch = latest != null ? latest : new Batch();
                        scale.SubcontainerOneBatch = ownBatch(scale.SubcontainerOneBatchId);
                        scale.SubcontainerTwoBatch = ownBatch(scale.SubcontainerTwoBatchId);
                        // The two container batches keep what the database load set, and are
                        // filled with empty batches only when that was null.
                        if (scale.ScaleContainerBatch == null)
                            scale.ScaleContainerBatch = new Batch();
                        if (scale.TankContainerBatch == null)
                            scale.TankContainerBatch = new Batch();
                    }
                    // Existing references to the old scales keep pointing at the old objects after
                    // this swap.
                    scaleHT = newScaleHT;
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("loadScales: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }

        private static Batch ownBatch(int batchNo)
        {
            // When the lookup gives no entity, an empty Batch is returned. This lets a batch id of
            // no known batch end up as an empty subcontainer.
            Batch batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(batchNo).EntityObject;
            return batch != null ? batch : new Batch();
        }

        /// <summary>
        /// Needs the scales and logic IOs loaded. Each component goes in its scale's
        /// ScaleComponentsHT under its description; those driving the pump, agitator or mill
        /// also set that part's logic IO. A component of an unknown scale fails the load.
        /// </summary>
        public bool loadScaleComponents()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    foreach (ScaleComponents scaleComponent in loadStatement.loadAllScaleComponents().Values)
                    {
                        // For a component whose FK_Scale_ID is not held, scale is null and the
                        // next line throws. The catch returns false, but components already stored
                        // before that row stay in their scales.
                        Scale scale = (Scale)scaleHT[scaleComponent.FK_Scale_ID];
                        // If two components of one scale share a description, the later one
                        // overwrites the earlier.
                        scale.ScaleComponentsHT[scaleComponent.Description] = scaleComponent;
                        // A component whose logic IO cannot be found is still stored in
                        // ScaleComponentsHT, but it sets no pump, agitator or mill IO.
                        LogicIO logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(scaleComponent.FK_LogicIO_ID).EntityObject;
                        if (logicIO != null)
                            setPartLogicIO(scale, scaleComponent.Description, logicIO);
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("loadScaleComponents: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }

        private static void setPartLogicIO(Scale scale, SCALE_DESCRIPTION description, LogicIO logicIO)
        {
            // Descriptions with no case here change no part, so they are only reachable through
            // ScaleComponentsHT.
            switch (description)
            {
                case SCALE_DESCRIPTION.AGITATOR_MIDDLE_SPEED_D_OUT: scale.AgitatorObj.LogicIOSpeedMiddleOut = logicIO; break;
                case SCALE_DESCRIPTION.AGITATOR_LOW_SPEED_D_OUT: scale.AgitatorObj.LogicIOSpeedLowOut = logicIO; break;
                case SCALE_DESCRIPTION.AGITATOR_SPEED_A_OUT: scale.AgitatorObj.LogicIOSpeedFreqOut = logicIO; break;
                case SCALE_DESCRIPTION.AGITATOR_FAULT_D_IN: scale.AgitatorObj.LogicIOFailIn = logicIO; break;
                case SCALE_DESCRIPTION.FEEDPUMP_MIDDLE_SPEED_D_OUT: scale.PumpObj.LogicIOSpeedMiddleOut = logicIO; break;
                case SCALE_DESCRIPTION.FEEDPUMP_LOW_SPEED_D_OUT: scale.PumpObj.LogicIOSpeedLowOut = logicIO; break;
                case SCALE_DESCRIPTION.MILL_MIDDLE_SPEED_D_OUT: scale.MillObj.LogicIOSpeedMiddleOut = logicIO; break;
                case SCALE_DESCRIPTION.MILL_LOW_SPEED_D_OUT: scale.MillObj.LogicIOSpeedLowOut = logicIO; break;
                case SCALE_DESCRIPTION.MILL_SPEED_A_OUT: scale.MillObj.LogicIOSpeedFreqOut = logicIO; break;
                case SCALE_DESCRIPTION.MILL_CIRCULATION_FORWARD_D_OUT: scale.MillObj.LogicIOForwardOut = logicIO; break;
                case SCALE_DESCRIPTION.MILL_CIRCULATION_BACKWARD_D_OUT: scale.MillObj.LogicIOBackwardOut = logicIO; break;
                case SCALE_DESCRIPTION.MILL_FAULT_D_IN: scale.MillObj.LogicIOFailIn = logicIO; break;
            }
        }

        public bool loadScaleSettings()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // On failure the previous settings table stays in place, because the
                    // assignment never happens.
                    scaleSettingsHT = loadStatement.loadAllScaleSettings();
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("loadScaleSettings: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each scale takes the pH of its latest measurement.
        /// </summary>
        public bool loadScaleValues()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // CurrentPH ends up as the last row read for each scale. Rows whose ScaleId is
                    // not held are skipped.
                    foreach (ScaleValues scaleValues in loadStatement.loadAllScaleValues())
                    {
                        Scale scale = (Scale)scaleHT[scaleValues.ScaleId];
                        if (scale != null)
                            scale.CurrentPH = scaleValues.PhValue;
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("loadScaleValues: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Get
        /// <summary>
        /// The held scale itself; an unknown id fails with a null entity.
        /// </summary>
        public Result getScale(int scaleId)
        {
            // The held object itself is returned, so changes made through it change the scale in
            // scaleHT.
            return BaseEntityHolder.getFrom(scaleHT, scaleId);
        }

        /// <summary>
        /// A copy of the held scale, for readers that must not change it.
        /// </summary>
        public Result getReadOnlyScale(int scaleId)
        {
            Result result = getScale(scaleId);
            // Only a successful lookup is cloned; a failed one passes through with its error
            // unchanged.
            if (result.Succeed)
            {
                result.EntityObject = ((Scale)result.EntityObject).clone();
            }
            return result;
        }

        /// <summary>
        /// All scales ordered by Id, scale 0 included.
        /// </summary>
        public Result getAllScales()
        {
            Result result = new Result();
            ScaleList scales = new ScaleList();
            lock (scaleHT.SyncRoot)
            {
                // The SortedList orders entries by their Id key, so keys 3, 0 and 1 come out as 0,
                // 1, 3.
                scales.List.AddRange(new SortedList(scaleHT).Values);
            }
            result.setResult(true, scales);
            return result;
        }

        public Result getAllScalesHT()
        {
            Result result = new Result();
            // This hands out the live table, not a copy. After a later loadScales swap, the caller
            // still holds the old table.
            result.setResult(true, scaleHT);
            return result;
        }

        public Result getAllScaleSettingsHT()
        {
            Result result = new Result();
            result.setResult(true, scaleSettingsHT);
            return result;
        }

        /// <summary>
        /// The stored pH measurements of the scales, read from the database, keyed as the section
        /// values are: "scaleId,d:m:yyyy,h:m:s".
        /// </summary>
        public Result getAllScaleValuesHT()
        {
            Result result = new Result();
            Hashtable scaleValuesHT = new Hashtable();
            lock (DatabaseLock.Instance)
            {
                try
                {
                    foreach (ScaleValues scaleValues in loadStatement.loadAllScaleValues())
                    {
                        DateTime time = scaleValues.Time;
                        // The date and time fields are not zero-padded, so 9:05:07 becomes
                        // "9:5:7". Two rows of one scale in the same second get the same key, and
                        // the later one is kept.
                        scaleValuesHT[scaleValues.ScaleId + "," + time.Day + ":" + time.Month + ":" + time.Year + "," +
                            time.Hour + ":" + time.Minute + ":" + time.Second] = scaleValues;
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("getAllScaleValuesHT: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.GET_ALL_OBJECTS_ERROR;
                    return result;
                }
            }
            result.setResult(true, scaleValuesHT);
            return result;
        }

        /// <summary>
        /// The batches in the dry-feed scale (scale 1), keyed by container: the main container,
        /// one subcontainer, or all three for ALL.
        /// </summary>
        public Result getDFContentOfScale(SCALE_CONTAINER container)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                // A missing scale 1 gives OBJECT_NOT_FOUND rather than an empty table.
                Scale scale = (Scale)scaleHT[1];
                if (scale == null)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
                    return result;
                }
                Hashtable content = new Hashtable();
                // The table holds the scale's own batch objects, not copies. A container value
                // matching none of these tests yields an empty table that still counts as success.
                if (container == SCALE_CONTAINER.MAIN || container == SCALE_CONTAINER.ALL)
                    content[SCALE_CONTAINER.MAIN] = scale.ActualContentBatch;
                if (container == SCALE_CONTAINER.SUBCONTAINER_1 || container == SCALE_CONTAINER.ALL)
                    content[SCALE_CONTAINER.SUBCONTAINER_1] = scale.SubcontainerOneBatch;
                if (container == SCALE_CONTAINER.SUBCONTAINER_2 || container == SCALE_CONTAINER.ALL)
                    content[SCALE_CONTAINER.SUBCONTAINER_2] = scale.SubcontainerTwoBatch;
                result.setResult(true, content);
            }
            return result;
        }
        #endregion

        #region Change
        /// <summary>
        /// Copies a stored scale onto the held one, so references to it see the change. Returns
        /// the held scale, or fails for an unknown Id.
        /// </summary>
        public Result replaceScale(Scale newScale)
        {
            lock (DatabaseLock.Instance)
            {
                return BaseEntityHolder.replaceHeld(scaleHT, newScale.Id, newScale, "Id");
            }
        }

        public Result updateScale(Scale newScale)
        {
            lock (DatabaseLock.Instance)
            {
                // An unknown scale is rejected before any database write, so the database and the
                // holder stay in step.
                if (scaleHT[newScale.Id] == null)
                {
                    Result result = new Result();
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
                    return result;
                }
                try
                {
                    // When the database write throws, the held scale keeps its old values and the
                    // caller gets UPDATE_IN_DATABASE_AND_HOLDER_ERROR.
                    updateStatement.updateScale(newScale);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("updateScale: " + e.Message + ", " + e.StackTrace, true);
                    Result result = new Result();
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.UPDATE_IN_DATABASE_AND_HOLDER_ERROR;
                    return result;
                }
                // replaceScale takes DatabaseLock again on the same thread. C# monitors are
                // reentrant, so this does not block.
                return replaceScale(newScale);
            }
        }

        public bool cleanupScaleValues()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // The delete statement's own result is passed through; an exception is logged
                    // and turned into false.
                    return deleteStatement.cleanupScaleValues();
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("cleanupScaleValues: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
        }
        #endregion
    }
}

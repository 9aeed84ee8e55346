/*
 * Keeps an in-memory cache of feeding curves and their curve points, loads it from the database
 * and writes edits back while keeping the cache in step. loadCurvePoints must run before
 * loadCurves, because loadCurves attaches the already loaded points to their curves. Each curve
 * point object sits both in the flat curvePointHT and in its curve's own CurvePointHT, so changes
 * to one are seen through the other. Updates go through the statement objects, then the returned
 * rows are copied onto the cached instances, and log events, the GUI and subscribers are informed.
 * Every public operation holds DatabaseLock.Instance.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    using Lanrarex.Ixvario.PDBServer.BusinessComponents;
    using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
    using Lanrarex.Ixvario.PDBServer.ServiceAgents;
    using System;
    using System.Collections;

    public class CurveHolder
    {
        /// <summary>
        /// Single shared instance, created lazily by Instance.
        /// </summary>
        private static CurveHolder instance;
        private LoadStatements loadStatement = new LoadStatements();
        private InsertStatements insertStatement = new InsertStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private DeleteStatements deleteStatement = new DeleteStatements();
        /// <summary>
        /// Curves as returned by loadAllCurves, looked up here by curve id.
        /// </summary>
        private Hashtable curveHT = new Hashtable();
        /// <summary>
        /// Every curve point across all curves, looked up by the point's Id; neighbouring points
        /// are found as Id - 1 and Id + 1.
        /// </summary>
        private Hashtable curvePointHT = new Hashtable();

        private CurveHolder()
        {
        }

        /// <summary>
        /// Copies the cache into a SortedList so callers get the curves ordered by their table keys
        /// rather than in hash order. Any exception yields a failed result with READ_DB_FAILED.
        /// </summary>
        public Result getAllCurves()
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                CurveList entityObject = new CurveList();
                try
                {
                    SortedList sortList = new SortedList();

                    IDictionaryEnumerator enumerator = curveHT.GetEnumerator();
                    while(enumerator.MoveNext())
                    {
                        sortList.Add(enumerator.Key,enumerator.Value);
                    }

                    enumerator = sortList.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        entityObject.List.Add((Curve)enumerator.Value);
                    }

                    result.setResult(true, entityObject);
                }
                catch (Exception)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.READ_DB_FAILED;
                    return result;
                }

                return result;
            }
        }

        /// <summary>
        /// Builds id-to-name pairs from getAllCurves, with the id as a string, and leaves out the
        /// curve with Id 0. The lock is taken again inside getAllCurves, which is allowed because
        /// C# locks are re-entrant on the same thread.
        /// </summary>
        public Result getAllCurvesDefinitions()
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                ArrayList list = new ArrayList();
                try
                {
                    CurveList allCurves = (CurveList) getAllCurves().EntityObject;
                    IEnumerator enumerator = allCurves.List.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        Curve current = (Curve) enumerator.Current;
                        if (current.Id != 0)
                        {
                            list.Add(new DictionaryEntry(current.Id.ToString(), current.Name));
                        }
                    }
                }
                catch (Exception)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.READ_DB_FAILED;
                    return result;
                }

                result.setResult(true, list);
                return result;
            }
        }

        /// <summary>
        /// Reads only the cache. An unknown id gives a failed result with a null object and no
        /// error code set; only an exception sets UNKNOWN_ERROR.
        /// </summary>
        public Result getCurve(int curveId)
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                try
                {
                    Curve curve = (Curve) curveHT[curveId];
                    if (curve != null)
                    {
                        result.setResult(true, curve);
                        return result;
                    }
                    result.setResult(false, curve);
                }
                catch (Exception)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.UNKNOWN_ERROR;
                    return result;
                }

                return result;
            }
        }

        /// <summary>
        /// Creates the instance on first access; later calls return the same object.
        /// </summary>
        public static CurveHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CurveHolder();
                }
                return instance;
            }
        }

        /// <summary>
        /// Replaces curveHT with fresh rows and then fills each curve's point table from
        /// curvePointHT, so that table must already be loaded. Any exception, including a point
        /// whose parent curve is missing, makes the method return false.
        /// </summary>
        public bool loadCurves()
        {
            lock (DatabaseLock.Instance)
            {
                Curve curve = null;
                CurvePoint entityObject = null;
                try
                {
                    curveHT = loadStatement.loadAllCurves();

                    IDictionaryEnumerator enumerator = curvePointHT.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        entityObject = (CurvePoint) enumerator.Value;
                        // Derived fields are set here because they come from the stored mix and
                        // the previous point, not from separate columns.
                        entityObject.PercentMix2 = this.setPercentMix2(entityObject.PercentMix1);
                        entityObject.AverageIncreasePrDay = this.setAverageIncreasePrDay(entityObject);
                        curve = (Curve) curveHT[entityObject.FK_Curve_ID];
                        // Keyed by PointNo, so two points with the same PointNo on one curve make
                        // Add throw and the load fail.
                        curve.CurvePointHT.Add(entityObject.PointNo, entityObject);
                    }
                    enumerator.Reset();

                    // On side-stream plants every curve that is not frequency-fed is stored again
                    // as frequency-fed through updateCurve. A clone is passed so the cached curve
                    // is changed only by updateCurve's own copy step.
                    if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.SIDE_STREAM)
                    {
                        Curve newCurve = null;

                        enumerator = curveHT.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            curve = (Curve) enumerator.Value;
                            if (curve.FeedingType != CURVE_FEEDING_TYPE.FREQUENCY)
                            {
                                newCurve = curve.clone();
                                newCurve.FeedingType = CURVE_FEEDING_TYPE.FREQUENCY;
                                this.updateCurve(new Result(new ClientLogin(), newCurve));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Must run before loadCurves; on failure the previous table stays in place and false is
        /// returned.
        /// </summary>
        public bool loadCurvePoints()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    curvePointHT = loadStatement.loadAllCurvePoints();
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns the average daily weight gain from the previous point, scaled by 1000 and cut to
        /// an int. Points 0 and 1 give 0. A negative gain counts as 0, and a day gap under 1 counts
        /// as 1. Example: previous point weight 1.2 on day 10, this point weight 1.5 on day 13,
        /// gives 0.3 / 3 * 1000 = 100.
        /// </summary>
        private int setAverageIncreasePrDay(CurvePoint tempCurvePoint)
        {
            double averageIncrease = 0.0;

            lock (DatabaseLock.Instance)
            {
                if ((tempCurvePoint.PointNo == 1) || (tempCurvePoint.PointNo == 0))
                {
                    averageIncrease = 0.0;
                }
                else
                {
                    // The previous point is taken from the flat table by Id - 1. If it is absent,
                    // the dereference below throws into the caller.
                    CurvePoint entityObject = (CurvePoint)curvePointHT[(tempCurvePoint.Id - 1)];
                    double weightIncrease = tempCurvePoint.Weight - entityObject.Weight;
                    if (weightIncrease < 0.0)
                    {
                        weightIncrease = 0.0;
                    }
                    double days = tempCurvePoint.DayNo - entityObject.DayNo;
                    if (days < 1.0)
                    {
                        days = 1.0;
                    }
                    averageIncrease = ((weightIncrease / days) * 1000.0);
                }
                return (int)averageIncrease;
            }
        }

        /// <summary>
        /// The two mixes always add up to 100, for example 30 gives 70.
        /// </summary>
        private int setPercentMix2(int percentMix1)
        {
            return (100 - percentMix1);
        }

        /// <summary>
        /// Works only on a curve that is already cached; otherwise it fails with OBJECT_NOT_FOUND.
        /// A log event is built only when the login has a real user id, not -1.
        /// </summary>
        public Result updateCurve(Result inResult)
        {
            lock (DatabaseLock.Instance)
            {
                Curve curve = null;
                Curve entityObject = (Curve) inResult.EntityObject;
                curve = (Curve) curveHT[entityObject.Id];
                if (curve == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
                    return inResult;
                }

                LogEvent entity = null;
                if (inResult.Login.UserId != -1)
                {
                    entity = LogEventHolder.Instance.generateLogEvent(curve, entityObject, inResult.Login.UserId);
                }
                ArrayList list = null;
                try
                {
                    list = updateStatement.updateCurve(entityObject, entity);
                    foreach (RelatedTable table in list)
                    {
                        if (table.TableName.Equals("Curve"))
                        {
                            entityObject = (Curve) table.ReturnObject;
                            // The returned row has no points, so the cached point table is carried
                            // over before the values are copied onto the cached curve, which keeps
                            // existing references to it valid.
                            entityObject.CurvePointHT = curve.CurvePointHT;
                            BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(entityObject, curve, "Id");
                        }
                        // A LogEvent row is handled only if it carries an object; it is then added
                        // to the log cache and shown in the GUI.
                        if (table.TableName.Equals("LogEvent") && (((LogEvent) table.ReturnObject) != null))
                        {
                            LogEventHolder.Instance.addNewLogEvent((LogEvent) table.ReturnObject);
                            GuiHelperComponent.Instance.insertLogEvent((LogEvent) table.ReturnObject);
                        }
                    }
                }
                catch (Exception)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.UPDATE_DB_FAILED;
                    return inResult;
                }
                // The result holds the cached curve, not the returned row.
                inResult.setResult(true, curve);
            }

            return inResult;
        }

        /// <summary>
        /// Convenience overload that wraps the point in a Result with a new ClientLogin and reports
        /// only success or failure.
        /// </summary>
        public bool updateCurvePoint(CurvePoint newCurvePoint)
        {
            lock (DatabaseLock.Instance)
            {
                Result inResult = new Result(new ClientLogin(), newCurvePoint);
                inResult = this.updateCurvePoint(inResult);
                if (!inResult.Succeed)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The parent curve is found by FK_Curve_ID and the point by PointNo inside that curve.
        /// Missing objects give PARENT_OBJECT_NOT_FOUND or OBJECT_NOT_FOUND.
        /// </summary>
        public Result updateCurvePoint(Result inResult)
        {
            lock (DatabaseLock.Instance)
            {
                CurvePoint curvePoint = null;
                CurvePoint entityObject = (CurvePoint) inResult.EntityObject;
                Curve curve = null;
                curve = (Curve) curveHT[entityObject.FK_Curve_ID];
                if (curve == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.PARENT_OBJECT_NOT_FOUND;
                    return inResult;
                }

                curvePoint = (CurvePoint) curve.CurvePointHT[entityObject.PointNo];
                if (curvePoint == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
                    return inResult;
                }

                LogEvent entity = null;
                if (inResult.Login.UserId != -1)
                {
                    entity = LogEventHolder.Instance.generateLogEvent(curvePoint, entityObject, inResult.Login.UserId);
                }
                ArrayList list = null;
                try
                {
                    // The submitted day and weight are saved now because entityObject is replaced
                    // below by the stored row, and they must be compared with the cached values.
                    int dayNo = entityObject.DayNo;
                    double weight = entityObject.Weight;
                    list = updateStatement.updateCurvePoint(entityObject, entity);
                    foreach (RelatedTable table in list)
                    {
                        if (table.TableName.Equals("CurvePoint"))
                        {
                            entityObject = (CurvePoint) table.ReturnObject;
                            entityObject.PercentMix2 = this.setPercentMix2(entityObject.PercentMix1);
                            // Day or weight changed, so this point's gain is recalculated. The new
                            // values are copied onto the cached point before the next point (Id +
                            // 1) is recalculated, because that calculation reads this point back
                            // from curvePointHT.
                            if ((dayNo != curvePoint.DayNo) || (weight != curvePoint.Weight))
                            {
                                entityObject.AverageIncreasePrDay = this.setAverageIncreasePrDay(entityObject);
                                BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(entityObject, curvePoint, "PointNo");
                                CurvePoint nextCurvePoint = (CurvePoint) curvePointHT[entityObject.Id + 1];
                                if (nextCurvePoint != null)
                                {
                                    // The next point's gain is worked out on a clone, copied onto
                                    // the cached object and pushed to the GUI.
                                    CurvePoint tempCurvePoint = nextCurvePoint.clone();
                                    tempCurvePoint.AverageIncreasePrDay = this.setAverageIncreasePrDay(tempCurvePoint);
                                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(tempCurvePoint, nextCurvePoint, "PointNo");
                                    GuiHelperComponent.Instance.updateCurvePoint(tempCurvePoint);
                                }
                                ClientServiceAgent.Instance.updateEntitySubscribers(EntityType.CURVE, curve, Status.PUT);
                            }
                            else
                            {
                                // Day and weight are unchanged, so the cached gain is kept instead
                                // of being recalculated.
                                entityObject.AverageIncreasePrDay = curvePoint.AverageIncreasePrDay;
                                BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(entityObject, curvePoint, "PointNo");
                                ClientServiceAgent.Instance.updateEntitySubscribers(EntityType.CURVE, curve, Status.PUT);
                            }
                        }
                        if (table.TableName.Equals("LogEvent") && (((LogEvent) table.ReturnObject) != null))
                        {
                            LogEventHolder.Instance.addNewLogEvent((LogEvent) table.ReturnObject);
                            GuiHelperComponent.Instance.insertLogEvent((LogEvent) table.ReturnObject);
                        }
                    }
                }
                catch (Exception)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.UPDATE_DB_FAILED;
                    return inResult;
                }

                // Success returns the whole parent curve, the same object that was sent to
                // subscribers.
                inResult.setResult(true, curve);
            }

            return inResult;
        }

        /// <summary>
        /// Exposes the live curve table; the setter replaces it without reloading any points.
        /// </summary>
        public Hashtable CurveHT
        {
            get
            {
                return this.curveHT;
            }
            set
            {
                this.curveHT = value;
            }
        }

        /// <summary>
        /// Exposes the live flat point table that the gain calculations use.
        /// </summary>
        public Hashtable CurvePointHT
        {
            get
            {
                return this.curvePointHT;
            }
            set
            {
                this.curvePointHT = value;
            }
        }
    }
}

/*
 * Keeps an in-memory cache of background refill parameter records loaded from the database, and
 * serves reads, updates, inserts and deletes against it. The one shared instance is created on
 * first access to Instance. Its cache stays null until loadBackGroundRefillParams succeeds, so
 * that call has to come first. Every public method holds DatabaseLock.Instance. Insert and update
 * reject a reversed section range, or a daily time window that clashes with another record of the
 * same refill type whose section range overlaps. Only then do they write to the database and bring
 * the cache in line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class BackgroundRefillParamsHolder
    {
        /// <summary>
        /// Created lazily by the Instance getter, then reused for every later access.
        /// </summary>
        private static BackgroundRefillParamsHolder instance;

        public static BackgroundRefillParamsHolder Instance
        {
            get
            {
                if (instance != null) return instance;
                else
                {
                    return instance = new BackgroundRefillParamsHolder();
                }

            }

        }


        /// <summary>
        /// One statement object per kind of database operation, each used only by the matching
        /// method below.
        /// </summary>
        private LoadStatements loadStatement = new LoadStatements();
        private InsertStatements insertStatement = new InsertStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private DeleteStatements deleteStatement = new DeleteStatements();
        /// <summary>
        /// Cache of BackgroundRefillParams values. Lookups key it by Id.ToString(), while insert
        /// and delete key it by PrimaryKey. It stays null until loadBackGroundRefillParams assigns
        /// it.
        /// </summary>
        private Hashtable backgroundRefillParamsHT;

        private BackgroundRefillParamsHolder()
        {
        }



        /// <summary>
        /// Replaces the whole cache with a fresh load. If the load throws, the assignment never
        /// happens, so any earlier cache stays as it was; the error is logged and false is
        /// returned.
        /// </summary>
        public bool loadBackGroundRefillParams()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    backgroundRefillParamsHT = loadStatement.loadAllBackgroundRefillParams();
                }
                catch (Exception e)
                {
                    Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile("loadBackGroundRefillParams: " + e.Message + e.StackTrace, true);
                    return false;
                }
                return true;
            }
        }

        public Result getAllBackgroundRefillParams()
        {
            Result result = new Result();
            BackgroundRefillParamsList returnValue;
            lock (DatabaseLock.Instance)
            {
                returnValue = new BackgroundRefillParamsList();
                // Copying the Hashtable into a SortedList puts the records in key order, using the
                // keys' default comparison, before they are copied into the returned list.
                SortedList list = new SortedList();
                IDictionaryEnumerator enumerator = backgroundRefillParamsHT.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                        list.Add(enumerator.Key, enumerator.Value);


                    enumerator = list.GetEnumerator();
                    while (enumerator.MoveNext())
                        returnValue.List.Add((BackgroundRefillParams)enumerator.Value);

                    result.setResult(true, returnValue);
                }
                catch (Exception e)
                {
                    e = e;
                    result.setResult(false, null);
                    result.ErrorCode = Lanrarex.Ixvario.PDBServer.BusinessEntities.ERROR_CODE.DATABASE_GENERAL_ERROR;
                }
            }
            return result;
        }


        /// <summary>
        /// Hashtable's indexer returns null for a missing key rather than throwing. An unknown id
        /// therefore still gives a successful Result whose entity is null.
        /// </summary>
        public Result getBackgroundRefillParams(int id)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                try
                {
                    result.setResult(true, backgroundRefillParamsHT[id.ToString()]);
                }
                catch (Exception e)
                {
                    e = e;
                    result.setResult(false, null);
                    result.ErrorCode = Lanrarex.Ixvario.PDBServer.BusinessEntities.ERROR_CODE.DATABASE_GENERAL_ERROR;
                }
            }
            return result;
        }

        /// <summary>
        /// Wraps the record in a Result with a new ClientLogin and runs the Result overload. On
        /// success it passes the cached, now-updated instance to GuiHelperComponent. Taking
        /// DatabaseLock again inside the overload does not deadlock, because C# lock is re-entrant
        /// for the same thread.
        /// </summary>
        public bool updateBackgroundRefillParams(BackgroundRefillParams newbackgroundRefillParams)
        {
            Result result;
            lock (DatabaseLock.Instance)
            {
                result = new Result(new ClientLogin(), newbackgroundRefillParams);

                result = updateBackgroundRefillParams(result);

                if (!result.Succeed) return false;

                GuiHelperComponent.Instance.updateBackgroundRefillParams((BackgroundRefillParams)result.EntityObject);
            }

            return true;
        }

        /// <summary>
        /// Finds the cached record by Id, then validates and checks for clashes. It updates the
        /// database and copies the stored values onto the cached instance. On success it returns
        /// that cached instance, not the object that came in. Each failure returns the same
        /// inResult, marked failed with its own error code.
        /// </summary>
        public Result updateBackgroundRefillParams(Result inResult)
        {
            lock (DatabaseLock.Instance)
            {
                BackgroundRefillParams returnBackgroundRefillParams = null;

                BackgroundRefillParams backgroundRefillParams = (BackgroundRefillParams)inResult.EntityObject;
                // Only today's date is taken from this. It puts both windows on the same day, so
                // only hour and minute count in the comparisons.
                DateTime newTime = DateTime.Now;
                returnBackgroundRefillParams = (BackgroundRefillParams)backgroundRefillParamsHT[backgroundRefillParams.Id.ToString()];
                if (returnBackgroundRefillParams == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.CANT_FIND_IN_DATABASE;
                    return inResult;
                }

                try
                {
                    // Equal bounds pass, so a single-section range such as 5 to 5 is allowed.
                    if (backgroundRefillParams.SectionFrom > backgroundRefillParams.SectionTo)
                    {
                        inResult.setResult(false, null);
                        inResult.ErrorCode = ERROR_CODE.RESTRICTION_ERROR_SECTION_TO_IS_BEFORE_SECTION_FROM;
                        return inResult;
                    }
                    // check we dont have a overlap
                    foreach (BackgroundRefillParams item in backgroundRefillParamsHT.Values)
                    {
                        // Skips the record being updated, and never compares records of different
                        // refill types.
                        if (item.Id != backgroundRefillParams.Id && item.BackgroundRefillType == backgroundRefillParams.BackgroundRefillType)
                        {
                            // Section bounds are inclusive. The time checks below run only when
                            // the new range's From or To falls inside an existing range, or the
                            // new range encloses the existing one.
                            if (backgroundRefillParams.SectionFrom >= item.SectionFrom && backgroundRefillParams.SectionFrom <= item.SectionTo
                                ||
                                 backgroundRefillParams.SectionTo >= item.SectionFrom && backgroundRefillParams.SectionTo <= item.SectionTo
                                ||
                                 item.SectionFrom >= backgroundRefillParams.SectionFrom && item.SectionFrom <= backgroundRefillParams.SectionTo)
                            {
                                // Seconds are dropped. MaxTime is added as minutes, so a window
                                // can run past midnight. For example, Time 23:30 with MaxTime 60
                                // gives a start of 23:30 today and an end of 00:30 tomorrow.
                                DateTime start = new DateTime(newTime.Year, newTime.Month, newTime.Day, backgroundRefillParams.Time.Hour, backgroundRefillParams.Time.Minute, 0);
                                DateTime end = start.AddMinutes(backgroundRefillParams.MaxTime);
                                DateTime existingStart = new DateTime(newTime.Year, newTime.Month, newTime.Day, item.Time.Hour, item.Time.Minute, 0);
                                DateTime existingEnd = existingStart.AddMinutes(item.MaxTime);

                                // Writing times as hour*100+minute shows when a window wraps past
                                // midnight: its start value is larger than its end value. For
                                // example, an existing 23:30 + 60 ends at 00:30, and 2330 > 30. A
                                // new start of 00:15 (15 < 30) then falls in the wrapped tail and
                                // clashes.
                                if ((existingStart.Hour * 100 + existingStart.Minute > existingEnd.Hour * 100 + existingEnd.Minute) && (start.Hour * 100 + start.Minute < existingEnd.Hour * 100 + existingEnd.Minute))
                                {
                                    inResult.setResult(false, null);
                                    inResult.ErrorCode = ERROR_CODE.RESTRICTION_BACKGROUND_REFILL_TIME_CLHASH;
                                    return inResult;
                                }
                                else if ((start.Hour * 100 + start.Minute > end.Hour * 100 + end.Minute) && (existingStart.Hour * 100 + existingStart.Minute < end.Hour * 100 + end.Minute))
                                {
                                    inResult.setResult(false, null);
                                    inResult.ErrorCode = ERROR_CODE.RESTRICTION_BACKGROUND_REFILL_TIME_CLHASH;
                                    return inResult;
                                }
                                else if (start.Ticks >= existingStart.Ticks && start.Ticks < existingEnd.Ticks || end.Ticks > existingStart.Ticks && end.Ticks < existingEnd.Ticks)
                                {
                                    inResult.setResult(false, null);
                                    inResult.ErrorCode = ERROR_CODE.RESTRICTION_BACKGROUND_REFILL_TIME_CLHASH;
                                    return inResult;
                                }
                                else if (existingStart.Ticks > start.Ticks && existingStart.Ticks < end.Ticks || existingEnd.Ticks > start.Ticks && existingEnd.Ticks < end.Ticks)
                                {
                                    inResult.setResult(false, null);
                                    inResult.ErrorCode = ERROR_CODE.RESTRICTION_BACKGROUND_REFILL_TIME_CLHASH;
                                    return inResult;
                                }
                            }
                        }
                    }

                    // Reached only when no clash was found. The database write comes before the
                    // cache change, so a throw here leaves the cached record untouched.
                    backgroundRefillParams = updateStatement.updateBackGroundRefillParams(backgroundRefillParams);
                    // copy values from local member to member in the list (since they are not 
                    // refering to the same memory object)
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(backgroundRefillParams, returnBackgroundRefillParams, "Id");

                }

                catch (Exception e)
                {
                    e = e;
                    inResult.setResult(false, null);
                    inResult.ErrorCode = Lanrarex.Ixvario.PDBServer.BusinessEntities.ERROR_CODE.UPDATE_ROW_FAILED_EXCEPTION;
                    return inResult;
                }
                inResult.setResult(true, returnBackgroundRefillParams);

            }
            return inResult;
        }




        /// <summary>
        /// Runs the same range and clash checks as update, with no existence lookup first. It then
        /// inserts into the database and caches the object the insert returns, under that object's
        /// PrimaryKey. The Id skip in the loop compares against the incoming Id. Failures come back
        /// in a new Result, not the one passed in.
        /// </summary>
        public Result insertBackgroundRefillParams(Result result)
        {
            lock (DatabaseLock.Instance)
            {
                Result res = new Result();
                DateTime newTime = DateTime.Now;
                BackgroundRefillParams backgroundRefillParams = null;
                try
                {
                    backgroundRefillParams = (BackgroundRefillParams)result.EntityObject;
                    if (backgroundRefillParams.SectionFrom > backgroundRefillParams.SectionTo)
                    {
                        res.setResult(false, null);
                        res.ErrorCode = ERROR_CODE.RESTRICTION_ERROR_SECTION_TO_IS_BEFORE_SECTION_FROM;
                        return res;
                    }
                    // check we dont have a overlap
                    foreach (BackgroundRefillParams item in backgroundRefillParamsHT.Values)
                    {
                        if (item.Id != backgroundRefillParams.Id && item.BackgroundRefillType == backgroundRefillParams.BackgroundRefillType)
                        {
                            if (backgroundRefillParams.SectionFrom >= item.SectionFrom && backgroundRefillParams.SectionFrom <= item.SectionTo
                                ||
                                 backgroundRefillParams.SectionTo >= item.SectionFrom && backgroundRefillParams.SectionTo <= item.SectionTo
                                ||
                                 item.SectionFrom >= backgroundRefillParams.SectionFrom && item.SectionFrom <= backgroundRefillParams.SectionTo)
                            {
                                DateTime start = new DateTime(newTime.Year, newTime.Month, newTime.Day, backgroundRefillParams.Time.Hour, backgroundRefillParams.Time.Minute, 0);
                                DateTime end = start.AddMinutes(backgroundRefillParams.MaxTime);
                                DateTime existingStart = new DateTime(newTime.Year, newTime.Month, newTime.Day, item.Time.Hour, item.Time.Minute, 0);
                                DateTime existingEnd = existingStart.AddMinutes(item.MaxTime);

                                if ((existingStart.Hour * 100 + existingStart.Minute > existingEnd.Hour * 100 + existingEnd.Minute) && (start.Hour * 100 + start.Minute < existingEnd.Hour * 100 + existingEnd.Minute))
                                {
                                    res.setResult(false, null);
                                    res.ErrorCode = ERROR_CODE.RESTRICTION_BACKGROUND_REFILL_TIME_CLHASH;
                                    return res;
                                }
                                else if ((start.Hour * 100 + start.Minute > end.Hour * 100 + end.Minute) && (existingStart.Hour * 100 + existingStart.Minute < end.Hour * 100 + end.Minute))
                                {
                                    res.setResult(false, null);
                                    res.ErrorCode = ERROR_CODE.RESTRICTION_BACKGROUND_REFILL_TIME_CLHASH;
                                    return res;
                                }
                                else if (start.Ticks >= existingStart.Ticks && start.Ticks < existingEnd.Ticks || end.Ticks > existingStart.Ticks && end.Ticks < existingEnd.Ticks)
                                {
                                    res.setResult(false, null);
                                    res.ErrorCode = ERROR_CODE.RESTRICTION_BACKGROUND_REFILL_TIME_CLHASH;
                                    return res;
                                }
                                else if (existingStart.Ticks > start.Ticks && existingStart.Ticks < end.Ticks || existingEnd.Ticks > start.Ticks && existingEnd.Ticks < end.Ticks)
                                {
                                    res.setResult(false, null);
                                    res.ErrorCode = ERROR_CODE.RESTRICTION_BACKGROUND_REFILL_TIME_CLHASH;
                                    return res;
                                }
                            }
                        }
                    }

                    backgroundRefillParams = insertStatement.insertBackGroundRefillParams(backgroundRefillParams);

                    // Hashtable.Add throws when the key is already present, and that exception
                    // lands in the catch below after the database insert has already run.
                    backgroundRefillParamsHT.Add(backgroundRefillParams.PrimaryKey, backgroundRefillParams);

                }
                catch (Exception e)
                {
                    e = e;
                    res.setResult(false, null);
                    res.ErrorCode = Lanrarex.Ixvario.PDBServer.BusinessEntities.ERROR_CODE.INSERT_ROW_FAILED_EXCEPTION;
                    return res;
                }
                res.setResult(true, backgroundRefillParams);
                return res;
            }
        }


        /// <summary>
        /// The first try only casts the incoming entity and reads the cache, so a wrong type or a
        /// null entity fails before any database work. The second try deletes the row and then
        /// drops the cache entry. Both failures are logged and reported with
        /// INSERT_ROW_FAILED_EXCEPTION.
        /// </summary>
        public Result deleteBackgroundRefillParams(Result result)
        {
            Result returnResult = new Result();
            BackgroundRefillParams backgroundRefillParams = null;
            lock (DatabaseLock.Instance)
            {
                try
                {
                    backgroundRefillParams = (BackgroundRefillParams)result.EntityObject;
                    BackgroundRefillParams returnBackgroundRefillParams = (BackgroundRefillParams)backgroundRefillParamsHT[backgroundRefillParams.PrimaryKey];
                }
                catch (Exception ex)
                {
                    LogToFile.Instance.logALineToFile(ex.ToString(), true);
                    ex = ex;
                    returnResult.setResult(false, null);
                    returnResult.ErrorCode = Lanrarex.Ixvario.PDBServer.BusinessEntities.ERROR_CODE.INSERT_ROW_FAILED_EXCEPTION;
                    return returnResult;
                }
                try
                {

                    deleteStatement.deleteBackgroundRefillParams(backgroundRefillParams);

                    // Runs only after the database delete returns, so a failed delete keeps the
                    // cache entry. Hashtable.Remove does nothing if the key is absent.
                    backgroundRefillParamsHT.Remove(backgroundRefillParams.PrimaryKey);
                }
                catch (Exception ex)
                {
                    LogToFile.Instance.logALineToFile(ex.ToString(), true);
                    ex = ex;
                    returnResult.setResult(false, null);
                    returnResult.ErrorCode = Lanrarex.Ixvario.PDBServer.BusinessEntities.ERROR_CODE.INSERT_ROW_FAILED_EXCEPTION;
                    return returnResult;
                }
            }
            // On success the entity that was passed in is returned.
            returnResult.setResult(true, backgroundRefillParams);
            return returnResult;
        }

    }
}

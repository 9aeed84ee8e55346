using System;
using System.Collections.Generic;
using System.Collections;

using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// This class is maintains the settings of Dual Pipe Application which reside in the database for performance reasons
    /// 
    /// It reads the settings from the database and maintains the copy of the settings. The settings are only
    /// updated from the database at the time of Application of the Server Service.
    /// 
    /// The various setters of the class update the values both in the database and the local copy.
    /// 
    /// It is a singleton class.
    /// </summary>
    public class DualPipeSettingsHolder
    {
        /// <summary>
        /// DualPipeSettings holds the Settings of Dual Pipe Application
        /// </summary>
        private DualPipeSettings dualPipeSettings;
    
        /// <summary>
        /// Holds the Throttle Valve Table
        /// 
        /// The Hashtable key is the id of the point and the data is the Throttle Valve Table Detail
        /// </summary>
        private Hashtable throttleValveTablePointHT;

        /// <summary>
        /// One statement object of each kind is created per holder and reused for every call.
        /// </summary>
        private LoadStatements loadStatement = new LoadStatements();
        private InsertStatements insertStatement = new InsertStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private DeleteStatements deleteStatement = new DeleteStatements();

        /// <summary>
        /// this is the singleton object of the class
        /// </summary>
        private static DualPipeSettingsHolder instance;

        /// <summary>
        /// This is the constructor which is kept private to implement the singleton pattern
        /// </summary>
        private DualPipeSettingsHolder() { }

        /// <summary>
        /// This property is the single point of access for the clients
        /// </summary>
        public static DualPipeSettingsHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DualPipeSettingsHolder();
                }
                return instance;
            }
        }

        #region DualPipeSettings methods

        /// <summary>
        /// This returns the Dual Pipe Settings
        /// </summary>
        /// <returns>Result True and the Dual Pipe Settings object</returns>
        public Result getDualPipeSettings()
        {
            Result result = new Result();
            // The cached object itself is passed here and no copy is made. Its values change in
            // place when updateDualPipeSettings succeeds.
            result.setResult(true, dualPipeSettings);
            return result;
        }

        /// <summary>
        /// This method loadds the Dual Pipe Settings for the first time
        /// </summary>
        /// <returns>True if the loading is successful and the Dual Pipe Settings is loaded
        /// False if the loading went wrong</returns>
        public bool loadDualPipeSettings()
        {
            try
            {

                //Load the Dual Pipe Settings Info
                dualPipeSettings = loadStatement.loadDualPipeSettings();

                // A null from the loader means no settings were found. The cache stays null, and
                // every later update then reports RECORD_HAS_BEEN_DELETED.
                if (dualPipeSettings != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception systemException)
            {
                LogToFile.Instance.logALineToFile(systemException.Message + " " + systemException.StackTrace, true);
                return false;
            }
        }

        /// <summary>
        /// This method updates the Dual Pipe Settings
        /// </summary>
        /// <param name="inResult">The Result object is passed with the 
        /// EntityObect property having the new values of the Dual Pipe Settings</param>
        /// <returns>Result True and the Dual Pipe Settings if the updation is successful 
        /// False if the updation went wrong with the ErrorCode set appropriately</returns>
        public Result updateDualPipeSettings(Result inResult)
        {
            // This shares DatabaseLock.Instance with the other database operations, so the
            // database write and the cache copy happen as one step for other holders of that lock.
            lock (DatabaseLock.Instance)
            {
                //outDatedDualPipeSettings contains the new values of the dualPipeSettings
                DualPipeSettings outDatedDualPipeSettings = dualPipeSettings;
                DualPipeSettings inDatedDualPipeSettings = (DualPipeSettings)inResult.EntityObject;

                //Check if the dual pipe settings is not deleted
                if (outDatedDualPipeSettings == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.RECORD_HAS_BEEN_DELETED;
                    return inResult;
                }

                try
                {
                    // The database is written first. The cached object is changed only after that
                    // call returns, so a failed write leaves the cache holding the old values.
                    inDatedDualPipeSettings = updateStatement.updateDualPipeSettings(inDatedDualPipeSettings);
                    //copy values of all properties except for Id property
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(inDatedDualPipeSettings, outDatedDualPipeSettings, "Id");
                }
                catch (System.Exception exception)
                {
                    //Unexpected error occurred
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.OPERATION_COULD_NOT_BE_COMPLETED;
                    return inResult;
                }

                // On success the caller gets the cached settings object back, not the object
                // returned from the update.
                inResult.setResult(true, outDatedDualPipeSettings);
                return inResult;

            }
        }
        #endregion

        #region Throttle Valve Table Property Methods

        /// <summary>
        /// This method gets the Throttle Valve Setting for the specified flow rate
        /// </summary>
        /// <returns>The Throttle Valve Setting based on the flow rate</returns>
        public THROTTLE_VALVE getThrottleValveSetting(double flowRate)
        {
            // Ids are looked up as 1, 2, ... up to the table's count, so the keys must be Int32
            // values running from 1 with no gaps. Points must also rise in FlowRate as the id
            // rises. The first point whose FlowRate is at or above the request wins. Example: with
            // 1→10 and 2→20, a rate of 15 gives point 2's valve and 10 gives point 1's.
            // loadThrottleValveTablePoint must have succeeded before this is called.
            for (int i = 1; i <= throttleValveTablePointHT.Count; i++)
            {
                ThrottleValveTablePoint throttleValveTablePoint = (ThrottleValveTablePoint)this.throttleValveTablePointHT[i];

                if (flowRate <= throttleValveTablePoint.FlowRate)
                {
                    return throttleValveTablePoint.ThrottleValve;
                }
            }

            // Reached when the rate is above every point's FlowRate (25 in the example above) or
            // when the table is empty.
            return THROTTLE_VALVE.NONE;
        }

        /// <summary>
        /// This returns all the Throttle Valve Table Points
        /// </summary>
        /// <returns>Result True and the Throttle Valve Table Point List if there are Throttle Valve Table Points
        /// False if there are no Throttle Valve Table Points</returns>
        public Result getAllThrottleValveTablePoint()
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                ThrottleValveTablePointList throttleTablePointList = new ThrottleValveTablePointList();
                // SortedList orders by key, so points come back in id order and not in flow rate
                // order. Keys come from a Hashtable, so Add cannot meet a duplicate.
                SortedList sortedThrottleTablePointList = new SortedList();

                if (this.throttleValveTablePointHT != null)
                {
                    //sort the list
                    IDictionaryEnumerator enumerator = this.throttleValveTablePointHT.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            sortedThrottleTablePointList.Add(enumerator.Key, enumerator.Value);
                        }

                        enumerator = sortedThrottleTablePointList.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            throttleTablePointList.List.Add((ThrottleValveTablePoint)enumerator.Value);
                        }

                        result.setResult(true, throttleTablePointList);
                        return result;
                    }
                    catch (System.Exception exception)
                    {
                        //Unexpected error occurred
                        result.setResult(false, null);
                        result.ErrorCode = ERROR_CODE.NO_ERROR;
                        return result;
                    }
                }

                // This is reached when the table was never loaded or its load failed; no error
                // code is set.
                result.setResult(false, null);
                return result;
            }
        }

        /// <summary>
        /// This method loadds the Throttle Valve Table Point collectiion for the first time (from the database)
        /// </summary>
        /// <returns>True if the loading is successful and the Throttle Valve Table Point is loaded
        /// False if the loading went wrong</returns>
        public bool loadThrottleValveTablePoint()
        {
            lock (DatabaseLock.Instance)
            {

                //Load the Throttle Valve Table Points
                try
                {
                    // The whole table is replaced in one assignment. If the load throws, the
                    // assignment never happens and the previous table stays.
                    this.throttleValveTablePointHT = this.loadStatement.loadAllThrottleValveTablePoint();
                }
                catch (System.Exception systemException)
                {
                    // Unlike loadDualPipeSettings, the exception is not written to the log here.
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// This method updates the Throttle Valve Table Point
        /// </summary>
        /// <param name="inResult">The Result object is passed with the 
        /// EntityObect property having the new values of the Throttle Valve Table Point</param>
        /// <returns>Result True and the Throttle Table Point object if the updation is successful 
        /// False if the updation went wrong with the ErrorCode set appropriately</returns>
        public Result updateThrottleValveTablePoint(Result inResult)
        {
            lock (DatabaseLock.Instance)
            {
                //outDatedThrottleTablePoint contains the new values of the throttleValvePoint
                ThrottleValveTablePoint outDatedThrottleTablePoint = null;
                ThrottleValveTablePoint inDatedThrottleTablePoint = (ThrottleValveTablePoint)inResult.EntityObject;

                // The lookup uses the incoming Id. An Id that is not in the cache gives null and
                // is reported as deleted, with no database access.
                outDatedThrottleTablePoint = (ThrottleValveTablePoint)this.throttleValveTablePointHT[inDatedThrottleTablePoint.Id];

                //Check if the throttle valve table point does not exist any more
                if (outDatedThrottleTablePoint == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.RECORD_HAS_BEEN_DELETED;
                    return inResult;
                }

                try
                {
                    // Values are copied onto the existing cached point instead of replacing it, so
                    // other references to it stay current. Id is excluded so the Hashtable key and
                    // the entry's own Id stay the same.
                    inDatedThrottleTablePoint = this.updateStatement.updateThrottleValveTablePoint(inDatedThrottleTablePoint);
                    //copy values of all properties except for Id property
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(inDatedThrottleTablePoint, outDatedThrottleTablePoint, "Id");
                }
                catch (System.Exception exception)
                {
                    //Unexpected error occurred
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.OPERATION_COULD_NOT_BE_COMPLETED;
                    return inResult;
                }

                // The cached point is returned, not the object that came back from the database.
                inResult.setResult(true, outDatedThrottleTablePoint);
                return inResult;
            }
        }
        #endregion
    }
}

/*
 * Keeps an in-memory cache of SMS gateways, keyed by Tid, behind one shared instance.
 * loadSMSGateWays fills the cache from the database. The two getters read it back, either as a
 * sorted SMSGateWayList or as an unsorted ArrayList. updateSMSGateWay writes a change to the
 * database and then merges it into the cached object. Each of these methods holds
 * DatabaseLock.Instance for its whole body, so cache reads and writes do not interleave with each
 * other or with other code that takes that lock, and readers see an empty cache until a load has
 * succeeded.
 */
using System;
using System.Collections.Generic;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class SMSGateWayHolder
    {
        private static SMSGateWayHolder instance;
        private LoadStatements loadStatement = new LoadStatements();
        private InsertStatements insertStatement = new InsertStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private DeleteStatements deleteStatement = new DeleteStatements();
        /// <summary>
        /// Cache of gateways keyed by Tid; each successful load replaces it as a whole rather than
        /// clearing and refilling it.
        /// </summary>
        private Hashtable smsGateWayHT = new Hashtable();

        private SMSGateWayHolder()
        {
        }

        #region Get all SMSGateWay
        /// <summary>
        /// This function will get all SMSGateWays in the database as SMSGateWayList. 
        /// </summary>
        /// <returns></returns>
        public Result getAllSMSGateWays()
        {
            lock (DatabaseLock.Instance)
            {
                Result resultObject = new Result();
                SMSGateWayList SMSGateWayList = new SMSGateWayList();
                try
                {
                    // Copying into a SortedList puts the gateways in ascending key order, so
                    // cached keys 3, 1 and 2 come out as 1, 2, 3; hashtable keys are unique, so
                    // Add here never meets a duplicate.
                    SortedList sortedList = new SortedList();
                    IDictionaryEnumerator dictionaryEnumerator = smsGateWayHT.GetEnumerator();

                    while (dictionaryEnumerator.MoveNext())
                    {
                        sortedList.Add(dictionaryEnumerator.Key, dictionaryEnumerator.Value);
                    }
                    dictionaryEnumerator = sortedList.GetEnumerator();
                    while (dictionaryEnumerator.MoveNext())
                    {
                        SMSGateWayList.List.Add((SMSGateWay)dictionaryEnumerator.Value);
                    }
                    resultObject.setResult(true, SMSGateWayList);

                }
                catch (Exception exp)
                {
                    // On any failure the result carries no list, only the READ_FAILED code.
                    resultObject.setResult(false, null);
                    resultObject.ErrorCode = ERROR_CODE.READ_FAILED;
                    return resultObject;
                }

                return resultObject;
            }
        }
        #endregion

        #region Get all SMSGateWay
        /// <summary>
        /// This function will get all SMSGateWays in the database as an ArrayList. 
        /// </summary>
        /// <returns></returns>
        public Result getAllSMSGateWaysAL()
        {
            lock (DatabaseLock.Instance)
            {
                Result resultObject = new Result();
                try
                {
                    ArrayList alSmsGate = new ArrayList();

                    // Values come out in hashtable order, which is not sorted and can differ from
                    // what getAllSMSGateWays returns.
                    IDictionaryEnumerator dictionaryEnumerator = smsGateWayHT.GetEnumerator();

                    while (dictionaryEnumerator.MoveNext())
                    {
                        alSmsGate.Add(dictionaryEnumerator.Value);
                    }
                    resultObject.setResult(true, alSmsGate);

                }
                catch (Exception exp)
                {
                    resultObject.setResult(false, null);
                    resultObject.ErrorCode = ERROR_CODE.READ_FAILED;
                    return resultObject;
                }

                return resultObject;
            }
        }
        #endregion

        #region Load all SMSGateWay from database
        /// <summary>
        /// This function loads all SMSGateWays from the database into the hashtable. 
        /// </summary>
        /// <returns></returns>
        public bool loadSMSGateWays()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // If the load throws, the assignment never runs, so the previous cache stays
                    // in place and false is returned.
                    smsGateWayHT = loadStatement.loadAllSMSGateWays();
                }
                catch (Exception ex)
                {
                    return false;
                }
                return true;
            }
        }
        #endregion

        /// <summary>
        /// inResult contains an SMSGateWay with the only tid set, the other properties
        /// are those that are to be updated. This function looks for the SMSGateWay with the same
        /// tid in the hashtable. It then update properties of the SMSGateWay 
        /// in the database and copies all not null properties on the one in the hashtable.
        /// </summary>
        /// <param name="inResult"></param>
        /// <returns></returns>
        public Result updateSMSGateWay(Result inResult)
        {
            lock (DatabaseLock.Instance)
            {
                SMSGateWay existingSMSGateWay = null;
                SMSGateWay SMSGateWay = (SMSGateWay)inResult.EntityObject;
                // The Hashtable indexer yields null for an unknown Tid, which is rejected below
                // before any database call.
                existingSMSGateWay = (SMSGateWay)smsGateWayHT[SMSGateWay.Tid];
                if (existingSMSGateWay == null)
                {
                    // The Result passed in is reused as the return value, with its entity cleared.
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.ENTITY_UPDATE_FAILED;
                    return inResult;
                }
                try
                {
                    // The database is updated first and the cached object is changed only after
                    // that succeeds, so a failed update leaves the cache as it was.
                    SMSGateWay = updateStatement.updateSMSGateWay(SMSGateWay);
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(SMSGateWay,
                        existingSMSGateWay, "Tid");
                }
                catch (Exception exp)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.UPDATE_FAILED;
                    return inResult;
                }
                // The cached object, not the incoming partial one, is returned, so the caller gets
                // the merged full state.
                inResult.setResult(true, existingSMSGateWay);
                return inResult;
            }
        }

        public static SMSGateWayHolder Instance
        {
            get
            {
                // Created on first access and reused for every later call.
                if (instance == null)
                    instance = new SMSGateWayHolder();
                return instance;
            }
        }
    }
}

using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Holds the feedhoppers of both delivery plants, keyed by UniqueKey ("deliveryPlantId-id").
    /// </summary>
    public class DF_FeedhopperHolder
    {
        private static DF_FeedhopperHolder instance = null;
        private static object m_syncInstance = new object();

        private Hashtable m_feedhopperHT = new Hashtable();

        private DF_FeedhopperHolder()
        {
        }

        public static DF_FeedhopperHolder Instance
        {
            get
            {
                lock (m_syncInstance)
                {
                    if (instance == null)
                        instance = new DF_FeedhopperHolder();
                    return instance;
                }
            }
        }

        public bool loadFeedhoppers()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    m_feedhopperHT = new LoadStatements().loadAllFeedhoppers();
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fails with OBJECT_NOT_FOUND for an unknown pair.
        /// </summary>
        public Result getFeedhopper(int feedhopperId, int deliveryPlantId)
        {
            lock (DatabaseLock.Instance)
            {
                return BaseEntityHolder.getFrom(m_feedhopperHT, deliveryPlantId + "-" + feedhopperId);
            }
        }

        /// <summary>
        /// The held feedhoppers, keyed by UniqueKey.
        /// </summary>
        public Result getAllFeedhoppersHT()
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                result.setResult(true, m_feedhopperHT);
            }
            return result;
        }

        /// <summary>
        /// The running feedhoppers, in an ArrayList.
        /// </summary>
        public Result getAllActiveFeedhoppers()
        {
            Result result = new Result();
            ArrayList running = new ArrayList();
            lock (DatabaseLock.Instance)
            {
                foreach (DF_Feedhopper feedhopper in m_feedhopperHT.Values)
                {
                    if (feedhopper.IsRunning)
                        running.Add(feedhopper);
                }
            }
            result.setResult(true, running);
            return result;
        }

        /// <summary>
        /// Writes the feedhopper, caches it in place of the one with the same key and tells the
        /// clients. An unknown feedhopper fails with OBJECT_NOT_FOUND and nothing is written.
        /// </summary>
        public Result updateFeedhopper(DF_Feedhopper newFeedhopper)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                if (!m_feedhopperHT.ContainsKey(newFeedhopper.UniqueKey))
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
                    return result;
                }
                try
                {
                    newFeedhopper = new UpdateStatements().updateFeedhopper(newFeedhopper);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.UPDATE_TO_DB_ERROR;
                    return result;
                }
                m_feedhopperHT[newFeedhopper.UniqueKey] = newFeedhopper;
                ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.DF_Feedhopper, newFeedhopper, Status.UPDATED);
                result.setResult(true, newFeedhopper);
            }
            return result;
        }

        /// <summary>
        /// Marks every running feedhopper as stopped; false when any update fails (the others are
        /// still tried).
        /// </summary>
        public bool setAllFeedhoppersToNotRunning()
        {
            bool succeed = true;
            lock (DatabaseLock.Instance)
            {
                foreach (DF_Feedhopper feedhopper in (ArrayList)getAllActiveFeedhoppers().EntityObject)
                {
                    DF_Feedhopper stopped = feedhopper.clone();
                    stopped.IsRunning = false;
                    if (!updateFeedhopper(stopped).Succeed)
                        succeed = false;
                }
            }
            return succeed;
        }

        /// <summary>
        /// After an operation reset no feedhopper runs.
        /// </summary>
        public bool resetPerformed()
        {
            return setAllFeedhoppersToNotRunning();
        }
    }
}

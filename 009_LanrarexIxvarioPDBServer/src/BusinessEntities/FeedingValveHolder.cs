using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Holds the feeding valves and the valve groups, both keyed by Id. Each group's
    /// FeedingValvesHT holds its valves, so loadFeedingValves must run before
    /// loadFeedingValveGroups.
    /// </summary>
    public class FeedingValveHolder
    {
        private static FeedingValveHolder instance = null;
        private static object m_syncInstance = new object();

        private Hashtable m_feedingValveHT = new Hashtable();
        private Hashtable m_feedingValveGroupsHT = new Hashtable();

        private FeedingValveHolder()
        {
        }

        public static FeedingValveHolder Instance
        {
            get
            {
                lock (m_syncInstance)
                {
                    if (instance == null)
                        instance = new FeedingValveHolder();
                    return instance;
                }
            }
        }

        public bool loadFeedingValves()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    m_feedingValveHT = new LoadStatements().loadAllFeedingValves();
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Loads the groups and puts each loaded valve into the FeedingValvesHT of its group; a
        /// valve whose group is not loaded belongs to none.
        /// </summary>
        public bool loadFeedingValveGroups()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    Hashtable groups = new LoadStatements().loadAllFeedingValveGroups();
                    foreach (FeedingValve valve in m_feedingValveHT.Values)
                    {
                        FeedingValveGroups group = (FeedingValveGroups)groups[valve.FeedingValveGroup_ID];
                        if (group != null)
                            group.FeedingValvesHT[valve.Id] = valve;
                    }
                    m_feedingValveGroupsHT = groups;
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fails with OBJECT_NOT_FOUND for an unknown id.
        /// </summary>
        public Result getFeedingValve(int feedingValveId)
        {
            return getFrom(m_feedingValveHT, feedingValveId);
        }

        /// <summary>
        /// Fails with OBJECT_NOT_FOUND for an unknown id.
        /// </summary>
        public Result getFeedingValveGroups(int feedingValveGroupId)
        {
            return getFrom(m_feedingValveGroupsHT, feedingValveGroupId);
        }

        private Result getFrom(Hashtable table, int id)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                object entity = table[id];
                result.setResult(entity != null, entity);
                if (entity == null)
                    result.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
            }
            return result;
        }

        /// <summary>
        /// Takes a valve already written to the database: its values are copied onto the cached
        /// valve, so the group tables and other holders of it see them, and the clients are told.
        /// Returns false for an unknown valve.
        /// </summary>
        public bool replaceFeedingValve(FeedingValve newFeedingValve)
        {
            lock (DatabaseLock.Instance)
            {
                FeedingValve curFeedingValve = (FeedingValve)m_feedingValveHT[newFeedingValve.Id];
                if (curFeedingValve == null)
                    return false;
                try
                {
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newFeedingValve, curFeedingValve, "Id");
                }
                catch (Exception)
                {
                    return false;
                }
                ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.FeedingValve, curFeedingValve, Status.UPDATED);
            }
            return true;
        }
    }
}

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
            lock (DatabaseLock.Instance)
            {
                return BaseEntityHolder.getFrom(m_feedingValveHT, feedingValveId);
            }
        }

        /// <summary>
        /// Fails with OBJECT_NOT_FOUND for an unknown id.
        /// </summary>
        public Result getFeedingValveGroups(int feedingValveGroupId)
        {
            lock (DatabaseLock.Instance)
            {
                return BaseEntityHolder.getFrom(m_feedingValveGroupsHT, feedingValveGroupId);
            }
        }

        /// <summary>
        /// All valve groups, with their valves, ordered by Id.
        /// </summary>
        public Result getAllFeedingValveGroups()
        {
            Result result = new Result();
            FeedingValveGroupsList groups = new FeedingValveGroupsList();
            lock (DatabaseLock.Instance)
            {
                groups.List.AddRange(new SortedList(m_feedingValveGroupsHT).Values);
            }
            result.setResult(true, groups);
            return result;
        }

        /// <summary>
        /// One view row per logic IO of the valves (digit outputs, sensor, mix outputs) and of the
        /// valve groups (active, trough sensor and remote outputs, sensor and remote inputs),
        /// ordered by logic IO id. Valves share their digit outputs, so each logic IO has one row,
        /// named after the first valve (or else group) in id order that uses it.
        /// </summary>
        public Result viewAllFeedingValvesLogicPhysicIOs()
        {
            Result result = new Result();
            SortedList rows = new SortedList();
            lock (DatabaseLock.Instance)
            {
                try
                {
                    foreach (FeedingValve valve in new SortedList(m_feedingValveHT).Values)
                    {
                        addView(rows, valve.Id, valve.Name, new int[] { valve.LogicIOOnesOut, valve.LogicIOTensOut, valve.LogicIOHundredsOut,
                            valve.LogicIOSensorOut, valve.LogicIOOnesForMix1Out, valve.LogicIOOnesForMix2Out });
                    }
                    foreach (FeedingValveGroups group in new SortedList(m_feedingValveGroupsHT).Values)
                    {
                        addView(rows, group.Id, group.ValveGroupName, new int[] { group.LogicIOFeedValveActiveOut, group.LogicIOTroughSensorActiveOut,
                            group.LogicIORemoteOut, group.LogicIOSensorIn, group.LogicIORemoteIn });
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("viewAllFeedingValvesLogicPhysicIOs: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.GET_ALL_OBJECTS_ERROR;
                    return result;
                }
            }
            ViewLogicPhysicIOsList_Adv list = new ViewLogicPhysicIOsList_Adv();
            foreach (ViewLogicPhysicIOs view in rows.Values)
            {
                list.Add(view);
            }
            result.setResult(true, list);
            return result;
        }

        private static void addView(SortedList rows, int id, string name, int[] logicIds)
        {
            foreach (int logicId in logicIds)
            {
                if (logicId == 0 || rows.ContainsKey(logicId))
                    continue;
                rows.Add(logicId, LogicalToPhysicalHolder.Instance.viewRow(id, name, VIEW_LOGIC_PHYSIC_IO_TYPE.FEEDINGVALVE, logicId));
            }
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

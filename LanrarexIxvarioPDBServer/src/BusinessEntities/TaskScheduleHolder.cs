/*
 * Keeps one cached TaskSchedule in memory. loadTaskSchedules reads it from the database,
 * getTaskSchedule hands out the cached object, and updateTaskSchedule writes new values and then
 * copies them onto that same cached object, so callers already holding it see the change. Each
 * read or write of the cached schedule happens under DatabaseLock.Instance, the lock the other
 * holders use for their database work.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Holds the plant's single task schedule row.
    /// </summary>
    public class TaskScheduleHolder
    {
        private static TaskScheduleHolder instance = null;
        private static object m_syncInstance = new object();

        private TaskSchedule m_taskSchedule = null;

        private TaskScheduleHolder()
        {
        }

        public static TaskScheduleHolder Instance
        {
            get
            {
                // Creation runs under m_syncInstance, so two threads asking at the same time get
                // one holder instead of each building their own.
                lock (m_syncInstance)
                {
                    if (instance == null)
                        instance = new TaskScheduleHolder();
                    return instance;
                }
            }
        }

        /// <summary>
        /// An empty table loads as no schedule; only a failing read returns false.
        /// </summary>
        public bool loadTaskSchedules()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // The read result replaces the cached schedule outright. If the read throws,
                    // the assignment never happens and the previous schedule stays cached.
                    m_taskSchedule = new LoadStatements().loadTaskSchedule();
                }
                catch (Exception)
                {
                    // The caller sees only false; unlike the update path, nothing is written to
                    // the log here.
                    return false;
                }
            }
            return true;
        }

        public Result getTaskSchedule()
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                // Succeed follows whether a schedule is cached. The cached instance itself is
                // returned, so later updates reach whoever holds it.
                result.setResult(m_taskSchedule != null, m_taskSchedule);
                if (m_taskSchedule == null)
                    result.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
            }
            return result;
        }

        /// <summary>
        /// Writes the schedule, then copies it onto the cached one.
        /// </summary>
        public Result updateTaskSchedule(Result inResult)
        {
            lock (DatabaseLock.Instance)
            {
                // With no loaded schedule there is nothing to copy onto, so the update is refused
                // before any database write.
                if (m_taskSchedule == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
                    return inResult;
                }
                try
                {
                    // The row is written first, and its values are copied onto the cached instance
                    // only if that write succeeds. A failed write therefore leaves the cache as it
                    // was, and copying instead of replacing keeps existing references current.
                    TaskSchedule newTaskSchedule = new UpdateStatements().updateTaskSchedule((TaskSchedule)inResult.EntityObject);
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newTaskSchedule, m_taskSchedule, "");
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.UPDATE_TO_DB_ERROR;
                    return inResult;
                }
                // The reply carries the cached instance, not the object the caller sent in.
                inResult.setResult(true, m_taskSchedule);
            }
            return inResult;
        }
    }
}

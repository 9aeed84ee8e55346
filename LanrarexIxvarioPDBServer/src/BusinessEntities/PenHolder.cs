using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Holds the active pens keyed by Id, each with its active sows in SowHT (keyed by SowId).
    /// Sections hold the same pen objects, so a change is always copied onto the cached pen and
    /// never replaces it. loadSows must run before loadPens.
    /// </summary>
    public class PenHolder
    {
        private static PenHolder instance = null;
        private static object m_syncInstance = new object();
        private LoadStatements loadStatement = new LoadStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private DeleteStatements deleteStatement = new DeleteStatements();

        private Hashtable m_penHT = new Hashtable();
        /// <summary>Active sows keyed by Tid.</summary>
        private Hashtable m_sowHT = new Hashtable();

        private PenHolder()
        {
        }

        public static PenHolder Instance
        {
            get
            {
                lock (m_syncInstance)
                {
                    if (instance == null)
                        instance = new PenHolder();
                    return instance;
                }
            }
        }

        public bool loadSows()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    m_sowHT = loadStatement.loadAllSows();
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Loads the pens and gives each the loaded sows of its Id; a sow of an unknown pen is left
        /// out.
        /// </summary>
        public bool loadPens()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    Hashtable pens = loadStatement.loadAllPens();
                    foreach (Sow sow in m_sowHT.Values)
                    {
                        Pen pen = (Pen)pens[sow.PenId];
                        if (pen != null)
                            pen.SowHT[sow.SowId] = sow;
                    }
                    m_penHT = pens;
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
        public Result getPen(int penId)
        {
            lock (DatabaseLock.Instance)
            {
                return BaseEntityHolder.getFrom(m_penHT, penId);
            }
        }

        /// <summary>
        /// The cached pens in a PenList, ordered by Id.
        /// </summary>
        public Result getAllPens()
        {
            Result result = new Result();
            PenList penList = new PenList();
            lock (DatabaseLock.Instance)
            {
                SortedList sorted = new SortedList(m_penHT);
                foreach (Pen pen in sorted.Values)
                    penList.List.Add(pen);
            }
            result.setResult(true, penList);
            return result;
        }

        /// <summary>
        /// A copy of the table keyed by Id, holding the cached pens, so it may be walked while pens
        /// are updated.
        /// </summary>
        public Result getAllPensHT()
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                result.setResult(true, new Hashtable(m_penHT));
            }
            return result;
        }

        /// <summary>
        /// Takes a pen already written to the database and copies it onto the cached pen. Returns
        /// false for an unknown pen.
        /// </summary>
        public bool replacePen(Pen newPen)
        {
            lock (DatabaseLock.Instance)
            {
                Pen curPen = (Pen)m_penHT[newPen.Id];
                if (curPen == null)
                    return false;
                try
                {
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newPen, curPen, "Id");
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the pen and copies it onto the cached one. The row written is the cached pen's
        /// Tid. With log the old row is kept as history: the new row points back to it, takes the
        /// old RetDatoTid as OprDatoTid and now as RetDatoTid. A log event of the change is stored
        /// with it when the request carries a login of a user (UserId other than -1).
        /// </summary>
        public Result updatePen(Result inResult, bool withLog)
        {
            lock (DatabaseLock.Instance)
            {
                Pen newPen = (Pen)inResult.EntityObject;
                Pen curPen = (Pen)m_penHT[newPen.Id];
                if (curPen == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
                    return inResult;
                }

                LogEvent logEvent = null;
                if (inResult.Login != null && inResult.Login.UserId != -1)
                    logEvent = LogEventHolder.Instance.generateLogEvent(curPen, newPen, inResult.Login.UserId);

                prepareForWrite(newPen, curPen, withLog);
                try
                {
                    newPen = updateStatement.updatePen(newPen, withLog, logEvent);
                    newPen.SowHT = curPen.SowHT;
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newPen, curPen, "Id");
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + ", " + e.StackTrace, true);
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.COULD_NOT_UPDATE_IN_DATABASE;
                    return inResult;
                }
                if (logEvent != null)
                {
                    LogEventHolder.Instance.addNewLogEvent(logEvent);
                    GuiHelperComponent.Instance.insertLogEvent(logEvent);
                }
                inResult.setResult(true, curPen);
            }
            return inResult;
        }

        public bool updatePenWithOutLog(Pen newPen)
        {
            return updatePen(new Result(newPen), false).Succeed;
        }

        /// <summary>
        /// Writes the pen with log (see updatePen) and the program line state in one transaction,
        /// then copies both onto their cached objects.
        /// </summary>
        public bool updatePenAndPersistentProgramLineStateWithLog(Pen newPen, PersistentProgramLineState persistentProgramLineState)
        {
            lock (DatabaseLock.Instance)
            {
                Pen curPen = (Pen)m_penHT[newPen.Id];
                if (curPen == null)
                    return false;
                prepareForWrite(newPen, curPen, true);
                try
                {
                    newPen = updateStatement.updatePenAndPersistentProgramLineStateWithLog(newPen, persistentProgramLineState);
                    newPen.SowHT = curPen.SowHT;
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newPen, curPen, "Id");
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + ", " + e.StackTrace, true);
                    return false;
                }
                return PersistentProgramLineStateHolder.Instance.replacePersistentProgramLineState(persistentProgramLineState);
            }
        }

        private static void prepareForWrite(Pen newPen, Pen curPen, bool withLog)
        {
            newPen.Tid = curPen.Tid;
            if (withLog)
            {
                newPen.OprDatoTid = curPen.RetDatoTid;
                newPen.RetDatoTid = DateTime.Now;
            }
        }

        /// <summary>
        /// Deletes old pen history rows; the cache holds only active pens.
        /// </summary>
        public bool cleanupPen()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    return deleteStatement.cleanupPen();
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Deletes old sow history rows; the cache holds only active sows.
        /// </summary>
        public bool cleanupSow()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    return deleteStatement.cleanupSow();
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}

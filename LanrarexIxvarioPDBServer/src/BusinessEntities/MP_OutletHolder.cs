using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Holds the mix plant outlets, keyed by OutletId.
    /// </summary>
    public class MP_OutletHolder
    {
        private static MP_OutletHolder instance = null;
        private static object m_syncInstance = new object();

        private Hashtable m_outletHT = new Hashtable();

        private MP_OutletHolder()
        {
        }

        public static MP_OutletHolder Instance
        {
            get
            {
                lock (m_syncInstance)
                {
                    if (instance == null)
                        instance = new MP_OutletHolder();
                    return instance;
                }
            }
        }

        public bool loadOutlets()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    m_outletHT = new LoadStatements().loadAllOutlets();
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fails with OBJECT_NOT_FOUND for an unknown id.
        /// </summary>
        public Result getOutlet(int outletId)
        {
            lock (DatabaseLock.Instance)
            {
                return BaseEntityHolder.getFrom(m_outletHT, outletId);
            }
        }

        /// <summary>
        /// Takes an outlet already written to the database: its values are copied onto the cached
        /// outlet, so references held elsewhere see them, and the clients are told.
        /// </summary>
        public Result replaceOutlet(MP_Outlet newOutlet)
        {
            lock (DatabaseLock.Instance)
            {
                Result result = BaseEntityHolder.replaceHeld(m_outletHT, newOutlet.OutletId, newOutlet, "OutletId");
                if (result.Succeed)
                    ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.MP_Outlet, result.EntityObject, Status.UPDATED);
                return result;
            }
        }

        /// <summary>
        /// The held outlets, keyed by OutletId.
        /// </summary>
        public Result getAllOutletsHT()
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                result.setResult(true, m_outletHT);
            }
            return result;
        }

        /// <summary>
        /// Writes the outlet of inResult (name, emptying time, type) and copies it onto the held
        /// one. An unknown outlet fails with OBJECT_NOT_FOUND and nothing is written.
        /// </summary>
        public Result updateOutlet(Result inResult)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                MP_Outlet newOutlet = (MP_Outlet)inResult.EntityObject;
                if (m_outletHT[newOutlet.OutletId] == null)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
                    return result;
                }
                try
                {
                    new UpdateStatements().updateOutlet(newOutlet);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("updateOutlet: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.UPDATE_TO_DB_ERROR;
                    return result;
                }
                return replaceOutlet(newOutlet);
            }
        }

        /// <summary>
        /// Three view rows per outlet with an OutletId above 0 (open output, open and closed
        /// inputs), ordered by outlet id.
        /// </summary>
        public Result viewOutletLogicPhysicIO()
        {
            Result result = new Result();
            ViewLogicPhysicIOsList_Adv list = new ViewLogicPhysicIOsList_Adv();
            lock (DatabaseLock.Instance)
            {
                try
                {
                    foreach (MP_Outlet outlet in new SortedList(m_outletHT).Values)
                    {
                        if (outlet.OutletId <= 0)
                            continue;
                        foreach (int logicId in new int[] { outlet.OutletDigitalOutLogicId, outlet.OutletOpenDigitalInLogicId, outlet.OutletClosedDigitalInLogicId })
                        {
                            list.Add(LogicalToPhysicalHolder.Instance.viewRow(outlet.OutletId, outlet.OutletName, VIEW_LOGIC_PHYSIC_IO_TYPE.OUTLET, logicId));
                        }
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("viewOutletLogicPhysicIO: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.GET_ALL_OBJECTS_ERROR;
                    return result;
                }
            }
            result.setResult(true, list);
            return result;
        }
    }
}

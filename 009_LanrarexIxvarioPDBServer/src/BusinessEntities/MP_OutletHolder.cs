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
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                MP_Outlet outlet = (MP_Outlet)m_outletHT[outletId];
                result.setResult(outlet != null, outlet);
                if (outlet == null)
                    result.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
            }
            return result;
        }

        /// <summary>
        /// Takes an outlet already written to the database: its values are copied onto the cached
        /// outlet, so references held elsewhere see them, and the clients are told.
        /// </summary>
        public Result replaceOutlet(MP_Outlet newOutlet)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                MP_Outlet curOutlet = (MP_Outlet)m_outletHT[newOutlet.OutletId];
                if (curOutlet == null)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
                    return result;
                }
                BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newOutlet, curOutlet, "OutletId");
                result.setResult(true, curOutlet);
                ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.MP_Outlet, curOutlet, Status.UPDATED);
            }
            return result;
        }
    }
}

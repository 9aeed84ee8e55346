/*
 * Keeps one process-wide in-memory table of delivery plant outlets, filled from the database by
 * loadDeliveryPlantOutlets and then read and changed by the other methods. Every method that
 * touches the table first takes DatabaseLock.Instance, so reads, reloads and updates cannot
 * interleave. Edits arrive two ways: updateDeliveryPlantOutlet writes to the database and then
 * copies the stored values onto the cached outlet, while replaceDeliveryPlantOutlet only changes
 * the cached outlet and notifies client subscribers. The view method joins each outlet with its
 * logic IO from LogicalToPhysicalHolder to build sorted display rows.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class DF_DeliveryPlantOutletHolder
    {
        #region Properties
        /// <summary>
        /// Created lazily by the Instance getter, and the constructor is private, so this is the
        /// only instance.
        /// </summary>
        private static DF_DeliveryPlantOutletHolder instance = null;
        private static Object m_syncInstance = new Object();
        /// <summary>
        /// The check-and-create runs inside the lock on m_syncInstance, so two first callers cannot
        /// each build an instance.
        /// </summary>
        public static DF_DeliveryPlantOutletHolder Instance
        {
            get
            {
                lock (m_syncInstance)
                {
                    if (instance != null)
                        return instance;
                    instance = new DF_DeliveryPlantOutletHolder();
                    return instance;
                }
            }
        }


        /// <summary>
        /// Holds what LoadStatements returns, and the update and replace methods look outlets up by
        /// getUniqueKey(). It starts empty, so queries made before a load find nothing.
        /// </summary>
        private Hashtable m_deliveryPlantOutletsHT = new Hashtable();
        #endregion

        #region Methods

        private DF_DeliveryPlantOutletHolder()
        {
        }

        public Boolean loadDeliveryPlantOutlets()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // The field is reassigned only after the load returns, so if the load throws,
                    // the table from the previous load stays in place and false is returned.
                    m_deliveryPlantOutletsHT = new LoadStatements().loadAllDeliveryPlantOutlet();
                }
                catch (Exception e)
                {
                    return false;
                }
            }
            return true;
        }

        public Result getDeliveryPlantOutlet(Int32 deliveryPlantId, Int32 deliveryPlantLevelId, DF_DELIVERYPLANTOUTLET_TYPE outletType)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                // Linear scan in which the first outlet matching plant, level and outlet type
                // wins. If none matches, the Result is returned as new Result() left it, with no
                // entity set.
                foreach (DF_DeliveryPlantOutlet curDF in m_deliveryPlantOutletsHT.Values)
                {
                    if (curDF.DeliveryPlantId == deliveryPlantId && curDF.DeliveryPlantLevelId == deliveryPlantLevelId && curDF.OutletType == outletType)
                    {
                        result.setResult(true, curDF); 
                        break;
                    }
                }
                
            }
            return result;
        }

        public Result getAllDeliveryPlantOutlet()
        {
            Result result = new Result();
            // A fresh Hashtable is handed out, so callers cannot change the cached table's
            // membership, though the outlet objects are shared. Outlets with Id 0 or below are
            // left out, and Add throws on a repeated unique key.
            Hashtable deliveryPlantOutlets = new Hashtable();
            lock (DatabaseLock.Instance)
            {
                foreach (DF_DeliveryPlantOutlet curDF in m_deliveryPlantOutletsHT.Values)
                {
                    if(curDF.Id > 0)
                        deliveryPlantOutlets.Add(curDF.getUniqueKey(), curDF);
                }

                result.setResult(true, deliveryPlantOutlets);
            }
            return result;
        }

        /// <summary>
        /// One view row per outlet with an Id above 0 for its output (14100 + Id on delivery plant
        /// 1, 14600 + Id on plant 2), with its level and, for a return outlet, the level + 10
        /// description. Ordered by plant, then outlet id.
        /// </summary>
        public Result df_viewOutletLogicPhysicIO()
        {
            Result result = new Result();
            SortedList rows = new SortedList();
            lock (DatabaseLock.Instance)
            {
                try
                {
                    foreach (DF_DeliveryPlantOutlet curDF in m_deliveryPlantOutletsHT.Values)
                    {
                        if (curDF.Id <= 0)
                            continue;
                        ViewLogicPhysicIOs view = new ViewLogicPhysicIOs();
                        view.Id = curDF.Id;
                        view.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_DELIVERY_OUTLET;
                        view.DF_DeliveryPlantLevelId = (DF_DELIVERYPLANT_LEVEL_ID)curDF.DeliveryPlantLevelId;
                        // Example: a return outlet on level 3 gets description 13, and any other
                        // outlet type on level 3 gets 3.
                        view.DeliveryPlantOutletDescription = (DELIVERYPLANT_OUTLET_DESCRIPTION)(curDF.DeliveryPlantLevelId +
                            (curDF.OutletType == DF_DELIVERYPLANTOUTLET_TYPE.RETURN_OUTLET ? 10 : 0));
                        // Plant 2 uses base 14600 and every other plant id uses 14100, so outlet 3
                        // on plant 2 reads logic IO 14603.
                        int logicId = (curDF.DeliveryPlantId == 2 ? 14600 : 14100) + curDF.Id;
                        // The key orders rows by plant, then outlet id: plant 2, outlet 3 gives
                        // 200003, which sorts after all plant 1 rows while ids stay below 100000.
                        // A repeated key makes Add throw into the catch below.
                        rows.Add(curDF.DeliveryPlantId * 100000 + curDF.Id, LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(view,
                            (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject));
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("df_viewOutletLogicPhysicIO: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.GET_ALL_OBJECTS_ERROR;
                    return result;
                }
            }
            // The list is built after the lock is released, from the local rows only.
            ViewLogicPhysicIOsList_Adv list = new ViewLogicPhysicIOsList_Adv();
            foreach (ViewLogicPhysicIOs view in rows.Values)
            {
                list.Add(view);
            }
            result.setResult(true, list);
            return result;
        }

        public Result updateDeliveryPlantOutlet(Result inResult)
        {
            lock (DatabaseLock.Instance)
            {
                DF_DeliveryPlantOutlet curDF = null;
                DF_DeliveryPlantOutlet newDf_DeliveryPlantOutlet = ((DF_DeliveryPlantOutlet)inResult.EntityObject);
                // If the incoming outlet's unique key is not cached, nothing is written to the
                // database.
                curDF = (DF_DeliveryPlantOutlet)m_deliveryPlantOutletsHT[newDf_DeliveryPlantOutlet.getUniqueKey()];

                if (curDF == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.SECTION_NOT_FOUND;
                    return inResult;
                }

                try
                {
                    // The database write comes first, so if it throws, the cache stays unchanged
                    // and UPDATE_TO_DB_ERROR is reported.
                    newDf_DeliveryPlantOutlet = new UpdateStatements().updateDeliveryPlantOutlet(newDf_DeliveryPlantOutlet);
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newDf_DeliveryPlantOutlet, curDF, "Id");
                }
                catch (Exception dce)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.UPDATE_TO_DB_ERROR;
                    return inResult;
                }

                // The caller's Result object is reused and returned carrying the cached outlet,
                // not the object the caller passed in.
                inResult.setResult(true, curDF);
            }
            return inResult;

        }

        public Result replaceDeliveryPlantOutlet(DF_DeliveryPlantOutlet newDeliveryPlantOutlet)
        {
            lock (DatabaseLock.Instance)
            {

                Result result = new Result();
                DF_DeliveryPlantOutlet curDf_DeliveryPlantOutlet = null;
                curDf_DeliveryPlantOutlet = (DF_DeliveryPlantOutlet)m_deliveryPlantOutletsHT[newDeliveryPlantOutlet.getUniqueKey()];

                if (curDf_DeliveryPlantOutlet == null)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.SECTION_NOT_FOUND;
                    return result;
                }

                // Nothing is written to the database here. The cached outlet is changed first and
                // only then sent to all subscribers, the caller included, as Updated, so they
                // receive the copied values.
                BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newDeliveryPlantOutlet, curDf_DeliveryPlantOutlet, "Id");
                ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.DF_DeliveryPlantOutlet, curDf_DeliveryPlantOutlet, Status.Updated);
                result.setResult(true, curDf_DeliveryPlantOutlet);
                return result;
            }

        }

        #endregion







    }
}

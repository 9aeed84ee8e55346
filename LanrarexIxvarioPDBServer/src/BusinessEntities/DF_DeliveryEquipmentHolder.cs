/*
 * Caches the delivery equipment rows in a Hashtable, loaded in one go from the database and
 * afterwards changed only after the matching database statement succeeds. Every read and write
 * takes the DatabaseLock singleton, the same lock the other holders take, so a database write and
 * its cache change happen as one step. After each successful write the cache is updated and the
 * DF_DeliveryEquipment subscribers are notified through ClientServiceAgent with NEW, UPDATED or
 * DELETED. Both alloc methods share one private allocate routine. It drops logic id 0 and can
 * check exclusivity, then inserts only the missing rows in one batch and caches them.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Holds the delivery equipment rows keyed by "logicId-receiverId". A row reserves the
    /// equipment (logic id) for a receiver; a LogicValue above 0 means it is switched on.
    /// </summary>
    public class DF_DeliveryEquipmentHolder
    {
        /// <summary>
        /// Created lazily by Instance under m_syncInstance and then shared by every caller.
        /// </summary>
        private static DF_DeliveryEquipmentHolder instance = null;
        private static object m_syncInstance = new object();

        /// <summary>
        /// Maps key(logicId, receiverId) to DF_DeliveryEquipment; it is replaced wholesale by
        /// loadDeliveryEquipments and otherwise changed only while DatabaseLock is held.
        /// </summary>
        private Hashtable m_deliveryEquipmentHT = new Hashtable();

        private DF_DeliveryEquipmentHolder()
        {
        }

        public static DF_DeliveryEquipmentHolder Instance
        {
            get
            {
                // The lock makes the null check and the creation one step, so two first callers
                // cannot build two holders.
                lock (m_syncInstance)
                {
                    if (instance == null)
                        instance = new DF_DeliveryEquipmentHolder();
                    return instance;
                }
            }
        }

        /// <summary>
        /// Logic id 12 and receiver 3 give "12-3"; the dash keeps that apart from logic id 1 and
        /// receiver 23, which give "1-23".
        /// </summary>
        private static string key(int logicId, int receiverId)
        {
            return logicId + "-" + receiverId;
        }

        public bool loadDeliveryEquipments()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // The field is assigned only after the load returns, so on an exception the
                    // previous table stays; the exception is swallowed and only false reports it.
                    m_deliveryEquipmentHT = new LoadStatements().loadAllDeliveryEquipments();
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fails with OBJECT_NOT_FOUND when the receiver holds no row for the logic id.
        /// </summary>
        public Result getDeliveryEquipment(int logicId, int receiverId)
        {
            lock (DatabaseLock.Instance)
            {
                return BaseEntityHolder.getFrom(m_deliveryEquipmentHT, key(logicId, receiverId));
            }
        }

        /// <summary>
        /// A copy of the table, so it may be walked while rows change.
        /// </summary>
        public Result getAllDeliveryEquipmentHT()
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                // The copy is shallow: callers get the same DF_DeliveryEquipment objects that the
                // cache holds.
                result.setResult(true, new Hashtable(m_deliveryEquipmentHT));
            }
            return result;
        }

        public Result insertDeliveryEquipment(Result inResult)
        {
            lock (DatabaseLock.Instance)
            {
                DF_DeliveryEquipment deliveryEquipment = (DF_DeliveryEquipment)inResult.EntityObject;
                try
                {
                    // The row returned by the insert statement replaces the caller's object, so
                    // the cache and the notification carry what the statement returned.
                    deliveryEquipment = new InsertStatements().insertDeliveryEquipment(deliveryEquipment);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.INSERT_IN_DATABASE_AND_HOLDER_ERROR;
                    return inResult;
                }
                // An existing row with the same key is overwritten, not rejected.
                m_deliveryEquipmentHT[key(deliveryEquipment.LogicId, deliveryEquipment.ReceiverId)] = deliveryEquipment;
                // Subscribers are told only after the database and the cache both hold the row.
                ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.DF_DeliveryEquipment, deliveryEquipment, Status.NEW);
                inResult.setResult(true, deliveryEquipment);
            }
            return inResult;
        }

        /// <summary>
        /// Fails with OBJECT_NOT_FOUND, writing nothing, when the row does not exist.
        /// </summary>
        public Result updateDeliveryEquipment(Result inResult)
        {
            lock (DatabaseLock.Instance)
            {
                DF_DeliveryEquipment deliveryEquipment = (DF_DeliveryEquipment)inResult.EntityObject;
                // The key comes from the incoming object, so changing LogicId or ReceiverId
                // addresses another row and fails unless that row exists.
                string rowKey = key(deliveryEquipment.LogicId, deliveryEquipment.ReceiverId);
                if (!m_deliveryEquipmentHT.ContainsKey(rowKey))
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
                    return inResult;
                }
                try
                {
                    deliveryEquipment = new UpdateStatements().updateDeliveryEquipment(deliveryEquipment);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.UPDATE_TO_DB_ERROR;
                    return inResult;
                }
                // Stored under the key of the incoming object, not of the object the update
                // statement returns.
                m_deliveryEquipmentHT[rowKey] = deliveryEquipment;
                ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.DF_DeliveryEquipment, deliveryEquipment, Status.UPDATED);
                inResult.setResult(true, deliveryEquipment);
            }
            return inResult;
        }

        /// <summary>
        /// Deleting a row that does not exist succeeds.
        /// </summary>
        public bool deleteDeliveryEquipment(int logicId, int receiverId)
        {
            lock (DatabaseLock.Instance)
            {
                string rowKey = key(logicId, receiverId);
                // Read before the delete so the row can still be sent to subscribers; null when
                // nothing is cached under the key.
                DF_DeliveryEquipment deliveryEquipment = (DF_DeliveryEquipment)m_deliveryEquipmentHT[rowKey];
                try
                {
                    // The database delete runs even when nothing is cached; a false from it fails
                    // the call and leaves the cache unchanged.
                    if (!new DeleteStatements().deleteDeliveryEquipment(logicId, receiverId))
                        return false;
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                    return false;
                }
                // Only a cached row is removed and announced, so deleting an unknown row reports
                // success without a notification.
                if (deliveryEquipment != null)
                {
                    m_deliveryEquipmentHT.Remove(rowKey);
                    ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.DF_DeliveryEquipment, deliveryEquipment, Status.DELETED);
                }
            }
            return true;
        }

        /// <summary>
        /// After an operation reset no equipment is reserved or on: every row is deleted.
        /// </summary>
        public bool resetPerformed()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // If the database delete fails, the cache and the clients stay as they were.
                    if (!new DeleteStatements().deleteAllDeliveryEquipment())
                        return false;
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                    return false;
                }
                // Each row is announced as DELETED before Clear, because afterwards there is
                // nothing left to enumerate.
                foreach (DF_DeliveryEquipment deliveryEquipment in m_deliveryEquipmentHT.Values)
                    ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.DF_DeliveryEquipment, deliveryEquipment, Status.DELETED);
                m_deliveryEquipmentHT.Clear();
            }
            return true;
        }

        /// <summary>
        /// Reserves the listed equipment (rows of logic id and receiver, LogicValue 0) for a
        /// delivery that may share it with other deliveries: rows other receivers hold do not
        /// stop it. Rows that already exist are kept as they are.
        /// </summary>
        public bool allocDeliveryEquipmentShared(ArrayList deliveryEquipments)
        {
            // A null exclusiveFor skips the ownership check in allocate.
            return allocate(deliveryEquipments, null);
        }

        /// <summary>
        /// Reserves the listed equipment for the receivers that are the keys of receiverIds: fails,
        /// reserving nothing, when any listed logic id is held by a receiver not among them.
        /// </summary>
        public bool allocDeliveryEquipmentExclusive(ArrayList deliveryEquipments, Hashtable receiverIds)
        {
            // Only the keys of receiverIds are read; its values are ignored.
            return allocate(deliveryEquipments, receiverIds);
        }

        /// <summary>
        /// Logic id 0 is the entities' mark of "no logical IO" and is not reserved.
        /// </summary>
        private bool allocate(ArrayList equipments, Hashtable exclusiveFor)
        {
            // Works on a filtered copy and leaves the caller's list unchanged; logic ids 0, 7 and
            // 9 leave 7 and 9.
            ArrayList deliveryEquipments = new ArrayList();
            foreach (DF_DeliveryEquipment wanted in equipments)
            {
                if (wanted.LogicId > 0)
                    deliveryEquipments.Add(wanted);
            }
            lock (DatabaseLock.Instance)
            {
                // The check runs before any insert, so a conflict leaves the database and the
                // cache untouched.
                if (exclusiveFor != null)
                {
                    Hashtable needed = new Hashtable();
                    foreach (DF_DeliveryEquipment wanted in deliveryEquipments)
                        needed[wanted.LogicId] = null;
                    foreach (DF_DeliveryEquipment held in m_deliveryEquipmentHT.Values)
                    {
                        // Wanting logic id 7 with receiverIds {3} fails when row "7-5" exists, but
                        // rows "7-3" or "8-5" do not stop it.
                        if (needed.ContainsKey(held.LogicId) && !exclusiveFor.ContainsKey(held.ReceiverId))
                        {
                            LogToFile.Instance.logALineToFile("Logical Id: " + held.LogicId + " already allocated to receiver " + held.ReceiverId, true);
                            return false;
                        }
                    }
                }

                // Keyed like the cache, so a pair listed twice is inserted once and an already
                // cached pair not at all.
                Hashtable newRows = new Hashtable();
                foreach (DF_DeliveryEquipment wanted in deliveryEquipments)
                {
                    string rowKey = key(wanted.LogicId, wanted.ReceiverId);
                    // New rows are built from the two ids alone, with 0 as the middle constructor
                    // value whatever the wanted entry holds.
                    if (!m_deliveryEquipmentHT.ContainsKey(rowKey) && !newRows.ContainsKey(rowKey))
                        newRows[rowKey] = new DF_DeliveryEquipment(wanted.LogicId, 0, wanted.ReceiverId);
                }
                // Nothing missing means nothing to insert or announce, and the database is not
                // touched.
                if (newRows.Count == 0)
                    return true;
                try
                {
                    // All new rows go to the database in one call; on false or an exception none
                    // of them is cached.
                    if (!new InsertStatements().insertDeliveryEquipments(new ArrayList(newRows.Values)))
                        return false;
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                    return false;
                }
                // The objects built here, not rows read back from the database, are cached and
                // announced.
                foreach (DictionaryEntry row in newRows)
                {
                    m_deliveryEquipmentHT[row.Key] = row.Value;
                    ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.DF_DeliveryEquipment, row.Value, Status.NEW);
                }
            }
            return true;
        }
    }
}

/*
 * Keeps an in-memory table of delivery plants loaded from the database, and serves reads and
 * updates of it while holding the shared DatabaseLock. An update first writes through
 * UpdateStatements and only then copies the stored values onto the cached object. On a feeding
 * table system, a rename also relabels a fixed set of logic and physical IO signals for plant 1 or
 * 2. Two view methods list those same signals for each plant, ordered by logic IO id.
 * shortenPowerline rescales every disc position on one level by the ratio of new to old line
 * length, saves all changed rows in one database call, then refreshes several other holders'
 * caches.
 */
#region using

using System;
using System.Collections;
using System.Collections.Generic;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

#endregion using

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    //SYNCHRONIZED with DatabaseLock

    /// <summary> This is a singleton class, that will hold all micro mixer delivery plant instances
    /// 
    /// </summary>
    public class DF_DeliveryPlantHolder
    {
        /// <summary>
        /// Lazily creates the single instance. The lock on m_syncInstance keeps two first callers
        /// from each building their own holder.
        /// </summary>
        public static DF_DeliveryPlantHolder Instance
        {
            // Every call enters the lock, not only the first, because the null check sits inside
            // it. The null-coalescing assignment then stores the new holder in the same expression
            // that returns it, so the constructor runs at most once for the life of the process.
            get
            {
                lock (m_syncInstance)
                {
                    return instance ?? (instance = new DF_DeliveryPlantHolder());
                }
            }
        }

        /// <summary>
        /// Cache of delivery plants keyed by plant Id. loadDeliveryPlants replaces it as a whole,
        /// and every reader and writer goes through DatabaseLock.Instance.
        /// </summary>
        private System.Collections.Hashtable m_deliveryPlantHT = new System.Collections.Hashtable();
        /// <summary>
        /// Set once by the Instance getter and never cleared, so the holder and its table live
        /// until the process ends.
        /// </summary>
        private static DF_DeliveryPlantHolder instance = null;
        /// <summary>
        /// A private lock object used only for creating the instance. It is separate from
        /// DatabaseLock, so reading Instance never waits behind database work that another thread
        /// is doing under DatabaseLock.
        /// </summary>
        private static System.Object m_syncInstance = new System.Object();

        /// <summary>
        /// Private, so Instance is the only way to get a holder. The table starts empty: until
        /// loadDeliveryPlants succeeds, getDeliveryPlant finds nothing, every update answers
        /// db_row_doesnot_exist, and both view methods fail.
        /// </summary>
        private DF_DeliveryPlantHolder()
        {
        }


        /// <summary>
        /// Reloads every delivery plant from the database. The new table is assigned only after
        /// loadAllDeliveryPlants returns, so a failed load keeps the previous cache and returns
        /// false.
        /// </summary>
        public bool loadDeliveryPlants()
        {
            // The reload runs under DatabaseLock, so readers and updaters wait for it and then see
            // the new table, never a half-built one.
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // A new LoadStatements is created for each reload; no database helper is kept
                    // between calls.
                    LoadStatements loadStatements = new LoadStatements();

                    //load delivery plant
                    m_deliveryPlantHT = loadStatements.loadAllDeliveryPlants();
                }
                catch (Exception)
                {
                    // The exception is dropped and the caller only sees false. After a failed
                    // first load the table is still the empty one set at construction.
                    return false;
                }
            }

            // Reached only after the assignment has completed. The lock was already released when
            // the block ended.
            return true;
        }

        /// <summary>
        /// Hands out the cached Hashtable itself, not a copy. Callers that change it change the
        /// holder's cache outside the lock.
        /// </summary>
        public Result getAllDeliveryPlantsHT()
        {
            // setResult(true, …) is called on every path, so this method never reports failure,
            // not even when no load has ever succeeded and the table is empty.
            Result result = new Result();

            lock (DatabaseLock.Instance)
            {
                result.setResult(true, m_deliveryPlantHT);
            }

            return result;
        }

        /// <summary>
        /// If the Id is not cached, the Result is returned exactly as it was constructed, with no
        /// setResult call.
        /// </summary>
        public Result getDeliveryPlant(int deliveryPlantId)
        {
            // The Hashtable indexer returns null for a missing key instead of throwing, so the
            // null test is how a missing plant is detected. Both reads happen under the same lock
            // and therefore see the same object.
            Result result = new Result();

            lock (DatabaseLock.Instance)
            {
                if (m_deliveryPlantHT[deliveryPlantId] != null)
                {
                    result.setResult(true, m_deliveryPlantHT[deliveryPlantId]);
                }

            }
            // The view methods call this while they already hold DatabaseLock. Monitor locks are
            // reentrant, so the same thread enters again instead of blocking itself.
            return result;
        }

        /// <summary>
        /// Writes the plant to the database first, then copies the stored values onto the cached
        /// object. Clients holding that cached reference therefore see only values that were
        /// persisted.
        /// </summary>
        public Result updateDeliveryPlant(DF_DeliveryPlant newDeliveryPlant)
        {
            // The database write, the cache copy, the IO relabelling and the subscriber
            // notification all run under DatabaseLock. A concurrent update of any plant, a reload
            // or a view therefore waits until this whole sequence has finished.
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                DF_DeliveryPlant deliveryPlant = null;

                // The Hashtable key is the boxed int Id, so the lookup matches only the same Id
                // type that loadAllDeliveryPlants used as keys.
                deliveryPlant = (DF_DeliveryPlant)m_deliveryPlantHT[newDeliveryPlant.Id];

                // The cache decides whether the plant exists. An Id that loadDeliveryPlants did
                // not bring in reaches neither the database nor the subscribers.
                if (deliveryPlant == null)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.db_row_doesnot_exist;

                    return result;
                }

                // The old name has to be read before copyPropertiesOnEntityObject overwrites the
                // cached object. Otherwise the rename check below could never see a difference.
                string oldname = deliveryPlant.Name;

                // The parameter is overwritten with the object that UpdateStatements hands back,
                // so the values copied onto the cache are what that call returns, not what the
                // caller sent. From here on, any exception leads to db_update_row_failed with a
                // null EntityObject.
                try
                {
                    //update database
                    newDeliveryPlant = new UpdateStatements().updateDeliveryPlant(newDeliveryPlant);

                    //update local
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newDeliveryPlant, deliveryPlant, "Id");

                    #region change names in IOs table for TMS machines

                    // Signal labels are renamed only when the name really changed and this machine
                    // is a feeding table system. Only plant Ids 1 and 2 have a signal set here;
                    // any other Id skips the renaming.
                    if ((oldname != deliveryPlant.Name) && ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.PLANT_TYPE_FEEDING_TABLE_SYSTEM)
                    {
                        // The rename test uses string !=, which is case-sensitive value equality,
                        // so changing "Plant A" to "plant a" counts as a rename. The plant type
                        // lookup is evaluated only when the names differ, because &&
                        // short-circuits.
                        LogicIO logicIO;
                        PhysicIO updatedPhysicIO;

                        // Each plant has a fixed block of logic IO tIDs. Looking one up, resolving
                        // its physical IO and writing the plant's name back must happen in that
                        // order, because the physical IO is found through logicIO.FK_PhysicIO_tID.
                        if (deliveryPlant.Id == 1)
                        {
                            //RobotOK_1:
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.RobotOK_1).EntityObject;
                            // Each signal takes three dependent steps. If getLogicIO yields no
                            // object, reading logicIO.FK_PhysicIO_tID throws a
                            // NullReferenceException, and the catch reports db_update_row_failed
                            // even though the database row and the cached name were already
                            // updated.
                            updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            // Every call in this region passes the same true flag, the plant's Id
                            // and the Name as it stands after the copy, that is, the value
                            // returned from the database update.
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                            //RobotOK_0:NoRobotEmergency_1
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.AllRobotsOff_1).EntityObject;
                            updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                            //DeliveryPlantAlarm - robot1+2 emergency switch
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.EmergencyRobot_1).EntityObject;
                            updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            // These three single signals come first. The loop below adds nine per
                            // level, so renaming plant 1 issues 3 + 10 × 9 = 93
                            // updateLogicPhysicIOState calls.
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                            // Ten levels per plant. Per-level signals are found by adding i - 1 to
                            // the first tID of each group, so every group must hold ten
                            // consecutive tIDs.
                            for (int i = 1; i <= 10; i++)
                            {
                                //FDCFeedingRequest_1
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.FeedingRequest_1_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                // Trace: on the third pass, i = 3, so the tID read is
                                // FeedingRequest_1_1 + 2. On the last pass, i = 10, it is
                                // FeedingRequest_1_1 + 9, the tenth and final entry of the group.
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState1_1
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState1_1_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState2_1
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState2_1_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState3_1
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState3_1_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState1_2
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState1_1_1 + (i - 1) + 10).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                // The second unstack set reuses the first set's enum members plus
                                // 10. UnstackRequestState1_1_1 therefore anchors twenty
                                // consecutive tIDs: offsets 0 to 9 for the first set and 10 to 19
                                // for the second. With i = 3 this reads UnstackRequestState1_1_1 +
                                // 12.
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState2_2
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState2_1_1 + (i - 1) + 10).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState3_2
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState3_1_1 + (i - 1) + 10).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                // Calls are issued one after another as the loop runs. If a later
                                // level throws, the calls already made for earlier levels and
                                // signals are not undone here.
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //FDCFeedingHatchClosed
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.HatchClosed_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //FDCGateHasGoneD
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.SafetyGateOpenD_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //FDCGateHasGoneS
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.SafetyGateOpenS_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                // Hatch and both gate signals use the same i - 1 offset as the
                                // feeding request, each anchored at its own first member:
                                // HatchClosed_1, SafetyGateOpenD_1 and SafetyGateOpenS_1.
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);
                            }

                        }
                        else if (deliveryPlant.Id == 2)
                        {
                            //RobotOK_1:
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.RobotOK_2).EntityObject;
                            // Plant 2 repeats plant 1's sequence step for step, but every tID
                            // comes from DELIVERYPLANT_TWO_LOGICIO_TID. The labels in the short
                            // comments here are the same as in the plant 1 block.
                            updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                            //RobotOK_0:NoRobotEmergency_1
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.AllRobotsOff_2).EntityObject;
                            updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                            //DeliveryPlantAlarm - robot1+2 emergency switch
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.EmergencyRobot_2).EntityObject;
                            updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                            // Same layout as plant one: ten levels, i - 1 offsets, and a +10
                            // offset for the second unstack set.
                            for (int i = 1; i <= 10; i++)
                            {
                                //FDCFeedingRequest_1
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.FeedingRequest_2_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                // For i = 1 the offset is zero, so the first pass reads
                                // FeedingRequest_2_1 itself.
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState1_1
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState1_2_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState2_1
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState2_2_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState3_1
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState3_2_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState1_2
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState1_2_1 + (i - 1) + 10).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                // The + 10 second set: with i = 10 this reaches
                                // UnstackRequestState1_2_1 + 19, the last of the twenty entries in
                                // that group.
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState2_2
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState2_2_1 + (i - 1) + 10).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState3_2
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState3_2_1 + (i - 1) + 10).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //FDCFeedingHatchClosed
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.HatchClosed_2 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //FDCGateHasGoneD
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.SafetyGateOpenD_2 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //FDCGateHasGoneS
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.SafetyGateOpenS_2 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                // Renaming plant 2 makes the same 93 calls as plant 1: 3 single
                                // signals and 9 per level for 10 levels.
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);
                            }
                        }
                    }
                    #endregion

                    // Success is set before subscribers are notified. If notification throws, the
                    // catch below overwrites it with a failure, even though the database and cache
                    // were already updated.
                    result.setResult(true, deliveryPlant);

                    //notify subscribers with new updated values
                    ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.EntityTypeDF_DeliveryPlant, deliveryPlant, Status.StatusModified);
                }
                catch (Exception)
                {
                    // A failure from the relabelling or the notification also lands here. The
                    // caller receives no EntityObject and no exception detail, only the error
                    // code.
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.db_update_row_failed;

                    return result;
                }
                // Reached only after every step, notification included, has finished. EntityObject
                // is the cached instance itself, not the object UpdateStatements returned.
                return result;
            }
        }

        /// <summary>
        /// Variant that takes the new plant inside a Result and returns that same Result object,
        /// filled with the outcome. Unlike the overload above, it sends no subscriber notification.
        /// </summary>
        public Result updateDeliveryPlant(Result inResult)
        {
            // Follows the same lock, lookup, write, copy and relabel sequence as the other
            // overload. It only differs in that it notifies no subscribers and fills in the
            // caller's own Result.
            lock (DatabaseLock.Instance)
            {
                DF_DeliveryPlant deliveryPlant;
                DF_DeliveryPlant newDeliveryPlant;

                // The cast assumes inResult.EntityObject is a DF_DeliveryPlant. Any other object
                // throws here, outside the try block.
                deliveryPlant = (DF_DeliveryPlant)m_deliveryPlantHT[((DF_DeliveryPlant)inResult.EntityObject).Id];


                // The missing-plant outcome is written into inResult, replacing the plant object
                // the caller put there.
                if (deliveryPlant == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.db_row_doesnot_exist;

                    return inResult;
                }

                // Read before the copy below for the same reason as in the other overload: the
                // copy overwrites Name.
                string oldname = deliveryPlant.Name;

                // The same object whose Id was used for the lookup above is cast again. Here it
                // becomes the input for the database write.
                newDeliveryPlant = (DF_DeliveryPlant)inResult.EntityObject;

                // From the database write onward, any exception sets db_update_row_failed and a
                // null EntityObject on inResult.
                try
                {
                    //update database
                    newDeliveryPlant = new UpdateStatements().updateDeliveryPlant(newDeliveryPlant);

                    //update local
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newDeliveryPlant, deliveryPlant, "Id");

                    #region change names in IOs table for TMS machines

                    // Same rename rule: only when the name changed, only on feeding table systems,
                    // and only for plant Ids 1 and 2.
                    if ((oldname != deliveryPlant.Name) && ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.PLANT_TYPE_FEEDING_TABLE_SYSTEM)
                    {
                        LogicIO logicIO;
                        PhysicIO updatedPhysicIO;

                        // Ids other than 1 and 2 fall through both branches. For those plants only
                        // the database row and the cache change, even on a feeding table system.
                        if (deliveryPlant.Id == 1)
                        {
                            //RobotOK_1:
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.RobotOK_1).EntityObject;
                            updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            // Same three dependent steps as in the other overload. A missing logic
                            // IO throws on FK_PhysicIO_tID and ends in db_update_row_failed after
                            // the row was already written.
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                            //RobotOK_0:NoRobotEmergency_1
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.AllRobotsOff_1).EntityObject;
                            updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                            //DeliveryPlantAlarm - robot1+2 emergency switch
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.EmergencyRobot_1).EntityObject;
                            updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                            // Ten levels with i - 1 offsets, and a +10 offset for the second
                            // unstack set. This must stay in step with the tID layout used by the
                            // view methods.
                            for (int i = 1; i <= 10; i++)
                            {
                                //FDCFeedingRequest_1
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.FeedingRequest_1_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                // With i = 5 this reads FeedingRequest_1_1 + 4. Each level's
                                // signal sits at the same offset in every group.
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState1_1
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState1_1_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState2_1
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState2_1_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState3_1
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState3_1_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState1_2
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState1_1_1 + (i - 1) + 10).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                // Trace with i = 1: the first set reads UnstackRequestState1_1_1 +
                                // 0, and this second-set line reads UnstackRequestState1_1_1 + 10,
                                // the eleventh entry.
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState2_2
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState2_1_1 + (i - 1) + 10).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState3_2
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState3_1_1 + (i - 1) + 10).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //FDCFeedingHatchClosed
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.HatchClosed_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //FDCGateHasGoneD
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.SafetyGateOpenD_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //FDCGateHasGoneS
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.SafetyGateOpenS_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                // One pass issues nine calls, in the same order as the other
                                // overload, so both overloads relabel the same 93 signals for
                                // plant 1.
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                            }

                        }
                        else if (deliveryPlant.Id == 2)
                        {
                            //RobotOK_1:
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.RobotOK_2).EntityObject;
                            updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            // Plant 2 in this overload uses the same tID members, offsets and
                            // signal order as the plant 2 branch of the first overload.
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                            //RobotOK_0:NoRobotEmergency_1
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.AllRobotsOff_2).EntityObject;
                            updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                            //DeliveryPlantAlarm - robot1+2 emergency switch
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.EmergencyRobot_2).EntityObject;
                            updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                            // Plant two uses its own tID enum with the same group layout as plant
                            // one.
                            for (int i = 1; i <= 10; i++)
                            {
                                //FDCFeedingRequest_1
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.FeedingRequest_2_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState1_1
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState1_2_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState2_1
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState2_2_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState3_1
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState3_2_1 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState1_2
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState1_2_1 + (i - 1) + 10).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                // With i = 2 this reads UnstackRequestState1_2_1 + 11, paired with
                                // the first-set read at + 1 earlier in the same pass.
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState2_2
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState2_2_1 + (i - 1) + 10).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //UnstackRequestState3_2
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState3_2_1 + (i - 1) + 10).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //FDCFeedingHatchClosed
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.HatchClosed_2 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //FDCGateHasGoneD
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.SafetyGateOpenD_2 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);

                                //FDCGateHasGoneS
                                logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.SafetyGateOpenS_2 + (i - 1)).EntityObject;
                                updatedPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                                // Last signal of the pass. After i = 10 the loop ends with 93
                                // calls made for plant 2.
                                LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(updatedPhysicIO, logicIO, true, deliveryPlant.Id, deliveryPlant.Name);
                            }
                        }
                    }
                    #endregion

                }
                catch (Exception)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.db_update_row_failed;

                    // Leaving through this return releases the lock. inResult goes back with the
                    // failure code and no plant.
                    return inResult;
                }

                // On success inResult points to the cached instance, which now holds the stored
                // values. It no longer refers to the object the caller supplied.
                inResult.setResult(true, deliveryPlant);
            }

            // Every path returns the same Result object the caller passed in, so a caller may also
            // just keep its own reference.
            return inResult;
        }

        /// <summary>
        /// Builds the signal mapping list for plant one. The rows are collected in a SortedList
        /// keyed by LogicIOId, so the returned list is ordered by logic IO id, not by the order
        /// they are added here.
        /// </summary>
        public Result viewAllDeliveryPlantOneLogicPhysicIO()
        {
            // The plant and all its signal lookups are read inside one DatabaseLock section. An
            // update that relabels IO signals therefore cannot run between rows of the same view.
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                // SortedList orders its keys through IComparable. All LogicIOId keys must be of
                // one comparable type, or Add throws and the catch reports db_read_data_failed.
                SortedList sortedList = new SortedList();
                // Only this list leaves the method. The SortedList above exists only to put the
                // rows in key order.
                ViewLogicPhysicIOsList_Adv retList = new ViewLogicPhysicIOsList_Adv();

                try
                {
                    // If plant 1 is not cached, EntityObject is dereferenced through plant.Id
                    // below. The exception is caught and reported as db_read_data_failed.
                    DF_DeliveryPlant plant = (DF_DeliveryPlant)getDeliveryPlant(1).EntityObject;
                    ViewLogicPhysicIOs logicPhysicIO = new ViewLogicPhysicIOs();

                    #region m_liDeliveryPlantOne;
                    logicPhysicIO = new ViewLogicPhysicIOs();
                    // Only the three plant-wide rows take plant.Id as their Id. The rows built in
                    // the loop take the level number i instead.
                    logicPhysicIO.Id = plant.Id;
                    logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_ONE;
                    // Each row pairs the plant 1 view type with a signal type. A client can tell
                    // which signal a row describes without relying on its position in the sorted
                    // output.
                    logicPhysicIO.DF_DeliveryPlantOneType = DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE_ROBOT_OK;
                    LogicIO logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.RobotOK_1).EntityObject;
                    // The object returned by setViewLogicPhysicIOValues replaces logicPhysicIO.
                    // The sort key is read from it after that call, so LogicIOId is whatever that
                    // call left on the row.
                    logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                    // SortedList.Add throws on a duplicate key. Two rows resolving to the same
                    // LogicIOId therefore fail the whole view through the catch block, rather than
                    // one row silently replacing the other.
                    sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                    logicPhysicIO = new ViewLogicPhysicIOs();
                    logicPhysicIO.Id = plant.Id;
                    logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_ONE;
                    logicPhysicIO.DF_DeliveryPlantOneType = DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_ALL_ROBOTS_OFF;
                    logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.AllRobotsOff_1).EntityObject;
                    logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                    sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                    logicPhysicIO = new ViewLogicPhysicIOs();
                    logicPhysicIO.Id = plant.Id;
                    logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_ONE;
                    logicPhysicIO.DF_DeliveryPlantOneType = DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_EMERGENCY_ROBOT;
                    logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.EmergencyRobot_1).EntityObject;
                    logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                    // The three plant-wide rows are added before the loop, but SortedList reorders
                    // them with the rest, so they need not end up first.
                    sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                    // The loop counter serves as the row Id, as the level enum value, and as the i
                    // - 1 offset into each tID group. The start value and the upper bound of 10
                    // must keep matching the ten-entry tID groups.
                    for (int i = (int)DF_DELIVERYPLANT_LEVEL_ID.DF_DELIVERYPLANT_LEVEL_ID_A; i <= 10; i++)
                    {
                        //FDCFeedingRequest_1
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        // Row Ids repeat: each level i yields nine rows that all carry Id i. Only
                        // LogicIOId, the sort key, tells those rows apart.
                        logicPhysicIO.Id = i;
                        // Feeding request, hatch and gate rows carry a level id. The unstack rows
                        // carry an outlet description instead, and neither kind sets the other's
                        // field.
                        logicPhysicIO.DF_DeliveryPlantLevelId = (DF_DELIVERYPLANT_LEVEL_ID)i;
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_ONE;
                        logicPhysicIO.DF_DeliveryPlantOneType = DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_FEEDING_REQUEST_1;
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.FeedingRequest_1_1 + (i - 1)).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        // Three plant-wide rows plus nine per level make 93 rows when every Add
                        // succeeds.
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //UnstackRequestState1_1
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        // Outlet descriptions for the first unstack set use i. The second set
                        // below uses i + 10, mirroring the +10 tID offset.
                        logicPhysicIO.DeliveryPlantOutletDescription = (DELIVERYPLANT_OUTLET_DESCRIPTION)i;
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_ONE;
                        logicPhysicIO.DF_DeliveryPlantOneType = DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_UNSTACK_REQUEST_1;
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState1_1_1 + (i - 1)).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //UnstackRequestState2_1
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        logicPhysicIO.DeliveryPlantOutletDescription = (DELIVERYPLANT_OUTLET_DESCRIPTION)i;
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_ONE;
                        logicPhysicIO.DF_DeliveryPlantOneType = DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_UNSTACK_REQUEST_2;
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState2_1_1 + (i - 1)).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //UnstackRequestState3_1
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        logicPhysicIO.DeliveryPlantOutletDescription = (DELIVERYPLANT_OUTLET_DESCRIPTION)i;
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_ONE;
                        logicPhysicIO.DF_DeliveryPlantOneType = DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_UNSTACK_REQUEST_3;
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState3_1_1 + (i - 1)).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //UnstackRequestState1_2
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        // i + 10 selects the outlet description that belongs to the second unstack
                        // set, in step with the + 10 added to its tID.
                        logicPhysicIO.DeliveryPlantOutletDescription = (DELIVERYPLANT_OUTLET_DESCRIPTION)(i + 10);
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_ONE;
                        // UNSTACK_REQUEST_1 is used for both unstack sets. Only the outlet
                        // description and the tID distinguish this second-set row from its
                        // first-set twin.
                        logicPhysicIO.DF_DeliveryPlantOneType = DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_UNSTACK_REQUEST_1;
                        // Trace with i = 4: outlet description value 14 and tID
                        // UnstackRequestState1_1_1 + 13, against value 4 and + 3 for the first-set
                        // row of the same pass.
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState1_1_1 + (i - 1) + 10).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //UnstackRequestState2_2
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        logicPhysicIO.DeliveryPlantOutletDescription = (DELIVERYPLANT_OUTLET_DESCRIPTION)(i + 10);
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_ONE;
                        logicPhysicIO.DF_DeliveryPlantOneType = DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_UNSTACK_REQUEST_2;
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState2_1_1 + (i - 1) + 10).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //UnstackRequestState3_2
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        logicPhysicIO.DeliveryPlantOutletDescription = (DELIVERYPLANT_OUTLET_DESCRIPTION)(i + 10);
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_ONE;
                        logicPhysicIO.DF_DeliveryPlantOneType = DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_UNSTACK_REQUEST_3;
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.UnstackRequestState3_1_1 + (i - 1) + 10).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //FDCFeedingHatchClosed
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        logicPhysicIO.DF_DeliveryPlantLevelId = (DF_DELIVERYPLANT_LEVEL_ID)i;
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_ONE;
                        logicPhysicIO.DF_DeliveryPlantOneType = DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_HATCH_CLOSED;
                        // HatchClosed_1 heads a ten-entry group of its own, read with the same i -
                        // 1 offset as the feeding requests.
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.HatchClosed_1 + (i - 1)).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //FDCGateHasGoneD
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        logicPhysicIO.DF_DeliveryPlantLevelId = (DF_DELIVERYPLANT_LEVEL_ID)i;
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_ONE;
                        logicPhysicIO.DF_DeliveryPlantOneType = DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_SAFETY_GATE_OPEN_D;
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.SafetyGateOpenD_1 + (i - 1)).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //FDCGateHasGoneS
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        logicPhysicIO.DF_DeliveryPlantLevelId = (DF_DELIVERYPLANT_LEVEL_ID)i;
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_ONE;
                        logicPhysicIO.DF_DeliveryPlantOneType = DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_SAFETY_GATE_OPEN_S;
                        // Last of the nine rows per pass. The gate rows carry the level id like
                        // the hatch and feeding rows.
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_ONE_LOGICIO_TID.SafetyGateOpenS_1 + (i - 1)).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);
                    }

                    // Copies the rows in key order into the returned list.
                    IDictionaryEnumerator iDicEN = sortedList.GetEnumerator();
                    // The cast back to ViewLogicPhysicIOs holds because only such objects were
                    // added to the SortedList.
                    while (iDicEN.MoveNext())
                        retList.Add((ViewLogicPhysicIOs)iDicEN.Value);

                    // Success is set only after all rows were added. An exception on any single
                    // signal yields no partial list.
                    result.setResult(true, retList);
                    #endregion
                }
                catch (Exception)
                {
                    // The exception is dropped, so callers see the same db_read_data_failed
                    // whether plant 1 was missing or two rows shared a LogicIOId.
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.db_read_data_failed;
                    return result;
                }
                return result;
            }
        }

        /// <summary>
        /// Builds the signal mapping list for plant two, ordered by LogicIOId through the
        /// SortedList. It uses the same row layout as plant one, with the DELIVERY_PLANT_TWO types
        /// and the plant two tID enum.
        /// </summary>
        public Result viewAllDeliveryPlantTwoLogicPhysicIO()
        {
            // Plant 2 and all its signals are read inside one DatabaseLock section, as for plant
            // one.
            lock (DatabaseLock.Instance)
            {

                Result result = new Result();

                SortedList sortedList = new SortedList();
                ViewLogicPhysicIOsList_Adv retList = new ViewLogicPhysicIOsList_Adv();

                try
                {
                    // getDeliveryPlant re-enters DatabaseLock on the same thread. If plant 2 is
                    // not cached, plant.Id below throws and the catch reports db_read_data_failed.
                    DF_DeliveryPlant plant = (DF_DeliveryPlant)getDeliveryPlant(2).EntityObject;
                    ViewLogicPhysicIOs logicPhysicIO = new ViewLogicPhysicIOs();

                    #region m_liDeliveryPlantTwo;

                    logicPhysicIO = new ViewLogicPhysicIOs();
                    logicPhysicIO.Id = plant.Id;
                    logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_TWO;
                    // Plant two rows set DF_DeliveryPlantTwoType and the plant two view type, and
                    // never DF_DeliveryPlantOneType. A client can tell the plants apart by either
                    // field.
                    logicPhysicIO.DF_DeliveryPlantTwoType = DELIVERY_PLANT_TWO_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_TWO_INPUT_OUTPUT_TYPE_ROBOT_OK;
                    LogicIO logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.RobotOK_2).EntityObject;
                    logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                    // A duplicate LogicIOId throws here as well and ends in db_read_data_failed.
                    sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                    logicPhysicIO = new ViewLogicPhysicIOs();
                    logicPhysicIO.Id = plant.Id;
                    logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_TWO;
                    logicPhysicIO.DF_DeliveryPlantTwoType = DELIVERY_PLANT_TWO_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_ALL_ROBOTS_OFF;
                    logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.AllRobotsOff_2).EntityObject;
                    logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                    sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                    logicPhysicIO = new ViewLogicPhysicIOs();
                    logicPhysicIO.Id = plant.Id;
                    logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_TWO;
                    logicPhysicIO.DF_DeliveryPlantTwoType = DELIVERY_PLANT_TWO_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_EMERGENCY_ROBOT;
                    logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.EmergencyRobot_2).EntityObject;
                    logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                    sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                    // The loop counter is the row Id, the level enum value and the i - 1 tID
                    // offset. The upper bound of 10 matches the ten-entry tID groups.
                    for (int i = (int)DF_DELIVERYPLANT_LEVEL_ID.DF_DELIVERYPLANT_LEVEL_ID_A; i <= 10; i++)
                    {
                        //FDCFeedingRequest_1
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        logicPhysicIO.DF_DeliveryPlantLevelId = (DF_DELIVERYPLANT_LEVEL_ID)i;
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_TWO;
                        logicPhysicIO.DF_DeliveryPlantTwoType = DELIVERY_PLANT_TWO_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_FEEDING_REQUEST_2;
                        // Trace: for i = 10 this reads FeedingRequest_2_1 + 9, the last entry of
                        // the plant two feeding group.
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.FeedingRequest_2_1 + (i - 1)).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //UnstackRequestState1_1
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        logicPhysicIO.DeliveryPlantOutletDescription = (DELIVERYPLANT_OUTLET_DESCRIPTION)i;
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_TWO;
                        logicPhysicIO.DF_DeliveryPlantTwoType = DELIVERY_PLANT_TWO_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_UNSTACK_REQUEST_1;
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState1_2_1 + (i - 1)).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //UnstackRequestState2_1
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        logicPhysicIO.DeliveryPlantOutletDescription = (DELIVERYPLANT_OUTLET_DESCRIPTION)i;
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_TWO;
                        logicPhysicIO.DF_DeliveryPlantTwoType = DELIVERY_PLANT_TWO_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_UNSTACK_REQUEST_2;
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState2_2_1 + (i - 1)).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //UnstackRequestState3_1
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        logicPhysicIO.DeliveryPlantOutletDescription = (DELIVERYPLANT_OUTLET_DESCRIPTION)i;
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_TWO;
                        logicPhysicIO.DF_DeliveryPlantTwoType = DELIVERY_PLANT_TWO_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_UNSTACK_REQUEST_3;
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState3_2_1 + (i - 1)).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //UnstackRequestState1_2
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        // i + 10 pairs the second unstack set's outlet description with its + 10
                        // tID offset.
                        logicPhysicIO.DeliveryPlantOutletDescription = (DELIVERYPLANT_OUTLET_DESCRIPTION)(i + 10);
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_TWO;
                        logicPhysicIO.DF_DeliveryPlantTwoType = DELIVERY_PLANT_TWO_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_UNSTACK_REQUEST_1;
                        // With i = 7 the outlet description value is 17 and the tID is
                        // UnstackRequestState1_2_1 + 16.
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState1_2_1 + (i - 1) + 10).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //UnstackRequestState2_2
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        logicPhysicIO.DeliveryPlantOutletDescription = (DELIVERYPLANT_OUTLET_DESCRIPTION)(i + 10);
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_TWO;
                        logicPhysicIO.DF_DeliveryPlantTwoType = DELIVERY_PLANT_TWO_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_UNSTACK_REQUEST_2;
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState2_2_1 + (i - 1) + 10).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //UnstackRequestState3_2
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        logicPhysicIO.DeliveryPlantOutletDescription = (DELIVERYPLANT_OUTLET_DESCRIPTION)(i + 10);
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_TWO;
                        logicPhysicIO.DF_DeliveryPlantTwoType = DELIVERY_PLANT_TWO_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_UNSTACK_REQUEST_3;
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.UnstackRequestState3_2_1 + (i - 1) + 10).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //FDCFeedingHatchClosed
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        logicPhysicIO.DF_DeliveryPlantLevelId = (DF_DELIVERYPLANT_LEVEL_ID)i;
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_TWO;
                        logicPhysicIO.DF_DeliveryPlantTwoType = DELIVERY_PLANT_TWO_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_HATCH_CLOSED;
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.HatchClosed_2 + (i - 1)).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        // HatchClosed_2 anchors its own ten-entry group. It is read with the same
                        // i - 1 offset as the other per-level signals.
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //FDCGateHasGoneD
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        logicPhysicIO.DF_DeliveryPlantLevelId = (DF_DELIVERYPLANT_LEVEL_ID)i;
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_TWO;
                        logicPhysicIO.DF_DeliveryPlantTwoType = DELIVERY_PLANT_TWO_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_SAFETY_GATE_OPEN_D;
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.SafetyGateOpenD_2 + (i - 1)).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);

                        //FDCGateHasGoneS
                        logicPhysicIO = new ViewLogicPhysicIOs();
                        logicPhysicIO.Id = i;
                        logicPhysicIO.DF_DeliveryPlantLevelId = (DF_DELIVERYPLANT_LEVEL_ID)i;
                        logicPhysicIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.VIEW_LOGIC_PHYSIC_IO_TYPE_DELIVERY_PLANT_TWO;
                        logicPhysicIO.DF_DeliveryPlantTwoType = DELIVERY_PLANT_TWO_INPUT_OUTPUT_TYPE.DELIVERY_PLANT_INPUT_OUTPUT_TYPE_SAFETY_GATE_OPEN_S;
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO((int)DELIVERYPLANT_TWO_LOGICIO_TID.SafetyGateOpenS_2 + (i - 1)).EntityObject;
                        logicPhysicIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(logicPhysicIO, logicIO);
                        sortedList.Add(logicPhysicIO.LogicIOId, logicPhysicIO);
                    }

                    // Copies the rows in key order into the returned list.
                    IDictionaryEnumerator iDicEN = sortedList.GetEnumerator();
                    while (iDicEN.MoveNext())
                        retList.Add((ViewLogicPhysicIOs)iDicEN.Value);

                    // On success the list holds 93 rows, the same count as plant one, ordered by
                    // LogicIOId.
                    result.setResult(true, retList);

                    #endregion
                }
                catch (Exception)
                {
                    // The exception is dropped, and the result carries only db_read_data_failed
                    // and a null EntityObject.
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.db_read_data_failed;
                    return result;
                }
                return result;
            }
        }

        /// <summary>
        /// Shortens one level's feed line by a number of discs. Every position on that line is
        /// rescaled by newLength / oldLength. For example, 200 discs with 50 removed gives a ratio
        /// of 0.75, so position 101 becomes 75.75 and is rounded to 76.
        /// </summary>
        public Result shortenPowerline(int deliveryplantId, int deliveryplantLevelId, int discsRemovedFromPowerline)
        {
            // The whole shortening runs under DatabaseLock, from reading the level through the
            // database write, the cache refreshes and the notification.
            lock (DatabaseLock.Instance)
            {
                // On failure paths only ErrorCode is written to this Result. Only the success path
                // calls setResult.
                Result result = new Result();

                // Works on clones so the cached level, outlets, valves and silos stay unchanged
                // until the database update succeeds. The holders are then refreshed from the
                // objects it returns.
                Pipe deliveryPlantLevel = PipeHolder.Instance.getDeliveryPlantLevel(deliveryplantId, deliveryplantLevelId).clone();

                // A zero length would make the ratio a division by zero, and removing more discs
                // than exist would give a negative length. Removing exactly the full length is
                // allowed and scales every position to 0. A negative count is not rejected and
                // lengthens the line, scaling positions up.
                if (deliveryPlantLevel.DF_PowerlineLengthInDiscs == 0 || deliveryPlantLevel.DF_PowerlineLengthInDiscs < discsRemovedFromPowerline)
                {
                    // Nothing has been written at this point, and the cached level was not touched
                    // because only its clone was read.
                    result.ErrorCode = ERROR_CODE.powerline_shortening_failed;
                    return result;
                }

                //move Return Entrance Discs
                double oldPowerlineSize = deliveryPlantLevel.DF_PowerlineLengthInDiscs;
                // Held as double so newPowerlineSize / oldPowerlineSize is a fractional ratio;
                // integer division would truncate it to 0 for any real shortening.
                double newPowerlineSize = deliveryPlantLevel.DF_PowerlineLengthInDiscs - discsRemovedFromPowerline;

                // Math.Round with 0 digits uses banker's rounding, so an exact .5 goes to the even
                // neighbour. For example, 12.5 gives 12 and 13.5 gives 14.
                deliveryPlantLevel.DF_ReturnEntrancePosition = (int)Math.Round(deliveryPlantLevel.DF_ReturnEntrancePosition * (newPowerlineSize / oldPowerlineSize), 0);
                // The cast back to int is exact, because newPowerlineSize is a whole number of
                // discs.
                deliveryPlantLevel.DF_PowerlineLengthInDiscs = (int)newPowerlineSize;


                //liDeliveryPlantOutlets -- Move 0|1, no deleting
                ArrayList liDeliveryPlantOutlets = new ArrayList();
                // The T and R outlets are always moved and never removed. If either is missing for
                // this level, the cast or .clone() throws before the try block.
                DF_DeliveryPlantOutlet outletT = ((DF_DeliveryPlantOutlet)DF_DeliveryPlantOutletHolder.Instance.getDeliveryPlantOutlet(deliveryplantId, deliveryplantLevelId, DF_DELIVERYPLANTOUTLET_TYPE.OUTLET_TYPE_T).EntityObject).clone();
                // Worked trace: a 100-disc line shortened by 30 gives a ratio of 0.7. Outlet T at
                // 15 discs becomes 10.5, which rounds to the even 10. A return entrance at 45
                // becomes 31.5 and rounds to 32.
                outletT.DistanceInDiscsToOutlet = (int)Math.Round((double)outletT.DistanceInDiscsToOutlet * (newPowerlineSize / oldPowerlineSize), 0);
                liDeliveryPlantOutlets.Add(outletT);

                DF_DeliveryPlantOutlet outletR = ((DF_DeliveryPlantOutlet)DF_DeliveryPlantOutletHolder.Instance.getDeliveryPlantOutlet(deliveryplantId, deliveryplantLevelId, DF_DELIVERYPLANTOUTLET_TYPE.OUTLET_TYPE_R).EntityObject).clone();
                // There is no (double) cast here, yet the result matches the T outlet. The ratio
                // is already a double, so the int distance is promoted before the multiplication.
                outletR.DistanceInDiscsToOutlet = (int)Math.Round(outletR.DistanceInDiscsToOutlet * (newPowerlineSize / oldPowerlineSize), 0);
                // This list always holds exactly the T outlet and then the R outlet.
                liDeliveryPlantOutlets.Add(outletR);

                //liDeliveryPlantLevelOutlets
                ArrayList liDeliveryPlantLevelOutlets = new ArrayList();

                MP_Outlet arrayOutlet = null;

                // Walks every valve number from first to last on the level inclusive. Each outlet
                // in that range must exist in MP_OutletHolder, or the lookup throws outside the
                // try block.
                for (int j = deliveryPlantLevel.DF_FirstValveOnLevel; j <= deliveryPlantLevel.DF_LastValveOnLevel; j++)
                {
                    // If DF_FirstValveOnLevel is greater than DF_LastValveOnLevel, neither valve
                    // loop runs and both lists go to the database empty.
                    arrayOutlet = ((MP_Outlet)MP_OutletHolder.Instance.getOutlet(j).EntityObject).clone();

                    // Positions of zero or below are left alone and not sent to the database. Only
                    // outlets with a position greater than zero are rescaled.
                    if (arrayOutlet.DF_DiscPosition > 0) //active disabling
                    {
                        // Trace with a ratio of 0.7: position 7 becomes 4.9 and rounds to 5, and
                        // position 1 becomes 0.7 and rounds to 1. With a ratio of 0.4, position 1
                        // becomes 0.4 and rounds to 0, and later shortenings then skip it through
                        // the > 0 test.
                        arrayOutlet.DF_DiscPosition = (int)Math.Round(arrayOutlet.DF_DiscPosition * (newPowerlineSize / oldPowerlineSize), 0);

                        // Only rescaled outlets are sent. The ones left out keep both their
                        // database row and their cached value.
                        liDeliveryPlantLevelOutlets.Add(arrayOutlet);
                    }
                }

                //liDeliveryPlantLevelFeedValves
                ArrayList liDeliveryPlantLevelFeedValves = new ArrayList();
                
                FeedingValve arrayFeedValve = null;

                // Same inclusive valve range as the outlets. Feeding valves with a position of
                // zero or below are left untouched.
                for (int j = deliveryPlantLevel.DF_FirstValveOnLevel; j <= deliveryPlantLevel.DF_LastValveOnLevel; j++)
                {
                    // Uses the same valve numbers as the outlet loop. A number with no
                    // FeedingValve makes this line throw outside the try, so the exception reaches
                    // the caller and nothing has been written.
                    arrayFeedValve = ((FeedingValve)FeedingValveHolder.Instance.getFeedingValve(j).EntityObject).clone();

                    if (arrayFeedValve.DF_DiscPosition > 0) //active disabling
                    {
                        arrayFeedValve.DF_DiscPosition = (int)Math.Round(arrayFeedValve.DF_DiscPosition * (newPowerlineSize / oldPowerlineSize), 0);

                        // Like the outlet list, this holds only valves whose position was greater
                        // than zero before rescaling.
                        liDeliveryPlantLevelFeedValves.Add(arrayFeedValve);
                    }
                }

                // Both lists stay empty unless level A is shortened, and they are still handed to
                // the database call.
                ArrayList liMixsilos = new ArrayList();
                ArrayList liDF_SectionSilo = new ArrayList();
                // Mixsilo and section silo return positions are rescaled only when level A is
                // shortened. Shortening any other level leaves them as they are.
                if (deliveryplantLevelId == (int)DF_DELIVERYPLANT_LEVEL_ID.DF_DELIVERYPLANT_LEVEL_ID_A)
                {
                    // The loop walks the cached mixsilo list but changes only clones. The cache
                    // keeps the old distances until replaceMixsilo runs after the database write.
                    MP_MixsiloList_Adv mixsilos = (MP_MixsiloList_Adv)MP_MixsiloHolder.Instance.getAllMixsilo().EntityObject;
                    foreach (MP_Mixsilo mixsilo in mixsilos)
                    {
                        // Each mixsilo holds a separate return distance per plant. Only the field
                        // for the plant being shortened is scaled, and a plant Id other than 1 or
                        // 2 collects no mixsilos.
                        if (deliveryplantId == (int)DF_DELIVERYPLANT_ID.DF_DELIVERYPLANT_ID_1)
                        {
                            if (mixsilo.DF_DistanceToReturnOutletDeliveryPlantOne > 0)
                            {
                                MP_Mixsilo updatingMixsilo = mixsilo.cloneMixSilo();

                                // Trace with a ratio of 0.75: a distance of 30 becomes 22.5 and
                                // rounds to the even 22.
                                updatingMixsilo.DF_DistanceToReturnOutletDeliveryPlantOne = (int)Math.Round(updatingMixsilo.DF_DistanceToReturnOutletDeliveryPlantOne * (newPowerlineSize / oldPowerlineSize), 0);

                                liMixsilos.Add(updatingMixsilo);
                            }
                        }
                        else if (deliveryplantId == (int)DF_DELIVERYPLANT_ID.DF_DELIVERYPLANT_ID_2)
                        {
                            if (mixsilo.DF_DistanceToReturnOutletDeliveryPlantTwo > 0)
                            {
                                MP_Mixsilo updatingMixsilo = mixsilo.cloneMixSilo();

                                // Trace with a ratio of 0.75: a plant two distance of 50 becomes
                                // 37.5 and rounds to the even 38.
                                updatingMixsilo.DF_DistanceToReturnOutletDeliveryPlantTwo = (int)Math.Round(updatingMixsilo.DF_DistanceToReturnOutletDeliveryPlantTwo * (newPowerlineSize / oldPowerlineSize), 0);

                                liMixsilos.Add(updatingMixsilo);
                            }
                        }
                    }

                    // Section silos are read from DF_SectionSiloHolder inside the same lock as
                    // every other lookup in this method.
                    DF_SectionSiloList_Adv sectionsilos = (DF_SectionSiloList_Adv)DF_SectionSiloHolder.Instance.getAllSectionSilos().EntityObject;
                    foreach (DF_SectionSilo sectionsilo in sectionsilos)
                    {
                        // Section silos are not filtered by plant. Every one with a positive
                        // return position is rescaled whenever level A of either plant is
                        // shortened.
                        if (sectionsilo.ReturnOutletPositionInDisc > 0)
                        {
                            DF_SectionSilo updatingSectionSilo = sectionsilo.clone();

                            // Trace with a ratio of 0.7: a return outlet position of 20 becomes
                            // exactly 14.
                            updatingSectionSilo.ReturnOutletPositionInDisc = (int)Math.Round(updatingSectionSilo.ReturnOutletPositionInDisc * (newPowerlineSize / oldPowerlineSize), 0);

                            liDF_SectionSilo.Add(updatingSectionSilo);
                        }
                    }
                }

                //update
                ArrayList relatedTables = null;
                // Only the database call and the cache refresh after it are guarded. Any exception
                // earlier in the method, from a missing level, outlet, valve or silo, reaches the
                // caller without being logged.
                try
                {
                    // All rows go to the database together. The related tables it returns are
                    // matched by table name, so these strings must match the names
                    // UpdateStatements produces, and any unmatched name is skipped.
                    relatedTables = new UpdateStatements().shortenPowerline(deliveryPlantLevel, liDeliveryPlantOutlets, liDeliveryPlantLevelOutlets, liDeliveryPlantLevelFeedValves, liMixsilos, liDF_SectionSilo);
                    // Tables are handled in the order the database layer returns them. If
                    // shortenPowerline returns null, this foreach throws and the catch below logs
                    // it.
                    foreach (RelatedTable relatedTable in relatedTables)
                    {
                        //DF_DeliveryPlantLevel
                        if (relatedTable.TableName.Equals("DeliveryPlantLevel"))
                        {
                            // The cache is refreshed from the object the database layer returned,
                            // not from the local clone. Subscribers are then sent the cached
                            // instance read back from PipeHolder.
                            PipeHolder.Instance.replacePipe((Pipe)relatedTable.ReturnObject);

                            // The level is read back with the Ids of the returned Pipe. The
                            // notification therefore carries the instance PipeHolder now holds
                            // under those Ids.
                            ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.EntityTypeDF_DeliveryPlantLevel,
                                PipeHolder.Instance.getDeliveryPlantLevel
                                    ((((Pipe)relatedTable.ReturnObject).DF_DeliveryPlantId),
                                     ((Pipe)relatedTable.ReturnObject).DF_DeliveryPlantLevelId),
                                 Status.StatusModified);
                            // continue skips the remaining name checks, because each RelatedTable
                            // matches at most one name.
                            continue;
                        }

                        //DF_DeliveryPlantOutlet
                        if (relatedTable.TableName.Equals("DeliveryPlantOutletsAL"))
                        {
                            // ReturnObject is cast to ArrayList, and each element is replaced in
                            // DF_DeliveryPlantOutletHolder one at a time. Succeed on each returned
                            // Result decides whether processing continues.
                            foreach (var relatedTableItem in (ArrayList)relatedTable.ReturnObject)
                            {
                                // A failed replace stops processing at this point. Tables handled
                                // earlier in the loop stay replaced in the cache, and later ones
                                // keep their old values.
                                if (DF_DeliveryPlantOutletHolder.Instance.replaceDeliveryPlantOutlet((DF_DeliveryPlantOutlet)relatedTableItem).Succeed == false)
                                {
                                    // No setResult here, only the error code. The database already
                                    // holds every shortened value at this point.
                                    result.ErrorCode = ERROR_CODE.db_update_row_failed;
                                    return result;
                                }
                            }
                            continue;
                        }

                        //Outlet
                        if (relatedTable.TableName.Equals("OutletsAL"))
                        {
                            foreach (var relatedTableItem in (ArrayList)relatedTable.ReturnObject)
                            {
                                // MP_OutletHolder reports through a Result's Succeed flag, as the
                                // delivery plant outlet holder does.
                                if (MP_OutletHolder.Instance.replaceOutlet((MP_Outlet)relatedTableItem).Succeed == false)
                                {
                                    result.ErrorCode = ERROR_CODE.db_update_row_failed;
                                    return result;
                                }
                            }
                            continue;
                        }

                        //FeedingValve
                        if (relatedTable.TableName.Equals("FeedingValvesAL"))
                        {
                            foreach (var relatedTableItem in (ArrayList)relatedTable.ReturnObject)
                            {
                                // replaceFeedingValve returns a bool directly rather than a
                                // Result, so it is compared with false.
                                if (FeedingValveHolder.Instance.replaceFeedingValve((FeedingValve)relatedTableItem) == false)
                                {
                                    result.ErrorCode = ERROR_CODE.db_update_row_failed;
                                    return result;
                                }
                            }
                            continue;
                        }

                        //Mixsilo
                        if (relatedTable.TableName.Equals("DF_MixsiloAL"))
                        {
                            foreach (var relatedTableItem in (ArrayList)relatedTable.ReturnObject)
                            {
                                // replaceMixsilo is called with true as a second argument for
                                // every mixsilo in the returned list.
                                if (MP_MixsiloHolder.Instance.replaceMixsilo((MP_Mixsilo)relatedTableItem, true) == false)
                                {
                                    result.ErrorCode = ERROR_CODE.db_update_row_failed;
                                    return result;
                                }
                            }
                            continue;
                        }
                        
                        //SectionSilo
                        if (relatedTable.TableName.Equals("DF_SectionSiloAL"))
                        {
                            foreach (var relatedTableItem in (ArrayList)relatedTable.ReturnObject)
                            {
                                // replaceSectionSilo also returns a bool. A false value ends the
                                // method with db_update_row_failed, and later tables are left
                                // unprocessed.
                                if (DF_SectionSiloHolder.Instance.replaceSectionSilo((DF_SectionSilo)relatedTableItem) == false)
                                {
                                    result.ErrorCode = ERROR_CODE.db_update_row_failed;
                                    return result;
                                }
                            }
                            continue;
                        }
                    }

                    // Success carries the refreshed cached level, read back after replacePipe.
                    result.setResult(true, PipeHolder.Instance.getDeliveryPlantLevel(deliveryPlantLevel.DF_DeliveryPlantId, deliveryPlantLevel.DF_DeliveryPlantLevelId));
                }
                catch (Exception e)
                {
                    // Unlike the other methods, this one logs the exception before reporting
                    // db_update_row_failed.
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                    // If the database call itself threw, every cache is unchanged. If a
                    // replacement threw, the tables handled before it stay refreshed. In both
                    // cases only the error code is set.
                    result.ErrorCode = ERROR_CODE.db_update_row_failed;
                }
                // Shared exit for the success path and the logged failure. The early failure
                // returns inside the loop bypass it.
                return result;
            }
        }
    }
}

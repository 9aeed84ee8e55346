/*
 * Keeps an in-memory table of active deliveries, one per receiver id, mirrors inserts, updates and
 * deletes into the database, and pushes every change to client subscribers. A single shared
 * instance is created lazily, and its constructor starts a thread that loops forever. About once
 * per second that loop recomputes pulled, delivered and returned amounts and section-silo timings
 * for each held delivery from pulse counters, feedhoppers, plants, outlets and pipes, then
 * publishes each one as UPDATED. Whenever both locks are held, DatabaseLock is taken first and the
 * table's SyncRoot second. Until loadActiveDeliveries or insertActiveDelivery adds entries, the
 * loop finds an empty table and publishes nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using System.Threading;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class DF_ActiveDeliveryHolder
    {
        /// <summary>
        /// Set once by the Instance getter; this class never sets it back to null, so the one
        /// object and its background thread last for the life of the process.
        /// </summary>
        private static DF_ActiveDeliveryHolder instance = null;
        /// <summary>
        /// Guards only the creation check in Instance and is separate from DatabaseLock, so getting
        /// the instance never waits on database work or on the background loop.
        /// </summary>
        private static object m_syncInstance = new object();

        //Entity holder
        private Hashtable m_activeDeliveryHT = new Hashtable();

        /// <summary>
        /// The whole check-and-create runs under m_syncInstance, so concurrent first callers get
        /// one object and only one background thread is started; every later read still takes the
        /// lock.
        /// </summary>
        public static DF_ActiveDeliveryHolder Instance
        {
            get
            {
                lock (m_syncInstance)
                {
                    if (instance == null)
                    {
                        instance = new DF_ActiveDeliveryHolder();
                    }
                    return instance;
                }
            }
        }
        /// <summary>
        /// Holds the thread running updateGuiWithActiveDelivery; this class keeps the reference but
        /// never joins or stops the thread.
        /// </summary>
        private Thread updateGuiThead;

        /// <summary>
        /// Private, so Instance is the only way to construct the holder. The thread starts before
        /// the constructor returns, and its first pass works on the empty table from the field
        /// initializer unless a load has already replaced it.
        /// </summary>
        private DF_ActiveDeliveryHolder()
        {
            updateGuiThead = new Thread(updateGuiWithActiveDelivery);
            updateGuiThead.Start();
        }

        /// <summary>
        /// Loads all active deliveries from the database into the holder.
        /// </summary>
        /// <returns></returns>
        public bool loadActiveDeliveries()
        {
            // The table reference is swapped under DatabaseLock only, not under the old table's
            // SyncRoot. Every reader that locks SyncRoot takes DatabaseLock first, so no reader
            // can be between the two locks while the reference changes. Any exception leaves the
            // previous table in place and returns false without logging.
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // The whole table is replaced, so entries held in memory but missing from the
                    // load are dropped without any subscriber notification.
                    m_activeDeliveryHT = new LoadStatements().loadAllActiveDeliveries();
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Inserts an active delivery in the database and the holder.
        /// </summary>
        /// <param name="inResult"></param>
        /// <returns></returns>
        public Result insertActiveDelivery(Result inResult)
        {
            lock (DatabaseLock.Instance)
            {

                // Returned unset if any step throws, including a failed cast when EntityObject is
                // not a DF_ActiveDelivery; callers then see only what the Result constructor
                // leaves.
                Result outResult = new Result();
                try
                {
                    DF_ActiveDelivery activeDelivery = (DF_ActiveDelivery)(inResult.EntityObject);
                    // Whatever the insert returns replaces the caller's object from here on: it is
                    // the instance stored, published and returned.
                    activeDelivery = new InsertStatements().insertActiveDelivery(activeDelivery);
                    // The table is keyed by ReceiverId, so an insert for a receiver that already
                    // has an active delivery replaces the held entry, and subscribers still get
                    // Status.NEW rather than UPDATED.
                    lock (m_activeDeliveryHT.SyncRoot)
                    {
                        //Add to Hashtable only
                        m_activeDeliveryHT[activeDelivery.ReceiverId] = activeDelivery;
                    }
                    //Update external subscribers
                    ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.DF_ACTIVEDELIVERY, activeDelivery,
                                                                                        Status.NEW);
                    // Reached only after the database insert, the table write and the notification
                    // all succeed; a throw from the notification leaves the new entry in the table
                    // while the caller gets the unset result.
                    outResult.setResult(true, activeDelivery);

                }
                catch (Exception exception)
                {
                    // Failures are logged with their stack trace and are not passed on, so the
                    // caller learns of them only through the unset result.
                    LogToFile.Instance.logALineToFile(exception.Message + "\n" + exception.StackTrace, true);
                }

                return outResult;
            }
        }

        /// <summary>
        /// Deletes the active delivery of the given receiver.
        /// </summary>
        /// <param name="receiverId"></param>
        /// <returns></returns>
        public bool deleteActiveDelivery(int receiverId)
        {
            // The nested call to getActiveDelivery takes DatabaseLock again on the same thread; a
            // C# lock is re-entrant, so this does not block.
            lock (DatabaseLock.Instance)
            {
                //Function to return
                bool retVal;
                try
                {

                    // A receiver with no held delivery counts as already deleted: true is returned
                    // with no database call and no notification.
                    if (m_activeDeliveryHT[receiverId] != null)
                    {
                        // The entity is read before removal so it can still be sent with
                        // Status.DELETED after the table no longer holds it.
                        DF_ActiveDelivery activeDelivery = (DF_ActiveDelivery)(getActiveDelivery(receiverId).EntityObject);
                        retVal = new DeleteStatements().deleteActiveDelivery(receiverId);
                        // When the database delete reports false, the entry stays in the table, no
                        // notification goes out and false is returned.
                        if (retVal)
                        {

                            lock (m_activeDeliveryHT.SyncRoot)
                            {
                                //Remove active delivery
                                m_activeDeliveryHT.Remove(receiverId);

                            }
                            //Update external subscribers
                            ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.DF_ACTIVEDELIVERY, activeDelivery,
                                                                                 Status.DELETED);
                        }
                    }
                    else
                    {
                        retVal = true;
                    }
                }
                catch (Exception exception)
                {
                    LogToFile.Instance.logALineToFile(exception.Message + "\n" + exception.StackTrace, true);
                    // Any exception, whether from the database, the table or the notification, is
                    // logged and turned into false; if the throw comes after the removal, the
                    // entry is already gone.
                    retVal = false;
                }
                //return result
                return retVal;
            }
        }

        /// <summary>
        /// Updates an active delivery that exists in the holder.
        /// </summary>
        public Result updateActiveDelivery(Result inResult)
        {
            // Only deliveries already held can be updated. The caller's Result object is reused
            // for the reply in every outcome.
            lock (DatabaseLock.Instance)
            {
                DF_ActiveDelivery targetActiveDelivery;

                targetActiveDelivery = null;

                //Check if exists in holder
                DF_ActiveDelivery sourceActiveDelivery = (DF_ActiveDelivery)inResult.EntityObject;
                // Read without SyncRoot; DatabaseLock is held, and every method here that writes
                // the table also holds it.
                targetActiveDelivery = (DF_ActiveDelivery)m_activeDeliveryHT[sourceActiveDelivery.ReceiverId];
                // A missing entry is reported with THE_ENTITYOBJECT_WAS_NULL and a null entity,
                // and no database call is made.
                if (targetActiveDelivery == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.THE_ENTITYOBJECT_WAS_NULL;
                    return inResult;
                }
                try
                {
                    DF_ActiveDelivery delAD = new UpdateStatements().updateActiveDelivery(sourceActiveDelivery);
                    // The database row is updated from the caller's object. These eight runtime
                    // fields, which the background loop maintains, are then set on the database
                    // result from the held object, so both objects carry the same values for them
                    // when copyPropertiesOnEntityObject runs with ReceiverId named.
                    delAD.AmountPulledFromPrimaryMixsiloInKg = targetActiveDelivery.AmountPulledFromPrimaryMixsiloInKg;
                    delAD.AmountPulledFromSecondaryMixsiloInKg = targetActiveDelivery.AmountPulledFromSecondaryMixsiloInKg;
                    delAD.AmountDeliveredToReceiverInKg = targetActiveDelivery.AmountDeliveredToReceiverInKg;
                    delAD.ReturnAmountActual = targetActiveDelivery.ReturnAmountActual;
                    delAD.ReturnAmountSetpoint = targetActiveDelivery.ReturnAmountSetpoint;
                    delAD.EmptySectionsiloActualTimeInSec = targetActiveDelivery.EmptySectionsiloActualTimeInSec;
                    delAD.EmptySectionsiloSetpointTimeInSec = targetActiveDelivery.EmptySectionsiloSetpointTimeInSec;
                    delAD.SectionsiloFeedhopperStartTime = targetActiveDelivery.SectionsiloFeedhopperStartTime;

                    // The held object, not the database result, is the one that stays in the table
                    // and is published and returned, so anyone holding a reference to it sees the
                    // copied values.
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(delAD, targetActiveDelivery, "ReceiverId");

                    //Update external subscribers
                    ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.DF_ACTIVEDELIVERY, targetActiveDelivery,
                                                                                     Status.UPDATED);

                }
                catch (Exception)
                {
                    // Any failure in the database update, the property copy or the notification is
                    // reported as UPDATE_ENTITY_OBJECT_FAILED with a null entity; a throw after
                    // the copy leaves the held object already changed.
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.UPDATE_ENTITY_OBJECT_FAILED;
                    return inResult;
                }
                //return result
                inResult.setResult(true, targetActiveDelivery);
                return inResult;
            }

        }

        /// <summary>
        /// Returns the active delivery of the given receiver.
        /// </summary>
        /// <param name="receiverId"></param>
        /// <returns></returns>
        public Result getActiveDelivery(int receiverId)
        {
            // When the receiver has no entry, this Result is returned exactly as its constructor
            // left it; deleteActiveDelivery calls this only after checking that the key exists.
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                lock (m_activeDeliveryHT.SyncRoot)
                {
                    if (m_activeDeliveryHT[receiverId] != null)
                    {
                        result.setResult(true, m_activeDeliveryHT[receiverId]);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns all active deliveriess for all deliveryplants. 
        /// Note - if only one delivery is active (executing), only one object will be in holder
        /// </summary>
        /// <returns></returns>
        public Result getAllActiveDeliveries()
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                lock (m_activeDeliveryHT.SyncRoot)
                {
                    // Hands out the holder's own Hashtable rather than a copy, so entries that are
                    // inserted, removed or recomputed later through this holder show through it.
                    result.setResult(true, m_activeDeliveryHT);
                }
            }
            return result;
        }

        /// <summary>
        /// Recalculates the amounts of all active deliveries every second and updates the subscribers.
        /// </summary>
        private void updateGuiWithActiveDelivery()
        {
            // These are declared outside the loop and reassigned for each delivery. Each branch
            // below fetches the entity it needs before using it, so no value carries over from an
            // earlier delivery.
            DF_Feedhopper feedhopper = null;
            DF_Feedhopper secondaryFeedhopper = null;
            DF_DeliveryPlant deliveryPlant = null;
            DF_PulseCounter feedhopperPulseCounter = null;
            DF_PulseCounter deliveryPlantPulseCounter = null;

            // Each pass holds DatabaseLock and SyncRoot for the whole walk, so inserts, deletes
            // and client updates wait until every delivery has been recomputed and published. An
            // exception anywhere ends the pass for the remaining deliveries; it is logged, and the
            // next pass starts after another second.
            while (true)
            {
                try
                {
                    lock (DatabaseLock.Instance)
                    {
                        lock (m_activeDeliveryHT.SyncRoot)
                        {
                            foreach (DF_ActiveDelivery ad in m_activeDeliveryHT.Values)
                            {
                                //get neccessary entity objects
                                deliveryPlant = (DF_DeliveryPlant)DF_DeliveryPlantHolder.Instance.getDeliveryPlant(ad.DeliveryPlantId).EntityObject;
                                // The counter fetched with 0 as the second argument is the one
                                // used below for the delivery plant's disc movement, both for the
                                // delivered amount and for the return amount.
                                deliveryPlantPulseCounter = (DF_PulseCounter)DF_PulseCounterHolder.Instance.getPulseCounter(ad.DeliveryPlantId, 0).EntityObject;
                                LogOrder logOrder = (LogOrder)LogOrderHolder.Instance.getLogOrder(ad.LogOrderId).EntityObject;

                                // These stay 0 unless the drymix step below computes them, and
                                // they are read only by the dry per-disc rate on the
                                // delivered-amount path.
                                int primaryfeedhopperspeed = 0;
                                int secondaryfeedhopperspeed = 0;

                                //Calculate currect speeds in case of drymix
                                if (ad.DeliveryType == DF_MIXTYPE.DRYMIXTURE && ad.StopCondition != DF_STOP_CONDITION.AMOUNT)
                                {
                                    // The speeds come back through the out parameters and are
                                    // derived from the log order and the plant id stored on that
                                    // order, not from ad.DeliveryPlantId.
                                    Lanrarex.Ixvario.PDBServer.BusinessWorkflows.DF_MixDelivery_BW.Instance.calcAnalogFeedhopperSpeed(logOrder,
                                                                                                                                  logOrder.DeliveryPlantId,
                                                                                                                                  out primaryfeedhopperspeed,
                                                                                                                                  out secondaryfeedhopperspeed);
                                }
                                // Wet mixtures and amount-stopped deliveries track only the
                                // primary feedhopper, and their pulled amount adds what was
                                // already in the delivery passage at start. Example: counter 1200,
                                // start value 1000, 2.5 kg per round and 30 kg in the passage give
                                // 200 revolutions and 530 kg.
                                if (ad.DeliveryType == DF_MIXTYPE.WETMIXTURE || ad.StopCondition == DF_STOP_CONDITION.AMOUNT)
                                {
                                    //Wait for IntegrityManager, which sets the value to -1
                                    if (ad.FeedhopperId > 0 && ad.PrimaryFeedhopperDiscCounterValueAtFeedhopperStart >= 0)
                                    {
                                        // Reached only with a positive feedhopper id and a start
                                        // counter of zero or more; a start value of -1 skips the
                                        // calculation and leaves the previous amount unchanged.
                                        feedhopper = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(ad.FeedhopperId, ad.DeliveryPlantId).EntityObject;

                                        // Logged on every pass for each such delivery, before the
                                        // running or stopped case is chosen.
                                        LogToFile.Instance.logALineToFile("PrimaryFeedhopperDiscCounterValueAtFeedhopperStop : " + ad.PrimaryFeedhopperDiscCounterValueAtFeedhopperStop, true);
                                        //If the the feedhopper has NOT stopped, the amount is calculated from the current pulse count
                                        if (ad.PrimaryFeedhopperDiscCounterValueAtFeedhopperStop <= 0)
                                        {
                                            feedhopperPulseCounter = (DF_PulseCounter)DF_PulseCounterHolder.Instance.getPulseCounter(ad.DeliveryPlantId, ad.FeedhopperId).EntityObject;

                                            // A stop value of zero or less means the feedhopper is
                                            // still running, so revolutions come from the live
                                            // counter. Convert.ToInt32 throws on a difference
                                            // outside int range, and that throw ends the pass.
                                            int feedhopperNumberOfRevolutions = Convert.ToInt32(feedhopperPulseCounter.PulseCount - ad.PrimaryFeedhopperDiscCounterValueAtFeedhopperStart);
                                            ad.AmountPulledFromPrimaryMixsiloInKg = (feedhopperNumberOfRevolutions * feedhopper.AmountInKgPrRound) + ad.AmountInDeliveryPassageAtDeliveryStartInKg;
                                            LogToFile.Instance.logALineToFile("PrimaryFeedhopperDiscCounterValueAtFeedhopperStart : " + ad.PrimaryFeedhopperDiscCounterValueAtFeedhopperStart, true);
                                            LogToFile.Instance.logALineToFile("feedhopperPulseCounter : " + feedhopperPulseCounter, true);
                                            LogToFile.Instance.logALineToFile("feedhopperNumberOfRevolutions : " + feedhopperNumberOfRevolutions, true);
                                            LogToFile.Instance.logALineToFile("AmountInDeliveryPassageAtDeliveryStartInKg : " + ad.AmountInDeliveryPassageAtDeliveryStartInKg, true);
                                            LogToFile.Instance.logALineToFile("AmountPulledFromPrimaryMixsiloInKg : " + ad.AmountPulledFromPrimaryMixsiloInKg, true);
                                        }
                                        else if (ad.PrimaryFeedhopperDiscCounterValueAtFeedhopperStop > 0)
                                        {
                                            // After a stop, the stored stop value replaces the
                                            // live counter, so the amount stays fixed however far
                                            // the counter moves on.
                                            int feedhopperNumberOfRevolutions = Convert.ToInt32(ad.PrimaryFeedhopperDiscCounterValueAtFeedhopperStop - ad.PrimaryFeedhopperDiscCounterValueAtFeedhopperStart);
                                            // Feedhopper has stopped: multiply number of revolutions by the amount in kg pr round
                                            ad.AmountPulledFromPrimaryMixsiloInKg = (feedhopperNumberOfRevolutions * feedhopper.AmountInKgPrRound) + ad.AmountInDeliveryPassageAtDeliveryStartInKg;
                                        }
                                    }
                                }
                                else if (ad.DeliveryType == DF_MIXTYPE.DRYMIXTURE)
                                {
                                    //Primary feedhopper
                                    if (ad.FeedhopperId > 0 && ad.PrimaryFeedhopperDiscCounterValueAtFeedhopperStart > 0)
                                    {
                                        // Dry mixtures need a start counter strictly above zero,
                                        // and the per-round amount comes from
                                        // getCalculatedAmountPrRound at the feedhopper's current
                                        // AnalogFeedhopperSpeedInPercent, with no passage amount
                                        // added.
                                        feedhopper = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(ad.FeedhopperId, ad.DeliveryPlantId).EntityObject;

                                        //If the the feedhopper has NOT stopped, the amount is calculated from the current pulse count
                                        if (ad.PrimaryFeedhopperDiscCounterValueAtFeedhopperStop <= 0)
                                        {
                                            feedhopperPulseCounter = (DF_PulseCounter)DF_PulseCounterHolder.Instance.getPulseCounter(ad.DeliveryPlantId, ad.FeedhopperId).EntityObject;

                                            int feedhopperNumberOfRevolutions = Convert.ToInt32(feedhopperPulseCounter.PulseCount - ad.PrimaryFeedhopperDiscCounterValueAtFeedhopperStart);
                                            ad.AmountPulledFromPrimaryMixsiloInKg = feedhopperNumberOfRevolutions * feedhopper.getCalculatedAmountPrRound(feedhopper.AnalogFeedhopperSpeedInPercent);
                                            #region Log
                                            LogToFile.Instance.dryfeedLogALineToFile("*******");
                                            LogToFile.Instance.dryfeedLogALineToFile("feedhopperPulseCounter.PulseCount : " + feedhopperPulseCounter.PulseCount);
                                            LogToFile.Instance.dryfeedLogALineToFile("activeDelivery.PrimaryFeedhopperDiscCounterValueAtFeedhopperStart :" + ad.PrimaryFeedhopperDiscCounterValueAtFeedhopperStart);
                                            LogToFile.Instance.dryfeedLogALineToFile("Primary feedhopperNumberOfRevolutions : " + feedhopperNumberOfRevolutions);
                                            LogToFile.Instance.dryfeedLogALineToFile("AmountPulledFromPrimaryMixsiloInKg    : " + ad.AmountPulledFromPrimaryMixsiloInKg);
                                            LogToFile.Instance.dryfeedLogALineToFile("*******");
                                            #endregion Log
                                        }
                                        else if (ad.PrimaryFeedhopperDiscCounterValueAtFeedhopperStop > 0)
                                        {
                                            int feedhopperNumberOfRevolutions = Convert.ToInt32(ad.PrimaryFeedhopperDiscCounterValueAtFeedhopperStop - ad.PrimaryFeedhopperDiscCounterValueAtFeedhopperStart);
                                            // Feedhopper has stopped: multiply number of revolutions by the amount in kg pr round
                                            ad.AmountPulledFromPrimaryMixsiloInKg = feedhopperNumberOfRevolutions * feedhopper.getCalculatedAmountPrRound(feedhopper.AnalogFeedhopperSpeedInPercent);
                                        }
                                    }
                                    //Secondary feedhopper
                                    if (ad.SecondaryFeedhopperId > 0 && ad.SecondaryFeedhopperDiscCounterValueAtFeedhopperStart > 0)
                                    {
                                        // The secondary feedhopper follows the same running and
                                        // stopped rules, with its own id and its own start and
                                        // stop counters, and its result goes into a separate
                                        // field.
                                        secondaryFeedhopper = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(ad.SecondaryFeedhopperId, ad.DeliveryPlantId).EntityObject;

                                        //If the secondary feedhopper has NOT stopped, the amount is calculated from the current pulse count
                                        if (ad.SecondaryFeedhopperDiscCounterValueAtFeedhopperStop <= 0)
                                        {
                                            // The counter is looked up with the secondary
                                            // feedhopper id; the feedhopperPulseCounter variable
                                            // from the primary step is reused for it.
                                            feedhopperPulseCounter = (DF_PulseCounter)DF_PulseCounterHolder.Instance.getPulseCounter(ad.DeliveryPlantId, ad.SecondaryFeedhopperId).EntityObject;

                                            int secondaryFeedhopperNumberOfRevolutions = Convert.ToInt32(feedhopperPulseCounter.PulseCount - ad.SecondaryFeedhopperDiscCounterValueAtFeedhopperStart);

                                            ad.AmountPulledFromSecondaryMixsiloInKg = secondaryFeedhopperNumberOfRevolutions * secondaryFeedhopper.getCalculatedAmountPrRound(secondaryFeedhopper.AnalogFeedhopperSpeedInPercent);

                                            #region Log
                                            LogToFile.Instance.dryfeedLogALineToFile("*******");
                                            LogToFile.Instance.dryfeedLogALineToFile("feedhopperPulseCounter.PulseCount : " + feedhopperPulseCounter.PulseCount);
                                            LogToFile.Instance.dryfeedLogALineToFile("activeDelivery.SecondaryFeedhopperDiscCounterValueAtFeedhopperStart :" + ad.SecondaryFeedhopperDiscCounterValueAtFeedhopperStart);
                                            LogToFile.Instance.dryfeedLogALineToFile("Secondary feedhopperNumberOfRevolutions : " + secondaryFeedhopperNumberOfRevolutions);
                                            LogToFile.Instance.dryfeedLogALineToFile("AmountPulledFromSecondaryMixsiloInKg    : " + ad.AmountPulledFromSecondaryMixsiloInKg);
                                            LogToFile.Instance.dryfeedLogALineToFile("*******");
                                            #endregion Log

                                        }
                                        else if (ad.SecondaryFeedhopperDiscCounterValueAtFeedhopperStop > 0)
                                        {
                                            int feedhopperNumberOfRevolutions = Convert.ToInt32(ad.SecondaryFeedhopperDiscCounterValueAtFeedhopperStop - ad.SecondaryFeedhopperDiscCounterValueAtFeedhopperStart);
                                            // Feedhopper has stopped: multiply number of revolutions by the amount in kg pr round
                                            ad.AmountPulledFromSecondaryMixsiloInKg = feedhopperNumberOfRevolutions * secondaryFeedhopper.getCalculatedAmountPrRound(secondaryFeedhopper.AnalogFeedhopperSpeedInPercent);
                                        }
                                    }
                                }

                                //This only does something IF a delivery is executing
                                //When it is not executing, the value is set to -1 
                                if (ad.DeliveryPlantDiscCounterValueAtFeedhopperStart >= 0)
                                {
                                    // Both feedhoppers are fetched even for wet deliveries; the
                                    // secondary one is read only by the dry rate below.
                                    feedhopper = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(ad.FeedhopperId, ad.DeliveryPlantId).EntityObject;
                                    //Used for drymix : the secondary feedhopper is only used when doing a drymix
                                    secondaryFeedhopper = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(ad.SecondaryFeedhopperId, ad.DeliveryPlantId).EntityObject;

                                    //Calculate numOfDiscRevolutions since delivery feedhopper has started (+ ad.FeedStartPositionInDiscs) 
                                    if (deliveryPlantPulseCounter.PulseCount - ad.DeliveryPlantDiscCounterValueAtFeedhopperStart > ad.DistanceInDiscsFromFeedhopperToReceiverOutletValve - ad.FeedStartPositionInDiscs)
                                    {
                                        double amountInKgDeliveredPrDiscByFeedhopper = 0;

                                        //For drymixdelivery : You have to calculate this differently (also add up the two)
                                        if (ad.DeliveryType == DF_MIXTYPE.WETMIXTURE || ad.StopCondition == DF_STOP_CONDITION.AMOUNT)
                                        {
                                            // Kilograms per disc is the feedhopper's rate per
                                            // minute divided by the plant's discs per minute.
                                            // Example: 120 kg/min and 60 discs/min give 2 kg per
                                            // disc.
                                            amountInKgDeliveredPrDiscByFeedhopper = feedhopper.AmountInKgPrMin / deliveryPlant.SpeedInDiscPrMin;
                                        }                                                                                  
                                        else if (ad.DeliveryType == DF_MIXTYPE.DRYMIXTURE)
                                        {
                                            // Dry mixtures add the primary and secondary rates,
                                            // each taken at the speed computed earlier in this
                                            // pass.
                                            amountInKgDeliveredPrDiscByFeedhopper = (feedhopper.getCalculatedAmountPrMin(primaryfeedhopperspeed) / deliveryPlant.SpeedInDiscPrMin) + (secondaryFeedhopper.getCalculatedAmountPrMin(secondaryfeedhopperspeed) / deliveryPlant.SpeedInDiscPrMin);
                                        }

                                        // Discs the plant has moved since the feedhopper started,
                                        // taken from the live counter.
                                        Int64 negativeRemainder = deliveryPlantPulseCounter.PulseCount - ad.DeliveryPlantDiscCounterValueAtFeedhopperStart;  

                                        // Used only as a cap once the feedhopper has stopped: the
                                        // discs between the start and stop values plus the feed
                                        // start position.
                                        Int64 numberOfDiscs = ad.DeliveryPlantDiscCounterValueAtFeedhopperStop - ad.DeliveryPlantDiscCounterValueAtFeedhopperStart + ad.FeedStartPositionInDiscs; //The total amount delivered by hte feedhopper

                                        Int32 distanceInDiscsFromFeedhopperToReceiverOutletValve = ad.DistanceInDiscsFromFeedhopperToReceiverOutletValve;
                                        
                                        Int64 delta = 0;

                                        if (ad.DeliveryPlantDiscCounterValueAtFeedhopperStop < 0) // Delivery has not stopped
                                        {
                                            // Example while running: counter 1500, start 1000,
                                            // distance 300 and feed start 50 give 500 discs moved
                                            // and a delta of 250, so at 2 kg per disc the
                                            // delivered amount is 500 kg.
                                            delta = negativeRemainder - distanceInDiscsFromFeedhopperToReceiverOutletValve + ad.FeedStartPositionInDiscs;
                                        }
                                        else if (ad.DeliveryPlantDiscCounterValueAtFeedhopperStop >= 0) // Delivery has stopped
                                        {
                                            delta = negativeRemainder - distanceInDiscsFromFeedhopperToReceiverOutletValve + ad.FeedStartPositionInDiscs;

                                            // Example stopped at 1150 with the same numbers:
                                            // numberOfDiscs is 200, so the delta of 250 is cut to
                                            // 200 and the amount to 400 kg, however far the plant
                                            // keeps turning.
                                            if (delta > numberOfDiscs)  //This should not happen ... but if the deliveryplant has to deliver extra disc revolutions, after the delivery feedhopper has stopped, then the calculated numberOfDiscs will be larger than the actual for the feedhopper
                                            {
                                                delta = numberOfDiscs;
                                            }
                                        }

                                        //Update AmountDeliveredToReceiverInKg (if not negative)
                                        if (delta > 0)
                                        {
                                            ad.AmountDeliveredToReceiverInKg = delta * amountInKgDeliveredPrDiscByFeedhopper;
                                        }
                                        else
                                        {
                                            // A zero or negative delta sets the delivered amount
                                            // to 0 instead of storing a negative value.
                                            ad.AmountDeliveredToReceiverInKg = 0;
                                        }
                                    }
                                }

                                //The calculation for the mixsilo open, is based on the number of discs, that have passed the sensor
                                //Returnamountsetpoint = distance from early start position to receiveroutlet
                                if (ad.ReceiverType == DF_DELIVERY_FOR.SECTIONSILO && ad.DeliveryType == DF_MIXTYPE.WETMIXTURE)
                                {

                                    // The mixsilo is looked up with the delivery's feedhopper id.
                                    MP_Mixsilo mixsilo = (MP_Mixsilo)MP_MixsiloHolder.Instance.getMixsilo(ad.FeedhopperId).EntityObject;
                                    // The feedhopper of this delivery is fetched here, so the
                                    // value never comes from a previous delivery or pass.
                                    feedhopper = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(ad.FeedhopperId, ad.DeliveryPlantId).EntityObject;
                                    // The rate is computed as in the wet case above, from the
                                    // primary feedhopper only.
                                    double amountInKgDeliveredPrDiscByFeedhopper = feedhopper.AmountInKgPrMin / deliveryPlant.SpeedInDiscPrMin;
                                    
                                    // The setpoint is filled only while it is still zero or below.
                                    // Example: 300 discs to the outlet valve at 2 kg per disc
                                    // gives 600 kg, and later passes keep that value.
                                    if (ad.ReturnAmountSetpoint <= 0)
                                    {
                                        ad.ReturnAmountSetpoint = ad.DistanceInDiscsFromFeedhopperToReceiverOutletValve * amountInKgDeliveredPrDiscByFeedhopper;
                                    }

                                    // Return amounts are recomputed only while the return outlet
                                    // flag is set; otherwise ReturnAmountActual keeps its last
                                    // value.
                                    if (ad.MixsiloReturnOutletOpen)
                                    {
                                        DF_DeliveryPlantOutlet dpo = null;

                                        int distanceToReturnOutlet = 0;
                                        // Only plant ids 1 and 2 have a distance field; any other
                                        // id leaves the distance at 0.
                                        if (ad.DeliveryPlantId == 1)
                                            distanceToReturnOutlet = mixsilo.DF_DistanceToReturnOutletDeliveryPlantOne;
                                        else if (ad.DeliveryPlantId == 2)
                                            distanceToReturnOutlet = mixsilo.DF_DistanceToReturnOutletDeliveryPlantTwo;

                                        // Counts the discs moved since the delivery plant's stop
                                        // value, not since its start.
                                        Int64 negativeRemainder = deliveryPlantPulseCounter.PulseCount - ad.DeliveryPlantDiscCounterValueAtFeedhopperStop;
                                        Int64 numberOfDiscs = 0; //The total amount delivered by hte feedhopper

                                        // The level decides how the disc distance from the return
                                        // outlet to the receiving outlet is built; a level of 0 or
                                        // below leaves that distance at 0.
                                        int plevelnumber = PipeHolder.Instance.getReceiverDeliveryplantlevelId(ad.DeliveryPlantId, ad.ReceiverId, ad.ReceiverType);

                                        if (plevelnumber == 1)
                                        {
                                            // Example for level 1: a return outlet distance of 400
                                            // and a receiver outlet at disc position 100 give 300
                                            // discs.
                                            numberOfDiscs = distanceToReturnOutlet - ((MP_Outlet)MP_OutletHolder.Instance.getOutlet(ad.ReceiverId).EntityObject).DF_DiscPosition;
                                        }
                                        else if (plevelnumber > 1)
                                        {
                                            // For deeper levels the distance starts from the level
                                            // 1 pipe's return entrance, then adds
                                            // DistanceInDiscsToOutlet for each normal plant outlet
                                            // from level 2 up to one below the receiver's level.
                                            // Example for level 3: return distance minus the
                                            // entrance, plus the level 2 distance, plus the level
                                            // 3 distance minus the receiving position.
                                            int k = 1;
                                            Pipe pipe = PipeHolder.Instance.getDeliveryPlantLevel(ad.DeliveryPlantId, k);
                                            
                                            numberOfDiscs = distanceToReturnOutlet - pipe.DF_ReturnEntrancePosition;
                                            k = k + 1;
                                            for (; k < plevelnumber; k++)
                                            {
                                                dpo = (DF_DeliveryPlantOutlet)DF_DeliveryPlantOutletHolder.Instance.getDeliveryPlantOutlet(ad.DeliveryPlantId, k, DF_DELIVERYPLANTOUTLET_TYPE.NORMAL).EntityObject;
                                                numberOfDiscs = numberOfDiscs + dpo.DistanceInDiscsToOutlet;
                                            }
                                            // The loop exits with k equal to plevelnumber, so this
                                            // fetches the outlet at the receiver's own level.
                                            dpo = (DF_DeliveryPlantOutlet)DF_DeliveryPlantOutletHolder.Instance.getDeliveryPlantOutlet(ad.DeliveryPlantId, k, DF_DELIVERYPLANTOUTLET_TYPE.NORMAL).EntityObject;
                                            // Set from the pen's feeding valve, the section's
                                            // outlet or the section silo's outlet depending on the
                                            // receiver type; any other type leaves it at 0.
                                            int receivingOutletPosition = 0;
                                            if (ad.ReceiverType == DF_DELIVERY_FOR.PENPAIR)
                                            {
                                                Pen pen = (Pen)PenHolder.Instance.getPen(ad.ReceiverId).EntityObject;
                                                FeedingValve feedingValve = (FeedingValve)FeedingValveHolder.Instance.getFeedingValve(pen.FeedingValve_Id).EntityObject;
                                                receivingOutletPosition = feedingValve.DF_DiscPosition;
                                            }
                                            else if (ad.ReceiverType == DF_DELIVERY_FOR.SECTIONSILO)
                                            {
                                                Section section = (Section)SectionHolder.Instance.getSection(ad.ReceiverId).EntityObject;
                                                MP_Outlet outlet = (MP_Outlet)MP_OutletHolder.Instance.getOutlet(section.OutletId).EntityObject;
                                                receivingOutletPosition = outlet.DF_DiscPosition;
                                            }
                                            else if (ad.ReceiverType == DF_DELIVERY_FOR.INNERSILO)
                                            {
                                                DF_SectionSilo dfsectionSilo = (DF_SectionSilo)DF_SectionSiloHolder.Instance.getSectionSilo(ad.ReceiverId).EntityObject;
                                                MP_Outlet outlet = (MP_Outlet)MP_OutletHolder.Instance.getOutlet(dfsectionSilo.OutletId).EntityObject;
                                                receivingOutletPosition = outlet.DF_DiscPosition;
                                            }
                                            numberOfDiscs = numberOfDiscs + dpo.DistanceInDiscsToOutlet - receivingOutletPosition;
                                        }

                                        // Return discs are those moved since the stop beyond the
                                        // distance to the receiving outlet. Example: 350 discs
                                        // since the stop and 300 to the outlet give 50 return
                                        // discs, which is 100 kg at 2 kg per disc.
                                        Int64 numberOfReturnDiscs = negativeRemainder - numberOfDiscs;

                                        // Capped at the feedhopper-to-valve distance, so the
                                        // actual return stops growing at the disc count the
                                        // setpoint was derived from above.
                                        if (numberOfReturnDiscs > ad.DistanceInDiscsFromFeedhopperToReceiverOutletValve)
                                        {
                                            
                                            numberOfReturnDiscs = ad.DistanceInDiscsFromFeedhopperToReceiverOutletValve;
                                        }

                                        ad.ReturnAmountActual = numberOfReturnDiscs * amountInKgDeliveredPrDiscByFeedhopper;

                                        // A negative value means the plant has not yet moved past
                                        // the receiving outlet distance since the stop, so the
                                        // actual return is held at 0.
                                        if (ad.ReturnAmountActual < 0)
                                        {
                                            //This means we passed equality and the delivery still needs the feedhopper
                                            ad.ReturnAmountActual = 0;
                                        }
                                    }
                                }


                                // Each pass with this flag set counts as one second, although a
                                // pass takes the one-second sleep plus its processing time.
                                if (ad.SectionsiloFeedhopperRunning)
                                {
                                    //Keep track of timings for sectionsilo
                                    if (ad.SectionsiloFeedhopperStartTime.Ticks == 0)
                                    {
                                        //Set the starttime
                                        ad.SectionsiloFeedhopperStartTime = DateTime.Now;
                                        // A start time with zero ticks, the DateTime default,
                                        // marks the first running pass. That pass records the
                                        // start and loads the setpoint from the system setting's
                                        // Value1 without counting itself.
                                        ad.EmptySectionsiloSetpointTimeInSec = ((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.MAX_TIME_TO_EMPTY_SECTION_SILO).EntityObject).Value1;

                                    }
                                    else
                                    {
                                        //Only count the time if there is no alarm or the alarm is acknowledged
                                        HardAlarm feedhopperHardAlarm = (HardAlarm)AlarmHolder.Instance.getHardAlarm().EntityObject;
                                        // A null hard alarm or an acknowledged one lets the
                                        // counter advance; an unacknowledged alarm pauses it while
                                        // the start time is kept.
                                        if ((feedhopperHardAlarm == null) || (feedhopperHardAlarm.AlarmStatus == HARD_ALARM_STATUS.ALARM_ACKNOWLEDGED))
                                        {
                                            ad.EmptySectionsiloActualTimeInSec += 1;
                                        }
                                    }

                                }

                                //Update external subscribers
                                ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.DF_ACTIVEDELIVERY, ad,
                                                                                                Status.UPDATED);
                            }
                        }
                    }
                    // The sleep comes after both locks are released, so callers can take the locks
                    // between passes.
                    Thread.Sleep(1000);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                    // Sleeping after a failure keeps an error that repeats from being retried
                    // without pause.
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Deletes all active deliveries.
        /// </summary>
        /// <returns></returns>
        public bool resetPerformed()
        {
            // The table and the subscribers change only if the database delete reports true; on
            // false or an exception the held deliveries stay and false is returned.
            lock (DatabaseLock.Instance)
            {
                //Function to return
                bool retVal;
                try
                {

                    retVal = new DeleteStatements().deleteAllActiveDelivery();
                    if (retVal)
                    {
                        lock (m_activeDeliveryHT.SyncRoot)
                        {
                            // Each held delivery is published as DELETED before the table is
                            // cleared, so subscribers still get the full objects.
                            foreach (DF_ActiveDelivery ad in m_activeDeliveryHT.Values)
                            {
                                //Update external subscribers
                                ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.DF_ACTIVEDELIVERY, ad,
                                                                                     Status.DELETED);
                            }
                            // Cleared in place rather than replaced, so any caller holding the
                            // table from getAllActiveDeliveries sees it empty.
                            m_activeDeliveryHT.Clear();
                        }
                    }
                }
                catch (Exception exception)
                {
                    LogToFile.Instance.logALineToFile(exception.Message + "\n" + exception.StackTrace, true);
                    retVal = false;
                }
                //return result
                return retVal;
            }
        }
    }
}

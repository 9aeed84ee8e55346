/*
 * Keeps an in-memory table of pulse counters keyed by delivery plant and feed hopper, shared
 * through one lazily created instance. loadPulseCounters fills the table, getPulseCounter reads
 * it, and the two update methods write to the database first and then copy the stored values onto
 * the cached objects. Each method holds the same DatabaseLock instance, so table access is
 * serialized with other database work. Lookups find nothing until loadPulseCounters has succeeded.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    #region DF_PulseCounterHolder
    public class DF_PulseCounterHolder
    {
        private static DF_PulseCounterHolder instance = null;
        private static readonly Object m_syncInstance = new Object();

        public static DF_PulseCounterHolder Instance
        {
            get
            {
                // The lock is taken on every read, so two threads racing on first use still create
                // only one holder.
                lock (m_syncInstance)
                {
                    if (instance == null)
                    {
                        instance = new DF_PulseCounterHolder();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// key: deliveryPlantId-feedhopperId, e.g. 5-4
        /// value: the pulseCounter object
        /// </summary>
        private Hashtable m_PulseCounterHT = new Hashtable();

        /// <summary>
        /// Private, so the holder can only be reached through Instance.
        /// </summary>
        private DF_PulseCounterHolder()
        {
        }
        /// <summary>
        /// at start up
        /// </summary>
        public bool loadPulseCounters()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // Replaces the whole table at once; if loading throws, the previous table
                    // stays in place and false is returned.
                    m_PulseCounterHT = (new LoadStatements()).loadAllPulseCounters();
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            return true;
        }

        public Result getPulseCounter(int deliveryPlantId, int feedhopperId)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                // Builds the table key, e.g. plant 5 and hopper 4 give "5-4"; the update methods
                // build keys the same way.
                String key = "" + deliveryPlantId + "-" + feedhopperId;
                if (m_PulseCounterHT[key] != null)
                {
                    // In simulation each successful lookup raises the cached count, so a counter
                    // at 10 reads 11, then 12 on the next call.
                    if (ExecuteIOMsg.Instance.UseSim)
                    {
                        // increment pulse by one every time a new get request comes and UseSim is true
                        ((DF_PulseCounter)(m_PulseCounterHT[key])).PulseCount += 1;
                    }
                    result.setResult(true, m_PulseCounterHT[key]);
                }
            }
            // For an unknown key setResult is never called, so the caller gets a freshly
            // constructed Result.
            return result;
        }
        /// <summary>
        /// it gets called when the period is over
        /// </summary>
        /// <param name="newPulseCounter"></param>
        public Result updatePulseCounter(DF_PulseCounter newPulseCounter)
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                DF_PulseCounter oldPulseCounter = null;

                // The key is checked before any database write, so an unknown counter leaves the
                // database untouched.
                oldPulseCounter = (DF_PulseCounter)(m_PulseCounterHT[
                    "" + newPulseCounter.DeliveryPlantId + "-" + newPulseCounter.FeedhopperId]);
                if (oldPulseCounter == null)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.PULSECOUNTER_ID_NOT_FOUND;
                    return result;
                }
                try
                {
                    newPulseCounter = (new UpdateStatements()).updatePulseCounter(newPulseCounter);
                    // Copies the values returned by the database onto the cached object, skipping
                    // the two key properties, so the table entry and its key stay consistent.
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newPulseCounter, oldPulseCounter, "DeliveryPlantId", "FeedhopperId");
                }
                catch (Exception ex)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.UPDATE_DB_ERROR;
                    return result;
                }
                result.setResult(true, oldPulseCounter);
                return result;
            }
        }

        /// <summary>
        /// it gets called at main loop
        /// </summary>
        /// <param name="updatedPulseCountersAL"></param>
        public Result updatePulseCounters(ArrayList updatedPulseCountersAL)
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                DF_PulseCounter oldPulseCounter = null;
                try
                {
                    // The whole list is written to the database before any key is checked in the
                    // table.
                    updatedPulseCountersAL = (new UpdateStatements()).updatePulseCountersAL(updatedPulseCountersAL);


                    foreach (DF_PulseCounter d in updatedPulseCountersAL)
                    {
                        oldPulseCounter = (DF_PulseCounter)(m_PulseCounterHT[
                            "" + d.DeliveryPlantId + "-" + d.FeedhopperId]);
                        // A missing key stops the loop here, after the database write and after
                        // earlier items were already copied into the table.
                        if (oldPulseCounter == null)
                        {
                            result.setResult(false, null);
                            result.ErrorCode = ERROR_CODE.PULSECOUNTER_ID_NOT_FOUND;
                            return result;
                        }
                        BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(d, oldPulseCounter, "DeliveryPlantId", "FeedhopperId");
                    }

                    // Returns the list from the database, not the cached objects.
                    result.setResult(true, updatedPulseCountersAL);
                }
                catch (Exception ex)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.UPDATE_DB_ERROR;
                    return result;
                }
                return result;
            }
        }
    }
    #endregion
}

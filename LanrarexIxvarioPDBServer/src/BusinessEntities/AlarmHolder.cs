/*
 * Caches soft alarms by id and holds a single hard alarm record. The load methods fill these from
 * the database, and insert, delete and update keep them in step with it. Every cache access and
 * database call runs under the shared DatabaseLock instance. Lookups return a Result that carries
 * a status flag, the entity and an error code. Until loadSoftAlarms and loadHardAlarms succeed,
 * the soft table is empty and the hard alarm is null. Two predicates then decide from a hard
 * alarm's description whether mill or dry-feed equipment must stop.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class AlarmHolder
    {
        private static AlarmHolder instance;
        /// <summary>
        /// Stays null until loadHardAlarms succeeds; updateHardAlarm keeps this same object rather
        /// than reassigning it.
        /// </summary>
        private HardAlarm hardAlarm;
        private LoadStatements loadStatement = new LoadStatements();
        private InsertStatements insertStatement = new InsertStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private DeleteStatements deleteStatement = new DeleteStatements();
        /// <summary>
        /// Keyed by soft alarm Id; loadSoftAlarms replaces the whole table instead of merging into
        /// it.
        /// </summary>
        private Hashtable softAlarmHT = new Hashtable();

        private AlarmHolder()
        {

        }
        public static AlarmHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AlarmHolder();
                }
                return instance;
            }
        }

        //  If found, return a soft alarm from our collection with the given Id;
        //  if not found, return null with status false.
        //  Otherwise, return null, and with ErrorCode = NONE
        public Result getSoftAlarm(int softId)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                try
                {

                    // Hashtable's indexer returns null for a missing key instead of throwing, so a
                    // miss takes the false branch.
                    SoftAlarm message = (SoftAlarm)softAlarmHT[softId];
                    if (message != null)
                    {
                        result.setResult(true, message);
                    }
                    else
                    {
                        result.setResult(false, message);

                    }
                }
                catch (Exception ex)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.NONE;

                }
            }

            return result;
        }
        //  If found, return soft alarm collection;
        //  Otherwise, return null, and with ErrorCode = UNKNOWN
        public Result getAllSoftAlarms()
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // Status is true even when the table holds no alarms.
                    result.setResult(true, softAlarmHT);

                }
                catch (Exception ex)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.UNKNOWN;

                }
            }

            return result;
        }
        public bool loadSoftAlarms()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // The assignment happens only after loadAllSoftAlarms returns, so a failed
                    // load keeps the previous table.
                    softAlarmHT = loadStatement.loadAllSoftAlarms();
                    return true;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
        }

        public SoftAlarm insertSoftAlarm(SoftAlarm inSoftAlarm)
        {
            lock (DatabaseLock.Instance)
            {
                SoftAlarm s = inSoftAlarm;
                // Duplicate check against the cache: an id already present returns null with no
                // database call. getSoftAlarm takes DatabaseLock again, which a C# lock allows on
                // the same thread.
                SoftAlarm softAlarm = (SoftAlarm)getSoftAlarm(s.Id).EntityObject;
                if (softAlarm != null)
                    return null;
                try
                {
                    // The object returned by the insert is cached under its Id; if the insert
                    // throws, the cache is unchanged and null is returned.
                    s = insertStatement.insertSoftAlarm(s);
                    softAlarmHT.Add(s.Id, s);
                    return s;
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public bool deleteSoftAlarm(SoftAlarm inSoftAlarm)
        {
            lock (DatabaseLock.Instance)
            {
                bool deleted = false;
                SoftAlarm softAlarm = null;
                // Existence is checked only in the cache; an id the cache lacks returns false
                // without calling the database.
                softAlarm = (SoftAlarm)softAlarmHT[inSoftAlarm.Id];
                if (softAlarm == null)
                    return false;
                try
                {
                    deleted = deleteStatement.deleteSoftAlarm(inSoftAlarm);
                    // The cache entry is removed whatever the delete statement reported, and that
                    // report becomes the return value.
                    softAlarmHT.Remove(softAlarm.Id);
                    return deleted;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
        }
        //if hardAlarm is found, return it with status true; otherwise,
        //  return null with status false and ErrorCode = NONE.
        //  The same holds when an exception is thrown.
        public Result getHardAlarm()
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                try
                {
                    if (hardAlarm != null)
                    {
                        result.setResult(true, hardAlarm);
                    }
                    else
                    {
                        result.setResult(false, null);
                        result.ErrorCode = ERROR_CODE.NONE;


                    }
                }
                catch (Exception ex)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.NONE;


                }
            }

            return result;
        }

        public bool loadHardAlarms()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // If loading throws, the previous hard alarm is kept and false is returned.
                    hardAlarm = loadStatement.loadHardAlarm();

                    return true;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }

        }

        public Result updateHardAlarm(HardAlarm newHardAlarm)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                // With no hard alarm loaded there is nothing to update, so UNKNOWN_ID is returned
                // before any database call.
                if (hardAlarm == null)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.UNKNOWN_ID;
                    return result;
                }
                else
                {
                    try
                    {
                        newHardAlarm = updateStatement.updateHardAlarm(newHardAlarm);
                        // hardAlarm is not reassigned; the update's result and the cached object
                        // are passed to copyPropertiesOnEntityObject, and the cached object is
                        // what the Result carries. If either step throws, UPDATE_FAILED is
                        // returned.
                        BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newHardAlarm, hardAlarm, "");
                    }
                    catch (Exception ex)
                    {
                        result.setResult(false, null);
                        result.ErrorCode = ERROR_CODE.UPDATE_FAILED;

                        return result;
                    }
                    result.setResult(true, hardAlarm);
                }

                return result;
            }

        }
        //At HARD_ALARM stop all equipment (mill and dry melange)
        public bool stopAllMillEquipmentAtHardAlarm(HardAlarm hardAlarm)
        {
            // A null hardAlarm throws, since there is no null check. Any description not listed
            // returns false; for example, SO_ALARM stops the mill.
            if (hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.RED_STOP_CONVEYOR_N_BAGGER || 
                hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.EMERGENCY_ALARM_RED_STOP_MILL || 
                hardAlarm.AlarmDescription ==HARD_ALARM_DESCRIPTION.DATABASE_FAILURE ||
                hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.MME_HARD_ALARM ||
                hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.LVL_CONTROL_FAILURE ||
                hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.LVL_CONTROL_FAILURE_PRODUCTION ||
                hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.LVL_CONTROL_FAILURE_STANDBY ||
                hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.LVL_CONTROL_FAILURE ||
                hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.SO_ALARM)
                return true;
            else
                return false;
        }  
        //if hardAlarm is of certain type, stop Dryfeed
        public bool stopAllDryfeedEquipmentAtHardAlarm(HardAlarm hardAlarm)
        {
            // Narrower than the mill check: all three descriptions also stop the mill, while
            // SO_ALARM stops the mill but not the dry feed.
            if (hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.RED_STOP_CONVEYOR_N_BAGGER ||
                hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.DATABASE_FAILURE ||
                hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.MME_HARD_ALARM)
                return true;
            else
                return false;
        }

    }
}

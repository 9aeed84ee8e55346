/*
 * Keeps an in-memory table of system settings in one shared instance; the table is filled from the
 * data layer by loadSystemSettings and read back by id or as a whole. Every update goes through
 * updateSystemSetting. It checks that the setting is already cached, writes it through the update
 * statement, then copies the stored values onto the cached object. The operation mode, hard alarm
 * and FDB retrieval date helpers each build a SystemSettings and send it down that same path.
 * Every member except Instance takes the DatabaseLock.Instance lock, so access to the table and
 * database writes are serialized with other code that uses that lock.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class SystemSettingsHolder
    {

        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static SystemSettingsHolder instance;

		private Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.LoadStatements loadStatement = new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.LoadStatements();
		private Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.InsertStatements insertStatement = new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.InsertStatements();
		private Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.UpdateStatements updateStatement = new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.UpdateStatements();
		private Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.DeleteStatements deleteStatement = new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.DeleteStatements();

        /// <summary>
        /// Starts empty, so lookups and updates fail until loadSystemSettings has run. Loading
        /// replaces the whole table, so a table handed out earlier by getAllSystemSettings keeps
        /// pointing at the old one.
        /// </summary>
        private Hashtable systemSettingsHT = new Hashtable();

        private SystemSettingsHolder()
        {
        }

        public static SystemSettingsHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SystemSettingsHolder();
                }
                return instance;
            }
        }

        /// <summary>
        /// A Hashtable indexer returns null for a missing key. An unknown id therefore gives a
        /// false result with a null entity and sets no error code.
        /// </summary>
        public Result getSystemSetting(LIQUID_SYSTEM_SETTINGS id)
        {
            Result result = new Result();

            SystemSettings c;

            lock (DatabaseLock.Instance)
            {
                try
                {
                    c = (SystemSettings)systemSettingsHT[id];

                    if (c != null)
                    {
                        result.setResult(true, c);
                    }
                    else
                    {
                        result.setResult(false, c);
                    }
                }
                catch (Exception ex)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.GENERAL_ERROR;

                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// The held settings, keyed by their LIQUID_SYSTEM_SETTINGS id.
        /// </summary>
        public Result getAllSystemSettings()
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                // The live table itself is handed out, not a copy. Callers see later in-place
                // updates, and any reads they do happen outside this lock.
                result.setResult(true, systemSettingsHT);
            }
            return result;
        }

        public bool loadSystemSettings()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // If the load throws, the assignment never happens, the previous table stays
                    // in place and false is returned.
                    systemSettingsHT = loadStatement.loadAllSystemSettings();

                }
                catch (Exception ex)
                {
                    return false;
                }
            }

            return true;
        }

        public Result updateOperationMode(OperationMode newOperationMode)
        {
            Result result = null;
            SystemSettings systemSetting;

            lock (DatabaseLock.Instance)
            {
                // Convert.ToInt32 stores the enum's underlying number as the setting value.
                systemSetting = new SystemSettings(LIQUID_SYSTEM_SETTINGS.OPERATION_MODE, Convert.ToInt32(newOperationMode), 0, 0);
                result = new Result(systemSetting);
                // The lock is re-entrant for the same thread, so taking it again inside
                // updateSystemSetting does not block.
                result = updateSystemSetting(result);
            }

            return result;
        }

        public Result updateHardAlarmMode(int newValue)
        {
            Result result = null;
            SystemSettings systemSetting;

            lock (DatabaseLock.Instance)
            {
                systemSetting = new SystemSettings(LIQUID_SYSTEM_SETTINGS.HARD_ALARM, newValue, 0, 0);
                result = new Result(systemSetting);
                result = updateSystemSetting(result);
            }

            return result;
        }

        public Result updateSystemSetting(Result inResult)
        {
            SystemSettings systemSetting, newSystemSetting;

            lock (DatabaseLock.Instance)
            {
                systemSetting = null;
                newSystemSetting = (SystemSettings)inResult.EntityObject;

                // Only ids already present in the table can be updated; an id that is not cached
                // is never inserted and is reported as not found.
                systemSetting = (SystemSettings)systemSettingsHT[newSystemSetting.Id];

                if (systemSetting == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.OBJ_NTFOUND_IN_PERSISTENT_STORE;
                    return inResult;
                }

                try
                {
                    // Checked before any database write. For example, an UPPER_Z_LIMIT of 51 fails
                    // with INVALID_DATA, while 50 is accepted.
                    if (newSystemSetting.Id == LIQUID_SYSTEM_SETTINGS.UPPER_Z_LIMIT && newSystemSetting.Value1 > 50)
                    {
                        inResult.setResult(false, null);
                        inResult.ErrorCode = ERROR_CODE.INVALID_DATA;
                        return inResult;
                    }
                    // The store is written first and its returned values are then copied onto the
                    // cached object, leaving Id alone. If the write throws, the cache is left
                    // untouched and GENERAL_ERROR is returned.
                    newSystemSetting = updateStatement.updateSystemSettings(newSystemSetting);
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newSystemSetting, systemSetting, "Id");

                    // The serial port settings are pushed to the agent only on machines of the
                    // THREAD plant type.
                    if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.THREAD)
                    {
                        // For setting trial com. port.
                        if (newSystemSetting.Id == LIQUID_SYSTEM_SETTINGS.TRIAL_COM_PORT && newSystemSetting.Value1 > 0)
                        {
                            // The value is assigned and then read back. If the agent keeps a
                            // different port, the setting is rewritten to the port actually in use
                            // and the call reports SMSGATEWAY_COM_CHANGED. For example, a request
                            // for port 5 that the agent keeps at 3 stores 3 in both the database
                            // and the cache, yet still returns false.
                            PigCenterAgent.Instance.ComPort = newSystemSetting.Value1;
                            if (PigCenterAgent.Instance.ComPort != newSystemSetting.Value1)
                            {
                                newSystemSetting.Value1 = PigCenterAgent.Instance.ComPort;
                                newSystemSetting.DoubleValue = newSystemSetting.Value1;
                                newSystemSetting = updateStatement.updateSystemSettings(newSystemSetting);
                                BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newSystemSetting, systemSetting, "Id");
                                inResult.setResult(false, null);
                                inResult.ErrorCode = ERROR_CODE.SMSGATEWAY_COM_CHANGED;
                                return inResult;
                            }
                        }
                        // For setting trial baud rate.
                        else if (newSystemSetting.Id == LIQUID_SYSTEM_SETTINGS.TRIAL_BAUD_RATE && newSystemSetting.Value1 > 0)
                        {
                            // The baud rate is reconciled the same way as the port, but a
                            // corrected value still ends in a successful result.
                            PigCenterAgent.Instance.BaudRate = newSystemSetting.Value1;
                            if (PigCenterAgent.Instance.BaudRate != newSystemSetting.Value1)
                            {
                                newSystemSetting.Value1 = PigCenterAgent.Instance.BaudRate;
                                newSystemSetting.DoubleValue = newSystemSetting.Value1;
                                newSystemSetting = updateStatement.updateSystemSettings(newSystemSetting);
                                BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newSystemSetting, systemSetting, "Id");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.GENERAL_ERROR;
                    return inResult;
                }

                // The entity returned is the cached instance held in the table, now carrying the
                // stored values.
                inResult.setResult(true, systemSetting);
            }
            return inResult;
        }

        public bool FDB_SaveLastRetreivalDate(DateTime time)
        {
            Result result = null;
            SystemSettings systemSetting;

            lock (DatabaseLock.Instance)
            {
                // The date is kept as its tick count in the third constructor argument, and the
                // other values are zero.
                systemSetting = new SystemSettings(LIQUID_SYSTEM_SETTINGS.FDB_LAST_RETRIEVAL_DATE, 0, time.Ticks, 0.0);
                result = new Result(systemSetting);
                result = updateSystemSetting(result);
            }

            // Succeed reflects the flag set by updateSystemSetting, so an id that was never loaded
            // also gives false here.
            if (result.Succeed)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}

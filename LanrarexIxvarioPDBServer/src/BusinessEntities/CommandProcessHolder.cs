/*
 * Keeps an in-memory table of command processes keyed by id, plus a second table of ids in use,
 * and keeps both in step with the database. At startup, loadCommandProcess refills the tables from
 * the database and hands the first active step of each active process to the command interpreter,
 * reallocating delivery equipment first on PCR plants. The insert, update and delete methods run
 * their statements under the shared DatabaseLock and then change the cached objects. Updates copy
 * returned values onto the objects already cached, so references held elsewhere see the new
 * values. getCommandProcessId hands out the lowest free id and reserves it before the process is
 * inserted.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Singleton - Stores CommandProcess Objects
    /// </summary>
    public class CommandProcessHolder
    {
        /// <summary>
        /// Created on first read of Instance and reused afterwards.
        /// </summary>
        private static CommandProcessHolder instance = null;
        /// <summary>
        /// Cached processes keyed by CommandProcessId. loadCommandProcess replaces the whole table,
        /// and single entries are written under its SyncRoot.
        /// </summary>
        private Hashtable commandProcessHT = new Hashtable();
        /// <summary>
        /// Ids reserved or in use, with each id stored as both key and value and guarded by
        /// commandProcessIdLock. An id can sit here without a process in commandProcessHT, from the
        /// moment getCommandProcessId reserves it until the insert runs.
        /// </summary>
        private Hashtable commandProcessIdsHT = new Hashtable();
        private object commandProcessIdLock = new object();

        /// <summary>
        /// CommandProcessHolder Constructor
        /// </summary>
        private CommandProcessHolder()
        {
        }

        /// <summary>
        /// CommandProcessHolder Instance
        /// </summary>
        public static CommandProcessHolder Instance
        {
            get
            {
                // The instance is built lazily, on the first call of this getter.
                if (instance == null)
                {
                    instance = new CommandProcessHolder();
                }
                return instance;
            }
        }

        #region loadCommandProcess
        /// <summary>
        /// This method is used to get all command processes which are not completed from the database and 
        /// restart them if they are still in their active state.
        /// </summary>
        public bool loadCommandProcess()
        {
            CommandProcess commandProcess;
            LoadStatements loadStatements = null;
            CommandStep commandStep = null;
            try
            {
                // DatabaseLock is taken before commandProcessIdLock, the same order
                // deleteCommandProcess uses when it holds both.
                lock (DatabaseLock.Instance)
                {
                    loadStatements = new LoadStatements();
                    // Swaps in the freshly loaded table, so everything cached before this call is
                    // dropped.
                    commandProcessHT = loadStatements.loadAllCommandProcess();

                    lock (commandProcessIdLock)
                    {
                        foreach (CommandProcess cp in commandProcessHT.Values)
                        {
                            commandProcess = cp;
                            // Hashtable.Add throws on a key that is already present. A duplicate
                            // id therefore ends the load through the catch below, and the
                            // processes not yet reached are neither registered nor restarted.
                            commandProcessIdsHT.Add(commandProcess.CommandProcessId, commandProcess.CommandProcessId);

                            // Processes in any other state are only cached and have their ids
                            // registered.
                            if (commandProcess.CommandState == COMMAND_STATE.ACTIVE)
                            {
                                foreach (CommandStep cs in commandProcess.CommandStepHT.Values)
                                {
                                    commandStep = cs;
                                    // Only the first active step in the table's enumeration order
                                    // is restarted, because the break below ends the loop after
                                    // it. Hashtable order does not follow step numbers.
                                    if (commandStep.CommandState == COMMAND_STATE.ACTIVE)
                                    {
                                        //Force Allocate for all incomplete processes when Plant Type is PCR
                                        if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.PCR)
                                        {
                                            // Equipment is allocated again before the step
                                            // resumes. If allocation throws, the load stops with
                                            // false and this step is not executed.
                                            reallocateEquipmentForCommandProcess(commandProcess, commandStep);
                                        }

                                        CommandInterpreter_BW.Instance.exeuteCommandProcess(commandStep);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // Any failure, in the database load or in a restart, is logged and reported as
                // false. Processes handled before the failure stay registered and restarted.
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                return false;
            }
        }
        #endregion

        #region getAllCommandProcess
        /// <summary>
        /// This method is used to get all the command processes which are available in the 
        /// command process holder hash table.
        /// </summary>
        public Result getAllCommandProcess()
        {
            Result result = new Result();
            // Always reports success and carries whatever is cached at the moment, including an
            // empty table.
            result.setResult(true, commandProcessHT);
            return result;
        }
        #endregion

        #region getCommandProcess
        /// <summary>
        /// This method is used to get the CommandProcess by passing the commandProcessId.
        /// </summary>
        /// <param name="commandProcessId"></param>
        public CommandProcess getCommandProcess(int commandProcessId)
        {
            // The Hashtable indexer returns null for an unknown id, so callers must check for
            // null.
            return (CommandProcess)commandProcessHT[commandProcessId];
        }
        #endregion

        #region insertCommandProcess
        /// <summary>
        /// This method is used to insert a new CommandProcess and its persistent object
        /// </summary>
        /// <param name="commandProcess"></param>
        /// <param name="persistentProgramLineState"></param>
        public Result insertCommandProcess(CommandProcess commandProcess, PersistentProgramLineState persistentProgramLineState)
        {
            Result result = new Result();
            InsertStatements insertStatements;
            lock (DatabaseLock.Instance)
            {
                try
                {
                    insertStatements = new InsertStatements();
                    // The object returned by the insert, not the argument, is the one that is
                    // cached and returned.
                    commandProcess = insertStatements.insertCommandProcess(commandProcess, persistentProgramLineState);
                    lock (commandProcessHT.SyncRoot)
                    {
                        // Assigning through the indexer overwrites an entry with the same id
                        // instead of throwing as Add would.
                        commandProcessHT[commandProcess.CommandProcessId] = commandProcess;
                    }
                    result.setResult(true, commandProcess);
                }
                catch (Exception e)
                {
                    // setResult is skipped on failure, so the caller receives a Result in its
                    // default state and the cache is unchanged if the insert threw.
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                }
            }
            return result;
        }

        /// <summary>
        /// This method is used to insert a new CommandProcess and its insert related objects (eg: PersistentProgramLineState, LogOrders, LogEvents) 
        /// </summary>
        /// <param name="commandProcessAL"></param>
        /// <param name="persistentProgramLineState"></param>
        /// <param name="updatedLogOrdersAL"></param>
        /// <param name="insertLogEventsAL"></param>
        public Result insertCommandProcess(ArrayList commandProcessAL, PersistentProgramLineState persistentProgramLineState, ArrayList updatedLogOrdersAL, ArrayList insertLogEventsAL)
        {
            Result result = new Result();
            ArrayList relatedTableAL;
            RelatedTable relatedTable;
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // A single call writes the processes, the program line state, the updated log
                    // orders and the new log events. It returns one RelatedTable per kind, and
                    // each kind is sent to its own holder by TableName.
                    relatedTableAL = new InsertStatements().insertCommandProcessAL(commandProcessAL, persistentProgramLineState, updatedLogOrdersAL, insertLogEventsAL);
                    foreach (RelatedTable rt in relatedTableAL)
                    {
                        relatedTable = rt;
                        // Table names are matched exactly, and any name not listed here is
                        // ignored.
                        if (relatedTable.TableName.Equals("CommandProcess"))
                        {
                            lock (commandProcessHT.SyncRoot)
                            {
                                foreach (CommandProcess cp in (ArrayList)relatedTable.ReturnObject)
                                {
                                    commandProcessHT[cp.CommandProcessId] = cp;
                                }
                            }
                        }
                        else if (relatedTable.TableName.Equals("LogOrder"))
                        {
                            // call method inside LogOrder Holder
                            foreach (LogOrder logOrder in (ArrayList)relatedTable.ReturnObject)
                            {
                                // Each updated log order replaces the cached copy in
                                // LogOrderHolder.
                                LogOrderHolder.Instance.replaceLogOrder(logOrder);
                            }
                        }
                        else if (relatedTable.TableName.Equals("LogEvent"))
                        {
                            // call method to LogEventHolder to replace it.
                            foreach (LogEvent logEvent in (ArrayList)relatedTable.ReturnObject)
                            {
                                // Each newly inserted log event is added to LogEventHolder.
                                LogEventHolder.Instance.addNewLogEvent(logEvent);
                            }
                        }
                    }
                    // The result carries the caller's list, while the cache holds the objects
                    // returned by the insert.
                    result.setResult(true, commandProcessAL);
                }
                catch (Exception e)
                {
                    // If an exception occurs partway through, the groups handled before it stay
                    // applied to their holders.
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                }
            }
            return result;
        }
        #endregion

        #region updateCommandProcess
        /// <summary>
        /// This method is used to update the CommandProcess
        /// </summary>
        /// <param name="commandProcess"></param>
        public Result updateCommandProcess(CommandProcess commandProcess)
        {
            Result result;
            CommandProcess holderCommandProcess;
            CommandStep holderCommandStep;
            lock (DatabaseLock.Instance)
            {
                result = new Result();
                holderCommandProcess = commandProcess;
                // The cached object is looked up before the write, because it is the object that
                // ends up changed and returned.
                CommandProcess commandProcessHolder = getCommandProcess(commandProcess.CommandProcessId);
                UpdateStatements updateStatements;
                try
                {
                    updateStatements = new UpdateStatements();
                    // The values returned for each step are copied onto the cached step with the
                    // same step number. Process id and step number are excluded, so the keys of
                    // the cached step never change.
                    holderCommandProcess = updateStatements.updateCommandProcess(holderCommandProcess);
                    holderCommandStep = null;
                    foreach (CommandStep cs in holderCommandProcess.CommandStepHT.Values)
                    {
                        holderCommandStep = (CommandStep)commandProcessHolder.CommandStepHT[cs.CommandStepNo];
                        BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(cs, holderCommandStep, "CommandProcessId", "CommandStepNo");
                    }
                    // Points the returned process at the cached step table, so that copying the
                    // process afterwards keeps the cached step objects that were just updated.
                    holderCommandProcess.CommandStepHT = commandProcessHolder.CommandStepHT;
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(holderCommandProcess, commandProcessHolder, "CommandProcessId");
                    // Callers get the cached instance, not the object from the database layer.
                    result.setResult(true, commandProcessHolder);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                }
            }
            return result;
        }
        #endregion

        #region deleteCommandProcess
        /// <summary>
        /// This method is used to delete a CommandProcess
        /// </summary>
        /// <param name="commandProcessId"></param>
        public bool deleteCommandProcess(int commandProcessId)
        {
            bool isSuccess;
            CommandProcess commandProcessHolder;
            lock (DatabaseLock.Instance)
            {
                isSuccess = true;
                // Only an id that has a cached process causes a database delete.
                commandProcessHolder = (CommandProcess)commandProcessHT[commandProcessId];
                DeleteStatements deleteStatements;
                if (commandProcessHolder != null)
                {
                    try
                    {
                        deleteStatements = new DeleteStatements();
                        // The cache entry is removed whatever the statement returns. Only an
                        // exception keeps the entry cached and makes the result false.
                        isSuccess = deleteStatements.deleteCommandProcess(commandProcessHolder);
                        lock (commandProcessHT.SyncRoot)
                        {
                            commandProcessHT.Remove(commandProcessId);
                        }
                    }
                    catch (Exception e)
                    {
                        LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                        isSuccess = false;
                    }
                }
                // The id is released even for an unknown id or a failed delete, so
                // getCommandProcessId can hand it out again.
                lock (commandProcessIdLock)
                {
                    commandProcessIdsHT.Remove(commandProcessId);
                }
            }
            return isSuccess;
        }
        #endregion

        #region updateCommandStep
        /// <summary>
        /// This method is used to update a CommandStep
        /// </summary>
        /// <param name="commandStep"></param>
        public Result updateCommandStep(CommandStep commandStep)
        {
            Result result = new Result();
            CommandStep commandStepHolder;
            CommandStep holderCommandStep;
            lock (DatabaseLock.Instance)
            {
                commandStepHolder = null;
                holderCommandStep = commandStep;
                try
                {
                    // If no process is cached for the step's CommandProcessId, dereferencing the
                    // null lookup throws, and the catch below returns false.
                    commandStepHolder = (CommandStep)getCommandProcess(holderCommandStep.CommandProcessId).CommandStepHT[holderCommandStep.CommandStepNo];
                    UpdateStatements updateStatements = new UpdateStatements();
                    holderCommandStep = updateStatements.updateCommandStep(holderCommandStep);
                    // Keeps the in-memory Time of the cached step, so the value returned by the
                    // update does not replace it.
                    holderCommandStep.Time = commandStepHolder.Time;
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(holderCommandStep, commandStepHolder, "CommandProcessId", "CommandStepNo");
                    result.setResult(true, commandStepHolder);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                    // Unlike the other update methods, this one marks failure explicitly.
                    result.setResult(false, null);
                }
            }
            return result;
        }
        #endregion

        #region getCommandProcessId
        /// <summary>
        /// This method is use to generate the CommandProcessId
        /// </summary>
        public int getCommandProcessId()
        {
            // Returns the lowest positive id not yet in use and reserves it. With ids {1,2,4} the
            // largest is 4, the scan covers 1 to 5 and returns 3. With {1,2,3} it returns 4, and
            // with no ids it returns 1.
            int commandProcessId = 0;
            int lastCommandProcessId;
            int currentCommandProcessId;
            lock (commandProcessIdLock)
            {
                if (commandProcessIdsHT.Count.Equals(0))
                {
                    commandProcessId = 1;
                }
                else
                {
                    lastCommandProcessId = 0;
                    foreach (int cpId in commandProcessIdsHT.Keys)
                    {
                        if (cpId > lastCommandProcessId)
                        {
                            lastCommandProcessId = cpId;
                        }
                    }
                    // Scanning up to the largest id plus one ensures that at least one free id is
                    // found, because that value is above every key.
                    for (currentCommandProcessId = 1; currentCommandProcessId <= lastCommandProcessId + 1; currentCommandProcessId++)
                    {
                        if (!commandProcessIdsHT.Contains(currentCommandProcessId))
                        {
                            commandProcessId = currentCommandProcessId;
                            break;
                        }
                    }
                }
                // The id is reserved while the lock is still held, so two callers cannot receive
                // the same id. It stays reserved until deleteCommandProcess removes it.
                commandProcessIdsHT.Add(commandProcessId, commandProcessId);
            }
            return commandProcessId;
        }
        #endregion

        /// <summary>
        /// Finds the delivery equipment an interrupted process was working with and allocates it
        /// again before the process restarts. Throws if the allocator refuses, and does nothing for
        /// process types other than the two handled here.
        /// </summary>
        private void reallocateEquipmentForCommandProcess(CommandProcess commandProcess, CommandStep activeCommandStep)
        {
            // A product preparation process reaches its equipment through the blockout process
            // named in one of its own steps.
            if (commandProcess.CommandProcessType == COMMAND_PROCESS_TYPE.PREPARE_PRODUCT)
            {
                int blockOutPortNo = 0;
                int fromCommandStepNo = 0;
                foreach (CommandStep tempCommandStep in commandProcess.CommandStepHT.Values)
                {
                    // A step qualifies if it runs at or after the restart condition of the active
                    // step, or if its condition is -1. If several blockout steps qualify, the last
                    // one enumerated wins. Int1 gives the blockout process id, and Int2 gives the
                    // step number to start from within that process.
                    if (tempCommandStep.ExecuteAtCondition >= activeCommandStep.RestartCondition || tempCommandStep.ExecuteAtCondition == -1)
                    {
                        if (tempCommandStep.CommandType == COMMAND_STEP_TYPE.BLOCKOUT_PORT_FOR_DELIVERY)
                        {
                            blockOutPortNo = tempCommandStep.Int1;
                            fromCommandStepNo = tempCommandStep.Int2;
                        }
                    }
                }
                // If no step qualified, the id stays 0. When the lookup finds nothing, the method
                // logs and returns without allocating, and the restart still goes ahead.
                CommandProcess reCommandProcess = CommandProcessHolder.Instance.getCommandProcess(blockOutPortNo);
                if (reCommandProcess == null)
                {
                    LogToFile.Instance.logALineToFile("Blockout process not found: CommandProcessId : " + blockOutPortNo, true);
                    return;
                }

                int outFillPortN = 0;
                ArrayList deliveryEquipmentNumbersAL = new ArrayList();
                foreach (CommandStep tempCommandStep in reCommandProcess.CommandStepHT.Values)
                {
                    // Equipment status steps from fromCommandStepNo onward each add their Int1 as
                    // an equipment number, and the last one enumerated sets the out-fill port from
                    // Int2. With fromCommandStepNo 4 and steps 3 (Int1 7) and 5 (Int1 9, Int2 2),
                    // the list is [9] and the port is 2.
                    if (tempCommandStep.CommandStepNo >= fromCommandStepNo && tempCommandStep.CommandType == COMMAND_STEP_TYPE.INFORM_DELIVERY_EQUIPMENT_STATUS)
                    {
                        deliveryEquipmentNumbersAL.Add(tempCommandStep.Int1);
                        outFillPortN = tempCommandStep.Int2;
                    }
                }

                if (DeliveryEquipmentAllocater_BC.Instance.allocateDeliveryEquipment(outFillPortN, deliveryEquipmentNumbersAL) == false)
                {
                    LogToFile.Instance.logALineToFile("Allocation failed", true);
                    // In loadCommandProcess this exception stops the whole load, which then
                    // returns false.
                    throw new Exception("Allocation failed: CommandProcessId : " + blockOutPortNo);
                }

            }
            else if (commandProcess.CommandProcessType == COMMAND_PROCESS_TYPE.RETRIEVE_DELIVERY_EQUIPMENT)
            {
                // Equipment retrieval reads its own steps, starting at the active step's number,
                // with the same Int1 and Int2 meaning as above.
                int outFillPortN = 0;
                ArrayList deliveryEquipmentNumbersAL = new ArrayList();
                foreach (CommandStep tempCommandStep in commandProcess.CommandStepHT.Values)
                {
                    if (tempCommandStep.CommandStepNo >= activeCommandStep.CommandStepNo && tempCommandStep.CommandType == COMMAND_STEP_TYPE.INFORM_DELIVERY_EQUIPMENT_STATUS)
                    {
                        deliveryEquipmentNumbersAL.Add(tempCommandStep.Int1);
                        outFillPortN = tempCommandStep.Int2;
                    }
                }

                // An empty list, with port 0, is still passed to the allocator if no status step
                // qualifies.
                if (DeliveryEquipmentAllocater_BC.Instance.allocateDeliveryEquipment(outFillPortN, deliveryEquipmentNumbersAL) == false)
                {
                    LogToFile.Instance.logALineToFile("Allocation failed", true);
                    throw new Exception("Allocation failed: CommandProcessId : " + commandProcess.CommandProcessId);
                }

            }
        }
    }
}

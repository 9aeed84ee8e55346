/*
 * Keeps an in-memory cache of program processes and their step lines, built from the database and
 * kept in step with it when processes or lines change. The loadX methods each fill one staging
 * Hashtable per step type. loadProgramProcesses then reads all processes and swaps the line at
 * each matching step number for the typed object from those tables. The get methods read only the
 * cache and copy entries into a SortedList where a stable order is needed. The update methods
 * write through the update statements first, merge the results into the cached objects, then
 * notify the GUI and the log holder; every method except the Instance getter runs under a lock on
 * DatabaseLock.Instance.
 */
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Singleton holder. programProcessHT is looked up by process number, and each process's
    /// ProgramLineHT is looked up by step number; the merge and update code replaces or edits line
    /// objects inside those tables.
    /// </summary>
    public class ProgramProcessHolder
    {
        #region Variables
        /// <summary>
        /// Created on first use of the Instance getter; with the constructor private, this field is
        /// the only way the holder is reached.
        /// </summary>
        private static ProgramProcessHolder instance = null;

        /// <summary>
        /// Source of programProcessHT and of every staging table; each loadX method keeps the
        /// Hashtable returned by one of its loadAllX methods.
        /// </summary>
        Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.LoadStatements loadStatement =
                    new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.LoadStatements();
        InsertStatements insertStatement =
                    new InsertStatements();
        /// <summary>
        /// Writes changed processes and lines; for many line types, and for processes, its return
        /// value becomes the new object that is merged into the cache.
        /// </summary>
        UpdateStatements updateStatement =
                    new UpdateStatements();
        DeleteStatements deleteStatement =
                    new DeleteStatements();


        /// <summary>
        /// The cache itself, replaced wholesale by loadProgramProcesses. Until then it is the empty
        /// table created here, so the get methods return empty lists instead of failing.
        /// </summary>
        System.Collections.Hashtable programProcessHT = new System.Collections.Hashtable();
        /// <summary>
        /// Staging tables, one per step type, each starting empty. A loadX method replaces its
        /// table, and loadProgramProcesses reads it; the values are typed lines that carry
        /// FK_ProgramProcess_Number and StepNumber.
        /// </summary>
        System.Collections.Hashtable mixIntakeHT = new System.Collections.Hashtable();
        System.Collections.Hashtable mixingHT = new System.Collections.Hashtable();
        System.Collections.Hashtable resetStarttimeHT = new System.Collections.Hashtable();
        System.Collections.Hashtable pauseHT = new System.Collections.Hashtable();
        System.Collections.Hashtable recirculationHT = new System.Collections.Hashtable();
        System.Collections.Hashtable feedDistributionHT = new System.Collections.Hashtable();
        System.Collections.Hashtable componentIntakeHT = new System.Collections.Hashtable();
        System.Collections.Hashtable waterDosageHT = new System.Collections.Hashtable();
        System.Collections.Hashtable tankEmptyingHT = new System.Collections.Hashtable();
        System.Collections.Hashtable strategyHT = new System.Collections.Hashtable();
        System.Collections.Hashtable goToAndDoHT = new System.Collections.Hashtable();
        System.Collections.Hashtable returnHT = new System.Collections.Hashtable();
        System.Collections.Hashtable activationStartStopHT = new System.Collections.Hashtable();
        System.Collections.Hashtable checkDistributionHT = new System.Collections.Hashtable();
        System.Collections.Hashtable synchronizationHT = new System.Collections.Hashtable();
        System.Collections.Hashtable setValveStatusHT = new System.Collections.Hashtable();
        System.Collections.Hashtable transferMixHT = new System.Collections.Hashtable();
        System.Collections.Hashtable midnightCalculationHT = new System.Collections.Hashtable();
        System.Collections.Hashtable databaseCleanerHT = new System.Collections.Hashtable();
        System.Collections.Hashtable feedDistributionMultiphaseHT = new System.Collections.Hashtable();
        System.Collections.Hashtable mixIntakeMultiphaseHT = new System.Collections.Hashtable();
        System.Collections.Hashtable liquidMineralIntakeHT = new System.Collections.Hashtable();
        System.Collections.Hashtable changeBatchOnPipeHT = new System.Collections.Hashtable();
        System.Collections.Hashtable strategyMultiphaseHT = new System.Collections.Hashtable();
        System.Collections.Hashtable orderMixtureHT = new System.Collections.Hashtable();
        System.Collections.Hashtable intakeFromBuffertankHT = new System.Collections.Hashtable();
        System.Collections.Hashtable mixDeliveryToMixsiloHT = new System.Collections.Hashtable();
        System.Collections.Hashtable checkMixsiloSensorsHT = new System.Collections.Hashtable();
        System.Collections.Hashtable checkOrderQueueHT = new System.Collections.Hashtable();
        System.Collections.Hashtable mptransferMixHT = new System.Collections.Hashtable();
        System.Collections.Hashtable mpMixIntakeHT = new System.Collections.Hashtable();
        System.Collections.Hashtable waitForInHT = new System.Collections.Hashtable();
        System.Collections.Hashtable dfOrderMixtureHT = new System.Collections.Hashtable();
        System.Collections.Hashtable dfCheckOrderQueueHT = new System.Collections.Hashtable();
        System.Collections.Hashtable dfMixIntakeHT = new System.Collections.Hashtable();
        System.Collections.Hashtable dfMoveMixtureHT = new System.Collections.Hashtable();
        System.Collections.Hashtable dfMixDeliveryHT = new System.Collections.Hashtable();
        System.Collections.Hashtable dfRunEmptyHT = new System.Collections.Hashtable();
        System.Collections.Hashtable residueFreeIntakeHT = new System.Collections.Hashtable();
        System.Collections.Hashtable residueFreeFeedingHT = new System.Collections.Hashtable();
        System.Collections.Hashtable checkInHT = new System.Collections.Hashtable();
        System.Collections.Hashtable databaseBackupRestoreHT = new System.Collections.Hashtable();
        System.Collections.Hashtable clearOrderQueueHT = new System.Collections.Hashtable();

        #endregion

        #region Constructor
        /// <summary>
        /// Private so that Instance is the only entry point; all tables already exist, empty, from
        /// their field initializers.
        /// </summary>
        private ProgramProcessHolder()
        {

        }

        public static ProgramProcessHolder Instance
        {
            get
            {
                // The first access builds the holder and later accesses return that same object,
                // so every caller shares one cache.
                if (instance == null)
                {
                    instance = new ProgramProcessHolder();
                }

                return instance;
            }
        }

        #endregion

        #region getProgramProcess
        /// <summary>
        /// Returns every cached process as a ProgramProcessList ordered by its key in
        /// programProcessHT. Any exception gives a failed Result with DATABASE_ACCESS_FAILED and a
        /// null entity; an empty cache still succeeds with an empty list.
        /// </summary>
        public Result getAllProgramProcesses()
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                ProgramProcessList programProcessList = new ProgramProcessList();
                // SortedList orders its entries by comparing keys, so keys 7, 2 and 5 come back as
                // 2, 5, 7; keys it cannot compare make Add throw, which lands in the catch.
                System.Collections.SortedList sortedList = new System.Collections.SortedList();
                System.Collections.IDictionaryEnumerator enumerator;
                try
                {
                    // Hashtable enumeration order is unspecified, so the entries are staged in the
                    // SortedList first. No duplicate key can reach Add here because the source is
                    // itself a Hashtable.
                    enumerator = programProcessHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        sortedList.Add(enumerator.Key, enumerator.Value);
                    }

                    // The enumerator variable is reused over the sorted copy, which yields
                    // ascending key order.
                    enumerator = sortedList.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        // Each value must be a ProgramProcess; anything else throws
                        // InvalidCastException and ends in the catch.
                        programProcessList.List.Add((ProgramProcess)enumerator.Value);
                    }

                    result.setResult(true, programProcessList);
                }
                catch (Exception excep)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.DATABASE_ACCESS_FAILED;
                    return result;
                }
                return result;
            }
        }

        /// <summary>
        /// Builds number/name pairs for every process except number 0, in the order
        /// getAllProgramProcesses gives. Each entry is a DictionaryEntry whose key is the number as
        /// a string, so process 12 named Alpha becomes ("12", "Alpha"). The call to
        /// getAllProgramProcesses runs while DatabaseLock.Instance is already held, which works
        /// because a C# lock is re-entrant for the same thread.
        /// </summary>
        public Result getAllProgramProcessesDefinitions()
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
                ProgramProcessList programProcessList = null;

                try
                {
                    // The inner call catches its own errors and returns a Result instead of
                    // throwing; any exception while reading that result's list is caught here and
                    // reported as DATABASE_ACCESS_FAILED.
                    programProcessList = (ProgramProcessList)getAllProgramProcesses().EntityObject;
                    foreach (ProgramProcess prog in programProcessList.List)
                    {
                        // Process number 0 is left out of the pairs; every other number appears
                        // once.
                        if ((prog.ProgramProcessNumber != 0))
                            arrayList.Add(new System.Collections.DictionaryEntry(prog.ProgramProcessNumber.ToString(), prog.Name));
                    }
                }
                catch (Exception excep)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.DATABASE_ACCESS_FAILED;
                    return result;
                }

                // The payload is a plain ArrayList of DictionaryEntry, not a ProgramProcessList,
                // so callers must cast accordingly.
                result.setResult(true, arrayList);
                return result;
            }
        }

        /// <summary>
        /// Returns, ordered by key, the processes that have at least one line whose IsActive equals
        /// 0. A process with steps 1 to 3 where only step 2 has IsActive 0 is included once; a
        /// process with no lines, or with no line at 0, is left out.
        /// </summary>
        public Result getAllActiveProgramProcesses()
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                ProgramProcess programProcess;
                ProgramProcessList programProcessList;
                System.Collections.SortedList sortedList;
                System.Collections.IDictionaryEnumerator enumerator;
                System.Collections.IDictionaryEnumerator programLineEnumerator;
                ProgramLine programLine;
                programProcessList = new ProgramProcessList();
                sortedList = new System.Collections.SortedList();

                // The cache can be null only if loadAllProgramProcess returned null. That case
                // yields a failed Result with no error code set.
                if (programProcessHT != null)
                {
                    enumerator = programProcessHT.GetEnumerator();

                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            programProcess = (ProgramProcess)enumerator.Value;
                            // Lines are scanned in Hashtable order, which does not matter here
                            // because one match is enough to include the process.
                            programLineEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                            while (programLineEnumerator.MoveNext())
                            {
                                programLine = (ProgramLine)programLineEnumerator.Value;
                                if (programLine.IsActive == 0)
                                {
                                    sortedList.Add(enumerator.Key, enumerator.Value);
                                    // The break stops after the first matching line, so each
                                    // process is added at most once; a second Add with the same
                                    // key would make SortedList throw.
                                    break;
                                }
                            }
                        }

                        enumerator = sortedList.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            programProcessList.List.Add((ProgramProcess)enumerator.Value);
                        }

                        // Success with an empty list is possible when no line of any process has
                        // IsActive 0.
                        result.setResult(true, programProcessList);
                        return result;
                    }
                    catch (Exception excep)
                    {
                        result.setResult(false, null);
                        result.ErrorCode = ERROR_CODE.DATABASE_ACCESS_FAILED;
                        return result;
                    }
                }
                else
                {
                    result.setResult(false, null);
                    return result;
                }
            }
        }

        /// <summary>
        /// Looks a process up by number. Hashtable's indexer returns null for a missing key, which
        /// becomes a failed Result with DATA_NOT_FOUND. The catch covers exceptions such as a
        /// stored value that is not a ProgramProcess, and it reports the same code.
        /// </summary>
        public Result getProgramProcess(int programProcessId)
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                ProgramProcess programProcess;

                try
                {
                    programProcess = (ProgramProcess)programProcessHT[programProcessId];

                    if (programProcess != null)
                    {
                        result.setResult(true, programProcess);

                    }
                    else
                    {
                        // The failed Result carries a null entity here, the same as in the catch
                        // path.
                        result.setResult(false, programProcess);
                        result.ErrorCode = ERROR_CODE.DATA_NOT_FOUND;
                    }
                }
                catch (Exception excep)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.DATA_NOT_FOUND;
                    return result;
                }
                return result;
            }
        }


        /// <summary>
        /// Finds a process whose start time prints the same ToShortTimeString text as startTime, so
        /// only what that format shows is compared. In a culture that prints hours and minutes,
        /// 06:30:45 on any date matches a process starting at 06:30. The first hit in Hashtable
        /// order wins. No match gives a failed Result with no error code set.
        /// </summary>
        public Result getProgramProcess(DateTime startTime)
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                string start;
                System.Collections.IDictionaryEnumerator enumerator;
                ProgramProcess programProcess;

                try
                {
                    // Both sides are formatted with the same current-culture short time pattern,
                    // so the string comparison is like for like.
                    start = startTime.ToShortTimeString();

                    enumerator = programProcessHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        programProcess = (ProgramProcess)enumerator.Value;

                        // The update methods refuse two processes with the same hour and minute
                        // unless that time is 00:00, so only a 00:00 search can match several
                        // processes, and which one is returned then depends on Hashtable order.
                        if (programProcess.StartTime.ToShortTimeString() == start)
                        {
                            result.setResult(true, programProcess);
                            return result;
                        }
                    }

                }
                catch (Exception excep)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.DATA_NOT_FOUND;
                    return result;
                }

                result.setResult(false, null);
                return result;
            }
        }

        /// <summary>
        /// Lists, sorted by process number, one LogProgramProcess for each process whose start time
        /// is not 00:00. Each entry copies the number and name, with the start time as
        /// NextStartTime. Starts of 00:15 or 05:00 are listed; 00:00, with any seconds, is not. The
        /// update methods also exempt 00:00 from the unique start check.
        /// </summary>
        public Result getActuaelExecutionTime()
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                LogProgramProcessList_Adv list = new LogProgramProcessList_Adv();
                System.Collections.SortedList sortedList = new System.Collections.SortedList();
                System.Collections.IDictionaryEnumerator enumerator;
                ProgramProcess programProcess;
                LogProgramProcess logProgramProcess;
                try
                {
                    enumerator = programProcessHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        programProcess = (ProgramProcess)enumerator.Value;
                        // Only hour and minute are tested, so a start of 00:00:30 still counts as
                        // 00:00 and is skipped.
                        if (programProcess.StartTime.Hour > 0 ||
                            programProcess.StartTime.Minute > 0)
                        {
                            logProgramProcess = new LogProgramProcess();
                            logProgramProcess.ProgramProcessNo = programProcess.ProgramProcessNumber;
                            logProgramProcess.Name = programProcess.Name;
                            logProgramProcess.NextStartTime = programProcess.StartTime;
                            // Keyed by ProgramProcessNo; two processes with the same number would
                            // make Add throw, which ends in the catch with DATABASE_ACCESS_FAILED.
                            sortedList.Add(logProgramProcess.ProgramProcessNo, logProgramProcess);
                        }
                    }

                    enumerator = sortedList.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        // The sorted copy gives ascending process number order in the returned
                        // list.
                        list.Add((LogProgramProcess)enumerator.Value);
                    }

                    result.setResult(true, list);
                    return result;
                }
                catch (Exception excep)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.DATABASE_ACCESS_FAILED;
                    return result;
                }
            }
        }

        #endregion

        #region loadPrograms

        /// <summary>
        /// Replaces the MixIntake staging table with a fresh read. If loadAllMixIntake throws, the
        /// assignment never happens, the old table stays and false is returned. The true result is
        /// returned after the lock is released. This must run before loadProgramProcesses, which
        /// merges this table first and then sets the field to null.
        /// </summary>
        public bool loadMixIntakes()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // Assigning the returned table replaces the previous one as a whole; nothing
                    // is added to the old contents.
                    mixIntakeHT = loadStatement.loadAllMixIntake();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same replace-or-keep pattern for the Mixing table, which loadProgramProcesses merges
        /// second, so Mixing objects replace MixIntake objects at shared steps.
        /// </summary>
        public bool loadMixings()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    mixingHT = loadStatement.loadAllMixing();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages ResetStarttime entries. After a merge the field is null until this runs again.
        /// </summary>
        public bool loadResetStarttime()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    resetStarttimeHT = loadStatement.loadAllResetStarttime();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages DatabaseBackupRestore entries, which are merged right after the reset start time
        /// entries.
        /// </summary>
        public bool loadDatabaseBackupRestore()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    databaseBackupRestoreHT = loadStatement.loadAllDatabaseBackupRestore();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Stages ClearOrderQueue entries. A failed read returns false and leaves whatever was
        /// staged before, which is null after an earlier merge.
        /// </summary>
        public bool loadClearOrderQueue()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    clearOrderQueueHT = loadStatement.loadAllClearOrderQueue();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages Pause entries. The field initializer gives an empty table, so a first merge
        /// without this call simply leaves the pause steps unchanged.
        /// </summary>
        public bool loadPauses()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    pauseHT = loadStatement.loadAllPause();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages Recirculation entries for the recirculation region of loadProgramProcesses.
        /// </summary>
        public bool loadRecirculations()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    recirculationHT = loadStatement.loadAllRecirculation();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages FeedDistribution entries; each entry names its process through
        /// FK_ProgramProcess_Number and its step through StepNumber.
        /// </summary>
        public bool loadFeedDistributions()
        {
            lock (DatabaseLock.Instance)
            {

                try
                {
                    feedDistributionHT = loadStatement.loadAllFeedDistribution();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages ComponentIntake entries, merged after feed distributions.
        /// </summary>
        public bool loadComponentIntakes()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    componentIntakeHT = loadStatement.loadAllComponentIntake();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages WaterDosage entries; the lock keeps this swap from happening while
        /// loadProgramProcesses is reading the table.
        /// </summary>
        public bool loadWaterDosages()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    waterDosageHT = loadStatement.loadAllWaterDosage();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages TankEmptying entries for their merge region.
        /// </summary>
        public bool loadTankEmptyings()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    tankEmptyingHT = loadStatement.loadAllTankEmptying();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages Strategy entries for their merge region.
        /// </summary>
        public bool loadStrategys()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    strategyHT = loadStatement.loadAllStrategy();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages GoToAndDo entries, which updateProgramLine later handles under GOTO_AND_DO.
        /// </summary>
        public bool loadGoToAndDos()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    goToAndDoHT = loadStatement.loadAllGoToAndDo();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages Return entries, which updateProgramLine later handles under RETURN.
        /// </summary>
        public bool loadReturns()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    returnHT = loadStatement.loadAllReturn();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages ActivationStartStop entries, which updateProgramLine later handles under
        /// ACTIVE_START_STOP.
        /// </summary>
        public bool loadActivationStartStops()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    activationStartStopHT = loadStatement.loadAllActivationStartStop();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages CheckDistribution entries for their merge region.
        /// </summary>
        public bool loadCheckDistributions()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    checkDistributionHT = loadStatement.loadAllCheckDistribution();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages Synchronization entries, which updateProgramLine later handles under
        /// SYNCHRONIZING.
        /// </summary>
        public bool loadSynchronizations()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    synchronizationHT = loadStatement.loadAllSynchronization();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages SetValveStatus entries for their merge region.
        /// </summary>
        public bool loadSetValveStatus()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    setValveStatusHT = loadStatement.loadAllSetValveStatus();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages TransferMix entries; these are separate from the MP_TransferMix entries staged by
        /// loadMPTransferMix.
        /// </summary>
        public bool loadTransferMixs()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    transferMixHT = loadStatement.loadAllTransferMix();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages MidnightCalculation entries, which updateProgramLine later handles under
        /// TOUR_MIDNIGHT_CALCULATION.
        /// </summary>
        public bool loadMidnightCalculations()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    midnightCalculationHT = loadStatement.loadAllMidnightCalculation();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages DatabaseCleaner entries through loadAllDatabaseCleaners.
        /// </summary>
        public bool loadDatabaseCleaners()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    databaseCleanerHT = loadStatement.loadAllDatabaseCleaners();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages LiquidMineralIntake entries for their merge region.
        /// </summary>
        public bool loadLiquidMineralIntake()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    liquidMineralIntakeHT = loadStatement.loadAllLiquidMineralIntake();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages ChangeBatchOnPipe entries, which updateProgramLine later handles under
        /// CAHANGE_BATCH_ON_PIPE.
        /// </summary>
        public bool loadChangeBatchOnPipe()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    changeBatchOnPipeHT = loadStatement.loadAllChangeBatchOnPipe();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages OrderMixture entries; the DF_OrderMixture entries come from loadDFOrderMixture
        /// instead.
        /// </summary>
        public bool loadOrderMixture()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    orderMixtureHT = loadStatement.loadAllOrderMixture();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages IntakeFromBuffertank entries read by loadAllIntakeFromBufferTank.
        /// </summary>
        public bool loadIntakeFromBuffertank()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    intakeFromBuffertankHT = loadStatement.loadAllIntakeFromBufferTank();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages MP_MixDeliveryToMixsilo objects, which the merge casts to that type.
        /// </summary>
        public bool loadMixDeliveryTiMixsilo()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    mixDeliveryToMixsiloHT = loadStatement.loadAllMixDeliveryToMixsilo();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages MP_CheckMixSiloSensors objects, which the merge casts to that type.
        /// </summary>
        public bool loadCheckMixsiloSensor()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    checkMixsiloSensorsHT = loadStatement.loadAllCheckMixsiloSensors();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages the values the merge casts to CheckOrderQueue.
        /// </summary>
        public bool loadCheckLogOrderQueue()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    checkOrderQueueHT = loadStatement.loadAllCheckOrderQueue();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Stages MP_TransferMix objects, merged after the CheckOrderQueue region.
        /// </summary>
        public bool loadMPTransferMix()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    mptransferMixHT = loadStatement.loadAllMPTransferMix();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages MP_MixIntake objects for their merge region.
        /// </summary>
        public bool loadMPMixIntake()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    mpMixIntakeHT = loadStatement.loadAllMPMixIntake();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Stages WaitForIn entries for their merge region.
        /// </summary>
        public bool loadWaitForIn()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    waitForInHT = loadStatement.loadAllWaitForIn();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages CheckIn entries, which the final region of loadProgramProcesses merges, so they
        /// win over any earlier type at the same step.
        /// </summary>
        public bool loadCheckIn()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    checkInHT = loadStatement.loadAllCheckIn();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stages DF_OrderMixture objects for their merge region.
        /// </summary>
        public bool loadDFOrderMixture()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    dfOrderMixtureHT = loadStatement.loadAllDFOrderMixture();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Stages DF_CheckOrderQueue objects for their merge region.
        /// </summary>
        public bool loadDFCheckOrderQueue()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    dfCheckOrderQueueHT = loadStatement.loadAllDFCheckOrderQueue();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Stages DF_MixIntake objects for their merge region.
        /// </summary>
        public bool loadDFMixIntake()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    dfMixIntakeHT = loadStatement.loadAllDFMixIntake();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Stages DF_MoveMixture objects for their merge region.
        /// </summary>
        public bool loadDFMoveMixture()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    dfMoveMixtureHT = loadStatement.loadAllDFMoveMixture();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Stages DF_MixDelivery objects for their merge region.
        /// </summary>
        public bool loadDFMixDelivery()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    dfMixDeliveryHT = loadStatement.loadAllDFMixDelivery();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Stages DF_RunEmpty objects for their merge region.
        /// </summary>
        public bool loadDFRunEmpty()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    dfRunEmptyHT = loadStatement.loadAllDFRunEmpty();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Stages ResidueFreeIntake entries for their merge region.
        /// </summary>
        public bool loadResidueFreeIntake()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    residueFreeIntakeHT = loadStatement.loadAllResidueFreeIntake();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Stages ResidueFreeFeeding entries, merged just before the CheckIn entries.
        /// </summary>
        public bool loadResidueFreeFeeding()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    residueFreeFeedingHT = loadStatement.loadAllResidueFreeFeeding();
                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reloads the process cache and turns each process's lines into their typed objects. It
        /// expects the staging tables to be filled first by the loadX methods. The regions run in a
        /// fixed order, and each one places the typed entries of its table into the line tables of
        /// their processes. Any exception returns false; the cache is then left with the regions
        /// before the failure merged.
        /// </summary>
        public bool loadProgramProcesses()
        {
            lock (DatabaseLock.Instance)
            {
                ProgramProcess programProcess;
                ProgramLine programLine;
                System.Collections.IDictionaryEnumerator enumerator;
                System.Collections.IDictionaryEnumerator progEnumerator;

                MixIntake mixIntake;

                Mixing mixing;

                ResetStarttime resetStarttime;

                Pause pause;

                FeedDistribution feedDistribution;

                Recirculation recirculation;

                ComponentIntake componentIntake;

                WaterDosage waterDosage;

                TankEmptying tankEmptying;

                Strategy strategy;

                GoToAndDo goToAndDo;

                Return retur;

                ActivationStartStop activationStartStop;

                CheckDistribution checkDistribution;

                Synchronization synchronization;

                SetValveStatus setValveStatus;

                TransferMix transferMix;

                MidnightCalculation midnightCalculation;

                DatabaseCleaner databaseCleaner;

                LiquidMineralIntake liquidMineralIntake;

                ChangeBatchOnPipe changeBatchOnPipe;

                OrderMixture orderMixture;

                IntakeFromBuffertank intakeFromBuffertank;

                MP_MixDeliveryToMixsilo mixDeliveryToMixsilo;

                MP_CheckMixSiloSensors checkMixsiloSensors;

                CheckOrderQueue checkOrderQueue;

                MP_TransferMix mptransferMix;

                MP_MixIntake mpMixIntake;

                WaitForIn waitForIn;

                DF_OrderMixture dfOrderMixture = null;

                DF_CheckOrderQueue dfCheckOrderQueue = null;

                DF_MixIntake dfMixIntake = null;

                DF_MoveMixture dfMoveMixture = null;

                DF_MixDelivery dfMixDelivery = null;

                DF_RunEmpty dfRunEmpty = null;

                ResidueFreeIntake residueFreeIntake = null;

                ResidueFreeFeeding residueFreeFeeding = null;

                CheckIn checkIn = null;

                DatabaseBackupRestore databaseBackupRestore = null;

                ClearOrderQueue clearOrderQueue = null;

                try
                {
                    // The cache is replaced before any merging. If a later region throws,
                    // programProcessHT keeps the freshly loaded processes with only the earlier
                    // regions applied.
                    programProcessHT = loadStatement.loadAllProgramProcess();

                    #region MixIntakes
                    // Each staged entry replaces the line at the same step of its process.
                    // Example: process 3 loaded with steps 1, 2 and 3, and a MixIntake with FK 3
                    // and StepNumber 2, leaves step 2 mapped to that MixIntake object. Process 3
                    // still has three entries. If no line has that step number, the entry is
                    // ignored.
                    enumerator = mixIntakeHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        mixIntake = (MixIntake)enumerator.Value;

                        // The lookup returns null for a process number that is not cached; the
                        // next line then throws NullReferenceException, and the method returns
                        // false.
                        programProcess = (ProgramProcess)programProcessHT[mixIntake.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            // The scan is linear over the process's lines, so each entry costs up
                            // to one pass over its process's steps.
                            if (programLine.StepNumber == mixIntake.StepNumber)
                            {
                                // The Hashtable is changed while it is being enumerated. The break
                                // right after Add keeps MoveNext from running on the invalidated
                                // enumerator, which would throw InvalidOperationException.
                                // Removing by programLine.StepNumber relies on each line being
                                // stored under its own step number.
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(mixIntake.StepNumber, mixIntake);
                                break;
                            }
                        }
                    }
                    // The staging table is set to null once it is merged. A later call of
                    // loadProgramProcesses without loadMixIntakes first would fail on
                    // GetEnumerator and return false.
                    mixIntakeHT = null;
                    #endregion

                    #region Mixings

                    // Regions run in order, so a step present in several tables ends as the type
                    // merged last. If step 2 of process 3 appears in both the MixIntake and Mixing
                    // tables, the MixIntake put in above is found here by its StepNumber and
                    // replaced by the Mixing.
                    enumerator = mixingHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        mixing = (Mixing)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[mixing.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == mixing.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(mixing.StepNumber, mixing);
                                break;
                            }
                        }
                    }
                    // Nulled like the mix intake table; loadMixings must run again before the next
                    // merge.
                    mixingHT = null;
                    #endregion

                    #region ResetStarttimes

                    // ResetStarttime entries go to their steps the same way; an entry whose
                    // process has no line at its step number changes nothing.
                    enumerator = resetStarttimeHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        resetStarttime = (ResetStarttime)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[resetStarttime.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == resetStarttime.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(resetStarttime.StepNumber, resetStarttime);
                                break;
                            }
                        }
                    }
                    resetStarttimeHT = null;
                    #endregion
                    #region DatabaseBackupRestores

                    // Every value here must be a DatabaseBackupRestore; any other type throws
                    // InvalidCastException, and the method returns false with only the earlier
                    // regions merged.
                    enumerator = databaseBackupRestoreHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        databaseBackupRestore = (DatabaseBackupRestore)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[databaseBackupRestore.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == databaseBackupRestore.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(databaseBackupRestore.StepNumber, databaseBackupRestore);
                                break;
                            }
                        }
                    }
                    // After this point databaseBackupRestoreHT is null until
                    // loadDatabaseBackupRestore replaces it.
                    databaseBackupRestoreHT = null;
                    #endregion
                    #region ClearOrderQueues

                    // ClearOrderQueue entries replace their steps; the work grows with entries
                    // times lines per process.
                    enumerator = clearOrderQueueHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        clearOrderQueue = (ClearOrderQueue)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[clearOrderQueue.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == clearOrderQueue.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(clearOrderQueue.StepNumber, clearOrderQueue);
                                break;
                            }
                        }
                    }
                    clearOrderQueueHT = null;
                    #endregion
                    #region Pauses

                    // Within one table, enumeration order matters only if two entries name the
                    // same process and step. The one enumerated later then wins, and Hashtable
                    // order is unspecified.
                    enumerator = pauseHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        pause = (Pause)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[pause.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == pause.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(pause.StepNumber, pause);
                                break;
                            }
                        }

                    }
                    pauseHT = null;
                    #endregion

                    #region Recirculations

                    // Recirculation entries replace their steps by the same find-remove-add
                    // sequence.
                    enumerator = recirculationHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        recirculation = (Recirculation)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[recirculation.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == recirculation.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(recirculation.StepNumber, recirculation);
                                break;
                            }
                        }

                    }
                    // Nulled after merging, so loadRecirculations is needed before the next
                    // reload.
                    recirculationHT = null;

                    #endregion

                    #region FeedDistributions

                    // FeedDistribution entries replace their steps. The Add cannot hit a duplicate
                    // key because the Remove just before it freed that step number.
                    enumerator = feedDistributionHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        feedDistribution = (FeedDistribution)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[feedDistribution.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == feedDistribution.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(feedDistribution.StepNumber, feedDistribution);
                                break;
                            }
                        }

                    }
                    feedDistributionHT = null;

                    #endregion

                    #region ComponentIntake

                    // ComponentIntake entries replace their steps; a missing process for any entry
                    // ends the whole reload with false.
                    enumerator = componentIntakeHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        componentIntake = (ComponentIntake)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[componentIntake.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == componentIntake.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(componentIntake.StepNumber, componentIntake);
                                break;
                            }
                        }
                    }
                    componentIntakeHT = null;
                    #endregion

                    #region WaterDosage

                    // WaterDosage entries replace their steps; the count of lines per process
                    // never changes during the merge.
                    enumerator = waterDosageHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        waterDosage = (WaterDosage)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[waterDosage.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == waterDosage.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(waterDosage.StepNumber, waterDosage);
                                break;
                            }
                        }
                    }
                    waterDosageHT = null;
                    #endregion

                    #region TankEmptyingWaterDosage

                    // TankEmptying entries are merged here, under the region named
                    // TankEmptyingWaterDosage.
                    enumerator = tankEmptyingHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        tankEmptying = (TankEmptying)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[tankEmptying.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == tankEmptying.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(tankEmptying.StepNumber, tankEmptying);
                                break;
                            }
                        }
                    }
                    tankEmptyingHT = null;
                    #endregion

                    #region Strategys

                    // Strategy entries replace their steps by the same rules as the mix intake
                    // region.
                    enumerator = strategyHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        strategy = (Strategy)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[strategy.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == strategy.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(strategy.StepNumber, strategy);
                                break;
                            }
                        }
                    }
                    strategyHT = null;
                    #endregion

                    #region GoToAndDos

                    // GoToAndDo entries replace their steps; a GoToAndDo at a step already filled
                    // by an earlier region replaces that earlier object.
                    enumerator = goToAndDoHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        goToAndDo = (GoToAndDo)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[goToAndDo.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == goToAndDo.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(goToAndDo.StepNumber, goToAndDo);
                                break;
                            }
                        }
                    }
                    goToAndDoHT = null;
                    #endregion

                    #region Returns

                    // Return entries are held in the local named retur and replace their steps.
                    enumerator = returnHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        retur = (Return)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[retur.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == retur.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(retur.StepNumber, retur);
                                break;
                            }
                        }
                    }
                    returnHT = null;
                    #endregion

                    #region ActivationStartStops

                    // ActivationStartStop entries replace their steps.
                    enumerator = activationStartStopHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        activationStartStop = (ActivationStartStop)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[activationStartStop.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == activationStartStop.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(activationStartStop.StepNumber, activationStartStop);
                                break;
                            }
                        }
                    }
                    activationStartStopHT = null;
                    #endregion

                    #region CheckDistribution

                    // CheckDistribution entries replace their steps.
                    enumerator = checkDistributionHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        checkDistribution = (CheckDistribution)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[checkDistribution.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == checkDistribution.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(checkDistribution.StepNumber, checkDistribution);
                                break;
                            }
                        }
                    }
                    checkDistributionHT = null;
                    #endregion

                    #region Synchronization

                    // Synchronization entries replace their steps.
                    enumerator = synchronizationHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        synchronization = (Synchronization)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[synchronization.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == synchronization.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(synchronization.StepNumber, synchronization);
                                break;
                            }
                        }
                    }
                    synchronizationHT = null;
                    #endregion

                    #region SetValveStatus

                    // SetValveStatus entries replace their steps.
                    enumerator = setValveStatusHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        setValveStatus = (SetValveStatus)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[setValveStatus.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == setValveStatus.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(setValveStatus.StepNumber, setValveStatus);
                                break;
                            }
                        }
                    }
                    setValveStatusHT = null;
                    #endregion

                    #region TransferMix

                    // TransferMix entries replace their steps; MP_TransferMix entries follow in a
                    // later region and would override at shared steps.
                    enumerator = transferMixHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        transferMix = (TransferMix)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[transferMix.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == transferMix.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(transferMix.StepNumber, transferMix);
                                break;
                            }
                        }
                    }
                    transferMixHT = null;
                    #endregion

                    #region MidnightCalculation

                    // MidnightCalculation entries replace their steps.
                    enumerator = midnightCalculationHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        midnightCalculation = (MidnightCalculation)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[midnightCalculation.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == midnightCalculation.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(midnightCalculation.StepNumber, midnightCalculation);
                                break;
                            }
                        }
                    }
                    midnightCalculationHT = null;
                    #endregion

                    #region DatabaseCleaner

                    // DatabaseCleaner entries replace their steps.
                    enumerator = databaseCleanerHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        databaseCleaner = (DatabaseCleaner)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[databaseCleaner.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == databaseCleaner.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(databaseCleaner.StepNumber, databaseCleaner);
                                break;
                            }
                        }
                    }
                    databaseCleanerHT = null;
                    #endregion

                    #region LiquidMineralIntake

                    // LiquidMineralIntake entries replace their steps.
                    enumerator = liquidMineralIntakeHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        liquidMineralIntake = (LiquidMineralIntake)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[liquidMineralIntake.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == liquidMineralIntake.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(liquidMineralIntake.StepNumber, liquidMineralIntake);
                                break;
                            }
                        }
                    }
                    liquidMineralIntakeHT = null;
                    #endregion

                    #region ChangeBatchOnPipe

                    // ChangeBatchOnPipe entries replace their steps.
                    enumerator = changeBatchOnPipeHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        changeBatchOnPipe = (ChangeBatchOnPipe)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[changeBatchOnPipe.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == changeBatchOnPipe.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(changeBatchOnPipe.StepNumber, changeBatchOnPipe);
                                break;
                            }
                        }
                    }
                    changeBatchOnPipeHT = null;
                    #endregion

                    #region OrderMixture

                    // OrderMixture entries replace their steps; DF_OrderMixture entries come later
                    // and win at shared steps.
                    enumerator = orderMixtureHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        orderMixture = (OrderMixture)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[orderMixture.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == orderMixture.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(orderMixture.StepNumber, orderMixture);
                                break;
                            }
                        }
                    }
                    orderMixtureHT = null;
                    #endregion

                    #region IntakeFromBuffertank

                    // IntakeFromBuffertank entries replace their steps.
                    enumerator = intakeFromBuffertankHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        intakeFromBuffertank = (IntakeFromBuffertank)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[intakeFromBuffertank.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == intakeFromBuffertank.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(intakeFromBuffertank.StepNumber, intakeFromBuffertank);
                                break;
                            }
                        }
                    }
                    intakeFromBuffertankHT = null;
                    #endregion

                    #region MixDeliveryToMixsilo

                    // Values are cast to MP_MixDeliveryToMixsilo before their steps are replaced.
                    enumerator = mixDeliveryToMixsiloHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        mixDeliveryToMixsilo = (MP_MixDeliveryToMixsilo)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[mixDeliveryToMixsilo.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == mixDeliveryToMixsilo.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(mixDeliveryToMixsilo.StepNumber, mixDeliveryToMixsilo);
                                break;
                            }
                        }
                    }
                    mixDeliveryToMixsiloHT = null;
                    #endregion

                    #region CheckMixsiloSensor

                    // Values are cast to MP_CheckMixSiloSensors before their steps are replaced.
                    enumerator = checkMixsiloSensorsHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        checkMixsiloSensors = (MP_CheckMixSiloSensors)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[checkMixsiloSensors.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == checkMixsiloSensors.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(checkMixsiloSensors.StepNumber, checkMixsiloSensors);
                                break;
                            }
                        }
                    }
                    checkMixsiloSensorsHT = null;
                    #endregion

                    #region CheckOrderQueue

                    // Values are cast to CheckOrderQueue and placed at their steps.
                    enumerator = checkOrderQueueHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        checkOrderQueue = (CheckOrderQueue)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[checkOrderQueue.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == checkOrderQueue.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(checkOrderQueue.StepNumber, checkOrderQueue);
                                break;
                            }
                        }
                    }
                    checkMixsiloSensorsHT = null;
                    #endregion

                    #region MPTransferMix

                    // MP_TransferMix entries replace their steps, including any TransferMix placed
                    // earlier at the same step.
                    enumerator = mptransferMixHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        mptransferMix = (MP_TransferMix)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[mptransferMix.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == mptransferMix.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(mptransferMix.StepNumber, mptransferMix);
                                break;
                            }
                        }
                    }
                    mptransferMixHT = null;
                    #endregion

                    #region MPMixIntake

                    // MP_MixIntake entries replace their steps.
                    enumerator = mpMixIntakeHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        mpMixIntake = (MP_MixIntake)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[mpMixIntake.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == mpMixIntake.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(mpMixIntake.StepNumber, mpMixIntake);
                                break;
                            }
                        }
                    }
                    mptransferMixHT = null;
                    #endregion

                    #region WaitForIns

                    // WaitForIn entries replace their steps.
                    enumerator = waitForInHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        waitForIn = (WaitForIn)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[waitForIn.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == waitForIn.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(waitForIn.StepNumber, waitForIn);
                                break;
                            }
                        }
                    }
                    waitForInHT = null;
                    #endregion

                    #region DF_OrderMixture

                    // The DF regions reset their local to null before looping, so after an empty
                    // table the local stays null.
                    enumerator = dfOrderMixtureHT.GetEnumerator();
                    dfOrderMixture = null;
                    while (enumerator.MoveNext())
                    {
                        dfOrderMixture = (DF_OrderMixture)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[dfOrderMixture.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == dfOrderMixture.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(dfOrderMixture.StepNumber, dfOrderMixture);
                                break;
                            }
                        }
                    }
                    dfOrderMixtureHT = null;
                    #endregion

                    #region DF_CheckOrderQueue

                    // DF_CheckOrderQueue entries replace their steps.
                    enumerator = dfCheckOrderQueueHT.GetEnumerator();
                    dfCheckOrderQueue = null;
                    while (enumerator.MoveNext())
                    {
                        dfCheckOrderQueue = (DF_CheckOrderQueue)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[dfCheckOrderQueue.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == dfCheckOrderQueue.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(dfCheckOrderQueue.StepNumber, dfCheckOrderQueue);
                                break;
                            }
                        }
                    }
                    dfCheckOrderQueueHT = null;
                    #endregion

                    #region DF_MixIntake

                    // DF_MixIntake entries replace their steps.
                    enumerator = dfMixIntakeHT.GetEnumerator();
                    dfMixIntake = null;
                    while (enumerator.MoveNext())
                    {
                        dfMixIntake = (DF_MixIntake)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[dfMixIntake.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == dfMixIntake.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(dfMixIntake.StepNumber, dfMixIntake);
                                break;
                            }
                        }
                    }
                    dfMixIntakeHT = null;
                    #endregion

                    #region DF_MoveMixture

                    // DF_MoveMixture entries replace their steps.
                    enumerator = dfMoveMixtureHT.GetEnumerator();
                    dfMoveMixture = null;
                    while (enumerator.MoveNext())
                    {
                        dfMoveMixture = (DF_MoveMixture)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[dfMoveMixture.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == dfMoveMixture.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(dfMoveMixture.StepNumber, dfMoveMixture);
                                break;
                            }
                        }
                    }
                    dfMoveMixtureHT = null;
                    #endregion

                    #region DF_MixDelivery

                    // DF_MixDelivery entries replace their steps.
                    enumerator = dfMixDeliveryHT.GetEnumerator();
                    dfMixDelivery = null;
                    while (enumerator.MoveNext())
                    {
                        dfMixDelivery = (DF_MixDelivery)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[dfMixDelivery.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == dfMixDelivery.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(dfMixDelivery.StepNumber, dfMixDelivery);
                                break;
                            }
                        }
                    }
                    dfMixDeliveryHT = null;
                    #endregion

                    #region DF_RunEmpty

                    // DF_RunEmpty entries replace their steps.
                    enumerator = dfRunEmptyHT.GetEnumerator();
                    dfRunEmpty = null;
                    while (enumerator.MoveNext())
                    {
                        dfRunEmpty = (DF_RunEmpty)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[dfRunEmpty.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == dfRunEmpty.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(dfRunEmpty.StepNumber, dfRunEmpty);
                                break;
                            }
                        }
                    }
                    dfRunEmptyHT = null;
                    #endregion

                    #region ResidueFreeIntake

                    // ResidueFreeIntake entries replace their steps.
                    enumerator = residueFreeIntakeHT.GetEnumerator();
                    residueFreeIntake = null;
                    while (enumerator.MoveNext())
                    {
                        residueFreeIntake = (ResidueFreeIntake)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[residueFreeIntake.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == residueFreeIntake.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(residueFreeIntake.StepNumber, residueFreeIntake);
                                break;
                            }
                        }
                    }
                    residueFreeIntakeHT = null;
                    #endregion
                    #region ResidueFreeFeeding

                    // ResidueFreeFeeding entries replace their steps.
                    enumerator = residueFreeFeedingHT.GetEnumerator();
                    residueFreeFeeding = null;
                    while (enumerator.MoveNext())
                    {
                        residueFreeFeeding = (ResidueFreeFeeding)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[residueFreeFeeding.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == residueFreeFeeding.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(residueFreeFeeding.StepNumber, residueFreeFeeding);
                                break;
                            }
                        }
                    }
                    residueFreeFeedingHT = null;
                    #endregion
                    #region CheckIns

                    // CheckIn entries are merged last, so at a step shared with any other table
                    // the CheckIn object is what stays in the cache.
                    enumerator = checkInHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        checkIn = (CheckIn)enumerator.Value;

                        programProcess = (ProgramProcess)programProcessHT[checkIn.FK_ProgramProcess_Number];

                        progEnumerator = programProcess.ProgramLineHT.GetEnumerator();
                        while (progEnumerator.MoveNext())
                        {
                            programLine = (ProgramLine)progEnumerator.Value;
                            if (programLine.StepNumber == checkIn.StepNumber)
                            {
                                programProcess.ProgramLineHT.Remove(programLine.StepNumber);
                                programProcess.ProgramLineHT.Add(checkIn.StepNumber, checkIn);
                                break;
                            }
                        }
                    }
                    checkInHT = null;
                    #endregion

                }
                catch (Exception excep)
                {
                    return false;
                }
            }
            // Reached only when every region finished without an exception.
            return true;
        }


        #endregion

        #region updateProgramLine
        /// <summary>
        /// Writes one changed line to the database and merges it into the cached process. It finds
        /// the process by FK_ProgramProcess_Number and the current line by StepNumber, so both must
        /// already be cached. Otherwise a NullReferenceException leaves this method, which has no
        /// catch of its own. The Type field chooses the update statement, and it must agree with
        /// the object's runtime class, or the cast throws InvalidCastException.
        /// </summary>
        private ProgramLine updateProgramLine(ProgramLine newProgramLine)
        {
            lock (DatabaseLock.Instance)
            {
                ProgramLine progLine;
                ProgramProcess programProcess;
                bool gotLock = false;

                progLine = null;
                programProcess = null;

                programProcess = (ProgramProcess)programProcessHT[newProgramLine.FK_ProgramProcess_Number];
                progLine = (ProgramLine)programProcess.ProgramLineHT[newProgramLine.StepNumber];
                // Copying Id from the cached line lets the update statement address the stored row
                // even when the incoming object carries no Id.
                newProgramLine.Id = progLine.Id;

                // Each case casts to the class matching the Type tag, then calls that class's
                // update on updateStatement.
                switch (newProgramLine.Type)
                {
                    // For this case and the others up to MIX_DELIVERY_TO_MIXSILO, the update
                    // statement's return value replaces newProgramLine, so that returned object is
                    // what reaches the cache below.
                    case ProgramLineType.MIX_INTAKE:
                        // Assigning the cast back keeps the same reference; the cast only checks
                        // that the object really is a MixIntake and throws if not.
                        newProgramLine = (MixIntake)newProgramLine;
                        newProgramLine = updateStatement.updateMixIntake((MixIntake)newProgramLine);
                        break;
                    case ProgramLineType.MIXING:
                        newProgramLine = (Mixing)newProgramLine;
                        newProgramLine = updateStatement.updateMixing((Mixing)newProgramLine);
                        break;
                    case ProgramLineType.RESET_STARTTIME:
                        newProgramLine = (ResetStarttime)newProgramLine;
                        newProgramLine = updateStatement.updateResetStarttime((ResetStarttime)newProgramLine);
                        break;
                    case ProgramLineType.DATABASE_BACKUP_RESTORE:
                        newProgramLine = (DatabaseBackupRestore)newProgramLine;
                        newProgramLine = updateStatement.updateDatabaseBackupRestore((DatabaseBackupRestore)newProgramLine);
                        break;
                    case ProgramLineType.CLEAR_ORDER_QUEUE:
                        newProgramLine = (ClearOrderQueue)newProgramLine;
                        newProgramLine = updateStatement.updateClearOrderQueue((ClearOrderQueue)newProgramLine);
                        break;
                    case ProgramLineType.PAUSE:
                        newProgramLine = (Pause)newProgramLine;
                        newProgramLine = updateStatement.updatePause((Pause)newProgramLine);
                        break;
                    case ProgramLineType.RECIRCULATION:
                        newProgramLine = (Recirculation)newProgramLine;
                        newProgramLine = updateStatement.updateRecirculation((Recirculation)newProgramLine);
                        break;
                    case ProgramLineType.FEED_DISTRIBUTION:
                        newProgramLine = (FeedDistribution)newProgramLine;
                        newProgramLine = updateStatement.updateFeedDistribution((FeedDistribution)newProgramLine);
                        break;
                    case ProgramLineType.COMPONENT_INTAKE:
                        newProgramLine = (ComponentIntake)newProgramLine;
                        newProgramLine = updateStatement.updateComponentIntake((ComponentIntake)newProgramLine);
                        break;
                    case ProgramLineType.WATER_DOSAGE:
                        newProgramLine = (WaterDosage)newProgramLine;
                        newProgramLine = updateStatement.updateWaterDosage((WaterDosage)newProgramLine);
                        break;
                    case ProgramLineType.TANK_EMPTYING:
                        newProgramLine = (TankEmptying)newProgramLine;
                        newProgramLine = updateStatement.updateTankEmptying((TankEmptying)newProgramLine);
                        break;
                    case ProgramLineType.STRATEGY:
                        newProgramLine = (Strategy)newProgramLine;
                        newProgramLine = updateStatement.updateStrategy((Strategy)newProgramLine);
                        break;
                    case ProgramLineType.GOTO_AND_DO:
                        newProgramLine = (GoToAndDo)newProgramLine;
                        newProgramLine = updateStatement.updateGoToAndDo((GoToAndDo)newProgramLine);
                        break;
                    case ProgramLineType.RETURN:
                        newProgramLine = (Return)newProgramLine;
                        newProgramLine = updateStatement.updateReturn((Return)newProgramLine);
                        break;
                    case ProgramLineType.ACTIVE_START_STOP:
                        newProgramLine = (ActivationStartStop)newProgramLine;
                        newProgramLine = updateStatement.updateActivationStartStop((ActivationStartStop)newProgramLine);
                        break;
                    case ProgramLineType.CHECK_DISTRIBUTION:
                        newProgramLine = (CheckDistribution)newProgramLine;
                        newProgramLine = updateStatement.updateCheckDistribution((CheckDistribution)newProgramLine);
                        break;
                    case ProgramLineType.SYNCHRONIZING:
                        newProgramLine = (Synchronization)newProgramLine;
                        newProgramLine = updateStatement.updateSynchronization((Synchronization)newProgramLine);
                        break;
                    case ProgramLineType.SET_VALVE_STATUS:
                        newProgramLine = (SetValveStatus)newProgramLine;
                        newProgramLine = updateStatement.updateSetValveStatus((SetValveStatus)newProgramLine);
                        break;
                    case ProgramLineType.TRANSFER_MIX:
                        newProgramLine = (TransferMix)newProgramLine;
                        newProgramLine = updateStatement.updateTransferMix((TransferMix)newProgramLine);
                        break;
                    case ProgramLineType.TOUR_MIDNIGHT_CALCULATION:
                        newProgramLine = (MidnightCalculation)newProgramLine;
                        newProgramLine = updateStatement.updateMidnightCalculation((MidnightCalculation)newProgramLine);
                        break;
                    case ProgramLineType.DATABASE_CLEANER:
                        newProgramLine = (DatabaseCleaner)newProgramLine;
                        newProgramLine = updateStatement.updateDatabaseCleaner((DatabaseCleaner)newProgramLine);
                        break;
                    case ProgramLineType.LIQUID_MINERAL_INTAKE:
                        newProgramLine = (LiquidMineralIntake)newProgramLine;
                        newProgramLine = updateStatement.updateLiquidMineralIntake((LiquidMineralIntake)newProgramLine);
                        break;
                    case ProgramLineType.CAHANGE_BATCH_ON_PIPE:
                        newProgramLine = (ChangeBatchOnPipe)newProgramLine;
                        newProgramLine = updateStatement.updateChangeBatchOnPipe((ChangeBatchOnPipe)newProgramLine);
                        break;
                    case ProgramLineType.ORDER_MIXTURE:
                        newProgramLine = (OrderMixture)newProgramLine;
                        newProgramLine = updateStatement.updateOrderMixture((OrderMixture)newProgramLine);
                        break;
                    case ProgramLineType.INTAKE_FROM_BUFFERTANK:
                        newProgramLine = (IntakeFromBuffertank)newProgramLine;
                        newProgramLine = updateStatement.updateIntakeFromBuffertank((IntakeFromBuffertank)newProgramLine);
                        break;
                    case ProgramLineType.MPCHECK_MIXSILO_SENSOR:
                        newProgramLine = (MP_CheckMixSiloSensors)newProgramLine;
                        newProgramLine = updateStatement.updateCheckMixsiloSensors((MP_CheckMixSiloSensors)newProgramLine);
                        break;
                    case ProgramLineType.MIX_DELIVERY_TO_MIXSILO:
                        newProgramLine = (MP_MixDeliveryToMixsilo)newProgramLine;
                        newProgramLine = updateStatement.updateMixDeliveryToMixsilo((MP_MixDeliveryToMixsilo)newProgramLine);
                        break;
                    // From this case on, the update statement's return value is not kept, so the
                    // cache receives the object the caller passed in.
                    case ProgramLineType.CHECK_ORDERQUEUE:
                        newProgramLine = (CheckOrderQueue)newProgramLine;
                        updateStatement.updateCheckOrderQueue((CheckOrderQueue)newProgramLine);
                        break;
                    case ProgramLineType.MPTRANSFER_MIX:
                        newProgramLine = (MP_TransferMix)newProgramLine;
                        updateStatement.updateMPTransferMix((MP_TransferMix)newProgramLine);
                        break;
                    case ProgramLineType.MPMIX_INTAKE:
                        newProgramLine = (MP_MixIntake)newProgramLine;
                        updateStatement.updateMPMixIntake((MP_MixIntake)newProgramLine);
                        break;
                    case ProgramLineType.WAIT_FOR_IN:
                        newProgramLine = (WaitForIn)newProgramLine;
                        updateStatement.updateWaitForIn((WaitForIn)newProgramLine);
                        break;
                    case ProgramLineType.CHECK_IN:
                        newProgramLine = (CheckIn)newProgramLine;
                        updateStatement.updateCheckIn((CheckIn)newProgramLine);
                        break;
                    case ProgramLineType.DF_ORDER_MIXTURE:
                        newProgramLine = (DF_OrderMixture)newProgramLine;
                        updateStatement.updateDFOrderMixture((DF_OrderMixture)newProgramLine);
                        break;
                    case ProgramLineType.DF_CHECK_ORDER_QUEUE:
                        newProgramLine = (DF_CheckOrderQueue)newProgramLine;
                        updateStatement.updateDFCheckOrderQueue((DF_CheckOrderQueue)newProgramLine);
                        break;
                    case ProgramLineType.DF_MIX_INTAKE:
                        newProgramLine = (DF_MixIntake)newProgramLine;
                        updateStatement.updateDFMixIntake((DF_MixIntake)newProgramLine);
                        break;
                    case ProgramLineType.DF_MOVE_MIXTURE:
                        newProgramLine = (DF_MoveMixture)newProgramLine;
                        updateStatement.updateDFMoveMixture((DF_MoveMixture)newProgramLine);
                        break;
                    case ProgramLineType.DF_MIXDELIVERY:
                        newProgramLine = (DF_MixDelivery)newProgramLine;
                        updateStatement.updateDFMixDelivery((DF_MixDelivery)newProgramLine);
                        break;
                    case ProgramLineType.DF_RUN_EMPTY:
                        newProgramLine = (DF_RunEmpty)newProgramLine;
                        updateStatement.updateDFRunEmpty((DF_RunEmpty)newProgramLine);
                        break;
                    // NO_TIMECALCULATION lines are DefaultProgramLine objects and go through the
                    // generic line update.
                    case ProgramLineType.NO_TIMECALCULATION:
                        newProgramLine = (DefaultProgramLine)newProgramLine;
                        updateStatement.updateDefaultProgramLine((DefaultProgramLine)newProgramLine);
                        break;
                    case ProgramLineType.RESIDUE_FREE_INTAKE:
                        newProgramLine = (ResidueFreeIntake)newProgramLine;
                        updateStatement.updateResidueFreeIntake((ResidueFreeIntake)newProgramLine);
                        break;
                    case ProgramLineType.RESIDUE_FREE_FEEDING:
                        newProgramLine = (ResidueFreeFeeding)newProgramLine;
                        updateStatement.updateResidueFreeFeeding((ResidueFreeFeeding)newProgramLine);
                        break;
                    // An unlisted type writes nothing to the database and only logs two lines. The
                    // cache merge below still runs for it.
                    default:
                        LogToFile.Instance.logALineToFile("*** default case in switch case called in updateProgramLine() in the ProgramProcessHolder!!! ***", true);
                        LogToFile.Instance.logALineToFile("ProgramLineType :" + newProgramLine.Type, true);
                        break;
                }


                try
                {
                    // Besides DatabaseLock, the line table's SyncRoot is held during the change,
                    // which excludes any other code that locks that same SyncRoot. The ref
                    // overload sets gotLock only once the monitor is held, so the finally never
                    // exits a monitor that was not entered.
                    System.Threading.Monitor.Enter(programProcess.ProgramLineHT.SyncRoot, ref gotLock);
                    // A changed type needs a different object, so the entry at that step is
                    // swapped. A Pause at step 4 replaced by a Mixing leaves step 4 mapped to the
                    // new Mixing. With the same type, the new values are copied onto the cached
                    // object, so code already holding that object sees them.
                    if (progLine.Type != newProgramLine.Type)
                    {
                        programProcess.ProgramLineHT.Remove(newProgramLine.StepNumber);
                        programProcess.ProgramLineHT.Add(newProgramLine.StepNumber, newProgramLine);
                    }
                    else
                    {
                        BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newProgramLine,
                                                        progLine, "StepNumber");
                    }

                }
                finally
                {
                    if (gotLock)
                        System.Threading.Monitor.Exit(programProcess.ProgramLineHT.SyncRoot);
                }

                // The returned object is the update statement's result for the early cases and the
                // caller's object for the later ones.
                return newProgramLine;
            }

        }
        #endregion

        /// <summary>
        /// Updates one line passed as the entity of result and returns a new Result holding the
        /// cached process. If no cached process has the line's FK_ProgramProcess_Number, a fresh
        /// failed Result with no error code comes back and nothing is written. Exceptions from
        /// updateProgramLine are not caught here and leave the method; the lock statement still
        /// releases DatabaseLock.
        /// </summary>
        public Result updateSingleProgramLine(Result result)
        {
            lock (DatabaseLock.Instance)
            {
                ProgramLine newProgramLine;
                ProgramProcess programProcess = null;
                Result res;
                Result result2;
                newProgramLine = (ProgramLine)result.EntityObject;
                programProcess = null;

                // Instance is this same holder, and its nested lock on DatabaseLock.Instance is
                // re-entrant for this thread.
                res = Instance.getProgramProcess(newProgramLine.FK_ProgramProcess_Number);

                if (!res.Succeed)
                {
                    result = new Result();
                    result.setResult(false, null);
                    return result;
                }
                programProcess = (ProgramProcess)res.EntityObject;
                // The return value is not needed: updateProgramLine edits the line table of this
                // same cached process object, so programProcess already reflects the change.
                updateProgramLine(newProgramLine);
                // The GUI gets the cached process after the merge, so it shows the new line.
                GuiHelperComponent.Instance.updateProgramProcess(programProcess);
                result2 = new Result();
                result2.setResult(true, programProcess);
                return result2;
            }
        }

        /// <summary>
        /// Saves a process's own fields and merges them into the cached process without touching
        /// its lines. inResult is both input and output: its entity is the edited process, and it
        /// is overwritten with the outcome, the cached process and any error code.
        /// </summary>
        public Result updateProgramProcessParameters(Result inResult)
        {
            lock (DatabaseLock.Instance)
            {
                ProgramProcess programProcess = null;
                ProgramProcess newPP;
                System.Collections.IDictionaryEnumerator enumerator;
                ProgramProcess pPhelp;

                newPP = (ProgramProcess)inResult.EntityObject;

                enumerator = programProcessHT.GetEnumerator();
                enumerator.Reset();
                while (enumerator.MoveNext())
                {
                    // A new start of 00:00 skips the uniqueness check, so any number of processes
                    // may share it. Because the check sits inside the loop, an empty cache also
                    // skips it.
                    if (newPP.StartTime.Hour == 0 && newPP.StartTime.Minute == 0)
                    {
                        break;
                    }
                    pPhelp = (ProgramProcess)enumerator.Value;
                    // The process being edited is skipped by number, so keeping its own time
                    // passes. Moving process 4 to 06:30 while process 2 starts at 06:30 gives
                    // SAME_START_TIME, with seconds and dates ignored.
                    if (pPhelp.ProgramProcessNumber != newPP.ProgramProcessNumber)
                    {
                        if (pPhelp.StartTime.Hour == newPP.StartTime.Hour &&
                            pPhelp.StartTime.Minute == newPP.StartTime.Minute)
                        {
                            inResult.setResult(false, null);
                            inResult.ErrorCode = ERROR_CODE.SAME_START_TIME;
                            return inResult;
                        }
                    }

                }
                enumerator.Reset();

                try
                {
                    // The cached object for this number is the merge target, so it keeps its
                    // identity for the GUI and other holders.
                    programProcess = (ProgramProcess)programProcessHT[newPP.ProgramProcessNumber];
                }
                catch (Exception excep)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.DATA_NOT_FOUND;
                    return inResult;
                }

                try
                {
                    // The database write comes first; the cache changes only after it returns
                    // without throwing.
                    newPP = updateStatement.updateProgramProcess(newPP);
                    // Pointing newPP at the cached line table before the copy means that, whatever
                    // the copy transfers, the cached process ends up with its own lines, so a
                    // parameters update never replaces steps.
                    newPP.ProgramLineHT = programProcess.ProgramLineHT;
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newPP, programProcess,
                                                    "ProgramProcessNumber");
                    GuiHelperComponent.Instance.updateProgramProcess(programProcess);
                    // A false from the log holder is reported as DATABASE_ACCESS_FAILED, though by
                    // then the database row and the cached process have already been changed.
                    if (!LogProgramProcessHolder.Instance.updateLogProgramProcessInHolder(programProcess))
                    {
                        inResult.setResult(false, null);
                        inResult.ErrorCode = ERROR_CODE.DATABASE_ACCESS_FAILED;
                        return inResult;
                    }
                }
                catch (Exception excep)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.DATABASE_ACCESS_FAILED;
                    return inResult;
                }
                // On success inResult carries the cached process, not the object returned by the
                // update statement.
                inResult.setResult(true, programProcess);

                return inResult;
            }
        }


        /// <summary>
        /// Saves a process and every line it carries, then merges both into the cache. It uses the
        /// same start time rule and the same inResult reuse as updateProgramProcessParameters. The
        /// difference is that each line in the incoming ProgramLineHT goes through
        /// updateProgramLine, and the GUI is notified only when calledbyGui is false.
        /// </summary>
        public Result updateProgramProcess(Result inResult, bool calledbyGui)
        {
            lock (DatabaseLock.Instance)
            {
                ProgramProcess programProcess = null;
                ProgramProcess newPP;
                System.Collections.Hashtable progLineHT;
                System.Collections.IDictionaryEnumerator enumerator;
                ProgramProcess pPhelp;

                newPP = (ProgramProcess)inResult.EntityObject;

                enumerator = programProcessHT.GetEnumerator();
                enumerator.Reset();
                while (enumerator.MoveNext())
                {
                    // As in the parameters update, a 00:00 start ends the loop at once, so the
                    // duplicate-time check applies only to other times.
                    if (newPP.StartTime.Hour == 0 && newPP.StartTime.Minute == 0)
                    {
                        break;
                    }
                    pPhelp = (ProgramProcess)enumerator.Value;
                    if (pPhelp.ProgramProcessNumber != newPP.ProgramProcessNumber)
                    {
                        if (pPhelp.StartTime.Hour == newPP.StartTime.Hour &&
                            pPhelp.StartTime.Minute == newPP.StartTime.Minute)
                        {
                            inResult.setResult(false, null);
                            inResult.ErrorCode = ERROR_CODE.SAME_START_TIME;
                            return inResult;
                        }
                    }

                }
                enumerator.Reset();

                try
                {
                    programProcess = (ProgramProcess)programProcessHT[newPP.ProgramProcessNumber];
                }
                catch (Exception excep)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.DATA_NOT_FOUND;
                    return inResult;
                }

                try
                {
                    // The incoming line table is kept before the update statement runs, because
                    // newPP is then reassigned to that statement's result.
                    progLineHT = newPP.ProgramLineHT;
                    newPP = updateStatement.updateProgramProcess(newPP);
                    enumerator = progLineHT.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        // Each line is routed by its own FK_ProgramProcess_Number and StepNumber,
                        // so the lines must name processes and steps that are cached. A failing
                        // line throws into the catch, with the process row and earlier lines
                        // already written.
                        updateProgramLine((ProgramLine)enumerator.Value);
                    }
                    // The cached line table, which now holds the lines just merged, is attached
                    // before the copy so those lines stay on the cached process.
                    newPP.ProgramLineHT = programProcess.ProgramLineHT;
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newPP, programProcess,
                                                    "ProgramProcessNumber");
                    // When the call comes from the GUI, the GUI update is skipped; the log holder
                    // below is updated in both cases.
                    if (!calledbyGui)
                    {
                        GuiHelperComponent.Instance.updateProgramProcess(programProcess);
                    }
                    // As in the parameters update, a false here reports DATABASE_ACCESS_FAILED
                    // after the database and the cache have already been changed.
                    if (!LogProgramProcessHolder.Instance.updateLogProgramProcessInHolder(programProcess))
                    {
                        inResult.setResult(false, null);
                        inResult.ErrorCode = ERROR_CODE.DATABASE_ACCESS_FAILED;
                        return inResult;
                    }
                }
                catch (Exception excep)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.DATABASE_ACCESS_FAILED;
                    return inResult;
                }
                // Success returns the cached process, now holding both the new fields and the
                // merged lines.
                inResult.setResult(true, programProcess);

                return inResult;
            }
        }

    }
}

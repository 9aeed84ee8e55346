/*
 * Two lazily created singletons keep in-memory state and guard it with DatabaseLock.Instance.
 * ManualOperationHolder builds one ManualOperation per scale, taking the scale count from
 * ScaleHolder, and for a delivery plant it gives each one a grid of mixer/level entries; its bool
 * and int setters copy one value into every scale's entry. LogOnOffHolder keeps a hashtable of log
 * on/off records loaded through LoadStatements. cleanupLogOnOff deletes records, reloads the table
 * and then refreshes the GUI, in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    //------------------------------------------------------------
    #region ManualOperationHolder
    public class ManualOperationHolder
    {
        /// <summary>
        /// Created on the first Instance access, and its constructor loads the operations right
        /// away.
        /// </summary>
        private static ManualOperationHolder instance;
        /// <summary>
        /// Indexed by scale number; slot 0 is never filled, so it stays null.
        /// </summary>
        private ManualOperation[] manualOperations;
        //-------------------------------------------------------
        private ManualOperationHolder()
        {
            loadManualOperations();
        }
        //-------------------------------------------------------
        public static ManualOperationHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ManualOperationHolder();
                }
                return instance;
            }
        }
        //-------------------------------------------------------
        public void loadManualOperations()
        {
            ManualOperation manualOperation;
            // Holding the shared database lock keeps a reload from running while the
            // ManualOperations getter or setter swaps the array.
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // The array length equals the scale count, so a list of 5 scales gives indexes
                    // 0..4.
                    manualOperations = new ManualOperation[((ScaleList)ScaleHolder.Instance.getAllScales().EntityObject).List.Count];
                    // Starts at 1, so with 5 scales only entries 1..4 are built. The count is
                    // fetched again from ScaleHolder on each pass.
                    for (int i = 1; i < ((ScaleList)ScaleHolder.Instance.getAllScales().EntityObject).List.Count; i++)
                    {
                        manualOperation = new ManualOperation();
                        manualOperation.ScaleNo = i;
                        if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.DELIVERYPLANT)
                        {
                            // Two mixers times ten levels gives 20 entries per scale, all created
                            // with every flag false.
                            for (int mixerNo = 1; mixerNo <= 2; mixerNo++)
                            {
                                for (int to = 1; to <= 10; to++)
                                {
                                    manualOperation.DeliveryplantlevelList.Add(new ManualOperationDeliveryPlantLevel(mixerNo, to, false, false, false));
                                }
                            }
                        }
                        // If an exception stops the loop, the array keeps the entries built so far
                        // and the rest stay null.
                        manualOperations[i] = manualOperation;
                    }
                }
                catch (Exception e)
                {
                    // Errors are only logged, so a failed load still leaves a partly filled or
                    // null array and no signal to the caller.
                    LogToFile.Instance.logALineToFile(e.Message + " : " + e.StackTrace, false);
                }
            }
        }
        //-------------------------------------------------------
        public ManualOperation[] ManualOperations
        {
            get
            {
                lock (DatabaseLock.Instance)
                {
                    return manualOperations;
                }
            }
            set
            {
                lock (DatabaseLock.Instance)
                {
                    manualOperations = value;
                }
            }
        }
        //-------------------------------------------------------
        public int PipeCircuitNo
        {
            set
            {
                // Runs without the database lock and skips slot 0. It expects loadManualOperations
                // to have filled every other slot already.
                for (int i = 1; i < manualOperations.Length; i++)
                {
                    manualOperations[i].PipeCircuitNo = value;
                }
            }
        }
        //-------------------------------------------------------
        public bool CentralFlowValveMix1
        {
            set
            {
                // Like every setter below, it copies one flag into each scale's ManualOperation
                // from index 1 upward.
                for (int i = 1; i < manualOperations.Length; i++)
                {
                    manualOperations[i].CentralFlowValveMix1 = value;
            }
        }
        }
        //-------------------------------------------------------
        public bool DecentralFlowValveMix1
        {
            set
            {
                for (int i = 1; i < manualOperations.Length; i++)
                {
                    manualOperations[i].DecentralFlowValveMix1 = value;
            }
        }
        }
        //-------------------------------------------------------
        public bool CentralRecirculationValveMix1
        {
            set
            {
                for (int i = 1; i < manualOperations.Length; i++)
                {
                    manualOperations[i].CentralRecirculationValveMix1 = value;
            }
        }
        }
        //-------------------------------------------------------
        public bool DecentralRecirculationValveMix1
        {
            set
            {
                for (int i = 1; i < manualOperations.Length; i++)
                {
                    manualOperations[i].DecentralRecirculationValveMix1 = value;
                }
            }
        }

    }
            #endregion
    //------------------------------------------------------------
    #region LogOnOffHolder
    /// <summary>
    ///  Manages the log on/off 
    /// </summary>
    public class LogOnOffHolder
    {
        private static LogOnOffHolder instance;
        //
        // Statements
        //
        LoadStatements loadStatement = new LoadStatements();
        InsertStatements insertStatement = new InsertStatements();
        UpdateStatements updateStatement = new UpdateStatements();
        DeleteStatements deleteStatement = new DeleteStatements();
        /// <summary>
        /// Replaced as a whole on each successful load, so references taken before a reload keep
        /// the old table.
        /// </summary>
        private Hashtable LogOnOffHT = new Hashtable();
        //-------------------------------------------------------
        private LogOnOffHolder()
        {
        }
        //-------------------------------------------------------
        public static LogOnOffHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LogOnOffHolder();
                }
                return instance;
            }
        }
        //-------------------------------------------------------
        public bool loadLogOnOff()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // If loading throws, the old hashtable stays in place and false is returned.
                    LogOnOffHT = loadStatement.loadAllLogOnOffs();
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }
        //-------------------------------------------------------
        public bool cleanupLogOnOff()
        {
            // loadLogOnOff takes the same lock again further down. C# lock is re-entrant on the
            // same thread, so this nesting does not deadlock.
            lock (DatabaseLock.Instance)
            {
                LogToFile.Instance.logALineToFile("Start of cleanupLogOnOff-function.", false);
                try
                {
                    // Deletes in the database first and then clears the cached table, so the
                    // reload below sees only what is left.
                    deleteStatement.cleanupLogOnOff();
                    LogOnOffHT.Clear();
                    // A failed reload returns false before the GUI is told, so the GUI is
                    // refreshed only from a freshly loaded table.
                    if (!loadLogOnOff())
                    {
                        return false;
                    }
                    GuiHelperComponent.Instance.cleanupLogOnOff();
                }
                catch (Exception e)
                {
                    // Only the stack trace is logged, with the flag set to true unlike the other
                    // log call. The cache may already be cleared at this point.
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }
    }
            #endregion
}

/*
 * Keeps an in-memory table of CAN bus objects, loaded from the database and looked up by bus id,
 * and answers queries about it as Result objects. loadCANBus fills the table and links each bus to
 * every IO module whose FK_canBus_Port equals the bus's Port. It takes those modules from
 * IOModuleHolder's current table, so IOModuleHolder must be loaded first or the buses get no
 * modules. Every method runs under DatabaseLock, and the one shared object is reached through
 * Instance.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class CANBusHolder
    {
        #region LoadStatements/InsertStatements/UpdateStatements/DeleteStatements
        /// <summary>
        /// Source of the bus rows and their keys; loadCANBus swaps the whole table for what it
        /// returns.
        /// </summary>
        private LoadStatements loadStatement = new LoadStatements();
        private InsertStatements insertStatement = new InsertStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private DeleteStatements deleteStatement = new DeleteStatements();
        #endregion
        private static CANBusHolder instance;
        // HT of all CANBusses
        private Hashtable cANBusHT = new Hashtable();

        /// <summary>
        /// Creates the shared holder on first access; later calls return that same object.
        /// </summary>
        public static CANBusHolder Instance
        {
            get
            {

                if (instance == null)
                {
                    instance = new CANBusHolder();
                }
                return instance;
            }
        }

        // Costructor
        private CANBusHolder()
        {
        }

        #region Methods

        /// <summary>
        /// A known id gives success with the bus as entity; an unknown id gives failure with a null
        /// entity and leaves ErrorCode untouched, so callers must check Succeed, not ErrorCode.
        /// </summary>
        public Result getCANBus(int cANBusId)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
            try
            {
                CANBus can = (CANBus)cANBusHT[cANBusId];
                if (can != null)
                    {
                        result.setResult(true, can);
                    }
                    else
                    {
                        result.setResult(false, can);
                    }
                }
            catch (Exception e)
            {
                result.setResult(false, null);
                result.ErrorCode = default(ERROR_CODE);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns every bus ordered by table key, for example keys 7, 2, 5 come back as 2, 5, 7;
        /// any exception, such as keys that cannot be compared, yields failure with NET_EXCEPTION.
        /// </summary>
        public Result getAllCANBus()
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                CANBusList cANBusList = new CANBusList();
                // Hashtable order is arbitrary, so entries are copied here first to get key order.
                SortedList sortedList = new SortedList();
                IDictionaryEnumerator myEnumerator = cANBusHT.GetEnumerator();
                try
                {
                    while (myEnumerator.MoveNext())
                        sortedList.Add(myEnumerator.Key, myEnumerator.Value);

                    myEnumerator = sortedList.GetEnumerator();
                    while (myEnumerator.MoveNext())
                    {
                        cANBusList.List.Add((CANBus)myEnumerator.Value);
                    }
                    result.setResult(true, cANBusList);
                }
                catch (Exception e)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.NET_EXCEPTION;
                }
            }
            return result;
        }
        #region Load CANBus
        /// <summary>
        /// Rebuilds the bus table and its module links in one pass; it returns false on any
        /// exception and true otherwise.
        /// </summary>
        public bool loadCANBus()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // load all can bus's from db
                    cANBusHT = loadStatement.loadAllCANBus();
                    // all IO Modul's from the IO module holder
                    Hashtable ioModulHT = (Hashtable)IOModuleHolder.Instance.getAllIOModulHT().EntityObject;

                    IDictionaryEnumerator myEnumeratorCANBusHT = cANBusHT.GetEnumerator();
                    IDictionaryEnumerator myEnumeratorIOModulHT = ioModulHT.GetEnumerator();

                    CANBus cANBus = new CANBus();
                    IOModule ioModul = new IOModule();
                    while (myEnumeratorCANBusHT.MoveNext())
                    {
                        // Each bus is compared against every module, so the work grows as buses
                        // times modules.
                        cANBus = (CANBus)myEnumeratorCANBusHT.Value;

                        while (myEnumeratorIOModulHT.MoveNext())
                        {
                            ioModul = (IOModule)myEnumeratorIOModulHT.Value;
                            if (ioModul.FK_canBus_Port == cANBus.Port)
                            {
                                // A module id already present in this bus's IOModuleHT throws,
                                // which ends the load with false.
                                cANBus.IOModuleHT.Add(ioModul.Id, ioModul);
                            }
                        }
                        // Rewinds the module enumerator so the next bus is checked against all
                        // modules again; without it only the first bus would ever find matches.
                        myEnumeratorIOModulHT.Reset();
                    }
                }
                catch (Exception e)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
        #endregion
    }
}

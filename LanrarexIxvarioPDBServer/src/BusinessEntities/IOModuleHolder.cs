/*
 * Keeps the in-memory table of IO modules, looked up by module id, each carrying the physical IOs
 * that belong to it, and keeps that table and the database in step. loadIOModuls rebuilds the
 * table from the database and attaches physical IOs taken from LogicalToPhysicalHolder, so that
 * holder must be loaded first. insertIOModule and deleteIOModule change the database, this table
 * and LogicalToPhysicalHolder's physical IO table together, and insertIOModule creates a module's
 * physical IOs from its module type. Methods that touch the database take DatabaseLock before
 * IOLock, and read-only methods take IOLock alone.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class IOModuleHolder
    {
        /// <summary>
        /// Single shared object, created on first use of Instance.
        /// </summary>
        private static IOModuleHolder instance;
        /// <summary>
        /// Module table keyed by module id; loadIOModuls replaces it wholesale, while insert and
        /// delete edit it in place.
        /// </summary>
        private Hashtable ioModulHT;

        #region LoadStatements/InsertStatements/UpdateStatements/DeleteStatements
        /// <summary>
        /// Supplies the module rows read by loadIOModuls.
        /// </summary>
        private LoadStatements loadStatement = new LoadStatements();
        private InsertStatements insertStatement = new InsertStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private DeleteStatements deleteStatement = new DeleteStatements();
        #endregion

        public static IOModuleHolder Instance
        {
            get
            {

                if (instance == null)
                {
                    instance = new IOModuleHolder();
                }
                return instance;
            }
        }
        #region Costructors
        private IOModuleHolder()
        {
            ioModulHT = new Hashtable();
        }
        #endregion
        #region Methods

        #region get Methods
        /// <summary>
        /// An unknown id gives failure with a null entity and no error code, so callers must check
        /// Succeed.
        /// </summary>
        public Result getIOModule(int moduleId)
        {
            lock (IOLock.Instance)
            {
                Result result = new Result();
                
                try
                {
                    IOModule ioModule = (IOModule)ioModulHT[moduleId];
                        if (ioModule != null)
                        {
                            result.setResult(true, ioModule);
                        }
                        else
                        {
                            result.setResult(false, ioModule);
                        }
                    }
                catch (Exception e)
                {
                    result.setResult(false, null);
                    result.ErrorCode = default(ERROR_CODE);
                    return result;
                }
                return result;
            }
        }
        /// <summary>
        /// Returns all modules ordered by id, for example ids 12, 3, 8 come back as 3, 8, 12; any
        /// exception gives failure with NET_EXCEPTION.
        /// </summary>
        public Result getAllIOModules()
        {
            lock (IOLock.Instance)
            {
                Result result = new Result();
                IOModuleList ioModuleList = new IOModuleList();

                SortedList sortedList = new SortedList();
                IDictionaryEnumerator myEnumerator = ioModulHT.GetEnumerator();
                try
                {
                while (myEnumerator.MoveNext())
                    sortedList.Add(myEnumerator.Key, myEnumerator.Value);

                myEnumerator = sortedList.GetEnumerator();
                    while (myEnumerator.MoveNext())
                    {
                        ioModuleList.List.Add((IOModule)myEnumerator.Value);
                    }
                    result.setResult(true, ioModuleList);
                }
                catch (Exception e)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.NET_EXCEPTION;
                    return result;
                }
                return result;
            }
        }

        /// <summary>
        /// Hands out the live module table, not a new one, so callers such as
        /// CANBusHolder.loadCANBus read the same objects this holder keeps.
        /// </summary>
        public Result getAllIOModulHT()
        {
            lock (IOLock.Instance)
            {
                Result result = new Result();
                Hashtable ioModulHT = new Hashtable();
                try
                {
                    if (this.ioModulHT != null)
                    {
                        result.setResult(true, this.ioModulHT);
                    }
                    else
                    {
                        result.setResult(false, this.ioModulHT);
                    }
                }
                catch (Exception x)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.NET_EXCEPTION;
                    return result;
                }
                return result;
            }
        }
        #endregion

        #region Load IOModuls
        /// <summary>
        /// Takes DatabaseLock then IOLock, the same order as the other write methods, and returns
        /// false on any exception.
        /// </summary>
        public bool loadIOModuls()
        {
            lock (DatabaseLock.Instance)
            {
                lock (IOLock.Instance)
                {
                    try
                    {
                        // The old table is dropped here, so module objects handed out earlier are
                        // no longer the ones this holder keeps.
                        ioModulHT = loadStatement.loadAllIOModuls();
                        Hashtable physicIOHT = (Hashtable)LogicalToPhysicalHolder.Instance.getAllPhysicIOHT().EntityObject;

                        IDictionaryEnumerator myEnumeratorIOModulHT = ioModulHT.GetEnumerator();
                        // One enumerator over all physical IOs is reused for every module and
                        // rewound after each.
                        IDictionaryEnumerator myEnumeratorPhysicIOHT = physicIOHT.GetEnumerator();

                        IOModule ioModule;
                        PhysicIO physicIO;
                        while (myEnumeratorIOModulHT.MoveNext())
                        {

                            ioModule = (IOModule)myEnumeratorIOModulHT.Value;

                            while (myEnumeratorPhysicIOHT.MoveNext())
                            {

                                physicIO = (PhysicIO)myEnumeratorPhysicIOHT.Value;
                                // Physical IOs are matched to modules by FK_IOModule_ID and stored
                                // by Tid; a repeated Tid within one module throws and the load
                                // returns false.
                                if (ioModule.Id == physicIO.FK_IOModule_ID)
                                    ioModule.PhysicIoHT.Add(physicIO.Tid, physicIO);

                            }
                            // Without the rewind only the first module would be checked against
                            // the physical IOs.
                            myEnumeratorPhysicIOHT.Reset();
                        }
                    }
                    catch (Exception e)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region insertIOModule
        /// <summary>
        /// Creates a new IO-Modul with appropriate PhysicIOs and add the new Entity the HT
        /// </summary>
        /// <param name="inResult"></param>
        /// <returns>A new IO-Modul</returns>
        public Result insertIOModule(Result inResult)
        {
            lock (DatabaseLock.Instance)
            {
                lock (IOLock.Instance)
                {
                    IOModule ioModul = (IOModule)inResult.EntityObject;
                    // IOModulId already used?
                    IOModule oldIoModul = (IOModule)ioModulHT[ioModul.Id];
                    if (oldIoModul != null)
                    {
                        inResult.setResult(false, null);
                        inResult.ErrorCode = ERROR_CODE.IOMODULID_ALREADY_USED;
                        return inResult;
                    }
                    try
                    {
                        // Physical IOs are built before the database insert so the insert receives
                        // them with the module.
                        ioModul.PhysicIoHT = identifyPhysicIO(ioModul.ModulType, ioModul.Id);
                        // Write to the database
                        ioModul = insertStatement.insertIOModule(ioModul);
                        // Insert new IOModule and PhysicIO to the internal Holder to be traceable
                        ioModulHT.Add(ioModul.Id, ioModul);

                        IDictionaryEnumerator myEnumerator = ioModul.PhysicIoHT.GetEnumerator();

                        // ADD PYHSIC IOS TO THE PHYSIC IOS INTERNAL HT
                        while (myEnumerator.MoveNext())
                        {
                            PhysicIO physicIO = (PhysicIO)myEnumerator.Value;
                            // Each new physical IO is also registered with LogicalToPhysicalHolder
                            // so it can later be connected to logical IOs.
                            LogicalToPhysicalHolder.Instance.addNewPhysicIO(physicIO);
                        }
                    }
                    catch (Exception e)
                    {
                        inResult.setResult(false, null);
                        inResult.ErrorCode = ERROR_CODE.IOMODUL_COULD_NOT_INSERTED;
                        return inResult;
                    }
                    inResult.setResult(true, ioModul);
                }
            }
            return inResult;
        }
        #endregion

        #region identify physic IO's
        /// <summary>
        /// Builds the physical IOs for one module type: DI and DO give 20 of their own kind, RO
        /// gives 4, YO gives 2, DI64II gives 30 DI and 10 DO, DI32II gives 20 DI, 10 DO and 4 RO,
        /// YO08II gives 1 RO, and any other type gives an empty table.
        /// </summary>
        private Hashtable identifyPhysicIO(IOMODULE_MODULTYPE modulType, int ioModuleNo)
        {
            Hashtable physicIOHT = new Hashtable();
            // One counter per exit type, so numbering restarts at 1 for each type; in a DI32II
            // module the DI run 1 to 20, the DO 1 to 10 and the RO 1 to 4.
            int countDI = 1, countDO = 1, countRO = 1, countYO = 1;
            // Callers such as insertIOModule already hold both locks; C# locks are reentrant, so
            // taking them again here does not block.
            lock (DatabaseLock.Instance)
            {
                lock (IOLock.Instance)
                {
                    try
                    {
                        if (modulType.Equals(IOMODULE_MODULTYPE.DI))
                        {
                            for (int i = 1; i <= 20; i++)
                            {
                                PhysicIO tmp;
                                tmp = new PhysicIO();
                                // Every physical IO gets its Tid from Connection.generateIdNo, and
                                // the table is keyed by that Tid, so a repeated Tid would throw.
                                tmp.Tid = Connection.Instance.generateIdNo("physicio_tid");
                                tmp.PhysicId = countDI++;
                                tmp.ExitType = PHYSICIO_EXIT_TYPE.DI;
                                // Links the physical IO to its module, the same field loadIOModuls
                                // matches on.
                                tmp.FK_IOModule_ID = ioModuleNo;
                                physicIOHT.Add(tmp.Tid, tmp);
                            }
                        }
                        if (modulType.Equals(IOMODULE_MODULTYPE.DO))
                        {
                            for (int i = 1; i <= 20; i++)
                            {
                                PhysicIO tmp; tmp = new PhysicIO();
                                tmp.Tid = Connection.Instance.generateIdNo("physicio_tid");
                                tmp.PhysicId = countDO++;
                                tmp.ExitType = PHYSICIO_EXIT_TYPE.DO;
                                tmp.FK_IOModule_ID = ioModuleNo;
                                physicIOHT.Add(tmp.Tid, tmp);
                            }
                        }
                        if (modulType.Equals(IOMODULE_MODULTYPE.RO))
                        {
                            for (int i = 1; i <= 4; i++)
                            {
                                PhysicIO tmp; tmp = new PhysicIO();
                                tmp.Tid = Connection.Instance.generateIdNo("physicio_tid");
                                tmp.PhysicId = countRO++;
                                tmp.ExitType = PHYSICIO_EXIT_TYPE.RO;
                                tmp.FK_IOModule_ID = ioModuleNo;
                                physicIOHT.Add(tmp.Tid, tmp);
                            }
                        }
                        if (modulType.Equals(IOMODULE_MODULTYPE.YO))
                        {
                            for (int i = 1; i <= 2; i++)
                            {
                                PhysicIO tmp; tmp = new PhysicIO();
                                tmp.Tid = Connection.Instance.generateIdNo("physicio_tid");
                                tmp.PhysicId = countYO++;
                                tmp.ExitType = PHYSICIO_EXIT_TYPE.YO;
                                tmp.FK_IOModule_ID = ioModuleNo;
                                physicIOHT.Add(tmp.Tid, tmp);
                            }
                        }
                        if (modulType.Equals(IOMODULE_MODULTYPE.DI64II))
                        {
                            // A DI64II module has 40 channels: 30 DI numbered 1 to 30 and 10 DO
                            // numbered 1 to 10.
                            for (int i = 1; i <= 30; i++)
                            {
                                PhysicIO tmp; tmp = new PhysicIO();
                                tmp.Tid = Connection.Instance.generateIdNo("physicio_tid");
                                tmp.PhysicId = countDI++;
                                tmp.ExitType = PHYSICIO_EXIT_TYPE.DI;
                                tmp.FK_IOModule_ID = ioModuleNo;
                                physicIOHT.Add(tmp.Tid, tmp);
                            }
                            for (int i = 1; i <= 10; i++)
                            {
                                PhysicIO tmp; tmp = new PhysicIO();
                                tmp.Tid = Connection.Instance.generateIdNo("physicio_tid");
                                tmp.PhysicId = countDO++;
                                tmp.ExitType = PHYSICIO_EXIT_TYPE.DO;
                                tmp.FK_IOModule_ID = ioModuleNo;
                                physicIOHT.Add(tmp.Tid, tmp);
                            }
                        }
                        if (modulType.Equals(IOMODULE_MODULTYPE.DI32II))
                        {
                            for (int i = 1; i <= 20; i++)
                            {
                                PhysicIO tmp; tmp = new PhysicIO();
                                tmp.Tid = Connection.Instance.generateIdNo("physicio_tid");
                                tmp.PhysicId = countDI++;
                                tmp.ExitType = PHYSICIO_EXIT_TYPE.DI;
                                tmp.FK_IOModule_ID = ioModuleNo;
                                physicIOHT.Add(tmp.Tid, tmp);
                            }
                            for (int i = 1; i <= 10; i++)
                            {
                                PhysicIO tmp; tmp = new PhysicIO();
                                tmp.Tid = Connection.Instance.generateIdNo("physicio_tid");
                                tmp.PhysicId = countDO++;
                                tmp.ExitType = PHYSICIO_EXIT_TYPE.DO;
                                tmp.FK_IOModule_ID = ioModuleNo;
                                physicIOHT.Add(tmp.Tid, tmp);
                            }
                            for (int i = 1; i <= 4; i++)
                            {
                                PhysicIO tmp; tmp = new PhysicIO();
                                tmp.Tid = Connection.Instance.generateIdNo("physicio_tid");
                                tmp.PhysicId = countRO++;
                                tmp.ExitType = PHYSICIO_EXIT_TYPE.RO;
                                tmp.FK_IOModule_ID = ioModuleNo;
                                physicIOHT.Add(tmp.Tid, tmp);
                            }
                        }
                        if (modulType.Equals(IOMODULE_MODULTYPE.YO08II))
                        {
                            // A single-pass loop, so a YO08II module gets exactly one RO with
                            // PhysicId 1.
                            for (int i = 1; i <= 1; i++)
                            {
                                PhysicIO tmp; tmp = new PhysicIO();
                                tmp.Tid = Connection.Instance.generateIdNo("physicio_tid");
                                tmp.PhysicId = countRO++;
                                tmp.ExitType = PHYSICIO_EXIT_TYPE.RO;
                                tmp.FK_IOModule_ID = ioModuleNo;
                                physicIOHT.Add(tmp.Tid, tmp);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Rethrows unchanged, so insertIOModule's catch turns the failure into
                        // IOMODUL_COULD_NOT_INSERTED.
                        throw;
                    }
                }
            }
            return physicIOHT;
        }
        #endregion

        #region deleteIOModule
        /// <summary>
        /// Deletes an IO-Module for a given module Id.
        /// </summary>
        /// <param name="inResult"></param>
        /// <returns>The removed IO module</returns>
        public Result deleteIOModule(Result inResult)
        {
            lock (DatabaseLock.Instance)
            {
                lock (IOLock.Instance)
                {
                    IOModule deleteIoModul = null;
                    IOModule ioModul = (IOModule)inResult.EntityObject;
                    // The stored module is found by the id of the passed entity, so the caller
                    // only needs the id to be right.
                    deleteIoModul = (IOModule)ioModulHT[ioModul.Id];

                    // An unknown id fails with IOMODULID_NOT_FOUND before anything is changed.
                    if (deleteIoModul == null)
                    {
                        inResult.setResult(false, null);
                        inResult.ErrorCode = ERROR_CODE.IOMODULID_NOT_FOUND;
                        return inResult;
                    }

                    try
                    {

                        //If a physIO is still connected, its disconnected
                        IDictionaryEnumerator myEnumeratorPhysIO = deleteIoModul.PhysicIoHT.GetEnumerator();
                        while (myEnumeratorPhysIO.MoveNext())
                        {
                            PhysicIO logicalPhysicIO = ((PhysicIO)myEnumeratorPhysIO.Value).clone();

                            IDictionaryEnumerator myEnumeratorLogIO = logicalPhysicIO.LogicIoHT.GetEnumerator();
                            while (myEnumeratorLogIO.MoveNext())
                            {
                                LogicIO l = (LogicIO)(myEnumeratorLogIO.Value);

                                // Setting PhysicIOId and IoModuleNo to 0 for this LogicId asks
                                // LogicalToPhysicalHolder to leave the logical IO with no physical
                                // connection.
                                Result r = new Result(new ViewLogicPhysicIOs() { PhysicIOId = 0, IoModuleNo = 0, LogicIOId = l.LogicId });
                                // The first disconnect that fails ends the delete with
                                // DELETION_ERROR, and the database delete is not attempted.
                                if (!LogicalToPhysicalHolder.Instance.updateSingleLogicPhysicIOs(r).Succeed)
                                {
                                    inResult.setResult(false, null);
                                    inResult.ErrorCode = ERROR_CODE.DELETION_ERROR;
                                    return inResult;
                                }
                            }

                        }
                    }
                    catch (Exception e)
                    {
                        inResult.setResult(false, null);
                        inResult.ErrorCode = ERROR_CODE.DELETION_ERROR;
                        return inResult;
                    }
                    try
                    {
                        //Delete from Database
                        deleteStatement.deleteIOModule(deleteIoModul);


                        IDictionaryEnumerator myEnumerator = deleteIoModul.PhysicIoHT.GetEnumerator();
                        // DELETE PYHSIC IOS FROM THE PHYSIC IOS INTERNAL HT
                        while (myEnumerator.MoveNext())
                        {
                            PhysicIO physicIO = (PhysicIO)myEnumerator.Value;
                            // The module's physical IOs leave LogicalToPhysicalHolder's table, so
                            // they can no longer be looked up or connected.
                            LogicalToPhysicalHolder.Instance.removePhysicIO(physicIO);
                        }

                        // Removing from this table last means the module stays visible here if any
                        // earlier step throws.
                        ioModulHT.Remove(deleteIoModul.Id);// FROM the module hashtable

                    }
                    catch (Exception e)
                    {
                        inResult.setResult(false, null);
                        inResult.ErrorCode = ERROR_CODE.IOMODUL_COULD_NOT_DELETED;
                        return inResult;
                    }
                    // On success the entity handed back is the caller's own object, not the stored
                    // module just removed.
                    inResult.setResult(true, ioModul);
                }
            }
            return inResult;
        }
        #endregion

        #region view LogicalPhysicIOs
        /// <summary>
        /// Flattens every module, physical IO and logical IO into one view row per connection, with
        /// one extra row per unconnected physical IO, ordered by a text key.
        /// </summary>
        public Result viewIOModulesLogicPhysicIOs()
        {
            lock (IOLock.Instance)
            {
                Result result = new Result();
                SortedList sortList = new SortedList();
                ViewLogicPhysicIOsList_Adv ret_List = new ViewLogicPhysicIOsList_Adv();
                try
                {
                    IDictionaryEnumerator myEnumerator = ioModulHT.GetEnumerator();
                    while (myEnumerator.MoveNext())
                    {
                        IOModule i = (IOModule)myEnumerator.Value;
                        IDictionaryEnumerator phys_myEnumerator = i.PhysicIoHT.GetEnumerator();
                        while (phys_myEnumerator.MoveNext())
                        {
                            PhysicIO p = (PhysicIO)phys_myEnumerator.Value;
                            // A physical IO with no logical IO still gets a row, with LogicIOId 0
                            // and LogicState Off.
                            if (p.LogicIoHT.Count == 0)
                            {
                                ViewLogicPhysicIOs ret = new ViewLogicPhysicIOs();
                                ret.IoModuleNo = i.Id;
                                ret.OldIoModuleNo = i.Id;
                                ret.PhysicIOId = p.PhysicId;
                                ret.OldPhysicIOId = p.PhysicId;
                                ret.PhysicState = p.PhysicState;                                
                                ret.ExitType = p.ExitType;
                                ret.LogicIOId = 0;
                                ret.LogicState = LOGIC_STATE.Off;

                                // The sort key is text, so ordering is by characters, not numbers;
                                // module 10 with PhysicId 1 and exit type DI gives "10,1,DI,0",
                                // which sorts before "2,1,DI,0".
                                string sortKey = i.Id + "," + p.PhysicId + "," + p.ExitType + ",0";
                                // A key that is already present throws, which fails the whole view
                                // with NET_EXCEPTION.
                                sortList.Add(sortKey, ret);
                            }
                            else
                            {
                                IDictionaryEnumerator logi_myEnumerator = p.LogicIoHT.GetEnumerator();
                                while (logi_myEnumerator.MoveNext())
                                {
                                    LogicIO l = (LogicIO)logi_myEnumerator.Value;
                                    // Rows for connected physical IOs are built by
                                    // LogicalToPhysicalHolder, so their fields follow its rules.
                                    ViewLogicPhysicIOs ret = LogicalToPhysicalHolder.Instance.createViewLogicPhysicIOs(p, l);

                                    // The logical id ends the key, so one physical IO with several
                                    // logical IOs gives several rows.
                                    string sortKey = i.Id + "," + p.PhysicId + "," + p.ExitType + "," + l.LogicId;
                                    sortList.Add(sortKey, ret);
                                }
                            }
                        }
                    }

                    myEnumerator = sortList.GetEnumerator();
                    while (myEnumerator.MoveNext())
                    {
                        ret_List.Add((ViewLogicPhysicIOs)myEnumerator.Value);
                    }

                    result.setResult(true, ret_List);
                }

                catch (Exception e)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.NET_EXCEPTION;
                    return result;
                }
                return result;
            }
        }
        #endregion

        #endregion
    }
}

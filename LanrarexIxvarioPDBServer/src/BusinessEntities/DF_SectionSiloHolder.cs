/*
 * Keeps one process-wide cache of section silos loaded from the database, and serves lookups,
 * sorted lists, updates and display rows from it, all under DatabaseLock.Instance. Each silo is
 * linked to logic IOs whose ids are a fixed base plus the silo id: 16300, 26400, 26500, 26600,
 * 27000 and 27100. updateSectionSilo persists a change before copying it onto the cached silo,
 * while replaceSectionSilo changes only the cache and the GUI. Both re-label linked IOs through
 * LogicalToPhysicalHolder when a silo is renamed on a machine whose plant type is THE_CENTER.
 * df_viewSectionSiloLogicPhysicIO turns the six IOs of every silo into display rows ordered by
 * LogicIOId.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    //********     start of DF_SectionSiloHolder code     *************************

    public class DF_SectionSiloHolder
    {
        #region Properties
        /// <summary>
        /// Created lazily by Instance under m_syncInstance, and the private constructor means no
        /// other instance exists.
        /// </summary>
        private static DF_SectionSiloHolder instance = null;
        private static Object m_syncInstance = new Object();
        public static DF_SectionSiloHolder Instance
        {
            get
            {
                lock (m_syncInstance)
                {
                    if (instance != null)
                        return instance;
                    instance = new DF_SectionSiloHolder();
                    return instance;
                }
            }
        }


        /// <summary>
        /// Looked up by SectionSiloId in the methods below. It stays empty until loadSectionSilos
        /// succeeds.
        /// </summary>
        private Hashtable m_SectionSiloHT = new Hashtable();

        #endregion

        #region Methods
        private DF_SectionSiloHolder()
        {
        }

        public Boolean loadSectionSilos()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // The assignment happens only once the load returns, so a failed load keeps
                    // the previous table and reports false.
                    m_SectionSiloHT = new LoadStatements().loadAllSectionSilos();
                }
                catch (Exception e)
                {

                    return false;
                }
            }
            return true;
        }



        public Result getSectionSilo(Int32 sectionsSiloId)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {

                // The Hashtable indexer yields null for an unknown id, so a missing silo still
                // comes back with success true and a null entity. Callers must check the entity,
                // not just the flag.
                result.setResult(true, m_SectionSiloHT[sectionsSiloId]);
            }
            return result;
        }

        public Result getAllSectionSilos()
        {
            Result result = new Result(); ;
            DF_SectionSiloList_Adv sectionSilos = new DF_SectionSiloList_Adv();
            SortedList sortedList = new SortedList();
            IDictionaryEnumerator IDE = null;

            lock (DatabaseLock.Instance)
            {
                // The Hashtable's SyncRoot is taken in addition to the database lock while the
                // enumerator walks the table.
                lock (m_SectionSiloHT.SyncRoot)
                {

                    IDE = m_SectionSiloHT.GetEnumerator();
                    while (IDE.MoveNext())
                    {
                        // Silos with SectionSiloId 0 or below are skipped. The rest go into a
                        // SortedList, so the returned list is in ascending key order: keys 7, 2
                        // and 5 come out as 2, 5, 7.
                        if (((DF_SectionSilo)IDE.Value).SectionSiloId > 0)
                            sortedList.Add(IDE.Key, IDE.Value);
                    }

                    IDE = sortedList.GetEnumerator();
                    while (IDE.MoveNext())
                        sectionSilos.Add((DF_SectionSilo)IDE.Value);
                }
            }
            result.setResult(true, sectionSilos);
            return result;
        }

        public Result updateSectionSilo(Result inResult)
        {
            lock (DatabaseLock.Instance)
            {
                DF_SectionSilo curDFSectionSilo = null;
                DF_SectionSilo newDFSectionSilo = ((DF_SectionSilo)inResult.EntityObject);
                // The incoming silo is matched to the cached one by SectionSiloId. An unknown id
                // returns SECTION_NOT_FOUND before any database write.
                curDFSectionSilo = (DF_SectionSilo)m_SectionSiloHT[newDFSectionSilo.SectionSiloId];

                if (curDFSectionSilo == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.SECTION_NOT_FOUND;
                    return inResult;
                }

                // The name must be captured before the copy below overwrites the cached silo's
                // fields, because comparing it afterwards is how a rename is detected.
                string oldName = curDFSectionSilo.Name;

                try
                {
                    // If the database update throws, the cached silo is untouched. The re-labeling
                    // after it runs inside the same try, so a failure there, such as a logic IO
                    // that cannot be resolved, is also reported as UPDATE_TO_DB_ERROR, although by
                    // then the database and the cache have already changed.
                    newDFSectionSilo = new UpdateStatements().updateSectionSilo(newDFSectionSilo);
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newDFSectionSilo, curDFSectionSilo, "SectionSiloId");
                    // IOs are re-labeled only for a real name change on a THE_CENTER machine.
                    // Otherwise the update ends after the copy.
                    if (oldName != curDFSectionSilo.Name && ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.THE_CENTER)
                    {
                        // Each of the six blocks resolves the logic IO at base plus silo id,
                        // follows its FK_PhysicIO_tID to the physical IO, and passes both, with
                        // the silo id and new name, to updateLogicPhysicIOState. Example: silo 5
                        // touches 26405, 26505, 26605, 16305, 27105 and 27005.
                        LogicIO curLogicIO;
                        PhysicIO curPhysicIO;

                        curLogicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(26400 + curDFSectionSilo.SectionSiloId).EntityObject;
                        curPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(curLogicIO.FK_PhysicIO_tID).EntityObject;
                        LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(curPhysicIO, curLogicIO, true, curDFSectionSilo.SectionSiloId, curDFSectionSilo.Name);

                        curLogicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(26500 + curDFSectionSilo.SectionSiloId).EntityObject;
                        curPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(curLogicIO.FK_PhysicIO_tID).EntityObject;
                        LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(curPhysicIO, curLogicIO, true, curDFSectionSilo.SectionSiloId, curDFSectionSilo.Name);

                        curLogicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(26600 + curDFSectionSilo.SectionSiloId).EntityObject;
                        curPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(curLogicIO.FK_PhysicIO_tID).EntityObject;
                        LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(curPhysicIO, curLogicIO, true, curDFSectionSilo.SectionSiloId, curDFSectionSilo.Name);

                        curLogicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(16300 + curDFSectionSilo.SectionSiloId).EntityObject;
                        curPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(curLogicIO.FK_PhysicIO_tID).EntityObject;
                        LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(curPhysicIO, curLogicIO, true, curDFSectionSilo.SectionSiloId, curDFSectionSilo.Name);

                        curLogicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(27100 + curDFSectionSilo.SectionSiloId).EntityObject;
                        curPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(curLogicIO.FK_PhysicIO_tID).EntityObject;
                        LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(curPhysicIO, curLogicIO, true, curDFSectionSilo.SectionSiloId, curDFSectionSilo.Name);

                        curLogicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(27000 + curDFSectionSilo.SectionSiloId).EntityObject;
                        curPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(curLogicIO.FK_PhysicIO_tID).EntityObject;
                        LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(curPhysicIO, curLogicIO, true, curDFSectionSilo.SectionSiloId, curDFSectionSilo.Name);
                    }
                }
                catch (Exception dce)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.UPDATE_TO_DB_ERROR;
                    return inResult;
                }

                // The caller's Result is reused and returned carrying the cached silo object
                // rather than the one passed in.
                inResult.setResult(true, curDFSectionSilo);
            }
            return inResult;
        }


        /// <summary>
        /// Applies a silo change without writing to the database. It returns false only when the id
        /// is not cached, and true otherwise.
        /// </summary>
        public bool replaceSectionSilo(DF_SectionSilo newSectionSilo)
        {
            lock (DatabaseLock.Instance)
            {
                DF_SectionSilo curDFSectionSilo;
                curDFSectionSilo = (DF_SectionSilo)m_SectionSiloHT[newSectionSilo.SectionSiloId];

                if (curDFSectionSilo == null)
                {
                    return false;
                }

                string oldName = curDFSectionSilo.Name;

                // Copies onto the cached silo, then pushes the updated silo to GuiHelperComponent
                // before any IO re-labeling.
                BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newSectionSilo, curDFSectionSilo, "SectionSiloId");

                GuiHelperComponent.Instance.updateSectionSilo(curDFSectionSilo);

                // On a rename at THE_CENTER, the IOs at 26400, 26500 and 26600 plus the silo id
                // are re-labeled here, each resolved the same way as in updateSectionSilo. There
                // is no try in this method, so an exception from these lookups reaches the caller
                // after the cache and the GUI have already been updated.
                if (oldName != curDFSectionSilo.Name && ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.THE_CENTER)
                {
                    LogicIO curLogicIO;
                    PhysicIO curPhysicIO;

                    curLogicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(26400 + curDFSectionSilo.SectionSiloId).EntityObject;
                    curPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(curLogicIO.FK_PhysicIO_tID).EntityObject;
                    LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(curPhysicIO, curLogicIO, true, curDFSectionSilo.SectionSiloId, curDFSectionSilo.Name);

                    curLogicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(26500 + curDFSectionSilo.SectionSiloId).EntityObject;
                    curPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(curLogicIO.FK_PhysicIO_tID).EntityObject;
                    LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(curPhysicIO, curLogicIO, true, curDFSectionSilo.SectionSiloId, curDFSectionSilo.Name);

                    curLogicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(26600 + curDFSectionSilo.SectionSiloId).EntityObject;
                    curPhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(curLogicIO.FK_PhysicIO_tID).EntityObject;
                    LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(curPhysicIO, curLogicIO, true, curDFSectionSilo.SectionSiloId, curDFSectionSilo.Name);
                }
            }
            return true;
        }


        public Result df_viewSectionSiloLogicPhysicIO()
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                SortedList logicPhysicIOSortedList = new SortedList();
                ViewLogicPhysicIOsList_Adv viewLogicPhysicIOsList_Adv = new ViewLogicPhysicIOsList_Adv();

                ViewLogicPhysicIOs viewLogicPhysicIOs;
                LogicIO curLogicIO;
                try
                {
                    // Every cached silo is included, with no SectionSiloId filter. Each yields six
                    // rows, each tagged with the input type of its IO: 16300 ProcessInterrupted,
                    // 26600 ClearSiloAlarmComplete, 26400 ClearSiloAlarmStart, 26500 TurnOff,
                    // 27000 TurnOn and 27100 ClearSiloAlarmAbort.
                    foreach (DF_SectionSilo curDf_SectionSilo in m_SectionSiloHT.Values)
                    {
                        viewLogicPhysicIOs = new ViewLogicPhysicIOs();
                        viewLogicPhysicIOs.Id = curDf_SectionSilo.SectionSiloId;
                        viewLogicPhysicIOs.Name = curDf_SectionSilo.Name;
                        viewLogicPhysicIOs.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.SECTIONSILO;
                        viewLogicPhysicIOs.DF_SectionSiloType = DF_SECTIONSILO_INPUT_TYPE.ProcessInterrupted;
                        curLogicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(16300 + curDf_SectionSilo.SectionSiloId).EntityObject;
                        // The row is replaced by what setViewLogicPhysicIOValues returns, and that
                        // row's LogicIOId becomes the SortedList key.
                        viewLogicPhysicIOs = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(viewLogicPhysicIOs, curLogicIO);
                        // SortedList.Add throws on a repeated LogicIOId. That aborts the whole
                        // view through the catch below, which returns no list and
                        // GENERAL_ERROR_FILTER.
                        logicPhysicIOSortedList.Add(viewLogicPhysicIOs.LogicIOId, viewLogicPhysicIOs);


                        viewLogicPhysicIOs = new ViewLogicPhysicIOs();
                        viewLogicPhysicIOs.Id = curDf_SectionSilo.SectionSiloId;
                        viewLogicPhysicIOs.Name = curDf_SectionSilo.Name;
                        viewLogicPhysicIOs.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.SECTIONSILO;
                        viewLogicPhysicIOs.DF_SectionSiloType = DF_SECTIONSILO_INPUT_TYPE.ClearSiloAlarmComplete;
                        curLogicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(26600 + curDf_SectionSilo.SectionSiloId).EntityObject;
                        viewLogicPhysicIOs = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(viewLogicPhysicIOs, curLogicIO);
                        logicPhysicIOSortedList.Add(viewLogicPhysicIOs.LogicIOId, viewLogicPhysicIOs);

                        viewLogicPhysicIOs = new ViewLogicPhysicIOs();
                        viewLogicPhysicIOs.Id = curDf_SectionSilo.SectionSiloId;
                        viewLogicPhysicIOs.Name = curDf_SectionSilo.Name;
                        viewLogicPhysicIOs.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.SECTIONSILO;
                        viewLogicPhysicIOs.DF_SectionSiloType = DF_SECTIONSILO_INPUT_TYPE.ClearSiloAlarmStart;
                        curLogicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(26400 + curDf_SectionSilo.SectionSiloId).EntityObject;
                        viewLogicPhysicIOs = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(viewLogicPhysicIOs, curLogicIO);
                        logicPhysicIOSortedList.Add(viewLogicPhysicIOs.LogicIOId, viewLogicPhysicIOs);

                        viewLogicPhysicIOs = new ViewLogicPhysicIOs();
                        viewLogicPhysicIOs.Id = curDf_SectionSilo.SectionSiloId;
                        viewLogicPhysicIOs.Name = curDf_SectionSilo.Name;
                        viewLogicPhysicIOs.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.SECTIONSILO;
                        viewLogicPhysicIOs.DF_SectionSiloType = DF_SECTIONSILO_INPUT_TYPE.TurnOff;
                        curLogicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(26500 + curDf_SectionSilo.SectionSiloId).EntityObject;
                        viewLogicPhysicIOs = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(viewLogicPhysicIOs, curLogicIO);
                        logicPhysicIOSortedList.Add(viewLogicPhysicIOs.LogicIOId, viewLogicPhysicIOs);


                        viewLogicPhysicIOs = new ViewLogicPhysicIOs();
                        viewLogicPhysicIOs.Id = curDf_SectionSilo.SectionSiloId;
                        viewLogicPhysicIOs.Name = curDf_SectionSilo.Name;
                        viewLogicPhysicIOs.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.SECTIONSILO;
                        viewLogicPhysicIOs.DF_SectionSiloType = DF_SECTIONSILO_INPUT_TYPE.TurnOn;
                        curLogicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(27000 + curDf_SectionSilo.SectionSiloId).EntityObject;
                        viewLogicPhysicIOs = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(viewLogicPhysicIOs, curLogicIO);
                        logicPhysicIOSortedList.Add(viewLogicPhysicIOs.LogicIOId, viewLogicPhysicIOs);

                        viewLogicPhysicIOs = new ViewLogicPhysicIOs();
                        viewLogicPhysicIOs.Id = curDf_SectionSilo.SectionSiloId;
                        viewLogicPhysicIOs.Name = curDf_SectionSilo.Name;
                        viewLogicPhysicIOs.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.SECTIONSILO;
                        viewLogicPhysicIOs.DF_SectionSiloType = DF_SECTIONSILO_INPUT_TYPE.ClearSiloAlarmAbort;
                        curLogicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(27100 + curDf_SectionSilo.SectionSiloId).EntityObject;
                        viewLogicPhysicIOs = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(viewLogicPhysicIOs, curLogicIO);
                        logicPhysicIOSortedList.Add(viewLogicPhysicIOs.LogicIOId, viewLogicPhysicIOs);
                    }

                    // Walking the SortedList yields the rows in ascending LogicIOId, not grouped
                    // by silo.
                    IDictionaryEnumerator iDictionaryEnumerator = logicPhysicIOSortedList.GetEnumerator();
                    while (iDictionaryEnumerator.MoveNext() != false)
                    {
                        viewLogicPhysicIOsList_Adv.Add((ViewLogicPhysicIOs)iDictionaryEnumerator.Value);
                    }
                    result.setResult(true, viewLogicPhysicIOsList_Adv);
                }
                catch (Exception ex)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.GENERAL_ERROR_FILTER;
                    return result;
                }
                return result;
            }
        }
        #endregion
    }

    //********     end of DF_SectionSiloHolder code     *************************
}

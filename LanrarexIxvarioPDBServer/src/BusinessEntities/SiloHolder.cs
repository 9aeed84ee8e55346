using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The component silos (ids below 100), keyed by Id, each with this machine's batches on it:
    /// BatchAL the batches still active in the log, AllBatchesAL those plus the ones no longer
    /// active on the silo (their kg reset to the full amount), both in batch order.
    /// </summary>
    public class SiloHolder
    {
        private static SiloHolder instance;
        private LoadStatements loadStatement = new LoadStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private Hashtable siloHT = new Hashtable();

        private SiloHolder()
        {
        }

        public static SiloHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SiloHolder();
                }
                return instance;
            }
        }

        /// <summary>
        /// Needs the batches and log batches loaded. The alarm input of a silo is 22300 plus its
        /// id.
        /// </summary>
        public bool loadSilos()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    Hashtable newSiloHT = loadStatement.loadAllSilos();
                    IComparer batchCompare = new Batch();
                    foreach (Silo silo in newSiloHT.Values)
                    {
                        silo.LogicIOSiloAlarmIn = silo.Id + 22300;
                    }
                    foreach (Batch batch in ((Hashtable)BatchHolder.Instance.getAllBatchesHT().EntityObject).Values)
                    {
                        Silo silo = (Silo)newSiloHT[batch.SiloId];
                        if (silo == null || batch.SiloId == 0 || batch.RemotePcId != ProcessControllerHolder.Instance.ThisMachine.Id)
                            continue;
                        if (LogBatchHolder.Instance.ifBatchIsActive(silo.Id, batch.BatchNo))
                        {
                            silo.BatchAL.Add(batch);
                            silo.AllBatchesAL.Add(batch);
                        }
                        if (!batch.ActiveOnSilo)
                        {
                            batch.SumKg = batch.Amount;
                            silo.AllBatchesAL.Add(batch);
                        }
                    }
                    foreach (Silo silo in newSiloHT.Values)
                    {
                        silo.BatchAL.Sort(batchCompare);
                        silo.AllBatchesAL.Sort(batchCompare);
                    }
                    siloHT = newSiloHT;
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("loadSilos: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }

        public Result getSilo(int siloId)
        {
            return BaseEntityHolder.getFrom(siloHT, siloId);
        }

        public Hashtable getAllSilosHT()
        {
            return siloHT;
        }

        /// <summary>
        /// One view row per silo (Id above 0) for its alarm input, ordered by silo id.
        /// </summary>
        public Result viewSilosLogicPhysicIO()
        {
            Result result = new Result();
            ViewLogicPhysicIOsList_Adv list = new ViewLogicPhysicIOsList_Adv();
            lock (DatabaseLock.Instance)
            {
                try
                {
                    foreach (Silo silo in new SortedList(siloHT).Values)
                    {
                        if (silo.Id <= 0)
                            continue;
                        list.Add(LogicalToPhysicalHolder.Instance.viewRow(silo.Id, silo.Name, VIEW_LOGIC_PHYSIC_IO_TYPE.SILO, silo.LogicIOSiloAlarmIn));
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("viewSilosLogicPhysicIO: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.GET_ALL_OBJECTS_ERROR;
                    return result;
                }
            }
            result.setResult(true, list);
            return result;
        }

        /// <summary>
        /// Copies a stored silo (with its batch lists) onto the held one, so references to the
        /// held silo see it. Returns the held silo, or fails for an unknown Id.
        /// </summary>
        public Result replaceSilo(Silo newSilo)
        {
            lock (DatabaseLock.Instance)
            {
                return BaseEntityHolder.replaceHeld(siloHT, newSilo.Id, newSilo, "Id");
            }
        }

        /// <summary>
        /// The midnight step: the use since the last midnight becomes the silo's daily use and
        /// starts again from 0. All silos are stored in one transaction before the held ones
        /// change.
        /// </summary>
        public bool calculateAllSilos()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    ArrayList silos = new ArrayList();
                    foreach (Silo silo in siloHT.Values)
                    {
                        Silo newSilo = silo.clone();
                        newSilo.DailyUseOfComponent = silo.UseSinceLastMidnightCalculation;
                        newSilo.UseSinceLastMidnightCalculation = 0;
                        silos.Add(newSilo);
                    }
                    updateStatement.updateSilos(silos);
                    foreach (Silo newSilo in silos)
                    {
                        Silo silo = (Silo)siloHT[newSilo.Id];
                        silo.DailyUseOfComponent = newSilo.DailyUseOfComponent;
                        silo.UseSinceLastMidnightCalculation = 0;
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("calculateAllSilos: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }
    }
}

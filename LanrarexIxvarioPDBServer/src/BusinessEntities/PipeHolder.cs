using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The pipes, keyed by Id. Augers and the levels of a dry-feed delivery plant are rows of the
    /// same table (their Auger_* and DF_* fields set), so one table holds them all. A pipe feeds
    /// the pens after the previous pipe's last pen up to its own LastPenId.
    /// </summary>
    public class PipeHolder
    {
        private static PipeHolder instance;
        private LoadStatements loadStatement = new LoadStatements();
        private Hashtable pipeHT = new Hashtable();

        private PipeHolder()
        {
        }

        public static PipeHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PipeHolder();
                }
                return instance;
            }
        }

        public bool loadPipes()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    pipeHT = loadStatement.loadAllPipes();
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("loadPipes: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }

        public bool loadAugers()
        {
            return loadPipes();
        }

        public Result getPipe(int pipeId)
        {
            return BaseEntityHolder.getFrom(pipeHT, pipeId);
        }

        public Result getAuger(int augerId)
        {
            return getPipe(augerId);
        }

        /// <summary>
        /// The pipes with an Id above 0, ordered by Id.
        /// </summary>
        public Result getAllPipes()
        {
            Result result = new Result();
            PipeList_Adv pipes = new PipeList_Adv();
            lock (DatabaseLock.Instance)
            {
                SortedList sortedList = new SortedList();
                foreach (Pipe pipe in pipeHT.Values)
                {
                    if (pipe.Id > 0)
                        sortedList.Add(pipe.Id, pipe);
                }
                foreach (Pipe pipe in sortedList.Values)
                {
                    pipes.Add(pipe);
                }
            }
            result.setResult(true, pipes);
            return result;
        }

        /// <summary>
        /// Copies a stored pipe onto the held one; returns the held pipe, or fails for an unknown
        /// Id.
        /// </summary>
        public Result replacePipe(Pipe newPipe)
        {
            lock (DatabaseLock.Instance)
            {
                return BaseEntityHolder.replaceHeld(pipeHT, newPipe.Id, newPipe, "Id");
            }
        }

        /// <summary>
        /// The first pen a pipe feeds: one after the highest LastPenId below its own, or 1 for
        /// the pipe with the lowest pens.
        /// </summary>
        public int getFirstPenOnPipe(int pipeId)
        {
            Pipe pipe = (Pipe)pipeHT[pipeId];
            int previousLastPen = 0;
            foreach (Pipe other in pipeHT.Values)
            {
                if (other.Id > 0 && other.LastPenId < pipe.LastPenId && other.LastPenId > previousLastPen)
                    previousLastPen = other.LastPenId;
            }
            return previousLastPen + 1;
        }

        /// <summary>
        /// The pipe feeding a pen: the one with the lowest LastPenId not below the pen.
        /// </summary>
        public Result locatePipe(int penId)
        {
            Result result = new Result();
            Pipe found = null;
            foreach (Pipe pipe in pipeHT.Values)
            {
                if (pipe.Id > 0 && pipe.LastPenId >= penId && (found == null || pipe.LastPenId < found.LastPenId))
                    found = pipe;
            }
            result.setResult(found != null, found);
            if (found == null)
            {
                result.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
            }
            return result;
        }

        public Pipe getDeliveryPlantLevel(int deliveryPlantId, int deliveryPlantLevelId)
        {
            foreach (Pipe pipe in pipeHT.Values)
            {
                if (pipe.DF_DeliveryPlantId == deliveryPlantId && pipe.DF_DeliveryPlantLevelId == deliveryPlantLevelId)
                    return pipe;
            }
            return null;
        }

        /// <summary>
        /// A copy of the level of the delivery plant whose valve range holds the valve (or
        /// outlet), or null.
        /// </summary>
        public DF_DeliveryPlantLevel getDeliveryPlantLevelFromValve(int deliveryPlantId, int valveId)
        {
            foreach (Pipe pipe in pipeHT.Values)
            {
                if (pipe.DF_DeliveryPlantId == deliveryPlantId && pipe.DF_DeliveryPlantLevelId > 0 &&
                    pipe.DF_FirstValveOnLevel <= valveId && valveId <= pipe.DF_LastValveOnLevel)
                {
                    DF_DeliveryPlantLevel level = new DF_DeliveryPlantLevel();
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(pipe, level, "GridId");
                    return level;
                }
            }
            return null;
        }

        /// <summary>
        /// The level a receiver sits on, found by its valve: a pen's feeding valve, a section's or
        /// section silo's outlet. 0 when no level holds it.
        /// </summary>
        public int getReceiverDeliveryplantlevelId(int deliveryPlantId, int receiverId, DF_DELIVERY_FOR receiverUnit)
        {
            int valveId = 0;
            if (receiverUnit == DF_DELIVERY_FOR.PEN)
                valveId = ((Pen)PenHolder.Instance.getPen(receiverId).EntityObject).FeedingValve_Id;
            else if (receiverUnit == DF_DELIVERY_FOR.SECTION)
                valveId = ((Section)SectionHolder.Instance.getSection(receiverId).EntityObject).OutletId;
            else if (receiverUnit == DF_DELIVERY_FOR.SILO)
                valveId = ((DF_SectionSilo)DF_SectionSiloHolder.Instance.getSectionSilo(receiverId).EntityObject).OutletId;
            Pipe level = getDeliveryPlantLevelFromValve(deliveryPlantId, valveId);
            return level == null ? 0 : level.DF_DeliveryPlantLevelId;
        }

        #region Views
        /// <summary>
        /// One view row per pipe (Id above 0) for its auger output, ordered by pipe id.
        /// </summary>
        public Result viewAugerLogicPhysicIO()
        {
            return viewPipeIOs(VIEW_LOGIC_PHYSIC_IO_TYPE.AUGER);
        }

        /// <summary>
        /// One view row per pipe (Id above 0) for its light output, ordered by pipe id.
        /// </summary>
        public Result viewPipesLightLogicPhysicIO()
        {
            return viewPipeIOs(VIEW_LOGIC_PHYSIC_IO_TYPE.LIGHT);
        }

        /// <summary>
        /// One view row per flow and recirculation valve (central and decentral, mix 1 and 2) that
        /// a pipe (Id above 0) has in its pipe components, ordered by pipe id.
        /// </summary>
        public Result viewPipesLogicPhysicIOs()
        {
            return viewPipeIOs(VIEW_LOGIC_PHYSIC_IO_TYPE.PIPE);
        }

        private Result viewPipeIOs(VIEW_LOGIC_PHYSIC_IO_TYPE type)
        {
            Result result = new Result();
            ViewLogicPhysicIOsList_Adv list = new ViewLogicPhysicIOsList_Adv();
            lock (DatabaseLock.Instance)
            {
                try
                {
                    foreach (Pipe pipe in new SortedList(pipeHT).Values)
                    {
                        if (pipe.Id <= 0)
                            continue;
                        ArrayList logicIds = new ArrayList();
                        if (type == VIEW_LOGIC_PHYSIC_IO_TYPE.AUGER)
                            logicIds.Add(pipe.Auger_ActivateAugerDigitalOutLogicId);
                        else if (type == VIEW_LOGIC_PHYSIC_IO_TYPE.LIGHT)
                            logicIds.Add(pipe.LogicIOLightOut);
                        else
                        {
                            foreach (PIPE_MIX_NUMBER mix in new PIPE_MIX_NUMBER[] { PIPE_MIX_NUMBER.MIX1, PIPE_MIX_NUMBER.MIX2 })
                                foreach (PIPE_VALVE_TYPE valveType in new PIPE_VALVE_TYPE[] { PIPE_VALVE_TYPE.FLOW, PIPE_VALVE_TYPE.RECIRCULATION })
                                    foreach (PIPE_VALVE_POSITION position in new PIPE_VALVE_POSITION[] { PIPE_VALVE_POSITION.CENTRAL, PIPE_VALVE_POSITION.DECENTRAL })
                                    {
                                        // The valve's logic IO is the one PipeEquipment_BC switches for it.
                                        IOMsg msg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, valveType, position, mix, false, new IOMsg());
                                        if (msg.Count > 0)
                                            logicIds.Add(((IODataMessage)msg.MessagesAL[0]).LogicalId);
                                    }
                        }
                        foreach (int logicId in logicIds)
                        {
                            list.Add(LogicalToPhysicalHolder.Instance.viewRow(pipe.Id, pipe.Name, type, logicId));
                        }
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("viewPipeIOs: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.GET_ALL_OBJECTS_ERROR;
                    return result;
                }
            }
            result.setResult(true, list);
            return result;
        }
        #endregion
    }
}

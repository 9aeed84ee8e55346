using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Holds the logic IOs (keyed by LogicId) and the physic IOs (keyed by Tid) and the link
    /// between them: a logic IO points at its channel through FK_PhysicIO_tID and the channel
    /// lists its logic IOs in LogicIoHT. Tid 0 is the "no channel" entry (PhysicId 0, module 0)
    /// that unlinked logic IOs point at. Logic ids 10000-19999 are digital outputs, 20000-29999
    /// digital inputs, 30000-39999 analog outputs and 40000-49999 analog inputs.
    /// </summary>
    public class LogicalToPhysicalHolder
    {
        private static LogicalToPhysicalHolder instance;
        private LoadStatements loadStatement = new LoadStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private Hashtable logicIOHT = new Hashtable();
        private Hashtable physicIOHT = new Hashtable();

        private LogicalToPhysicalHolder()
        {
        }

        public static LogicalToPhysicalHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LogicalToPhysicalHolder();
                }
                return instance;
            }
        }

        #region Load
        public bool loadPhysicIO()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    Hashtable newPhysicIOHT = loadStatement.loadAllPhysicIO();
                    if (newPhysicIOHT[0] == null)
                    {
                        newPhysicIOHT.Add(0, new PhysicIO());
                    }
                    physicIOHT = newPhysicIOHT;
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("loadPhysicIO: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Needs the physic IOs loaded first: each linked logic IO is added to its channel's
        /// LogicIoHT. A logic IO pointing at an unknown Tid fails the load.
        /// </summary>
        public bool loadLogicIO()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    logicIOHT = loadStatement.loadAllLogicIO();
                    foreach (LogicIO logicIO in logicIOHT.Values)
                    {
                        if (logicIO.FK_PhysicIO_tID != 0)
                        {
                            ((PhysicIO)physicIOHT[logicIO.FK_PhysicIO_tID]).LogicIoHT[logicIO.LogicId] = logicIO;
                        }
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("loadLogicIO: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each allocation row is put in its channel's HeavyThreadedHT under its allocation type,
        /// the key the IO views read it by.
        /// </summary>
        public bool loadIsHeavyThreaded()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    foreach (IsHeavyThreaded isHeavyThreaded in loadStatement.loadAllIsHeavyThreaded().Values)
                    {
                        PhysicIO physicIO = (PhysicIO)physicIOHT[isHeavyThreaded.PhysicIO_TID];
                        physicIO.HeavyThreadedHT[isHeavyThreaded.AllocType] = isHeavyThreaded;
                        physicIO.IsHeavyThreaded = true;
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("loadIsHeavyThreaded: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Get
        /// <summary>
        /// Returns the held logic IO itself, so its state follows later IO events. An unknown id
        /// fails with a null entity.
        /// </summary>
        public Result getLogicIO(int logicId)
        {
            return BaseEntityHolder.getFrom(logicIOHT, logicId);
        }

        public Result getPhysicIOWithTid(int tid)
        {
            return BaseEntityHolder.getFrom(physicIOHT, tid);
        }

        /// <summary>
        /// The channel with this PhysicId on module node with this exit type.
        /// </summary>
        public Result getPhysicIO(int physicId, int node, PHYSICIO_EXIT_TYPE exitType)
        {
            Result result = new Result();
            lock (physicIOHT.SyncRoot)
            {
                foreach (PhysicIO physicIO in physicIOHT.Values)
                {
                    if (physicIO.PhysicId == physicId && physicIO.FK_IOModule_ID == node && physicIO.ExitType == exitType)
                    {
                        result.setResult(true, physicIO);
                        return result;
                    }
                }
            }
            result.setResult(false, null);
            result.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
            return result;
        }

        public Result getAllPhysicIOHT()
        {
            Result result = new Result();
            result.setResult(true, physicIOHT);
            return result;
        }

        /// <summary>
        /// Fills PhysicalId, Node and ExitType of the message from the channel its LogicalId is
        /// linked to; an unlinked logic IO gives 0, 0 and the "no channel" exit type. A message
        /// with an unknown LogicalId is returned unchanged.
        /// </summary>
        public IODataMessage getPhysicalId(IODataMessage dataMsg)
        {
            LogicIO logicIO = (LogicIO)logicIOHT[dataMsg.LogicalId];
            if (logicIO != null)
            {
                PhysicIO physicIO = (PhysicIO)physicIOHT[logicIO.FK_PhysicIO_tID];
                if (physicIO != null)
                {
                    dataMsg.PhysicalId = physicIO.PhysicId;
                    dataMsg.Node = physicIO.FK_IOModule_ID;
                    dataMsg.ExitType = physicIO.ExitType;
                }
            }
            return dataMsg;
        }

        public IOMsg getPhysicalIds(IOMsg msg)
        {
            foreach (IODataMessage dataMsg in msg.MessagesAL)
            {
                getPhysicalId(dataMsg);
            }
            return msg;
        }

        public PHYSICIO_EXIT_TYPE findPhysicIO_ExitType(int logicId)
        {
            if (logicId >= 10000 && logicId < 20000)
                return PHYSICIO_EXIT_TYPE.DIGITAL_OUT;
            if (logicId >= 20000 && logicId < 30000)
                return PHYSICIO_EXIT_TYPE.DIGITAL_IN;
            if (logicId >= 30000 && logicId < 40000)
                return PHYSICIO_EXIT_TYPE.ANALOG_OUT;
            if (logicId >= 40000 && logicId < 50000)
                return PHYSICIO_EXIT_TYPE.ANALOG_IN;
            return PHYSICIO_EXIT_TYPE.NONE_OF_THE_ABOVE;
        }

        /// <summary>
        /// True when a channel linked to a logic IO runs inverted (inverted, or a normally closed
        /// input), on every module when allModules is set, else on module ioModuleId only.
        /// </summary>
        public bool checkActiveInvertedModules(bool allModules, int ioModuleId)
        {
            lock (physicIOHT.SyncRoot)
            {
                foreach (PhysicIO physicIO in physicIOHT.Values)
                {
                    if (physicIO.LogicIoHT.Count == 0 || (!allModules && physicIO.FK_IOModule_ID != ioModuleId))
                        continue;
                    if (physicIO.IsInverted || physicIO.DigitalInMode == DIGITALINMODE.NORMALLY_CLOSED)
                        return true;
                }
            }
            return false;
        }
        #endregion

        #region Change
        public void addNewPhysicIO(PhysicIO physicIO)
        {
            lock (physicIOHT.SyncRoot)
            {
                physicIOHT[physicIO.Tid] = physicIO;
            }
        }

        public void removePhysicIO(PhysicIO physicIO)
        {
            lock (physicIOHT.SyncRoot)
            {
                physicIOHT.Remove(physicIO.Tid);
            }
        }

        /// <summary>
        /// Sets the state an IO event (or the simulator) reports for a logic IO on the logic IO
        /// and on its channel; the channel's counter takes the value as pulses.
        /// </summary>
        public void setLogicIOState(IODataMessage dataMsg)
        {
            LogicIO logicIO = (LogicIO)logicIOHT[dataMsg.LogicalId];
            if (logicIO == null)
                return;
            logicIO.LogicState = dataMsg.TheValue;
            PhysicIO physicIO = (PhysicIO)physicIOHT[logicIO.FK_PhysicIO_tID];
            if (physicIO != null && logicIO.FK_PhysicIO_tID != 0)
            {
                physicIO.PhysicState = dataMsg.TheValue;
                physicIO.Counter = dataMsg.TheValue;
            }
        }

        /// <summary>
        /// Relinks the logic IO LogicIOId of the view row to the channel PhysicIOId on module
        /// IoModuleNo (0 and 0 unlink it), in the database and in the holder. Where two channels
        /// of a module share a PhysicId, the one of the row's ExitType is taken.
        /// </summary>
        public Result updateSingleLogicPhysicIOs(Result inResult)
        {
            ViewLogicPhysicIOs view = (ViewLogicPhysicIOs)inResult.EntityObject;
            lock (DatabaseLock.Instance)
            {
                LogicIO logicIO = (LogicIO)logicIOHT[view.LogicIOId];
                PhysicIO newPhysicIO = null;
                foreach (PhysicIO physicIO in physicIOHT.Values)
                {
                    if (physicIO.PhysicId == view.PhysicIOId && physicIO.FK_IOModule_ID == view.IoModuleNo &&
                        (newPhysicIO == null || physicIO.ExitType == view.ExitType))
                    {
                        newPhysicIO = physicIO;
                    }
                }
                if (logicIO == null || newPhysicIO == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
                    return inResult;
                }
                try
                {
                    LogicIO newLogicIO = logicIO.clone();
                    newLogicIO.FK_PhysicIO_tID = newPhysicIO.Tid;
                    updateStatement.updateLogicIO(newLogicIO);

                    PhysicIO oldPhysicIO = (PhysicIO)physicIOHT[logicIO.FK_PhysicIO_tID];
                    if (oldPhysicIO != null)
                    {
                        oldPhysicIO.LogicIoHT.Remove(logicIO.LogicId);
                    }
                    logicIO.FK_PhysicIO_tID = newPhysicIO.Tid;
                    if (newPhysicIO.Tid != 0)
                    {
                        newPhysicIO.LogicIoHT[logicIO.LogicId] = logicIO;
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("updateSingleLogicPhysicIOs: " + e.Message + ", " + e.StackTrace, true);
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.UPDATE_IN_DATABASE_AND_HOLDER_ERROR;
                    return inResult;
                }
                inResult.setResult(true, logicIO);
            }
            return inResult;
        }

        public Result updateLogicPhysicIOState(PhysicIO physicIO, LogicIO logicIO, bool saveInDatabase)
        {
            return updateLogicPhysicIOState(physicIO, logicIO, saveInDatabase, 0, null);
        }

        /// <summary>
        /// Stores the logic IO (its name, state and link) and its channel's settings (inversion,
        /// in-modes) and copies them onto the held ones. An owner name given renames the logic IO
        /// after the unit it belongs to (ownerId is that unit's id).
        /// </summary>
        public Result updateLogicPhysicIOState(PhysicIO physicIO, LogicIO logicIO, bool saveInDatabase, int ownerId, string ownerName)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                LogicIO curLogicIO = (LogicIO)logicIOHT[logicIO.LogicId];
                PhysicIO curPhysicIO = (PhysicIO)physicIOHT[physicIO.Tid];
                if (curLogicIO == null || curPhysicIO == null)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
                    return result;
                }
                LogicIO newLogicIO = logicIO.clone();
                if (ownerName != null)
                {
                    newLogicIO.Name = ownerName;
                }
                try
                {
                    if (saveInDatabase)
                    {
                        updateStatement.updateLogicIO(newLogicIO);
                        if (physicIO.Tid != 0)
                        {
                            updateStatement.updatePhysicIO(physicIO);
                        }
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("updateLogicPhysicIOState: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.UPDATE_IN_DATABASE_AND_HOLDER_ERROR;
                    return result;
                }
                curLogicIO.Name = newLogicIO.Name;
                curLogicIO.LogicState = newLogicIO.LogicState;
                curPhysicIO.IsInverted = physicIO.IsInverted;
                curPhysicIO.AnalogInMode = physicIO.AnalogInMode;
                curPhysicIO.DigitalInMode = physicIO.DigitalInMode;
                result.setResult(true, curLogicIO);
            }
            return result;
        }
        #endregion

        #region Views
        public ViewLogicPhysicIOs createViewLogicPhysicIOs(PhysicIO physicIO, LogicIO logicIO)
        {
            ViewLogicPhysicIOs view = new ViewLogicPhysicIOs();
            view.LogicIOId = logicIO.LogicId;
            view.LogicState = logicIO.LogicState;
            view.Name = logicIO.Name;
            setPhysicValues(view, physicIO, logicIO.LogicId);
            return view;
        }

        /// <summary>
        /// Fills the logic and physic columns of a view row whose unit columns the caller set. No
        /// logic IO gives zeros with exit type NONE; a logic IO on no channel gives zeros,
        /// IsAllocatedByPCId -1 and the exit type its id range implies.
        /// </summary>
        public ViewLogicPhysicIOs setViewLogicPhysicIOValues(ViewLogicPhysicIOs view, LogicIO logicIO)
        {
            if (logicIO == null || logicIO.LogicId == 0)
            {
                view.LogicIOId = 0;
                view.LogicState = 0;
                view.ExitType = PHYSICIO_EXIT_TYPE.NONE;
                view.IsAllocatedByPCId = 0;
                return view;
            }
            view.LogicIOId = logicIO.LogicId;
            view.LogicState = logicIO.LogicState;
            setPhysicValues(view, (PhysicIO)physicIOHT[logicIO.FK_PhysicIO_tID], logicIO.LogicId);
            return view;
        }

        /// <summary>
        /// A view row of the unit with this id and name for the logic IO logicId.
        /// </summary>
        public ViewLogicPhysicIOs viewRow(int id, string name, VIEW_LOGIC_PHYSIC_IO_TYPE type, int logicId)
        {
            ViewLogicPhysicIOs view = new ViewLogicPhysicIOs();
            view.Id = id;
            view.Name = name;
            view.View_logic_physic_io_type = type;
            return setViewLogicPhysicIOValues(view, (LogicIO)getLogicIO(logicId).EntityObject);
        }

        private void setPhysicValues(ViewLogicPhysicIOs view, PhysicIO physicIO, int logicId)
        {
            view.ExitType = findPhysicIO_ExitType(logicId);
            view.AllocatedExitType = PHYSICIO_EXIT_TYPE.UNKNOWN;
            view.IsAllocatedExitType = PHYSICIO_EXIT_TYPE.UNKNOWN;
            view.MyAllocatedExitType = PHYSICIO_EXIT_TYPE.EXCESSIVE;
            if (physicIO == null || physicIO.PhysicId == 0)
            {
                view.IsAllocatedByPCId = -1;
                view.AnalogInMode = ANALOGINMODE.UNKNOWN;
                view.DigitalInMode = DIGITALINMODE.UNKNOWN;
                return;
            }
            view.PhysicIOId = physicIO.PhysicId;
            view.OldPhysicIOId = physicIO.PhysicId;
            view.PhysicState = physicIO.PhysicState;
            view.IoModuleNo = physicIO.FK_IOModule_ID;
            view.OldIoModuleNo = physicIO.FK_IOModule_ID;
            view.IsAllocated = physicIO.IsAllocated;
            view.IsAllocatedByPCId = physicIO.IsAllocatedByPc;
            view.IsInverted = physicIO.IsInverted;
            view.AnalogInMode = physicIO.AnalogInMode;
            view.DigitalInMode = physicIO.DigitalInMode;
            if (physicIO.HeavyThreadedHT.Count == 3)
            {
                PhysicIO allocated = heavyThreadChannel(physicIO, HARDWIRE_ALLOCATION_TYPE.ISALLOCATED);
                PhysicIO isAllocated = heavyThreadChannel(physicIO, HARDWIRE_ALLOCATION_TYPE.ISALLOCATED_EXITTYPE);
                PhysicIO myAllocated = heavyThreadChannel(physicIO, HARDWIRE_ALLOCATION_TYPE.MYALLOCATED_EXITTYPE);
                view.AllocatedNodeId = allocated != null ? allocated.FK_IOModule_ID : 0;
                view.AllocatedPhysicId = allocated != null ? allocated.PhysicId : 0;
                view.IsAllocatedNodeId = isAllocated != null ? isAllocated.FK_IOModule_ID : 0;
                view.IsAllocatedPhysicId = isAllocated != null ? isAllocated.PhysicId : 0;
                view.MyAllocatedNodeId = myAllocated != null ? myAllocated.FK_IOModule_ID : 0;
                view.MyAllocatedPhysicId = myAllocated != null ? myAllocated.PhysicId : 0;
                view.IsHardwired = myAllocated != null && myAllocated.FK_IOModule_ID > 0;
            }
        }

        private PhysicIO heavyThreadChannel(PhysicIO physicIO, HARDWIRE_ALLOCATION_TYPE allocType)
        {
            IsHeavyThreaded isHeavyThreaded = (IsHeavyThreaded)physicIO.HeavyThreadedHT[allocType];
            return isHeavyThreaded == null ? null : (PhysicIO)physicIOHT[isHeavyThreaded.HeavyThreadPhysicIO_TId];
        }
        #endregion
    }
}

/*
 * Keeps the server's single current hard alarm and its stored soft alarms in step with I/O
 * outputs, the event log, clients, observers and SMS. Init must run first: it fills per-alarm-type
 * tables of logic IOs to keep on, then sets every scale's alarm output pair from the stored
 * alarms. systemHardAlarm stores an accepted alarm in m_hardAlarm and starts stopEquipment on its
 * own thread, which switches off activated outputs missing from the table for the alarm's type.
 * systemResetHardAlarm clears the alarm in two calls, AUTO_RESET then MANUEL_RESET. Soft alarms
 * live in AlarmHolder, and the first alarm or last reset on a scale flips that scale's output
 * pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.ServiceInterface;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Registered elsewhere as an operation mode observer; the only member of that interface stores
    /// the mode passed to it. Everything else goes through the singleton Instance, and the private
    /// constructor below stops other instances being made.
    /// </summary>
    public class AlarmController : IOperationModeObserver
    {
        /// <summary>
        /// Guards the lazy creation in Instance so two threads asking for the controller at the
        /// same moment cannot each build one.
        /// </summary>
        private static object m_instanceLock = new object();
        private static AlarmController instance;
        /// <summary>
        /// Last value passed to operationModeChanged.
        /// </summary>
        private OperationMode m_operationMode;
        /// <summary>
        /// The hard alarm currently held. Null means none. It is set by Init when a stored alarm
        /// was not finished, replaced by systemHardAlarm, and set back to null in the MANUEL_RESET
        /// step of systemResetHardAlarm; stopEquipment reads it from its own thread.
        /// </summary>
        private HardAlarm m_hardAlarm;
        /// <summary>
        /// Taken by systemResetHardAlarm, HasHardAlarm and addScaleHardAlarmOuts. systemHardAlarm
        /// takes m_hardAlarmLock instead, so the two paths do not wait for each other.
        /// </summary>
        private Object m_resetHardAlarmLock = new object();
        /// <summary>
        /// Serialises inserting, resetting and reading soft alarms for output decisions. C# locks
        /// are re-entrant, so addScalesSoftAlarmOuts can take it again when called from
        /// systemResetHardAlarm's path while systemResetSoftAlarm holds it.
        /// </summary>
        private Object m_softAlarmLock = new object();
        private Object m_hardAlarmLock = new object();
        /// <summary>
        /// Logic IOs of the scale components HARD_ELECTRIC_ACTIVE, HARD_ELECTRIC_RESET,
        /// VIRTUAL_SCALE and ELECTRONIC_SCALE. stopEquipment keeps these on for GENERAL_ALARM,
        /// stopAllFromLocaleActivatedEquipment never switches them off, and initModule uses them to
        /// find out whether a re-initialised module carries alarm outputs.
        /// </summary>
        private Hashtable m_alarmOuts = new Hashtable(); //ALWAYS ON OUTS HARD ALARm
        /// <summary>
        /// Keep-on table for STOP alarms: everything in m_alarmOuts plus the fill, empty and
        /// ZUTROWSKI outputs of each scale and every pipe's light output.
        /// </summary>
        private Hashtable m_stopAlarmKeepOn = new Hashtable();
        /// <summary>
        /// Keep-on table for OPERATOR alarms: the same entries as the STOP table plus each logic ID
        /// from 12201 to 12299 not already present.
        /// </summary>
        private Hashtable m_operatorAlarmKeepOn = new Hashtable();
        /// <summary>
        /// Keep-on table for SCALE_ALARM alarms, filled with the same entries as the STOP table.
        /// </summary>
        private Hashtable m_scaleAlarmKeepOn = new Hashtable();
        /// <summary>
        /// Filled only on MILL plants, with logic IDs 14001 to 14099 and 14101 to 14199.
        /// stopEquipment spares these when AlarmHolder says the alarm does not stop all mill
        /// equipment.
        /// </summary>
        private Hashtable m_millPlantOuts = new Hashtable();  //millplant outs
        private Hashtable m_logicIDActivated = new Hashtable();
        /// <summary>
        /// Node IDs taken from Int1 of NODE_ERROR alarms that arrive while a NODE_ERROR alarm is
        /// already held. They are initialised one by one when that alarm is finally reset. Access
        /// goes through the list's SyncRoot, and initCAN replaces the whole list.
        /// </summary>
        private ArrayList m_nodesToBeInitAtReset = new ArrayList();
        /// <summary>
        /// Language tables keyed by language and then by form name. Loaded on first use by
        /// getConstTextIncludeParameters and loaded again on each call while the result is empty.
        /// </summary>
        private Hashtable hashLanguages = new Hashtable();
        /// <summary>
        /// Makes stopEquipment and stopAllFromLocaleActivatedEquipment run one at a time, since
        /// both can be called from different threads and both read EntityUpdater's activated IOs
        /// and send switch-off messages.
        /// </summary>
        private object m_stopEquipmentLock = new object();

        /// <summary>
        /// Private so the only instance is the one created by Instance.
        /// </summary>
        private AlarmController()
        {
        }

        #region public members

        // <summary>
        // Singleton
        // </summary>
        // <returns>AlarmController</returns>
        public static AlarmController Instance
        {
            get
            {
                // The check and the creation happen under the same lock, so the first callers
                // racing here all get the same object.
                lock (m_instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new AlarmController();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Called once at startup before any alarm arrives. It restores an unfinished hard alarm,
        /// builds the keep-on tables, writes the alarm output pairs of every scale in one I/O
        /// message and sends the stored alarms to clients. Any failure is logged and rethrown, so
        /// startup does not go on with half-built tables.
        /// </summary>
        public void Init()
        {
            try
            {
                // The MANUEL_RESET step of systemResetHardAlarm stores IsActive = 1 with status
                // RESET. A stored record with IsActive 0 and any other status is therefore an
                // alarm that was still open when the server stopped, and it becomes the current
                // alarm again.
                HardAlarm storedHardAlarm = (HardAlarm)AlarmHolder.Instance.getHardAlarm().EntityObject;

                if (storedHardAlarm.IsActive == 0 && storedHardAlarm.AlarmStatus != HARD_ALARM_STATUS.RESET)
                {
                    m_hardAlarm = storedHardAlarm;
                }

                // Walks every component of every scale. Each component's Description decides which
                // tables its logic IO joins.
                Hashtable scales = (Hashtable)ScaleHolder.Instance.getAllScalesHT().EntityObject;
                IDictionaryEnumerator enumeratorScales = scales.GetEnumerator();
                while (enumeratorScales.MoveNext())
                {
                    Scale scale = (Scale)enumeratorScales.Value;
                    IDictionaryEnumerator enumeratorScaleComponents = scale.ScaleComponentsHT.GetEnumerator();
                    while (enumeratorScaleComponents.MoveNext())
                    {
                        ScaleComponents s = (ScaleComponents)enumeratorScaleComponents.Value;

                        // Finding hardalarm outs
                        if (s.Description == SCALE_DESCRIPTION.HARD_ELECTRIC_ACTIVE ||
                            s.Description == SCALE_DESCRIPTION.HARD_ELECTRIC_RESET ||
                            s.Description == SCALE_DESCRIPTION.VIRTUAL_SCALE ||
                            s.Description == SCALE_DESCRIPTION.ELECTRONIC_SCALE)
                        {
                            // A FK_LogicIO_ID of 0 means the component has no output bound and is
                            // skipped. Hashtable.Add throws on a key that is already present, so
                            // two components sharing one logic IO make Init fail through the catch
                            // below.
                            if (s.FK_LogicIO_ID != 0)
                            {
                                // The same logic ID goes into all four tables, each with its own
                                // LogicIO looked up from LogicalToPhysicalHolder, so alarm outputs
                                // stay on for every hard alarm type.
                                m_alarmOuts.Add(s.FK_LogicIO_ID, (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(s.FK_LogicIO_ID).EntityObject);
                                m_stopAlarmKeepOn.Add(s.FK_LogicIO_ID, (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(s.FK_LogicIO_ID).EntityObject);
                                m_operatorAlarmKeepOn.Add(s.FK_LogicIO_ID, (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(s.FK_LogicIO_ID).EntityObject);
                                m_scaleAlarmKeepOn.Add(s.FK_LogicIO_ID, (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(s.FK_LogicIO_ID).EntityObject);
                            }
                        }

                        // finding fill and empty outs
                        if (s.Description == SCALE_DESCRIPTION.EMPTY ||
                            s.Description == SCALE_DESCRIPTION.FILL ||
                            s.Description == SCALE_DESCRIPTION.ZUTROWSKI)
                        {
                            // Fill, empty and ZUTROWSKI outputs are not added to m_alarmOuts, so a
                            // GENERAL_ALARM switches them off while STOP, OPERATOR and SCALE_ALARM
                            // alarms leave them on.
                            if (s.FK_LogicIO_ID != 0)
                            {
                                m_stopAlarmKeepOn.Add(s.FK_LogicIO_ID, (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(s.FK_LogicIO_ID).EntityObject);
                                m_operatorAlarmKeepOn.Add(s.FK_LogicIO_ID, (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(s.FK_LogicIO_ID).EntityObject);
                                m_scaleAlarmKeepOn.Add(s.FK_LogicIO_ID, (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(s.FK_LogicIO_ID).EntityObject);
                            }
                        }
                    }
                }

                // finding light outs
                PipeList_Adv pipes = (PipeList_Adv)PipeHolder.Instance.getAllPipes().EntityObject;
                pipes.GetEnumerator();
                // Light outputs of pipes join the STOP, OPERATOR and SCALE_ALARM tables. A
                // LogicIOLightOut of 0 means the pipe has none.
                foreach (Pipe pipe in pipes)
                {
                    // The Add calls below throw if a pipe's light output is already in a table,
                    // which makes Init fail as in the scale loop.
                    if (pipe.LogicIOLightOut != 0)
                    {
                        m_stopAlarmKeepOn.Add(pipe.LogicIOLightOut, (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(pipe.LogicIOLightOut).EntityObject);
                        m_operatorAlarmKeepOn.Add(pipe.LogicIOLightOut, (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(pipe.LogicIOLightOut).EntityObject);
                        m_scaleAlarmKeepOn.Add(pipe.LogicIOLightOut, (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(pipe.LogicIOLightOut).EntityObject);
                    }
                }

                // hardalarm outs on I/O
                for (int i = 12201; i < 12300; i++)
                {
                    // The loop bounds give logic IDs 12201 to 12299. Unlike the pipe and scale
                    // code, this one checks ContainsKey first, so an ID already taken from a scale
                    // or pipe is not added twice. The key is the LogicId of the looked-up LogicIO,
                    // not the loop counter.
                    LogicIO lio = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(i).EntityObject;
                    if (!(m_operatorAlarmKeepOn.ContainsKey(lio.LogicId)))
                    {
                        m_operatorAlarmKeepOn.Add(lio.LogicId, lio);
                    }
                }

                //millplant shutdown hardalarm outs
                if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.MILL)
                {
                    // Two ranges, 14001 to 14099 and 14101 to 14199; the bounds leave 14100 out.
                    // Duplicates are skipped with ContainsKey.
                    for (int mp = 14001; mp < 14100; mp++)
                    {
                        LogicIO lio = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(mp).EntityObject;
                        if (!(m_millPlantOuts.ContainsKey(lio.LogicId)))
                        {
                            m_millPlantOuts.Add(lio.LogicId, lio);
                        }
                    }

                    for (int mp = 14101; mp < 14200; mp++)
                    {
                        LogicIO lio = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(mp).EntityObject;
                        if (!(m_millPlantOuts.ContainsKey(lio.LogicId)))
                        {
                            m_millPlantOuts.Add(lio.LogicId, lio);
                        }
                    }

                }

                // at startup reset all Hardalarmouts.
                IOMsg hardAlarmIOMsg = new IOMsg();
                // Both helpers append to this one message: first the hard alarm pair of each
                // scale, then the soft alarm pair. The restored m_hardAlarm, if any, decides the
                // hard pair and the stored soft alarms decide the soft pair.
                hardAlarmIOMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                addScaleHardAlarmOuts(hardAlarmIOMsg);
                addScalesSoftAlarmOuts(hardAlarmIOMsg);

                // A false result from the executor aborts Init through the catch below.
                if (!ExecuteIOMsg.Instance.executeHardAlarmIOMsg(hardAlarmIOMsg))
                    throw new Exception("Active alarmouts failed");

                // Clients get the restored hard alarm and then each stored soft alarm, so a client
                // connected before startup finishes sees the same state as the server.
                if (m_hardAlarm != null)
                {
                    ClientServiceAgent.Instance.sendHardAlarmToClients(m_hardAlarm);
                }

                IDictionaryEnumerator enumerator = ((Hashtable)AlarmHolder.Instance.getAllSoftAlarms().EntityObject).GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ClientServiceAgent.Instance.sendSoftAlarmToClients((SoftAlarm)enumerator.Value);
                }
            }
            catch (Exception e)
            {
                // Message and stack trace go to the log before the exception is thrown again to
                // the caller of Init.
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                throw e;
            }
        }

        /// <summary>
        /// Returns the field itself, so callers see and can change the same table stopEquipment and
        /// initModule use.
        /// </summary>
        public Hashtable AlarmOutLogicIO
        {
            get { return m_alarmOuts; }
        }

        /// <summary>
        /// Entry point for raising a hard alarm. With none held, the new alarm is always taken.
        /// With one held, the new alarm replaces it only if its AlarmType converts to a smaller
        /// number or its description is one of the five listed. Otherwise it is dropped, but if the
        /// held alarm is NODE_ERROR the new alarm's Int1 is queued as a node to initialise at
        /// reset. Example: held type value 3, new type value 1 replaces it; new type value 3 does
        /// not, unless listed. Exceptions inside are logged and not passed on.
        /// </summary>
        public void systemHardAlarm(HardAlarm hardAlarm)
        {
            // Paired with the line written at the end of the method so the ALARM extended log
            // brackets each call.
            LogToFile.Instance.logALineToFile("tim;Ti_EE;bwAC_SHA;1", false, EXTENDED_LOGGING.ALARM);
            try
            {
                lock (m_hardAlarmLock)
                {
                    // On FEEDHOPPER plants every feedhopper is marked not running first, even when
                    // the new alarm is then dropped.
                    if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.FEEDHOPPER)
                    {
                        DF_FeedhopperHolder.Instance.setAllFeedhoppersToNotRunning();
                    }

                    if (m_hardAlarm != null)
                    {
                        // On FARM plants the pumps are stopped on a separate thread for every
                        // alarm except CANBUS_SHORT_CIRCUIT. This starts before the priority
                        // check, so it runs even for an alarm that is then dropped.
                        if ((hardAlarm.AlarmDescription != HARD_ALARM_DESCRIPTION.CANBUS_SHORT_CIRCUIT) && (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.FARM))
                        {
                            Thread stopPumpsThread = new Thread(new ThreadStart(stopAllPumps));
                            stopPumpsThread.Start();
                        }

                        // AlarmType is compared by its numeric value, so a smaller number takes
                        // over from a larger one; the five descriptions listed take over whatever
                        // is held.
                        if ((Convert.ToInt32(hardAlarm.AlarmType) < Convert.ToInt32(m_hardAlarm.AlarmType)) ||
                            hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.HARD_ALARM_52 ||
                            hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.HARD_ALARM_60 ||
                            hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.HARD_ALARM_56 ||
                            hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.HARD_ALARM_54 ||
                            hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.HARD_ALARM_55)
                        {
                            LogToFile.Instance.logALineToFile("Hard alarm : " + hardAlarm.AlarmDescription, true);
                            // The executor is told that a hard alarm is active before
                            // stopEquipment starts, so its messages are sent under that state.
                            ExecuteIOMsg.Instance.setHardAlarmActive(true);

                            // Must be assigned before the thread starts, because stopEquipment
                            // reads m_hardAlarm when it runs rather than taking the alarm as an
                            // argument.
                            m_hardAlarm = hardAlarm;

                            // The switch-off runs on its own thread, so this method goes on to
                            // store and announce the alarm without waiting for the I/O.
                            // stopEquipment waits on m_stopEquipmentLock if another switch-off is
                            // running.
                            Thread stopEquipmentThread = new Thread(new ThreadStart(stopEquipment));
                            stopEquipmentThread.Start();

                            // If storing fails, a DB_ERROR alarm is raised by calling this method
                            // again; the lock is re-entrant, and the nested call applies the same
                            // priority rule against the alarm just stored. The DB_ERROR check
                            // stops a failing store of that alarm from recursing forever. The
                            // thrown exception is caught at the end of this method, so status,
                            // log, observers, clients and SMS are skipped for the failed alarm.
                            if (!AlarmHolder.Instance.updateHardAlarm(m_hardAlarm).Succeed)
                            {
                                LogToFile.Instance.logALineToFile("Update hardalarm failed !!", false);
                                if (m_hardAlarm.AlarmDescription != HARD_ALARM_DESCRIPTION.DB_ERROR)
                                {
                                    systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.GENERAL_ALARM, HARD_ALARM_DESCRIPTION.DB_ERROR, 0, HARD_ALARM_STATUS.AUTO_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                                    throw new StopProgramLineException("Hard alarm created");
                                }
                            }

                            // Announcement order: global alarm status, database log event,
                            // in-process observers, clients, then SMS with the held alarm's
                            // number.
                            StartClientServiceInterface.Instance.setAlarmStatus(FarmAgent.PDB_ALARM_STATUS.HARD_ALARM);
                            createLogToHardAlarm(m_hardAlarm);
                            AlarmHandler.Instance.notifyHardAlarmObservers(hardAlarm);
                            ClientServiceAgent.Instance.sendHardAlarmToClients(hardAlarm);
                            sendAlarmSMS(ProcessControllerHolder.Instance.ThisMachine.Id, m_hardAlarm.HardAlarmNo, m_hardAlarm);
                        }
                        else if (m_hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.NODE_ERROR)
                        {
                            // remember the node so it is initialised when the alarm is reset
                            lock (m_nodesToBeInitAtReset.SyncRoot)
                            {
                                // The held alarm keeps priority; only the node number carried in
                                // the new alarm's Int1 is kept for the MANUEL_RESET step to
                                // initialise.
                                m_nodesToBeInitAtReset.Add(hardAlarm.Int1);
                            }
                        }
                    }
                    else
                    {
                        // No alarm held: the same steps as the accepted branch run with no
                        // priority test.
                        if ((hardAlarm.AlarmDescription != HARD_ALARM_DESCRIPTION.CANBUS_SHORT_CIRCUIT) && (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.FARM))
                        {
                            Thread stopPumpsThread = new Thread(new ThreadStart(stopAllPumps));
                            stopPumpsThread.Start();
                        }

                        // Same order as above: executor state, field, switch-off thread, then
                        // storing, so stopEquipment sees the new alarm.
                        ExecuteIOMsg.Instance.setHardAlarmActive(true);

                        m_hardAlarm = hardAlarm;

                        Thread stopEquipmentThread = new Thread(new ThreadStart(stopEquipment));
                        stopEquipmentThread.Start();

                        // Same failure handling as above: a DB_ERROR alarm is raised unless this
                        // alarm is one, and the exception ends the method before the
                        // announcements.
                        if (!AlarmHolder.Instance.updateHardAlarm(m_hardAlarm).Succeed)
                        {
                            LogToFile.Instance.logALineToFile("Update hardalarm failed !!", false);
                            if (m_hardAlarm.AlarmDescription != HARD_ALARM_DESCRIPTION.DB_ERROR)
                            {
                                systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.GENERAL_ALARM, HARD_ALARM_DESCRIPTION.DB_ERROR, 0, HARD_ALARM_STATUS.AUTO_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                                throw new StopProgramLineException("Hard alarm created");
                            }
                        }

                        // The announcements match the accepted branch above, apart from the extra
                        // trace line before clients are told.
                        StartClientServiceInterface.Instance.setAlarmStatus(FarmAgent.PDB_ALARM_STATUS.HARD_ALARM);
                        createLogToHardAlarm(m_hardAlarm);
                        AlarmHandler.Instance.notifyHardAlarmObservers(hardAlarm);
                        LogToFile.Instance.logALineToFile("sendHardAlarmToClients", true);
                        ClientServiceAgent.Instance.sendHardAlarmToClients(hardAlarm);
                        sendAlarmSMS(ProcessControllerHolder.Instance.ThisMachine.Id, m_hardAlarm.HardAlarmNo, m_hardAlarm);

                    }
                }
                // Written only when no exception came out of the locked block.
                LogToFile.Instance.logALineToFile("systemHardAlarm -done", true);
            }
            catch (Exception e)
            {
                // Catches the StopProgramLineException thrown after a failed store as well as any
                // other failure, so the caller of systemHardAlarm gets no exception from inside
                // the try block.
                LogToFile.Instance.logALineToFile(e.Message + " : " + e.StackTrace, false);
            }

            LogToFile.Instance.logALineToFile("tim;Ti_EE;bwAC_SHA;-1", false, EXTENDED_LOGGING.ALARM);
        }

        /// <summary>
        /// Two-step reset driven by the AlarmStatus of the object the caller sends. AUTO_RESET
        /// moves a held AUTO_RESET alarm to MANUEL_RESET and switches the scale outputs back.
        /// MANUEL_RESET finishes a held MANUEL_RESET alarm and clears m_hardAlarm. A step that does
        /// not match the held status returns the held alarm unchanged with success. Example: held
        /// AUTO_RESET, caller sends MANUEL_RESET, nothing changes; sends AUTO_RESET, status becomes
        /// MANUEL_RESET; sends MANUEL_RESET, the alarm is cleared. With no alarm held, the sender's
        /// object comes back marked RESET.
        /// </summary>
        public Result systemResetHardAlarm(HardAlarm sendersHardAlarmObject)
        {
            Result res = new Result();
            try
            {
                ClientLogin login = null;
                try
                {
                    // The login from the current remoting session becomes the user id on the reset
                    // log event. If the lookup throws OperationException, login stays null and the
                    // event is written without a user.
                    login = (ClientLogin)Belikov.GenuineChannels.GenuineUtility.CurrentSession["login"];
                }
                catch (Belikov.GenuineChannels.OperationException)
                {
                }

                // Steps on the held alarm are serialised so two resets cannot both see
                // MANUEL_RESET and both finish it.
                lock (m_resetHardAlarmLock)
                {
                    if (m_hardAlarm != null)
                    {
                        switch (sendersHardAlarmObject.AlarmStatus)
                        {
                            case HARD_ALARM_STATUS.AUTO_RESET:
                                if (m_hardAlarm.AlarmStatus == HARD_ALARM_STATUS.AUTO_RESET)
                                {
                                    // The status change goes into a clone and is stored;
                                    // m_hardAlarm changes only by the reload below, so the held
                                    // object matches what AlarmHolder returns.
                                    HardAlarm hardAlarmAutoReset = m_hardAlarm.clone();
                                    hardAlarmAutoReset.AlarmStatus = HARD_ALARM_STATUS.MANUEL_RESET;

                                    // On a failed store a DB_ERROR alarm is raised and the
                                    // exception jumps to the outer catch, which returns a failed
                                    // result. If the held alarm is itself DB_ERROR, the method
                                    // goes on as if the store had worked.
                                    if (!AlarmHolder.Instance.updateHardAlarm(hardAlarmAutoReset).Succeed)
                                    {
                                        if (m_hardAlarm.AlarmDescription != HARD_ALARM_DESCRIPTION.DB_ERROR)
                                        {
                                            systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.GENERAL_ALARM, HARD_ALARM_DESCRIPTION.DB_ERROR, 0, HARD_ALARM_STATUS.AUTO_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                                            throw new StopProgramLineException("Hard alarm created");
                                        }
                                    }

                                    // Reloaded so the held alarm is the stored version, now with
                                    // status MANUEL_RESET.
                                    m_hardAlarm = (HardAlarm)AlarmHolder.Instance.getHardAlarm().EntityObject;

                                    // The hard alarm output pair is switched back to its normal
                                    // state at this first step, before the alarm is fully reset.
                                    switchAlarmOutsOnScaleToNC();

                                    res.setResult(true, m_hardAlarm);

                                    ClientServiceAgent.Instance.sendHardAlarmToClients(m_hardAlarm);
                                }
                                else
                                {
                                    res.setResult(true, m_hardAlarm);
                                }
                                break;

                            case HARD_ALARM_STATUS.MANUEL_RESET:
                                if (m_hardAlarm.AlarmStatus == HARD_ALARM_STATUS.MANUEL_RESET)
                                {
                                    // Taken before m_hardAlarm is cleared; used below to read the
                                    // scale content for the reset log event. 0 or below means no
                                    // scale.
                                    int scaleIdToTriggerPump = m_hardAlarm.ScaleId;

                                    HardAlarm hardAlarmManuelReset = m_hardAlarm.clone();
                                    hardAlarmManuelReset.AlarmStatus = HARD_ALARM_STATUS.RESET;
                                    // IsActive 1 with status RESET marks the record as finished,
                                    // so Init will not restore it after a restart.
                                    hardAlarmManuelReset.IsActive = 1;

                                    if (!AlarmHolder.Instance.updateHardAlarm(hardAlarmManuelReset).Succeed)
                                    {
                                        if (m_hardAlarm.AlarmDescription != HARD_ALARM_DESCRIPTION.DB_ERROR)
                                        {
                                            systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.GENERAL_ALARM, HARD_ALARM_DESCRIPTION.DB_ERROR, 0, HARD_ALARM_STATUS.AUTO_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                                            throw new StopProgramLineException("Hard alarm created");
                                        }
                                    }

                                    m_hardAlarm = (HardAlarm)AlarmHolder.Instance.getHardAlarm().EntityObject;

                                    // The reloaded alarm is kept in a local for the remaining
                                    // steps. From the next line on, HasHardAlarm returns false and
                                    // systemHardAlarm treats a new alarm as the first one.
                                    HardAlarm hardAlarm = m_hardAlarm;
                                    m_hardAlarm = null;

                                    ExecuteIOMsg.Instance.setHardAlarmActive(false);

                                    // The result carries the finished alarm, not the sender's
                                    // object.
                                    res.setResult(true, hardAlarm);

                                    // Each queued node above 0 is initialised through initModule
                                    // and then removed. Removal happens in a second loop because a
                                    // foreach cannot change the list it walks. IDs of 0 or below
                                    // stay queued.
                                    if (hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.NODE_ERROR)
                                    {
                                        ArrayList resetList = new ArrayList();
                                        lock (m_nodesToBeInitAtReset.SyncRoot)
                                        {
                                            foreach (int i in m_nodesToBeInitAtReset)
                                            {
                                                if (i > 0)
                                                {
                                                    initModule(i);
                                                    resetList.Add(i);
                                                }
                                            }

                                            foreach (int i in resetList)
                                            {
                                                m_nodesToBeInitAtReset.Remove(i);
                                            }
                                        }
                                    }

                                    // Set for the same two cases in which stopEquipment skipped
                                    // the ordinary switch-off: NODE_ERROR, and
                                    // CANBUS_SHORT_CIRCUIT with Int1 99. initCAN then runs below,
                                    // after logging and before observers and clients are told.
                                    bool restorePoolingAfterEReset = false;
                                    if ((hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.CANBUS_SHORT_CIRCUIT && hardAlarm.Int1 == 99) || hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.NODE_ERROR)
                                    {
                                        restorePoolingAfterEReset = true;
                                    }

                                    // The SMS carries the number of the alarm being reset but a
                                    // fresh HARD_ALARM_RESET object, so the text is built from
                                    // that description, not from the original alarm.
                                    sendAlarmSMS(ProcessControllerHolder.Instance.ThisMachine.Id, hardAlarm.HardAlarmNo,
                                        new HardAlarm(0, HARD_ALARM_TYPE.SCALE_ALARM, HARD_ALARM_DESCRIPTION.HARD_ALARM_RESET, 0, HARD_ALARM_STATUS.RESET, new DateTime(), new DateTime(), 0, 0, 0, 0, 0, 0, 0));

                                    // With soft alarms still stored, the status drops only to the
                                    // soft alarm level. With none, it becomes NONE.
                                    if (((System.Collections.Hashtable)AlarmHolder.Instance.getAllSoftAlarms().EntityObject).Count == 0)
                                        StartClientServiceInterface.Instance.setAlarmStatus(FarmAgent.PDB_ALARM_STATUS.NONE);
                                    else
                                        StartClientServiceInterface.Instance.setAlarmStatus(FarmAgent.PDB_ALARM_STATUS.SOFT_ALARM);

                                    // The scale's current content in kg is recorded in the log
                                    // event; with no scale it stays 0.
                                    double actualContentKg = 0;
                                    if (scaleIdToTriggerPump > 0)
                                    {
                                        actualContentKg = ((Scale)ScaleHolder.Instance.getReadOnlyScale(scaleIdToTriggerPump).EntityObject).ActualContentKg;
                                    }

                                    LogEvent loe = new LogEvent(LOGEVENT_ENTRY_TYPE.HARD_ALARM_RESET, LOGEVENT_LOG_GROUP.GENERAL, scaleIdToTriggerPump, 0, 0,
                                                                actualContentKg);
                                    if (login != null)
                                        loe.RetAf = login.UserId;

                                    // A failed log write raises a DB_ERROR alarm but the reset
                                    // still completes and the result stays successful.
                                    if (!LogEventHolder.Instance.insertLogEventDB(loe).Succeed)
                                    {
                                        systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.GENERAL_ALARM, HARD_ALARM_DESCRIPTION.DB_ERROR, 0, HARD_ALARM_STATUS.AUTO_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                                    }

                                    // initCAN logs its own failures; the extra empty catch keeps
                                    // anything it lets through from turning this completed reset
                                    // into a failed result.
                                    if (restorePoolingAfterEReset)
                                    {
                                        try
                                        {
                                            initCAN();
                                        }
                                        catch (System.Exception)
                                        {
                                        }
                                    }

                                    // Observers are told before clients, both with the finished
                                    // alarm.
                                    AlarmHandler.Instance.notifyHardAlarmResetObservers(hardAlarm);
                                    ClientServiceAgent.Instance.sendHardAlarmToClients(hardAlarm);
                                }
                                else
                                {
                                    res.setResult(true, m_hardAlarm);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Nothing held: the sender's own object is changed to RESET and returned
                        // as success, so a client resetting an alarm already gone is answered as
                        // if it had reset it.
                        sendersHardAlarmObject.AlarmStatus = HARD_ALARM_STATUS.RESET;
                        res.setResult(true, sendersHardAlarmObject);
                    }
                }
                // Returned while still inside the try; any exception above ends in the catch below
                // with a failed result and no entity.
                return res;
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + " : " + e.StackTrace, false);
                res.setResult(false, null);
                return res;
            }
        }

        /// <summary>
        /// True only while an alarm is held and its status is not RESET. Uses the reset lock so a
        /// check does not run during a reset step.
        /// </summary>
        public bool HasHardAlarm()
        {
            lock (m_resetHardAlarmLock)
            {
                if (m_hardAlarm != null)
                {
                    return !(m_hardAlarm.AlarmStatus == HARD_ALARM_STATUS.RESET);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Stores a soft alarm and announces it. The scan runs before the insert, so
        /// scaleAlreadyInAlarmMode tells whether this is the first soft alarm on its scale; only
        /// then are the scale's soft alarm outputs switched. A soft alarm with ScaleId 0 matches
        /// only other ScaleId 0 alarms in the scan. A failed insert raises a DB_ERROR hard alarm.
        /// Exceptions inside are logged and not passed on.
        /// </summary>
        public void systemSoftAlarm(SoftAlarm softAlarm)
        {
            // The alarm code goes to the log before the lock is taken, so it is written even if
            // the method waits.
            LogToFile.Instance.logALineToFile(softAlarm.AlarmCode.ToString(), true);
            try
            {
                lock (m_softAlarmLock)
                {
                    bool scaleAlreadyInAlarmMode = false;
                    IDictionaryEnumerator enumerator = ((Hashtable)AlarmHolder.Instance.getAllSoftAlarms().EntityObject).GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        if (((SoftAlarm)enumerator.Value).ScaleId == softAlarm.ScaleId)
                        {
                            scaleAlreadyInAlarmMode = true;
                            break;
                        }
                    }

                    // The stored alarm returned by AlarmHolder replaces the argument, and null
                    // stands for a failed insert.
                    softAlarm = AlarmHolder.Instance.insertSoftAlarm(softAlarm);
                    if (softAlarm != null)
                    {
                        if (!scaleAlreadyInAlarmMode)
                        {
                            firstSoftAlarmOnScaleActivate(softAlarm);
                        }

                        AlarmHandler.Instance.notifySoftAlarmObservers(softAlarm);
                        ClientServiceAgent.Instance.sendSoftAlarmToClients(softAlarm);

                        // The global status drops to SOFT_ALARM only if no hard alarm is held or
                        // the held one is RESET, so a hard alarm status is not overwritten by a
                        // soft one.
                        if (m_hardAlarm == null || m_hardAlarm.AlarmStatus == HARD_ALARM_STATUS.RESET)
                        {
                            StartClientServiceInterface.Instance.setAlarmStatus(FarmAgent.PDB_ALARM_STATUS.SOFT_ALARM);
                        }

                        // Logged last; a failed log write inside raises a hard alarm but does not
                        // undo the stored soft alarm.
                        createLogToSoftAlarm(softAlarm);
                    }
                    else
                    {
                        LogToFile.Instance.logALineToFile("***** insert soft alarm failed !!*******", false);
                        // No soft alarm was stored, so nothing is announced and the failure
                        // becomes a DB_ERROR hard alarm.
                        Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.GENERAL_ALARM, HARD_ALARM_DESCRIPTION.DB_ERROR, 0,
                                                                HARD_ALARM_STATUS.AUTO_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                                                                0, 0, 0, 0, 0, 0, 0));
                    }
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + " : " + e.StackTrace, false);
            }
        }

        /// <summary>
        /// Deletes one soft alarm at an operator's request. The whole method runs under the soft
        /// alarm lock, so a soft alarm raised meanwhile cannot slip between the delete and the
        /// check for other alarms on the same scale. An alarm no longer stored is answered as reset
        /// with success.
        /// </summary>
        public Result systemResetSoftAlarm(SoftAlarm softAlarm)
        {

            lock (m_softAlarmLock)
            {
                ClientLogin login = null;
                try
                {
                    login = (ClientLogin)Belikov.GenuineChannels.GenuineUtility.CurrentSession["login"];
                }
                catch (Belikov.GenuineChannels.OperationException)
                {
                }


                Result res = new Result();
                try
                {
                    bool scaleStillInAlarmMode = false;
                    // An ID AlarmHolder no longer knows is not treated as an error; the else
                    // branch marks the caller's object reset and returns success.
                    if (AlarmHolder.Instance.getSoftAlarm(softAlarm.Id).Succeed)
                    {
                        // After a successful delete the remaining alarms are scanned; if none is
                        // left on this scale, the scale's soft alarm outputs go back to normal.
                        if (AlarmHolder.Instance.deleteSoftAlarm(softAlarm))
                        {
                            IDictionaryEnumerator enumerator = ((Hashtable)AlarmHolder.Instance.getAllSoftAlarms().EntityObject).GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                if (((SoftAlarm)enumerator.Value).ScaleId == softAlarm.ScaleId)
                                {
                                    scaleStillInAlarmMode = true;
                                    break;
                                }
                            }

                            if (!scaleStillInAlarmMode)
                            {
                                lastSoftAlarmOnScaleReset(softAlarm);
                            }
                            // The status is set on the caller's object, which is returned and sent
                            // to clients.
                            softAlarm.AlarmStatus = SOFT_ALARM_STATUS.RESET_BY_OPERATOR;
                            res.setResult(true, softAlarm);

                            ClientServiceAgent.Instance.sendSoftAlarmToClients(softAlarm);

                            // NONE is set only when no unreset hard alarm is held and no soft
                            // alarms remain. Otherwise the status is left as it is.
                            if (m_hardAlarm == null || m_hardAlarm.AlarmStatus == HARD_ALARM_STATUS.RESET)
                            {
                                // Reached only when no hard alarm is held or it is RESET; NONE is
                                // set only when the last soft alarm has gone.
                                if (((System.Collections.Hashtable)AlarmHolder.Instance.getAllSoftAlarms().EntityObject).Count == 0)
                                    StartClientServiceInterface.Instance.setAlarmStatus(FarmAgent.PDB_ALARM_STATUS.NONE);
                            }

                            // Content in kg is read only when the alarm names a scale; with
                            // ScaleId 0 or less it stays 0.
                            double actualContentKg = 0;
                            if (softAlarm.ScaleId > 0)
                            {
                                actualContentKg = ((Scale)ScaleHolder.Instance.getReadOnlyScale(softAlarm.ScaleId).EntityObject).ActualContentKg;
                            }

                            LogEvent loe = new LogEvent(LOGEVENT_ENTRY_TYPE.SOFT_ALARM_RESET, LOGEVENT_LOG_GROUP.GENERAL, softAlarm.ScaleId, 0, 0,
                                                        actualContentKg);
                            if (login != null)
                                loe.RetAf = login.UserId;
                            // A failed log write raises a DB_ERROR hard alarm, but the reset
                            // result stays successful.
                            if (!LogEventHolder.Instance.insertLogEventDB(loe).Succeed)
                            {
                                systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.GENERAL_ALARM, HARD_ALARM_DESCRIPTION.DB_ERROR, 0, HARD_ALARM_STATUS.AUTO_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                            }
                        }
                        else
                        {
                            // The delete failed, so the alarm is still stored: a DB_ERROR hard
                            // alarm is raised and the result is a failure with no entity.
                            Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.GENERAL_ALARM, HARD_ALARM_DESCRIPTION.DB_ERROR, 0,
                                                                HARD_ALARM_STATUS.AUTO_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                                                                0, 0, 0, 0, 0, 0, 0));
                            res.setResult(false, null);
                        }
                    }
                    else
                    {
                        softAlarm.AlarmStatus = SOFT_ALARM_STATUS.RESET_BY_OPERATOR;
                        res.setResult(true, softAlarm);
                    }

                    // Exceptions from the block above are logged in the catch and give a failed
                    // result; the lock is released on either path.
                    return res;
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + " : " + e.StackTrace, false);
                    res.setResult(false, null);
                    return res;
                }
            }
        }

        /// <summary>
        /// Writes one database log event for a hard alarm. The description picks the entry type; a
        /// description with no case keeps the CANNOT_BE_NULL default and is noted in the file log.
        /// The event takes the scale content when ScaleId is above 0, the active program process
        /// and line from ProgramInterpreter, the alarm time, Int1 to Int3, String1, String2 and a
        /// mapped Enum1. A failed insert raises DB_ERROR unless this alarm is DB_ERROR, which stops
        /// recursion.
        /// </summary>
        public void createLogToHardAlarm(HardAlarm hardAlarm)
        {
            try
            {
                // Default entry type used when the switch below has no case for the description.
                LOGEVENT_ENTRY_TYPE var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_missing_global.CANNOT_BE_NULL;
                switch (hardAlarm.AlarmDescription)
                {
                    // Each case casts the CONST_TEXT_ALARM_LOG member of the same name to
                    // LOGEVENT_ENTRY_TYPE; the trailing numbers are the description values as
                    // noted in the cases themselves.
                    case HARD_ALARM_DESCRIPTION.EMERGENCY_STOP_ALARM: //8
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.EMERGENCY_STOP_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ELECTRIC_ALARM_RESET: //7
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ELECTRIC_ALARM_RESET;
                        break;

                    case HARD_ALARM_DESCRIPTION.CANBUS_SHORT_CIRCUIT: //3
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.CANBUS_SHORT_CIRCUIT;
                        break;

                    case HARD_ALARM_DESCRIPTION.SAFETY_RELAY_ALARM: //5
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SAFETY_RELAY_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.SAFETY_RELAY_ALARM_RESET: //6
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SAFETY_RELAY_ALARM_RESET;
                        break;

                    case HARD_ALARM_DESCRIPTION.EMERGENCY_STOP_ALARM_RESET: //16
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.EMERGENCY_STOP_ALARM_RESET;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ALARM_BY_PASS_RESET: //17
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ALARM_BY_PASS_RESET;
                        break;

                    case HARD_ALARM_DESCRIPTION.NODE_ERROR: //2
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NODE_ERROR;
                        break;

                    case HARD_ALARM_DESCRIPTION.PUMP_TIMEOUT_ALARM: //25
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.PUMP_TIMEOUT_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.VALVE_STUCK_OPEN_ALARM: //21
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.VALVE_STUCK_OPEN_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.VALVE_STUCK_CLOSED_ALARM: //22
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.VALVE_STUCK_CLOSED_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.NUMBER_OF_PUMP_START_ATTEMPTS_ALARM: //24
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NUMBER_OF_PUMP_START_ATTEMPTS_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ALARM_NORMAL: //1
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ALARM_NORMAL;
                        break;

                    case HARD_ALARM_DESCRIPTION.LIQUID_INTERNAL_ALARM: //28
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.LIQUID_INTERNAL_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.SCALE_ALARM: //23
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SCALE_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ELECTRIC_ALARM: //0
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ELECTRIC_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.GROUP_GO_LIGHT_OUT_OF_SYNCH_ALARM: //10
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.GROUP_GO_LIGHT_OUT_OF_SYNCH_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.PSL_ALARM: //15
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.PSL_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.UI_TRANSITION_ALARM: //13
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.UI_TRANSITION_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.TACHO_ALARM: //14
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.TACHO_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.TWO_HAND_ALARM: //11
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.TWO_HAND_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.TWO_HAND_RESET_ALARM: //12
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.TWO_HAND_RESET_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ELECTRIC_ACTIVE_ALARM: //9
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ELECTRIC_ACTIVE_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.SCALE_RESET_ALARM: //27
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SCALE_RESET_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.SCALE_ACTIVE_RESET_ALARM: //26
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SCALE_ACTIVE_RESET_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.WATER_TIMEOUT_ALARM: //19
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.WATER_TIMEOUT_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.STEAM_TIMEOUT_ALARM: //32
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.STEAM_TIMEOUT_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.NUMBER_OF_AGTURNS_START_ATTEMPTS_ALARM: //45
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NUMBER_OF_AGTURNS_START_ATTEMPTS_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.NUM_OF_RETRIES_EXCEEDED_FILLPUMP_OLD_TIME_ALARM: //46
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NUM_OF_RETRIES_EXCEEDED_FILLPUMP_OLD_TIME_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.NUM_OF_RETRIES_EXCEEDED_LIFTPUMP_ALARM: //47
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NUM_OF_RETRIES_EXCEEDED_LIFTPUMP_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.NUM_OF_RETRIES_EXCEEDED_TROUGHPUMP_ALARM: //48
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NUM_OF_RETRIES_EXCEEDED_TROUGHPUMP_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.VALVE_FAILED_OPENING_ALARM: //33
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.VALVE_FAILED_OPENING_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ALARM_BY_PASS: //4
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ALARM_BY_PASS;
                        break;

                    case HARD_ALARM_DESCRIPTION.NOT_USED_HARD_ALARM_18: //18
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NOT_USED_HARD_ALARM_18;
                        break;

                    case HARD_ALARM_DESCRIPTION.NOT_USED_HARD_ALARM_20: //20
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NOT_USED_HARD_ALARM_20;
                        break;

                    case HARD_ALARM_DESCRIPTION.NOT_USED_HARD_ALARM_29: //29
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NOT_USED_HARD_ALARM_29;
                        break;

                    case HARD_ALARM_DESCRIPTION.NOT_USED_HARD_ALARM_30: //30
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NOT_USED_HARD_ALARM_30;
                        break;

                    case HARD_ALARM_DESCRIPTION.NOT_USED_HARD_ALARM_31: //31
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NOT_USED_HARD_ALARM_31;
                        break;

                    case HARD_ALARM_DESCRIPTION.NOT_USED_HARD_ALARM_34: //34
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NOT_USED_HARD_ALARM_34;
                        break;

                    // DB_ERROR maps to DB_ERROR_HW, not to a member of the same name.
                    case HARD_ALARM_DESCRIPTION.DB_ERROR: //35
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.DB_ERROR_HW;
                        break;

                    case HARD_ALARM_DESCRIPTION.NOT_USED_HARD_ALARM_36: //36
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NOT_USED_HARD_ALARM_36;
                        break;

                    case HARD_ALARM_DESCRIPTION.CANBUS_MEDIA_BAD: //37
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.CANBUS_MEDIA_BAD;
                        break;

                    case HARD_ALARM_DESCRIPTION.CANBUS_MEDIA_NOT_READY: //38
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.CANBUS_MEDIA_NOT_READY;
                        break;

                    case HARD_ALARM_DESCRIPTION.NOT_USED_HARD_ALARM_39: //39
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NOT_USED_HARD_ALARM_39;
                        break;

                    case HARD_ALARM_DESCRIPTION.NOT_USED_HARD_ALARM_40: //40
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NOT_USED_HARD_ALARM_40;
                        break;

                    case HARD_ALARM_DESCRIPTION.NOT_USED_HARD_ALARM_41: //41
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NOT_USED_HARD_ALARM_41;
                        break;

                    case HARD_ALARM_DESCRIPTION.NOT_USED_HARD_ALARM_42: //42
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NOT_USED_HARD_ALARM_42;
                        break;

                    case HARD_ALARM_DESCRIPTION.NOT_USED_HARD_ALARM_43: //43
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NOT_USED_HARD_ALARM_43;
                        break;

                    case HARD_ALARM_DESCRIPTION.NOT_USED_HARD_ALARM_44: //44
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NOT_USED_HARD_ALARM_44;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ALARM_52: //52
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ALARM_52;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ALARM_53: //53
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ALARM_53;
                        break;

                    case HARD_ALARM_DESCRIPTION.WATER_OLD_TIME_ALARM: //61
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.WATER_OLD_TIME_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.PUMP_OLD_TIME_ALARM: //58
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.PUMP_OLD_TIME_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.STEAM_OLD_TIME_ALARM: //63
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.STEAM_OLD_TIME_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.CHEM_A_OLD_TIME_ALARM: //66
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.CHEM_A_OLD_TIME_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.CHEM_B_OLD_TIME_ALARM: //67
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.CHEM_B_OLD_TIME_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.CHEM_C_OLD_TIME_ALARM: //68
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.CHEM_C_OLD_TIME_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.CHEM_D_OLD_TIME_ALARM: //69
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.CHEM_D_OLD_TIME_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.ENGINE_ACCELERATION_ALARM: //72
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.ENGINE_ACCELERATION_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.PUSHBUTTON_RESET_ALARM: //75
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.PUSHBUTTON_RESET_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.PATTERN_RECOGNITION_ALARM: //76
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.PATTERN_RECOGNITION_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.ENGINE_START_BTN_ALARM: //77
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.ENGINE_START_BTN_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.DRYER_TIMEOUT_ALARM: //78
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.DRYER_TIMEOUT_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.POWERFAILURE_ALARM: //79
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.POWERFAILURE_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.FAZE_TWIST_ALARM: //80
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.FAZE_TWIST_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.PORTABLE_EMERGENCY_STOP_ALARM: //70
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.PORTABLE_EMERGENCY_STOP_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.PORTABLE_EMERGENCY_STOP_ALARM_RESET: //73
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.PORTABLE_EMERGENCY_STOP_ALARM_RESET;
                        break;

                    case HARD_ALARM_DESCRIPTION.PORTABLE_SAFETY_RELAY_ALARM: //71
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.PORTABLE_SAFETY_RELAY_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.PORTABLE_EXTINGUISH_ALARM: //74
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.PORTABLE_EXTINGUISH_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.CONFIRM_BEFORE_START_ALARM: //81
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.CONFIRM_BEFORE_START_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.LARGE_APRON_ALARM: //82
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.LARGE_APRON_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.ENGINE_SPEED_ALARM: //83
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.ENGINE_SPEED_ALARM;
                        break;

                    // MILLPLANT_SHUTDOWN_ALARM maps to MILLPLANT_ALARM_HW_51, not to a member of
                    // the same name.
                    case HARD_ALARM_DESCRIPTION.MILLPLANT_SHUTDOWN_ALARM: //50
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.MILLPLANT_ALARM_HW_51;
                        break;

                    case HARD_ALARM_DESCRIPTION.ALLOCATION_ACTIVATED_ELSEWHERE: //84
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.ALLOCATION_ACTIVATED_ELSEWHERE;
                        break;

                    case HARD_ALARM_DESCRIPTION.EMPTYING_THICK_ALARM: //85
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.EMPTYING_THICK_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.EMPTYING_THIN_ALARM: //86
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.EMPTYING_THIN_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ALARM_87: //87
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ALARM_87;
                        break;

                    case HARD_ALARM_DESCRIPTION.MODULE_DISCONNECTED: //88
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.MODULE_DISCONNECTED;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ALARM_64: //64
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ALARM_64;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ALARM_65: //65
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ALARM_65;
                        break;

                    case HARD_ALARM_DESCRIPTION.NUM_OF_RETRIES_EXCEEDED_PUMP_ALARM: //89
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NUM_OF_RETRIES_EXCEEDED_PUMP_ALARM;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ALARM_51: //51
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ALARM_51;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ALARM_54: //54
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ALARM_54;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ALARM_55: //55
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ALARM_55;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ALARM_56: //56
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ALARM_56;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ALARM_57: //57
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ALARM_57;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ALARM_59: //59
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ALARM_59;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ALARM_60: //60
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ALARM_60;
                        break;

                    case HARD_ALARM_DESCRIPTION.HARD_ALARM_62: //62
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HARD_ALARM_62;
                        break;

                    case HARD_ALARM_DESCRIPTION.SETUP_DIF_FROM_RECIPE_ALARM: //90
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SETUP_DIF_FROM_RECIPE_ALARM;
                        break;

                    // Descriptions with no case, HARD_ALARM_RESET among them, are still logged to
                    // the database with the default entry type after this file note.
                    default:
                        LogToFile.Instance.logALineToFile("Hardalarm description " + hardAlarm.AlarmDescription + " not in AlarmController.createLogToHardAlarm", true);
                        break;
                }

                LogEvent loe = null;
                // With a scale, the event uses the scale's own Id and current content. Without
                // one, it uses the alarm's ScaleId, 0 or below, and 0 kg.
                if (hardAlarm.ScaleId > 0)
                {
                    Scale s = (Scale)ScaleHolder.Instance.getScale(hardAlarm.ScaleId).EntityObject;
                    loe = new LogEvent(var, LOGEVENT_LOG_GROUP.HARD_ALARM, s.Id, ProgramInterpreter.Instance.getActiveProgramProcessNumber(), ProgramInterpreter.Instance.getActiveProgramLineNumber(), s.ActualContentKg);
                }
                else
                {
                    loe = new LogEvent(var, LOGEVENT_LOG_GROUP.HARD_ALARM, hardAlarm.ScaleId, ProgramInterpreter.Instance.getActiveProgramProcessNumber(), ProgramInterpreter.Instance.getActiveProgramLineNumber(), 0);
                }

                // The event time is the alarm's ActualTime, not the time this method runs.
                loe.DatoTid = hardAlarm.ActualTime;
                loe.Int1 = hardAlarm.Int1;
                loe.Int2 = hardAlarm.Int2;
                loe.Int3 = hardAlarm.Int3;
                loe.String1 = hardAlarm.String1;
                loe.String2 = hardAlarm.String2;

                // Only these seven Enum1 values are carried over; any other value leaves loe.Enum1
                // as LogEvent sets it.
                switch (hardAlarm.Enum1)
                {
                    case HARD_ALARM_DESCRIPTION_ENUM.BAD_COMMUNICATION:
                        loe.Enum1 = (LOGEVENT_ENUM_DESCRIPTION)CONST_TEXT_ALARM_LOG_PARAM.BAD_COMMUNICATION;
                        break;

                    case HARD_ALARM_DESCRIPTION_ENUM.COMMUNICATION_ERROR:
                        loe.Enum1 = (LOGEVENT_ENUM_DESCRIPTION)CONST_TEXT_ALARM_LOG_PARAM.COMMUNICATION_ERROR;
                        break;

                    case HARD_ALARM_DESCRIPTION_ENUM.SCALE_COMMUNICATION:
                        loe.Enum1 = (LOGEVENT_ENUM_DESCRIPTION)CONST_TEXT_ALARM_LOG_PARAM_SCALE.COMMUNICATION;
                        break;

                    case HARD_ALARM_DESCRIPTION_ENUM.SCALE_COMMUNICATION_TWO:
                        loe.Enum1 = (LOGEVENT_ENUM_DESCRIPTION)CONST_TEXT_ALARM_LOG_PARAM_SCALE.COMMUNICATION_TWO;
                        break;

                    case HARD_ALARM_DESCRIPTION_ENUM.COMUNICATION_FAILURE_FROM_PROGRAM_INTERPRETER:
                        loe.Enum1 = (LOGEVENT_ENUM_DESCRIPTION)CONST_TEXT_ALARM_LOG_PARAM_SCALE.COMUNICATION_FAILURE_FROM_PROGRAM_INTERPRETER;
                        break;

                    case HARD_ALARM_DESCRIPTION_ENUM.REACHED_TIME_LIMIT:
                        loe.Enum1 = (LOGEVENT_ENUM_DESCRIPTION)CONST_TEXT_ALARM_LOG_PARAM_SCALE.REACHED_TIME_LIMIT;
                        break;

                    case HARD_ALARM_DESCRIPTION_ENUM.EMPTYING_THICK_ALARM:
                        loe.Enum1 = (LOGEVENT_ENUM_DESCRIPTION)CONST_TEXT_ALARM_LOG_PARAM_EMPTYING.THICK;
                        break;
                }

                // The DB_ERROR check keeps a failing log write for a DB_ERROR alarm from raising
                // another DB_ERROR alarm.
                if (!LogEventHolder.Instance.insertLogEventDB(loe).Succeed)
                {
                    if (hardAlarm.AlarmDescription != HARD_ALARM_DESCRIPTION.DB_ERROR)
                    {
                        systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.GENERAL_ALARM, HARD_ALARM_DESCRIPTION.DB_ERROR, 0, HARD_ALARM_STATUS.AUTO_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                    }
                }
            }
            catch (Exception e)
            {
                // Logged and not passed on, so a failure here does not stop the caller's
                // announcements.
                LogToFile.Instance.logALineToFile(e.Message + " : " + e.StackTrace, false);
            }
        }

        /// <summary>
        /// Writes one database log event for a soft alarm. The alarm code picks the entry type; an
        /// unknown code keeps the default and is noted in the file log. Process and step numbers
        /// come from the soft alarm itself, not from ProgramInterpreter. A failed insert raises a
        /// hard alarm and ends the method through a caught exception.
        /// </summary>
        private void createLogToSoftAlarm(SoftAlarm softAlarm)
        {
            try
            {
                // Default entry type kept when the switch below has no case for the code.
                LOGEVENT_ENTRY_TYPE var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_missing_global.CANNOT_BE_NULL;
                switch (softAlarm.AlarmCode)
                {
                    case SOFT_ALARM_CODE.EAN_RS232_ERROR: //0
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.EAN_RS232_ERROR;
                        break;

                    case SOFT_ALARM_CODE.SC_EAN_STATUS_ERROR: //2
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SC_EAN_STATUS_ERROR;
                        break;

                    case SOFT_ALARM_CODE.SOFT_ALARM_BREAKDOWN_TIMEOUT: //7
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SOFT_ALARM_BREAKDOWN_TIMEOUT;
                        break;

                    case SOFT_ALARM_CODE.SC_RS232_ERROR: //1
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SC_RS232_ERROR;
                        break;

                    case SOFT_ALARM_CODE.SC_ALARM: //4
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SC_ALARM;
                        break;

                    case SOFT_ALARM_CODE.SC_ZERO_ERROR: //6
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SC_ZERO_ERROR;
                        break;

                    case SOFT_ALARM_CODE.SC_DRIFT_ERROR: //9
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SC_DRIFT_ERROR;
                        break;

                    case SOFT_ALARM_CODE.SC_JAM_ERROR: //5
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SC_JAM_ERROR;
                        break;

                    case SOFT_ALARM_CODE.SOFT_ALARM_MINIMUM: //3
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SOFT_ALARM_MINIMUM;
                        break;

                    case SOFT_ALARM_CODE.SOFT_ALARM_OVER_CURRENT: //8
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SOFT_ALARM_OVER_CURRENT;
                        break;

                    case SOFT_ALARM_CODE.SC_RS232_RECEIVER_ERROR: //10
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SC_RS232_RECEIVER_ERROR;
                        break;

                    case SOFT_ALARM_CODE.SC_WATCHDOG: //11
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SC_WATCHDOG;
                        break;

                    case SOFT_ALARM_CODE.AUTO_RESET_BY_SYSTEM: //26
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.AUTO_RESET_BY_SYSTEM;
                        break;

                    case SOFT_ALARM_CODE.LOW_COMMISSIONING_VALUE: //12
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.LOW_COMMISSIONING_VALUE;
                        break;

                    case SOFT_ALARM_CODE.HIGH_COMMISSIONING_VALUE: //13
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HIGH_COMMISSIONING_VALUE;
                        break;

                    case SOFT_ALARM_CODE.WRONG_COMMISSIONING_VALUE: //14
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.WRONG_COMMISSIONING_VALUE;
                        break;

                    case SOFT_ALARM_CODE.CONFIGURATION_ERROR: //15
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.CONFIGURATION_ERROR;
                        break;

                    case SOFT_ALARM_CODE.SETTING_PROGRAM_NOT_LOADED: //16
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.SETTING_PROGRAM_NOT_LOADED;
                        break;

                    case SOFT_ALARM_CODE.EAN_ERROR: //17
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.EAN_ERROR;
                        break;

                    case SOFT_ALARM_CODE.EAN_WRONG_CONTAINER: //18
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.EAN_WRONG_CONTAINER;
                        break;

                    case SOFT_ALARM_CODE.FLOW_FAILURE: //19
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.FLOW_FAILURE;
                        break;

                    case SOFT_ALARM_CODE.EAN_TIMEOUT: //20
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.EAN_TIMEOUT;
                        break;

                    case SOFT_ALARM_CODE.GO_LIGHT_OUT_OF_GROUP_ALARM: //21
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.GO_LIGHT_OUT_OF_GROUP_ALARM;
                        break;

                    case SOFT_ALARM_CODE.TOO_MANY_GO_LIGHTS_WAITED_TO_START: //22
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.TOO_MANY_GO_LIGHTS_WAITED_TO_START;
                        break;

                    // The two finish head and tail codes take their entry type from
                    // CONST_TEXT_ALARM_LOG_INT; the other cases use CONST_TEXT_ALARM_LOG.
                    case SOFT_ALARM_CODE.TOO_MANY_GO_LIGHTS_WAITED_TO_START_FINISH_HEAD: //24
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG_INT.TOO_MANY_GO_LIGHTS_WAITED_TO_START_FINISH_HEAD;
                        break;

                    case SOFT_ALARM_CODE.TOO_MANY_GO_LIGHT_WAITED_TO_START_FINISH_TAIL: //25
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG_INT.TOO_MANY_GO_LIGHT_WAITED_TO_START_FINISH_TAIL;
                        break;

                    case SOFT_ALARM_CODE.AUTO_RESET_BY_PROGRAMINTERPRETER: //27
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.AUTO_RESET_BY_PROGRAMINTERPRETER;
                        break;

                    case SOFT_ALARM_CODE.TITRA_CONNECTION_FAILED: //28
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.TITRA_CONNECTION_FAILED;
                        break;

                    case SOFT_ALARM_CODE.TITRA_INTERNAL_ERROR: //29
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.TITRA_INTERNAL_ERROR;
                        break;

                    case SOFT_ALARM_CODE.NODECHECKSUM_PROBLEM_ON_UI: //30
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NODECHECKSUM_PROBLEM_ON_UI;
                        break;

                    case SOFT_ALARM_CODE.NODECHECKSUM_PROBLEM_ON_DI: //31
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NODECHECKSUM_PROBLEM_ON_DI;
                        break;

                    case SOFT_ALARM_CODE.NODECHECKSUM_PROBLEM_ON_DO: //32
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NODECHECKSUM_PROBLEM_ON_DO;
                        break;

                    case SOFT_ALARM_CODE.HORN_ERROR: //33
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.HORN_ERROR;
                        break;

                    case SOFT_ALARM_CODE.NOT_USED_SOFT_ALARM_34: //34
                        var = (LOGEVENT_ENTRY_TYPE)CONST_TEXT_ALARM_LOG.NOT_USED_SOFT_ALARM_34;
                        break;

                    // Unknown codes are still logged to the database with the default entry type
                    // after this file note.
                    default:
                        LogToFile.Instance.logALineToFile("SoftAlarm dcode " + softAlarm.AlarmCode + " not in AlarmController.createLogToSoftAlarm", true);
                        break;
                }

                // Content in kg is read only when the alarm names a scale above 0.
                double actualContentKg = 0;
                if (softAlarm.ScaleId > 0)
                {
                    Scale scaleForAlarm = (Scale)ScaleHolder.Instance.getScale(softAlarm.ScaleId).EntityObject;
                    actualContentKg = scaleForAlarm.ActualContentKg;
                }

                // The event time is the soft alarm's AlarmTime, and Int1 to Int3 are copied from
                // the alarm.
                LogEvent loe = new LogEvent(var, LOGEVENT_LOG_GROUP.SOFT_ALARM, softAlarm.ScaleId, softAlarm.ProgramProcessNo, softAlarm.StepNo, actualContentKg);
                loe.DatoTid = softAlarm.AlarmTime;
                loe.Int1 = softAlarm.Int1;
                loe.Int2 = softAlarm.Int2;
                loe.Int3 = softAlarm.Int3;

                if (!LogEventHolder.Instance.insertLogEventDB(loe).Succeed)
                {
                    // On a failed insert the hard alarm raised has description SCALE_ALARM and
                    // type GENERAL_ALARM; there is no DB_ERROR test here.
                    Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.GENERAL_ALARM, HARD_ALARM_DESCRIPTION.SCALE_ALARM, 0,
                                                            HARD_ALARM_STATUS.AUTO_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                                                            0, 0, 0, 0, 0, 0, 0));
                    // Thrown only to leave the method; the catch below logs it and does not pass
                    // it on.
                    throw new DatabaseErrorException("insertLogEventDB failed");
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + " : " + e.StackTrace, false);
            }
        }

        /// <summary>
        /// Appends to msg, for each scale whose Id is not 0, the soft alarm output pair and returns
        /// the same msg without sending it. A scale counts as in alarm if a stored soft alarm names
        /// it or any stored soft alarm has ScaleId 0. Example: scales 1 and 2, one soft alarm on
        /// scale 2: scale 1 gets VIRTUAL_SCALE 1 and ELECTRONIC_SCALE 0, scale 2 gets
        /// ELECTRONIC_SCALE 1 and VIRTUAL_SCALE 0.
        /// </summary>
        private IOMsg addScalesSoftAlarmOuts(IOMsg msg)
        {
            try
            {
                lock (m_softAlarmLock)
                {

                    IODataMessage iodm;
                    bool somethingInAlarm = false;
                    ScaleList sl = (ScaleList)ScaleHolder.Instance.getAllScales().EntityObject;
                    foreach (Scale s in sl.List)
                    {
                        if (s.Id != 0)
                        {
                            // Reset for each scale so one scale's alarm state does not carry over
                            // to the next.
                            somethingInAlarm = false;
                            IDictionaryEnumerator enumerator = ((Hashtable)AlarmHolder.Instance.getAllSoftAlarms().EntityObject).GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                if (((SoftAlarm)enumerator.Value).ScaleId == s.Id || ((SoftAlarm)enumerator.Value).ScaleId == 0) // 0 for comtest
                                {
                                    somethingInAlarm = true;
                                    break;
                                }
                            }

                            if (somethingInAlarm)
                            {
                                iodm = new IODataMessage();
                                // Components are looked up by description key; a scale without
                                // this component gives null, the next line throws, and the catch
                                // logs and rethrows, so no message is returned.
                                ScaleComponents sc = (ScaleComponents)s.ScaleComponentsHT[SCALE_DESCRIPTION.ELECTRONIC_SCALE];
                                iodm.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                iodm.LogicalId = sc.FK_LogicIO_ID;
                                iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
                                // In both branches the output set to 1 is added before the one set
                                // to 0.
                                iodm.TheValue = 1; //NC
                                msg.addDataMessage(iodm);

                                iodm = new IODataMessage();
                                sc = (ScaleComponents)s.ScaleComponentsHT[SCALE_DESCRIPTION.VIRTUAL_SCALE];
                                iodm.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                iodm.LogicalId = sc.FK_LogicIO_ID;
                                iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
                                iodm.TheValue = 0; // NO
                                msg.addDataMessage(iodm);
                            }
                            else
                            {
                                iodm = new IODataMessage();
                                ScaleComponents sc = (ScaleComponents)s.ScaleComponentsHT[SCALE_DESCRIPTION.VIRTUAL_SCALE];
                                iodm.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                iodm.LogicalId = sc.FK_LogicIO_ID;
                                iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
                                iodm.TheValue = 1; // NC
                                msg.addDataMessage(iodm);

                                iodm = new IODataMessage();
                                sc = (ScaleComponents)s.ScaleComponentsHT[SCALE_DESCRIPTION.ELECTRONIC_SCALE];
                                iodm.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                iodm.LogicalId = sc.FK_LogicIO_ID;
                                iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
                                iodm.TheValue = 0; // NO
                                msg.addDataMessage(iodm);
                            }
                        }
                    }

                    return msg;
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + " : " + e.StackTrace, false);
                // Rethrown so Init, initCAN and initModule see the failure instead of sending a
                // half-built message.
                throw;
            }
        }

        /// <summary>
        /// Appends to msg, for each scale whose Id is not 0, the hard alarm output pair and returns
        /// the same msg without sending it. The alarm pair, HARD_ELECTRIC_RESET 1 and
        /// HARD_ELECTRIC_ACTIVE 0, is used only while the held alarm is AUTO_RESET and names this
        /// scale or scale 0; every other case, MANUEL_RESET included, gets the normal pair.
        /// Example: held AUTO_RESET alarm on scale 2: scale 2 gets the alarm pair, scale 1 the
        /// normal pair.
        /// </summary>
        private IOMsg addScaleHardAlarmOuts(IOMsg msg)
        {
            try
            {
                // Reads m_hardAlarm under the reset lock so a reset step cannot change it halfway
                // through the scales.
                lock (m_resetHardAlarmLock)
                {
                    IODataMessage iodm;
                    ScaleList sl = (ScaleList)ScaleHolder.Instance.getAllScales().EntityObject;
                    foreach (Scale s in sl.List)
                    {
                        if (s.Id != 0)
                        {
                            if (m_hardAlarm != null && m_hardAlarm.AlarmStatus == HARD_ALARM_STATUS.AUTO_RESET && (m_hardAlarm.ScaleId == s.Id || m_hardAlarm.ScaleId == 0))
                            {
                                iodm = new IODataMessage();
                                ScaleComponents sc = (ScaleComponents)s.ScaleComponentsHT[SCALE_DESCRIPTION.HARD_ELECTRIC_RESET];
                                iodm.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                iodm.LogicalId = sc.FK_LogicIO_ID;
                                iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
                                iodm.TheValue = 1; // NC
                                msg.addDataMessage(iodm);

                                iodm = new IODataMessage();
                                sc = (ScaleComponents)s.ScaleComponentsHT[SCALE_DESCRIPTION.HARD_ELECTRIC_ACTIVE];
                                iodm.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                iodm.LogicalId = sc.FK_LogicIO_ID;
                                iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
                                iodm.TheValue = 0; // NO
                                msg.addDataMessage(iodm);
                            }
                            else
                            {
                                iodm = new IODataMessage();
                                ScaleComponents sc = (ScaleComponents)s.ScaleComponentsHT[SCALE_DESCRIPTION.HARD_ELECTRIC_RESET];
                                iodm.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                iodm.LogicalId = sc.FK_LogicIO_ID;
                                iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
                                iodm.TheValue = 0; // NO
                                msg.addDataMessage(iodm);

                                iodm = new IODataMessage();
                                sc = (ScaleComponents)s.ScaleComponentsHT[SCALE_DESCRIPTION.HARD_ELECTRIC_ACTIVE];
                                iodm.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                iodm.LogicalId = sc.FK_LogicIO_ID;
                                iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
                                iodm.TheValue = 1; // NC
                                msg.addDataMessage(iodm);
                            }
                        }
                    }

                    return msg;
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + " : " + e.StackTrace, false);
                // Rethrown for the same reason as in addScalesSoftAlarmOuts.
                throw;
            }
        }

        /// <summary>
        /// Sets a scale's soft alarm pair to the alarm state, ELECTRONIC_SCALE 1 and VIRTUAL_SCALE
        /// 0, and sends it. With ScaleId 0 or below every scale whose Id is above 0 is switched,
        /// matching addScalesSoftAlarmOuts, where a ScaleId 0 alarm marks all scales. The
        /// executor's result is not checked, and exceptions are logged only, so systemSoftAlarm
        /// goes on announcing the alarm.
        /// </summary>
        private void firstSoftAlarmOnScaleActivate(SoftAlarm softAlarm)
        {
            LogToFile.Instance.logALineToFile("firstSoftAlarmOnScaleActivate", false);
            try
            {
                IOMsg msg = new IOMsg();
                msg.Id = UniqueIdCreater.Instance.getUniqueId();

                if (softAlarm.ScaleId > 0)
                {
                    Scale scaleForAlarm = (Scale)ScaleHolder.Instance.getScale(softAlarm.ScaleId).EntityObject;

                    ScaleComponents scaleComponents;
                    IODataMessage dataMessage;

                    scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.ELECTRONIC_SCALE];
                    dataMessage = new IODataMessage();
                    dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                    dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                    dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                    dataMessage.TheValue = 1; // NC
                    msg.addDataMessage(dataMessage);

                    scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.VIRTUAL_SCALE];
                    dataMessage = new IODataMessage();
                    dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                    dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                    dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                    dataMessage.TheValue = 0; // NO
                    msg.addDataMessage(dataMessage);
                }
                else
                {
                    LogToFile.Instance.logALineToFile("No scale Id on soft alarm", false);
                    Hashtable scales = (Hashtable)ScaleHolder.Instance.getAllScalesHT().EntityObject;
                    IDictionaryEnumerator enumerator = scales.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        Scale scaleForAlarm = (Scale)enumerator.Value;
                        if (scaleForAlarm.Id > 0)
                        {
                            ScaleComponents scaleComponents;
                            IODataMessage dataMessage;

                            scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.ELECTRONIC_SCALE];
                            dataMessage = new IODataMessage();
                            dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                            dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                            dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                            dataMessage.TheValue = 1; // NC
                            msg.addDataMessage(dataMessage);

                            scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.VIRTUAL_SCALE];
                            dataMessage = new IODataMessage();
                            dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                            dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                            dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                            dataMessage.TheValue = 0; // NO
                            msg.addDataMessage(dataMessage);
                        }
                    }
                }

                ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + " : " + e.StackTrace, false);
            }
        }

        /// <summary>
        /// Sets a scale's soft alarm pair back to normal, ELECTRONIC_SCALE 0 and VIRTUAL_SCALE 1,
        /// and sends it. When the deleted alarm had no scale, other scales may still have their own
        /// alarms, so instead of clearing every scale the pairs of all scales are worked out again
        /// from the alarms still stored and sent in a separate message.
        /// </summary>
        private void lastSoftAlarmOnScaleReset(SoftAlarm softAlarm)
        {
            LogToFile.Instance.logALineToFile("lastSoftAlarmOnScaleReset", false);
            try
            {
                IOMsg msg = new IOMsg();
                msg.Id = UniqueIdCreater.Instance.getUniqueId();

                if (softAlarm.ScaleId > 0)
                {
                    Scale scaleForAlarm = (Scale)ScaleHolder.Instance.getScale(softAlarm.ScaleId).EntityObject;

                    ScaleComponents scaleComponents;
                    IODataMessage dataMessage;

                    scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.ELECTRONIC_SCALE];
                    dataMessage = new IODataMessage();
                    dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                    dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                    dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                    dataMessage.TheValue = 0; // NO
                    msg.addDataMessage(dataMessage);

                    scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.VIRTUAL_SCALE];
                    dataMessage = new IODataMessage();
                    dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                    dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                    dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                    dataMessage.TheValue = 1; // NC
                    msg.addDataMessage(dataMessage);
                }
                else
                {
                    LogToFile.Instance.logALineToFile("No scale Id on soft alarm", false);

                    IOMsg msg1 = new IOMsg();
                    msg1.Id = UniqueIdCreater.Instance.getUniqueId();
                    msg1 = addScalesSoftAlarmOuts(msg1);

                    // A failed send throws, which the catch logs; the empty msg below is then not
                    // sent.
                    if (!ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg1))
                        throw new Exception("Set Alarmouts failed");
                }

                ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + " : " + e.StackTrace, false);
            }
        }

        /// <summary>
        /// Switches the hard alarm pair of one scale, or of every scale with Id above 0, to the
        /// normal state: HARD_ELECTRIC_RESET 0 and HARD_ELECTRIC_ACTIVE 1. The scale is the one
        /// active in ProgramInterpreter, not the alarm's ScaleId. Used at the AUTO_RESET step of
        /// systemResetHardAlarm. A failed send is logged with the scale id and not passed on.
        /// </summary>
        private void switchAlarmOutsOnScaleToNC()
        {
            try
            {
                int scaleId = ProgramInterpreter.Instance.getActiveScaleId();
                IOMsg msg = new IOMsg();
                msg.Id = UniqueIdCreater.Instance.getUniqueId();

                if (scaleId > 0)
                {
                    Scale scaleForAlarm = (Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject;

                    ScaleComponents scaleComponents;
                    IODataMessage dataMessage;

                    scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.HARD_ELECTRIC_RESET];
                    dataMessage = new IODataMessage();
                    dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                    dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                    dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                    dataMessage.TheValue = 0; // NO
                    msg.addDataMessage(dataMessage);

                    scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.HARD_ELECTRIC_ACTIVE];
                    dataMessage = new IODataMessage();
                    dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                    dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                    dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                    dataMessage.TheValue = 1; // NC
                    msg.addDataMessage(dataMessage);
                }
                else
                {
                    IDictionaryEnumerator enumerator = ((Hashtable)ScaleHolder.Instance.getAllScalesHT().EntityObject).GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        Scale scaleForAlarm = (Scale)enumerator.Value;
                        if (scaleForAlarm.Id > 0)
                        {
                            ScaleComponents scaleComponents;
                            IODataMessage dataMessage;

                            scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.HARD_ELECTRIC_RESET];
                            dataMessage = new IODataMessage();
                            dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                            dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                            dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                            dataMessage.TheValue = 0; // NO
                            msg.addDataMessage(dataMessage);

                            scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.HARD_ELECTRIC_ACTIVE];
                            dataMessage = new IODataMessage();
                            dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                            dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                            dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                            dataMessage.TheValue = 1; // NC
                            msg.addDataMessage(dataMessage);
                        }
                    }
                }

                // Failure is only logged; the reset step that called this still reports success.
                if (!ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg))
                {
                    LogToFile.Instance.logALineToFile("Error changing NO-NC on scale " + scaleId, false);
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + " : " + e.StackTrace, false);
            }
        }

        /// <summary>
        /// Thread body started by systemHardAlarm. Builds one message with the alarm pair for the
        /// alarm's scale or for all scales, then switches off activated outputs by a rule chosen
        /// from the alarm's description, adds mill and feedhopper fill and empty outputs, and sends
        /// it all in one call. Runs under m_stopEquipmentLock, so two alarms raised close together
        /// switch off one after the other.
        /// </summary>
        private void stopEquipment()
        {
            try
            {
                lock (m_stopEquipmentLock)
                {

                    // The field is read once so every step below uses the same alarm even if
                    // another call replaces m_hardAlarm meanwhile.
                    HardAlarm hardAlarm = m_hardAlarm;
                    LogToFile.Instance.logALineToFile("start - stopEquipment", false);

                    IOMsg msg = new IOMsg();
                    msg.Id = UniqueIdCreater.Instance.getUniqueId();
                    // Alarm pair HARD_ELECTRIC_RESET 1 and HARD_ELECTRIC_ACTIVE 0, for the alarm's
                    // scale or, with ScaleId 0 or below, for each scale above 0.
                    if (hardAlarm.ScaleId > 0)
                    {
                        Scale scaleForAlarm = (Scale)ScaleHolder.Instance.getScale(hardAlarm.ScaleId).EntityObject;

                        ScaleComponents scaleComponents;
                        IODataMessage dataMessage;

                        scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.HARD_ELECTRIC_RESET];
                        dataMessage = new IODataMessage();
                        dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                        dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                        dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                        dataMessage.TheValue = 1; // NC
                        msg.addDataMessage(dataMessage);

                        scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.HARD_ELECTRIC_ACTIVE];
                        dataMessage = new IODataMessage();
                        dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                        dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                        dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                        dataMessage.TheValue = 0; // NO
                        msg.addDataMessage(dataMessage);
                    }
                    else
                    {
                        IDictionaryEnumerator enumerator = ((Hashtable)ScaleHolder.Instance.getAllScalesHT().EntityObject).GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            Scale scaleForAlarm = (Scale)enumerator.Value;
                            if (scaleForAlarm.Id > 0)
                            {
                                ScaleComponents scaleComponents;
                                IODataMessage dataMessage;

                                scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.HARD_ELECTRIC_RESET];
                                dataMessage = new IODataMessage();
                                dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                                dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                                dataMessage.TheValue = 1; // NC
                                msg.addDataMessage(dataMessage);

                                scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.HARD_ELECTRIC_ACTIVE];
                                dataMessage = new IODataMessage();
                                dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                                dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                                dataMessage.TheValue = 0; // NO
                                msg.addDataMessage(dataMessage);
                            }
                        }
                    }

                    // Collects messages for nodes above 1000 in the NODE_ERROR and
                    // CANBUS_SHORT_CIRCUIT branches. They are appended to msg only after the node
                    // filter further down, so that filter never removes them.
                    IOMsg messages = new IOMsg();
                    messages.Id = UniqueIdCreater.Instance.getUniqueId();

                    // Ordinary path: every alarm except NODE_ERROR and CANBUS_SHORT_CIRCUIT with
                    // Int1 99. A CANBUS_SHORT_CIRCUIT with any other Int1 comes here too.
                    if (hardAlarm.AlarmDescription != HARD_ALARM_DESCRIPTION.NODE_ERROR &&
                        (hardAlarm.AlarmDescription != HARD_ALARM_DESCRIPTION.CANBUS_SHORT_CIRCUIT || hardAlarm.Int1 != 99))
                    {
                        IDictionaryEnumerator enumerator = EntityUpdater.Instance.ActivatedIOs.GetEnumerator();
                        LogicIO logicIO = null;
                        bool keepOn;
                        while (enumerator.MoveNext())
                        {
                            keepOn = false;
                            logicIO = (LogicIO)enumerator.Value;
                            // The alarm type picks which keep-on table is checked. A type with no
                            // case keeps nothing on.
                            switch (hardAlarm.AlarmType)
                            {
                                case HARD_ALARM_TYPE.GENERAL_ALARM:
                                    if (m_alarmOuts.ContainsKey(logicIO.LogicId))
                                    {
                                        keepOn = true;
                                    }
                                    break;

                                case HARD_ALARM_TYPE.STOP:
                                    if (m_stopAlarmKeepOn.ContainsKey(logicIO.LogicId))
                                    {
                                        keepOn = true;
                                    }
                                    break;

                                case HARD_ALARM_TYPE.OPERATOR:
                                    if (m_operatorAlarmKeepOn.ContainsKey(logicIO.LogicId))
                                    {
                                        keepOn = true;
                                    }
                                    break;

                                case HARD_ALARM_TYPE.SCALE_ALARM:
                                    if (m_scaleAlarmKeepOn.ContainsKey(logicIO.LogicId))
                                    {
                                        keepOn = true;
                                    }
                                    break;
                            }

                            // Checks run in order: keep-on table, remotely activated equipment,
                            // then mill outputs. The first that matches leaves the output on.
                            if (keepOn)
                            {
                                LogToFile.Instance.logALineToFile("Logical Id : " + logicIO.LogicId + " will not be turned off", false);
                            }
                            else if (hardAlarm.AlarmDescription != HARD_ALARM_DESCRIPTION.CANBUS_SHORT_CIRCUIT
                                && EntityUpdater.Instance.RemoteActivatedEquipment.ContainsKey(logicIO.LogicId))
                            {
                                // Remotely activated equipment is spared for every alarm except
                                // CANBUS_SHORT_CIRCUIT, which switches it off too.
                                LogToFile.Instance.logALineToFile("Logical Id : " + logicIO.LogicId + " will not be turned off for hardalarm", true);
                            }
                            else if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.MILL
                                && !AlarmHolder.Instance.stopAllMillEquipmentAtHardAlarm(hardAlarm)
                                && m_millPlantOuts.ContainsKey(logicIO.LogicId))
                            {
                                // On MILL plants, outputs in m_millPlantOuts stay on when
                                // AlarmHolder says this alarm does not stop all mill equipment.
                                LogToFile.Instance.logALineToFile("Logical Id : " + logicIO.LogicId + " will not be turned off on millplant", false);
                            }
                            else
                            {
                                // Level exits are set to 0 and pulse exits are triggered with 0;
                                // an exit of any other type gets no message.
                                IODataMessage dataMessage;
                                dataMessage = new IODataMessage();
                                dataMessage.LogicalId = logicIO.LogicId;
                                dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                                dataMessage.TheValue = 0;

                                switch (dataMessage.ExitType)
                                {
                                    case PHYSICIO_EXIT_TYPE.LEVEL_EXIT:
                                        dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                        msg.addDataMessage(dataMessage);
                                        break;

                                    case PHYSICIO_EXIT_TYPE.PULSE_EXIT:
                                        dataMessage.IoMessageType = IO_MESSAGE_TYPE.TRIG_ACTUATOR_VALUE;
                                        msg.addDataMessage(dataMessage);
                                        break;
                                }
                            }
                        }
                    }
                    else if (hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.NODE_ERROR)
                    {
                        // NODE_ERROR path: the ordinary switch-off is skipped. The I/O service is
                        // initialised again and waits 1500 ms, except on PORTABLE_MILL plants or
                        // with the simulator. The scales are then polled again.
                        LogToFile.Instance.logALineToFile(DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond + "\tNODE ERROR -> init IOSA", false);
                        if (ProcessControllerHolder.Instance.ThisMachine.PlantType != PLANT_TYPE.PORTABLE_MILL &&
                            !ExecuteIOMsg.Instance.UseSim)
                        {
                            IOServiceAgent.Instance.INIT();
                            Thread.Sleep(1500);
                        }

                        //Recheck the scales to avoid wrong readings
                        EntityUpdater.Instance.repollScales();

                        //Clear all move and activate commands
                        IDictionaryEnumerator enumerator = EntityUpdater.Instance.ActivatedIOs.GetEnumerator();
                        // m carries only logical id and value 0 for each activated IO and goes to
                        // IOMessageHandler, not to the executor, so the logical state is cleared
                        // without a physical command for it.
                        IOMsg m = new IOMsg();
                        m.Id = UniqueIdCreater.Instance.getUniqueId();
                        
                        while (enumerator.MoveNext())
                        {
                            IODataMessage iodm = new IODataMessage();
                            iodm.LogicalId = ((LogicIO)enumerator.Value).LogicId;
                            iodm.TheValue = 0;
                            m.addDataMessage(iodm);

                            iodm = new IODataMessage();
                            iodm.LogicalId = ((LogicIO)enumerator.Value).LogicId;
                            iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
                            iodm.TheValue = 0;

                            switch (iodm.ExitType)
                            {
                                case PHYSICIO_EXIT_TYPE.LEVEL_EXIT:
                                    iodm.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                    break;
                                case PHYSICIO_EXIT_TYPE.PULSE_EXIT:
                                    iodm.IoMessageType = IO_MESSAGE_TYPE.TRIG_ACTUATOR_VALUE;
                                    break;
                            }

                            // Of the physical switch-off messages, only those for nodes above 1000
                            // are kept, in messages, and sent with msg at the end.
                            if (iodm.Node > 1000)
                            {
                                messages.addDataMessage(iodm);
                            }
                        }

                        IOMessageHandler.Instance.logicalUnitChanged(m);
                        // The soft alarm pairs of all scales are added to msg after the alarm pair
                        // built at the top.
                        addScalesSoftAlarmOuts(msg);

                        // When the check on inverted modules returns true, balancing factor and
                        // mode are set up again and all inputs are initialised.
                        if (LogicalToPhysicalHolder.Instance.checkActiveInvertedModules(true, 0))
                        {
                            TaskScheduler.Instance.initBalancingFactorAndMode();
                            InModeController_BW.Instance.initAllIn();
                        }
                    }
                    else if (hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.CANBUS_SHORT_CIRCUIT)
                    {
                        // Reached only for CANBUS_SHORT_CIRCUIT with Int1 99, since other
                        // CANBUS_SHORT_CIRCUIT alarms take the ordinary path. Same clearing as the
                        // NODE_ERROR branch, without initialising the I/O service or polling the
                        // scales again.
                        IDictionaryEnumerator enumerator = EntityUpdater.Instance.ActivatedIOs.GetEnumerator();
                        IOMsg m = new IOMsg();
                        m.Id = UniqueIdCreater.Instance.getUniqueId();
                        
                        while (enumerator.MoveNext())
                        {
                            IODataMessage iodm = new IODataMessage();
                            iodm.LogicalId = ((LogicIO)enumerator.Value).LogicId;
                            iodm.TheValue = 0;
                            m.addDataMessage(iodm);

                            iodm = new IODataMessage();
                            iodm.LogicalId = ((LogicIO)enumerator.Value).LogicId;
                            iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
                            iodm.TheValue = 0;

                            switch (iodm.ExitType)
                            {
                                case PHYSICIO_EXIT_TYPE.LEVEL_EXIT:
                                    iodm.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                    break;
                                case PHYSICIO_EXIT_TYPE.PULSE_EXIT:
                                    iodm.IoMessageType = IO_MESSAGE_TYPE.TRIG_ACTUATOR_VALUE;
                                    break;
                            }

                            if (iodm.Node > 1000)
                            {
                                messages.addDataMessage(iodm);
                            }
                        }

                        IOMessageHandler.Instance.logicalUnitChanged(m);

                        if (hardAlarm.Int1 == 99)
                        {
                            // Removes the alarm pair added at the top, so only mill or feedhopper
                            // outputs and the node above 1000 messages are sent.
                            msg.MessagesAL.Clear();
                        }
                    }

                    LogToFile.Instance.logALineToFile("Stop equipment on CAN - hardalarm", false);

                    // For the two CAN media alarms, only messages for nodes below 1000 are kept.
                    // Example: messages for nodes 5, 1000 and 1200 leave only node 5. The list is
                    // copied first because it cannot be changed while it is walked.
                    if (hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.CANBUS_MEDIA_BAD || hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.CANBUS_MEDIA_NOT_READY)
                    {
                        ArrayList iodms = (ArrayList)msg.MessagesAL.Clone();
                        msg.MessagesAL.Clear();
                        foreach (IODataMessage iodm in iodms)
                        {
                            if (iodm.Node < 1000)
                            {
                                msg.addDataMessage(iodm);
                            }
                        }
                    }

                    // On MILL and FEEDHOPPER plants the fill, empty and ZUTROWSKI outputs of every
                    // scale are set to 0. These go in after the node filter, so they are sent for
                    // media alarms too.
                    if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.MILL || ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.FEEDHOPPER)
                    {
                        IDictionaryEnumerator enumerator = ((Hashtable)ScaleHolder.Instance.getAllScalesHT().EntityObject).GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            Scale scaleForAlarm = (Scale)enumerator.Value;
                            try
                            {
                                // A scale missing one of the three components throws; the catch
                                // around each scale skips the rest of that scale only and goes on
                                // with the next.
                                if (scaleForAlarm.Id > 0) //To avoid the comtest scale
                                {
                                    ScaleComponents scaleComponents;
                                    IODataMessage dataMessage;

                                    scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.FILL];
                                    dataMessage = new IODataMessage();
                                    dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                    dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                                    dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                                    dataMessage.TheValue = 0;
                                    msg.addDataMessage(dataMessage);

                                    scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.EMPTY];
                                    dataMessage = new IODataMessage();
                                    dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                    dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                                    dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                                    dataMessage.TheValue = 0;
                                    msg.addDataMessage(dataMessage);

                                    scaleComponents = (ScaleComponents)scaleForAlarm.ScaleComponentsHT[SCALE_DESCRIPTION.ZUTROWSKI];
                                    dataMessage = new IODataMessage();
                                    dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                    dataMessage.LogicalId = scaleComponents.FK_LogicIO_ID;
                                    dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                                    dataMessage.TheValue = 0;
                                    msg.addDataMessage(dataMessage);
                                }
                            }
                            catch (Exception)
                            { }
                        }
                    }

                    // Messages for nodes above 1000 from the NODE_ERROR and CANBUS branches are
                    // appended last.
                    foreach (IODataMessage iodm in messages.MessagesAL)
                    {
                        msg.addDataMessage(iodm);
                    }

                    // A failed send is logged only; the GUI is still told about the agitator
                    // below.
                    if (!ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg))
                    {
                        LogToFile.Instance.logALineToFile("ExecuteIOMsg." + "ExecuteIOMsg" + ".Instance.executeHardAlarmIOMsg() returned false !!!", false);
                    }

                    ProgramInterpreter.Instance.informGuiAboutAgitator();

                }
            }
            catch (Exception e)
            {
                // Logged and not passed on, because no caller waits on this thread.
                LogToFile.Instance.logALineToFile(e.Message + " : " + e.StackTrace, false);
            }
        }

        /// <summary>
        /// Switches off every activated output apart from a few kept on, and sends all in one
        /// message under m_stopEquipmentLock. Kept on are the ten listed logic IDs, outputs in
        /// m_alarmOuts, remotely activated equipment, and on MILL plants, when
        /// calledFromAllocationController is true, IDs from 14001 to 14199. That range includes
        /// 14100, unlike m_millPlantOuts. Each switch-off message is also written to a separate
        /// log.
        /// </summary>
        public void stopAllFromLocaleActivatedEquipment(bool calledFromAllocationController)
        {
            try
            {
                lock (m_stopEquipmentLock)
                {
                    LogToFile.Instance.logALineToFile("start - stopAllFromLocaleActivatedEquipment", false);

                    IOMsg m = new IOMsg();
                    m.Id = UniqueIdCreater.Instance.getUniqueId();

                    IDictionaryEnumerator enumerator = EntityUpdater.Instance.ActivatedIOs.GetEnumerator();
                    LogicIO logicIO = null;

                    while (enumerator.MoveNext())
                    {
                        logicIO = (LogicIO)enumerator.Value;

                        // These ten logic IDs are left untouched before any other rule is checked.
                        if (logicIO.LogicId != 13001 && logicIO.LogicId != 13002
                            && logicIO.LogicId != 13101 && logicIO.LogicId != 13102
                            && logicIO.LogicId != 13201 && logicIO.LogicId != 13202
                            && logicIO.LogicId != 13301 && logicIO.LogicId != 13302
                            && logicIO.LogicId != 13401 && logicIO.LogicId != 13402
                            )
                        {

                            // Rule order: alarm outputs, mill range, remote equipment; the first
                            // match keeps the output on.
                            if (m_alarmOuts.ContainsKey(logicIO.LogicId))
                            {
                                LogToFile.Instance.logALineToFile("Logical Id : " + logicIO.LogicId + " will not be turned off", false);
                            }
                            else if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.MILL &&
                                calledFromAllocationController != false &&
                                logicIO.LogicId > 14000 && logicIO.LogicId < 14200)
                            {
                                LogToFile.Instance.logALineToFile("Logical Id : " + logicIO.LogicId + " will not be turned off", false);
                            }
                            else if (EntityUpdater.Instance.RemoteActivatedEquipment.ContainsKey(logicIO.LogicId))
                            {
                                LogToFile.Instance.logALineToDecompFile("Logical Id : " + logicIO.LogicId + " will not be turned off for hardalarm", true);
                            }
                            else
                            {

                                IODataMessage dataMessage;
                                dataMessage = new IODataMessage();
                                dataMessage.LogicalId = logicIO.LogicId;
                                dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                                dataMessage.TheValue = 0;

                                // Level exits are set and pulse exits triggered; other exit types
                                // get no message, as in stopEquipment.
                                switch (dataMessage.ExitType)
                                {
                                    case PHYSICIO_EXIT_TYPE.LEVEL_EXIT:
                                        dataMessage.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                                        m.addDataMessage(dataMessage);
                                        break;

                                    case PHYSICIO_EXIT_TYPE.PULSE_EXIT:
                                        dataMessage.IoMessageType = IO_MESSAGE_TYPE.TRIG_ACTUATOR_VALUE;
                                        m.addDataMessage(dataMessage);
                                        break;
                                }
                            }
                        }
                    }

                    LogToFile.Instance.logALineToFile("Stop equipment on CAN - hardalarm", false);

                    // Each message's logical, physical and node data are written to the separate
                    // log, flushed after each message.
                    foreach (IODataMessage iodm in m.MessagesAL)
                    {
                        LogToFile.Instance.logALineToDecompFile("Shut down because of allocation not allowed", false);
                        LogToFile.Instance.logALineToDecompFile("LogicalId  :" + iodm.LogicalId, false);
                        LogToFile.Instance.logALineToDecompFile("PhysicalId :" + iodm.PhysicalId, false);
                        LogToFile.Instance.logALineToDecompFile("Node :" + iodm.Node, false);
                        LogToFile.Instance.logALineToDecompFile("Value :" + iodm.TheValue, false);
                        LogToFile.Instance.logALineToDecompFile("IO_MESSAGE_TYPE : " + iodm.IoMessageType, false);
                        LogToFile.Instance.logALineToDecompFile("****************************", false);
                        LogToFile.Instance.flushDecompLog();
                    }

                    // A failed send is logged only.
                    if (!ExecuteIOMsg.Instance.executeHardAlarmIOMsg(m))
                    {
                        LogToFile.Instance.logALineToFile("ExecuteIOMsg." + "ExecuteIOMsg" + ".Instance.executeHardAlarmIOMsg() returned false !!!", false);
                    }
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + " : " + e.StackTrace, false);
            }
        }

        //Use only at HardAlarmm !
        public void stopAllPumps()
        {
            // Sets the WATER and CHEMICAL outputs of scales 1 to 5 to 0 in one message. Remotely
            // activated outputs are skipped, tested on the logical id before the physical lookup,
            // and only outputs on nodes below 1000 are included. An exception inside the loop
            // skips the send, so nothing collected so far goes out.
            try
            {
                LogToFile.Instance.logALineToFile("stopAllPumps", true);
                IOMsg msg = new IOMsg();
                msg.Id = UniqueIdCreater.Instance.getUniqueId();

                // Scale ids 1 to 5 are fixed in the loop bounds rather than read from ScaleHolder.
                for (int i = 1; i <= 5; i++)
                {
                    Scale s = (Scale)ScaleHolder.Instance.getScale(i).EntityObject;
                    IODataMessage IODM = new IODataMessage();
                    IODM.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                    IODM.LogicalId = ((ScaleComponents)s.ScaleComponentsHT[SCALE_DESCRIPTION.WATER]).FK_LogicIO_ID;

                    if (!EntityUpdater.Instance.RemoteActivatedEquipment.ContainsKey(IODM.LogicalId))
                    {
                        IODM = LogicalToPhysicalHolder.Instance.getPhysicalId(IODM);
                        IODM.TheValue = 0;
                        if (IODM.Node < 1000)
                        {
                            msg.addDataMessage(IODM);
                        }
                    }

                    IODM = new IODataMessage();
                    IODM.IoMessageType = IO_MESSAGE_TYPE.SET_ACTUATOR_VALUE;
                    IODM.LogicalId = ((ScaleComponents)s.ScaleComponentsHT[SCALE_DESCRIPTION.CHEMICAL]).FK_LogicIO_ID;

                    if (!EntityUpdater.Instance.RemoteActivatedEquipment.ContainsKey(IODM.LogicalId))
                    {
                        IODM = LogicalToPhysicalHolder.Instance.getPhysicalId(IODM);
                        IODM.TheValue = 0;
                        if (IODM.Node < 1000)
                        {
                            msg.addDataMessage(IODM);
                        }
                    }
                }

                // A failed send is logged only.
                if (!ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg))
                {
                    LogToFile.Instance.logALineToFile("stopAllPumps failed", true);
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
        }

        /// <summary>
        /// Restarts I/O after a CAN or node fault. Queued node ids are dropped, the I/O service is
        /// initialised again with a 1500 ms wait except on PORTABLE_MILL plants or with the
        /// simulator, scales are polled again, the logical state of every activated IO is cleared,
        /// and then all scale alarm pairs are sent from the current alarms. Errors are logged and
        /// not passed on.
        /// </summary>
        public void initCAN()
        {
            try
            {
                LogToFile.Instance.logALineToFile(DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond + "\tNODE ERROR -> init IOSA", false);
                // Drops any queued node ids by giving the field a new list.
                m_nodesToBeInitAtReset = new ArrayList();
                if (ProcessControllerHolder.Instance.ThisMachine.PlantType != PLANT_TYPE.PORTABLE_MILL &&
                    !ExecuteIOMsg.Instance.UseSim)
                {
                    IOServiceAgent.Instance.INIT();
                    Thread.Sleep(1500);
                }

                //Recheck the scales to avoid wrong readings
                EntityUpdater.Instance.repollScales();

                //Clear all move and activate commands
                IDictionaryEnumerator enumerator = EntityUpdater.Instance.ActivatedIOs.GetEnumerator();
                IOMsg m = new IOMsg();
                m.Id = UniqueIdCreater.Instance.getUniqueId();
                IODataMessage iodm;
                while (enumerator.MoveNext())
                {
                    iodm = new IODataMessage();
                    iodm.LogicalId = ((LogicIO)enumerator.Value).LogicId;
                    iodm.TheValue = 0;
                    m.addDataMessage(iodm);
                }

                // As in stopEquipment, this goes only to IOMessageHandler and sends no physical
                // commands.
                IOMessageHandler.Instance.logicalUnitChanged(m);

                IOMsg msg = new IOMsg();
                msg.Id = UniqueIdCreater.Instance.getUniqueId();
                // Soft pairs are added before hard pairs here, the reverse of Init; both are
                // worked out from the alarms stored at this moment.
                addScalesSoftAlarmOuts(msg);
                addScaleHardAlarmOuts(msg);

                LogToFile.Instance.logALineToFile("*******************************************************\n½Reset alarmouts !", false);
                // A failed send throws, so the inverted module check below is skipped and the
                // catch logs it.
                if (!ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg))
                    throw new Exception("Active alarmouts failed");

                LogToFile.Instance.logALineToFile("Init Can done", false);

                // When the check on inverted modules returns true, balancing factor and mode are
                // set up again and all inputs are initialised.
                if (LogicalToPhysicalHolder.Instance.checkActiveInvertedModules(true, 0))
                {
                    TaskScheduler.Instance.initBalancingFactorAndMode();
                    InModeController_BW.Instance.initAllIn();
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + " : " + e.StackTrace, false);
            }
        }

        /// <summary>
        /// Sends an INIT command to one node, then resends all scale alarm pairs if any logic IO in
        /// m_alarmOuts sits on a physical IO of that module, so the outputs on that module match
        /// the current alarms again. A failed INIT or resend throws into the catch, which logs it
        /// and does not pass it on.
        /// </summary>
        public void initModule(int moduleId)
        {
            try
            {
                IOMsg msg = new IOMsg();
                msg.Id = UniqueIdCreater.Instance.getUniqueId();
                IODataMessage iodm = new IODataMessage();
                // The INIT message addresses the node directly with physical id 1; no
                // logical-to-physical lookup is done.
                iodm.IoMessageType = IO_MESSAGE_TYPE.INIT;
                iodm.Node = moduleId;
                iodm.PhysicalId = 1;
                msg.addDataMessage(iodm);

                if (!ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg))
                    throw new Exception("Init module failed : nodeId " + moduleId);

                //Set alarmouts
                bool isActive = false;
                // The first alarm output found on this module is enough to resend every pair.
                IDictionaryEnumerator e = m_alarmOuts.GetEnumerator();
                while (e.MoveNext())
                {
                    LogicIO lo = (LogicIO)e.Value;
                    if (LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(lo.FK_PhysicIO_tID).Succeed &&
                        ((PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(lo.FK_PhysicIO_tID).EntityObject).FK_IOModule_ID == moduleId)
                    {
                        isActive = true;
                        break;
                    }
                }

                if (isActive)
                {
                    isActive = false;
                    IOMsg hardAlarmIOMsg = new IOMsg();
                    hardAlarmIOMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                    addScaleHardAlarmOuts(hardAlarmIOMsg);
                    // Hard pairs first, then soft pairs, the same order as Init.
                    addScalesSoftAlarmOuts(hardAlarmIOMsg);

                    if (!ExecuteIOMsg.Instance.executeHardAlarmIOMsg(hardAlarmIOMsg))
                        throw new Exception("Set Alarmouts failed");
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + " : " + e.StackTrace, false);
            }
        }

        // will check to see if alarm should be forwarded to a specific computer.  Asynchronous communication.
        // calledFromPcid: The alarm is set on which PC ?
        public void sendAlarmSMS(int calledFromPcid, long alarmId, Object alarmObj)
        {
            string alarmText = "";

            try
            {
                // A missing SMS_GATEWAY_PCID setting throws into the outer catch, so no SMS is
                // sent or forwarded and only the log records it.
                Result sysSet = SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.SMS_GATEWAY_PCID);

                if (!sysSet.Succeed)
                {
                    throw new Exception("Missing systemsetting LIQUID_SYSTEM_SETTINGS.SMS_GATEWAY_PCID");
                }

                SystemSettings sysSetting = (SystemSettings)sysSet.EntityObject;

                // read the pcid this sms gateway is installed on.  0 means check's me.
                int systemSettingPcid = sysSetting.Value1;

                // so, if the alarm is set on this PC
                if (ProcessControllerHolder.Instance.ThisMachine.Id == systemSettingPcid || systemSettingPcid == 0)
                {
                    // Example: setting value 3 and this machine's id 3, or setting value 0, send
                    // from here; on machine 5 with setting value 3 the alarm is forwarded to
                    // machine 3, which runs this same method.
                    if (alarmObj is HardAlarm)
                    {
                        alarmText = getLanguageMessageIncludingParameters(((HardAlarm)alarmObj).AlarmDescription.ToString(), alarmObj);
                    }
                    ServiceAgents.SmsServiceAgent.Instance.sendAlarmSms(calledFromPcid, alarmId, alarmText);

                }
                // else it will just foward the alarm to the process controller which has the sms gateway installed.
                else
                {
                    try
                    {
                        // The alarm object itself is forwarded, so the receiving machine builds
                        // the text. A failed forward is logged and not passed on.
                        PDBServiceAgent.Instance.sendMsg(new RemoteSendAlarmSMS(calledFromPcid, alarmId, alarmObj),
                                                           systemSettingPcid);
                    }
                    catch (Exception e)
                    {
                        LogToFile.Instance.logALineToFile(e.Message, false);
                        LogToFile.Instance.logALineToFile(e.StackTrace, false);
                    }
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
        }

        /// <summary>
        /// Builds alarm text in the admin user's language. The alarm's enum name is split on
        /// underscores, and each part starting with a lower-case letter is a parameter name, which
        /// is also a property name of the alarm. The translated text must hold one '#' per
        /// parameter. Each '#' is replaced in order by the parameter's name, and then each name is
        /// replaced by the property's value read by reflection. Example: a name A_B_int1 with text
        /// 'Node #' gives 'Node int1', then 'Node 7' when Int1 is 7. A null name gives an empty
        /// string.
        /// </summary>
        public string getLanguageMessageIncludingParameters(string stringToTranslate, Object alarmObj)
        {
            string result = "";
            string text = "";
            // parameterQueue is used up while filling the '#' marks; the clone keeps the names for
            // the value pass.
            Queue parameterQueue = new Queue();
            Queue parameterQueueClone = new Queue();

            string[] words = new string[500];

            if (stringToTranslate != null)
            {
                parameterQueue.Clear();
                parameterQueueClone.Clear();
                try
                {
                    string stringToSend = stringToTranslate.Trim();

                    // Split string on underscores (this will separate all the words).
                    System.Text.RegularExpressions.Regex regexObj = new System.Text.RegularExpressions.Regex("_");
                    words = regexObj.Split(stringToSend);

                    lock (words.SyncRoot)
                    {
                        foreach (string s in words)
                        {
                            // Only the first character decides: 'int1' is a parameter, 'INT1' and
                            // empty parts are not.
                            if (s.Length > 0 && Char.IsLower(s[0]))
                                parameterQueue.Enqueue(s.Trim().ToString());
                        }
                    }

                    parameterQueueClone = (Queue)parameterQueue.Clone();

                    // Use UserDataHolder to get admin user
                    Result resultLogin = UserDataHolder.Instance.getAdminUser();

                    // assume admin user has been created at this point in time.  Can this assumption be made ?
                    if (!resultLogin.Succeed)
                        throw new Exception("No admin found");

                    // Text is always chosen by the admin user's language, whoever raised or
                    // receives the alarm.
                    UserData adminUser = (UserData)resultLogin.EntityObject;

                    // get text in the admin user's language.
                    string stringInProperLanguage = getConstTextIncludeParameters(stringToSend, adminUser.Language.ToString(), alarmObj);

                    // An empty translation leaves result empty.
                    if (stringInProperLanguage.Length > 0)
                    {
                        // controle if number of '#' == number of found parameters
                        System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(stringInProperLanguage, "#");

                        // A mismatch between '#' marks and parameter names gives '??????' with
                        // details on the console instead of a partial text.
                        if (parameterQueue.Count == matches.Count)
                        {
                            // now we are almost ready -- all '#' are replace by parameters (lower case string)
                            // Now we have to also put in the values of these parameters
                            string tempTranslationResult = stringInProperLanguage;
                            bool again = false; // do we have more '#'
                            int hashTagIndex = tempTranslationResult.IndexOf("#");
                            if (hashTagIndex != -1)
                            {
                                again = true;
                            }
                            // Each pass fills the first '#' left; with equal counts the queue runs
                            // out exactly when the last '#' is filled.
                            while (again)
                            {
                                tempTranslationResult = replaceHelper(tempTranslationResult, parameterQueue.Dequeue().ToString());
                                hashTagIndex = tempTranslationResult.IndexOf("#");
                                if (hashTagIndex == -1)
                                {
                                    again = false;
                                }
                            }
                            result = tempTranslationResult; // the final result

                            int j = parameterQueueClone.Count;
                            for (int i = 0; i < j; i++)
                            {
                                string parameterString = parameterQueueClone.Dequeue().ToString();
                                string parameterValueString = "";

                                // The property is found by name without regard to case, so 'int1'
                                // finds Int1.
                                System.Reflection.PropertyInfo pi = alarmObj.GetType().GetProperty(parameterString, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.IgnoreCase);
                                // A parameter with no matching property turns the whole result
                                // into '??????'; any later parameters are then replaced inside
                                // that text.
                                if (pi == null)
                                {
                                    parameterValueString = "??????";
                                    result = "??????";
                                    System.Console.WriteLine("PropertyInfo ikke fundet på " + alarmObj.GetType().ToString());
                                    System.Console.WriteLine("Søge ord: " + parameterString);
                                    System.Console.WriteLine("Søge streng: " + stringToSend);
                                }
                                else
                                {
                                    // Replace changes every occurrence of the name in the text,
                                    // not only the one inserted for the '#'. A property whose
                                    // value is null throws here, and the exception is rethrown to
                                    // the caller.
                                    parameterValueString = pi.GetValue(alarmObj, null).ToString();
                                    result = result.Replace(parameterString, parameterValueString);
                                }
                            }
                        }
                        else
                        {
                            result = "??????";
                            System.Console.WriteLine("Antal parameter på " + alarmObj.GetType().ToString() + " enum'en matcher ikke antal parameter fundet den dertilhørende sprog text.");
                            System.Console.WriteLine("Søge streng: " + stringToSend);
                            System.Console.WriteLine("Sprog tekst: " + stringInProperLanguage);
                            System.Console.WriteLine("Indhold i collection: ");
                            for (int i = 0; i < matches.Count; i++)
                                System.Console.WriteLine(matches[i].ToString());
                            System.Console.WriteLine("Indhold i queue: ");
                            foreach (object o in parameterQueue)
                                System.Console.WriteLine(o.ToString());
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            // text is always empty, so this is the trimmed result.
            return (text + " " + result).Trim();
        }

        /// <summary>
        /// Looks up the translated text of an alarm enum name. The form is picked by the entity's
        /// type: HARD_ALARM_DESCRIPTION for a HardAlarm, SOFT_ALARM_CODE for a SoftAlarm; any other
        /// type, or a name not in the table, gives an empty string.
        /// </summary>
        public string getConstTextIncludeParameters(string enumToStringValue, string language, Object entityObject)
        {
            string result = "";

            try
            {
                // The language tables are loaded on the first call; while they stay empty, each
                // call tries loading again.
                if (hashLanguages.Count == 0)
                {
                    hashLanguages = Xml_Language.Instance.getAllLanguages();
                }


                if (entityObject is HardAlarm)
                {
                    Hashtable hashHardAlarms = getLanguage(language, "HARD_ALARM_DESCRIPTION");
                    if (hashHardAlarms.ContainsKey(enumToStringValue.ToString()))
                    {
                        result = (string)hashHardAlarms[enumToStringValue.ToString()];
                    }
                }
                else if (entityObject is SoftAlarm)
                {
                    Hashtable hashSoftAlarms = getLanguage(language, "SOFT_ALARM_CODE");
                    if (hashSoftAlarms.ContainsKey(enumToStringValue.ToString()))
                    {
                        result = (string)hashSoftAlarms[enumToStringValue.ToString()];
                    }
                }

                // A key stored with a null value also gives an empty string.
                if (result == null)
                    result = "";
                else
                    result.Trim();
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Two-level lookup: language, then form name. A missing language or form, or an entry that
        /// is not a Hashtable, gives a new empty table, so callers can test ContainsKey without a
        /// null check.
        /// </summary>
        public Hashtable getLanguage(string language, string formName)
        {
            try
            {
                if (hashLanguages[language] != null)
                {
                    Hashtable langugeContainer = (Hashtable)hashLanguages[language];
                    Hashtable formContainer = (Hashtable)langugeContainer[formName];

                    if (formContainer != null)
                        return formContainer;
                    return new Hashtable();
                }
                return new Hashtable();
            }
            catch (Exception)
            {
                return new Hashtable();
            }
        }

        /// <summary>
        /// Replaces the first '#' in str with insertValue by inserting the value after it and then
        /// removing the '#'. Example: 'Valve # open' with 'int1' becomes 'Valve #int1 open', then
        /// 'Valve int1 open'. A string without '#' comes back unchanged; a null argument writes a
        /// console line and returns str as given.
        /// </summary>
        private string replaceHelper(string str, string insertValue)
        {
            try
            {
                if (str != null && insertValue != null)
                {
                    int hashTagIndex = str.IndexOf("#");
                    if (hashTagIndex != -1)
                    {
                        if (str.Length > hashTagIndex)
                            str = str.Insert(hashTagIndex + 1, insertValue);

                        if (str.Length > hashTagIndex)
                            str = str.Remove(hashTagIndex, 1);
                        else
                            Console.WriteLine("null værdi i langaugeHelper");                        
                    }
                }
                else
                {
                    Console.WriteLine("null værdi i langaugeHelper");
                }
            }
            catch (Exception)
            {
                throw;
            }
            return str;
        }

        #endregion public members

        #region IOperationModeObserver Members

        /// <summary>
        /// Stores the mode each time the observed operation mode changes.
        /// </summary>
        public void operationModeChanged(OperationMode operationMode)
        {
            m_operationMode = operationMode;
        }

        #endregion IOperationModeObserver Members
    }
}

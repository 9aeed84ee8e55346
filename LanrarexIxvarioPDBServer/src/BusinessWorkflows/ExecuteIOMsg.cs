/*
 * Sends IO command messages to the local CAN interface and to remote servers, and reports whether
 * they succeeded; the whole class is reached through one shared instance. executeIOMsg and
 * executeHardAlarmIOMsg each clone the message and refuse it when CAN is offline. They scale local
 * analog outputs, split off the entries with Node below 1000 and send them through the real or
 * simulated IO agent, then poll for up to five seconds until IOActionPerformed or IOActionFailed
 * clears waitingForCAN. Entries with Node above 1000 are grouped per remote node and sent by
 * executeRemote; if one group fails, the groups already sent are set to zero and a hard alarm is
 * raised. Remote entries that carry an event id are parked in ten slots until a CAN event replays
 * them through executeHardAlarmIOMsg. The send paths and the flag setters share m_syncRoot, and
 * the local and remote results are combined in ioOperationSucceed.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    using System;
    using System.Collections;
    using System.Threading;
    using Lanrarex.Ixvario.PDBServer.BusinessComponents;
    using Lanrarex.Ixvario.PDBServer.BusinessEntities;
    using Lanrarex.Ixvario.PDBServer.ServiceAgents;
    using Lanrarex.Ixvario.PDBServer.ServiceInterface;

    /// <summary>
    /// It is registered with IOMessageHandler under each local message id just before sending; the
    /// wait loops in the execute methods end only when IOActionPerformed or IOActionFailed clears
    /// waitingForCAN.
    /// </summary>
    public class ExecuteIOMsg : IIOMessageObserver
    {
        /// <summary>
        /// Created lazily by Instance under m_instanceLock, so concurrent first calls still get one
        /// object.
        /// </summary>
        private static ExecuteIOMsg instance;
        /// <summary>
        /// Gate for logToFile; no code here sets it to anything but true.
        /// </summary>
        private bool m_logIt = true;
        /// <summary>
        /// Shared result: first written by the CAN callbacks for the local part, then overwritten
        /// with the combined local and remote outcome that the execute methods return.
        /// </summary>
        private bool ioOperationSucceed;
        private bool useSim; 
        /// <summary>
        /// While true, executeIOMsg sends nothing and returns false; executeHardAlarmIOMsg does not
        /// check it.
        /// </summary>
        private bool m_hardAlarmActive;
        private bool m_showLogs;
        /// <summary>
        /// Same effect as m_hardAlarmActive on executeIOMsg, set through setOperationModeStop.
        /// </summary>
        private bool m_operationModeStop = false;
        /// <summary>
        /// Set to true before each local send; the polling loops spin while it stays true, and only
        /// IOActionPerformed and IOActionFailed set it back to false.
        /// </summary>
        private bool waitingForCAN;

        /// <summary>
        /// Serializes both execute methods and the three setters, so only one message is in
        /// progress and the flags and CAN status cannot change while a message is being handled.
        /// </summary>
        private object m_syncRoot = new object();
        /// <summary>
        /// Only the OFFLINE value is tested; it makes both execute methods return false before
        /// anything is sent.
        /// </summary>
        private CAN_STATUS m_canStatus;

        /// <summary>
        /// The step taken off m_waitedForXTime in each 5 ms poll round.
        /// </summary>
        private TimeSpan m_fiveMilliSeconds = new TimeSpan(0, 0, 0, 0, 5);
        /// <summary>
        /// Ten parked event messages, indexed by EventID minus one, so event ids 1 to 10 are valid
        /// and any other id throws IndexOutOfRangeException.
        /// </summary>
        private IOMsg[] m_queueOfRemoteEventListeners;
        /// <summary>
        /// Remaining wait budget of the current poll loop; it counts down from five seconds.
        /// </summary>
        private TimeSpan m_waitedForXTime;

        private static object m_instanceLock = new object();
        /// <summary>
        /// Fills all ten slots up front so addRemoteEventListeners and the event handlers never
        /// find a null slot.
        /// </summary>
        private ExecuteIOMsg()
        {
            this.m_queueOfRemoteEventListeners = new IOMsg[10];
            for (int i = 0; i < 10; i++)
            {
                this.m_queueOfRemoteEventListeners[i] = new IOMsg();
            }
        }

        /// <summary>
        /// Writes only while m_logIt is set; whether the line is also shown follows m_showLogs, not
        /// toConsole.
        /// </summary>
        private void logToFile(string message, bool toConsole)
        {
            if (this.m_logIt)
            {
                LogToFile.Instance.logALineToFile(message, this.m_showLogs);
            }
        }

        #region Public Functions

        public static ExecuteIOMsg Instance
        {
            get
            {
                lock (m_instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new ExecuteIOMsg();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Chooses IOServiceAgent_SIM over IOServiceAgent for local sends, and when true a wait
        /// timeout is only logged instead of ending the call with false.
        /// </summary>
        public bool UseSim
        {
            get
            {
                return this.useSim;
            }
            set
            {
                this.useSim = value;
            }
        }

        /// <summary>
        /// Normal path for one IO message. An empty message returns true with nothing sent. It
        /// returns false when CAN is offline, when a hard alarm or stop mode is set, or when the
        /// CAN wait times out outside simulation. Otherwise it returns the combined local and
        /// remote result. Unlike executeHardAlarmIOMsg, it keeps only the highest analog-out value
        /// for each output in the message.
        /// </summary>
        public bool executeIOMsg(IOMsg msg)
        {
            if (msg.MessagesAL.Count > 0)
            {
                lock (m_syncRoot)
                {
                    IOMsg localMsg = null;
                    IOMsg remoteMsg = null;

                    // Every step below works on remoteMsg; the split methods remove entries from
                    // its list as they sort them into local and remote groups.
                    remoteMsg = msg.clone();

                    // Checked under the lock so that setCANStatus cannot change the status between
                    // this test and the send.
                    if (this.m_canStatus == CAN_STATUS.OFFLINE)
                    {
                        LogToFile.Instance.logALineToFile("CAN offline", true);
                        return false;
                    }

                    // write debug log as we get IO Msgs
                    LogToFile.Instance.logALineToFile("Send to IOServiceAgent", false);

                    // Logs every entry before any of them is changed, so the log shows the values
                    // as received, in percent.
                    foreach (IODataMessage ioMsg in remoteMsg.MessagesAL)
                    {
                        LogToFile.Instance.logALineToFile(
                            "LogicalId :" + ioMsg.LogicalId +
                            "; PhysicalId :" + ioMsg.PhysicalId +
                            "; Node :" + ioMsg.Node +
                            "; Value : " + ioMsg.TheValue +
                            "; ExitType : " + ioMsg.ExitType +
                            "; Event : " + ioMsg.EventID +
                            "; IO_MESSAGE_TYPE :" + ioMsg.IoMessageType +
                            "; Threshold :" + ioMsg.Threshold, false);
                        
                                       
                        // DRYFEED plants get a second copy of the same line in a separate log.
                        if(ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.DRYFEED)
                        {
                            LogToFile.Instance.dryfeedLogALineToFile(
                                "LogicalId :" + ioMsg.LogicalId +
                                "; PhysicalId :" + ioMsg.PhysicalId +
                                "; Node :" + ioMsg.Node +
                                "; Value : " + ioMsg.TheValue +
                                "; ExitType : " + ioMsg.ExitType +
                                "; Event : " + ioMsg.EventID +
                                "; IO_MESSAGE_TYPE :" + ioMsg.IoMessageType +
                                "; Threshold :" + ioMsg.Threshold);
                        }                        
                    }
                    
                    // Keyed by the string "PhysicalId,Node"; it tracks, within this one message,
                    // the entry with the highest converted value for each local analog output.
                    Hashtable analogOutArray = new Hashtable();

                    foreach (IODataMessage ioMsg in remoteMsg.MessagesAL)
                    {
                        //Only local analog outs
                        if (ioMsg.IoMessageType == IO_MESSAGE_TYPE.ANALOG_OUT && ioMsg.Node < 1000)
                        {
                            // Replaces the percent value with the 8-bit output value in place, for
                            // example 50 becomes 118 for an ordinary id.
                            ioMsg.TheValue = this.convertAnalogOutFromPercentTo8BitValue(ioMsg.TheValue, ioMsg.LogicalId);
                          
                            //There are another value on this node
                            if(analogOutArray.ContainsKey(ioMsg.PhysicalId + "," + ioMsg.Node))
                            {
                              // Trace for PhysicalId 4 and Node 2 with 30 then 50 percent: 71 is
                              // stored first, and 118 is higher, so it replaces it. In the reverse
                              // order, 71 is not higher than 118, so the 30 percent entry is
                              // cleared. Equal values also take the clearing branch.
                              if(ioMsg.TheValue > ((IODataMessage)analogOutArray[ioMsg.PhysicalId + "," + ioMsg.Node]).TheValue)
                              {
                                analogOutArray[ioMsg.PhysicalId + "," + ioMsg.Node] = ioMsg;
                              }
                              else
                              {
                                // The cleared entry stays in the list; with Node -1, which is
                                // below 1000, createIOMsgOfLocalIOMsgs still moves it into the
                                // local message.
                                ioMsg.PhysicalId = -1;
                                ioMsg.Node = -1;
                                this.logToFile("LogicalId  :" + ioMsg.LogicalId, true);
                                this.logToFile("PhysicalId :" + ioMsg.PhysicalId, false);
                                this.logToFile("Node :" + ioMsg.Node, false);
                                this.logToFile("Value :" + ioMsg.TheValue, false);
                                this.logToFile("IO_MESSAGE_TYPE : " + ioMsg.IoMessageType, false);
                                this.logToFile("****************************CLEARED NODE AND PHYSICALID", true);      
                              }
                            }

                            // Zero values are never stored as the tracked highest, so a later zero
                            // cannot replace a running output's entry.
                            if (ioMsg.TheValue > 0)
                            {
                               analogOutArray[ioMsg.PhysicalId + "," + ioMsg.Node] = ioMsg;
                            }
                        }
                    }

                    // When blocked, nothing is sent locally or remotely and the result is forced
                    // to false.
                    if (!m_hardAlarmActive && !m_operationModeStop)
                    {
                        // Moves every entry with Node below 1000 out of remoteMsg, so
                        // executeRemote later sees only the rest.
                        localMsg = this.createIOMsgOfLocalIOMsgs(remoteMsg);

                        if (localMsg.MessagesAL.Count > 0)
                        {
                            // Raised before the send, so a reply that arrives during sendIOMessage
                            // is not lost when the flag is later cleared.
                            this.waitingForCAN = true;

                            if (this.useSim)
                            {
                                // Subscribes under the message id before sending, so the callback
                                // can reach this object for this message.
                                IOMessageHandler.Instance.subscribeIOMessage(this, localMsg.Id);
                                IOServiceAgent_SIM.Instance.sendIOMessage(localMsg);
                            }
                            else
                            {
                                IOMessageHandler.Instance.subscribeIOMessage(this, localMsg.Id);
                                this.logToFile("before sendIOMsg", false);
                                IOServiceAgent.Instance.sendIOMessage(localMsg);
                                this.logToFile("After sendIOMsg", false);
                            }
                            this.logToFile("Before waiting..", false);
                            // A five-second budget; at 5 ms per round, that allows at most 1000
                            // rounds.
                            this.m_waitedForXTime = new TimeSpan(0, 0, 0, 5);
                            // Counts rounds instead of reading a clock, and Thread.Sleep(5) may
                            // sleep longer than 5 ms, so the real wait can exceed five seconds.
                            while (this.waitingForCAN && this.m_waitedForXTime.Ticks > 0)
                            {
                                Thread.Sleep(5);
                                this.m_waitedForXTime = this.m_waitedForXTime.Subtract(this.m_fiveMilliSeconds);
                            }

                            // The budget reaches zero only when all rounds were used up while no
                            // callback had cleared waitingForCAN.
                            if (this.m_waitedForXTime.Ticks <= 0)
                            {
                                LogToFile.Instance.logALineToFile(
                                    "WARNING WARNING: the ExecuteIOMsg did not receive IOActionPerformed/IOActionFailed...", true);
                                LogToFile.Instance.LogALineToCANlog(
                                    "WARNING WARNING: the ExecuteIOMsg did not receive IOActionPerformed/IOActionFailed...", false);

                                // Outside simulation, a timeout reports a CAN interface error and
                                // returns false before the remote part is attempted; in
                                // simulation, execution goes on with whatever ioOperationSucceed
                                // already holds.
                                if (!Instance.UseSim)
                                {
                                    IOServiceInterface.Instance.errorOnCANInterface(99, 97, "");
                                    return false;
                                }
                            }

                            this.logToFile("After wait..", false);
                        }

                        // Combines the value set by the CAN callbacks with that of the remote step,
                        // so the result returned is true only when both succeeded.
                        bool localSucceeded = localMsg.MessagesAL.Count == 0 || this.ioOperationSucceed;
                        this.ioOperationSucceed = this.executeRemote(remoteMsg) && localSucceeded;
                        this.logToFile("executeRemote done: " + this.ioOperationSucceed, false);
                    }
                    else
                    {
                        // Keeps a false result when the hard alarm or stop gate blocked the
                        // message.
                        this.ioOperationSucceed = false;
                    }
                }

                // The result is read after the lock is released, so a following call can overwrite
                // ioOperationSucceed before this return reads it.
                this.logToFile("Done Execute..", true);
                return this.ioOperationSucceed;
            }
            else
            {
                // An empty message counts as success, with no CAN check and no logging.
                return true;

            }
        }
        
        /// <summary>
        /// Registers the equipment with EntityUpdater first, then sends through the hard-alarm
        /// path, which ignores the hard alarm and stop flags.
        /// </summary>
        public bool executeIOMsgBackgroundRefill(IOMsg msg)
        {
            EntityUpdater.Instance.addEquipmentFromBackgroundRefill(msg);
            return this.executeHardAlarmIOMsg(msg);
        }

        /// <summary>
        /// Same flow as executeIOMsg, but without the hard-alarm or stop-mode gate and without
        /// reducing analog outputs to one value each, so it still runs while those flags are set.
        /// The event handlers and the background refill use it.
        /// </summary>
        public bool executeHardAlarmIOMsg(IOMsg msg)
        {
            if (msg.MessagesAL.Count > 0)
            {
                this.logToFile("About to execute (HA)..", true);
                lock (m_syncRoot)
                {
                    IOMsg localMsg = null;
                    IOMsg remoteMsg = null;

                    remoteMsg = msg.clone();

                    if (this.m_canStatus == CAN_STATUS.OFFLINE)
                    {
                        LogToFile.Instance.logALineToFile("CAN offline", true);
                        return false;
                    }

                    ArrayList remoteMsgs = remoteMsg.MessagesAL;

                    // Logs each entry through logToFile, which m_logIt controls, unlike
                    // executeIOMsg, which writes to LogToFile directly.
                    foreach (IODataMessage ioMsg in remoteMsgs)
                    {
                        this.logToFile("LogicalId  :" + ioMsg.LogicalId, false);
                        this.logToFile("PhysicalId :" + ioMsg.PhysicalId, false);
                        this.logToFile("Node :" + ioMsg.Node, false);
                        this.logToFile("Value :" + ioMsg.TheValue, false);
                        this.logToFile("IO_MESSAGE_TYPE : " + ioMsg.IoMessageType, false);
                        this.logToFile("****************************", false);
                    }

                    //Check local analog outs for BackgroundRefill and table control
                    foreach (IODataMessage ioMsg in remoteMsg.MessagesAL)
                    {
                        //Only local analog outs
                        if (ioMsg.IoMessageType == IO_MESSAGE_TYPE.ANALOG_OUT && ioMsg.Node < 1000)
                        {
                            // Converts every local analog output to its 8-bit value, even when two
                            // entries target the same output.
                            ioMsg.TheValue = this.convertAnalogOutFromPercentTo8BitValue(ioMsg.TheValue, ioMsg.LogicalId);
                        }
                    }

                    // Moves the entries with Node below 1000 into their own message; the remaining
                    // entries in remoteMsg go to executeRemote.
                    localMsg = this.createIOMsgOfLocalIOMsgs(remoteMsg);

                    if (localMsg.MessagesAL.Count > 0)
                    {
                        // Subscribes and raises waitingForCAN before the send, so a fast reply can
                        // still clear the flag.
                        IOMessageHandler.Instance.subscribeIOMessage(this, localMsg.Id);
                        this.waitingForCAN = true;

                        if (this.useSim)
                        {
                            IOServiceAgent_SIM.Instance.sendIOMessage(localMsg);
                        }
                        else
                        {
                            this.logToFile("Before sendIOMsg", false);
                            IOServiceAgent.Instance.sendIOMessage(localMsg);
                            this.logToFile("After sendIOMsg", false);
                        }
                        this.logToFile("Before waiting..", false);
                        // Same five-second, 1000-round budget as in executeIOMsg.
                        this.m_waitedForXTime = new TimeSpan(0, 0, 0, 5);
                        while (this.waitingForCAN && this.m_waitedForXTime.Ticks > 0)
                        {
                            Thread.Sleep(5);
                            this.m_waitedForXTime = this.m_waitedForXTime.Subtract(this.m_fiveMilliSeconds);
                        }

                        if (this.m_waitedForXTime.Ticks <= 0)
                        {
                            LogToFile.Instance.logALineToFile(
                                "WARNING WARNING: the ExecuteIOMsg did not receive IOActionPerformed/IOActionFailed...",
                                true);
                            LogToFile.Instance.LogALineToCANlog(
                                "WARNING WARNING: the ExecuteIOMsg did not receive IOActionPerformed/IOActionFailed...", false);

                            // Only outside simulation does a timeout abort with false; in
                            // simulation, execution continues to the remote part.
                            if (!Instance.UseSim)
                            {
                                IOServiceInterface.Instance.errorOnCANInterface(99, 97, "");
                                return false;
                            }
                        }

                        this.logToFile("After wait..", false);
                    }


                    // With no local entries, the local side counts as successful; otherwise it is
                    // whatever the CAN callback last stored.
                    bool localSucceeded = localMsg.MessagesAL.Count == 0 || this.ioOperationSucceed;
                    this.ioOperationSucceed = this.executeRemote(remoteMsg) && localSucceeded;
                    this.logToFile("executeRemote done: " + this.ioOperationSucceed, false);
                    this.logToFile("Done Execute(HA)..", true);
                    return this.ioOperationSucceed;
                }
            }
            else
            {
                this.logToFile("Done Execute(HA)..", true);
                return true;
            }
        }

        /// <summary>
        /// Methode that returns a hashtable of remote IOMsgs and removes them 
        /// from the original IOMsg.
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private Hashtable createTableOfRemoteIOMsgs(IOMsg msg)
        {
            IOMsg remoteIOMsgOnPC = null;
            int remoteNode = 0;
            // Maps each remote node number, as an int key, to one outgoing IOMsg holding every
            // entry for that node.
            Hashtable remoteIOMsgsHT = new Hashtable();

            foreach (IODataMessage ioMsg in msg.MessagesAL)
            {
                // Only Node above 1000 is remote; Node exactly 1000 is taken neither here nor by
                // createIOMsgOfLocalIOMsgs.
                if (ioMsg.Node > 1000)
                {
                    // For example, Node 1003 addresses remote node 3.
                    remoteNode = ioMsg.Node - 1000;

                    // Event entries are parked and not sent now; they are also not removed from
                    // msg, because they never enter the table.
                    if (ioMsg.EventID > 0)
                    {
                        LogToFile.Instance.logALineToFile("Event with id(" + ioMsg.EventID + ") on remote IxvarioNet-Server : " +
                                                          remoteNode + "...was added to list", true);
                        this.addRemoteEventListeners(ioMsg);
                    }
                    else
                    {
                        // An INSTANCE_UPDATE aimed at a remote node raises a soft alarm and
                        // returns null, leaving already grouped entries changed but still in msg;
                        // executeRemote then sends nothing and reports true.
                        if (ioMsg.IoMessageType == IO_MESSAGE_TYPE.INSTANCE_UPDATE)
                        {
                            AlarmController.Instance.systemSoftAlarm(this.createSoftAlarmObject(SOFT_ALARM_CODE.ERROR_IOMSG_DESTINATION));
                            return null;
                        }

                        if (remoteIOMsgsHT.ContainsKey(remoteNode))
                        {
                            this.logToFile("Added to remoteMsgsHT.." + ioMsg.ToString(), false);
                            // Shifts the ids down one place for the remote side: Node 1003 with
                            // LogicalId 12 and PhysicalId 5 goes out as Node 12, LogicalId 5,
                            // PhysicalId 0.
                            ioMsg.Node = ioMsg.LogicalId;
                            ioMsg.LogicalId = ioMsg.PhysicalId;
                            ioMsg.PhysicalId = 0;
                            ((IOMsg)remoteIOMsgsHT[remoteNode]).addDataMessage(ioMsg);
  
                        }
                        else
                        {
                            this.logToFile("Added to remoteMsgsHT.." + ioMsg.ToString(), false);
                            ioMsg.Node = ioMsg.LogicalId;
                            ioMsg.LogicalId = ioMsg.PhysicalId;
                            ioMsg.PhysicalId = 0;
                            // The first entry for a node starts a new message with a fresh unique
                            // id, this machine's id and the remote node number.
                            remoteIOMsgOnPC = new IOMsg(ioMsg,
                                UniqueIdCreater.Instance.getUniqueId(),
                                ProcessControllerHolder.Instance.ThisMachine.Id,
                                remoteNode, true);
                            remoteIOMsgsHT.Add(remoteNode, remoteIOMsgOnPC);
                        }
                    }
                }
            }

            // Removal is done after the loop, because changing MessagesAL while foreach enumerates
            // it would throw InvalidOperationException.
            if (remoteIOMsgsHT.Count > 0)
            {
                foreach (IOMsg remoteIOMsg in remoteIOMsgsHT.Values)
                {
                    foreach (IODataMessage o in remoteIOMsg.MessagesAL)
                    {
                        msg.MessagesAL.Remove(o);
                    }
                }
            }

            return remoteIOMsgsHT;
        }

        /// <summary>
        /// Private methode that creates a soft alarm instance when remote node is
        /// equal with zero.(Wrong remote machine id !)
        /// </summary>
        /// <param name="softAlarmCode"></param>
        /// <returns></returns>
        private SoftAlarm createSoftAlarmObject(SOFT_ALARM_CODE softAlarmCode)
        {
            // The alarm carries two times: the program clock time and the wall-clock time.
            return new SoftAlarm
                {
                    AlarmCode = softAlarmCode,
                    AlarmProgramTime = ProgramClock.Instance.getTime(),
                    AlarmStatus = SOFT_ALARM_STATUS.ON,
                    AlarmTime = DateTime.Now
                };
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Builds a HardAlarm with a fresh unique id, status ON, zero numeric fields and both times
        /// set to now, then stores int1 in Int1.
        /// </summary>
        private HardAlarm createHardAlarmInstance(HARD_ALARM_TYPE hardAlarmType, HARD_ALARM_DESCRIPTION hardAlarmDescription, int int1)
        {
            HardAlarm hardAlarm = null;
            hardAlarm = new HardAlarm(
                    UniqueIdCreater.Instance.getUniqueId(),
                    hardAlarmType,
                    hardAlarmDescription,
                    0,                          //error code
                    HARD_ALARM_STATUS.ON,
                    DateTime.Now,           //actual time
                    DateTime.Now,           //program time 
                    0,                                      //scaleId
                    0,                                      //int1
                    0,                                      //int2
                    0,                                      //int3
                    0,                                      //double1
                    0,                                      //double2
                    0.0);                                   //double3);

            hardAlarm.Int1 = int1;
            return hardAlarm;
       }

        /// <summary>
        /// Copies the header fields of msg onto a new IOMsg and moves every entry with Node below
        /// 1000 into it, removing those entries from msg; the new message keeps msg's Id, which the
        /// callback subscription relies on.
        /// </summary>
        private IOMsg createIOMsgOfLocalIOMsgs(IOMsg msg)
        {
            IOMsg localMsg = new IOMsg();

            localMsg.Id = msg.Id;
            localMsg.IOType = msg.IOType;
            localMsg.FromPcId = msg.FromPcId;
            localMsg.AtPcId = msg.AtPcId;
            localMsg.Allocate = msg.Allocate;
            localMsg.IOType = msg.IOType;

            // The entries are collected first and removed after the loop, because removing during
            // the foreach would break the enumeration.
            ArrayList removeIODataMessages = new ArrayList();

            foreach (IODataMessage ioMsg in msg.MessagesAL)
            {
                // This also takes entries cleared to Node -1 by the analog-out reduction in
                // executeIOMsg.
                if (ioMsg.Node < 1000)
                {
                    localMsg.addDataMessage(ioMsg);
                    removeIODataMessages.Add(ioMsg);
                }
            }

            if (removeIODataMessages.Count > 0)
            {
                foreach (IODataMessage message in removeIODataMessages)
                {
                    msg.MessagesAL.Remove(message);
                }
            }

            return localMsg;
        }

        /// <summary>
        /// Sends each remote group in turn and returns true only if all were accepted; it also
        /// returns true when there was nothing to send or the table was null. The first failure
        /// undoes the groups sent before it, raises one hard alarm and stops the loop.
        /// </summary>
        private bool executeRemote(IOMsg msg)
        {
            bool finished = true;
            Hashtable remoteIOMsgsHT = null;
            IDictionaryEnumerator enumerator = null;
            IOMsg ioMsgOnPC = null;

            // This removes the grouped entries from msg and parks event entries as a side effect.
            remoteIOMsgsHT = this.createTableOfRemoteIOMsgs(msg);
            
            if (remoteIOMsgsHT != null)
            {
                int count = 0;
                this.logToFile("Execute Remote called..", false);
                if (remoteIOMsgsHT.Count > 0)
                {
                    enumerator = remoteIOMsgsHT.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        // Counts the current group's position in the enumeration, which
                        // stopPreviousStarted uses to find which groups were already sent.
                        count++;
                        ioMsgOnPC = (IOMsg)enumerator.Value;
                        try
                        {
                            this.logToFile("About to execute remote", false);
							
							// A group addressed to this machine's own id cannot be sent remotely
							// and is handled as an unknown remote id.
							if (ioMsgOnPC.AtPcId != ProcessControllerHolder.Instance.ThisMachine.Id)
							{
	                            // Marks this machine as the sender, so the remote side sees where
	                            // the command came from.
	                            ioMsgOnPC.FromPcId = ProcessControllerHolder.Instance.ThisMachine.Id;

	                            if (PDBServiceAgent.Instance.executeIOMsg(ioMsgOnPC, ioMsgOnPC.AtPcId))
	                            {
	                                this.logToFile("Was executed", false);
	                                // Works on a clone, so ioMsgOnPC keeps its remote ids for the
	                                // later stop calls while the copy is reported in local form.
	                                IOMsg localeMsg = this.convertFromRemoteToLocale(ioMsgOnPC.clone());
	                                IOServiceInterface.Instance.logicalUnitChanged(localeMsg);
	                                RemoteEquipmentWatchDog.Instance.updateRemoteActivated(ioMsgOnPC.AtPcId, localeMsg);
	                            }
	                            else
	                            {
	                                // Zeros the groups sent before this one, so a partial set of
	                                // remote outputs is not left running.
	                                this.stopPreviousStarted(count, remoteIOMsgsHT);
	                                finished = false;
	                                AlarmController.Instance.systemHardAlarm(this.createHardAlarmObject(HARD_ALARM_DESCRIPTION.REMOTEMACHINE_NOT_ABLE_TO_PERFORM, HARD_ALARM_TYPE.NON_WEIGHTED, 0, 0));
	                                break;
	                            }
							}
							else {
                                this.stopPreviousStarted(count, remoteIOMsgsHT);
                                finished = false;
                                // Int1 carries the offending PC id.
                                AlarmController.Instance.systemHardAlarm(this.createHardAlarmObject(HARD_ALARM_DESCRIPTION.REMOTEMACHINE_ID_NOT_EXIST, HARD_ALARM_TYPE.NON_WEIGHTED, 0, ioMsgOnPC.AtPcId));
                                break;	
							}
                        }
                        catch (RemotePDBServerOfflineException re)
                        {
                            // The exception's Pcid identifies which remote server was offline and
                            // is stored in the alarm.
                            this.stopPreviousStarted(count, remoteIOMsgsHT);
                            finished = false;
                            AlarmController.Instance.systemHardAlarm(this.createHardAlarmObject(HARD_ALARM_DESCRIPTION.REMOTE_SETSURGE_ERROR, HARD_ALARM_TYPE.NON_WEIGHTED, 0, re.Pcid));
                            break;
                        }
                       
                    }
                }
            }

            return finished;
        }

        /// <summary>
        /// Undoes the remote id shift for reporting: the LogicalId is taken back from Node, and
        /// Node and PhysicalId are zeroed, so Node 12 becomes LogicalId 12.
        /// </summary>
        private IOMsg convertFromRemoteToLocale(IOMsg msg)
        {
            foreach (IODataMessage ioMsg in msg.MessagesAL)
            {
                ioMsg.LogicalId = ioMsg.Node;
                ioMsg.Node = 0;
                ioMsg.PhysicalId = 0;
            }

            return msg;
        }

        /// <summary>
        /// Re-enumerates the same unmodified table, so the order matches the one in executeRemote;
        /// only entries before position count are resent with zero values. For count 3, the first
        /// two are stopped and the loop breaks at the third.
        /// </summary>
        private void stopPreviousStarted(int count, Hashtable remoteIOMsgsHT)
        {
            int loopCount = 0;
            IOMsg stoppedIOMsgOnPC = null;
            IOMsg equipmentInWork = null;
            IDictionaryEnumerator enumerator = null;

            if (remoteIOMsgsHT.Count > 0)
            {
                enumerator = remoteIOMsgsHT.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    loopCount++;
                    equipmentInWork = (IOMsg)enumerator.Value;
                    // This zeros the table's own entries in place, including the failing group at
                    // the break position.
                    stoppedIOMsgOnPC = this.stopThese(equipmentInWork);

                    // A remote server being offline during a stop is ignored, so the remaining
                    // groups are still stopped.
                    try
                    {
                        if (loopCount < count)
                        {
                            if (PDBServiceAgent.Instance.executeIOMsg(stoppedIOMsgOnPC, stoppedIOMsgOnPC.AtPcId))
                            {
                                IOMsg localeMsg = this.convertFromRemoteToLocale(stoppedIOMsgOnPC.clone());
                                IOServiceInterface.Instance.logicalUnitChanged(localeMsg);
                                RemoteEquipmentWatchDog.Instance.updateRemoteActivated(
                                    stoppedIOMsgOnPC.AtPcId, localeMsg);
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    catch (RemotePDBServerOfflineException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Sets TheValue to 0 on every entry in place and returns the same object, not a copy.
        /// </summary>
        private IOMsg stopThese(IOMsg msg)
        {
            foreach (IODataMessage ioMsg in msg.MessagesAL)
            {
                ioMsg.TheValue = 0;
            }

            return msg;
        }

        /// <summary>
        /// Stamps the alarm with the current time and the program clock time; the callers pass 0
        /// for scaleId and either 0 or a PC id for int1.
        /// </summary>
        private HardAlarm createHardAlarmObject(HARD_ALARM_DESCRIPTION hardAlarmDescription, HARD_ALARM_TYPE hardAlarmType
                                                , int scaleId, int int1)
        {
            HardAlarm hardAlarm = new HardAlarm
                {
                    ActualTime = DateTime.Now,
                    AlarmDescription = hardAlarmDescription,
                    AlarmStatus = HARD_ALARM_STATUS.ON,
                    AlarmType = hardAlarmType,
                    ProgramTime = ProgramClock.Instance.getTime(),
                    ScaleId = scaleId,
                    Int1 = int1
                };

            return hardAlarm;
        }

        /// <summary>
        /// Taking m_syncRoot makes this wait until any message in progress has finished.
        /// </summary>
        public void setHardAlarmActive(bool activeOrNot)
        {
            this.logToFile("About setHA..", true);
            
            lock (this.m_syncRoot)
            {
                this.m_hardAlarmActive = activeOrNot;
            }
            
            this.logToFile("Done setOP..", true);
        }

        /// <summary>
        /// Reads the flag without taking m_syncRoot.
        /// </summary>
        public bool getHardAlarmActive()
        {
            return this.m_hardAlarmActive;
        }

        /// <summary>
        /// Like setHardAlarmActive, it waits for a running execute call before changing the flag.
        /// </summary>
        public void setOperationModeStop(bool stopOrNot)
        {
            this.logToFile("About setOP..", true);
            lock (this.m_syncRoot)
            {
                this.m_operationModeStop = stopOrNot;
            }
            
            this.logToFile("Done setOP..", true);
        }

        /// <summary>
        /// Waits for any running execute call, so a message already in progress is not cut off by
        /// the status change.
        /// </summary>
        public void setCANStatus(CAN_STATUS newCANStatus)
        {
            this.logToFile("About setCANStatus..", true);
            lock (this.m_syncRoot)
            {
                this.m_canStatus = newCANStatus;
            }

            this.logToFile("Done setCANStatus..", true);
        }

        /// <summary>
        /// Scales a percent to the 8-bit output as percent × 255 / 21.6 × 20 / 100, which is about
        /// 2.3611 per percent, so 50 gives 118 and 100 gives 236. The five listed group ids use /
        /// 120 instead, which is about 1.9676, so 50 gives 98. Math.Round rounds halves to even.
        /// </summary>
        public int convertAnalogOutFromPercentTo8BitValue(int percentValue, int logicalId)
        {
            //8 bit value = 255 = 100% (full value)
            int ymax = 255; //full value
            int ymin = 0;

            double xmax = 21.6; //Scale dependet
            double xmin = 0;

            int xhlim = 20; //Scale number of belts
            int callResult = 0;

            switch (logicalId)   
            {
                case 33003:  //IN GROUP 1
                case 33103:  //IN GROUP 2
                case 33203:  //IN GROUP 3
                case 33303:  //IN GROUP 4
                case 33403:  //IN GROUP 5

                    // 255 is an int divided by the double 21.6, so the whole factor is computed in
                    // double: 11.8056 × 20 / 120 ≈ 1.9676.
                    double k2 = (ymax - ymin) / (xmax - xmin) * xhlim / 120;
                    callResult = (int)Math.Round(percentValue * k2, 0);
                    break;

                default:      //Other distribution and outlets
                    // 11.8056 × 20 / 100 ≈ 2.3611.
                    double k1 = (ymax - ymin) / (xmax - xmin) * xhlim / 100;
                    callResult = (int)Math.Round(percentValue * k1, 0);
                    break;
            }

            return callResult;
        }

        /// <summary>
        /// Inverse of convertAnalogOutFromPercentTo8BitValue with the same factors; rounding means
        /// a round trip can drift by one. For example, 118 gives 118 / 2.3611 ≈ 49.98, which rounds
        /// to 50.
        /// </summary>
        public int convertAnalogOutFrom8BitValueToPercent(int bitValue, int logicalId)
        {
            //8 bit value = 255 = 100% (full value)
            int ymax = 255; //full value
            int ymin = 0;

            double xmax = 21.6; //Scale dependet
            double xmin = 0;

            int xhlim = 20; //Scale number of belts
            int callResult = 0;

            switch (logicalId)
            {
                case 33003:  //IN GROUP 1
                case 33103:  //IN GROUP 2
                case 33203:  //IN GROUP 3
                case 33303:  //IN GROUP 4
                case 33403:  //IN GROUP 5

                    double k2 = (ymax - ymin) / (xmax - xmin) * xhlim / 120;
                    // For example, 98 gives 98 / 1.9676 ≈ 49.81, which rounds to 50.
                    callResult = (int)Math.Round(bitValue / k2, 0);
                    break;

                default:      //Other distribution and outlets
                    double k1 = (ymax - ymin) / (xmax - xmin) * xhlim / 100;
                    callResult = (int)Math.Round(bitValue / k1, 0);
                    break;
            }

            return callResult;
        }

        /// <summary>
        /// Parks a remote entry in the slot for its event id; the entry keeps its remote Node and
        /// original ids, because parking happens before the id shift.
        /// </summary>
        private void addRemoteEventListeners(IODataMessage data)
        {
            IOMsg ioMsg;

            lock (this.m_queueOfRemoteEventListeners.SyncRoot)
            {
                // EventID must be 1 to 10, or the indexing throws.
                ioMsg = this.m_queueOfRemoteEventListeners[data.EventID - 1];
                // Clearing the event id means that, when replayed, the entry takes the send branch
                // in createTableOfRemoteIOMsgs instead of being parked again.
                data.EventID = 0;
                ioMsg.MessagesAL.Add(data);
            }
        }

        #endregion

        #region Observer implementation of IIOMsgOberver

        public void logicalUnitChanged(IOMsg msg)
        {
        }

        /// <summary>
        /// Runs without m_syncRoot on purpose: the executing thread holds that lock while it polls,
        /// so a callback that took the lock would wait until the poll timed out.
        /// </summary>
        public void IOActionPerformed(IOMsg msg)
        {
            this.ioOperationSucceed = true;
            this.waitingForCAN = false;

        }

        /// <summary>
        /// Clears the wait the same way but marks the local part as failed.
        /// </summary>
        public void IOActionFailed(IOMsg msg)
        {
            this.ioOperationSucceed = false;
            this.waitingForCAN = false;
        }

        public void thresholdReachedOnPhysicalIn(IOMsg msg)
        {
        }

        public void thresholdFailureOnPhysicalIn(IOMsg msg)
        {
        }

        #endregion

        #region OnEvent

        /// <summary>
        /// Takes a copy of the slot and empties it inside one lock, so entries parked at the same
        /// moment are neither lost nor replayed twice.
        /// </summary>
        public void eventOnCANSucceeded(int eventId)
        {
            IOMsg ioMsg;

            lock (this.m_queueOfRemoteEventListeners.SyncRoot)
            {
                ioMsg = this.m_queueOfRemoteEventListeners[eventId - 1].clone();
                this.m_queueOfRemoteEventListeners[eventId - 1].MessagesAL.Clear();
            }

            // Gives the replayed message a new id, so its CAN subscription does not collide with
            // the one from the slot's original message.
            ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            if (ioMsg.MessagesAL.Count > 0)
            {
                // Replays through the hard-alarm path, so the parked commands run even while a
                // hard alarm or stop mode is set.
                this.executeHardAlarmIOMsg(ioMsg);
            }
        }

        /// <summary>
        /// Handled exactly like eventOnCANSucceeded: the parked entries are replayed and not
        /// discarded.
        /// </summary>
        public void eventOnCANFailed(int eventId)
        {
            IOMsg ioMsg;

            lock (this.m_queueOfRemoteEventListeners.SyncRoot)
            {
                ioMsg = this.m_queueOfRemoteEventListeners[eventId - 1].clone();
                this.m_queueOfRemoteEventListeners[eventId - 1].MessagesAL.Clear();
            }

            ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            if (ioMsg.MessagesAL.Count > 0)
            {
                this.executeHardAlarmIOMsg(ioMsg);
            }
        }

        #endregion

        #region CanEvent

        /// <summary>
        /// Each CAN event is treated as a success for its event id.
        /// </summary>
        public void CanEvent(object sender, CANEventArgs args)
        {
            this.eventOnCANSucceeded(args.CanEventId);
        }

        #endregion
    }
}

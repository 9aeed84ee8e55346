/*
 * Interprets stored command processes. Each one runs on a background thread from a given step,
 * taking the steps in ascending CommandStepNo. Each step is marked ACTIVE in the database before
 * it runs and NOT_ACTIVE after. Waiting steps store their progress on the step itself (wait end,
 * start pulse count, transfer id), so a restarted step carries on from there. Calls to
 * exeuteCommandProcess made before startCommandProcessInterpreter are queued under m_lock and
 * started in arrival order once it is called. Mixsilo delivery steps share m_viewDeliveryAL, and a
 * snapshot of it goes to the GUI after each change.
 */
using System;
using System.Collections;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Runs command processes (CommandProcessHolder) step by step, each process on its own thread,
    /// from the step handed to exeuteCommandProcess on, in CommandStepNo order. The running step is
    /// marked ACTIVE in the database, so loadCommandProcess restarts it after a breakdown. Steps
    /// handed over before startCommandProcessInterpreter wait until it is called.
    /// </summary>
    public class CommandInterpreter_BW
    {
        /// <summary>
        /// Returned by findStep when no step exists at or after the number asked for, and by
        /// executeStep when the process must stop after the current step.
        /// </summary>
        private const int END_OF_PROCESS = -1;
        /// <summary>
        /// Every waiting step polls at this interval, so a wait ends up to half a second after its
        /// condition becomes true.
        /// </summary>
        private const int POLL_INTERVAL_MS = 500;

        private static CommandInterpreter_BW instance = null;
        private static object instanceLock = new object();

        /// <summary>
        /// Guards m_started and m_waitingSteps together; m_viewDeliveryAL is locked on itself
        /// instead.
        /// </summary>
        private object m_lock = new object();
        private bool m_started;
        private Queue m_waitingSteps = new Queue();
        private ArrayList m_viewDeliveryAL = new ArrayList();

        private CommandInterpreter_BW()
        {
        }

        public static CommandInterpreter_BW Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new CommandInterpreter_BW();
                    }
                    return instance;
                }
            }
        }

        public void startCommandProcessInterpreter()
        {
            object[] steps;
            // m_started is set and the queue drained inside one lock. A step handed over at the
            // same moment either lands in the queue before the drain or sees m_started true and
            // starts at once, so none is lost. A second call finds the queue empty. The threads
            // are started outside the lock.
            lock (m_lock)
            {
                m_started = true;
                steps = m_waitingSteps.ToArray();
                m_waitingSteps.Clear();
            }
            foreach (CommandStep commandStep in steps)
            {
                startCommandProcessThread(commandStep);
            }
        }

        /// <summary>
        /// Runs the command process of the step, starting at that step.
        /// </summary>
        public void exeuteCommandProcess(CommandStep commandStep)
        {
            lock (m_lock)
            {
                // This check shares m_lock with startCommandProcessInterpreter, so no step can be
                // enqueued after the queue has been drained.
                if (!m_started)
                {
                    m_waitingSteps.Enqueue(commandStep);
                    return;
                }
            }
            startCommandProcessThread(commandStep);
        }

        public void clearViewDeliveryAL()
        {
            lock (m_viewDeliveryAL)
            {
                m_viewDeliveryAL.Clear();
            }
        }

        private void startCommandProcessThread(CommandStep commandStep)
        {
            // Background threads do not keep the server process alive. A command process still
            // running at shutdown is cut off, and its current step stays marked ACTIVE in the
            // database.
            Thread thread = new Thread(new ParameterizedThreadStart(runCommandProcess));
            thread.Name = "CommandProcess " + commandStep.CommandProcessId;
            thread.IsBackground = true;
            thread.Start(commandStep);
        }

        private void runCommandProcess(object state)
        {
            CommandStep firstStep = (CommandStep)state;
            try
            {
                CommandProcess commandProcess = CommandProcessHolder.Instance.getCommandProcess(firstStep.CommandProcessId);
                // A process id that the holder does not know is logged, and the thread ends
                // without touching any step.
                if (commandProcess == null)
                {
                    LogToFile.Instance.logALineToFile("Command process " + firstStep.CommandProcessId + " not found", true);
                    return;
                }
                // Only a process that is not yet ACTIVE is written. The state is set on the object
                // returned by clone() and stored through updateCommandProcess.
                if (commandProcess.CommandState != COMMAND_STATE.ACTIVE)
                {
                    CommandProcess changed = commandProcess.clone();
                    changed.CommandState = COMMAND_STATE.ACTIVE;
                    CommandProcessHolder.Instance.updateCommandProcess(changed);
                }
                // findStep picks the lowest step number at or above the one given, so gaps in the
                // numbering are skipped. For example, with steps 1, 2 and 5, a next of 3 runs step
                // 5.
                int stepNo = findStep(commandProcess, firstStep.CommandStepNo);
                while (stepNo != END_OF_PROCESS)
                {
                    CommandStep commandStep = (CommandStep)commandProcess.CommandStepHT[stepNo];
                    // The ACTIVE mark is stored before the step runs. If executeStep throws, the
                    // step stays ACTIVE and the loop ends in the catch below.
                    setStepState(commandStep, COMMAND_STATE.ACTIVE);
                    int next = executeStep(commandProcess, commandStep);
                    // The done step has already deleted the process, so the loop leaves before
                    // writing this step back as NOT_ACTIVE.
                    if (commandStep.CommandType == COMMAND_STEP_TYPE.COMMAND_PROCESS_DONE)
                    {
                        break;
                    }
                    setStepState(commandStep, COMMAND_STATE.NOT_ACTIVE);
                    // A next of END_OF_PROCESS (from a jump or the done step) stops the loop
                    // without a search. A next beyond the highest step also ends it, because
                    // findStep then returns END_OF_PROCESS.
                    stepNo = next == END_OF_PROCESS ? END_OF_PROCESS : findStep(commandProcess, next);
                }
            }
            catch (Exception e)
            {
                // Any failure, whether a refused output, a failed controller call or a database
                // write, ends only this process's thread. The process stays in the database with
                // its failing step marked ACTIVE.
                LogToFile.Instance.logALineToFile("Command process " + firstStep.CommandProcessId + ": " + e.Message + "\n" + e.StackTrace, true);
            }
        }

        /// <summary>
        /// Runs one step and returns the number of the step to go on with, or END_OF_PROCESS.
        /// </summary>
        private int executeStep(CommandProcess commandProcess, CommandStep commandStep)
        {
            LogToFile.Instance.logALineToFile("Command process " + commandProcess.CommandProcessId + " step " + commandStep.CommandStepNo + ": " + commandStep.CommandType, false);
            // By default the step with the next number follows; findStep turns a number with no
            // step into the next existing one.
            int next = commandStep.CommandStepNo + 1;
            switch (commandStep.CommandType)
            {
                case COMMAND_STEP_TYPE.SET_OUT:
                    // Int1 is the logical output and Int2 the value to write. A refused message
                    // stops the process through the exception.
                    if (!ExecuteIOMsg.Instance.executeIOMsg(createOutputMessage(commandStep.Int1, commandStep.Int2)))
                    {
                        throw new Exception("Output " + commandStep.Int1 + " could not be set");
                    }
                    break;
                case COMMAND_STEP_TYPE.CHECK_DIGITAL_IN:
                    // Int3 is the step to branch to when the input does not hold Int2; an Int3 of
                    // 0 or less means no branch. For example, with Int2 1, Int3 20 and the input
                    // at 0, step 20 runs next; with the input at 1, the next number follows.
                    if (getLogicState(commandStep.Int1) != commandStep.Int2 && commandStep.Int3 > 0)
                    {
                        next = commandStep.Int3;
                    }
                    break;
                case COMMAND_STEP_TYPE.WAIT_FOR_DIGITAL_IN:
                    // There is no timeout: the thread polls until the input equals Int2, however
                    // long that takes.
                    while (getLogicState(commandStep.Int1) != commandStep.Int2)
                    {
                        Thread.Sleep(POLL_INTERVAL_MS);
                    }
                    break;
                case COMMAND_STEP_TYPE.WAIT_FOR_ANALOG_IN:
                    // An analog wait ends once the value reaches Int2 or more, not only on an
                    // exact match.
                    while (getLogicState(commandStep.Int1) < commandStep.Int2)
                    {
                        Thread.Sleep(POLL_INTERVAL_MS);
                    }
                    break;
                case COMMAND_STEP_TYPE.WAIT_TIME:
                    // The end of the wait is kept in Time, so a restarted step waits only for the rest.
                    if (commandStep.Time == new DateTime())
                    {
                        // Int1 is the wait in seconds. With Int1 30, the stored end lies 30 s
                        // after the first start; a restart 20 s in waits only the remaining 10 s.
                        commandStep.Time = DateTime.Now.AddSeconds(commandStep.Int1);
                        CommandProcessHolder.Instance.updateCommandStep(commandStep);
                    }
                    while (DateTime.Now < commandStep.Time)
                    {
                        Thread.Sleep(POLL_INTERVAL_MS);
                    }
                    break;
                case COMMAND_STEP_TYPE.CHANGE_COMMANDPROCESS_ACTION_TYPE:
                    // The held process object is changed directly and then stored, so later steps
                    // of this thread see the new action type.
                    commandProcess.ActionType = (COMMAND_PROCESS_ACTION_TYPE)commandStep.Int1;
                    CommandProcessHolder.Instance.updateCommandProcess(commandProcess);
                    break;
                case COMMAND_STEP_TYPE.UPDATE_AGITATOR_STATUS:
                    ProgramInterpreter.Instance.informGuiAboutAgitator();
                    break;
                case COMMAND_STEP_TYPE.REG_TRANSFER_TO_MIXSILO:
                    lock (m_viewDeliveryAL)
                    {
                        // The delivery stays listed until an UPDATE_GUI_DELIVERY_DONE step for the
                        // same mixsilo removes it, or until clearViewDeliveryAL empties the list.
                        m_viewDeliveryAL.Add(new MPViewDelivery(commandProcess.ScaleId, commandStep.Int1, 0, false,
                            commandProcess.MixsiloId, 0, 0, commandStep.Int2, commandProcess.MixId,
                            commandProcess.MixId1, commandProcess.MixId2, commandProcess.TransferAmountKg));
                    }
                    informGuiAboutDeliveries(commandProcess);
                    break;
                case COMMAND_STEP_TYPE.UPDATE_GUI_DELIVERY_DONE:
                    lock (m_viewDeliveryAL)
                    {
                        // Walking backward lets RemoveAt drop entries without skipping the entry
                        // that follows each removed index.
                        for (int i = m_viewDeliveryAL.Count - 1; i >= 0; i--)
                        {
                            if (((MPViewDelivery)m_viewDeliveryAL[i]).DeliveryToMixsiloId == commandProcess.MixsiloId)
                            {
                                m_viewDeliveryAL.RemoveAt(i);
                            }
                        }
                    }
                    informGuiAboutDeliveries(commandProcess);
                    break;
                case COMMAND_STEP_TYPE.JUMP_TO_COMMAND_PROCESS:
                    // Process Int1 is started from its step Int2 on a thread of its own, and this
                    // process then ends. An unknown target process or step is passed over without
                    // a log line, yet this process still ends.
                    CommandProcess jumpTo = CommandProcessHolder.Instance.getCommandProcess(commandStep.Int1);
                    if (jumpTo != null && jumpTo.CommandStepHT[commandStep.Int2] != null)
                    {
                        exeuteCommandProcess((CommandStep)jumpTo.CommandStepHT[commandStep.Int2]);
                    }
                    next = END_OF_PROCESS;
                    break;
                case COMMAND_STEP_TYPE.DF_CREATE_ACTIVE_DELIVERY:
                    // Each DF step hands its controller's bool to succeeded, which turns false
                    // into an exception that ends the process. Here Int6 is cast to the stop
                    // condition.
                    succeeded(DF_PulseCounterController.Instance.createActiveDelivery(commandStep.Int1, commandStep.Int2, commandStep.Int3,
                        commandStep.Int4, (DF_STOP_CONDITION)commandStep.Int6, commandStep.Int5, 0, 0), commandStep);
                    break;
                case COMMAND_STEP_TYPE.DF_SET_DELIVERYPLANTOUTLET_LOGICSTATE:
                case COMMAND_STEP_TYPE.DF_SET_VALVE_LOGICSTATE:
                case COMMAND_STEP_TYPE.DF_SET_LIGHT_LOGICSTATE:
                case COMMAND_STEP_TYPE.DF_SET_DELIVERYPLANT_LEVEL_LOGICSTATE:
                case COMMAND_STEP_TYPE.DF_SET_FEEDHOPPER_LOGICSTATE:
                case COMMAND_STEP_TYPE.DF_SET_SECTION_DELIVERYPLANT_LOGICSTATE:
                case COMMAND_STEP_TYPE.DF_SET_RECEIVER_OUTLET_LOGICSTATE:
                    // All seven equipment step types make the same call. The step type itself is
                    // not passed on, so what gets set depends only on Int1 to Int5.
                    succeeded(DF_DeliveryEquipmentController.Instance.updateEquipmentState(commandStep.Int1, commandStep.Int2,
                        commandStep.Int3, commandStep.Int4, commandStep.Int5), commandStep);
                    break;
                case COMMAND_STEP_TYPE.DF_UPDATE_FEEDHOPPER_ISRUNNING:
                    // Int3 above 0 means started. The pulse counter's active delivery is updated
                    // first, then the feedhopper's own running flag; either failure stops the
                    // process.
                    succeeded(commandStep.Int3 > 0
                        ? DF_PulseCounterController.Instance.updateActiveDeliveryFeedhopperStarted(commandStep.Int1, commandStep.Int2)
                        : DF_PulseCounterController.Instance.updateActiveDeliveryFeedhopperStopped(commandStep.Int1, commandStep.Int2), commandStep);
                    updateFeedhopperIsRunning(commandStep, commandStep.Int1, (FEEDHOPPER_RUNNING_AS)commandStep.Int2, commandStep.Int3 > 0);
                    break;
                case COMMAND_STEP_TYPE.DF_UPDATE_FEEDHOPPER_NEW_DELIVERY_STARTED:
                    succeeded(DF_DeliveryEquipmentController.Instance.updateFeedhopperNewDeliveryStarted(commandStep.Int1, commandStep.Int2,
                        commandStep.Int3), commandStep);
                    break;
                case COMMAND_STEP_TYPE.DF_UPDATE_FEEDHOPPER_DELIVERY_DONE:
                    succeeded(DF_DeliveryEquipmentController.Instance.updateFeedhopperDeliveryDone(commandStep.Int1, commandStep.Int2,
                        commandStep.Int3, commandStep.Int4, (FEEDHOPPER_RUNNING_AS)commandStep.Int5), commandStep);
                    break;
                case COMMAND_STEP_TYPE.DF_REG_TRANSFER_FROM_MIXSILO:
                    // The transfer id is kept in Long1, so a restarted step registers under the same id.
                    if (commandStep.Long1 == 0)
                    {
                        // The id is fetched and stored on the step before the registration call,
                        // so a failed call followed by a restart also reuses it.
                        commandStep.Long1 = HolderFacade_BC.Instance.getTransferId(ProcessControllerHolder.Instance.ThisMachine.Id);
                        CommandProcessHolder.Instance.updateCommandStep(commandStep);
                    }
                    succeeded(DF_PulseCounterController.Instance.regTransferFromMixsilo(commandStep.Int1, commandStep.Int2, commandStep.Int3,
                        commandStep.Int4, commandStep.Long1, commandStep.Long1, commandStep.Int5, commandStep.Int6), commandStep);
                    break;
                case COMMAND_STEP_TYPE.DF_WAIT_FEEDHOPPER_ROUNDS:
                    // Int1 is the delivery plant, Int2 the feedhopper and Int3 the pulses to wait
                    // for.
                    waitForPulses(commandStep, commandStep.Int1, commandStep.Int2, commandStep.Int3);
                    break;
                case COMMAND_STEP_TYPE.DF_PAUSE_IN_DISCS:
                    // A pause in discs counts on the delivery plant's own counter, Int2 being the
                    // pulse count.
                    waitForPulses(commandStep, commandStep.Int1, 0, commandStep.Int2);
                    break;
                case COMMAND_STEP_TYPE.DF_DELETE_ACTIVE_DELIVERY:
                    succeeded(DF_ActiveDeliveryHolder.Instance.deleteActiveDelivery(commandStep.Int1), commandStep);
                    break;
                case COMMAND_STEP_TYPE.COMMAND_PROCESS_DONE:
                    // The process is deleted here; runCommandProcess then breaks on this step type
                    // without writing the step back.
                    CommandProcessHolder.Instance.deleteCommandProcess(commandProcess.CommandProcessId);
                    next = END_OF_PROCESS;
                    break;
                default:
                    // Unknown step types are logged and skipped, and the process goes on with the
                    // next number.
                    LogToFile.Instance.logALineToFile("Command step type " + commandStep.CommandType + " is not run; step " + commandStep.CommandStepNo + " passed over", true);
                    break;
            }
            return next;
        }

        /// <summary>
        /// Turns a controller's false into an exception naming the step, which runCommandProcess
        /// logs before ending the thread.
        /// </summary>
        private static void succeeded(bool done, CommandStep commandStep)
        {
            if (!done)
            {
                throw new Exception("Step " + commandStep.CommandStepNo + " (" + commandStep.CommandType + ") failed");
            }
        }

        /// <summary>
        /// Waits until the pulse counter of the delivery plant (feedhopper 0) or of a feedhopper has
        /// moved on by the given pulses. The count at the start is kept in Long1, marked by Time,
        /// so a restarted step waits only for the rest.
        /// </summary>
        private void waitForPulses(CommandStep commandStep, int deliveryPlantId, int feedhopperId, int pulses)
        {
            // Time, not Long1, marks that the start count was saved, because a start count of 0 is
            // a real value that Long1 could hold.
            if (commandStep.Time == new DateTime())
            {
                commandStep.Time = DateTime.Now;
                commandStep.Long1 = ((DF_PulseCounter)DF_PulseCounterHolder.Instance.getPulseCounter(deliveryPlantId, feedhopperId).EntityObject).PulseCount;
                CommandProcessHolder.Instance.updateCommandStep(commandStep);
            }
            // With a start count of 1000 and pulses 50, the wait ends once the counter reads 1050
            // or more. There is no timeout.
            while (((DF_PulseCounter)DF_PulseCounterHolder.Instance.getPulseCounter(deliveryPlantId, feedhopperId).EntityObject).PulseCount - commandStep.Long1 < pulses)
            {
                Thread.Sleep(POLL_INTERVAL_MS);
            }
        }

        /// <summary>
        /// The feedhopper of the receiver's active delivery runs (or stops) as the step says, so
        /// checkPulseCounters counts its pulses while it runs; at its stop its stop pulse value is
        /// taken.
        /// </summary>
        private static void updateFeedhopperIsRunning(CommandStep commandStep, int receiverId, FEEDHOPPER_RUNNING_AS runningAs, bool running)
        {
            DF_ActiveDelivery activeDelivery = (DF_ActiveDelivery)DF_ActiveDeliveryHolder.Instance.getActiveDelivery(receiverId).EntityObject;
            // The receiver's active delivery names two feedhoppers; runningAs picks the secondary
            // one, and any other value picks the main one.
            int feedhopperId = runningAs == FEEDHOPPER_RUNNING_AS.SECONDARY ? activeDelivery.SecondaryFeedhopperId : activeDelivery.FeedhopperId;
            DF_Feedhopper feedhopper = ((DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(feedhopperId, activeDelivery.DeliveryPlantId).EntityObject).clone();
            feedhopper.IsRunning = running;
            feedhopper.RunningAs = runningAs;
            // On a stop, the feedhopper's current pulse count is stored as its stop value before
            // the update is written.
            if (!running)
                feedhopper.StopPulseValue = ((DF_PulseCounter)DF_PulseCounterHolder.Instance.getPulseCounter(activeDelivery.DeliveryPlantId, feedhopperId).EntityObject).PulseCount;
            succeeded(DF_FeedhopperHolder.Instance.updateFeedhopper(feedhopper).Succeed, commandStep);
        }

        private static int findStep(CommandProcess commandProcess, int stepNo)
        {
            // Scans all steps each time for the smallest number not below stepNo, so hashtable
            // order does not matter. With steps 10, 20 and 30, stepNo 15 gives 20, and stepNo 31
            // gives END_OF_PROCESS.
            int found = END_OF_PROCESS;
            foreach (CommandStep commandStep in commandProcess.CommandStepHT.Values)
            {
                if (commandStep.CommandStepNo >= stepNo && (found == END_OF_PROCESS || commandStep.CommandStepNo < found))
                {
                    found = commandStep.CommandStepNo;
                }
            }
            return found;
        }

        private void setStepState(CommandStep commandStep, COMMAND_STATE state)
        {
            CommandStep changed = commandStep.clone();
            changed.CommandState = state;
            // A failed write throws DatabaseErrorException and ends the process, so in the loop no
            // step runs unless its ACTIVE mark was stored.
            if (!CommandProcessHolder.Instance.updateCommandStep(changed).Succeed)
            {
                throw new DatabaseErrorException("updateCommandStep failed");
            }
        }

        private int getLogicState(int logicIOId)
        {
            LogicIO logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicIOId).EntityObject;
            // A missing logic IO throws instead of returning a value, so a wait on an unknown
            // input ends the process rather than polling forever.
            if (logicIO == null)
            {
                throw new Exception("Logic IO " + logicIOId + " not found");
            }
            return logicIO.LogicState;
        }

        private IOMsg createOutputMessage(int logicIOId, int value)
        {
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            IODataMessage dataMsg = new IODataMessage();
            dataMsg.LogicalId = logicIOId;
            // The message returned by getPhysicalId is the one that is kept, so the write type and
            // value are set only after the lookup.
            dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
            dataMsg.IoMessageType = IO_MESSAGE_TYPE.MSG_TYPE_WRITE;
            dataMsg.TheValue = value;
            msg.addDataMessage(dataMsg);
            return msg;
        }

        private void informGuiAboutDeliveries(CommandProcess commandProcess)
        {
            // Negative creator ids are sent as 0; for example, -1 becomes 0.
            OperationMessage message = new OperationMessage(Clock.Instance.getTime(), ProgramLineType.MIX_DELIVERY_TO_MIXSILO,
                PROGRAMLINE_STATUS_MESSAGE.PLANT_ACTIVITY_CHANGED, Math.Max(commandProcess.CreatedByProgramProcessId, 0),
                Math.Max(commandProcess.CreatedByProgramProcessStepNo, 0), commandProcess.ScaleId, AgitatorSpeed.NONE);
            lock (m_viewDeliveryAL)
            {
                // The list is copied under its lock, so the GUI call works on a snapshot while
                // other process threads go on changing the list.
                message.MPViewDeliveryAL = (ArrayList)m_viewDeliveryAL.Clone();
            }
            ClientServiceAgent.Instance.programLineStatus(message);
        }
    }
}

/*
 * Turns the program line's dry-feed orders into one command process of numbered steps and stores
 * it together with the updated orders and the line state. createCommandProcesses walks the orders
 * by their integer keys. For each receiver it splits the delivery equipment into feedhopper
 * outputs and route outputs by logic id block, then appends steps through addStep, which numbers
 * them in the order they are added. Route outputs are opened before the feedhopper outputs and
 * closed after them, each list in reverse. With a second mixsilo, the feedhopper speeds from
 * calcAnalogFeedhopperSpeed feed the multiphase rounds calculation.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class DF_MixDelivery_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        /// <summary>
        /// Builds the command process of the delivery and stores it, with the orders moved on to
        /// TRANSFER and the line's state, in one transaction. Per order, in delivery order: the
        /// active delivery is created, the route reserved for the receiver is opened, the
        /// feedhopper runs the rounds the amount needs (its delivery done handed on to the next
        /// receiver), the feed left in the passage is carried to the receiver and the transfer
        /// from the mixsilo registered, the route is closed (freeing the reservation) and the
        /// active delivery deleted. Without an order list the orders are read again. Returns null
        /// when there is nothing to deliver.
        /// </summary>
        private CommandProcess createCommandProcesses(Hashtable receiversOrder)
        {
            // If no list is passed, the orders are read again, and a null result from that read
            // means no process is built.
            if (receiversOrder == null)
                receiversOrder = getDeliveryReceiverOrder();
            if (receiversOrder == null)
                return null;

            CommandProcess commandProcess = new CommandProcess();
            commandProcess.CommandProcessId = CommandProcessHolder.Instance.getCommandProcessId();
            commandProcess.CommandProcessType = COMMAND_PROCESS_TYPE.NORMAL_PROCESS;
            commandProcess.CommandState = COMMAND_STATE.NOT_ACTIVE;
            commandProcess.ActionType = COMMAND_PROCESS_ACTION_TYPE.DF_DELIVERY_DRYFEED_PLANT;
            commandProcess.CreatedByProgramProcessId = m_programline.FK_ProgramProcess_Number;
            commandProcess.CreatedByProgramProcessStepNo = m_programline.StepNumber;
            commandProcess.ScaleId = m_programline.ScaleId;
            commandProcess.CommandProcessStartTime = DateTime.Now;

            // This holds the equipment of every receiver, and each order below keeps only the
            // entries whose ReceiverId matches its receiver.
            Hashtable equipmentHT = (Hashtable)DF_DeliveryEquipmentHolder.Instance.getAllDeliveryEquipmentHT().EntityObject;
            ArrayList updatedLogOrdersAL = new ArrayList();
            int plantId = m_programline.DeliveryPlantId;
            // Orders are read by the integer keys 1 to Count, which sets the delivery order, and
            // receiversOrder[i + 1] below relies on the same keys.
            for (int i = 1; i <= receiversOrder.Count; i++)
            {
                // TRANSFER is set on the clone, and these clones are the orders written with the
                // process.
                LogOrder logOrder = ((LogOrder)receiversOrder[i]).clone();
                logOrder.Status = LOG_ORDER_STATUS.TRANSFER;
                updatedLogOrdersAL.Add(logOrder);
                int receiverId = logOrder.ReceiverId;
                int feedhopperId = logOrder.MixSiloId1;
                // The process keeps the first nonzero mixsilo id met among the orders, and later
                // orders leave it unchanged.
                if (commandProcess.MixsiloId == 0)
                    commandProcess.MixsiloId = feedhopperId;

                ArrayList routeAL = new ArrayList();
                ArrayList feedhopperAL = new ArrayList();
                foreach (DF_DeliveryEquipment equipment in equipmentHT.Values)
                {
                    // Feedhopper outputs and their valves go to feedhopperAL and all other
                    // equipment goes to the route, so the route is open before any feedhopper
                    // output is activated.
                    if (equipment.ReceiverId == receiverId)
                        (isFeedhopperOutput(equipment.LogicId) ? feedhopperAL : routeAL).Add(equipment.LogicId);
                }
                // Activation runs in ascending logic id, and the deactivation loops below walk the
                // same lists from the end.
                routeAL.Sort();
                feedhopperAL.Sort();

                addStep(commandProcess, COMMAND_STEP_TYPE.DF_CREATE_ACTIVE_DELIVERY, receiverId, plantId,
                    (int)m_programline.ReceiverUnit, feedhopperId, logOrder.Id, (int)DF_STOP_CONDITION.AMOUNT);
                foreach (int logicId in routeAL)
                    addStep(commandProcess, outputStepType(logicId), logicId, ACTIVATE, 0, 0, receiverId, 0);
                foreach (int logicId in feedhopperAL)
                    addStep(commandProcess, COMMAND_STEP_TYPE.DF_SET_FEEDHOPPER_LOGICSTATE, logicId, ACTIVATE, 0, 0, receiverId, 0);

                // If an order has no mixsilo (id 0 or less), it only gets the active delivery and
                // its route and feedhopper outputs opened and closed.
                if (feedhopperId > 0)
                {
                    int rounds;
                    int roundsFeedhopperId = feedhopperId;
                    // With a second mixsilo, the multiphase calculation also picks which
                    // feedhopper's rounds the wait counts, through roundsFeedhopperId.
                    if (logOrder.MixSiloId2 > 0)
                    {
                        int primarySpeed, secondarySpeed;
                        calcAnalogFeedhopperSpeed(logOrder, plantId, out primarySpeed, out secondarySpeed);
                        rounds = calcFeedhopperRoundsForAmountMultiphase(logOrder, out roundsFeedhopperId, primarySpeed, secondarySpeed);
                    }
                    else
                    {
                        rounds = calcFeedhopperRoundsForAmount(logOrder);
                    }
                    addFeedhopperRunningSteps(commandProcess, logOrder, ACTIVATE);
                    addStep(commandProcess, COMMAND_STEP_TYPE.DF_UPDATE_FEEDHOPPER_NEW_DELIVERY_STARTED, feedhopperId, plantId, receiverId, 0, 0, 0);
                    addStep(commandProcess, COMMAND_STEP_TYPE.DF_WAIT_FEEDHOPPER_ROUNDS, plantId, roundsFeedhopperId, rounds, 0, 0, 0);
                    // The hand-over to the next receiver is added only between orders, because the
                    // last order has no next receiver.
                    if (i < receiversOrder.Count)
                        addStep(commandProcess, COMMAND_STEP_TYPE.DF_UPDATE_FEEDHOPPER_DELIVERY_DONE, feedhopperId, plantId, receiverId,
                            ((LogOrder)receiversOrder[i + 1]).ReceiverId, (int)FEEDHOPPER_RUNNING_AS.PRIMARY, 0);
                }
                for (int j = feedhopperAL.Count - 1; j >= 0; j--)
                    addStep(commandProcess, COMMAND_STEP_TYPE.DF_SET_FEEDHOPPER_LOGICSTATE, (int)feedhopperAL[j], DEACTIVATE, 0, 0, receiverId, 0);
                if (feedhopperId > 0)
                {
                    addFeedhopperRunningSteps(commandProcess, logOrder, DEACTIVATE);
                    // The pause, measured as the passage's flow distance in discs, runs after the
                    // feedhoppers stop, so the feed still in the passage reaches the receiver
                    // before the transfer is registered and the route is closed.
                    addStep(commandProcess, COMMAND_STEP_TYPE.DF_PAUSE_IN_DISCS, plantId, DF_DeliveryEquipmentController.Instance.calcDeliveryPassageFlowDistanceInDiscs(
                        receiverId, plantId, m_programline.ReceiverUnit, feedhopperId), 0, 0, 0, 0);
                    addStep(commandProcess, COMMAND_STEP_TYPE.DF_REG_TRANSFER_FROM_MIXSILO, receiverId, (int)m_programline.ReceiverUnit,
                        feedhopperId, plantId, 0, logOrder.Id);
                }
                for (int j = routeAL.Count - 1; j >= 0; j--)
                    addStep(commandProcess, outputStepType((int)routeAL[j]), (int)routeAL[j], DEACTIVATE, 0, 0, receiverId, 0);
                addStep(commandProcess, COMMAND_STEP_TYPE.DF_DELETE_ACTIVE_DELIVERY, receiverId, 0, 0, 0, 0, 0);
            }
            // A single COMMAND_PROCESS_DONE step ends the process after every order.
            addStep(commandProcess, COMMAND_STEP_TYPE.COMMAND_PROCESS_DONE, 0, 0, 0, 0, 0, 0);

            // The state is set before the insert so that the stored state object carries this
            // process id and the CLEANING state.
            FirstCommandProcessId = commandProcess.CommandProcessId;
            PersistentProgramLineState = (int)DF_MIX_DELIVERY_STATE.CLEANING;
            ArrayList commandProcessAL = new ArrayList();
            commandProcessAL.Add(commandProcess);
            // The process, the state object and the TRANSFER orders are written by one call, and a
            // failure throws instead of returning an unstored process.
            if (!CommandProcessHolder.Instance.insertCommandProcess(commandProcessAL, PersistentProgramLineStateObject, updatedLogOrdersAL, null).Succeed)
            {
                throw new DatabaseErrorException("insertCommandProcess failed");
            }
            return commandProcess;
        }

        /// <summary>
        /// With DEACTIVATE the same call clears the flags that ACTIVATE set, including SECONDARY
        /// when the order has a second mixsilo.
        /// </summary>
        private static void addFeedhopperRunningSteps(CommandProcess commandProcess, LogOrder logOrder, int running)
        {
            addStep(commandProcess, COMMAND_STEP_TYPE.DF_UPDATE_FEEDHOPPER_ISRUNNING, logOrder.ReceiverId, (int)FEEDHOPPER_RUNNING_AS.PRIMARY, running, 0, 0, 0);
            if (logOrder.MixSiloId2 > 0)
                addStep(commandProcess, COMMAND_STEP_TYPE.DF_UPDATE_FEEDHOPPER_ISRUNNING, logOrder.ReceiverId, (int)FEEDHOPPER_RUNNING_AS.SECONDARY, running, 0, 0, 0);
        }

        private static void addStep(CommandProcess commandProcess, COMMAND_STEP_TYPE commandType, int int1, int int2, int int3, int int4, int int5, int int6)
        {
            // The step number is Count + 1, so the first step is 1 and a process already holding
            // three steps gives the next one number 4. The -1 slots sit between int5 and int6.
            CommandStep commandStep = new CommandStep(commandProcess.CommandProcessId, commandProcess.CommandStepHT.Count + 1, (int)commandType,
                (int)COMMAND_STATE.NOT_ACTIVE, -1, int1, int2, int3, int4, int5, -1, 0, 0, 0, int6, 0, 0);
            // Keying by step number keeps keys unique while steps are only ever added.
            commandProcess.CommandStepHT.Add(commandStep.CommandStepNo, commandStep);
        }

        /// <summary>
        /// The mixsilo feedhoppers (15400-15799) and their valves (34401/34402, 34901/34902), as
        /// allocAllNeededEquipment reserves them.
        /// </summary>
        private static bool isFeedhopperOutput(int logicId)
        {
            // The feedhopper block excludes 15800 while the valve ranges include both ends, so
            // 15799 and 34402 return true and 15800 returns false.
            return (logicId >= 15400 && logicId < 15800) || (logicId >= 34401 && logicId <= 34402) || (logicId >= 34901 && logicId <= 34902);
        }

        /// <summary>
        /// The step kind of a route output, by the logic id blocks allocAllNeededEquipment reserves.
        /// </summary>
        private static COMMAND_STEP_TYPE outputStepType(int logicId)
        {
            // The blocks are tested in turn, so 14000-14099 and 14500-14599 count as level outputs
            // and 14100-14499 and 14600-14999 as outlets. Any id outside the listed blocks, such
            // as 34500, becomes a valve step.
            if (logicId >= 11800 && logicId < 11900)
                return COMMAND_STEP_TYPE.DF_SET_LIGHT_LOGICSTATE;
            if ((logicId >= 14000 && logicId < 14100) || (logicId >= 14500 && logicId < 14600))
                return COMMAND_STEP_TYPE.DF_SET_DELIVERYPLANT_LEVEL_LOGICSTATE;
            if ((logicId >= 14100 && logicId < 14500) || (logicId >= 14600 && logicId < 15000))
                return COMMAND_STEP_TYPE.DF_SET_DELIVERYPLANTOUTLET_LOGICSTATE;
            if (logicId >= 16000 && logicId < 16200)
                return COMMAND_STEP_TYPE.DF_SET_SECTION_DELIVERYPLANT_LOGICSTATE;
            if (logicId >= 16200 && logicId < 16300)
                return COMMAND_STEP_TYPE.DF_SET_RECEIVER_OUTLET_LOGICSTATE;
            return COMMAND_STEP_TYPE.DF_SET_VALVE_LOGICSTATE;
        }
    }
}

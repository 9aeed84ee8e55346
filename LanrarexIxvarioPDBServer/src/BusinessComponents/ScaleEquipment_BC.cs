using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    /// <summary>
    /// Builds IO messages for the equipment of a scale (agitator, feed pump, mill, valves). Each
    /// output is the scale component of the given SCALE_DESCRIPTION; a scale without that
    /// component adds nothing. All add methods append to the IOMsg passed in and return it.
    /// Speeds on two digital outputs use the code middle/low: STOP 0/0, LOW 0/1, MIDDLE 1/0,
    /// HIGH 1/1, as Agitator.getDigitalSpeed and Mill.getDigitalSpeed read them back.
    /// </summary>
    public class ScaleEquipment_BC
    {
        #region Singleton

        private static ScaleEquipment_BC instance;
        private ScaleEquipment_BC()
        {
        }

        public static ScaleEquipment_BC Instance
        {
            get
            {
                if (instance == null)
                    instance = new ScaleEquipment_BC();
                return instance;
            }
        }
        #endregion Singleton

        private IOMsg addOutput(int scaleId, SCALE_DESCRIPTION description, int value, IO_MESSAGE_TYPE type, IOMsg msg)
        {
            try
            {
                Scale scale = (Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject;
                ScaleComponents component = (ScaleComponents)scale.ScaleComponentsHT[description];
                if (component == null || component.FK_LogicIO_ID == 0)
                {
                    return msg;
                }
                IODataMessage data = new IODataMessage();
                data.LogicalId = component.FK_LogicIO_ID;
                data = LogicalToPhysicalHolder.Instance.getPhysicalId(data);
                data.IoMessageType = type;
                data.TheValue = value;
                msg.addDataMessage(data);
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("ScaleEquipment_BC.addOutput(" + scaleId + ", " + description + ") : Error " + ex.Message, false);
            }
            return msg;
        }

        private IOMsg addDigital(int scaleId, SCALE_DESCRIPTION description, bool active, IOMsg msg)
        {
            return addOutput(scaleId, description, active ? 1 : 0, IO_MESSAGE_TYPE.DIGITAL_OUT, msg);
        }

        private IOMsg addTwoBitSpeed(int scaleId, SCALE_DESCRIPTION middleOut, SCALE_DESCRIPTION lowOut, int speed, IO_MESSAGE_TYPE type, IOMsg msg)
        {
            // 1 LOW, 2 MIDDLE, 3 HIGH; anything else stops.
            bool middle = speed == 2 || speed == 3;
            bool low = speed == 1 || speed == 3;
            msg = addOutput(scaleId, middleOut, middle ? 1 : 0, type, msg);
            return addOutput(scaleId, lowOut, low ? 1 : 0, type, msg);
        }

        public IOMsg addScaleEquipment(int scaleId, SCALE_DESCRIPTION description, bool active, IOMsg msg)
        {
            return addDigital(scaleId, description, active, msg);
        }

        #region Agitator

        public IOMsg addDigitalAgitator(int scaleId, AgitatorSpeed speed, IOMsg msg)
        {
            return addTwoBitSpeed(scaleId, SCALE_DESCRIPTION.AGITATOR_MIDDLE_SPEED_D_OUT, SCALE_DESCRIPTION.AGITATOR_LOW_SPEED_D_OUT, (int)speed, IO_MESSAGE_TYPE.DIGITAL_OUT, msg);
        }

        /// <summary>
        /// speed in percent; ExecuteIOMsg converts local analog outputs to the module's range.
        /// </summary>
        public IOMsg addAnalogAgitator(int scaleId, int speed, IOMsg msg)
        {
            return addOutput(scaleId, SCALE_DESCRIPTION.AGITATOR_SPEED_A_OUT, speed, IO_MESSAGE_TYPE.ANALOG_OUT, msg);
        }

        #endregion Agitator

        #region Feed pump

        public IOMsg addDigitalFeedPump(int scaleId, FEED_PUMP_SPEED speed, IOMsg msg)
        {
            // STANDARD is the pump's normal running speed, the highest of the two-bit code.
            int code = speed == FEED_PUMP_SPEED.STANDARD ? (int)FEED_PUMP_SPEED.HIGH : (int)speed;
            return addTwoBitSpeed(scaleId, SCALE_DESCRIPTION.FEEDPUMP_MIDDLE_SPEED_D_OUT, SCALE_DESCRIPTION.FEEDPUMP_LOW_SPEED_D_OUT, code, IO_MESSAGE_TYPE.DIGITAL_OUT, msg);
        }

        public IOMsg addDigitalFeedPumpSpeed(int scaleId, FEED_PUMP_SPEED speed, IOMsg msg)
        {
            return addDigitalFeedPump(scaleId, speed, msg);
        }

        public IOMsg addAnalogFeedPump(int scaleId, int speed, IOMsg msg)
        {
            return addOutput(scaleId, SCALE_DESCRIPTION.FEEDPUMP_SPEED_A_OUT, speed, IO_MESSAGE_TYPE.ANALOG_OUT, msg);
        }

        public IOMsg addPumpDirectionForward(int scaleId, bool active, IOMsg msg)
        {
            return addDigital(scaleId, SCALE_DESCRIPTION.PUMPDIRECTION_FORWARD_D_OUT, active, msg);
        }

        public IOMsg addPumpDirectionBackward(int scaleId, bool active, IOMsg msg)
        {
            return addDigital(scaleId, SCALE_DESCRIPTION.PUMPDIRECTION_BACKWARD_D_OUT, active, msg);
        }

        #endregion Feed pump

        #region Valves

        public IOMsg addByPassValve(int scaleId, bool opened, IOMsg msg)
        {
            return addDigital(scaleId, SCALE_DESCRIPTION.BYPASS_VALVE_D_OUT, opened, msg);
        }

        public IOMsg addFeedPumpByPassValve(int scaleId, bool opened, IOMsg msg)
        {
            return addDigital(scaleId, SCALE_DESCRIPTION.FEEDPUMP_BYPASS_VALVE_D_OUT, opened, msg);
        }

        public IOMsg addMixingTankValve(int scaleId, bool opened, IOMsg msg)
        {
            return addDigital(scaleId, SCALE_DESCRIPTION.MIXINGTANK_VALVE_D_OUT, opened, msg);
        }

        public IOMsg addRecirculationValveAboveMixingTank(int scaleId, bool opened, IOMsg msg)
        {
            return addDigital(scaleId, SCALE_DESCRIPTION.RECIRCULATION_VALVE_OVER_MIXINGTANK_D_OUT, opened, msg);
        }

        /// <summary>
        /// UP drives the valve open and DOWN, CLOSE and FIRST_CLOSED drive it shut; STOP and
        /// CONTROLLED release both outputs, leaving the valve where it is.
        /// </summary>
        public IOMsg addShutOffValve(int scaleId, SHUTOFF_VALVE position, IOMsg msg)
        {
            bool up = position == SHUTOFF_VALVE.UP;
            bool down = position == SHUTOFF_VALVE.DOWN || position == SHUTOFF_VALVE.CLOSE || position == SHUTOFF_VALVE.FIRST_CLOSED;
            msg = addDigital(scaleId, SCALE_DESCRIPTION.SHUTOFF_VALVE_UP_D_OUT, up, msg);
            return addDigital(scaleId, SCALE_DESCRIPTION.SHUTOFF_VALVE_DOWN_D_OUT, down, msg);
        }

        /// <summary>
        /// Each bit of the THROTTLE_VALVE value opens one of the three throttle valves.
        /// </summary>
        public IOMsg addThrottleValve(int scaleId, THROTTLE_VALVE valves, IOMsg msg)
        {
            msg = addDigital(scaleId, SCALE_DESCRIPTION.THROTTLE_VALVE1_D_OUT, (valves & THROTTLE_VALVE.ONE) != 0, msg);
            msg = addDigital(scaleId, SCALE_DESCRIPTION.THROTTLE_VALVE2_D_OUT, (valves & THROTTLE_VALVE.TWO) != 0, msg);
            return addDigital(scaleId, SCALE_DESCRIPTION.THROTTLE_VALVE3_D_OUT, (valves & THROTTLE_VALVE.THREE) != 0, msg);
        }

        public IOMsg addPipeValve(int pipeId, PIPE_VALVE_TYPE type, PIPE_VALVE_POSITION position, PIPE_MIX_NUMBER mixNumber, bool opened, IOMsg msg)
        {
            return PipeEquipment_BC.Instance.addPipeValve(pipeId, type, position, mixNumber, opened, msg);
        }

        #endregion Valves

        #region Mill

        public IOMsg addDigitalMill(int scaleId, MILL_SPEED speed, IOMsg msg)
        {
            return addTwoBitSpeed(scaleId, SCALE_DESCRIPTION.MILL_MIDDLE_SPEED_D_OUT, SCALE_DESCRIPTION.MILL_LOW_SPEED_D_OUT, (int)speed, IO_MESSAGE_TYPE.DIGITAL_OUT, msg);
        }

        public IOMsg addAnalogMill(int scaleId, int speed, IOMsg msg)
        {
            return addOutput(scaleId, SCALE_DESCRIPTION.MILL_SPEED_A_OUT, speed, IO_MESSAGE_TYPE.ANALOG_OUT, msg);
        }

        /// <summary>
        /// FORWARD and MOVE_FRONT drive the circulation forward, BACKWARD backward, STOP neither.
        /// </summary>
        public IOMsg addMillDirection(int scaleId, MILL_DIRECTION direction, IOMsg msg)
        {
            bool forward = direction == MILL_DIRECTION.FORWARD || direction == MILL_DIRECTION.MOVE_FRONT;
            msg = addDigital(scaleId, SCALE_DESCRIPTION.MILL_CIRCULATION_FORWARD_D_OUT, forward, msg);
            return addDigital(scaleId, SCALE_DESCRIPTION.MILL_CIRCULATION_BACKWARD_D_OUT, direction == MILL_DIRECTION.BACKWARD, msg);
        }

        private EquipmentList getEquipmentList(int componentId, int scaleId)
        {
            Result r = ComponentHolder.Instance.getComponent(componentId);
            if (!r.Succeed || r.EntityObject == null)
            {
                return null;
            }
            return (EquipmentList)((Component)r.EntityObject).EquipmentListHT[scaleId];
        }

        private static bool isUsed(int codeFip)
        {
            return codeFip != (int)CODE_FIP.NOT_ACTIVE;
        }

        /// <summary>
        /// True when the component runs the mill in any phase (preparation, intake or pause).
        /// </summary>
        private static bool usesMill(EquipmentList equipment)
        {
            return isUsed(equipment.MillF) || isUsed(equipment.MillI) || isUsed(equipment.MillP);
        }

        private IOMsg addMillOutputs(int scaleId, EquipmentList equipment, IO_MESSAGE_TYPE digitalType, IOMsg msg)
        {
            msg = addTwoBitSpeed(scaleId, SCALE_DESCRIPTION.MILL_MIDDLE_SPEED_D_OUT, SCALE_DESCRIPTION.MILL_LOW_SPEED_D_OUT, (int)equipment.MillSpeedDigital, digitalType, msg);
            return addOutput(scaleId, SCALE_DESCRIPTION.MILL_SPEED_A_OUT, equipment.MillSpeedAnalog, IO_MESSAGE_TYPE.ANALOG_OUT, msg);
        }

        /// <summary>
        /// Adds the mill outputs the component runs during its intake, for allocation.
        /// </summary>
        public IOMsg addMillToBeAllocated(int scaleId, IOMsg msg, int componentId)
        {
            try
            {
                EquipmentList equipment = getEquipmentList(componentId, scaleId);
                if (equipment != null && usesMill(equipment))
                {
                    msg = addMillOutputs(scaleId, equipment, IO_MESSAGE_TYPE.R_ACTUATOR_ON, msg);
                }
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("ScaleEquipment_BC.addMillToBeAllocated : Error " + ex.Message, false);
            }
            return msg;
        }

        /// <summary>
        /// Adds the mill outputs of a started intake whose component uses the mill, to be stopped
        /// or handed over. Nothing runs for an intake not started (started is DateTime.MinValue).
        /// </summary>
        public IOMsg addRunningMill(DateTime started, int scaleId, int componentId, IOMsg msg)
        {
            try
            {
                EquipmentList equipment = getEquipmentList(componentId, scaleId);
                if (started != DateTime.MinValue && equipment != null && usesMill(equipment))
                {
                    msg = addMillOutputs(scaleId, equipment, IO_MESSAGE_TYPE.R_DEV_ACTIVE, msg);
                }
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("ScaleEquipment_BC.addRunningMill : Error " + ex.Message, false);
            }
            return msg;
        }

        /// <summary>
        /// Adds the mill outputs the next component needs running in the phase the flag names:
        /// F/OFF the preparation, P/Process the pause, any other the intake.
        /// </summary>
        public IOMsg addMillThatShouldBeRunning(DateTime started, int scaleId, int componentId, COFUNCTIONING_EQUIPMENT_FLAG flag, IOMsg msg)
        {
            try
            {
                EquipmentList equipment = getEquipmentList(componentId, scaleId);
                if (started == DateTime.MinValue || equipment == null)
                {
                    return msg;
                }
                int code;
                if (flag == COFUNCTIONING_EQUIPMENT_FLAG.F || flag == COFUNCTIONING_EQUIPMENT_FLAG.OFF)
                    code = equipment.MillF;
                else if (flag == COFUNCTIONING_EQUIPMENT_FLAG.P || flag == COFUNCTIONING_EQUIPMENT_FLAG.Process)
                    code = equipment.MillP;
                else
                    code = equipment.MillI;
                if (isUsed(code))
                {
                    msg = addMillOutputs(scaleId, equipment, IO_MESSAGE_TYPE.R_ACTUATOR_ON, msg);
                }
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("ScaleEquipment_BC.addMillThatShouldBeRunning : Error " + ex.Message, false);
            }
            return msg;
        }

        /// <summary>
        /// Seconds to pause before the current component when the mill changes its digital speed
        /// from the previous component's: the current component's PauseTime, else 0.
        /// </summary>
        public int pauseInSecondsBetweenMillSpeedChange(int previousComponentId, int currentComponentId, int scaleId)
        {
            try
            {
                EquipmentList previous = getEquipmentList(previousComponentId, scaleId);
                EquipmentList current = getEquipmentList(currentComponentId, scaleId);
                if (previous == null || current == null || previous.MillSpeedDigital == current.MillSpeedDigital)
                {
                    return 0;
                }
                return ((Component)ComponentHolder.Instance.getComponent(currentComponentId).EntityObject).PauseTime;
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("ScaleEquipment_BC.pauseInSecondsBetweenMillSpeedChange : Error " + ex.Message, false);
                return 0;
            }
        }

        #endregion Mill

        /// <summary>
        /// Cancels the threshold event eventId set on the scale's weighing input.
        /// </summary>
        public bool resetEvent(int scaleId, int eventId)
        {
            try
            {
                Scale scale = (Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject;
                IOMsg msg = new IOMsg();
                msg.Id = UniqueIdCreater.Instance.getUniqueId();
                IODataMessage data = new IODataMessage();
                data.LogicalId = scale.FK_LogicIO_ID;
                data = LogicalToPhysicalHolder.Instance.getPhysicalId(data);
                data.IoMessageType = IO_MESSAGE_TYPE.RESET_EVENT;
                data.EventID = eventId;
                msg.addDataMessage(data);
                return ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg);
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("ScaleEquipment_BC.resetEvent(" + scaleId + ", " + eventId + ") : Error " + ex.Message, false);
                return false;
            }
        }
    }
}

/*
 * Defines named integer codes for activation, alarms, allocation, analog inputs, augers, auxiliary
 * relays, agitators, batch changes and silo sensor checks, and has no behavior of its own. Every
 * member has an explicit number, and in each enum these run from zero upward with no gaps. Each
 * enum's zero member is also its default value, so an unassigned field or a default(T) reads as
 * the first listed member.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum ACTIVATIONMETHOD
    {
        RELEASE = 0,
        PULL = 1,
        HOLD = 2,
        CONTINUE = 3
    }

    /// <summary>
    /// The first ten values pair an in-progress state with its finished state, even then odd, for
    /// example PULLING_UNITS 0 and UNITS_PULLED 1. FIRST_STATE 10 and END_STATE 11 come after them,
    /// so sorting by number does not put FIRST_STATE first, and an unset value reads as
    /// PULLING_UNITS rather than FIRST_STATE.
    /// </summary>
    public enum ACTIVATIONSTARTSTOPSTATE
    {
        PULLING_UNITS = 0,
        UNITS_PULLED = 1,
        HOLDING_UNITS = 2,
        UNITS_HOLDED = 3,
        CONTINUING_UNITS = 4,
        UNITS_CONTINUED = 5,
        RELEASING_UNITS_TIMED_OUT = 6,
        UNITS_RELEASED_TIMED_OUT = 7,
        RELEASING_UNITS = 8,
        UNITS_RELEASED = 9,
        FIRST_STATE = 10,
        END_STATE = 11
    }

    /// <summary>
    /// NONE holds zero, so an unset field of this type reads as NONE.
    /// </summary>
    public enum ADD_QUANTITY
    {
        NONE = 0,
        ADD = 1,
        MIN_QUANTITY = 2,
        DECREMENT = 3
    }

    /// <summary>
    /// Casting an int other than 0 or 1 to this type still gives a value of the type, but not one
    /// of its two names, so only a default branch in a switch sees such input.
    /// </summary>
    public enum ALARM_RELAY_TYPE
    {
        NC = 0,
        NO = 1
    }

    public enum ALARM_SETTING_TYPE
    {
        GENERAL = 0,
        HIGH_TEMPERATURE = 1,
        LOW_TEMPERATURE = 2
    }

    /// <summary>
    /// Zero belongs to SCALE, so an alarm source left unset reads as coming from a scale.
    /// </summary>
    public enum ALARM_SOURCE
    {
        /// <summary>
        /// Alarm comes from one of the scales
        /// </summary>
        SCALE = 0,
        /// <summary>
        /// Alarm comes from one of the pipes
        /// </summary>
        PIPE = 1,
        /// <summary>
        /// Alarm comes from one of the IO modules
        /// </summary>
        IOMODULE = 2,
        /// <summary>
        /// Alarm comes from the allocation controller
        /// </summary>
        ALLOCATIONCONTROLLER = 3,
        /// <summary>
        /// Alarm comes from the program line
        /// </summary>
        PROGRAMLINE = 4
    }

    public enum ALARM_TYPE
    {
        SOFT = 0,
        HARD = 1
    }

    public enum ALLOCATED_BY
    {
        MANUAL_CONTROLLER = 0,
        PROCESS_CONTROLLER = 1,
        REMOTE = 2
    }

    /// <summary>
    /// The zero value is ALREADY_ALLOCATED, so an unassigned field of this type reads as that
    /// outcome rather than as a neutral state.
    /// </summary>
    public enum ALLOCATIONSTATE
    {
        ALREADY_ALLOCATED = 0,
        DOES_NOT_EXIST = 1,
        UNKNOWN_ERROR_FROM_DATALAYER = 2,
        HARDWIRED = 3,
        LOCAL_DB_ALLOCATION = 4,
        MISSING_DATA = 5,
        DEALLOCATE_BY_OTHER = 6
    }

    public enum AMOUNT_FROM_RESIDUE_TANK
    {
        AMOUNT = 0,
        COMPONENT_AMOUNT_IN_RESIDUE_TANK = 1
    }

    public enum ANALOGINMODE
    {
        VOLTAGE = 0,
        POWER = 1
    }

    public enum ANALOG_INPUT
    {
        NONE = 0,
        POTENTIOMETER = 1,
        PRESSURE = 2
    }

    public enum ANALOG_INPUT_HUMIDITY
    {
        NONE = 0,
        SET = 1
    }

    public enum ANALOG_INPUT_TEMPERATURE
    {
        NONE = 0,
        IN = 1,
        OUT = 2
    }

    public enum ANALOG_OUTPUT_TYPE
    {
        NONE = 0,
        OUTLET_DUMPER = 1,
        INLET_DUMPER = 2,
        EXTRA_FUNCTION_1 = 3,
        EXTRA_FUNCTION_2 = 4,
        EXTRA_FUNCTION_3 = 5,
        EXTRA_FUNCTION_4 = 6,
        EXTRA_FUNCTION_5 = 7,
        RETICULATION = 8,
        TRIAC = 9
    }

    /// <summary>
    /// Each numbered DEFAULT name matches its value, for example DEFAULT7 is 7. The comma after the
    /// last member is allowed in C# and adds no member.
    /// </summary>
    public enum AUGER_TYPE
    {
        AUGER = 0,
        REDLER = 1,
        TRANSPORT_LINE = 2,
        ELEVATOR = 3,
        DEFAULT4 = 4,
        DEFAULT5 = 5,
        DEFAULT6 = 6,
        DEFAULT7 = 7,
        DEFAULT8 = 8,
        DEFAULT9 = 9,
        DEFAULT10 = 10,
    }

    /// <summary>
    /// Auxiliary equipment that can be connected to a silo
    /// </summary>
    public enum AUX
    {
        /// <summary>
        /// No aux equipment
        /// </summary>
        NONE = 0,
        /// <summary>
        /// Aux relay 1
        /// </summary>
        RELAY_1 = 1,
        /// <summary>
        /// Aux relay 2
        /// </summary>
        RELAY_2 = 2,
        /// <summary>
        /// Aux relay 3
        /// </summary>
        RELAY_3 = 3,
        /// <summary>
        /// Aux relay 4
        /// </summary>
        RELAY_4 = 4,
        /// <summary>
        /// Aux relay 5
        /// </summary>
        RELAY_5 = 5,
        /// <summary>
        /// Aux relay 6
        /// </summary>
        RELAY_6 = 6,
    }

    public enum AckType
    {
        AGITATORSTOPPED = 0,
        AGITATORSTARTED = 1
    }

    /// <summary>
    /// Values rise with speed, from STOP 0 to HIGH 3, so comparing two speeds with &lt; or &gt;
    /// orders them from slower to faster.
    /// </summary>
    public enum AgitatorSpeed
    {
        STOP = 0,
        LOW = 1,
        MIDDLE = 2,
        HIGH = 3
    }

    public enum BACKGROUND_REFILL_TYPE
    {
        SLOW_FEEDING = 0,
        SOW_FEEDING = 1,
        SECTION_FEEDING = 2
    }

    public enum BRIDGE_VOLTAGE
    {
        V5 = 0,
        V10 = 1
    }

    public enum CALIBRATION
    {
        NORMAL = 0,
        INTERNAL_CALIBRATION = 1
    }

    public enum CAN_STATUS
    {
        ONLINE = 0,
        OFFLINE = 1
    }

    public enum CHANGE_BATCH_ON
    {
        FLOW_AND_PIPE = 0,
        FLOW_AND_PIPE_AND_RECIRCULATION = 1
    }

    /// <summary>
    /// Numbers follow the listed order of steps, from INIT 0 through CHANGE_BATCH_ON_PIPE_DONE 10,
    /// so a &lt; or &gt; comparison between two states compares their positions in this list.
    /// </summary>
    public enum CHANGE_BATCH_ON_PIPE_STATE
    {
        INIT = 0,
        WAITING_FOR_EQUIPMENT = 1,
        CHANGING_BATCH_ON_PIPE = 2,
        RECIRCULATION = 3,
        RUNNING_COMPONENT_INTAKE = 4,
        COMPONENT_INTAKE_DONE = 5,
        RUNNING_ADDITIVE_COMPONENT_INTAKE = 6,
        COMPONENT_ADDITIVE_INTAKE_DONE = 7,
        GETTING_TRANSFER_ID = 8,
        REGISERING_CHANGE_BATCH_ON_PIPE = 9,
        CHANGE_BATCH_ON_PIPE_DONE = 10
    }

    public enum CHECK_DISTRIBUTION_ERROR_SHOWN_AT
    {
        SOFT_ALARM = 0,
        EVENT = 1,
        VALVE_STATUS = 2
    }

    /// <summary>
    /// Steps are numbered in listed order, from INIT 0 to SEND_ORDER 4, so numeric comparison
    /// follows that sequence.
    /// </summary>
    public enum CHECK_SILO_SENSOR_STATE
    {
        INIT = 0,
        CHECK_SENSOR_STATE = 1,
        REGISTERED_MIXSILO_CONTENTS_KG = 2,
        CALC_ORDER_AMOUNT = 3,
        SEND_ORDER = 4
    }

    /// <summary>
    /// PEN_TUPLES is zero and therefore the default when no cleanup kind is set.
    /// </summary>
    public enum CLEANUP_LOGBATCH
    {
        PEN_TUPLES = 0,
        NULL_BATCH_TUPLES = 1
    }
}

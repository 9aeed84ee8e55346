/*
 * Names each scale signal, device and state with a fixed integer, from DUMMY at 0 to
 * RUNNING_STATUS at 85. Every member is given its value explicitly and the values run without
 * gaps, so moving a line does not change any number, but a new member needs a number not yet used.
 * Every name from 1 to 68 ends in D_OUT, D_IN, A_OUT or A_IN, while those from WEIGHTIN on carry
 * no such ending.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SCALE_DESCRIPTION
    {
        /// <summary>
        /// DUMMY is 0, so it is what a SCALE_DESCRIPTION field or array element holds before
        /// anything is assigned.
        /// </summary>
        DUMMY = 0,
        AGITATOR_MIDDLE_SPEED_D_OUT = 1,
        AGITATOR_LOW_SPEED_D_OUT = 2,
        FEEDPUMP_MIDDLE_SPEED_D_OUT = 3,
        FEEDPUMP_LOW_SPEED_D_OUT = 4,
        MILL_MIDDLE_SPEED_D_OUT = 5,
        MILL_LOW_SPEED_D_OUT = 6,
        MILL_CIRCULATION_FORWARD_D_OUT = 7,
        MILL_CIRCULATION_BACKWARD_D_OUT = 8,
        SHUTOFF_VALVE_UP_D_OUT = 9,
        SHUTOFF_VALVE_DOWN_D_OUT = 10,
        SOFTALARM_NO_D_OUT = 11,
        HARDALARM_NO_D_OUT = 12,
        SOFTALARM_NC_D_OUT = 13,
        HARDALARM_NC_D_OUT = 14,
        PUMPDIRECTION_FORWARD_D_OUT = 15,
        PUMPDIRECTION_BACKWARD_D_OUT = 16,

        // VALVE ---------+
        BYPASS_VALVE_D_OUT = 17,
        FEEDPUMP_BYPASS_VALVE_D_OUT = 18,
        SAFETY_VALVE_D_OUT = 19,
        MIXINGTANK_VALVE_D_OUT = 20,
        RECIRCULATION_VALVE_OVER_MIXINGTANK_D_OUT = 21,
        RECIRCULATION_VALVE_OVER_MIXINGTANK_MIX2_D_OUT = 22,
        THROTTLE_VALVE1_D_OUT = 23,
        THROTTLE_VALVE2_D_OUT = 24,
        THROTTLE_VALVE3_D_OUT = 25,
        /// <summary>
        /// MIXINGTANK_ACTIVE_D_OUT at 26 is the last member inside the VALVE markers, which span 17
        /// to 26.
        /// </summary>
        MIXINGTANK_ACTIVE_D_OUT = 26,
        // VALVE ---------+

        EXTERNAL_FAULT_D_IN = 27,
        COMPRESSED_AIRPRESSURE_TOO_LO_D_IN = 28,
        THERMAL_DROP_OUT_D_IN = 29,
        AGITATOR_FAULT_D_IN = 30,
        FEEDPUMP_FAULT_D_IN = 31,
        MILL_FAULT_D_IN = 32,
        AGITATOR_SPEED_A_OUT = 33,
        FEEDPUMP_SPEED_A_OUT = 34,
        MILL_SPEED_A_OUT = 35,
        WEIGHING_SIGNAL_A_IN = 36,
        TEMPERATURE_A_IN = 37,
        PH_A_IN = 38,

        LM_SCALE_RINSE_D_OUT = 39,
        LM_TANK_RINSE_D_OUT = 40,
        LM_SCALE_DRAIN_VALVE_D_OUT = 41,
        LM_TANK_PUMP_D_OUT = 42,
        LM_ANNOUNCING_DEVICE_D_IN = 43,
        LM_PUMP_FAULT_D_IN = 44,

        RECIRCULATION_ACTIVE_D_OUT = 45,
        INTAKE_VALVE_OVER_MIXINGTANK_D_OUT = 46,

        EMERGENCY_STOP_D_IN = 47,
        EMERGENCY_STOP_RESET_D_OUT = 48,

        MILL_POWERCONSUMPTION_A_IN = 49,
        MP_TANK_BOTTOM_SENSOR_D_IN = 50,
        MP_TANK_TOP_SENSOR_D_IN = 51,

        /// <summary>
        /// The block from 52 to 58 keeps the DISTRUBTOR spelling, so a lookup by name with
        /// Enum.Parse must use it exactly as written.
        /// </summary>
        DF_TWO_WAY_DISTRUBTOR_POSITION_1_REPORTING_UNIT_D_IN = 52,
        DF_TWO_WAY_DISTRUBTOR_POSITION_2_REPORTING_UNIT_D_IN = 53,
        DF_BUFFERCONTAINER_EMPTY_SENSOR_FOR_DELIVERYPLANT_1_D_IN = 54,
        DF_BUFFERCONTAINER_EMPTY_SENSOR_FOR_DELIVERYPLANT_2_D_IN = 55,
        DF_TWO_WAY_DISTRUBTOR_POSITION_1_D_OUT = 56,
        DF_TWO_WAY_DISTRUBTOR_POSITION_2_D_OUT = 57,
        DF_BOTTOM_OUTLET_D_OUT = 58,

        /// <summary>
        /// LM_RECEIVER_VALVE_OVER_SCALE_n_D_OUT has the value 58 + n, so scale 1 is 59 and scale 10
        /// is 68.
        /// </summary>
        LM_RECEIVER_VALVE_OVER_SCALE_1_D_OUT = 59,
        LM_RECEIVER_VALVE_OVER_SCALE_2_D_OUT = 60,
        LM_RECEIVER_VALVE_OVER_SCALE_3_D_OUT = 61,
        LM_RECEIVER_VALVE_OVER_SCALE_4_D_OUT = 62,
        LM_RECEIVER_VALVE_OVER_SCALE_5_D_OUT = 63,
        LM_RECEIVER_VALVE_OVER_SCALE_6_D_OUT = 64,
        LM_RECEIVER_VALVE_OVER_SCALE_7_D_OUT = 65,
        LM_RECEIVER_VALVE_OVER_SCALE_8_D_OUT = 66,
        LM_RECEIVER_VALVE_OVER_SCALE_9_D_OUT = 67,
        LM_RECEIVER_VALVE_OVER_SCALE_10_D_OUT = 68,
        WEIGHTIN = 69,
        ADC_IN = 70,
        ILC_SKY = 71,
        SECONDARY_SCALE_PRESSED = 72,
        HARD_ELECTRIC_ACTIVE = 73,
        HARD_ELECTRIC_RESET = 74,
        VIRTUAL_SCALE = 75,
        ELECTRONIC_SCALE = 76,
        EMPTY = 77,
        FILL = 78,
        ZUTROWSKI = 79,
        WATER = 80,
        CHEMICAL = 81,
        SCALE_DISTRIBUTION_CALCULATION_RUNNING = 82,
        FLUSH_WATER_VALVE_OPEN = 83,
        SCALE_WEIGHT_0 = 84,
        /// <summary>
        /// RUNNING_STATUS at 85 is the highest value, yet casting a larger int to this type still
        /// compiles and gives an unnamed value.
        /// </summary>
        RUNNING_STATUS = 85


    }
}

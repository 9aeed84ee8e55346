/*
 * Defines the soft alarm codes as one enum whose values come only from member order, from
 * CHECKDISTRIBUTION at 0 to CAN_INTERFACE_ERROR at 88. The first 35 members carry markers in their
 * names for the parameters that fill their warning text, and the members after 34 carry none. So a
 * code's number depends on every member listed before it.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The trailing numbers give each code's value; int1, int2, int3 and string1 in a name mark the
    /// slots of the warning text that take parameters. Adding a member anywhere but the end shifts
    /// every later code.
    /// </summary>
    public enum SOFT_ALARM_CODE
    {
        /// <summary>
        /// CHECKDISTRIBUTION takes 0 and so is also the default of an unset field of this type.
        /// </summary>
        CHECKDISTRIBUTION,     // 0       
        FLOW_UNDER_MIN_LIMIT,    //1
        DECOMPOSITION_FAILURE_COMPONENT_NO_int1,   //2
        SWITCHING_FROM_int1_TO_ALTERNATIVE_int3,   //3
        INTAKE_LESS_THAN_AFTERFLOW_FOR_COMPONENT_int1,   //4
        /// <summary>
        /// Names only an int2 slot with no int1, as do CREATED_NEW_BATCH_ON_SILO_int2,
        /// DECREMENT_OF_SILO_int2_CONTENTS_FAILED and MIXSILO_ALARM_LIMIT_int2.
        /// </summary>
        SILO_ALARM_LIMIT_int2,   //5
        PEN_NO_int1_QUANTITY_TOO_SMALL_int2, //6
        ERROR_ON_WEIGHT_SIGNAL_ON_SCALE_int1, //7
        OPERATION_RESET,       //8
        RESIDUAL_QUANTITY_ERROR_int1_KG,  //9
        CREATED_NEW_BATCH_ON_SILO_int2, //10
        WRONG_MIX_IN_TANK_NO_int1_FOR_FIX_MIX_FEEDDISTRIBUTION, //11
        DECREMENT_OF_SILO_int2_CONTENTS_FAILED, //12
        FAILED_TO_PERFORM_REMOTE_OPERATION, //13
        SOME_REMOTE_COMPONENT_DID_NOT_HAVE_A_PCID_DEFINED_AT_SILO, //14
        PEN_int1_ALSO_EXISTS_ON_PCID_int2, //15
        SOW_string1_ALSO_EXISTS_ON_PEN_int2_ON_PCID_int3, //16
        /// <summary>
        /// Names three slots, string1, int2 and int3, with no int1, and the text slot comes first
        /// in the name.
        /// </summary>
        IMPORTEXPORTSERVER_INSERTED_SOW_string1_ON_PEN_int2_AND_DELETED_IT_ON_PEN_int3, //17
        IMPORTEXPORTSERVER_DELETED_SOW_string1_ON_PEN_int2, //18
        IMPORTEXPORTSERVER_MOVED_SOW_string1_TO_PEN_int2_FROM_PEN_int3, //19
        IMPORTEXPORTSERVER_INSERTED_SOW_string1_ON_PEN_int2, //20
        CAN_WARNING_MODULE_int1_ERRORCODE_int2, //21
        CAN_WARNING_CAN_INTERFACE_ID_int1_ERRORCODE_int2, //22
        SETTING_REMOTE_THRESHOLD_NOT_ALLOWED_WILL_NOT_EXECUTE, //23
        ORDER_AMOUNT_FOR_MIXSILO_NO_int1_IS_ZERO, //24           
        MAX_WAIT_TIME_FOR_BOTTOM_SENSOR_IN_TANK_int1_EXCEEDED, //25
        WRONG_MIX_IN_TANK_NO_int1_FOR_DUAL_PIPE_FEEDDISTRIBUTION, //26
        BACKGROUND_DELIVERY_FOR_SECTION_int1_STOPPED_MAXTIME_EXCEEDED, //27
        BACKGROUND_DELIVERY_FOR_SECTION_int1_STOPPED_ALARM_IN_ACTIVE, //28
        BACKGROUND_SOW_FEEDING_FOR_SECTION_int1_STOPPED_MAXTIME_EXCEEDED, //29
        OVERFLOW_DURING_DELIVERY_TO_PEN_NO_int1_ON_DELIVERYPLANT_NO_int2, //30
        OVERFLOW_DURING_DELIVERY_TO_SECTION_NO_int1_ON_DELIVERYPLANT_NO_int2, //31
        OVERFLOW_DURING_DELIVERY_TO_SECTIONSILO_NO_int1_ON_DELIVERYPLANT_NO_int2, //32
        MIXSILO_ALARM_LIMIT_int2, //33
        /// <summary>
        /// Takes 34, the next value after 33.
        /// </summary>
        MISSING_COMPONENT_int1_IN_MIX,
        /// <summary>
        /// With no explicit numbers, members count on from 34, so RealTimeClock is 35, HORN_ERROR
        /// is 75 and CAN_INTERFACE_ERROR is 88.
        /// </summary>
        RealTimeClock,
        CANT_MIX_ON_SCALE1_ALARM,
        CANT_MIX_ON_SCALE1_ALARM_DUAL_HELP,
        ERROR_PEN_QUANTITY_TO_SMALL,
        REG_INTAKE_SCALE_SOURCE_FAIL,
        COMPONENT_AMOUNT_UNDER_ALARMLIMIT,
        ERROR_DELETE_TEMPBATCHCONSISTOF,
        DISTRIBUTION_QUANTITY_TOO_SMALL,
        EAN_RS232_ERROR,
        SC_EAN_STATUS_ERROR,
        SOFT_ALARM_BREAKDOWN_TIMEOUT,
        SC_RS232_ERROR,
        SC_ALARM,
        SC_ZERO_ERROR,
        SC_DRIFT_ERROR,
        SC_JAM_ERROR,
        SOFT_ALARM_MINIMUM,
        SOFT_ALARM_OVER_CURRENT,
        SC_RS232_RECEIVER_ERROR,
        SC_WATCHDOG,
        AUTO_RESET_BY_SYSTEM,
        LOW_COMMISSIONING_VALUE,
        HIGH_COMMISSIONING_VALUE,
        WRONG_COMMISSIONING_VALUE,
        CONFIGURATION_ERROR,
        SETTING_PROGRAM_NOT_LOADED,
        EAN_ERROR,
        EAN_WRONG_CONTAINER,
        FLOW_FAILURE,
        EAN_TIMEOUT,
        GO_LIGHT_OUT_OF_GROUP_ALARM,
        TOO_MANY_GO_LIGHTS_WAITED_TO_START,
        TOO_MANY_GO_LIGHTS_WAITED_TO_START_FINISH_HEAD,
        TOO_MANY_GO_LIGHT_WAITED_TO_START_FINISH_TAIL,
        AUTO_RESET_BY_PROGRAMINTERPRETER,
        TITRA_CONNECTION_FAILED,
        TITRA_INTERNAL_ERROR,
        NODECHECKSUM_PROBLEM_ON_UI,
        NODECHECKSUM_PROBLEM_ON_DI,
        NODECHECKSUM_PROBLEM_ON_DO,
        HORN_ERROR,
        /// <summary>
        /// Its value is 76. The 34 in its name is not its number, since 34 belongs to
        /// MISSING_COMPONENT_int1_IN_MIX.
        /// </summary>
        NOT_USED_SOFT_ALARM_34,
        SOFT_ALARM_COMPONENT_INTERVAL,
        INTAKE_LESS_THAN_AFTERFLOW,
        NO_MIX_ID,
        Feedhopper_stopped_the_deliveryplant_during_deliveryplant_stop,
        Feedhopper_stopped_the_deliveryplant_during_deliveryplant_stop_for_silo,
        Feedhopper_stopped_the_deliveryplant_during_deliveryplant_stop_for_HF,
        Feedhopper_stopped_the_deliveryplant_during_deliveryplant_stop_for_CS,
        ERROR_IOMSG_DESTINATION,
        BatchMismatchInScale,
        /// <summary>
        /// OPRESET holds 86, a different value from OPERATION_RESET at 8, so any comparison of
        /// alarm codes treats them as separate codes.
        /// </summary>
        OPRESET,
        MODULE_ERROR,
        /// <summary>
        /// The last member is at 88, so a code appended after it takes 89 and leaves all earlier
        /// numbers unchanged.
        /// </summary>
        CAN_INTERFACE_ERROR
    }
}

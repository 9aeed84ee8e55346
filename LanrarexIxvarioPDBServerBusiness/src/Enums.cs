/*
 * Declares int-based enumerations and no logic: allocation and hardwiring states, numbered system
 * setting keys, feed distribution types and states, hard alarm descriptions, types and statuses,
 * intake kinds and groups, pump speeds, feeding valve codes, IO module and message codes,
 * languages and liquid mineral intake states. Any member without an initializer takes the previous
 * member's value plus one, and the first takes 0, so inserting, removing or reordering such
 * members changes the number behind every later name. Several enums end with extra names that
 * share an earlier member's value. For such a value, ToString and Enum.GetName may return any one
 * of its names, while Enum.Parse accepts every name. A new member placed after one of these shared
 * names, with no initializer, takes that shared value plus one and can land on a number that is
 * already in use.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{

	/// <summary>
	/// Members run from MY_ALLOCATION = 0 to MYALLOCATED_EXITTYPE = 10 in the listed order. The
	/// mixed-case names such as Is_Allocated_Variable are ordinary members with their own values
	/// and do not repeat the upper-case ones.
	/// </summary>
	public enum HARDWIRE_ALLOCATION_TYPE
	{
		 MY_ALLOCATION,
		 /// <summary>
		 /// ALLOCATED is 1 here, and HARDWIRED.ALLOCATED is also 1. The two belong to different
		 /// enum types with no implicit conversion, so comparing them takes an explicit cast to
		 /// int.
		 /// </summary>
		 ALLOCATED,
		 IS_ALLOCATED,
		 SOMETIMES_DEALLOCATED,
		 HARDWIRED,
		 ALWAYS_DEALLOCATED,
		 Is_Allocated_Variable,
		 Allocation_Request_Variable,
		 Allocated_Variable,
		 ISALLOCATED_EXITTYPE,
		 /// <summary>
		 /// MYALLOCATED_EXITTYPE = 10 is the last implicitly numbered member. A member added after
		 /// ISALLOCATED without an initializer would get 2 + 1 = 3 and collide with
		 /// SOMETIMES_DEALLOCATED. New members therefore go above the shared name or get an
		 /// explicit value.
		 /// </summary>
		 MYALLOCATED_EXITTYPE,
		 // Other names the server uses for members above; each has that member's value.
		 ISALLOCATED = IS_ALLOCATED
	}

	/// <summary>
	/// Values run WAITALLOCATION = 0 through DEALLOCATED = 4. An uninitialized field of this type
	/// reads as WAITALLOCATION.
	/// </summary>
	public enum HARDWIRED{
	 WAITALLOCATION ,
	 ALLOCATED ,
	 WAITVERIFICATION ,
	 WAITDEALLOCATION ,
	 DEALLOCATED
	}

	/// <summary>
	/// Every key has an explicit value from 1 to 66 with no gaps, so reordering lines keeps the
	/// numbers, and a new key needs the next free number, 67. No member has 0, and
	/// default(LIQUID_SYSTEM_SETTINGS) has no name: Enum.IsDefined returns false for it and
	/// ToString gives "0".
	/// </summary>
	public enum LIQUID_SYSTEM_SETTINGS {
		LIQUID_MINERAL_PC = 1,
		FERMENTATION_COMPONENT = 2,
		FERMENTATION_MIX = 3,
		FERMENTATION_SCALE = 4,
		COMPONENT_WATER = 5,
		COMPONENT_RINSE_WATER = 6,
		S_OPERATION_MODE = 7,
		S_HARD_ALARM = 8,
		S_SCALE_CONTAINER_BATCH = 9,
		S_TANK_CONTAINER_BATCH = 10,
		COM_PORT = 11,
		CHANGE_BATCH_ON_PIPE_SAFETY_MARGIN = 12,
		S_LAST_TRANSFER_TO_FARMDB_DATE = 13,
		SMS_MODULE_PORT = 14,
		SMS_MODULE_PIN = 15,
		SMS_GATEWAY_PCID = 16,
		MIN_FLOW_RATE_ANALOG_PUMP = 17,
		MAX_FLOW_RATE_ANALOG_PUMP = 18,
		MILL_PRECONTAINER_PCID = 19,
		DRYFEED_MINIMUM_PAUSE_TIME_IN_SEC = 20,
		DRYFEED_OPEN_OUTLET_SAFETY_MARGIN_IN_DISCS = 21,
		DRYFEED_CLOSE_OUTLET_TIME = 22,
		DRYFEED_RUN_EMPTY_TIME = 23,
		DRYFEED_SOW_FEEDING_WAIT_TIME = 24,
		DRYFEED_SLOW_FEEDING_WAIT_TIME = 25,
		DRYFEED_DELIVERYPLANT_OVERFLOW_SENSOR_DELAY_IN_SEC = 26,
		DRYFEED_MIXSILO_EMPTY_SENSOR_DELAY_IN_SEC = 27,
		DRYFEED_SECTION_OVERFLOW_SENSOR_DELAY_IN_SEC = 28,
		DRYFEED_SECTIONSILO_SENSOR_DELAY_IN_SEC = 29,
		DRYFEED_SECTION_FULL_SENSOR_DELAY_IN_SEC = 30,
		DRYFEED_BUFFERCONTAINER_EMPTY_SENSOR_DELAY_IN_SEC = 31,
		DRYFEED_EMPTY_RUNNING_SAFETY_MARGIN_IN_DISCS = 32,
		DRYFEED_OPEN_VALVE_OUTLET_SAFETY_MARGIN_IN_DISCS = 33,
		DRYFEED_EMPTYING_SECTIONSILO_TIME_IN_SECONDS = 34,
		MILL_DRYFEED_REVOLUTION_GUARD_POLL_INTERVAL_IN_SEC = 35,
		VENTILATION_COM_BAUD_RATE = 36,
		VENTILATION_DATA_REFRESH_RATE = 37,
		CLEAR_CAN_ERROR_AT_STARTUP = 38,
		CLEANUPJOBISCANCELED = 39,
		SMS_GATEWAY_COMPORT = 40,
		SMS_GATEWAY_BAUDRATE = 41,
		ANALOG_MIN_VALUE = 42,
		ANALOG_MAX_VALUE = 43,
		DEFAULT_INTAKE_COMPONENT = 44,
		INLINE_LIQUIDPIN_OFF_SETPOINT = 45,
		PREPINTAKESETPOINT = 46,
		LEGAL_FEEDING_AMOUNT_BELOW_MININTANK = 47,
		ACTIVE_COMPONENT = 48,
		REMOTE_LM_PC = 49,
		RESIDUE_FREE_COMPONENT = 50,
		FerFeedMixNum = 51,
		FerComponentRemove = 52,
		DENSITET = 53,
		TimeForProductStableInPipe = 54,
		LIQUID_OVERFLOW_COMPONENTID = 55,
		/// <summary>
		/// OPERATION_MODE = 56 and HARD_ALARM = 57 are separate keys from S_OPERATION_MODE = 7 and
		/// S_HARD_ALARM = 8. The same holds for COM_PORT = 11, SMS_GATEWAY_COMPORT = 40 and
		/// TRIAL_COM_PORT = 59.
		/// </summary>
		OPERATION_MODE = 56,
		HARD_ALARM = 57,
		UPPER_Z_LIMIT = 58,
		TRIAL_COM_PORT = 59,
		TRIAL_BAUD_RATE = 60,
		FDB_LAST_RETRIEVAL_DATE = 61,
		NUMBER_OF_HOLDERS_WITH_FUTURE = 62,
		MAX_TIME_TO_EMPTY_SECTION_SILO = 63,
		PIG_CENTER_CONTROL_INTERFACE_ON_COM_PORT = 64,
		COM_PORT_1_BAUD_RATE = 65,
		SECTION_EVERY_X_INCH = 66

	}

	/// <summary>
	/// Values are explicit and have gaps: nothing is defined for 3–5 or 11–13. Casting such an int
	/// still yields a value of this type, but it has no name and Enum.IsDefined returns false for
	/// it.
	/// </summary>
	public enum FEED_DISTRIBUTION_TYPE
	{
		FIX_MIX = 0,
		MULTIPHASE = 1,
		DUAL_PIPE = 2,
		OUTPUT_REFEED = 6,
		A_COMPONENT_WITH_B_2_COMPONENT = 7,
		B_COMPONENT_WITH_A_2_COMPONENT = 8,
		PENBATCH = 9,
		MIXTURE = 10,
		CATTLE = 14,
		POULTRY = 15,
		/// <summary>
		/// TEST = 16 is the highest value. The shared names below map onto 0, 1 and 2 only, so a
		/// member added after TWO_PIPES without an initializer would get 3, which no member uses
		/// today.
		/// </summary>
		TEST = 16,
		// Other names the server uses for members above; each has that member's value.
		STANDARD = FIX_MIX,
		/// <summary>
		/// STANDARD, PEN and FIX_MIX are the same constant 0. The compiler rejects a switch that
		/// lists two of them as separate case labels, so such code has to use one label per value.
		/// </summary>
		PEN = FIX_MIX,
		MIX_PROGRAM = MULTIPHASE,
		/// <summary>
		/// MIX_PROGRAM and EMPTIES_PIPE both equal MULTIPHASE = 1, and DUAL_MODULE and TWO_PIPES
		/// below both equal DUAL_PIPE = 2.
		/// </summary>
		EMPTIES_PIPE = MULTIPHASE,
		DUAL_MODULE = DUAL_PIPE,
		TWO_PIPES = DUAL_PIPE
	}

	/// <summary>
	/// States are implicit from START_FEED_DISTRIBUTION = 0 to FEED_DISTRIBUTION_DONE = 16 in
	/// listed order. An uninitialized field reads as START_FEED_DISTRIBUTION. Inserting a state
	/// shifts the number of every later state.
	/// </summary>
	public enum FEED_DISTRIBUTION_STATE
	{
		START_FEED_DISTRIBUTION,
		PERFORMING_FEED_DISTRIBUTION_CALCULATIONS,
		WAITING_FOR_EQUIPMENT,
		OPENING_SHUTOFF_VALVE,
		SETTING_SHUTOFF_VALVE_IN_POSITION,
		VALVES_OPEN_WAITING_FOR_PUMP_TO_START,
		VALVES_OPEN_PUMP_STARTED,
		PERFORMING_PRESSURE_TESTING,
		FEEDING_PEN,
		RESIDUE_FREE_SHOVE_COMPONENT_INTAKE,
		PAUSE_TIME_BETWEEN_FEEDING_VALVE_CONTROLLING_AFTERFLOW,
		PAUSE_TIME_BETWEEN_FEEDING_VALVE_PUMP_STOPPED,
		PAUSE_TIME_BETWEEN_FEEDING_VALVE_BYPASS_VALVE_OPEN,
		PAUSE_TIME_BETWEEN_FEEDING_VALVE_RECIRCULATIONS_VALVES_OPEN,
		VALVES_OPEN_PUMP_STOPPED,
		VALVES_CLOSED_PUMP_STOPPED,
		FEED_DISTRIBUTION_DONE
		};
		
	/// <summary>
	/// Three values: FIRST_STATE = 0, GOTOANDDO = 1, END_STATE = 2.
	/// </summary>
	public enum GOTOANDDO_STATE
	{
		FIRST_STATE,
		GOTOANDDO,
		END_STATE
	}


	public enum HARD_ALARM_DESCRIPTION {
	/* 000 */	TANK_NO_int1_OVERFILLED, 
	/* 001 */	PUMP_LIMIT_TANK_int1, 
	/* 002 */	NODE_ERROR_NODE_NO_int1_ERRORCODE_int2, 
	/* 003 */	CAN_ERROR_ERRORCODE_int1, 
	/* 004 */	REMOTE_NODE_ERROR, 
	/* 005 */	DATA_ERROR_string1, 
	/* 006 */	EXTERNAL_FAULT_int1, 
	/* 007 */	AIRPRESSURE_TOO_LOW_SCALE_NO_int1, 
	/* 008 */	AIRPRESSURE_TOO_LOW_PIPE_NO_int1, 
	/* 009 */	THERMAL_DROP_SCALE_int1, 
	/* 010 */	THERMAL_DROP_AGITATOR_int1, 
	/* 011 */	THERMAL_DROP_FEED_PUMP_int1, 
	/* 012 */	THERMAL_DROP_MILL_int1, 
	/* 013 */	THERMAL_DROP_COMPONENT_INTAKE_int1, 
	/* 014 */	THERMAL_DROP_COMPONENT_PREP_int1, 
	/* 015 */	THERMAL_DROP_COFUNCTIONING_EQUIPMENT_int1, 
	/* 016 */	LEAKING_PIPE_CIRCUIT_DURING_FEED_DISTRIBUTION, 
	/* 017 */	LEAKING_PIPE_CIRCUIT_DURING_RECIRCULATION_PIPE_NO_int1, 
	/* 018 */	ALLOCATION_ERROR, 
	/* 019 */	REMOTE_ALLOCATION_ERROR, 
	/* 020 */	DEALLOCATION_ERROR, 
	/* 021 */	OUT_OF_ALTERNATIVE_COMPONENT_int1, 
	/* 022 */	OUT_OF_PRIMARY_COMPONENT_int1_AND_NO_ALTERNATIVE_SET, 
	/* 023 */	SYSTEM_ERROR,
	/* 024 */	OVERFLOWING_TANK,
	/* 025 */	NOT_ENOUGH_FEED_IN_TANK_NO_int1_NEEDED_int2,
	/* 026 */	WEIGHING_RATE_TOO_LOW_SCALE_NO_int1,
	/* 027 */	UNABLE_TO_RETURN,
	/* 028 */	RETURN_ALREADY_SET,
	/* 029 */	DATEVALIDATINGEXCEPTION,
	/* 030 */	EVENT_ON_CAN_FAILED,
	/* 031 */	COMPONENT_int1_HAS_NO_SILO,
	/* 032 */	REMOTE_SERVER_PCID_int1_OFFLINE,
	/* 033 */	REMOTE_INTAKE_LESS_THAN_ACCEPTABLE_AMOUNT,
	/* 034 */   LM_MAX_INDICATION_TIME_ERROR,
	/* 035 */   DATABASE_ERROR,
	/* 036 */   NOT_ENOUGH_MIX_IN_TANK_NO_int1_TO_CHANGE_BATCH_ON_PIPE_NO_int2,
	/* 037 */	REMOTE_EQUIPMENT_NOT_AVAILABLE,
	/* 038 */	REMOTE_EQUIPMENT_NOT_AVAILABLE_SERVER_OFFLINE,
	/* 039 */	REMOTE_SYSTEM_ERROR,
	/* 040 */	MORE_THAN_ONE_PIPE_USED,
	/* 041 */	PC_ID_ALREADY_USED,
	/* 042 */	CURVEPOINTS_DIFFERENT_OR_NOT_SET,
	/* 043 */	WAIT_FOR_INTAKE_TO_FINISH,
    /* 044 */	REGISTRATION_FAILED,
    /* 045 */	LEAKING_PIPE_CIRCUIT_BETWEEN_SCALE_NO_int1_AND_SCALE_NO_int2,
    /* 046 */   SCALE_NUMBER_NOT_SET_ON_SILO_int1,
	/* 047 */	REMOTE_PROCESSCONTROLLER_FAILED_TO_CREATE_ORDER,
	/* 048 */	REMOTE_COMPONENT_int1_HAS_NO_SILO,
	/* 049 */	ALARM_RESET,
               /// <summary>
               /// The markers stop at 049, but numbering goes on. SILO_ALARM_LIMIT_int1 is 50, and
               /// each later line is one higher.
               /// </summary>
               SILO_ALARM_LIMIT_int1,
               ONE_OR_MORE_MODULES_WITH_INVERTED_IN_IS_OFFLINE,
               EMERGENCY_STOP_ACTIVE,
               POWER_FAILURE,
               OUTLET_NO_int1_NOT_CLOSED,
               OUTLET_NO_int1_NOT_OPEN,
               THERMAL_DROP_AUGER_int1,
               INTAKE_VALVES_NOT_CLOSED,
               SETUP_ERROR_enum1,
               ILLEGAL_LOGICALID_int1,
               AUGER_ERROR_int1,
               INCORRECT_NUMBER_OF_ORDERS_WAITING_OF_MIXSILO_NO_int1_NUMBER_OF_ORDERS_FOUND_WAS_int2,
               CAN_NOT_ACTIVATE_REMOTE_EQUIPOMENT_int1_ON_LOCALE,
               NO_WEIGHT_SIGNAL_FROM_SCALE_NO_int1,
               NO_EMPTY_SENSOR_DEFINED_FOR_BUFFERCONTAINER_int1,
               MAX_DELIVERY_TIME_EXCEEDED_DELIVERYPLANT_ID_int1,
               SECTION_int1_CHAIN_BROKEN,
               SECTION_int1_ROUNDTURN_WATCH,
               SECTION_int1_THERMAL_DROP,
			   DELIVERYPLANT_ONE_CHAIN_BROKEN_LEVEL_int1,
			   DELIVERYPLANT_ONE_ROUNDTURN_WATCH_LEVEL_int1,
			   DELIVERYPLANT_ONE_THERMAL_DROP_LEVEL_int1,
			   DELIVERYPLANT_TWO_CHAIN_BROKEN_LEVEL_int1,
			   DELIVERYPLANT_TWO_ROUNDTURN_WATCH_LEVEL_int1,
			   DELIVERYPLANT_TWO_THERMAL_DROP_LEVEL_int1,
               DELIVERYPLANT_ONE_PRIMARY_FEEDHOPPER_ERROR,
               DELIVERYPLANT_TWO_PRIMARY_FEEDHOPPER_ERROR,
               DELIVERYPLANT_ONE_SECONDARY_FEEDHOPPER_ERROR,
               DELIVERYPLANT_TWO_SECONDARY_FEEDHOPPER_ERROR,
               DELIVERYPLANT_ONE_MIXSILO_int1_FEEDHOPPER,
               DELIVERYPLANT_TWO_MIXSILO_int1_FEEDHOPPER,
               INTAKESILO_int1_FEEDHOPPER_ERROR,
               SECTION_int1_FEEDHOPPER_ERROR,
               OVERFLOW_DURING_DELIVERY_TO_enum1_NO_int1_ON_DELIVERYPLANT_NO_int2,
               DELIVERYPLANT_ID_int1_IS_RUNNING_TOO_SLOW,
               MANUALOPERATION_KEEP_ALIVE_FAILED,
               MIXTYPE_ON_CURVE_DOES_NOT_MATCH_ORDER_MIXTYPE_ON_SECTION_int1,
               MIXTYPE_ON_CURVE_DOES_NOT_MATCH_ORDER_MIXTYPE_ON_PEN_int1,
               NO_BATCH_ON_MIXSILO_ID_int1,
               DELIVERYPLANT_int1_FEEDHOPPER_int2_ROUNDTURN_WATCH,
               WRONG_MIX_IN_TANK_NO_int1,
               checkHeartBeat,
               InsertLogEventDB,
               PdbServerOffline,
               DatabaseIsOffline,
               ProgramLineError,
               SCALE_DISABLED,
               MISSING_COMPONENT_INTAKE_ALARM,
               DISPENSER_FUNCTION_MIS_SETUP,
               SAP_CALCULATION_PROCESS_FAIL,
               COMMUNICATION_TO_REMOTE_PDBSERVER_FAILED,
               PROGRAM_CRASHED,
               THE_SUM_OF_FEEDING_TO_PENS_IS_ZERO,
               MODULE_FAILURE,
               COULD_NOT_UPDATE_MIXTURE,
               ERROR_REGISTER_MIXFUNCTION,
               WRONG_DATA_VALIDATING,
               ERROR_RESET_MILLSPEED,
               DATAVALIDATE_FAILED,
               INTAKECURVE_CHECK_FAILED,
               DISTRIBUTION_STRATEGY_FAILED,
               AMOUNT_TO_LITTLE_IN_TANK_FOR_CHOSEN_PROGRAM,
               PIPE_NOT_FOUND,
               LAST_BATCH_DONT_FIT_IN_TANK,
               REMOTE_PDB_SERVER_OFFLINE_DURING_BATCH_INTAKE_START,
               DATAVALIDATION_ERROR,
               PROGRAM_PROCESS_ERROR,
               GENERAL_ALARM_ABORT,
               PeerDatabaseServerCommunicationErrors,
               SWError,
               UnexpectedError,
               COMPONENT_TOO_MUCH,
               DESTINATION_SILO_INVALID,
               ALREADY_ANOTHER_INGREDIENT_IN_PIPE,
               REMOTE_PD_OFFLINE,
               OTHER,
               NO_LINK_TO_THIRD_PARTY_SCALE,
               UNKNOWN,
               CHANGEBATCHONPIPE_LIQUIDCOMPONENTNOTCODED,
               PENNOTCONNECTEDTOPIPE,
               BREAKDOWN_RESUME_FEEDING_DIST_REMOTE_PDBSERVER_OFFLINE,
               ERROR_DURING_RESUME_OF_PROGRAM_LINE_AFTER_BREAKDOWN,
               REMOTE_PDBSERVER_OFFLINE,
               TO_LOW_LEVEL_IN_SCALE_BEFORE_FEEDING,
               FEEDING_FAILURE_CHECK_PIPE_CONFIGURATION,
               OPERATOR_HAVE_TO_GO_TO_SCALE_AND_STARTUP_THE_PDB_SERVER_SERVICE,
               DISTRIBUTION_CONTENT_DATA_NOT_VALIDATED,
               DATABASE_ERROR_OPERATOR_HAVE_TO_CALL_SERVICE,
               FIKSOMFEJLV,
               CANBUS_SHORT_CIRCUIT,
               /// <summary>
               /// Like every member here, HARD_ALARM_52 gets its value from its position in the
               /// list. The digits in names such as HARD_ALARM_52 or NOT_USED_HARD_ALARM_18 are
               /// part of the name only.
               /// </summary>
               HARD_ALARM_52,
               HARD_ALARM_60,
               HARD_ALARM_56,
               HARD_ALARM_54,
               HARD_ALARM_55,
               DB_ERROR,
               NODE_ERROR,
               HARD_ALARM_RESET,
               EMERGENCY_STOP_ALARM,
               HARD_ELECTRIC_ALARM_RESET,
               SAFETY_RELAY_ALARM,
               SAFETY_RELAY_ALARM_RESET,
               EMERGENCY_STOP_ALARM_RESET,
               HARD_ALARM_BY_PASS_RESET,
               PUMP_TIMEOUT_ALARM,
               VALVE_STUCK_OPEN_ALARM,
               VALVE_STUCK_CLOSED_ALARM,
               NUMBER_OF_PUMP_START_ATTEMPTS_ALARM,
               HARD_ALARM_NORMAL,
               LIQUID_INTERNAL_ALARM,
               SCALE_ALARM,
               HARD_ELECTRIC_ALARM,
               GROUP_GO_LIGHT_OUT_OF_SYNCH_ALARM,
               PSL_ALARM,
               UI_TRANSITION_ALARM,
               TACHO_ALARM,
               TWO_HAND_ALARM,
               TWO_HAND_RESET_ALARM,
               HARD_ELECTRIC_ACTIVE_ALARM,
               SCALE_RESET_ALARM,
               SCALE_ACTIVE_RESET_ALARM,
               WATER_TIMEOUT_ALARM,
               STEAM_TIMEOUT_ALARM,
               NUMBER_OF_AGTURNS_START_ATTEMPTS_ALARM,
               NUM_OF_RETRIES_EXCEEDED_FILLPUMP_OLD_TIME_ALARM,
               NUM_OF_RETRIES_EXCEEDED_LIFTPUMP_ALARM,
               NUM_OF_RETRIES_EXCEEDED_TROUGHPUMP_ALARM,
               VALVE_FAILED_OPENING_ALARM,
               HARD_ALARM_BY_PASS,
               /// <summary>
               /// The NOT_USED_HARD_ALARM_* names are still real members holding positions.
               /// Deleting any of them would lower the value of every member after it.
               /// </summary>
               NOT_USED_HARD_ALARM_18,
               NOT_USED_HARD_ALARM_20,
               NOT_USED_HARD_ALARM_29,
               NOT_USED_HARD_ALARM_30,
               NOT_USED_HARD_ALARM_31,
               NOT_USED_HARD_ALARM_34,
               NOT_USED_HARD_ALARM_36,
               CANBUS_MEDIA_BAD,
               CANBUS_MEDIA_NOT_READY,
               NOT_USED_HARD_ALARM_39,
               NOT_USED_HARD_ALARM_40,
               NOT_USED_HARD_ALARM_41,
               NOT_USED_HARD_ALARM_42,
               NOT_USED_HARD_ALARM_43,
               NOT_USED_HARD_ALARM_44,
               HARD_ALARM_53,
               WATER_OLD_TIME_ALARM,
               PUMP_OLD_TIME_ALARM,
               STEAM_OLD_TIME_ALARM,
               CHEM_A_OLD_TIME_ALARM,
               CHEM_B_OLD_TIME_ALARM,
               CHEM_C_OLD_TIME_ALARM,
               CHEM_D_OLD_TIME_ALARM,
               ENGINE_ACCELERATION_ALARM,
               PUSHBUTTON_RESET_ALARM,
               PATTERN_RECOGNITION_ALARM,
               ENGINE_START_BTN_ALARM,
               DRYER_TIMEOUT_ALARM,
               POWERFAILURE_ALARM,
               FAZE_TWIST_ALARM,
               PORTABLE_EMERGENCY_STOP_ALARM,
               PORTABLE_EMERGENCY_STOP_ALARM_RESET,
               PORTABLE_SAFETY_RELAY_ALARM,
               PORTABLE_EXTINGUISH_ALARM,
               CONFIRM_BEFORE_START_ALARM,
               LARGE_APRON_ALARM,
               ENGINE_SPEED_ALARM,
               MILLPLANT_SHUTDOWN_ALARM,
               ALLOCATION_ACTIVATED_ELSEWHERE,
               EMPTYING_THICK_ALARM,
               EMPTYING_THIN_ALARM,
               HARD_ALARM_87,
               MODULE_DISCONNECTED,
               HARD_ALARM_64,
               HARD_ALARM_65,
               NUM_OF_RETRIES_EXCEEDED_PUMP_ALARM,
               HARD_ALARM_51,
               HARD_ALARM_57,
               HARD_ALARM_59,
               HARD_ALARM_62,
               SETUP_DIF_FROM_RECIPE_ALARM,
               WEIGHING_RATE_TOO_LOW,
               PROGRAMLINE_CPM_LEVEL_NOT_SECURE,
               REMOTE_ERROR_WHILE_CREATING_ORDER,
               SILO_NOT_BIG_ENOUGH,
               FISIOLOGICAL_CURVE_NOT_VALID,
               MORE_TAHN_ONE_SEGMENT,
               PC_OFFLINE,
               DATABASE_NOT_ACTIVE,
               WAIT_FOR_INTAKE_TO_FINISH_ALARM,
               ID_ALARM_NO_REMOTE_SCALE_FOUND,
               UNEXPECTED_ERROR_DURING_INTAKE_PROGRAMLINE,
               NO_SILO_FOR_COMPONENT_FOUND_BUT_TYPE_IS_NORMAL,
               DATABASE_CLEANUP_ERROR,
               CONTROLBOX_CONNECTION_LOST,
               MESSED_UP_PLC_PROGRAM,
               VALVE_NOT_CLOSED,
               VALVE_NOT_OPEN,
               /// <summary>
               /// NONE sits in the middle of the list, not at 0. default(HARD_ALARM_DESCRIPTION) is
               /// TANK_NO_int1_OVERFILLED, not NONE.
               /// </summary>
               NONE,
               DATA_VALIDATING_FAILED,
               TIMEOUT_CONNECTING_TO_REMOTE_SCALE,
               GENERAL_SERVER_ERROR,
               ALARM_DESC_XX_NOT_DEFINE,
               ORDER_ALARM_PEN_CURVE_FEED_ERROR,
               ORDER_ALARM_SECTION_CURVE_FEED_ERROR,
               ALARM_DATA_VALIDATING_ERROR,
               ALARM_MIDNIGHT_CALCULATION_ERROR,
               ALARM_MIX_DATA_VALIDATING_ERROR,
               ALARM_REMOTE_PDB_OFFLINE,
               PROGRAMLINE_EXECUTE,
               NOT_INSERTING_OBJECT,
               NOT_SUCCESSFUL_READING,
               FEEDHOPPER_STOPPED,
               IO_SERVER_NOT_ANSWERING,
               DELIVERYPLANT_MOVING_SLOWER_THAN_SPECIFIED,
               MANUALOPERATION_KEEP_ALIVE,
               REMOTEMACHINE_NOT_ABLE_TO_PERFORM,
               REMOTEMACHINE_ID_NOT_EXIST,
               REMOTE_SETSURGE_ERROR,
               ALARM_DATABASE_FAILED_SYSTEM_SHUTDOWN,
               ALARM_EXCEPTION_SYSTEM_SHUTDOWN,
               ContentToLowDistribution,
               PenHasntValveId,
               NO_RETURN_POINT,
               SET_ALARM_DF_CHECKORDERQUEUE_BW_EXCEPTION,
               ORDER_NOT_RESET,
               DATABASEINTERACTION,
               INNER_PROGRAM_PROBLEM,
               CAN_EVENT_FAILED,
               MODULE_FAILED,
               CAN_INTERFACE_FAILED,
               LOGICALID_NOT_AVAILABLE,
               UNEXPECTED_EXCEPTION,
               FEEDER_IN_WET_WITH_10KG_MINTANK_UNDER_MINV,
               SYNCHRONIZATION_OFFLINE,
               RED_STOP_CONVEYOR_N_BAGGER,
               EMERGENCY_ALARM_RED_STOP_MILL,
               DATABASE_FAILURE,
               MME_HARD_ALARM,
               LVL_CONTROL_FAILURE,
               LVL_CONTROL_FAILURE_PRODUCTION,
               LVL_CONTROL_FAILURE_STANDBY,
               SO_ALARM,
               /// <summary>
               /// ERROR_IN_DATABASE is the last implicitly numbered member. A member added after
               /// PDBSERVER_OFFLINE without an initializer would take PdbServerOffline's value plus
               /// one, which is DatabaseIsOffline's value.
               /// </summary>
               ERROR_IN_DATABASE,
               // Other names the server uses for members above; each has that member's value.
               DatabaseError = DATABASE_ERROR,
               /// <summary>
               /// Only DatabaseError shares DATABASE_ERROR's value, 35. Similar names such as
               /// DB_ERROR, DATABASE_FAILURE and ERROR_IN_DATABASE, and REMOTE_PDBSERVER_OFFLINE
               /// beside PdbServerOffline, each hold a value of their own.
               /// </summary>
               PDBSERVER_OFFLINE = PdbServerOffline

	}

    /// <summary>
    /// Values are implicit, with DEFAULT = 0 as the default and NONE = 12. None shares 12, so a
    /// member added after it without an initializer would get 13 and collide with
    /// SOURCE_SCALE_NOT_SPECIFIED. NON_SPECIFIED and NOT_SPECIFIED are distinct values.
    /// </summary>
    public enum HARD_ALARM_DESCRIPTION_ENUM {
                DEFAULT, 
				AUGER,
                MIXSILO,
                PEN,
                REMOTE_SCALE,
                PIPE,
                SCALE,
                DELIVERYPLANT,
                SECTION,
                SECTIONSILO,
                FEEDHOPPER,
                DELIVERYPLANTLEVEL,
                NONE,
                SOURCE_SCALE_NOT_SPECIFIED,
                SHOVE_SCALE,
                InvalidScaleConfiguration,
                BUTTON_STOPPROCESS,
                TO_PENS_PROBLEM_WHEN_USING_NONLINKED_PIPE,
                BAD_COMMUNICATION,
                COMMUNICATION_ERROR,
                SCALE_COMMUNICATION,
                SCALE_COMMUNICATION_TWO,
                COMUNICATION_FAILURE_FROM_PROGRAM_INTERPRETER,
                REACHED_TIME_LIMIT,
                /// <summary>
                /// EMPTYING_THICK_ALARM also exists in HARD_ALARM_DESCRIPTION. The two are members
                /// of unrelated types with different values.
                /// </summary>
                EMPTYING_THICK_ALARM,
                NO_REMOTE_SCALE_FOUND_EXCEPTION,
                PENS_NOT_CONNECTED_TO_ANY_PIPE,
                NON_SPECIFIED,
                STOPINTAKE,
                A_PHASE_NO_TIMEOUT,
                NOT_SPECIFIED,
                OVERFLOWSENSOR_OR_ZEROPOINTSENSOR_STOPPED_THE_FEEDHOPPER,
                ENTERING_HF_WITH_DELIVERY_DURING_FP_STOP,
                ENTERING_CS_WITH_DELIVERY_DURING_FP_STOP,
                /// <summary>
                /// PenHasntValveId here is a different member, with a different value, from
                /// HARD_ALARM_DESCRIPTION.PenHasntValveId. The enum name has to qualify which one
                /// is meant.
                /// </summary>
                PenHasntValveId,
                // Other names the server uses for members above; each has that member's value.
                None = NONE
    }

	/// <summary>
	/// Values are implicit from A1 = 0, which is the default. Names that read alike, such as
	/// SYSTEM, SYSTEM_ALARM, ALARM_SYSTEM and SystemError, or SCALE and SCALE_ALARM, are each a
	/// separate value with no shared names.
	/// </summary>
	public enum HARD_ALARM_TYPE{
		A1,
		A2,
		A3,
		A4,
		Hardware,
		Normal,
		Error,
		OPERATION_STOPPED,
		COMPONENT_INTAKE,
		FATAL,
		SYSTEM_ALARM,
		NEW,
		BASIS,
		PROGRAM_ALARM,
		SCALE_ALARM,
		PROGRAM_INTERPRETER,
		SYSTEM,
		PAUSE,
		Sw,
		DO,
		SCALE,
		OPERATION_ALARM,
		CHECK_PIPE_AND_SCALE,
		PROGRAM_FAILURE,
		LINE,
		GENERAL_ALARM,
		STOP,
		OPERATOR,
		INFORMATION,
		OPERATING_MODE,
		MANUAL,
		MANUAL_RESET,
		AUTO,
		NO_ALARM_RELATED,
		IO_PROBLEM,
		VALVE_FAULT,
		INTAKE,
		Undefined,
		ALARM_HARD,
		ALARM_PDBSERVER_COMMUNICATION,
		UNIT_HARDALARM,
		UNIT_SETUPERROR,
		MOVEMENT,
		LABVIEW_CONNECTION,
		INIT_ZERO_POINT,
		PROGRAM,
		MANUAL_OPERATION,
		NON_WEIGHTED,
		ALARM_SYSTEM,
		Permissive,
		NotPermissive,
		PROGRAMLINE_GENERIC,
		USER,
		ALARM_TYPE_NOT_SPECIFIED,
		FuellingError_HA,
		SystemError,
		MODULE,
		CONFIGURATION,
		TECHNICAL,
		FATAL_ERROR,
		HARD_ALARM_TYPE_DATABASE_ERROR,
		PDBSERVER_ERROR
	}

	/// <summary>
	/// ACTIVE = 0 is the default, then INACTIVE = 1 and RESET = 2. Every later line is one higher.
	/// There are no shared names, so near pairs such as RAISE and RAISED, or NEW and NEW_ALARM,
	/// never compare equal.
	/// </summary>
	public enum HARD_ALARM_STATUS {ACTIVE, INACTIVE, RESET,
		Triggered,
		Unserved,
		ON,
		NEW_ALARM,
		Unreg,
		RAISED,
		NONACKNOWLEDGED,
		NONEXISTENT,
		NOT_MESSAGED,
		AUTO_RESET,
		MANUEL_RESET,
		OCCURRED,
		RAISE,
		OPEN,
		NORMAL,
		NEW,
		INVALID,
		Undefined,
		ALARM_NOT_RESETED,
		ACTIVATE,
		ACCEPTED,
		OVERTAKEN,
		ALARM_ACTIVE_UNACK,
		Is_Not_Removed,
		PENDING,
		NACK_PENDING,
		AUTO_NOT_RESETABLE,
		WAITING_FOR_ACKNOWLEDGE,
		UN_ACK,
		HARD_ALARM_STATUS_NOT_RESET,
		ALARM_ACKNOWLEDGED,
		ALARM_STATUS_NOT_CLEARED
	}

	/// <summary>
	/// YYYY_MM_DD = 0 is what an unset field holds; DD_MM_YYYY = 1.
	/// </summary>
	public enum GUI_DATE_FORMAT {YYYY_MM_DD, DD_MM_YYYY}

	/// <summary>
	/// NONE = 0, so an uninitialized permission reads as NONE. READ = 1 and READ_WRITE = 2.
	/// </summary>
	public enum Gui_permissions {NONE, READ, READ_WRITE}

	/// <summary>
	/// Explicit values have a gap: nothing is defined for 12–14. REGULAR, MULTIPHASE and DYNAMIC
	/// share 0, 1 and 2.
	/// </summary>
	public enum INTAKE_MIX
	{
		REGULAR_MIX = 0,
		MULTIPHASE_MIX = 1,
		DUAL_PIPE_MIX = 2,
		START = 3,
		SINGLEPRODUCT = 4,
		MULTIPRODUCT = 5,
		DEFINEDMULTIPRODUCT = 6,
		ONLY_A = 7,
		ONLY_B = 8,
		ALFA_CATTLE = 9,
		BETA_POLTRY = 10,
		TEST = 11,
		SINGLE_MIX_TYPE = 15,
		MULTIPLE_MIX_TYPE = 16,
		/// <summary>
		/// POWDER_TANK_TYPE = 17 is the highest value. A member added after DYNAMIC without an
		/// initializer would get 2 + 1 = 3 and collide with START.
		/// </summary>
		POWDER_TANK_TYPE = 17,
		// Other names the server uses for members above; each has that member's value.
		REGULAR = REGULAR_MIX,
		MULTIPHASE = MULTIPHASE_MIX,
		DYNAMIC = DUAL_PIPE_MIX
	}

	/// <summary>
	/// ORDER and STANDARD are other names the server uses for FOR_ORDER and FOR_PEN.
	/// </summary>
	public enum INTAKE_TYPE{FOR_PEN, FOR_ORDER, ORDER = FOR_ORDER, STANDARD = FOR_PEN}

	/// <summary>
	/// Twenty-two implicit values run from INTAKE_COMPONENT = 0 to MULTIPHASEINTAKE = 21. MIXINTAKE
	/// shares MIX_INTAKE = 1, so a member added after it without an initializer would get 2, the
	/// value of MIX_INTAKE_MULTIPHASE.
	/// </summary>
	public enum INTAKE_COMPONENT_CALLED_BY
	{
		INTAKE_COMPONENT,
		MIX_INTAKE,
		MIX_INTAKE_MULTIPHASE,
		INTAKE_FROM_BUFFER_TANK,
		LIQUID_MINERAL_INTAKE,
		MILL_MIXINTAKE_TO_SILO,
		MILL_MULTIPHASE_MIXINTAKE_TO_SILO,
		RESIDUE_FREE_MIX_INTAKE,
		RESIDUE_FREE_MIX_INTAKE_MULTIPHASE,
		ADD_MIX_SCREEN,
		PROGRAM_EDITOR,
		RECIPE_EXECUTION,
		COMPONENT_INTAKE_SCREEN,
		SCALE_TRANSFER_SCREEN,
		MIXTURE_EXECUTION,
		MIXTURE_EDITOR,
		MAIN_FORM,
		STEPCALLED,
		ProgramProcessUsingStandardPath,
		BY_LINE,
		BY_SUB_PROGRAM,
		MULTIPHASEINTAKE,
		// Other names the server uses for members above; each has that member's value.
		MIXINTAKE = MIX_INTAKE
	}

	/// <summary>
	/// Explicit values make each group number equal its value: (INTAKE_COMPONENT_GROUP)3 is
	/// GROUP_3. NOT_USED = 0 is the default, and ALLGROUPS = 10.
	/// </summary>
	public enum INTAKE_COMPONENT_GROUP
	{
		NOT_USED = 0, 
		GROUP_1 = 1, GROUP_2 = 2, GROUP_3 = 3,
		GROUP_4 = 4, GROUP_5 = 5, GROUP_6 = 6,
		GROUP_7 = 7, GROUP_8 = 8, GROUP_9 = 9,
		ALLGROUPS = 10
	}

	/// <summary>
	/// STOP = 0, LOW = 1, MIDDLE = 2, HIGH = 3, STANDARD = 4. OFF and CLOSED both equal STOP, so
	/// ToString on 0 may give any of the three names.
	/// </summary>
	public enum FEED_PUMP_SPEED{STOP, LOW, MIDDLE, HIGH, STANDARD, OFF = STOP /* sent to stop the pump */, CLOSED = STOP /* sent to stop the pump */}

	/// <summary>
	/// Only the first member is explicit, so the groups of ten are numbered in sequence.
	/// FEEDINGVALVE__0 = 1 makes FEEDINGVALVE__9 = 10, and the next group starts at 11.
	/// </summary>
	public enum FEEDING_VALVE_DESCRIPTION
	{
		FEEDINGVALVE__0 = 1,
		FEEDINGVALVE__1,
		FEEDINGVALVE__2,
		FEEDINGVALVE__3,
		FEEDINGVALVE__4,
		FEEDINGVALVE__5,
		FEEDINGVALVE__6,
		FEEDINGVALVE__7,
		FEEDINGVALVE__8,
		FEEDINGVALVE__9,

		/// <summary>
		/// FEEDINGVALVE_0_ through FEEDINGVALVE_9_ are 11–20, and the FEEDINGVALVE0__ group below
		/// is 21–30.
		/// </summary>
		FEEDINGVALVE_0_,
		FEEDINGVALVE_1_,
		FEEDINGVALVE_2_,
		FEEDINGVALVE_3_,
		FEEDINGVALVE_4_,
		FEEDINGVALVE_5_,
		FEEDINGVALVE_6_,
		FEEDINGVALVE_7_,
		FEEDINGVALVE_8_,
		FEEDINGVALVE_9_,

		FEEDINGVALVE0__,
		FEEDINGVALVE1__,
		FEEDINGVALVE2__,
		FEEDINGVALVE3__,
		FEEDINGVALVE4__,
		FEEDINGVALVE5__,
		FEEDINGVALVE6__,
		FEEDINGVALVE7__,
		FEEDINGVALVE8__,
		FEEDINGVALVE9__,

		/// <summary>
		/// TROUGHSENSOR__0 through TROUGHSENSOR__9 are 31–40. Adding a member in any earlier group
		/// would shift these values.
		/// </summary>
		TROUGHSENSOR__0,
		TROUGHSENSOR__1,
		TROUGHSENSOR__2,
		TROUGHSENSOR__3,
		TROUGHSENSOR__4,
		TROUGHSENSOR__5,
		TROUGHSENSOR__6,
		TROUGHSENSOR__7,
		TROUGHSENSOR__8,
		TROUGHSENSOR__9,

		/// <summary>
		/// The MIX1 group is 41–50, and the MIX2 group below is 51–60.
		/// </summary>
		FEEDINGVALVE__0MIX1,
		FEEDINGVALVE__1MIX1,
		FEEDINGVALVE__2MIX1,
		FEEDINGVALVE__3MIX1,
		FEEDINGVALVE__4MIX1,
		FEEDINGVALVE__5MIX1,
		FEEDINGVALVE__6MIX1,
		FEEDINGVALVE__7MIX1,
		FEEDINGVALVE__8MIX1,
		FEEDINGVALVE__9MIX1,

		FEEDINGVALVE__0MIX2,
		FEEDINGVALVE__1MIX2,
		FEEDINGVALVE__2MIX2,
		FEEDINGVALVE__3MIX2,
		FEEDINGVALVE__4MIX2,
		FEEDINGVALVE__5MIX2,
		FEEDINGVALVE__6MIX2,
		FEEDINGVALVE__7MIX2,
		FEEDINGVALVE__8MIX2,
		FEEDINGVALVE__9MIX2,

		/// <summary>
		/// FEEDINGVALVE_ACTIVE = 61, TROUGHSENSOR_ACTIVE = 62 and REMOTECONTROL_ACTIVE = 63. 0 and
		/// 64–100 have no name.
		/// </summary>
		FEEDINGVALVE_ACTIVE,
		TROUGHSENSOR_ACTIVE,
		REMOTECONTROL_ACTIVE,
		/// <summary>
		/// STRATEGY_IN = 101 and REMOTECONTROL_IN = 102 are set explicitly, so they stay fixed even
		/// if members are added in the groups above.
		/// </summary>
		STRATEGY_IN = 101,
		REMOTECONTROL_IN = 102
	}

	/// <summary>
	/// Four implicit values: AGITATORSTOPPED = 0 through LOGICALOUTACTIVATED = 3.
	/// </summary>
	public enum IODATATYPE
	{
		AGITATORSTOPPED,
		AGITATORSTARTED,
		LOGICALOUTDEACTIVATED,
		LOGICALOUTACTIVATED
	}

	/// <summary>
	/// A2000 is explicitly 0 and so is the default, while NONE is 1. An unset field therefore reads
	/// as A2000, not NONE.
	/// </summary>
	public enum IOMODULE_CANBUSMODULTYPE
	{
		A2000=0,
		NONE
	}


	/// <summary>
	/// NONE_OF_THE_ABOVE = 0 is the default, and the listed types follow in order up to YO08II =
	/// 14.
	/// </summary>
	public enum IOMODULE_MODULTYPE { NONE_OF_THE_ABOVE, A01, A02, A03, A04, A05, A06, A07, DI, DO, RO, YO, DI64II, DI32II, YO08II }

	
	/// <summary>
	/// CONNECTION_TO_MODUL_IS_OK = 0, so an uninitialized status reads as a good connection.
	/// MODUL_IS_NOT_CONNECTED = 4.
	/// </summary>
	public enum IOMODULE_STATUS
	{
		CONNECTION_TO_MODUL_IS_OK,
		FAULT_ON_CONNECTION_TO_MODUL,
		FAULT_IN_DEFINITION_OF_MODUL,
		INITIAL_FAULT,
		MODUL_IS_NOT_CONNECTED
	}

	/// <summary>
	/// The first block runs NOTHING = 0 to POLL_MODULE_TYPE = 37. NOTHING is the default.
	/// </summary>
	public enum IO_MESSAGE_TYPE
	{
		NOTHING,
		SET_DIGITAL_OUT,
		SET_MANY_DIGITAL_OUT,
		SET_DIGITAL_OUT_PARALLEL,
		NUMBER_OF_LEVELSHIFT_ON_DIGITAL_OUT,
		SET_ANALOG_OUT,
		SET_MODE_ANALOG_OUT,
		SET_MODE_DIGITAL_IN,
		POLL_DIGITAL_IN,
		POLL_DIGITAL_IN_PARALLEL,
		SET_THRESHOLD_LEVELSHIFT_COUNTERMODE,
		ANNULL_THRESHOLD_LEVELSHIFT_COUNTERMODE,
		POLL_LEVELSHIFT_COUNTER_DIGITAL_IN,
		POLL_AND_RESET_LEVELSHIFT_COUNTER,
		SET_TIME_CONSTANT_ON_DIGITAL_IN,
		POLL_ANALOG_IN,
		SET_THRESHOLD_ANALOG_IN,
		ANNULL_THRESHOLD_ANALOG_IN,
		SET_MODE_ANALOG_IN,
		SET_TIME_CONSTANT_ON_ANALOG_IN,
		POLL_ERROR_COUNTERS,
		SET_SCALE_THRESHOLD,
		ANNULL_SCALE_THRESHOLD,
		POLL_ACTUAL_SCALE,
		SETUP_SCALE,
		SEND_SERIAL_MESSAGE,
		SETUP_SERIAL_PORT,
		SET_PRIORITY_FOR_MESSAGE_ON_MODULE,
		TIMEOUT_SETUP,
		SET_DEBUG_MODE,
		POLL_MEMORY_IN_MODULE,
		POLL_MAX_TX_RX_BUFFER_SIZE,
		POLL_ELECTICITY_VOLTAGE_IN_MODULE,
		GENERAL_DATA_FOR_DEBUG,
		RESET_EVENT,
		POLL_VERSION_DATA,
		INITIALIZE_MODULE,
		POLL_MODULE_TYPE,

		/// <summary>
		/// The blank line does not restart numbering: STATUS_FROM_DIGITAL_IN is 38, and the list
		/// ends with IO_LU_CHANGE = 82.
		/// </summary>
		STATUS_FROM_DIGITAL_IN,
		STATUS_FROM_DIGITAL_IN_PARALLEL,
		/// <summary>
		/// THRESHOLD_REACHED here is 40, while IO_PROTOCOL.THRESHOLD_REACHED is 120. The two cannot
		/// be swapped by name, and casting one to the other type gives a different member or no
		/// member at all.
		/// </summary>
		THRESHOLD_REACHED,
		LEVELSHIFT_COUNTER_DIGITAL_IN,
		VALUE_ON_ANALOG_IN,
		SCALE_REACHED,
		ACTUAL_SCALE,
		AD_VALUE,
		WRITE_REQUEST,
		SIM_SCALE_AD_INPUT,
		MODULE_TO_PLC_SEND_DI_CONFIRMATION,
		MODULE_TO_PLC_SEND_AI_CONFIRMATION,
		WRITE,
		DIRECT_WRITE_ANALOG_IO_IN_MODE_REASONABILITY,
		DIRECT_WRITE_DIGITAL_IO_IN_MODE_REASONABILITY,
		TOGGLE_DIGITAL_IO_NORMALLY_OPEN,
		TOGGLE_DIGITAL_IO_NORMALLY_CLOSED,
		OUTPUT,
		DIGITAL_OUT,
		WRITE_BINARY_OUTPUT,
		SET_ACTUATOR_VALUE,
		TRIG_ACTUATOR_VALUE,
		INIT,
		BITSET,
		IO_DATA_MESSAGE,
		ANALOG_SPEED_OUTPUT,
		DIGITAL_OUTPUT,
		ANALOG_OUTPUT,
		MP_PollDigitalPort,
		WRITE_TO_IO_PLC,
		ANALOG_OUT,
		INSTANCE_UPDATE,
		MSG_TYPE_WRITE,
		IO_ChangeMessage,
		R_ACTUATOR_ON,
		R_DEV_ACTIVE,
		R_ANALOG_OUT,
		POLL_AI,
		WRITE_AO,
		OUT_TICKET,
		IN_TICKET,
		SET_ANALOG_OUT_VALUE,
		ANALOG_INPUT_LOGIC_VALUE,
		IXVARIO_OUT_,
		/// <summary>
		/// IO_LU_CHANGE = 82 is the last implicit value. setDigitalOut below shares SET_DIGITAL_OUT
		/// = 1, so a member added after it without an initializer would get 2, the value of
		/// SET_MANY_DIGITAL_OUT.
		/// </summary>
		IO_LU_CHANGE,
		// Other names the server uses for members above; each has that member's value.
		setDigitalOut = SET_DIGITAL_OUT
	}

	/// <summary>
	/// The only member is explicitly 120. default(IO_PROTOCOL) is 0, which has no name here.
	/// </summary>
	public enum  IO_PROTOCOL
	{
			THRESHOLD_REACHED = 120
	}

	/// <summary>
	/// SUCCEED = 0 is the default, followed by ERROR_OCCURRED_IN_CAN_IF = 1 through UNKNOWN_DESTINY
	/// = 4.
	/// </summary>
	public enum IO_STATUS{SUCCEED, ERROR_OCCURRED_IN_CAN_IF,
						  IOMODULE_OFFLINE, MISSING_PARAMETRES,
						  UNKNOWN_DESTINY}

	/// <summary>
	/// RELAY = 0, DIGITAL_INPUT = 1, ANALOG_OUTPUT = 2, ANALOG_INPUT = 3.
	/// </summary>
	public enum IO_TYPE{RELAY, DIGITAL_INPUT, ANALOG_OUTPUT,
						ANALOG_INPUT}

	/// <summary>
	/// ENGLISH = 0 is the default. DANISH = 3 comes after OTHER = 1 and UNKNOWN_LANGUAGE = 2, so
	/// adding a language before it would change its value.
	/// </summary>
	public enum LANGUAGE {ENGLISH, OTHER, UNKNOWN_LANGUAGE, DANISH}

	/// <summary>
	/// States are implicit, with WAITING_FOR_ORDER = 0 as the default and
	/// TRANSFER_FROM_TANK_TO_RECEIVER_SCALE_DONE = 18.
	/// </summary>
	public enum LIQUID_MINERAL_INTAKE_STATE
	{
		WAITING_FOR_ORDER,								  // When no orders in queue
		PREPARING_ORDER,								  // When order is picked from queue and being prepared
		PROCESSING_ORDER,								  // When order is ready to be processed
		PRE_RINSING_SCALE,								  // When pre rinsing the scale
		COMPONENT_INTAKE_RUNNING,						  // When doing a component intake
		COMPONENT_DONE,									  // When component is done
		PRE_RINSING_TANK,								  // When pre rinsing the tank
		TRANSFERRING_FROM_SCALE_TO_TANK,				  // When transferring the liquid mineral from scale to tank
		POST_TRANSFER_SCALE_RINSE,						  // When transfering is done, and we need to rinse the scale
		POST_TRANSFER_SCALE_PAUSE,						  // When the shuttersvalve and the pump is corrected dealt with
		POST_TRANSFER_SCALE_PAUSE_DONE,					  // When the pause is done, and the scale is empty
		WAITING_FOR_RECEIVER_SCALE_TO_BE_READY,			  // This is a receiver state
		TRANSFERRING_FROM_TANK_TO_RECEIVER_SCALE,		  // This is a receiver state
		POST_TRANSFER_TANK_RINSE,						  // Sender state
		POST_TRANSFER_HOSE_PIPE_WITH_WATER,				  // Sender state
		POST_TRANSFER_CLEAR_PIPE_WITH_AIR,				  // Sender state
		POST_TRANSFER_TANK_PAUSE,						  // Sender state
		WAITING_FOR_RECEIVER_TO_ACCEPT_TRANSFER,		  // Receiever state
		TRANSFER_FROM_TANK_TO_RECEIVER_SCALE_DONE,		  // Receiever state

		/// <summary>
		/// After the blank line numbering continues: the four ..._DURING_TRANSFER_TO_REMOTE_SCALE
		/// states are 19–22.
		/// </summary>
		TRANSFERRING_FROM_SCALE_TO_TANK_DURING_TRANSFER_TO_REMOTE_SCALE,
		POST_TRANSFER_SCALE_RINSE_DURING_TRANSFER_TO_REMOTE_SCALE,
		POST_TRANSFER_SCALE_PAUSE_DURING_TRANSFER_TO_REMOTE_SCALE,
		POST_TRANSFER_SCALE_PAUSE_DONE_DURING_TRANSFER_TO_REMOTE_SCALE,
		/// <summary>
		/// ORDER_DONE = 23. The trailing comma after it is legal C# and defines no further member.
		/// </summary>
		ORDER_DONE,										  // When orders is done
	}

}

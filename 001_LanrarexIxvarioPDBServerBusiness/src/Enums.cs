namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{

	public enum HARDWIRE_ALLOCATION_TYPE
	{
		 MY_ALLOCATION,
		 ALLOCATED,
		 IS_ALLOCATED
	}

	public enum HARDWIRED{
	 WAITALLOCATION ,
	 ALLOCATED ,
	 WAITVERIFICATION ,
	 WAITDEALLOCATION ,
	 DEALLOCATED
	}

	/// <summary>
	/// Values are explicit and start at 1, so a stored key keeps its meaning when members are
	/// added; new keys take the next free number and existing numbers must not be reused.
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
		CLEAR_CAN_ERROR_AT_STARTUP = 38

	}

	/// <summary>
	/// Explicit values match INTAKE_MIX member for member, 0 to 2, so one can be cast to the other
	/// only while both stay aligned.
	/// </summary>
	public enum FEED_DISTRIBUTION_TYPE
	{
		FIX_MIX = 0,
		MULTIPHASE = 1,
		DUAL_PIPE = 2
	}

	/// <summary>
	/// States are declared in the order a distribution runs through them; the implicit values
	/// follow that order, so inserting a state renumbers all later ones.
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
		
	public enum GOTOANDDO_STATE
	{
		FIRST_STATE,
		GOTOANDDO,
		END_STATE
	}


	/// <summary>
	/// Each member name encodes its message parameters: int1, int2, string1 and enum1 mark the
	/// slots filled in, in order, when the alarm text is built. The numbered comments give each
	/// member's implicit integer value.
	/// </summary>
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
               /// Members from here on take implicit values counting up from 49, so inserting or
               /// reordering anywhere in this list shifts every later value and misreads any stored
               /// or transmitted alarm number.
               /// </summary>
               SILO_ALARM_LIMIT_int1,
               ONE_OR_MORE_MODULES_WITH_INVERTED_IN_IS_OFFLINE,
               EMERGENCY_STOP_ACTIVE,
               POWER_FAILURE,
               OUTLET_NO_int1_NOT_CLOSED,
               OUTLET_NO_int1_NOT_OPEN,
               THERMAL_DROP_AUGER_int1,
               INTAKE_VALVES_NOT_CLOSED,
               /// <summary>
               /// enum1 here is a parameter slot; a HARD_ALARM_DESCRIPTION_ENUM value is the likely
               /// kind of value it takes.
               /// </summary>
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
               /// <summary>
               /// This member takes three parameters: the enum1 kind of target, its number as int1
               /// and the delivery plant number as int2.
               /// </summary>
               OVERFLOW_DURING_DELIVERY_TO_enum1_NO_int1_ON_DELIVERYPLANT_NO_int2,
               DELIVERYPLANT_ID_int1_IS_RUNNING_TOO_SLOW,
               MANUALOPERATION_KEEP_ALIVE_FAILED,
               MIXTYPE_ON_CURVE_DOES_NOT_MATCH_ORDER_MIXTYPE_ON_SECTION_int1,
               MIXTYPE_ON_CURVE_DOES_NOT_MATCH_ORDER_MIXTYPE_ON_PEN_int1,
               NO_BATCH_ON_MIXSILO_ID_int1,
               DELIVERYPLANT_int1_FEEDHOPPER_int2_ROUNDTURN_WATCH,
               WRONG_MIX_IN_TANK_NO_int1

	}

    /// <summary>
    /// DEFAULT is zero, so an unset field of this type reads as DEFAULT.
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
                DELIVERYPLANTLEVEL
    }

	public enum HARD_ALARM_TYPE{
		A1,
		A2,
		A3,
		A4
	}

	/// <summary>
	/// ACTIVE is zero, so an uninitialized status reads as active.
	/// </summary>
	public enum HARD_ALARM_STATUS {ACTIVE, INACTIVE, RESET}

	public enum GUI_DATE_FORMAT {YYYY_MM_DD, DD_MM_YYYY}

	public enum Gui_permissions {NONE, READ, READ_WRITE}

	/// <summary>
	/// Kept value-aligned with FEED_DISTRIBUTION_TYPE.
	/// </summary>
	public enum INTAKE_MIX
	{
		REGULAR_MIX = 0,
		MULTIPHASE_MIX = 1,
		DUAL_PIPE_MIX = 2
	}

	public enum INTAKE_TYPE{FOR_PEN, FOR_ORDER}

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
		RESIDUE_FREE_MIX_INTAKE_MULTIPHASE
	}

	/// <summary>
	/// NOT_USED is zero, so an unassigned component belongs to no group; groups run 1 to 9 and
	/// equal their numbers.
	/// </summary>
	public enum INTAKE_COMPONENT_GROUP
	{
		NOT_USED = 0, 
		GROUP_1 = 1, GROUP_2 = 2, GROUP_3 = 3,
		GROUP_4 = 4, GROUP_5 = 5, GROUP_6 = 6,
		GROUP_7 = 7, GROUP_8 = 8, GROUP_9 = 9
	}

	/// <summary>
	/// STOP is zero and the default, so an unset speed means the pump is stopped.
	/// </summary>
	public enum FEED_PUMP_SPEED{STOP, LOW, MIDDLE, HIGH}

	public enum FEEDING_VALVE_DESCRIPTION
	{
		/// <summary>
		/// Values start at 1, so zero is no valid member and a default-initialized field holds no
		/// valve. The ten-member groups run 1 to 10, 11 to 20 and so on, so a member's value is its
		/// group start plus its digit; FEEDINGVALVE_3_ is 14.
		/// </summary>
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
		/// These three continue the implicit count after the last MIX2 member and take 61, 62 and
		/// 63.
		/// </summary>
		FEEDINGVALVE_ACTIVE,
		TROUGHSENSOR_ACTIVE,
		REMOTECONTROL_ACTIVE,
		/// <summary>
		/// Explicit values 101 and 102 stand apart from the implicit run, so the groups above can
		/// grow to 100 before they collide with these.
		/// </summary>
		STRATEGY_IN = 101,
		REMOTECONTROL_IN = 102
	}

	public enum IODATATYPE
	{
		AGITATORSTOPPED,
		AGITATORSTARTED,
		LOGICALOUTDEACTIVATED,
		LOGICALOUTACTIVATED
	}

	public enum IOMODULE_CANBUSMODULTYPE
	{
		/// <summary>
		/// NONE follows A2000 and is therefore 1, not 0; a default-initialized field reads as
		/// A2000, not NONE.
		/// </summary>
		A2000=0,
		NONE
	}


	/// <summary>
	/// NONE_OF_THE_ABOVE is first and therefore the default, so an unset module type never reads as
	/// A01.
	/// </summary>
	public enum IOMODULE_MODULTYPE { NONE_OF_THE_ABOVE, A01, A02, A03, A04, A05, A06, A07 }

	
	public enum IOMODULE_STATUS
	{
		CONNECTION_TO_MODUL_IS_OK,
		FAULT_ON_CONNECTION_TO_MODUL,
		FAULT_IN_DEFINITION_OF_MODUL,
		INITIAL_FAULT,
		MODUL_IS_NOT_CONNECTED
	}

	/// <summary>
	/// Members up to POLL_MODULE_TYPE are requests sent to a module; those after the blank line are
	/// replies and events reported back. Adding a member before the replies shifts all their
	/// values.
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

		STATUS_FROM_DIGITAL_IN,
		STATUS_FROM_DIGITAL_IN_PARALLEL,
		THRESHOLD_REACHED,
		LEVELSHIFT_COUNTER_DIGITAL_IN,
		VALUE_ON_ANALOG_IN,
		SCALE_REACHED,
		ACTUAL_SCALE
	}

	public enum  IO_PROTOCOL
	{
			/// <summary>
			/// This explicit value is held apart from IO_MESSAGE_TYPE.THRESHOLD_REACHED, whose
			/// implicit value is different; the two must not be cast into each other.
			/// </summary>
			THRESHOLD_REACHED = 120
	}

	/// <summary>
	/// SUCCEED is zero, so a default IO_STATUS reads as success.
	/// </summary>
	public enum IO_STATUS{SUCCEED, ERROR_OCCURRED_IN_CAN_IF,
						  IOMODULE_OFFLINE, MISSING_PARAMETRES,
						  UNKNOWN_DESTINY}

	public enum IO_TYPE{RELAY, DIGITAL_INPUT, ANALOG_OUTPUT,
						ANALOG_INPUT}

	/// <summary>
	/// Values follow declaration order, so DANISH is 3 and comes after UNKNOWN_LANGUAGE; a stored
	/// value depends on this order.
	/// </summary>
	public enum LANGUAGE {ENGLISH, OTHER, UNKNOWN_LANGUAGE, DANISH}

	/// <summary>
	/// Implicit values follow declaration order; the states after the blank line take values after
	/// TRANSFER_FROM_TANK_TO_RECEIVER_SCALE_DONE, and ORDER_DONE is last.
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

		TRANSFERRING_FROM_SCALE_TO_TANK_DURING_TRANSFER_TO_REMOTE_SCALE,
		POST_TRANSFER_SCALE_RINSE_DURING_TRANSFER_TO_REMOTE_SCALE,
		POST_TRANSFER_SCALE_PAUSE_DURING_TRANSFER_TO_REMOTE_SCALE,
		POST_TRANSFER_SCALE_PAUSE_DONE_DURING_TRANSFER_TO_REMOTE_SCALE,
		ORDER_DONE,										  // When orders is done
	}

}

/*
 * Gives each program-line status a name and a number, from DEFAULT at 0 through
 * SET_REF_IN_PROGRAM_STARTING at 172, with no gaps and no repeats. Members up to RESET_STARTTIME
 * are numbered by position, each one more than the member before it. Every member from
 * ReleaseDigLineOut onward carries a written number that picks up exactly where the positional run
 * ends. The two runs meet only because the positional part holds exactly 130 members, so that
 * count is the rule any edit has to keep.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public enum PROGRAMLINE_STATUS_MESSAGE
	{
		/// <summary>
		/// DEFAULT is 0, which is also what a field of this type holds before anything is assigned;
		/// NO_ACTIVITY, next, is 1.
		/// </summary>
		DEFAULT = 0,
		NO_ACTIVITY,
		CLEAR_ALL_FIELDS,
		MANUAL_OPERATION_MODE,
		STOP_OPERATION_MODE,
		WAITING_FOR_EQUIPMENT,
		/// <summary>
		/// Many names mix uppercase words with lowercase tokens such as digitalAgitatorSpeed,
		/// setPoint and actual. The enum carries only the name and its number, and Enum.ToString
		/// returns the name, so renaming a member changes that text for the same value; this member
		/// is 6.
		/// </summary>
		MIXING_MIXING_digitalAgitatorSpeed_SPEED_setPoint_MINUTES_ACTUAL_actual_MINUTES,
		PAUSE_PAUSE_setPoint_MINUTES_ACTUAL_actual_MINUTES,
		FEED_DISTRIBUTION_START_DISTRIBUTION_OF_MIX_mixId_FROM_PEN_NO_penId,
		FEED_DISTRIBUTION_DISTRIBUTION_OF_MIX_mixId_AT_PEN_NO_penId_setPoint_ACTUAL_actual_AFTERFLOW_expectedAfterflow,
		FEED_DISTRIBUTION_STOP_DISTRIBUTION_OF_MIX_mixId_AT_PEN_NO_penId,
		FEED_DISTRIBUTION_RESIDUAL_QUANTITY_PRIORITY_setPoint_KG_ACTUAL_actual_KG_CHANGE_changeInPercent,
		RECIRCULATION_RECIRCULATION_OF_PIPE_pipeId_setPoint_MINUTES_ACTUAL_actual_MINUTES_LOSS_recirculationLoss,
		RECIRCULATION_RECIRCULATION_OF_PIPE_pipeId_NOT_PERFORMED,
		RUNNING,
		/// <summary>
		/// Weighed intakes take 15 to 22 and the TIMED_INTAKE members 23 to 28; the KG and GRAM
		/// forms of one intake are separate members with separate numbers, 15 and 17 here.
		/// </summary>
		INTAKE_OF_MIX_mixId_COMPONENT_NO_componentId_setPoint_KG_ACTUAL_actual_KG_EXPECTED_AFTERFLOWAMOUNT_afterflowAmount_KG,
		INTAKE_OF_MULTIPHASE_MIX_mixId1_mixId2_COMPONENT_NO_componentId_setPoint_KG_ACTUAL_actual_KG_EXPECTED_AFTERFLOWAMOUNT_afterflowAmount_KG,
		INTAKE_OF_MIX_mixId_COMPONENT_NO_componentId_setPoint_GRAM_ACTUAL_actual_GRAM_EXPECTED_AFTERFLOWAMOUNT_afterflowAmount_GRAM,
		INTAKE_OF_COMPONENT_NO_componentId_setPoint_KG_ACTUAL_actual_KG_EXPECTED_AFTERFLOWAMOUNT_afterflowAmount_KG,
		INTAKE_OF_COMPONENT_NO_componentId_setPoint_GRAM_ACTUAL_actual_GRAM_EXPECTED_AFTERFLOWAMOUNT_afterflowAmount_GRAM,
		INTAKE_FROM_BUFFER_TANK_setPoint_KG_ACTUAL_actual_KG_EXPECTED_AFTERFLOWAMOUNT_afterflowAmount_KG,
		INTAKE_OF_MIX_mixId_TO_SILO_NUMBER_siloid_COMPONENT_NO_componentId_setPoint_KG_ACTUAL_actual_KG_EXPECTED_AFTERFLOWAMOUNT_afterflowAmount_KG,
		INTAKE_OF_MULTIPHASE_MIX_mixId1_mixId2_TO_SILO_NUMBER_siloid_COMPONENT_NO_componentId_setPoint_KG_ACTUAL_actual_KG_EXPECTED_AFTERFLOWAMOUNT_afterflowAmount_KG,
		TIMED_INTAKE_OF_MIX_mixId_COMPONENT_NO_componentId_setPoint_SECONDS_ACTUAL_actual_SECONDS,
		TIMED_INTAKE_OF_MULTIPHASE_MIX_mixId1_mixId2_COMPONENT_NO_componentId_setPoint_SECONDS_ACTUAL_actual_SECONDS,
		TIMED_INTAKE_OF_COMPONENT_NO_componentId_setPoint_SECONDS_ACTUAL_actual_SECONDS,
		TIMED_INTAKE_FROM_BUFFER_TANK_setPoint_SECONDS_ACTUAL_actual_SECONDS,
		TIMED_INTAKE_OF_MIX_mixId_TO_SILO_NUMBER_siloid_COMPONENT_NO_componentId_setPoint_SECONDS_ACTUAL_actual_SECONDS,
		TIMED_INTAKE_OF_MULTIPHASE_MIX_mixId1_mixId2_TO_SILO_NUMBER_siloid_COMPONENT_NO_componentId_setPoint_SECONDS_ACTUAL_actual_SECONDS,
		PREPERATION_OF_COMPONENT_NO_componentId_setPoint_SECONDS_ACTUAL_actual_SECONDS,
		PREPERATION_OF_BUFFER_TANK_setPoint_SECONDS_ACTUAL_actual_SECONDS,
		PREPERATION_OF_MIX_mixId_COMPONENT_NO_componentId_setPoint_SECONDS_ACTUAL_actual_SECONDS,
		WAITING_FOR_EQUIPMENT_MIX_mixId_COMPONENT_NO_componentId_AWAIT_ALLOCATION,
		WAITING_FOR_EQUIPMENT_COMPONENT_NO_componentId_AWAIT_ALLOCATION,
		WAITING_FOR_EQUIPMENT_AWAIT_ALLOCATION,
		WAITING_FOR_MILL_actual_SECONDS_LEFT,
		WAITING_FOR_INTAKE_VALVES_actual_SECONDS_LEFT,
		HOLDING_UNITS_FOR_setpoint_ACTUAL_actual,
		/// <summary>
		/// PAUSE is 38, apart from PAUSE_PAUSE_setPoint_MINUTES_ACTUAL_actual_MINUTES at 7; a
		/// shared prefix does not mean a shared or nearby value.
		/// </summary>
		PAUSE,
		PAUSE_AFTER_INTAKE_setpoint_ACTUAL_actual_SECONDS,
		WAITING_FOR_SCALE,
		FEED_DISTRIBUTION_CALCULATION_DISTRIBUTION_AMOUNT_FOR_PENS,
        /// <summary>
        /// Value 42; these mixId1_AND_mixId2 variants sit far from the single-mix FEED_DISTRIBUTION
        /// members at 8 to 11, so numeric order does not follow grouping by name.
        /// </summary>
        FEED_DISTRIBUTION_START_DISTRIBUTION_OF_MIX_mixId1_AND_mixId2_FROM_PEN_NO_penId,
		FEED_DISTRIBUTION_DISTRIBUTION_OF_MIX_mixId1_AND_mixId2_AT_PEN_NO_penId_setPoint_ACTUAL_actual_AFTERFLOW_expectedAfterflow,
		FEED_DISTRIBUTION_STOP_DISTRIBUTION_OF_MIX_mixId1_AND_mixId2_AT_PEN_NO_penId,
		INTAKE_CALCULATION_AMOUNT,
        WAITING_FOR_TRANSFER_HAS_FINISHED,
		CHECKING_FOR_LIQUID_MINERALS,
        SYNCHRONIZING_REMOTE_COMPONENTS,
		
        /// <summary>
        /// The blank line above does not reset counting: PLANT_ACTIVITY_CHANGED is 49, right after
        /// SYNCHRONIZING_REMOTE_COMPONENTS at 48.
        /// </summary>
        PLANT_ACTIVITY_CHANGED,
        PLANT_ACTIVITY_AGITATOR_CHANGED,
        PLANT_ACTIVITY_MILL_CHANGED,

        /// <summary>
        /// The LIQUID_MINERAL group runs from 52 here to 64 at
        /// LIQUID_MINERAL_CLEARING_PIPE_WITH_AIR.
        /// </summary>
        LIQUID_MINERAL_WAITING_FOR_ORDER,
        LIQUID_MINERAL_PROCESSING_ORDER_FROM_PCID_remotePcId,
        LIQUID_MINERAL_PRE_INTAKE_RINSE_SCALE,
        LIQUID_MINERAL_PRE_INTAKE_RINSE_TANK,
        LIQUID_MINERAL_POST_TRANSFER_RINSE_SCALE,
        LIQUID_MINERAL_POST_TRANSFER_RINSE_TANK,
        LIQUID_MINERAL_TRANSFERRING_FROM_SCALE_TO_TANK,
        LIQUID_MINERAL_TRANSFERRING_FROM_TANK_TO_PCID_remotePcId,
        LIQUID_MINERAL_POST_TRANSFER_SCALE_PAUSE,
        LIQUID_MINERAL_POST_TRANSFER_TANK_PAUSE,
        LIQUID_MINERAL_WAITING_FOR_PCID_remotePcId,
        LIQUID_MINERAL_CLEARING_PIPE_WITH_WATER,
        LIQUID_MINERAL_CLEARING_PIPE_WITH_AIR,

        /// <summary>
        /// The two CHANGE_BATCH_ON_PIPE members are 65 and 66.
        /// </summary>
        CHANGE_BATCH_ON_PIPE_MOVING_BATCH_ON_PIPE_pipeId_TO_SCALE_buffertankId_ON_PcId_remotepcid,
        CHANGE_BATCH_ON_PIPE_MOVING_BATCH_ON_PIPE_setPoint_KG_ACTUAL_actual_KG,

        SET_feedingvalvestatus_ON_PEN_frompen_TO_topen,

        CHECK_FEEDDISTRIBUTION_ON_PEN_frompen_TO_toPen,
        STRATEGY_CHECK_ON_PEN_frompen_TO_topen,
        WAITING_1_MINUTE_FOR_NEXT_STRATEGY_CHECK,

        WATER_DOSAGE_START_WATER_DOSAGE_FROM_PEN_NO_penId,
        WATER_DOSAGE_WATER_DOSAGE_AT_PEN_NO_penId_setpoint_KG_ACUAL_actual_KG,
        WATER_DOSAGE_STOP_WATER_DOSAGE_AT_PEN_NO_penId,

        TANK_EMPTYING_EMPTYING_OF_TANK_THROUGH_PIPE_pipeId_AND_FEEDINGVALVE_penId_setpoint_KG_actual_KG,

        /// <summary>
        /// PERFORMING_DATABASE_CLEAN_UP is 75 and PERFORMING_MIDNIGHT_CALCULATION 76.
        /// </summary>
        PERFORMING_DATABASE_CLEAN_UP,
        PERFORMING_MIDNIGHT_CALCULATION,

        SYNCHRONIZATION_WAITING_FOR_REFERENCE_NO_referenceNo_ON_PCID_remotePcId,
        SYNCHRONIZATION_SETTING_REFERENCE_NO_referenceNo,

        TRANSFER_MIX_START_TRANSFERING_MIX_FROM_SCALE_scaleId_TO_SCALE_satelliteTankId_ON_PCID_remotePcId,
        TRANSFER_MIX_TRANSFERING_MIX_mixId_setpoint_KG_ACTUAL_actual_KG_LOSS_transferLoss_FROM_SCALE_scaleId_TO_SCALE_satelliteTankId_ON_PCID_remotePcId,
        TRANSFER_MIX_TRANSFERING_MIX_mixId1_AND_mixId2_setpoint_KG_ACTUAL_actual_KG_LOSS_transferLoss_FROM_SCALE_scaleId_TO_SCALE_satelliteTankId_ON_PCID_remotePcId,

        /// <summary>
        /// The dual-pipe members take 82 to 86, the two RECIRCULATION entries included.
        /// </summary>
        FEED_DISTRIBUTION_START_DUAL_PIPE_DISTRIBUTION_OF_MIX_mixId1_AND_mixId2_FROM_PEN_NO_penId,
        FEED_DISTRIBUTION_DUAL_PIPE_DISTRIBUTION_AT_PEN_NO_penId_OF_MIX_mixId1_AND_mixId2_setPoint_secondarySetPoint_KG_ACTUAL_actual_AND_secondaryActual_AFTERFLOW_expectedAfterflow_AND_secondaryExpectedAfterflow,
        FEED_DISTRIBUTION_STOP_DUAL_PIPE_DISTRIBUTION_OF_MIX_mixId1_AND_mixId2_AT_PEN_NO_penId,
        RECIRCULATION_RECIRCULATION_OF_PIPE_pipeId_AND_PIPE_secondaryPipeId_setPoint_MINUTES_ACTUAL_actual_MINUTES_LOSS_recirculationLoss_AND_secondaryRecirculationLoss_KG,
        RECIRCULATION_RECIRCULATION_OF_PIPE_secondaryPipeId_setPoint_MINUTES_ACTUAL_actual_MINUTES_LOSS_secondaryRecirculationLoss,

        CHECK_MIXSILO_SENSOR_START_MIXSILO_CHECK_AT_MIXSILO_siloId,
        CHECK_MIXSILO_SENSOR_CREATING_ORDER_FOR_MIXSILO_siloId_MIX_mixId_AMOUNT_actual_KG,
        CHECK_MIXSILO_SENSOR_CREATING_MULTIPHASE_ORDER_FOR_MIXSILO_siloId_MIX_mixId1_procentMix1_AND_MIX_mixId2_procentMix2_AMOUNT_actual_KG,
        CHECK_MIXSILO_SENSOR_STOP_MIXSILO_CHECK_AT_MIXSILO_siloId,

        MIX_DELIVERY_TO_MIXSILO_PREPARING_FOR_MIX_DELIVERY_FROM_TANK_NO_satelliteTankId_TO_MIXSILO_NO_siloId,
        MIX_DELIVERY_TO_MIXSILO_ALLOCATING_EQUIPMENT_FOR_MIX_DELIVERY_FROM_TANK_NO_satelliteTankId_TO_MIXSILO_NO_siloId,
        MIX_DELIVERY_TO_MIXSILO_REGISTERING_MIX_DELIVERY_FROM_TANK_NO_satelliteTankId_TO_MIXSILO_NO_siloId,
        MIX_DELIVERY_TO_MIXSILO_STARTING_MIX_DELIVERY_FROM_TANK_NO_satelliteTankId_TO_MIXSILO_NO_siloId,

        /// <summary>
        /// The MP_TRANSFER_MIX group spans 95 to 103; the TO_BUFFERSILO transfer member further
        /// down lies outside it, at 109.
        /// </summary>
        MP_TRANSFER_MIX_WAITING_FOR_RECEIVER_TANK_NO_buffertankId_ON_PCID_remotePcId,
        MP_TRANSFER_MIX_REGISTERING_TRANSFER_FROM_TANK_NO_satelliteTankId_TO_TANK_NO_buffertankId_ON_PCID_remotePcId,
        MP_TRANSFER_MIX_ALLOCATING_EQUIPMENT_FOR_MIX_TRANSFER,
        MP_TRANSFER_MIX_STARTING_EQUIPMENT_FOR_MIX_TRANSFER,
        MP_TRANSFER_MIX_STOPPING_EQUIPMENT_FOR_MIX_TRANSFER,
        MP_TRANSFER_MIX_TRANSFERING_MIX_FROM_TANK_NO_satelliteTankId_TO_TANK_NO_buffertankId_ON_PCID_remotePcId,
        MP_TRANSFER_MIX_TRANSFERING_MIX_SETPOINT_setPoint_KG_ACTUAL_actual_KG_FROM_TANK_NO_satelliteTankId_TO_TANK_NO_buffertankId_ON_PCID_remotePcId,
        MP_TRANSFER_MIX_EMPTYING_TANK_NO_satelliteTankId_SETPOINT_setPoint_SEC_ACTUAL_actual_SEC,
        MP_TRANSFER_MIX_COMPLETING_MIX_TRANSFER_FROM_TANK_NO_satelliteTankId_TO_TANK_NO_buffertankId_ON_PCID_remotePcId,

        CHECK_ORDER_QUEUE_CHECK_ORDER_QUEUE_FOR_ORDER_TO_TANK_NO_scaleId_FROM_MIXSILO_NO_fromPen_TO_MIXSILO_NO_toPen,
        CHECK_ORDER_QUEUE_CHECK_ORDER_QUEUE_FOR_ORDER_TO_TANK_NO_scaleId_FROM_SCALE_NO_fromPen_TO_SCALE_NO_toPen,

        WAIT_FOR_IN_WAITING_FOR_LOGICALID_startValue_STATUS_setpoint,

        /// <summary>
        /// MP_DELIVERY_TO_MIXSILO is 107 and
        /// MILL_MIXING_MIXING_digitalAgitatorSpeed_SPEED_setPoint_MINUTES_ACTUAL_actual_MINUTES is
        /// 108.
        /// </summary>
        MP_DELIVERY_TO_MIXSILO,
        MILL_MIXING_MIXING_digitalAgitatorSpeed_SPEED_setPoint_MINUTES_ACTUAL_actual_MINUTES,

        MP_TRANSFER_MIX_TRANSFERING_MIX_SETPOINT_setPoint_KG_ACTUAL_actual_KG_FROM_TANK_NO_satelliteTankId_TO_BUFFERSILO_ON_PCID_remotePcId,

        STARTING_RUN_EMPTY_SECTION_sectionId,
        WAITING_FOR_setPoint_SECONDS_ACTUAL_actual_SECTION_sectionId,
        STOPPING_RUN_EMPTY_SECTION_sectionId,
        RUNNING_EMPTY_FOR_setPoint_MINUTES_ACTUAL_actual,

        CREATING_ORDER_FOR_SECTION_actual,
        CREATING_ORDER_FOR_PEN_actual,
        CREATING_ORDER_FOR_SECTIONSILO_actual,

        CHECKING_ORDER_QUEUE,

        WAIT_FOR_BUFFERCONTAINER_actual,
        WAITING_FOR_SCALE_WHILE_EMPTYING,
        PAUSE_AFTER_EMPTYING_SCALE_setpoint_ACTUAL_actual,
        POSITIONING_OF_THE_TWO_WAY_DISTRIBUTOR_TO_BUFFERCONTAINER_actual,
        REGISTERING_THE_MIXTURE_TO_THE_BUFFERCONTAINER_actual,

        /// <summary>
        /// The DF_ members take 123 to 126, and DATABASE_BACKUP_RESTORE follows at 127.
        /// </summary>
        DF_MIX_DELIVERY_FINDING_RECEIVERS_IN_INTERVAL_FROM_fromPen_TO_toPen,
        DF_MIX_DELIVERY_STARTING_EQUIPMENT_ALLOCATION,
        DF_MIX_DELIVERY_STARTING_FIRST_DELIVERY,
        DF_RUN_EMPTY_WAITING_FOR_SECTION_sectionId,

        DATABASE_BACKUP_RESTORE,

        /// <summary>
        /// CLEAR_ORDER_QUEUE is 128 and RESET_STARTTIME 129, the last positional values. An
        /// unnumbered member added anywhere above this point pushes RESET_STARTTIME to 130, the
        /// same number as ReleaseDigLineOut, and 130 would then no longer name a single member.
        /// </summary>
        CLEAR_ORDER_QUEUE,
        RESET_STARTTIME,
        /// <summary>
        /// From here each number is written out, running 130 to 172 in line order. Removing a
        /// positional member above instead shifts every positional value after it down by one and
        /// leaves 129 unused, while these written values stay where they are.
        /// </summary>
        ReleaseDigLineOut = 130,
        CALIBRATE_DOSING_UNIT = 131,
        VALVE_STATUS_SETTING = 132,
        UBW_WAITING_FOR_PREPARATION = 133,
        UBW_STARTING_PROGRAM_LINE = 134,
        ALARM_WAITING_FOR_EQUIPMENT_TO_BECOME_AVAILABLE = 135,
        EQUIPMENT_FEEDING_OPERATION = 136,
        PauseLineWait = 137,
        EnderStrategi = 138,
        CHANGING_BATCH = 139,
        SYNCRONIZING_COMPONENTS = 140,
        CALCULATING__MIXES = 141,
        ResidueFreeFeedingDistributingFeed = 142,
        ComponentBatchFeedingWithDistributionDistributingFeed = 143,
        Idle = 144,
        ComponentBatchFeedingWithDistributionBatchFinished = 145,
        StoppingProgramLine = 146,
        ACTIVITYPUMPOBSTRUCTANDEMPTY = 147,
        ACTIVE = 148,
        SINGLEDOSEAGITATORACTIVITYPUMPOBSTRUCTANDEMPTY = 149,
        PS_Locale_PC_IS_WAITING = 150,
        PS_WAITING_FOR_REMOTE_PC = 151,
        DISTRIBUTES_FEED = 152,
        FEEDING_ON_PIPE_IN_OP = 153,
        OPERATOR_INITIATED_STOP = 154,
        DISTRIBUTING_TO = 155,
        INTAKE = 156,
        CALCULATING = 157,
        DATABASE_CLEANUP_STARTED = 158,
        INFORMATION_EXECUTE_ORDER_MIXTURE_TO_PEN_NO_AND_HAS_BEEN_SENT = 159,
        INFORMATION_EXECUTE_ORDER_MIXTURE_TO_SECTION_NO_AND_HAS_BEEN_SENT = 160,
        INFORMATION_EXECUTE_ORDER_MIXTURE_TO_SECTION_SILO_NO_AND_HAS_BEEN_SENT = 161,
        PROGRAMLINE_CALCULATE_PENS = 162,
        START = 163,
        DELIVERY = 164,
        PUMPDELIVER = 165,
        PROGRAMLINE_STATUS_ORDERQUEUE_DOCKED_MIXSILO = 166,
        PROGRAMLINE_STATUS_ORDERQUEUE_DOCKED_SILO = 167,
        STATUS_DF_CHECKORDERQUEUE_STARTED = 168,
        PROGRAMLINE_START = 169,
        REGISTERING_BATCH_ON_SCALE = 170,
        WAIT_FOR_REF_IN_PROGRAM_STARTING = 171,
        /// <summary>
        /// This is the last member, at 172; a member appended below it without a number would take
        /// 173.
        /// </summary>
        SET_REF_IN_PROGRAM_STARTING = 172
	}
}

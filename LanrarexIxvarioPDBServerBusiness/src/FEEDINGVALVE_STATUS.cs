/*
 * Feeding valve statuses. The V0 to V9 members take the values 0 to 9, matching their prefixes,
 * and the unprefixed members continue implicitly from 10 (CheckDistribution) to 32
 * (ValveOpenClosing). Four aliases add no new values, and UNKNOWN is the only negative member; it
 * sits last, so it shifts none of the others.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum FEEDINGVALVE_STATUS { V0_FEED_VALVE_FREE_FOR_INTAKE, V1_FEED_VALVE_MANUALLY_BLOCKED, V2_FEED_VALVE_PART_OF_STRATEGY_PERMISSIBLE_QUANTITY_TROUGH_EMPTY, V3_FEED_VALVE_PART_OF_STRATEGY_PERMISSIBLE_QUANTITY_TROUGH_FULL, V4_FEED_VALVE_PART_OF_STRATEGY_NOT_PERMISSIBLE_QUANTITY_TROUGH_FULL, V5_FEED_VALVE_INCLUDED_IN_CALCULATION_FOR_INTAKE, V6_FEED_VALVE_INCLUDED_IN_CALCULATION_FOR_DISTRIBUTION, V7_FEED_VALVE_PART_OF_PART_OF_WATER_DOSING, V8_FEED_VALVE_PART_OF_DISTRIBUTION_WITH_RESIDUAL_QUANTITY_PRIORITY, V9_FEED_VALVE_FAILING_APPETITE_AMONG_PIGS,
        /// <summary>
        /// Implicit numbering resumes here at 10, so adding a member before ValveOpenClosing
        /// renumbers everything after it.
        /// </summary>
        CheckDistribution,
        CloseFullFromUserCall,
        CaliDividingCup,
        OPENING,
        CLOSED_OK,
        CLOSED_CANCELLED_BY_REMOTE,
        CLOSED_CANCELLED_BY_REQUEST,
        OBSTRUCTION_NEVER_RELEASED_AFTER_PULSINGTIME,
        OBSTRUCTION_NORMALRELEASE_AFTER_TEMPTI,
        OBSTRUCTION_RELEASED_AFTER_STOPPED_PULSING,
        OPEN_OK,
        OPEN_ON_REMOTE_CONTROLLER,
        OBSTRUCTED_ON_REMOTE,
        Disabled,
        HardAlarm,
        No_Order,
        No_Valve,
        Empty,
        IndividualFeeding,
        ValveFault,
        ValveClosed,
        ValveOpen,
        ValveOpenClosing,
        // Other names the server uses for members above; each has that member's value.
        NEVER_USED = V0_FEED_VALVE_FREE_FOR_INTAKE,
        /// <summary>
        /// NotInDistribution and NEVER_USED both equal V0, so all three share 0 and ToString may
        /// show any of them.
        /// </summary>
        NotInDistribution = V0_FEED_VALVE_FREE_FOR_INTAKE,
        ValveOpenFull = V2_FEED_VALVE_PART_OF_STRATEGY_PERMISSIBLE_QUANTITY_TROUGH_EMPTY,
        ValveOpenFromClosedNoWeighingThree = V3_FEED_VALVE_PART_OF_STRATEGY_PERMISSIBLE_QUANTITY_TROUGH_FULL,
        // A section whose pens' statuses are not known; Section.ValveStatus accepts -1.
        UNKNOWN = -1
    };
}

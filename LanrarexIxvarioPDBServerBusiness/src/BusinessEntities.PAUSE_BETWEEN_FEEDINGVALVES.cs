/*
 * Names the pause or action taken between feeding valves; the first eight members take implicit
 * values, and every later member is set explicitly, continuing without gaps up to 29.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// After NONE = 0 the values are implicit, from AFTERFLOW = 1 to S_REC = 7.
    /// </summary>
    public enum PAUSE_BETWEEN_FEEDINGVALVES
    {
        NONE = 0,
        AFTERFLOW,
        T_PUMP,
        T_FLOW,
        T_REC,
        S_PUMP,
        S_FLOW,
        S_REC,
        /// <summary>
        /// Explicit numbering starts here at 8, right after S_REC (7); adding a member among the
        /// implicit ones above would shift S_REC to 8, and it would then equal this value.
        /// </summary>
        TIME_BEFORE_RECIRCULATION_OPEN = 8,
        BEFORE_FEEDING_VALVE_OPEN = 9,
        Pump = 10,
        BypassValve = 11,
        Recirculation = 12,
        FeedingValveRemoteIn = 13,
        FeedingValveRemoteInAndBypassValve = 14,
        FeedingValveRemoteInAndRecirculation = 15,
        StopFeedPump = 16,
        StopFeedPumpConveyorOpenValveConveyorClosed = 17,
        StopFeedPumpConveyorOpenMixingValveOverTankOpen = 18,
        StopFeedPumpWaitUntilConveyorButtonPressed = 19,
        StopFeedPumpConveyorOpenValveWaitUntilConveyorButtonPressed = 20,
        StopFeedPumpOpenMixingValveOverTankWaitUntilConveyerOpen = 21,
        WAIT_FOR_TRANSPORT_DONE = 22,
        STOP_FEEDING_WAIT = 23,
        CIRCULATE_WAIT = 24,
        DO_NOTHING = 25,
        TRANSFER_AIR = 26,
        STOP_FEEDING = 27,
        CIRCULATE = 28,
        BALANCE_BETWEEN_TANK = 29
    }
}

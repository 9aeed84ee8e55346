namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Logic IO tIDs of the feeding table signals of delivery plant one. They are digital inputs,
    /// so they lie in the 2xxxx block (Defines.DIGITALINOFFSET), in 28001 to 28110, which no other
    /// signal uses. The per-level groups are read as the first tID plus level - 1, so each group
    /// holds ten consecutive tIDs; the unstack groups hold twenty (a second set at + 10).
    /// </summary>
    public enum DELIVERYPLANT_ONE_LOGICIO_TID
    {
        RobotOK_1 = 28001,
        AllRobotsOff_1 = 28002,
        EmergencyRobot_1 = 28003,
        FeedingRequest_1_1 = 28011,
        UnstackRequestState1_1_1 = 28021,
        UnstackRequestState2_1_1 = 28041,
        UnstackRequestState3_1_1 = 28061,
        HatchClosed_1 = 28081,
        SafetyGateOpenD_1 = 28091,
        SafetyGateOpenS_1 = 28101
    }

    /// <summary>
    /// Logic IO tIDs of the feeding table signals of delivery plant two: the layout of plant one,
    /// 500 higher (28501 to 28610).
    /// </summary>
    public enum DELIVERYPLANT_TWO_LOGICIO_TID
    {
        RobotOK_2 = 28501,
        AllRobotsOff_2 = 28502,
        EmergencyRobot_2 = 28503,
        FeedingRequest_2_1 = 28511,
        UnstackRequestState1_2_1 = 28521,
        UnstackRequestState2_2_1 = 28541,
        UnstackRequestState3_2_1 = 28561,
        HatchClosed_2 = 28581,
        SafetyGateOpenD_2 = 28591,
        SafetyGateOpenS_2 = 28601
    }
}

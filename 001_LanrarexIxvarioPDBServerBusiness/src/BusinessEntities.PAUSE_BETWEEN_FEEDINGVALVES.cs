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
        S_REC
    }
}

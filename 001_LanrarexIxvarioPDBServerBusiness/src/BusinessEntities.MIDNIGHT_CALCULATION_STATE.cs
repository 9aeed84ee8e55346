namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The states run from start through calculating and an optional pause to done. DEFAULT (0)
    /// means no run.
    /// </summary>
    public enum MIDNIGHT_CALCULATION_STATE
    {
        DEFAULT = 0,
        MIDNIGHT_CALCULATION_START = 1,
        CALCULATING = 2,
        MIDNIGHT_CALCULATION_PAUSED = 3,
        MIDNIGHT_CALCULATION_DONE = 4
    }
}

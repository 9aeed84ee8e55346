namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Logic state of a logic IO, as stored in the int LogicState fields: 0 is off.
    /// </summary>
    public static class LOGIC_STATE
    {
        public const int Off = 0;
    }

    /// <summary>
    /// Logic state of the remote-in signal of a feeding valve group: 1 while the group is active.
    /// </summary>
    public enum LOGIC_STATE_FEEDINGVALVEGROUP
    {
        Active = 1
    }

    /// <summary>
    /// Physical state of an allocation variable (PhysicIO.PhysicState): 0 is off, not allocated.
    /// </summary>
    public enum PhysicalState
    {
        OFF = 0
    }
}

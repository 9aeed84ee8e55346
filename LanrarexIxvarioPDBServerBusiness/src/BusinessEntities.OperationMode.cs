namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// STOP is 0, so an unset mode reads as stopped.
    /// </summary>
    public enum OperationMode
    {
        STOP = 0,
        MANUAL = 1,
        AUTO = 2,
        AUTOMATIC = 3,
        PROGRAM = 4,
        MASTER = 5,
        OP_FORCE = 6,
        MANUAL_OPERATION = 7,
        // Other names the server uses for members above; each has that member's value.
        Automatic = AUTOMATIC
    }
}

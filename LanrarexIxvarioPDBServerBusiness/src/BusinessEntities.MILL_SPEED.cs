namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Speeds rise with the value, and 0 means the mill is stopped.
    /// </summary>
    public enum MILL_SPEED
    {
        STOP = 0,
        LOW = 1,
        MIDDLE = 2,
        HIGH = 3,
        // Other names the server uses for members above; each has that member's value.
        MILL_STOPPED = STOP // Mill.getDigitalSpeed reports a stopped mill as STOP
    }
}

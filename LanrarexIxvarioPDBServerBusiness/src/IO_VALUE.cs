namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Value written to a digital output through IODataMessage.TheValue: 1 switches it on, 0 off.
    /// </summary>
    public enum IO_VALUE
    {
        OFF = 0,
        ON = 1
    }

    /// <summary>
    /// Value written to a digital output (IODataMessage.TheValue) to switch equipment on.
    /// </summary>
    public enum IOOM_VALUE
    {
        ON = 1
    }
}

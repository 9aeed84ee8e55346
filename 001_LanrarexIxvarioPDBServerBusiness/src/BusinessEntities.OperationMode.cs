namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// STOP is 0, so an unset mode reads as stopped.
    /// </summary>
    public enum OperationMode
    {
        STOP = 0,
        MANUAL = 1,
        AUTO = 2
    }
}

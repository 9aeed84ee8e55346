namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// CENTRAL is 0, so it is the default position.
    /// </summary>
    public enum PIPE_VALVE_POSITION
    {
        CENTRAL = 0,
        DECENTRAL = 1,
    }
}

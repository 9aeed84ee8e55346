namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The numbering is zero-based, so MIX1 is 0, not 1.
    /// </summary>
    public enum PIPE_MIX_NUMBER
    {
        MIX1 = 0,
        MIX2 = 1
    }
}

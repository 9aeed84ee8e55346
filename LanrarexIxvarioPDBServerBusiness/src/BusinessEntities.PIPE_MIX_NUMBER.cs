namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The numbering is zero-based, so MIX1 is 0, not 1.
    /// </summary>
    public enum PIPE_MIX_NUMBER
    {
        MIX1 = 0,
        MIX2 = 1,
        NUMBER_0 = 2,
        // Other names the server uses for members above; each has that member's value.
        MIX_1 = MIX1,
        MIX_2 = MIX2,
        Mix1 = MIX1,
        MIX_ONE = MIX1,
        A = MIX1,
        B = MIX2,
        FIRST_PIPE = MIX1,
        SECOND_PIPE = MIX2,
        Feedingpipe1 = MIX1,
        Feedingpipe2 = MIX2
    }
}

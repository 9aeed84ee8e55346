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
        A = 3,
        B = 4,
        FIRST_PIPE = 5,
        SECOND_PIPE = 6,
        MIX_ONE = 7,
        Feedingpipe1 = 8,
        Feedingpipe2 = 9,
        // Other names the server uses for members above; each has that member's value.
        MIX_1 = MIX1,
        MIX_2 = MIX2,
        Mix1 = MIX1
    }
}

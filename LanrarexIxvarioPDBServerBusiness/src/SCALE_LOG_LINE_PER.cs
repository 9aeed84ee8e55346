namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Scale.LogLinePer (0 or 1): 1 logs a line per pen fed.
    /// </summary>
    public enum SCALE_LOG_LINE_PER
    {
        PEN = 1
    }

    /// <summary>
    /// Scale.LogLinePer (0 or 1): 1 logs a line per feeding of a pen.
    /// </summary>
    public enum SCALE_LOGLINEPER
    {
        FEED = 1
    }
}

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Values start at 1, so default(…) is 0 and matches no named level.
    /// </summary>
    public enum EXTENDED_LOGGING { LOW = 1, NORMAL = 2, HIGH = 3 , };
    /// <summary>
    /// NONE is 0, so the default mode turns extended logging off; levels rise from MINOR 1 to ALL
    /// 3.
    /// </summary>
    public enum EXTENDED_LOG_MODE { NONE = 0, MINOR = 1, NORMAL = 2, ALL = 3 };
}

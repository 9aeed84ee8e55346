namespace FarmAgentInterface
{
    /// <summary>
    /// Anger vilken typ av (not) server detta är
    /// </summary>
    public enum SERVER_TYPE
    {
        /// <summary>
        /// The numbers are set explicitly so the values stay stable when sent across remoting.
        /// </summary>
        PDB                  = 0,
        FARM_DATABASE        = 1,
        OVERVIEW_DATABASE    = 2,
        IMPORT_EXPORT_SERVER = 3,
        NOT_SERVER = 4,

    }
}

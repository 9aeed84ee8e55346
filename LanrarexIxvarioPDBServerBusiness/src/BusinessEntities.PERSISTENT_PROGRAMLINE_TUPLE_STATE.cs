namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    // DB, localized types. Only for usage in Lanrarex.Ixvario.PDBServer.DataComponents!!
    // ProgramLineState for saving to persistent cache in field 
    public enum PERSISTENT_PROGRAMLINE_TUPLE_STATE
    {
        /// <summary>
        /// OFF is 0 and ON is 1, matching OnOff, so the persisted field keeps these numbers.
        /// </summary>
        OFF = 0,
        ON = 1,
        PersistentFirst = 2,
        OnLine = 3,
        CIRCUIT_STATE = 4,
        AC_EXECUTING = 5,
        ACTIVE_PROGRAM_LINE = 6,
        PROGRAMLINE_EXPANDED = 7,
        ACTIVE = 8,
        RUNNING = 9,
        ONE = 10,
        USED = 11,
        PER_PROGRAMLINE_ONLY = 12,
        MIDLIVE = 13,
        LOADED = 14,
        TUPLE_RUNNING = 15,
        TUPLE_ACTIVE = 16,
        STARTED = 17,
        OPERATIONAL = 18
    }
}

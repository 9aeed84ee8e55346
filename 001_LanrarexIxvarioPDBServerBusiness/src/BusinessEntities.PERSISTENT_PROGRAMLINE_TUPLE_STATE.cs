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
        ON = 1
    }
}

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum Status
    {
        /// <summary>
        /// INSERT is 0 and so the default of an unset field.
        /// </summary>
        INSERT,
        UPDATE,
        DELETE
    }
}

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum Status
    {
        /// <summary>
        /// INSERT is 0 and so the default of an unset field.
        /// </summary>
        INSERT,
        UPDATE,
        DELETE,
        CHANGED,
        Updated,
        PUT,
        StatusModified,
        NEW,
        DELETED,
        // Other names the server uses for members above; each has that member's value.
        Update = UPDATE,
        Insert = INSERT,
        UPDATED = Updated
    }
}

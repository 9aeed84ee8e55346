namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// ACTIVE is 0, so a record with no status set reads as active.
    /// </summary>
    public enum RecStatus
    {
        ACTIVE = 0, 
		REPLACED, 
		DELETED,
		// Other names the server uses for members above; each has that member's value.
		VALID = ACTIVE,
		Active = ACTIVE
    }
}

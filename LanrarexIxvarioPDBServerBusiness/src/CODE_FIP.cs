namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Default value 0 is NOT_ACTIVE, so an unset field reads as not active.
    /// </summary>
    public enum CODE_FIP { NOT_ACTIVE, ACTIVE, BLOCKED, Ja = ACTIVE, Nein = NOT_ACTIVE /* HaveEquipment flags hold the stored 0/1 codes */ };
}

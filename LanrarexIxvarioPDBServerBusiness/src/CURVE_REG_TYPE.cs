namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// WEIGHT is 0 and the default registration type. DAYS is another name the server uses for DAYES.
    /// </summary>
    public enum CURVE_REG_TYPE { WEIGHT, DAYES, DAYS = DAYES };
}

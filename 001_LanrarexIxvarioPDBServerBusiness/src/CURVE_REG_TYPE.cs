namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// WEIGHT is 0 and the default registration type.
    /// </summary>
    public enum CURVE_REG_TYPE { WEIGHT, DAYES, DAYS };
}

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// DELIVERY is 0 and the default.
    /// </summary>
    public enum DF_ORDER_FOR {DELIVERY, INTAKE, TRANSFER}
}

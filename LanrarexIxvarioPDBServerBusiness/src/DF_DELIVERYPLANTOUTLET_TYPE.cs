namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// NORMAL_OUTLET is 0 and the default outlet type; NORMAL is another name the server uses for it.
    /// </summary>
    public enum DF_DELIVERYPLANTOUTLET_TYPE { NORMAL_OUTLET, RETURN_OUTLET, STOP, NEXT_UPWARDS, VALVE, OUTLET_TYPE_T, OUTLET_TYPE_R, NORMAL = NORMAL_OUTLET };
}

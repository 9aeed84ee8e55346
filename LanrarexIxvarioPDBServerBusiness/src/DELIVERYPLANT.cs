namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Ids of the two delivery plants of a dry feeding plant (DF_DeliveryPlant.Id 1 and 2).
    /// </summary>
    public enum DELIVERYPLANT
    {
        ID_A = 1,
        ID_B = 2
    }

    /// <summary>
    /// Ids of the two delivery plants of a dry feeding plant (DF_DeliveryPlant.Id 1 and 2).
    /// </summary>
    public enum DF_DELIVERYPLANT_ID
    {
        DF_DELIVERYPLANT_ID_1 = 1,
        DF_DELIVERYPLANT_ID_2 = 2
    }
}

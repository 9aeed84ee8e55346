namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Logic IO tIDs of the mixer feed inputs the manual operation watches: the two positions of the
    /// two-way distributor (bin 1 and bin 2 loading) and the empty sensors of the two buffer
    /// containers, as laid out in Defines.
    /// </summary>
    public enum CONCRUNTIMEDICTIONARY
    {
        MFI_BIN1_LOAD = Defines.TWO_WAY_DISTRUBTOR_POSITION_1_REPORTING_UNIT,
        MFI_BIN2_LOAD = Defines.TWO_WAY_DISTRUBTOR_POSITION_2_REPORTING_UNIT,
        MFI_BIN1_EMPTY = Defines.BUFFERCONTAINER_EMPTY_SENSOR_FOR_DELIVERYPLANT_1,
        MFI_BIN2_EMPTY = Defines.BUFFERCONTAINER_EMPTY_SENSOR_FOR_DELIVERYPLANT_2
    }
}

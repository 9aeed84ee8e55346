namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// NO is 0 and so the default.
    /// </summary>
    public enum VALVE_TROUGH_SENSOR_ACT { NO, VALVE, TROUGH_SENSOR, VALVE_MIX1, VALVE_MIX2 }
}

/*
 * Five settings from NO at 0 to VALVE_MIX2 at 4, each reachable under several names.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum VALVE_TROUGH_SENSOR_ACT { NO, VALVE, TROUGH_SENSOR, VALVE_MIX1, VALVE_MIX2,
        // Other names the server uses for members above; each has that member's value.
        FEEDING_VALVE_TO_TROUGH_SENSOR = VALVE,
        FEEDING_VALVE_TO_TROUGH_SENSOR_MIX = VALVE_MIX1,
        TROUGH_SENSOR_TO_FEEDING_VALVE_MIX = VALVE_MIX2,
        TROUGH_SENSOR_TO_FEEDING_VALVE = TROUGH_SENSOR,
        /// <summary>
        /// OFF and DEACTIVATED_VALVE_TROUGH_SENSOR both equal NO, so ToString on 0 may return any
        /// of the three names; compare values, not names.
        /// </summary>
        OFF = NO,
        DEACTIVATED_VALVE_TROUGH_SENSOR = NO,
        ACTIVATED_TROUGH_SENSOR = TROUGH_SENSOR,
        ACTIVATED_FEEDING_VALVE = VALVE,
        ACTIVATED_FEEDING_VALVE_TROUGH_SENSOR_MIX_1 = VALVE_MIX1,
        ACTIVATED_FEEDING_VALVE_TROUGH_SENSOR_MIX_2 = VALVE_MIX2
    }
}

/*
 * Parameter kinds numbered by position, from PID at 0 to OUTSIDE_TEMPERATURE at 4.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SYSTEM_PARAMETER_TYPE
    {
        PID,
        HUMIDITY,
        COOL,
        HEAT,
        OUTSIDE_TEMPERATURE
    }
}

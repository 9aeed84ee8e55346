/*
 * TEMPERATURE is fixed at 0, and the other four follow as 1 to 4.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SERVICE_TYPE
    {
        TEMPERATURE = 0,
        HUMIDITY,
        VARIABLE_SPEED,
        WATER_AND_FEED,
        VERSION
    }
}

/*
 * CELCIUS, spelled as written, is 0 and is the default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum TEMPERATURE_UNIT
    {
        CELCIUS,       
        FAHRENHEIT
    }
}

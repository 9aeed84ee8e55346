/*
 * Wind speed unit, where M_SEC at 0 is the default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum WINDSPEED_UNIT
    {
        M_SEC,
        FT_MIN
    }
}

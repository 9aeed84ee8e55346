/*
 * Tells the two tank kinds apart, and SATELLITE_TANK at 0 is the default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SCALE_WHICH_TYPE
    {
        SATELLITE_TANK,
        MIXING_TANK
    }
}

/*
 * Sensor positions from TOP at 0, through MIDDLE at 1, to BOTTOM at 2.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SILO_SENSOR { TOP, MIDDLE, BOTTOM }
}

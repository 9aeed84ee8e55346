/*
 * Four stop conditions numbered 0 to 3, FULL_SENSOR being 0 and the default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DF_STOP_CONDITION { FULL_SENSOR, EMPTY_SENSOR, AMOUNT, HARD }
}

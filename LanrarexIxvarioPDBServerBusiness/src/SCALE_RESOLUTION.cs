/*
 * Chooses 16-bit or 32-bit resolution, and 16-bit at 0 is the default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SCALE_RESOLUTION
    {
        SCALE_RESOLUTION_16_bit,
        SCALE_RESOLUTION_32_bit
    }
}

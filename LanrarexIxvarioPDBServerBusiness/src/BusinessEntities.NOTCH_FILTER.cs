/*
 * Notch filter choice: 50 Hz is 0 and the default, 60 Hz is 1.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum NOTCH_FILTER
    {
        NOTCH_FILTER_50_HZ = 0,
        NOTCH_FILTER_60_HZ = 1,
    }
}

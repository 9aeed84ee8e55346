/*
 * Two-valued switch, with Off as 0 and On as 1, the same numbers that ON_OFF_MULTI gives OFF and
 * ON.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum OnOff
    {
        Off = 0,
        On = 1
    }
}

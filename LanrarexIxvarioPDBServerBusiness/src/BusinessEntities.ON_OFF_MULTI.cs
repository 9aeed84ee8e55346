/*
 * Four on/off modes; OFF is 0, so default(ON_OFF_MULTI) is OFF.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum ON_OFF_MULTI
    {
        OFF = 0,
        ON = 1,
        CYCLE_OFF = 2,
        CYCLE_ON = 3
    }
}

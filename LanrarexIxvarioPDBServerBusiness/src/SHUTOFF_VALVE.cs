/*
 * Shutoff valve modes, where STOP at 0 is what an unassigned value reads.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SHUTOFF_VALVE
    {
        STOP,
        DOWN,
        UP,
        CLOSE,
        CONTROLLED,
        FIRST_CLOSED
    }
}

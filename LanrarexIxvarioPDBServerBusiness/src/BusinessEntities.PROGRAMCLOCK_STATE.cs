/*
 * Program clock states valued 0 to 2, with STOPPED as the zero default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum PROGRAMCLOCK_STATE
    {
        STOPPED = 0,
        RUNNING_ON_TIME = 1,
        RUNNING_BEHIND_TIME = 2,
    }
}

/*
 * Mill direction, valued 0 to 3, with STOP as the zero default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum MILL_DIRECTION
    {
        STOP = 0,
        FORWARD = 1,
        BACKWARD = 2,
        MOVE_FRONT = 3
    }
}

/*
 * Order status values 0 to 4, with NOT_SET as the zero default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum ORDER_STATUS
    {
        NOT_SET = 0,
        CANCELLED = 1,
        WAITING = 2,
        IN_PROCESS = 3,
        NOT_ENOUGH_OF_COMPONENT = 4
    }
}

/*
 * Twelve states numbered 0 to 11 by position, and mixed-case names such as Unserved must be parsed
 * with matching case.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SOFT_ALARM_STATUS
    {
        ACTIVE,
        RESET,
        UNREAD,
        Unserved,
        ARISEN,
        RESET_BY_OPERATOR,
        OPEN,
        Undefined,
        ON,
        NoRead,
        INITIAL,
        AUTO_AND_MANUAL_RESETABLE
    }
}

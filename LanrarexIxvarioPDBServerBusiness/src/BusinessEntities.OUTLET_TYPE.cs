/*
 * Outlet kind: a plain OUTLET (0) or a FEED_RECEPTION_UNIT (1).
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum OUTLET_TYPE
    {
        OUTLET = 0,
        FEED_RECEPTION_UNIT = 1
    }
}

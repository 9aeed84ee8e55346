/*
 * Outlet input kinds valued 0 to 3, with DEFAULT as 0.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum OUTLET_INPUT_TYPE
    {
        DEFAULT = 0,
        OUTLET_OPEN_IN = 1,
        OUTLET_CLOSED_IN = 2,
        OUTLET_OPEN_OUT = 3
    }
}

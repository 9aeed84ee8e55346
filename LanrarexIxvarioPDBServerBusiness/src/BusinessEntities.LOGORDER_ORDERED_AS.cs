/*
 * Six ways an order can be expressed, numbered 0 to 5, with MULTIPHASE as the zero default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum LOGORDER_ORDERED_AS
    {
        MULTIPHASE = 0,
        FIXED_MIXTURE = 1,
        BY_RECIPE = 2,
        BY_MIX_QUARTERS = 3,
        FEED = 4,
        KG = 5
    }
}

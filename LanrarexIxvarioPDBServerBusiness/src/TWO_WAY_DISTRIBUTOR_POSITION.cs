/*
 * STOP is 0, and POSITION_1 and POSITION_2 have the values 1 and 2.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum TWO_WAY_DISTRIBUTOR_POSITION
    {
        STOP,
        POSITION_1,
        POSITION_2
    }
}

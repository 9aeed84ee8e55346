/*
 * Matches SECTION_SILO_STATUS member for member, and converting between the two needs a cast.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SECTION_STATUS
    {
        V0_FEED_VALVE_FREE_FOR_DELIVERY,
        V1_FEED_VALVE_MANUALLY_BLOCKED
    }
}

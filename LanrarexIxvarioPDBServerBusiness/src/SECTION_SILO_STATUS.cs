/*
 * Same members as SECTION_STATUS, but a distinct type that needs an explicit cast.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SECTION_SILO_STATUS
    {
        V0_FEED_VALVE_FREE_FOR_DELIVERY,
        V1_FEED_VALVE_MANUALLY_BLOCKED
    }
}

/*
 * Delivery plant direction, where STOP is 0, so an unset value is STOP.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SECTION_DELIVERYPLANT_DIRECTION
    {
        STOP,
        FORWARD,       
        BACKWARD
    }
}

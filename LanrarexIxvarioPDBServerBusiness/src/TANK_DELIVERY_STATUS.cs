/*
 * NO_DELIVERY_FROM_TANK_RUNNING at 0 is the default, and the three DELIVERY_FROM_TANK members take
 * 1 to 3 by position.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum TANK_DELIVERY_STATUS
    {
        NO_DELIVERY_FROM_TANK_RUNNING,
        DELIVERY_FROM_TANK_TO_OTHER_MIXSILO_RUNNING,
        DELIVERY_FROM_TANK_TO_SAME_MIXSILO_RUNNING,
        DELIVERY_FROM_TANK_TO_SAME_MIXSILO_SHUTING_DOWN_EQUIPMENT_RUNNING
    }
}

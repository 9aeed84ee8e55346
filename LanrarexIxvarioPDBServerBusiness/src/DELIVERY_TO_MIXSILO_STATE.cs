/*
 * Four delivery-to-mixsilo states numbered 0 to 3, INIT being 0 and the default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DELIVERY_TO_MIXSILO_STATE { INIT, EMPTYING_SCALE, DELAYED_EQUIPMENT_SHUTDOWN, DELIVERY_TO_MIXSILO_DONE };
}

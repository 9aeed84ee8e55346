/*
 * Five command process action kinds; DEFAULT is 0, the value default(T) yields.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum COMMAND_PROCESS_ACTION_TYPE { DEFAULT, DELIVERY_TO_MIXSILO_MILL_PLANT, DELIVERY_TO_MIXSILO_MILL_PLANT_SHUTING_DOWN_EQUIPMENT, DF_DELIVERY_DRYFEED_PLANT, DF_BACKGROUND_REFILL_PROCESS}
}

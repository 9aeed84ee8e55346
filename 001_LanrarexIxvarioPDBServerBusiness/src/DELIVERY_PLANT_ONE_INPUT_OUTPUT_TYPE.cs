namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Members keep the same order as the plant-two enum, so a member here and its plant-two
    /// counterpart share one integer value; the outlet, for example, is 1 in both.
    /// </summary>
    public enum DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE { DELIVERY_PLANT_ONE_POWERLINE_DRIVE_UNIT, DELIVERY_PLANT_ONE_OUTLET, DELIVERY_PLANT_ONE_BROKEN_CHAIN_SWITCH, DELIVERY_PLANT_ONE_REVOLUTION_GUARD, DELIVERY_PLANT_ONE_THERMAL_DROP, DELIVERY_PLANT_ONE_OUTLET_OPEN_FEEDBACK, DELIVERY_PLANT_ONE_OUTLET_CLOSE_FEEDBACK, DELIVERY_PLANT_ONE_DISC_COUNTER, DELIVERY_PLANT_ONE_PRIMARY_FEEDHOPPER, DELIVERY_PLANT_ONE_SECONDARY_FEEDHOPPER };
}

/*
 * Three steps in order, from START_SET_VALVE_STATUS at 0 to DONE_SETTING_VALVE_STATUS at 2.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SET_VALVE_STATUS_STATE { START_SET_VALVE_STATUS, SETTING_VALUE_STATUS, DONE_SETTING_VALVE_STATUS }
}

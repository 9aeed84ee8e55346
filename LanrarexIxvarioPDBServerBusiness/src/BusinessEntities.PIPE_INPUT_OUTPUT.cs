/*
 * Pipe inputs and outputs numbered 1 to 11, so the default 0 has no name. Values 1 to 8 come in
 * blocks of four per mix, and each MIX2 output is its MIX1 counterpart plus 4; for example,
 * DECENTRAL_FLOW_MIX1_OUT is 2 and DECENTRAL_FLOW_MIX2_OUT is 6.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum PIPE_INPUT_OUTPUT
    {
        CENTRAL_FLOW_MIX1_OUT = 1,
        DECENTRAL_FLOW_MIX1_OUT = 2,
        CENTRAL_RECIRCULATION_MIX1_OUT = 3,
        DECENTRAL_RECIRCULATION_MIX1_OUT = 4,
        CENTRAL_FLOW_MIX2_OUT = 5,
        DECENTRAL_FLOW_MIX2_OUT = 6,
        CENTRAL_RECIRCULATION_MIX2_OUT = 7,
        DECENTRAL_RECIRCULATION_MIX2_OUT = 8,
        AIR_PRESSURE_IN = 9,
        MP_TRANSPORT_EQUIPMENT_REVOLUTION_GUARD_IN = 10,
        MP_TRANSPORT_EQUIPMENT_THERMAL_DROP_IN = 11,

    }
}

/*
 * Sensitivity settings with the values 0, 1, 2 and 4; no member has the value 3.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum NOMINAL_SENSITIVITY
    {
        NS_3mV_V = 0,
        NS_2mV_V = 1,
        NS_1_5mV_V = 2,
        NS_1mV_V = 4,
    }
}

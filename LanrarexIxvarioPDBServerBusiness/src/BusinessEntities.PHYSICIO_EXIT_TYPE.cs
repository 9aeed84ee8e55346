/*
 * Names kinds of physical inputs and outputs, numbered 0 to 19 with no gaps.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// After NONE_OF_THE_ABOVE = 0 the values are implicit, from DIGITAL_OUT = 1 to ANALOG_IN = 4.
    /// </summary>
    public enum PHYSICIO_EXIT_TYPE
    {
        NONE_OF_THE_ABOVE = 0,
        DIGITAL_OUT,
        DIGITAL_IN,
        ANALOG_OUT,
        ANALOG_IN,
        ORIGINAL = 5,
        S1 = 6,
        /// <summary>
        /// DIGITAL_INPUT (7) and ANALOG_INPUT (8) are distinct from DIGITAL_IN (2) and ANALOG_IN
        /// (4).
        /// </summary>
        DIGITAL_INPUT = 7,
        ANALOG_INPUT = 8,
        TID = 9,
        DNET_ADDR = 10,
        LEVEL_EXIT = 11,
        PULSE_EXIT = 12,
        UNKNOWN = 13,
        EXCESSIVE = 14,
        NONE = 15,
        DI = 16,
        DO = 17,
        RO = 18,
        YO = 19
    }
}

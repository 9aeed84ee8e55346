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
        ANALOG_IN
    }
}

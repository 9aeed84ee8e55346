/*
 * Valve positions valued 0 to 5, with CENTRAL as the zero default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum PIPE_VALVE_POSITION
    {
        CENTRAL = 0,
        DECENTRAL = 1,
        LowerValve = 2,
        UpperValve = 3,
        INLET = 4,
        OUTLET = 5
    }
}

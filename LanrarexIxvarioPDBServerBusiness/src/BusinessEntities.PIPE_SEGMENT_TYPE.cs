/*
 * Pipe segment kinds valued 0 to 5, with NONE as the zero default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum PIPE_SEGMENT_TYPE
    {
        NONE = 0,
        FLOW = 1,
        PIPE = 2,
        RECIRCULATION = 3,
        ALL = 4,
        STANDARD = 5
    }
}

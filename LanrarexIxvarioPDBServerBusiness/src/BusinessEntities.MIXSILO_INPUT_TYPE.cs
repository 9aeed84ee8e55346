/*
 * Mix silo inputs, numbered upward from BOTTOM (0) to TOP (2).
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum MIXSILO_INPUT_TYPE
    {
        BOTTOM = 0,
        MIDDLE = 1,
        TOP = 2
    }
}

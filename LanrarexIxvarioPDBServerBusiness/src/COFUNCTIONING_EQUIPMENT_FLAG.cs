/*
 * Lists eight explicitly numbered flags, from F as 0 to Process as 7.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum COFUNCTIONING_EQUIPMENT_FLAG { F = 0, I = 1, P = 2, OK = 3, NOT_USED = 4, OFF = 5, Flux = 6, Process = 7 };
}

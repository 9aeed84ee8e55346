/*
 * PC kinds numbered from 1, so default(PCTYPE) matches no named member.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum PCTYPE
    {
        MILL = 1,
        VENTILATION = 2,
        LIQUID_FEEDING = 3,
        DRY_FEEDING = 4,
        LIQUID_MINERALS = 5
    }
}

/*
 * Preparation kinds valued 0 to 5; NONE (0) and NON (5) are distinct values.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum PREPARATIONTYPE
    {
        NONE = 0,
        COMPONENT = 1,
        MIXTURE = 2,
        COMPLETE_PREPARATION = 3,
        ALL = 4,
        NON = 5
    }
}

/*
 * Three mixing phases, valued 0 to 2, with FIRST_STATE as the zero default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum MIXING_STATE
    {
        FIRST_STATE = 0,
        MIXING = 1,
        END_STATE = 2
    }
}

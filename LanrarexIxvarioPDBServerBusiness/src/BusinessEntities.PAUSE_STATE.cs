/*
 * Three pause phases valued 0 to 2, numbered like MIXING_STATE's FIRST_STATE, middle state and
 * END_STATE.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum PAUSE_STATE
    {
        FIRST_STATE = 0,
        PAUSE = 1,
        END_STATE = 2
    }
}

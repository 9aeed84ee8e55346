/*
 * Login kind with two values; NORMAL_GUI is 0, so default(LOGIN_TYPE) is NORMAL_GUI.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum LOGIN_TYPE
    {
        NORMAL_GUI = 0,
        PDA_SERVER = 1
    }
}

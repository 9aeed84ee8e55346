/*
 * Log-on/off status numbered from 1, so default(LOGONOFF_STATUS) matches no named member.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum LOGONOFF_STATUS
    {
        LOG_ON = 1,
        LOG_OFF = 2
    }
}

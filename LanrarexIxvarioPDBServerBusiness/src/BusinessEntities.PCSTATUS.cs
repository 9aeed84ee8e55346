/*
 * PC connection status; ONLINE is 0 and so it is the default value.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum PCSTATUS
    {
        ONLINE = 0,
        OFFLINE = 1,
        UNKNOWN = 2
    }
}

/*
 * Two default users: ADMIN is 0 and SUPERVISOR is 1.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DEFAULT_USERS { ADMIN, SUPERVISOR };
}

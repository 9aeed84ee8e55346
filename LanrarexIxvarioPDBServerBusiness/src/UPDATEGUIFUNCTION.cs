/*
 * Caller handling options, with NONE at 0, INCLUDETHECALLER at 1 and EXCLUDETHECALLER at 2.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum UPDATEGUIFUNCTION{NONE,INCLUDETHECALLER,EXCLUDETHECALLER}
}

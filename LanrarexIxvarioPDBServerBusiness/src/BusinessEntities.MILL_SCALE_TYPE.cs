/*
 * Three mill scale kinds: MIXER is set to 1 and the other two follow implicitly as 2 and 3, so
 * inserting a member shifts their values.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum MILL_SCALE_TYPE
    {
        MIXER = 1,
        OVERCONTAINER,
        BUFFERSILO
    }
}

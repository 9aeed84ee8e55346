/*
 * Five feedhopper run modes numbered 0 to 4, PRIMARY being 0 and the default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum FEEDHOPPER_RUNNING_AS { PRIMARY, SECONDARY, PRIMARY_AND_SECONDARY, EXCHANGEMENT_MAIN, NORMAL_RUNNING }
}

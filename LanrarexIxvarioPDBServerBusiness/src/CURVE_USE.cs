/*
 * Two curve uses: NORMAL_CURVE is 0 and the default, SMALL_PIGS_CURVE is 1.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum CURVE_USE { NORMAL_CURVE, SMALL_PIGS_CURVE }
}

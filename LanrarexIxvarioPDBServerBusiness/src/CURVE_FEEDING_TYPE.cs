/*
 * Nine curve feeding types numbered 0 to 8, FIXED_MIX being 0 and FREQUENCY 8.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum CURVE_FEEDING_TYPE { FIXED_MIX, MULTI_PHASE, DUAL_PIPE, TWO_INTAKES, MIX, SINGLE_PHASE, MULTIPHASE_REMIXES_CURVE01_USED, MULTIPHASE_REMIXES, FREQUENCY };
}

/*
 * Eight mix types numbered 0 to 7, MULTIPHASE being 0 and the default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DF_MIXTYPE { MULTIPHASE, FIXED_MIX, SINGLE_MIX, MULTIPHASE_MIX, SINGLE, MULTIPLE, DRYMIXTURE, WETMIXTURE }
}

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// DEFAULT is 0, so FIXED_MIX is 1 here but 0 in CURVE_FEEDING_TYPE.
    /// </summary>
    public enum DISTRIBUTION_TYPE { DEFAULT, FIXED_MIX, FIXED_MIX_RESIDUE_FREE, MULTIPHASE, MULTIPHASE_RESIDUE_FREE, DUAL_PIPE, WATER_DOSAGE }
}

/*
 * Names the kinds of feed distribution as one int enum with nineteen distinct values, from DEFAULT
 * 0 to HYDRAULIC_LIQUID_DOSING 18, plus aliases that reuse values 1 to 6.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// DEFAULT is 0, so FIXED_MIX is 1 here but 0 in CURVE_FEEDING_TYPE.
    /// </summary>
    public enum DISTRIBUTION_TYPE { DEFAULT, FIXED_MIX, FIXED_MIX_RESIDUE_FREE, MULTIPHASE, MULTIPHASE_RESIDUE_FREE, DUAL_PIPE, WATER_DOSAGE,
        /// <summary>
        /// CALCULATEONLY takes 7, the next number after WATER_DOSAGE at 6, and the members below it
        /// count up from there.
        /// </summary>
        CALCULATEONLY,
        CONSUMPTION,
        RECONFECTION,
        FeedDistributioninkg,
        FeedDistributioninlitres,
        ShoveAndFeedDistributioninkg,
        ShoveAndFeedDistributioninlitres,
        COMPONENTINTAKE_INIT,
        MPCOMPONENTINTAKE_INIT,
        MP_COMPONENT,
        AJUSTMENT,
        HYDRAULIC_LIQUID_DOSING,
        // Other names the server uses for members above; each has that member's value.
        RESIDUE_FREE_AFTER_PIPE = FIXED_MIX_RESIDUE_FREE,
        /// <summary>
        /// RESIDUE_FREE_FOR_PIPE, PEN and Distribution all equal FIXED_MIX, 1, so a switch cannot
        /// use two of them as cases, and ToString on 1 may return any of these names.
        /// </summary>
        RESIDUE_FREE_FOR_PIPE = FIXED_MIX,
        RESIDUE_FREE_BETWEEN_PENS_AFTER_PIPE = MULTIPHASE_RESIDUE_FREE,
        RESIDUE_FREE_BETWEEN_PENS_FOR_PIPE = MULTIPHASE,
        DUAL = DUAL_PIPE,
        WATERING_DOSAGE = WATER_DOSAGE,
        PEN = FIXED_MIX,
        DUAL_PIPE_PEN = DUAL_PIPE,
        RESIDUEFREE_PEN = FIXED_MIX_RESIDUE_FREE,
        RESIDUEFREE_EMPTYPIPE = MULTIPHASE_RESIDUE_FREE,
        EMPTY_PIPE = MULTIPHASE,
        DualPipeDistribution = DUAL_PIPE,
        ResidueFreeDistribution = FIXED_MIX_RESIDUE_FREE,
        ResidueFreeShoveDistribution = MULTIPHASE_RESIDUE_FREE,
        Distribution = FIXED_MIX,
        ShoveDistribution = MULTIPHASE,
        /// <summary>
        /// Change_batch equals WATER_DOSAGE, 6, so comparing a value against it also matches water
        /// dosage.
        /// </summary>
        Change_batch = WATER_DOSAGE
    }
}

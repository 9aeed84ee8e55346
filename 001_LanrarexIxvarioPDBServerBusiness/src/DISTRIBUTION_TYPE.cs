namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// DEFAULT is 0, so FIXED_MIX is 1 here but 0 in CURVE_FEEDING_TYPE.
    /// </summary>
    public enum DISTRIBUTION_TYPE { DEFAULT, FIXED_MIX, FIXED_MIX_RESIDUE_FREE, MULTIPHASE, MULTIPHASE_RESIDUE_FREE, DUAL_PIPE, WATER_DOSAGE,
        RESIDUE_FREE_AFTER_PIPE,
        RESIDUE_FREE_FOR_PIPE,
        RESIDUE_FREE_BETWEEN_PENS_AFTER_PIPE,
        RESIDUE_FREE_BETWEEN_PENS_FOR_PIPE,
        DUAL,
        WATERING_DOSAGE,
        CALCULATEONLY,
        CONSUMPTION,
        RECONFECTION,
        FeedDistributioninkg,
        FeedDistributioninlitres,
        ShoveAndFeedDistributioninkg,
        ShoveAndFeedDistributioninlitres,
        COMPONENTINTAKE_INIT,
        MPCOMPONENTINTAKE_INIT,
        PEN,
        MP_COMPONENT,
        DUAL_PIPE_PEN,
        RESIDUEFREE_PEN,
        RESIDUEFREE_EMPTYPIPE,
        EMPTY_PIPE,
        AJUSTMENT,
        HYDRAULIC_LIQUID_DOSING,
        DualPipeDistribution,
        ResidueFreeDistribution,
        ResidueFreeShoveDistribution,
        Distribution,
        ShoveDistribution,
        Change_batch
    }
}

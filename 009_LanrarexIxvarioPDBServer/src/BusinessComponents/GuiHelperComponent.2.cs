using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    /// <summary>
    /// The GUI calls that the holders answer with whole lists and logic/physic IO views.
    /// </summary>
    public partial class GuiHelperComponent
    {
        public Result getScaleValues() { return ScaleHolder.Instance.getAllScaleValuesHT(); }
        public Result getAllFeedingValveGroups() { return FeedingValveHolder.Instance.getAllFeedingValveGroups(); }
        public Result getAllComponents() { return ComponentHolder.Instance.getAllComponents(); }
        public Result getAllMineralComponents() { return ComponentHolder.Instance.getAllMineralComponents(); }
        public Result getAllMPOutlets() { return MP_OutletHolder.Instance.getAllOutletsHT(); }
        public Result getAllFeedhoppers() { return DF_FeedhopperHolder.Instance.getAllFeedhoppersHT(); }
        public Result getSystemSettings() { return SystemSettingsHolder.Instance.getAllSystemSettings(); }
        public Result getDFContentOfScale(SCALE_CONTAINER container) { return ScaleHolder.Instance.getDFContentOfScale(container); }
        public ExpectedConsumptionOfCompList_Adv getExpectedConsumptionOfComp() { return ComponentHolder.Instance.getExpectedConsumptionOfComp(); }
        public ExpectedConsumptionOfMixList_Adv getExpectedConsumptionOfMix() { return BusinessWorkflows.MixFunctions.Instance.getExpectedConsumptionOfMix(); }
        public ExpectedCriticalStockOfCompList_Adv getExpectedCriticalStockOfComp() { return ComponentHolder.Instance.getExpectedCriticalStockOfComp(); }
        public ExpectedCriticalStockOfMixList_Adv getExpectedCriticalStockOfMix() { return BusinessWorkflows.MixFunctions.Instance.getExpectedCriticalStockOfMixOld(); }
        public Result getAllPrep() { return ComponentHolder.Instance.getAllPrep(); }
        public Result getAllIntake() { return ComponentHolder.Instance.getAllIntake(); }
        public Result viewHaveEquipmentLogicPhysicIOs() { return ComponentHolder.Instance.viewHaveEquipmentLogicPhysicIOs(); }
        public Result viewOutletLogicPhysicIO() { return MP_OutletHolder.Instance.viewOutletLogicPhysicIO(); }
        public Result viewAugerLogicPhysicIO() { return PipeHolder.Instance.viewAugerLogicPhysicIO(); }
        public Result viewPipesLogicPhysicIOs() { return PipeHolder.Instance.viewPipesLogicPhysicIOs(); }
        public Result viewPipesLightLogicPhysicIO() { return PipeHolder.Instance.viewPipesLightLogicPhysicIO(); }
        public Result viewSilosLogicPhysicIO() { return SiloHolder.Instance.viewSilosLogicPhysicIO(); }
        public Result viewAllFeedingValvesLogicPhysicIOs() { return FeedingValveHolder.Instance.viewAllFeedingValvesLogicPhysicIOs(); }
        public Result df_viewOutletLogicPhysicIO() { return DF_DeliveryPlantOutletHolder.Instance.df_viewOutletLogicPhysicIO(); }
        public Result updateMPOutlet(Result inResult) { return MP_OutletHolder.Instance.updateOutlet(inResult); }
    }
}

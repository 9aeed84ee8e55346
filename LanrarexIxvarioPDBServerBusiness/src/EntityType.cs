/*
 * Names entity kinds, numbered implicitly from UserData at 0 upward, so each value depends on its
 * position: inserting or reordering a member shifts every later value. The last three members,
 * MIXES, CURVE and DF_ACTIVEDELIVERY, are upper-case aliases of Mixes, Curve and DF_ActiveDelivery
 * and add no new values; for example, Mixes is 10, so MIXES is 10 as well. Because two names share
 * each of those values, ToString on such a value may return either name.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum EntityType { UserData, PlantDefinition, PlantDefinitionSetting, UserPermissions, Component, Curve, EquipmentList, FeedDistribution, FeedingValve, FeedingValveGroups, Mixes, MixesConsistOf, CurvePoint, Pipe, Scale, Reference, Section, ProgramProcess, ProgramLine, TaskSchedule, FarmList, Pen, Groups, Silo, ProcessController, CANBus, IOModule, Batch, LogicIO, PhysixIO, HaveEquipment, LogEvent, LogOrder, LogProgramProcess, LogOnOff, ManualOperation, ViewLogicPhysicIOs, ViewObjectCollection_ScaleContens,  SystemSettings, RemoteScale, LogEventArrayList, LogProgramProcessArrayList, LogOnOffArrayList, LogOrderArrayList, LanrarexSys, SMSGateWay, Sow, ThrottleValveTablePoint, DualPipeSettings, ComponentPerSection, ActualProgramTimes, ScaleSettings, ScaleValues, SectionValues, ProgramLineOverview, MP_Mixsilo, MP_Outlet, ProgramProcessParameters, ScaleContents, ExpectConsumptionOfComp, ExpectConsumptionOfMix, ExpectCriticalStockOfComp, ExpectCriticalStockOfMix, DF_SectionSilo, DF_Feedhopper, BackgroundRefillParams, DF_ActiveDelivery, DF_DeliveryEquipment, DF_DeliveryPlantOutlet, DF_DeliveryPlant, EntityTypeDF_DeliveryPlant, EntityTypeDF_DeliveryPlantLevel, MIXES = Mixes, CURVE = Curve, DF_ACTIVEDELIVERY = DF_ActiveDelivery };
}

using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The components keyed by Id, each with its equipment lists keyed by scale Id
    /// (EquipmentListHT), and the equipment lists keyed by Id with their equipment
    /// (HaveEquipmentHT, keyed by Id).
    /// </summary>
    public class ComponentHolder
    {
        private static ComponentHolder instance;
        private LoadStatements loadStatement = new LoadStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private Hashtable componentHT = new Hashtable();
        private Hashtable equipmentListHT = new Hashtable();

        private ComponentHolder()
        {
        }

        public static ComponentHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ComponentHolder();
                }
                return instance;
            }
        }

        #region Load
        public bool loadEquipmentLists()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    equipmentListHT = loadStatement.loadAllEquipmentLists();
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("loadEquipmentLists: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Needs the equipment lists loaded; equipment of an unknown list fails the load.
        /// </summary>
        public bool loadHaveEquipments()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    foreach (HaveEquipment haveEquipment in loadStatement.loadAllHaveEquipments().Values)
                    {
                        ((EquipmentList)equipmentListHT[haveEquipment.FK_EquipmentList_ID]).HaveEquipmentHT[haveEquipment.Id] = haveEquipment;
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("loadHaveEquipments: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Needs the equipment lists loaded; a list of an unknown component fails the load.
        /// </summary>
        public bool loadComponents()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    Hashtable newComponentHT = loadStatement.loadAllComponents();
                    foreach (EquipmentList equipmentList in equipmentListHT.Values)
                    {
                        ((Component)newComponentHT[equipmentList.FK_Component_ID]).EquipmentListHT[equipmentList.FK_Scale_ID] = equipmentList;
                    }
                    componentHT = newComponentHT;
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("loadComponents: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Get
        public Result getComponent(int componentId)
        {
            return BaseEntityHolder.getFrom(componentHT, componentId);
        }

        public Result getComponentBySiloId(int siloId)
        {
            Result result = new Result();
            foreach (Component component in componentHT.Values)
            {
                if (component.FK_Silo_ID == siloId)
                {
                    result.setResult(true, component);
                    return result;
                }
            }
            result.setResult(false, null);
            result.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
            return result;
        }

        /// <summary>
        /// The batch a component is taken from now: the first open batch of its silo. An unknown
        /// component fails with COMPONENT_ID, one without a silo with COMPONENT_HAS_NO_SILO, an empty
        /// silo with OBJECT_NOT_FOUND; all give a null entity.
        /// </summary>
        public Result checkComponent(int componentId)
        {
            Result result = new Result();
            Component component = (Component)componentHT[componentId];
            if (component == null)
            {
                result.setResult(false, null);
                result.ErrorCode = ERROR_CODE.COMPONENT_ID;
                return result;
            }
            Silo silo = (Silo)SiloHolder.Instance.getSilo(component.FK_Silo_ID).EntityObject;
            if (silo == null)
            {
                result.setResult(false, null);
                result.ErrorCode = ERROR_CODE.COMPONENT_HAS_NO_SILO;
                return result;
            }
            if (silo.BatchAL.Count == 0)
            {
                result.setResult(false, null);
                result.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
                return result;
            }
            result.setResult(true, silo.BatchAL[0]);
            return result;
        }

        /// <summary>
        /// One view row per liquid-mineral IO of each liquid-mineral component (Id above 0),
        /// ordered by component id.
        /// </summary>
        public Result getAllMineralIntake()
        {
            Result result = new Result();
            ViewLogicPhysicIOsList_Adv list = new ViewLogicPhysicIOsList_Adv();
            try
            {
                SortedList sortedList = new SortedList();
                foreach (Component component in componentHT.Values)
                {
                    if (component.Id > 0 && isLiquidMineral(component.ComponentType))
                        sortedList.Add(component.Id, component);
                }
                foreach (Component component in sortedList.Values)
                {
                    int[] logicIds = { component.LM_logicIO_IntakePump_DOut, component.LM_logicIO_IntakeValve_DOut, component.LM_logicIO_IntakeFail_DIn,
                        component.LM_logicIO_AlarmLimit_DIn, component.LM_logicIO_PumpLimit_DIn, component.LM_logicIO_FlowCounter_DIn,
                        component.LM_logicIO_PumpSpeed_AOut };
                    foreach (int logicId in logicIds)
                    {
                        list.Add(LogicalToPhysicalHolder.Instance.viewRow(component.Id, component.Name, VIEW_LOGIC_PHYSIC_IO_TYPE.LIQUID_MINERALS, logicId));
                    }
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("getAllMineralIntake: " + e.Message + ", " + e.StackTrace, true);
                result.setResult(false, null);
                result.ErrorCode = ERROR_CODE.GET_ALL_OBJECTS_ERROR;
                return result;
            }
            result.setResult(true, list);
            return result;
        }

        /// <summary>
        /// All components ordered by Id, component 0 included.
        /// </summary>
        public Result getAllComponents()
        {
            Result result = new Result();
            ComponentList components = new ComponentList();
            lock (DatabaseLock.Instance)
            {
                components.List.AddRange(new SortedList(componentHT).Values);
            }
            result.setResult(true, components);
            return result;
        }

        /// <summary>
        /// The liquid-mineral components ordered by Id.
        /// </summary>
        public Result getAllMineralComponents()
        {
            Result result = new Result();
            ComponentList components = new ComponentList();
            lock (DatabaseLock.Instance)
            {
                foreach (Component component in new SortedList(componentHT).Values)
                {
                    if (isLiquidMineral(component.ComponentType))
                        components.List.Add(component);
                }
            }
            result.setResult(true, components);
            return result;
        }

        /// <summary>
        /// One view row per preparation IO (output, fail input) of each component, ordered by
        /// component id.
        /// </summary>
        public Result getAllPrep()
        {
            return viewComponentIOs(VIEW_LOGIC_PHYSIC_IO_TYPE.COMP_PREP);
        }

        /// <summary>
        /// One view row per intake IO (output, speed output, fail input) of each component,
        /// ordered by component id.
        /// </summary>
        public Result getAllIntake()
        {
            return viewComponentIOs(VIEW_LOGIC_PHYSIC_IO_TYPE.COMP_INTAKE);
        }

        private Result viewComponentIOs(VIEW_LOGIC_PHYSIC_IO_TYPE type)
        {
            Result result = new Result();
            ViewLogicPhysicIOsList_Adv list = new ViewLogicPhysicIOsList_Adv();
            lock (DatabaseLock.Instance)
            {
                try
                {
                    foreach (Component component in new SortedList(componentHT).Values)
                    {
                        int[] logicIds = type == VIEW_LOGIC_PHYSIC_IO_TYPE.COMP_PREP
                            ? new int[] { component.LogicIOPrepComponentOut, component.LogicIOPrepFailIn }
                            : new int[] { component.LogicIOIntakeComponentOut, component.LogicIOIntakeSpeedOut, component.LogicIOIntakeFailIn };
                        foreach (int logicId in logicIds)
                        {
                            list.Add(LogicalToPhysicalHolder.Instance.viewRow(component.Id, component.Name, type, logicId));
                        }
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("viewComponentIOs: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.GET_ALL_OBJECTS_ERROR;
                    return result;
                }
            }
            result.setResult(true, list);
            return result;
        }

        /// <summary>
        /// One view row per logic IO (equipment output, and its fail input when it has one) of
        /// each equipment of the equipment lists; Id and Name are the equipment list's. Ordered by
        /// equipment list id.
        /// </summary>
        public Result viewHaveEquipmentLogicPhysicIOs()
        {
            Result result = new Result();
            ViewLogicPhysicIOsList_Adv list = new ViewLogicPhysicIOsList_Adv();
            lock (DatabaseLock.Instance)
            {
                try
                {
                    foreach (EquipmentList equipmentList in new SortedList(equipmentListHT).Values)
                    {
                        foreach (HaveEquipment haveEquipment in new SortedList(equipmentList.HaveEquipmentHT).Values)
                        {
                            list.Add(LogicalToPhysicalHolder.Instance.viewRow(equipmentList.Id, equipmentList.Name, VIEW_LOGIC_PHYSIC_IO_TYPE.COMP_EQUIP, haveEquipment.FK_LogicIO_ID));
                            if (haveEquipment.LogicIOFail != 0)
                                list.Add(LogicalToPhysicalHolder.Instance.viewRow(equipmentList.Id, equipmentList.Name, VIEW_LOGIC_PHYSIC_IO_TYPE.COMP_EQUIP, haveEquipment.LogicIOFail));
                        }
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("viewHaveEquipmentLogicPhysicIOs: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.GET_ALL_OBJECTS_ERROR;
                    return result;
                }
            }
            result.setResult(true, list);
            return result;
        }

        /// <summary>
        /// True for the liquid-mineral component types.
        /// </summary>
        public static bool isLiquidMineral(COMPONENT_TYPE componentType)
        {
            return componentType >= COMPONENT_TYPE.LIQUID_MINERALS1 && componentType <= COMPONENT_TYPE.LIQUID_MINERALS10;
        }

        /// <summary>
        /// Each component with an Id above 0 and its expected daily use in kg (the use of the
        /// last whole day), from its last change on.
        /// </summary>
        public ExpectedConsumptionOfCompList_Adv getExpectedConsumptionOfComp()
        {
            ExpectedConsumptionOfCompList_Adv list = new ExpectedConsumptionOfCompList_Adv();
            lock (DatabaseLock.Instance)
            {
                foreach (Component component in new SortedList(componentHT).Values)
                {
                    if (component.Id <= 0)
                        continue;
                    ExpectedConsumptionOfComp consumption = new ExpectedConsumptionOfComp();
                    consumption.Id = component.Id;
                    consumption.ComponentNo = component.Id;
                    consumption.ComponentName = component.Name;
                    consumption.Kg = (int)component.ExpectedDailyUseOfComponent;
                    consumption.StartDate = component.DatoTid;
                    list.Add(consumption);
                }
            }
            return list;
        }

        /// <summary>
        /// For each component with an Id above 0, the date its silo runs empty at the expected
        /// daily use: the days the content lasts plus the part of a day already used since
        /// midnight, counted from now. A component without silo or without expected use gets
        /// DateTime.MaxValue.
        /// </summary>
        public ExpectedCriticalStockOfCompList_Adv getExpectedCriticalStockOfComp()
        {
            ExpectedCriticalStockOfCompList_Adv list = new ExpectedCriticalStockOfCompList_Adv();
            DateTime now = DateTime.Now;
            lock (DatabaseLock.Instance)
            {
                foreach (Component component in new SortedList(componentHT).Values)
                {
                    if (component.Id <= 0)
                        continue;
                    ExpectedCriticalStockOfComp criticalStock = new ExpectedCriticalStockOfComp();
                    criticalStock.Id = component.Id;
                    criticalStock.ComponentId = component.Id;
                    criticalStock.ComponentName = component.Name;
                    criticalStock.Date = DateTime.MaxValue;
                    Silo silo = (Silo)SiloHolder.Instance.getSilo(component.FK_Silo_ID).EntityObject;
                    double dailyUse = component.ExpectedDailyUseOfComponent;
                    if (silo != null && dailyUse > 0)
                    {
                        double daysLeft = (silo.ActualContentKg + silo.UseSinceLastMidnightCalculation) / dailyUse;
                        criticalStock.Date = daysLeft > 0 ? now.AddDays(Math.Min(daysLeft, (DateTime.MaxValue - now).TotalDays - 1)) : now;
                    }
                    list.Add(criticalStock);
                }
            }
            return list;
        }
        #endregion

        #region Change
        /// <summary>
        /// Stores the component and copies it onto the held one, which keeps its equipment lists.
        /// </summary>
        public Result updateComponent(Component newComponent)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                if (componentHT[newComponent.Id] == null)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
                    return result;
                }
                try
                {
                    updateStatement.updateComponent(newComponent);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("updateComponent: " + e.Message + ", " + e.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.UPDATE_IN_DATABASE_AND_HOLDER_ERROR;
                    return result;
                }
                return replaceComponent(newComponent);
            }
        }

        /// <summary>
        /// Copies a stored component onto the held one, which keeps its equipment lists.
        /// </summary>
        public Result replaceComponent(Component newComponent)
        {
            lock (DatabaseLock.Instance)
            {
                Result result = BaseEntityHolder.getFrom(componentHT, newComponent.Id);
                if (!result.Succeed)
                    return result;
                Component component = (Component)result.EntityObject;
                Hashtable equipmentLists = component.EquipmentListHT;
                BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newComponent, component, "Id");
                component.EquipmentListHT = equipmentLists;
                return result;
            }
        }

        /// <summary>
        /// Stores the equipment list and copies it onto the held one, which keeps its equipment.
        /// </summary>
        public bool updateEquipmentList(EquipmentList newEquipmentList)
        {
            lock (DatabaseLock.Instance)
            {
                EquipmentList equipmentList = (EquipmentList)equipmentListHT[newEquipmentList.Id];
                if (equipmentList == null)
                    return false;
                try
                {
                    updateStatement.updateEquipmentList(newEquipmentList);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("updateEquipmentList: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
                Hashtable haveEquipments = equipmentList.HaveEquipmentHT;
                BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newEquipmentList, equipmentList, "Id");
                equipmentList.HaveEquipmentHT = haveEquipments;
            }
            return true;
        }

        /// <summary>
        /// The midnight step: each component's use of the day becomes its expected daily use and
        /// the day's use starts again from 0. All are stored in one transaction before the held
        /// ones change.
        /// </summary>
        public bool updateExpectedDailyUseOfComponent()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    ArrayList components = new ArrayList();
                    foreach (Component component in componentHT.Values)
                    {
                        Component newComponent = component.clone();
                        newComponent.ExpectedDailyUseOfComponent = component.DailyUseOfComponent;
                        newComponent.DailyUseOfComponent = 0;
                        components.Add(newComponent);
                    }
                    updateStatement.updateComponents(components);
                    foreach (Component newComponent in components)
                    {
                        Component component = (Component)componentHT[newComponent.Id];
                        component.ExpectedDailyUseOfComponent = newComponent.ExpectedDailyUseOfComponent;
                        component.DailyUseOfComponent = 0;
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("updateExpectedDailyUseOfComponent: " + e.Message + ", " + e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}

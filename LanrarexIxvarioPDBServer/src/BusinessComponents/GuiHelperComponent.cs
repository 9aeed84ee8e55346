/*
 * A single shared instance that the GUI calls. Most methods return a holder's Result unchanged. A
 * few build their own answers, such as a range of pipes, silos ordered by key, scale and pipe
 * contents, and one view row per scale component. The holders' change notices go through
 * ClientServiceAgent to the subscribed clients, with or without the calling client. The
 * ventilation region reads and writes controller tables through PigCenterAgent, and copyValues
 * pairs entity properties with row members by reflection. Each write first fetches the table, so
 * row values that no entity field names are written back as the controller held them.
 */
using System;
using System.Collections;
using System.Reflection;
using CenterCom;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    /// <summary>
    /// Between the GUI service and the holders: the GUI's reads and changes of plant data go to
    /// the holders, and the holders' changes go on to the subscribed GUI clients. The ventilation
    /// controller's tables are read and written through PigCenterAgent.
    /// </summary>
    public class GuiHelperComponent
    {
        /// <summary>
        /// Created on first use inside Instance and never replaced afterwards.
        /// </summary>
        private static GuiHelperComponent instance;
        private static object instanceLock = new object();

        private GuiHelperComponent()
        {
        }

        public static GuiHelperComponent Instance
        {
            get
            {
                // The lock is taken on every read, so concurrent first calls still create only one
                // instance.
                lock (instanceLock)
                {
                    if (instance == null)
                        instance = new GuiHelperComponent();
                    return instance;
                }
            }
        }

        /// <summary>
        /// Wraps an entity in a successful Result. Every method here that builds its own answer
        /// returns through this helper.
        /// </summary>
        private static Result succeeded(object entity)
        {
            Result result = new Result();
            result.setResult(true, entity);
            return result;
        }

        /// <summary>Tells the subscribers of the type, except the client whose call made the change.</summary>
        private static void toClients(EntityType type, object entity, Status status)
        {
            ClientServiceAgent.Instance.updateEntitySubscribers(type, entity, status);
        }

        #region Start-up package and plant data
        public Result getAllScales() { return ScaleHolder.Instance.getAllScales(); }
        public Result getAllScaleSettingsHT() { return ScaleHolder.Instance.getAllScaleSettingsHT(); }
        public Result getAllCurves() { return CurveHolder.Instance.getAllCurves(); }
        public Result getAllLogProgramProcesses() { return LogProgramProcessHolder.Instance.getAllLogProgramProcesses(); }
        public Result getAllMixes() { return MixesHolder.Instance.getAllMixes(); }
        public Result getAllReferences() { return ReferenceHolder.Instance.getAllReference(); }
        public Result getAllSections() { return SectionHolder.Instance.getAllSections(); }
        public Result getSectionValues() { return SectionHolder.Instance.getAllSectionValuesHT(); }
        public Result getPlantDefinitionSetting() { return PlantDefinitionSettingHolder.Instance.getPlantDefinitionSetting(); }
        public Result getAllProgramProcesses() { return ProgramProcessHolder.Instance.getAllProgramProcesses(); }
        public Result getAllDeliveryPlantsHT() { return DF_DeliveryPlantHolder.Instance.getAllDeliveryPlantsHT(); }
        public Result getAllPens() { return PenHolder.Instance.getAllPens(); }
        public Result getAllLogOrders() { return LogOrderHolder.Instance.getAllLogOrders(); }
        public Result getAllBackgroundRefillParams() { return BackgroundRefillParamsHolder.Instance.getAllBackgroundRefillParams(); }
        public Result getAllMixsilo() { return MP_MixsiloHolder.Instance.getAllMixsilo(); }
        public Result getMixsilo(int mixsiloId) { return MP_MixsiloHolder.Instance.getMixsilo(mixsiloId); }
        public Result getAllSectionSilos() { return DF_SectionSiloHolder.Instance.getAllSectionSilos(); }
        public Result getSectionSilo(int sectionSiloId) { return DF_SectionSiloHolder.Instance.getSectionSilo(sectionSiloId); }
        public Result getMPOutlet(int outletId) { return MP_OutletHolder.Instance.getOutlet(outletId); }
        public Result getAllActiveDeliveries() { return DF_ActiveDeliveryHolder.Instance.getAllActiveDeliveries(); }
        public Result getAllDeliveryEquipment() { return DF_DeliveryEquipmentHolder.Instance.getAllDeliveryEquipmentHT(); }
        public Result getAllDeliveryPlantOutlet() { return DF_DeliveryPlantOutletHolder.Instance.getAllDeliveryPlantOutlet(); }
        public Result getPDBSummary() { return PDBSummaryHolder.Instance.getPDBSummary(); }
        public Result getLanrarexSys() { return LanrarexSysHolder.Instance.getLanrarexSys(); }
        public Result getDualPipeSettings() { return DualPipeSettingsHolder.Instance.getDualPipeSettings(); }
        public Result getTaskSchedule() { return TaskScheduleHolder.Instance.getTaskSchedule(); }
        /// <summary>
        /// This holder call returns the batches themselves rather than a Result, so they are
        /// wrapped here.
        /// </summary>
        public Result getAllLogorderContentBatches() { return succeeded(LogOrderHolder.Instance.getAllLogorderContentBatches()); }
        public FDBContainer FDB_GetAllFDBObjects(DateTime fromDate, DateTime toDate) { return FDBCallHandler.Instance.getAllFDBObjects(fromDate, toDate); }
        public bool FDB_SaveLastRetreivalDate(DateTime time) { return SystemSettingsHolder.Instance.FDB_SaveLastRetreivalDate(time); }
        public void savePCIdName(string pcIdName) { ProcessControllerHolder.Instance.savePCIdName(pcIdName); }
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

        public Result getServerVersionInfo()
        {
            return succeeded(Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

        /// <summary>The pipes with an Id from firstPipeId to lastPipeId.</summary>
        public Result getPipeRange(int firstPipeId, int lastPipeId)
        {
            // A failed holder Result is passed back unchanged.
            Result result = PipeHolder.Instance.getAllPipes();
            if (!result.Succeed)
                return result;
            PipeList_Adv pipes = new PipeList_Adv();
            foreach (Pipe pipe in (PipeList_Adv)result.EntityObject)
            {
                // Both bounds are inclusive, so 3 to 5 keeps pipes 3, 4 and 5. If the first id is
                // greater than the last, the result is an empty list that still succeeds.
                if (pipe.Id >= firstPipeId && pipe.Id <= lastPipeId)
                    pipes.Add(pipe);
            }
            return succeeded(pipes);
        }

        /// <summary>The silos (Hashtable of the holder) as a SiloList ordered by Id.</summary>
        public Result getAllSilos()
        {
            SiloList silos = new SiloList();
            // SortedList sorts the holder's Hashtable by its keys, so the order of the silos comes
            // from those keys and the silos themselves are never compared.
            silos.List.AddRange(new SortedList(SiloHolder.Instance.getAllSilosHT()).Values);
            return succeeded(silos);
        }

        /// <summary>The silos whose component is a liquid mineral, as a SiloList ordered by Id.</summary>
        public Result getAllMineralSilos()
        {
            SiloList silos = new SiloList();
            foreach (Silo silo in new SortedList(SiloHolder.Instance.getAllSilosHT()).Values)
            {
                // If the component lookup for a silo fails, that silo is left out and the call
                // still succeeds.
                Result component = ComponentHolder.Instance.getComponentBySiloId(silo.Id);
                // EntityObject is cast to Component, so a successful lookup must carry one.
                if (component.Succeed && ComponentHolder.isLiquidMineral(((Component)component.EntityObject).ComponentType))
                    silos.List.Add(silo);
            }
            return succeeded(silos);
        }

        /// <summary>What each scale holds (scale id to its batch) and each pipe holds (pipe id to its contents).</summary>
        public Result getContentOfScalesAndPipes()
        {
            Hashtable scales = new Hashtable();
            // Succeed is not checked on this holder Result, and EntityObject is cast straight to
            // ScaleList.
            foreach (Scale scale in ((ScaleList)ScaleHolder.Instance.getAllScales().EntityObject).List)
            {
                Result content = LogBatchHolder.Instance.getBatchContensOfScale(scale.Id);
                // A scale whose content Result is null or failed gets no key, so a reader must
                // treat a missing scale id as no content.
                if (content != null && content.Succeed)
                    scales[scale.Id] = content.EntityObject;
            }
            Hashtable pipes = new Hashtable();
            foreach (Pipe pipe in (PipeList_Adv)PipeHolder.Instance.getAllPipes().EntityObject)
            {
                // Every pipe gets a key, whatever getPipeContents returns for it.
                pipes[pipe.Id] = PipeContents_BC.Instance.getPipeContents(pipe);
            }
            // The answer holds two tables under the keys "scales" and "pipes", each keyed by
            // entity id.
            Hashtable contents = new Hashtable();
            contents["scales"] = scales;
            contents["pipes"] = pipes;
            return succeeded(contents);
        }
        #endregion

        #region Logic/physic IO views
        public Result getIOForSectionWater() { return SectionHolder.Instance.getIOForSectionWater(); }
        public Result getIOForSectionTemperature() { return SectionHolder.Instance.getIOForSectionTemperature(); }
        public Result viewIOModulesLogicPhysicIOs() { return IOModuleHolder.Instance.viewIOModulesLogicPhysicIOs(); }
        public Result viewMixsiloLogicPhysicIO() { return MP_MixsiloHolder.Instance.viewAllMixsiloLogicPhysicIO(); }
        /// <summary>
        /// These three overloads all pass 0, so each one lists the components of every scale.
        /// </summary>
        public Result viewAllScaleComponents() { return viewAllScaleComponents(0); }
        public Result viewAllScaleComponentsDryfeedPlant() { return viewAllScaleComponents(0); }
        public Result viewAllScaleComponentsMillPlant() { return viewAllScaleComponents(0); }

        /// <summary>One view row per component (logic IO) of the scale, or of every scale for scaleId 0.</summary>
        public Result viewAllScaleComponents(int scaleId)
        {
            ViewLogicPhysicIOsList_Adv list = new ViewLogicPhysicIOsList_Adv();
            foreach (Scale scale in ((ScaleList)ScaleHolder.Instance.getAllScales().EntityObject).List)
            {
                // A scaleId of 0 means every scale. For example, 2 skips every scale except scale
                // 2, and an id that no scale has gives an empty list that still succeeds.
                if (scaleId != 0 && scale.Id != scaleId)
                    continue;
                // The components come out in the key order of ScaleComponentsHT.
                foreach (ScaleComponents component in new SortedList(scale.ScaleComponentsHT).Values)
                {
                    // Each row is built from the scale's id and name together with the component's
                    // logic IO.
                    list.Add(LogicalToPhysicalHolder.Instance.viewRow(scale.Id, scale.Name, VIEW_LOGIC_PHYSIC_IO_TYPE.SCALE, component.FK_LogicIO_ID));
                }
            }
            return succeeded(list);
        }
        public Result df_viewDeliveryPlantOneLogicPhysicIO() { return DF_DeliveryPlantHolder.Instance.viewAllDeliveryPlantOneLogicPhysicIO(); }
        public Result df_viewDeliveryPlantTwoLogicPhysicIO() { return DF_DeliveryPlantHolder.Instance.viewAllDeliveryPlantTwoLogicPhysicIO(); }
        public Result df_viewMixsiloLogicPhysicIO() { return MP_MixsiloHolder.Instance.df_viewAllMixsiloLogicPhysicIO(); }
        public Result df_viewSectionLogicPhysicIO() { return SectionHolder.Instance.df_viewSectionLogicPhysicIO(); }
        public Result df_viewSectionSiloLogicPhysicIO() { return DF_SectionSiloHolder.Instance.df_viewSectionSiloLogicPhysicIO(); }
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
        #endregion

        #region Changes from the GUI
        public Result updateReference(Result inResult) { return ReferenceHolder.Instance.updateReference(inResult); }
        public Result updateLanrarexSys(Result inResult) { return LanrarexSysHolder.Instance.updateLanrarexSys(inResult); }
        public Result updateDualPipeSettings(Result inResult) { return DualPipeSettingsHolder.Instance.updateDualPipeSettings(inResult); }
        public Result updateTaskSchedule(Result inResult) { return TaskScheduleHolder.Instance.updateTaskSchedule(inResult); }
        public Result updateMixsilo(Result inResult) { return MP_MixsiloHolder.Instance.updateMixsilo(inResult); }
        public Result updateSectionSilo(Result inResult) { return DF_SectionSiloHolder.Instance.updateSectionSilo(inResult); }
        /// <summary>
        /// This holder takes the entity itself rather than the Result, so EntityObject must be a
        /// DF_Feedhopper.
        /// </summary>
        public Result updateFeedHopper(Result inResult) { return DF_FeedhopperHolder.Instance.updateFeedhopper((DF_Feedhopper)inResult.EntityObject); }
        public Result updateDeliveryPlantOutlet(Result inResult) { return DF_DeliveryPlantOutletHolder.Instance.updateDeliveryPlantOutlet(inResult); }
        public Result updateDeliveryPlant(Result inResult) { return DF_DeliveryPlantHolder.Instance.updateDeliveryPlant(inResult); }
        public Result shortenPowerline(int deliveryplantId, int deliveryplantLevelId, int discsRemovedFromPowerline) { return DF_DeliveryPlantHolder.Instance.shortenPowerline(deliveryplantId, deliveryplantLevelId, discsRemovedFromPowerline); }
        public Result updateMPOutlet(Result inResult) { return MP_OutletHolder.Instance.updateOutlet(inResult); }

        /// <summary>A changed manual operation goes to the other clients.</summary>
        public void updateManualOperation(Result result) { toClients(EntityType.ManualOperation, result.EntityObject, Status.UPDATE); }

        /// <summary>Sends the SMS text and its parameters to the SMS gateway's receivers.</summary>
        public Result sendSms(SmsText smsText, string[] listOfParams)
        {
            Result result = new Result();
            // Without a gateway nothing is sent, and the failed Result carries PARAMETER_INVALID.
            if (!SmsServiceAgent.HasSmsGateway)
            {
                result.setResult(false, null);
                result.ErrorCode = ERROR_CODE.PARAMETER_INVALID;
                return result;
            }
            // The text is smsText's string form followed by the parameters, each after one space.
            // For example, "Feed low" with {"3", "silo"} sends "Feed low 3 silo", a null array
            // sends the text alone, and an empty array adds a single trailing space.
            SmsServiceAgent.Instance.sendSms(smsText + (listOfParams == null ? "" : " " + string.Join(" ", listOfParams)));
            // The Result carries the SmsText object back, not the text that was sent.
            result.setResult(true, smsText);
            return result;
        }
        #endregion

        #region Ventilation controller (through PigCenterAgent)
        /// <summary>
        /// Entity fields that name a controller value otherwise: the entity's name to the
        /// controller's. A value of a group of the controller row (Main's Temp, ControlMode's
        /// Heating) is named by the group and the value together (TempAverage, HeatingOutput). The
        /// fields of an entity that holds every row of its tables (V_IO) name the row's value
        /// followed by the row's number (DigitalIn1 for the first row's DigitalIn).
        /// </summary>
        private static readonly Hashtable ventilationNames = createVentilationNames();

        /// <summary>
        /// Keys are entity property names and values are controller member names. The table is
        /// built once, when the field is initialized.
        /// </summary>
        private static Hashtable createVentilationNames()
        {
            Hashtable names = new Hashtable();
            names["AddMortality"] = "Add";
            names["AnimalPlaced"] = "Placed";
            names["AnimalUpdate"] = "Total";
            names["GrowthDay"] = "Day";
            names["GroupNumber"] = "Number";
            names["Compensate"] = "Compensation";
            names["HighTemperature"] = "HighTemp";
            names["MaxWater"] = "Water";
            names["MaxFood"] = "Feed";
            names["VariableSpeedStop"] = "VSpeed";
            names["Min"] = "MinSpeed";
            names["NumberOfRooms"] = "Rooms";
            names["OutdoorTemperature"] = "Outside";
            names["TemperatureUnit"] = "TempUnit";
            names["PressureUnit"] = "PressUnit";
            names["WindspeedUnit"] = "WSpeedUnit";
            names["AverageTemperature"] = "TempAverage";
            names["TargetTemperature"] = "TempTarget";
            names["OutsideTemperature"] = "TempOutTemp";
            names["TemperatureSensor1"] = "TempSensor1";
            names["TemperatureSensor2"] = "TempSensor2";
            names["Temperature1"] = "TempSensor1";
            names["Temperature2"] = "TempSensor2";
            names["Humidity"] = "HumidPresent";
            names["TargetHumidity"] = "HumidTarget";
            names["Pressure"] = "PressPresent";
            names["TargetPressure"] = "PressTarget";
            names["ExtraFunction1"] = "Extra1";
            names["ExtraFunction2"] = "Extra2";
            names["ExtraFunction3"] = "Extra3";
            names["ExtraFunction4"] = "Extra4";
            names["FeedDailyChange"] = "FeedChange";
            names["FeedDailyTotal"] = "FeedTotal";
            names["WaterDailyChange"] = "WaterChange";
            names["Mode"] = "SysMode";
            // Maps the eight Heat-prefixed entity names onto the controller's Heating group, for
            // example HeatAlarmLow to HeatingAlarmLow.
            foreach (string value in new string[] { "Output", "VSpeed", "Heat", "AlarmLow", "AlarmHigh", "WashOn", "WashOff", "Alarm" })
                names["Heat" + value] = "Heating" + value;
            names["AnalogOutput"] = "AnalogOut";
            names["MinVoltage"] = "Low";
            names["MaxVoltage"] = "High";
            // Numbered names belong to V_IO, whose numeric suffix is the row number, for example
            // RelayMode4 to Mode4 for the fourth relay row.
            for (int i = 1; i <= 6; i++)
            {
                names["RelayType" + i] = "Function" + i;
                names["RelayMode" + i] = "Mode" + i;
            }
            // Output rows 1 to 5, each under AnalogOut plus its number. The unnumbered
            // AnalogOutput entry above serves entities that hold one row each.
            for (int i = 1; i <= 5; i++)
                names["AnalogOutput" + i] = "AnalogOut" + i;
            for (int i = 1; i <= 3; i++)
                names["DigitalInput" + i] = "DigitalIn" + i;
            // The analog inputs, named by purpose, map onto row numbers 1 to 5 of AnalogIn.
            names["AnalogInputTemperature1"] = "AnalogIn1";
            names["AnalogInputTemperature2"] = "AnalogIn2";
            names["AnalogInputHumidity"] = "AnalogIn3";
            names["AnalogInput2"] = "AnalogIn4";
            names["AnalogInput3"] = "AnalogIn5";
            return names;
        }

        /// <summary>
        /// Copies the values of the entity's fields from a controller row to the entity, or back:
        /// each field is paired with the controller value of its name, or of the name
        /// ventilationNames gives it. A value the other side cannot hold is left out.
        /// </summary>
        private static object copyValues(object from, object to, bool toController)
        {
            // Row number 0 means every field is copied and none is taken as numbered.
            return copyValues(from, to, toController, 0);
        }

        /// <summary>With a row number, only the fields that name a value of that row (V_IO's) are copied.</summary>
        private static object copyValues(object from, object to, bool toController, int rowNo)
        {
            // Properties are always listed from the entity side, whichever way the copy runs. The
            // other side is the controller row.
            object entity = toController ? from : to;
            foreach (PropertyInfo field in entity.GetType().GetProperties())
            {
                // Only readable, writable properties without index parameters take part.
                if (!field.CanRead || !field.CanWrite || field.GetIndexParameters().Length > 0)
                    continue;
                // Reset for each field, because controllerValue may replace owner with a group
                // object of the row.
                object owner = toController ? to : from;
                MemberInfo value = null;
                // For a numbered copy only mapped names ending in the row's number are used, with
                // the number removed. For example, at row 2, DigitalInput2 maps to DigitalIn2 and
                // is looked up as DigitalIn.
                if (rowNo > 0)
                {
                    string numbered = (string)ventilationNames[field.Name];
                    if (numbered != null && numbered.EndsWith(rowNo.ToString()))
                        value = controllerValue(ref owner, numbered.Substring(0, numbered.Length - rowNo.ToString().Length));
                }
                else if (ventilationNames.ContainsKey(field.Name))
                    value = controllerValue(ref owner, (string)ventilationNames[field.Name]);
                // Only unnumbered copies fall back to the field's own name, so a numbered copy
                // skips every unmapped field.
                if (value == null && rowNo == 0)
                    value = controllerValue(ref owner, field.Name);
                // A field with no controller counterpart is skipped.
                if (value == null)
                    continue;
                try
                {
                    if (toController)
                    {
                        // The controller side may be a property or a field, since some rows have
                        // no properties, so each needs its own setter.
                        if (value is PropertyInfo)
                            ((PropertyInfo)value).SetValue(owner, convert(field.GetValue(from, null), ((PropertyInfo)value).PropertyType), null);
                        else
                            ((FieldInfo)value).SetValue(owner, convert(field.GetValue(from, null), ((FieldInfo)value).FieldType));
                    }
                    else
                        field.SetValue(to, convert(value is PropertyInfo ? ((PropertyInfo)value).GetValue(owner, null) : ((FieldInfo)value).GetValue(owner), field.PropertyType), null);
                }
                catch (Exception)
                {
                }
            }
            // Returning to lets callers store the result back into the array or property. If a row
            // is a value type, GetValue hands over a boxed copy, and only writing that copy back
            // keeps the change.
            return to;
        }

        /// <summary>
        /// The controller value of the name on owner: its property, its field (named with a small
        /// first letter, the rows that have no properties), or a value of one of its groups, named
        /// group and value together; owner becomes the group. Null where there is none.
        /// </summary>
        private static MemberInfo controllerValue(ref object owner, string name)
        {
            // Lookups are tried in order: a usable property, then a field, then the groups.
            Type type = owner.GetType();
            PropertyInfo property = type.GetProperty(name);
            if (property != null && property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                return property;
            // Fields are looked up with a lower-case first letter, so "TempAverage" is looked for
            // as the field "tempAverage".
            FieldInfo field = type.GetField(char.ToLower(name[0]) + name.Substring(1));
            if (field != null)
                return field;
            // A group is a property whose name starts the wanted name. For example,
            // "HeatingOutput" with the group "Heating" looks up "Output" on the Heating object.
            foreach (PropertyInfo group in type.GetProperties())
            {
                // Only non-array class types from the row's own namespace count as groups. As
                // reference types, changes made on a group object reach the row itself.
                if (group.PropertyType.IsClass && !group.PropertyType.IsArray && group.PropertyType.Namespace == type.Namespace
                    && name.Length > group.Name.Length && name.StartsWith(group.Name) && group.GetIndexParameters().Length == 0)
                {
                    object inner = group.GetValue(owner, null);
                    // A null group is passed over, and the remaining groups are still tried.
                    if (inner == null)
                        continue;
                    MemberInfo value = controllerValue(ref inner, name.Substring(group.Name.Length));
                    if (value != null)
                    {
                        // The first group that holds the value wins, and owner is redirected to it
                        // through ref, so the caller reads or writes on that group object.
                        owner = inner;
                        return value;
                    }
                }
            }
            return null;
        }

        private static object convert(object value, Type type)
        {
            // Enum targets go through Int32, so a stored 2 becomes the enum value 2 even if no
            // member is named for it.
            if (type.IsEnum)
                return Enum.ToObject(type, Convert.ToInt32(value));
            // Converts only when the type differs. For example, a byte 25 becomes an int 25, while
            // 300 into a byte throws OverflowException, which copyValues catches, so that field is
            // skipped.
            if (value is IConvertible && !type.IsInstanceOfType(value))
                return Convert.ChangeType(value, type);
            return value;
        }

        private static Array rowsOf(DataStruct table)
        {
            // Each table type must expose its rows through a property named DataArray.
            return (Array)table.GetType().GetProperty("DataArray").GetValue(table, null);
        }

        /// <summary>Reads the table from the controller; each row becomes an entity of entityType in list.</summary>
        private static Result fetchList(DataStruct table, byte center, byte room, IList list, Type entityType)
        {
            // The rows are read from this same table object afterwards, so fetchData fills it in
            // place.
            Result result = PigCenterAgent.Instance.fetchData(table, center, room);
            if (!result.Succeed)
                return result;
            foreach (object row in rowsOf(table))
            {
                // Each row gets a new entity, so entityType needs a public parameterless
                // constructor.
                object entity = copyValues(row, Activator.CreateInstance(entityType), false);
                // Entities just read from the controller start out marked as unchanged.
                if (entity is V_Changed)
                    ((V_Changed)entity).Changed = false;
                list.Add(entity);
            }
            return succeeded(list);
        }

        /// <summary>Reads a further table of the entities fetched: its rows fill their values in order.</summary>
        private static Result fetchInto(DataStruct table, byte center, byte room, Result fetched)
        {
            // A failed earlier fetch is passed on, so a chain such as fetchInto(...,
            // fetchList(...)) reports the first failure.
            if (!fetched.Succeed)
                return fetched;
            Result result = PigCenterAgent.Instance.fetchData(table, center, room);
            if (!result.Succeed)
                return result;
            IList list = (IList)fetched.EntityObject;
            Array rows = rowsOf(table);
            // Rows and entities are paired by position. With 10 rows and 8 entities, rows 9 and 10
            // are ignored.
            for (int i = 0; i < rows.Length && i < list.Count; i++)
            {
                // Unlike fetchList, this cast requires every entity in the list to be a V_Changed.
                copyValues(rows.GetValue(i), list[i], false);
                ((V_Changed)list[i]).Changed = false;
            }
            return fetched;
        }

        /// <summary>Reads the table, puts the list's values on its rows in order and writes it back.</summary>
        private static Result storeList(DataStruct table, byte center, byte room, IList list)
        {
            // The table is read before writing, so row members that no entity field names keep the
            // controller's current values.
            Result result = PigCenterAgent.Instance.fetchData(table, center, room);
            if (!result.Succeed)
                return result;
            Array rows = rowsOf(table);
            for (int i = 0; i < rows.Length && i < list.Count; i++)
                rows.SetValue(copyValues(list[i], rows.GetValue(i), true), i);
            return stored(PigCenterAgent.Instance.storeData(table, center, room), list);
        }

        /// <summary>Reads the tables into the one entity of the list, each row into the fields that name its number.</summary>
        private static Result fetchRows(DataStruct[] tables, byte center, byte room, V_Changed entity, IList list)
        {
            foreach (DataStruct table in tables)
            {
                // Any failed read returns at once, and the entity is then never added to the list.
                Result result = PigCenterAgent.Instance.fetchData(table, center, room);
                if (!result.Succeed)
                    return result;
                Array rows = rowsOf(table);
                for (int i = 0; i < rows.Length; i++)
                    copyValues(rows.GetValue(i), entity, false, i + 1);
            }
            entity.Changed = false;
            list.Add(entity);
            return succeeded(list);
        }

        /// <summary>Reads each table, puts the values of the list's one entity on the rows they name and writes it back.</summary>
        private static Result storeRows(DataStruct[] tables, byte center, byte room, IList list)
        {
            foreach (DataStruct table in tables)
            {
                Result result = PigCenterAgent.Instance.fetchData(table, center, room);
                if (!result.Succeed)
                    return result;
                Array rows = rowsOf(table);
                // With an empty list no row is changed, yet each table is still read and written
                // back.
                for (int i = 0; i < rows.Length && list.Count > 0; i++)
                    rows.SetValue(copyValues(list[0], rows.GetValue(i), true, i + 1), i);
                // Each table is written as soon as its rows are filled, so a failure on a later
                // table leaves the earlier ones already stored.
                result = PigCenterAgent.Instance.storeData(table, center, room);
                if (!result.Succeed)
                    return result;
            }
            return succeeded(list);
        }

        /// <summary>The tables of the controller's inputs and outputs V_IO's fields come from.</summary>
        private static DataStruct[] ioTables()
        {
            // New table objects are created on every call, because fetchData fills them. The same
            // order is used for reading and writing.
            return new DataStruct[] { new RelayLayoutTable(), new AnalogOutputTable(), new AnalogInputTable(), new DigitalInputTable() };
        }

        /// <summary>The controller's tables stay on the server: a stored change answers with the client's entity.</summary>
        private static Result stored(Result result, object entity)
        {
            // On success the answer is the caller's entity, not anything read back from the
            // controller.
            return result.Succeed ? succeeded(entity) : result;
        }

        /// <summary>
        /// AnimalTable supplies the entities, and GroupTable then fills their further values by
        /// position, both at room 0.
        /// </summary>
        public Result getAnimalTableList(byte center) { return fetchInto(new GroupTable(), center, 0, fetchList(new AnimalTable(), center, 0, new ArrayList(), typeof(V_Animal))); }

        public Result setAnimalTable(ArrayList list, byte center)
        {
            // GroupTable is written only after AnimalTable has been stored. If the second write
            // fails, the first stays written.
            Result result = storeList(new AnimalTable(), center, 0, list);
            return result.Succeed ? storeList(new GroupTable(), center, 0, list) : result;
        }

        public Result getTemperatureCurveList(byte center, byte room) { return fetchList(new TemperatureCurve(), center, room, new V_TemperatureCurveList_Adv(), typeof(V_TemperatureCurve)); }
        public Result setTemperatureCurve(V_TemperatureCurveList_Adv list, byte center, byte room) { return storeList(new TemperatureCurve(), center, room, list); }
        public Result getHumidityCurveList(byte center, byte room) { return fetchList(new HumidityCurve(), center, room, new V_HumidityCurveList_Adv(), typeof(V_HumidityCurve)); }
        public Result setHumidityCurve(V_HumidityCurveList_Adv list, byte center, byte room) { return storeList(new HumidityCurve(), center, room, list); }
        public Result getMinimumVentList(byte center, byte room) { return fetchList(new MinVentTable(), center, room, new V_MinimumVentList_Adv(), typeof(V_MinimumVent)); }
        public Result setMiniumVent(V_MinimumVentList_Adv list, byte center, byte room) { return storeList(new MinVentTable(), center, room, list); }
        public Result getSprinklingList(byte center, byte room) { return fetchList(new SprinklerTable(), center, room, new V_SprinklingList_Adv(), typeof(V_Sprinkling)); }
        public Result setSprinkling(V_SprinklingList_Adv list, byte center, byte room) { return storeList(new SprinklerTable(), center, room, list); }
        public Result getCoolingList(byte center, byte room) { return fetchList(new CoolingTable(), center, room, new V_CoolingList_Adv(), typeof(V_Cooling)); }
        public Result setCooling(V_CoolingList_Adv list, byte center, byte room) { return storeList(new CoolingTable(), center, room, list); }
        public Result getPressureList(byte center, byte roomCount) { return fetchList(new PressureTable(), center, 0, new V_PressureList_Adv(), typeof(V_Pressure)); }
        public Result setPressureList(V_PressureList_Adv list, byte center) { return storeList(new PressureTable(), center, 0, list); }
        public Result getExtraSystemList(byte center, byte room) { return fetchList(new ExtraSystemTable(), center, room, new V_ExtraSystemList_Adv(), typeof(V_ExtraSystem)); }
        public Result setExtraSystem(V_ExtraSystemList_Adv list, byte center, byte room) { return storeList(new ExtraSystemTable(), center, room, list); }
        public Result getRoomViewList(byte center) { return fetchList(new MainTable(), center, 0, new V_RoomViewList_Adv(), typeof(V_RoomView)); }
        /// <summary>
        /// One V_IO entity holds every row of the four I/O tables.
        /// </summary>
        public Result getIOList(byte center) { return fetchRows(ioTables(), center, 0, new V_IO(), new V_IOList_Adv()); }
        public Result setIO(V_IOList_Adv list, byte center) { return storeRows(ioTables(), center, 0, list); }
        /// <summary>
        /// AnalogOutputTable supplies the entities, and D2ATable adds its values by position.
        /// </summary>
        public Result getAOList(byte center, byte room) { return fetchInto(new D2ATable(), center, room, fetchList(new AnalogOutputTable(), center, room, new V_AOList_Adv(), typeof(V_AO))); }

        public Result setAO(V_AOList_Adv list, byte center, byte room)
        {
            Result result = storeList(new AnalogOutputTable(), center, room, list);
            // D2ATable is written only after AnalogOutputTable has been stored successfully.
            return result.Succeed ? storeList(new D2ATable(), center, room, list) : result;
        }

        public Result getAlarmSettingsList(byte center) { return fetchList(new AlarmTable(), center, 0, new V_AlarmSettingsList_Adv(), typeof(V_AlarmSettings)); }
        public Result setAlarmSettings(ArrayList list, byte center) { return storeList(new AlarmTable(), center, 0, list); }
        public Result getSystemParametersList(byte center) { return fetchList(new SystemParametersTable(), center, 0, new V_SystemParametersList_Adv(), typeof(V_SystemParameters)); }
        public Result setSystemParameters(ArrayList list, byte center) { return storeList(new SystemParametersTable(), center, 0, list); }
        public Result getCombinationList(byte center, byte room) { return fetchList(new CombinationTable(), center, room, new V_CombinationList_Adv(), typeof(V_Combination)); }
        public Result setCombination(V_CombinationList_Adv list, byte center, byte room) { return storeList(new CombinationTable(), center, room, list); }
        public Result getLevelList(byte center, byte room) { return fetchList(new LevelTable(), center, room, new V_LevelList_Adv(), typeof(V_Level)); }
        public Result setLevel(V_LevelList_Adv list, byte center, byte room) { return storeList(new LevelTable(), center, room, list); }
        public Result getClimateList(byte center, byte room) { return fetchList(new ClimateTable(), center, room, new V_ClimateList_Adv(), typeof(V_Climate)); }
        public Result setClimate(V_ClimateList_Adv list, byte center) { return storeList(new ClimateTable(), center, 0, list); }
        public Result getControlModeList(byte center, byte room) { return fetchList(new ControlModeTable(), center, room, new V_ControlModeList_Adv(), typeof(V_ControlMode)); }
        public Result setControlMode(V_ControlModeList_Adv list, byte center, byte room) { return storeList(new ControlModeTable(), center, room, list); }
        /// <summary>
        /// Sys_ModeTable supplies the entities, and ControlModeTable fills in the rest, both at
        /// room 0.
        /// </summary>
        public Result getViewControlModeList(byte center) { return fetchInto(new ControlModeTable(), center, 0, fetchList(new Sys_ModeTable(), center, 0, new V_ViewControlModeList_Adv(), typeof(V_ViewControlMode))); }

        public Result setViewControlMode(V_ViewControlModeList_Adv list, byte center, byte exhaust)
        {
            // exhaust is passed to the controller as the room of both tables, and ControlModeTable
            // is written only if Sys_ModeTable succeeded.
            Result result = storeList(new Sys_ModeTable(), center, exhaust, list);
            return result.Succeed ? storeList(new ControlModeTable(), center, exhaust, list) : result;
        }

        /// <summary>
        /// Reads the same MainTable as getRoomViewList, but maps it onto V_Service entities.
        /// </summary>
        public Result getServiceList(byte center) { return fetchList(new MainTable(), center, 0, new V_ServiceList_Adv(), typeof(V_Service)); }
        /// <summary>
        /// One table class serves both histories, and the type given to its constructor picks
        /// temperature or humidity.
        /// </summary>
        public Result getHistoryTemperatureList(byte center) { return fetchList(new HistoryTemperatureHumidityTable(HISTORY_TEMPERATURE_HUMIDITY_TYPE.TEMPERATURE), center, 0, new ArrayList(), typeof(V_HistoryTemperatureHumidity)); }
        public Result getHistoryHumidityList(byte center) { return fetchList(new HistoryTemperatureHumidityTable(HISTORY_TEMPERATURE_HUMIDITY_TYPE.HUMIDITY), center, 0, new ArrayList(), typeof(V_HistoryTemperatureHumidity)); }

        /// <summary>
        /// An alarm per entry of each room's history, its room the room's position in the table. An entry
        /// of code 0 (UNKNOWN, what the controller holds where no alarm was written) is none.
        /// </summary>
        public Result getHistoryAlarmEventList(byte center)
        {
            HistoryAlarmEventTable table = new HistoryAlarmEventTable(HISTORY_ALARM_EVENT_TYPE.ALARM);
            Result result = PigCenterAgent.Instance.fetchData(table, center, 0);
            if (!result.Succeed)
                return result;
            V_AlarmList_Adv list = new V_AlarmList_Adv();
            // Each element of DataArray is one room's history, so the entries of DataArray[2]
            // become alarms of room 2.
            for (int room = 0; room < table.DataArray.Length; room++)
                foreach (AlarmEventValue entry in table.DataArray[room].Values)
                    if (entry.Code != 0)
                        list.Add(new V_Alarm((byte)room, (ALARMS_EVENTS_MESSAGE)entry.Code));
            return succeeded(list);
        }

        /// <summary>
        /// The setup tables V_CenterSetup's fields come from (rooms, outside and exhaust; language
        /// and units; unit and baud rate), and the property of each that holds its one row.
        /// </summary>
        private static DataStruct[] setupTables()
        {
            // The tables are read and written in this order. A value named in more than one table
            // takes the later table's value when read.
            return new DataStruct[] { new SetupCenter(), new SetupMain(), new SetupSerial() };
        }

        private static PropertyInfo setupRow(DataStruct table)
        {
            // The single row of each setup table sits in its SETUP property.
            return table.GetType().GetProperty("SETUP");
        }

        public Result getCenterSetup(byte center)
        {
            V_CenterSetup setup = new V_CenterSetup();
            foreach (DataStruct table in setupTables())
            {
                Result result = PigCenterAgent.Instance.fetchData(table, center, 0);
                if (!result.Succeed)
                    return result;
                // Every table copies into the same V_CenterSetup, and later tables overwrite any
                // name they share with earlier ones.
                copyValues(setupRow(table).GetValue(table, null), setup, false);
            }
            // The setup just read starts out marked as unchanged.
            setup.Changed = false;
            return succeeded(setup);
        }

        public Result setCenterSetup(V_CenterSetup v_CenterSetup, byte center)
        {
            foreach (DataStruct table in setupTables())
            {
                Result result = PigCenterAgent.Instance.fetchData(table, center, 0);
                if (!result.Succeed)
                    return result;
                // The row is copied and then set back through SETUP, so the change is kept even if
                // the row is a value type.
                setupRow(table).SetValue(table, copyValues(v_CenterSetup, setupRow(table).GetValue(table, null), true), null);
                // Each table is stored straight after its change, so a later failure leaves the
                // earlier tables already written.
                result = PigCenterAgent.Instance.storeData(table, center, 0);
                if (!result.Succeed)
                    return result;
            }
            // Answers with the caller's own setup object.
            return succeeded(v_CenterSetup);
        }

        /// <summary>The controller's communication and software versions, each as "major.minor".</summary>
        public Result getCenterVersion(byte center)
        {
            V_CenterVersion version = new V_CenterVersion();
            foreach (VERSION_TYPE type in new VERSION_TYPE[] { VERSION_TYPE.COMMUNICATION, VERSION_TYPE.SOFTWARE })
            {
                VersionTable table = new VersionTable(type);
                Result result = PigCenterAgent.Instance.fetchData(table, center, 0);
                if (!result.Succeed)
                    return result;
                // Only the first row is used. For example, Val1 3 and Val2 12 give "3.12".
                string text = table.DataArray[0].Val1 + "." + table.DataArray[0].Val2;
                if (type == VERSION_TYPE.COMMUNICATION)
                    version.Communication = text;
                else
                    version.Software = text;
            }
            return succeeded(version);
        }

        public Result resetAlarm(byte center, byte room)
        {
            // The reset row is written without first reading the table.
            ResetAlarm reset = new ResetAlarm();
            reset.Reset = 1;
            // On success the answer's entity is the room number.
            return stored(PigCenterAgent.Instance.storeData(reset, center, room), room);
        }
        #endregion

        #region Changes from the holders, sent on to the clients
        /// <summary>
        /// Holders call these methods after they change an entity. Each one skips the client whose
        /// call caused the change.
        /// </summary>
        public void insertLogEvent(LogEvent logEvent) { toClients(EntityType.LogEvent, logEvent, Status.INSERT); }
        public void insertLogOrder(LogOrder logOrder) { toClients(EntityType.LogOrder, logOrder, Status.INSERT); }
        public void updateLogOrder(LogOrder logOrder) { toClients(EntityType.LogOrder, logOrder, Status.UPDATE); }
        public void insertLogProgramProcesses(LogProgramProcess logProgramProcess) { toClients(EntityType.LogProgramProcess, logProgramProcess, Status.INSERT); }
        public void updatePen(Pen pen) { toClients(EntityType.Pen, pen, Status.UPDATE); }
        public void updatePipe(Pipe pipe) { toClients(EntityType.Pipe, pipe, Status.UPDATE); }
        public void updateScale(Scale scale) { toClients(EntityType.Scale, scale, Status.UPDATE); }
        public void updateSilo(Silo silo) { toClients(EntityType.Silo, silo, Status.UPDATE); }
        public void updateSectionSilo(DF_SectionSilo sectionSilo) { toClients(EntityType.DF_SectionSilo, sectionSilo, Status.UPDATE); }
        /// <summary>
        /// Mixes are announced as CHANGED, not as UPDATE.
        /// </summary>
        public void updateMixesConsistOf(Mixes mixes) { toClients(EntityType.Mixes, mixes, Status.CHANGED); }
        public void updateCurvePoint(CurvePoint curvePoint) { toClients(EntityType.CurvePoint, curvePoint, Status.UPDATE); }
        public void updateBackgroundRefillParams(BackgroundRefillParams backgroundRefillParams) { toClients(EntityType.BackgroundRefillParams, backgroundRefillParams, Status.UPDATE); }
        public void updateReference(Reference reference) { toClients(EntityType.Reference, reference, Status.UPDATE); }
        public void updateMixsilo(MP_Mixsilo mixsilo) { toClients(EntityType.MP_Mixsilo, mixsilo, Status.UPDATE); }
        public void updateProgramProcess(ProgramProcess programProcess) { toClients(EntityType.ProgramProcess, programProcess, Status.UPDATE); }
        /// <summary>
        /// The single-argument form also tells the caller.
        /// </summary>
        public void updateSection(Section section) { updateSection(section, true); }

        /// <summary>Without includeTheCaller, the client whose call changed the section is not told.</summary>
        public void updateSection(Section section, bool includeTheCaller)
        {
            if (includeTheCaller)
                ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.Section, section, Status.UPDATE);
            else
                toClients(EntityType.Section, section, Status.UPDATE);
        }

        /// <summary>After a cleanup the clients get the lists that are left.</summary>
        public void cleanupLogOrders() { ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.LogOrderArrayList, getAllLogOrders().EntityObject, Status.CHANGED); }
        /// <summary>
        /// After a cleanup every client, the caller included, gets the full list as the holder now
        /// returns it.
        /// </summary>
        public void cleanupLogProgramProcesses() { ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.LogProgramProcessArrayList, getAllLogProgramProcesses().EntityObject, Status.CHANGED); }
        public void cleanupSectionValues() { ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.SectionValues, getSectionValues().EntityObject, Status.CHANGED); }
        /// <summary>
        /// LogOnOff sends no list, only the CHANGED status.
        /// </summary>
        public void cleanupLogOnOff() { ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.LogOnOffArrayList, null, Status.CHANGED); }
        #endregion
    }
}

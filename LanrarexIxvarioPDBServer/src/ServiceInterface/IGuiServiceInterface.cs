// The remoting contract of the PDB server's GUI service (GuiServiceInterface), which the GUI
// clients call: every public call of the service.
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace ComInterfaces
{
    /// <summary>
    /// Contract that GuiServiceInterface, a MarshalByRefObject, implements, so every call runs on
    /// the server; arguments and results cross the remoting boundary.
    /// </summary>
    public interface IGuiServiceInterface
    {
        /// <summary>
        /// Implemented in GuiServiceInterface.login. A failed user lookup returns that Result
        /// unchanged. On success, the returned Result carries clientLogin with UserId and LoginTime
        /// filled in, and each EntityType in subscriptions becomes a true session flag under its
        /// ToString name. A non-null callback is cast to MarshalByRefObject, so it must derive from
        /// it.
        /// </summary>
        Result login(ClientLogin clientLogin, IGuiClientCallback callback, EntityType[] subscriptions);
        /// <summary>
        /// Returns an untyped ArrayList; callers cast each element themselves.
        /// </summary>
        ArrayList getStartupPackage(PLANT_TYPE type);
        Result updateReference(Reference newReference);
        Result getLanrarexSys();
        Result updateLanrarexSys(LanrarexSys newLanrarexSys);
        Result getServerVersionInfo();
        Result getManualOperation(int scaleNo);
        /// <summary>
        /// The same update also exists with the caller's ClientLogin passed explicitly.
        /// </summary>
        Result updateManualOperation(ManualOperation manualOperation, MANUAL_OPERATION_CHANGED changed);
        Result updateManualOperation(ClientLogin clientLogin, ManualOperation manualOperation, MANUAL_OPERATION_CHANGED changed);
        Result getPDBSummary();
        /// <summary>
        /// Reports success only as a bool, with no Result detail.
        /// </summary>
        bool FDB_SaveLastRetreivalDate(DateTime time);
        /// <summary>
        /// Objects are selected between fromDate and toDate.
        /// </summary>
        FDBContainer FDB_GetAllFDBObjects(DateTime fromDate, DateTime toDate);
        Result getContentOfScalesAndPipes();
        Result getDFContentOfScale(SCALE_CONTAINER container);
        Result getAllLogorderContentBatches();
        Result getDualPipeSettings();
        /// <summary>
        /// Update calls that take a Result carry the entity inside it, in the EntityObject that
        /// login's Result also uses.
        /// </summary>
        Result updateDualPipeSettings(Result inResult);
        ExpectedConsumptionOfCompList_Adv getExpectedConsumptionOfComp();
        ExpectedConsumptionOfMixList_Adv getExpectedConsumptionOfMix();
        ExpectedCriticalStockOfCompList_Adv getExpectedCriticalStockOfComp();
        ExpectedCriticalStockOfMixList_Adv getExpectedCriticalStockOfMix();
        Result getTaskScheduler();
        Result updateTaskScheduler(Result inResult);
        Result getSectionValues();
        Result getScaleValues();
        Result updateMixsilo(Result inResult);
        Result getMixsilo(int mixsiloId);
        Result getALLMixsilo();
        Result getAllMPOutlets();
        Result updateMPOutlet(Result result);
        Result getMPOutlet(int outletId);
        Result getAllSectionSilos();
        Result updateSectionSilo(Result result);
        Result getSectionSilo(int sectionSiloId);
        /// <summary>
        /// Fire-and-forget: void, so the caller gets no status back. The three ints and the string
        /// are free parameters whose meaning depends on softAlarmCode.
        /// </summary>
        void createSoftAlarm(SOFT_ALARM_CODE softAlarmCode, string string1, int int1, int int2, int int3);
        void savePCIdName(string pcIdName);
        Result restoreDatabase(string restoreFromDatabasePath);
        Result updateFeedHopper(Result result);
        Result updateDeliveryPlantOutlet(Result result);
        Result updateDeliveryPlant(Result result);
        /// <summary>
        /// Takes the plant, its level and the number of discs removed.
        /// </summary>
        Result shortenPowerline(int deliveryplantId, int deliveryplantLevelId, int discsRemovedFromPowerline);
        /// <summary>
        /// Center, like room below, is a byte, so each ranges from 0 to 255.
        /// </summary>
        Result getAnimalTableList(byte center);
        Result getTemperatureCurveList(byte center, byte room);
        Result getHumidityCurveList(byte center, byte room);
        Result getMinimumVentList(byte center, byte room);
        Result getSprinklingList(byte center, byte room);
        Result getCoolingList(byte center, byte room);
        /// <summary>
        /// Takes a room count rather than a room number, unlike the other list calls.
        /// </summary>
        Result getPressureList(byte center, byte roomCount);
        Result getExtraSystemList(byte center, byte room);
        Result getRoomViewList(byte center);
        Result getCenterSetup(byte center);
        Result getIOList(byte center);
        Result getAOList(byte center, byte room);
        Result getAlarmSettingsList(byte center);
        Result getSystemParametersList(byte center);
        Result getCombinationList(byte center, byte room);
        Result getLevelList(byte center, byte room);
        Result getServiceList(byte center);
        Result getHistoryTemperatureList(byte center);
        Result getHistoryHumidityList(byte center);
        Result getHistoryAlarmEventList(byte center);
        Result getCenterVersion(byte center);
        Result getSystemSettings();
        Result getClimateList(byte center, byte room);
        Result getControlModeList(byte center, byte room);
        Result getViewControlModeList(byte center);
        Result resetAlarm(byte center, byte room);
        /// <summary>
        /// Animal table, alarm settings and system parameters take an untyped ArrayList, so element
        /// types go unchecked at compile time.
        /// </summary>
        Result setAnimalTable(ArrayList list, byte center);
        Result setTemperatureCurve(V_TemperatureCurveList_Adv list, byte center, byte room);
        Result setHumidityCurve(V_HumidityCurveList_Adv list, byte center, byte room);
        Result setMiniumVent(V_MinimumVentList_Adv list, byte center, byte room);
        Result setSprinkling(V_SprinklingList_Adv list, byte center, byte room);
        Result setCooling(V_CoolingList_Adv list, byte center, byte room);
        /// <summary>
        /// Set per center only; it has no room argument.
        /// </summary>
        Result setPressureList(V_PressureList_Adv list, byte center);
        Result setExtraSystem(V_ExtraSystemList_Adv list, byte center, byte room);
        Result setCenterSetup(V_CenterSetup v_CenterSetup, byte center);
        Result setIO(V_IOList_Adv list, byte center);
        Result setAO(V_AOList_Adv list, byte center, byte room);
        Result setAlarmSettings(ArrayList list, byte center);
        Result setSystemParameters(ArrayList list, byte center);
        Result setCombination(V_CombinationList_Adv list, byte center, byte room);
        Result setLevel(V_LevelList_Adv list, byte center, byte room);
        Result setClimate(V_ClimateList_Adv list, byte center);
        Result setControlMode(V_ControlModeList_Adv list, byte center, byte room);
        /// <summary>
        /// Takes an exhaust number in place of a room.
        /// </summary>
        Result setViewControlMode(V_ViewControlModeList_Adv list, byte center, byte exhaust);
        Result sendSms(SmsText smsText, string[] listOfParams);
        /// <summary>
        /// The Sim calls are void and return nothing to confirm the change.
        /// </summary>
        void SimSetDigitalInState(int moduleId, int physicalId, int state);
        void SimSetAnalogInState(int moduleId, int physicalId, int state);
        void SimScaleAdValue(int scaleId, int newADValue);
        Result GetAllUsedViewLogicPhysicIO();
        /// <summary>
        /// Returns a plain scale id rather than a Result.
        /// </summary>
        int getActiveScaleId();
        void SimPulseCount(int logicalId, int pulseCount);
    }
}

namespace ComInterfaces
{
    /// <summary>
    /// What a GUI client's callback object receives from the server (ClientServiceAgent).
    /// </summary>
    public interface IGuiClientCallback
    {
        /// <summary>
        /// Type is an EntityType of the kind a client can list in login's subscriptions; entity is
        /// passed as object and has to be cast by the client.
        /// </summary>
        void updateEntity(EntityType type, object entity, Status status);
        void programLineStatus(OperationMessage operationMessage);
        void hardAlarm(HardAlarm hardAlarm);
        void softAlarm(SoftAlarm softAlarm);
        /// <summary>
        /// Takes no arguments; the client alone decides how to respond.
        /// </summary>
        void forceGarbageCollection();
        /// <summary>
        /// Time and program clock time arrive through separate calls with the same DateTime
        /// signature.
        /// </summary>
        void updateTime(DateTime time);
        void updateProgramClockTime(DateTime time);
    }
}

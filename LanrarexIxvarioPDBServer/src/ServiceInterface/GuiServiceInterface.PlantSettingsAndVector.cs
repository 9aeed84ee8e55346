/*
 * Server-side GUI service that remote clients call across application boundaries, since the class
 * derives from MarshalByRefObject. Most methods hand their arguments unchanged to the
 * GuiHelperComponent singleton and return its Result. Some build a Result first, tagging it with
 * the caller's login from the current remoting session. Manual-operation updates go through
 * ManualController first and reach the helper only on success. restoreDatabase starts an external
 * restore program and then ends this process from a background thread, and the simulation methods
 * turn input states into IO messages for IOServiceInterface.
 */
using System;
using System.Collections;
using System.Threading;
using System.IO;
using System.Diagnostics;

namespace Lanrarex.Ixvario.PDBServer.ServiceInterface
{
    public partial class GuiServiceInterface : MarshalByRefObject, ComInterfaces.IGuiServiceInterface
    {
        #region IGuiServiceInterface Members

        /// <summary>
        /// Wraps the new reference in a Result together with the login stored under "login" in the
        /// current remoting session. A session that never stored a login gives the helper a Result
        /// with no usable login.
        /// </summary>
        public BusinessEntities.Result updateReference(BusinessEntities.Reference newReference)
        {
            BusinessEntities.Result result = new BusinessEntities.Result(
                (BusinessEntities.ClientLogin)Belikov.GenuineChannels.GenuineUtility.CurrentSession["login"],
                newReference);

            // The helper's returned Result replaces the local one, so the client sees whatever
            // object the helper chose to return, not necessarily the wrapper built above.
            result = BusinessComponents.GuiHelperComponent.Instance.updateReference(result);
            return result;
        }
        public BusinessEntities.Result getLanrarexSys()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getLanrarexSys();
        }
        /// <summary>
        /// Unlike updateReference, no session login is attached here; the Result carries only the
        /// new system record.
        /// </summary>
        public BusinessEntities.Result updateLanrarexSys(BusinessEntities.LanrarexSys newLanrarexSys)
        {
            BusinessEntities.Result result = new BusinessEntities.Result(
                newLanrarexSys);

            result = BusinessComponents.GuiHelperComponent.Instance.updateLanrarexSys(result);
            return result;
        }
        public BusinessEntities.Result getServerVersionInfo()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getServerVersionInfo();
        }

        /// <summary>
        /// ManualController returns null when it has no manual operation for scaleNo. That case
        /// becomes a failed Result with PARAMETER_INVALID rather than a null payload reported as
        /// success.
        /// </summary>
        public BusinessEntities.Result getManualOperation(int scaleNo)
        {
            BusinessEntities.Result result = new BusinessEntities.Result();

            BusinessEntities.ManualOperation manualOperation =
                BusinessWorkflows.ManualController.Instance.getManualOperation(scaleNo);

            if (manualOperation != null)
            {
                result.setResult(true, manualOperation);
            }
            else
            {
                result.setResult(false, null);
                result.ErrorCode = BusinessEntities.ERROR_CODE.PARAMETER_INVALID;
            }

            return result;
        }
        /// <summary>
        /// Takes the login from the current session. The helper is told about the change only when
        /// the controller's Result has Succeed set, so a rejected change is never forwarded.
        /// </summary>
        public BusinessEntities.Result updateManualOperation(BusinessEntities.ManualOperation manualOperation,
            BusinessEntities.MANUAL_OPERATION_CHANGED changed)
        {
            // Both overloads write the same console line, so console output cannot tell which
            // overload ran.
            Console.WriteLine("updateManualOperation on server");
            BusinessEntities.Result result = BusinessWorkflows.ManualController.Instance.updateManualOperation(
                (BusinessEntities.ClientLogin)Belikov.GenuineChannels.GenuineUtility.CurrentSession["login"],
                manualOperation,
                changed);

            if (result.Succeed)
            {
                BusinessComponents.GuiHelperComponent.Instance.updateManualOperation(result);
            }
            return result;
        }

        /// <summary>
        /// Same flow as the overload above, but the caller supplies the login explicitly instead of
        /// relying on the remoting session.
        /// </summary>
        public BusinessEntities.Result updateManualOperation(BusinessEntities.ClientLogin clientLogin, 
            BusinessEntities.ManualOperation manualOperation,
            BusinessEntities.MANUAL_OPERATION_CHANGED changed)
        {
            Console.WriteLine("updateManualOperation on server");
            BusinessEntities.Result result = BusinessWorkflows.ManualController.Instance.updateManualOperation(
                clientLogin, manualOperation, changed);

            if (result.Succeed)
            {
                BusinessComponents.GuiHelperComponent.Instance.updateManualOperation(result);
            }
            return result;
        }

        #endregion

        public BusinessEntities.Result getPDBSummary()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getPDBSummary();
        }

        /// <summary>
        /// The call is logged with this machine's process-controller id before delegating.
        /// ThisMachine must already be set, otherwise reading Id throws before the date is saved.
        /// </summary>
        public bool FDB_SaveLastRetreivalDate(DateTime time)
        {
            BusinessComponents.LogToFile.Instance.logALineToFile("FarmDatabase calls FDB_SaveLastRetreivalDate on PCID: " + BusinessEntities.ProcessControllerHolder.Instance.ThisMachine.Id, true);
            return BusinessComponents.GuiHelperComponent.Instance.FDB_SaveLastRetreivalDate(time);
        }

        /// <summary>
        /// Same log-then-delegate pattern as FDB_SaveLastRetreivalDate. The date range reaches the
        /// helper unchecked, so any ordering or validity rules for fromDate and toDate live there.
        /// </summary>
        public BusinessEntities.FDBContainer FDB_GetAllFDBObjects(DateTime fromDate, DateTime toDate)
        {
            BusinessComponents.LogToFile.Instance.logALineToFile("FarmDatabase calls FDB_GetAllFDBObjects on PCID: " + BusinessEntities.ProcessControllerHolder.Instance.ThisMachine.Id, true);
            return BusinessComponents.GuiHelperComponent.Instance.FDB_GetAllFDBObjects(fromDate, toDate);
        }

        public BusinessEntities.Result getContentOfScalesAndPipes()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getContentOfScalesAndPipes();
        }

        /// <summary>
        /// The container selector is passed through as is; which scale it picks is decided by the
        /// helper.
        /// </summary>
        public BusinessEntities.Result getDFContentOfScale(BusinessEntities.SCALE_CONTAINER container)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getDFContentOfScale(container);
        }



        public BusinessEntities.Result getAllLogorderContentBatches()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getAllLogorderContentBatches();
        }

        public BusinessEntities.Result getDualPipeSettings()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getDualPipeSettings();
        }

        /// <summary>
        /// The client sends a whole Result as the envelope for the new settings, and the helper
        /// unpacks it; nothing is inspected here.
        /// </summary>
        public BusinessEntities.Result updateDualPipeSettings(BusinessEntities.Result inResult)
        {
            return BusinessComponents.GuiHelperComponent.Instance.updateDualPipeSettings(inResult);
        }

        /// <summary>
        /// The expected-consumption and critical-stock getters return typed list objects directly
        /// rather than a Result, so failures surface however the helper reports them in those
        /// lists.
        /// </summary>
        public BusinessEntities.ExpectedConsumptionOfCompList_Adv getExpectedConsumptionOfComp()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getExpectedConsumptionOfComp();
        }

        public BusinessEntities.ExpectedConsumptionOfMixList_Adv getExpectedConsumptionOfMix()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getExpectedConsumptionOfMix();
        }

        public BusinessEntities.ExpectedCriticalStockOfCompList_Adv getExpectedCriticalStockOfComp()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getExpectedCriticalStockOfComp();
        }

        public BusinessEntities.ExpectedCriticalStockOfMixList_Adv getExpectedCriticalStockOfMix()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getExpectedCriticalStockOfMix();
        }

        /// <summary>
        /// Public name getTaskScheduler maps to the helper's getTaskSchedule; the update pair maps
        /// the same way.
        /// </summary>
        public BusinessEntities.Result getTaskScheduler()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getTaskSchedule();
        }
        public BusinessEntities.Result updateTaskScheduler(BusinessEntities.Result inResult)
        {
            return BusinessComponents.GuiHelperComponent.Instance.updateTaskSchedule(inResult);
        }

        //Sections
        public BusinessEntities.Result getSectionValues()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getSectionValues();
        }
        //Scale
        public BusinessEntities.Result getScaleValues()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getScaleValues();
        }
        //MixSilo
        public BusinessEntities.Result updateMixsilo(BusinessEntities.Result inResult)
        {
            return BusinessComponents.GuiHelperComponent.Instance.updateMixsilo(inResult);
        }

        public BusinessEntities.Result getMixsilo(int mixsiloId)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getMixsilo(mixsiloId);
        }

        public BusinessEntities.Result getALLMixsilo()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getAllMixsilo();
        }
        //MixPlantOutlet
        public BusinessEntities.Result getAllMPOutlets()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getAllMPOutlets();
        }
        public BusinessEntities.Result updateMPOutlet(BusinessEntities.Result result)
        {
            return BusinessComponents.GuiHelperComponent.Instance.updateMPOutlet(result);
        }
        public BusinessEntities.Result getMPOutlet(int outletId)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getMPOutlet(outletId);
        }
        //SectionSilo
        public BusinessEntities.Result getAllSectionSilos()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getAllSectionSilos();
        }
        public BusinessEntities.Result updateSectionSilo(BusinessEntities.Result result)
        {
            return BusinessComponents.GuiHelperComponent.Instance.updateSectionSilo(result);
        }
        public BusinessEntities.Result getSectionSilo(int sectionSiloId)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getSectionSilo(sectionSiloId);
        }

        /// <summary>
        /// Logs the caller's process-controller id, then builds an unread soft alarm with id 0 and
        /// two timestamps, one from Clock and one from ProgramClock. The alarm is passed to
        /// AlarmController.
        /// </summary>
        public void createSoftAlarm(BusinessEntities.SOFT_ALARM_CODE softAlarmCode, string string1, int int1, int int2, int int3)
        {
            BusinessComponents.LogToFile.Instance.logALineToFile("Create soft alarm called on pcid : " + BusinessEntities.ProcessControllerHolder.Instance.ThisMachine.Id,true);
            BusinessEntities.SoftAlarm softAlarm = new BusinessEntities.SoftAlarm(
                0, 
                softAlarmCode,
                BusinessEntities.SOFT_ALARM_STATUS.UNREAD,
                BusinessWorkflows.Clock.Instance.getTime(),
                BusinessWorkflows.ProgramClock.Instance.getTime());
            // The three integers and the string are generic payload slots filled after
            // construction. Their meaning depends on softAlarmCode, so callers must follow that
            // alarm code's convention.
            softAlarm.Int1 = int1;
            softAlarm.Int2 = int2;
            softAlarm.Int3 = int3;
            softAlarm.String1 = string1;
            BusinessWorkflows.AlarmController.Instance.systemSoftAlarm(softAlarm);
        }

        /// <summary>
        /// Only forwards the name; no Result is returned, so the client gets no success or failure
        /// signal.
        /// </summary>
        public void savePCIdName(string pcIdName)
        {
            BusinessComponents.GuiHelperComponent.Instance.savePCIdName(pcIdName);
        }

        /// <summary>
        /// Restores the database only when this server runs in MASTER mode, by launching
        /// RestoreDatabase.exe with built arguments and then shutting this process down. Non-master
        /// servers get CONTROLLER_OVERRULED, and any exception is logged and answered with a fresh
        /// default Result.
        /// </summary>
        public BusinessEntities.Result restoreDatabase(string restoreFromDatabasePath)
        {
            BusinessEntities.Result result = null;
            try
            {
                // Prefers the UNC form of the source path so the separate restore process can
                // resolve it. An empty result after Trim means no conversion, and the original
                // path is kept. A null from GetUNCPath makes Trim throw, which lands in the catch
                // block.
                string uncPath = BusinessEntities.PathConversions.GetUNCPath(restoreFromDatabasePath).Trim();
                if (uncPath != "")
                {
                    restoreFromDatabasePath = uncPath;
                }

                result = new BusinessEntities.Result();
                // Only the master may restore; every other mode falls to the CONTROLLER_OVERRULED
                // branch without starting anything.
                if(BusinessWorkflows.OperationModeHandler.Instance.OperationMode == BusinessEntities.OperationMode.MASTER)
                {
                    // Both paths are quoted so spaces survive command-line parsing. For example, a
                    // source of C:\Backup\ becomes -sdbd:"C:\Backup\\", because quoteArgument
                    // doubles the trailing backslash.
                    string args = "-sdbd:" + quoteArgument(restoreFromDatabasePath);
                    // The target is Ixvario.GDB in the process's current working directory, which
                    // is not necessarily the folder holding the executable.
                    args += " -rdbp:" + quoteArgument(Directory.GetCurrentDirectory() + "\\Ixvario.GDB");

                    // The restore program is told whether IO simulation is active, as the literal
                    // true or false.
                    bool useSim = BusinessWorkflows.ExecuteIOMsg.Instance.UseSim;
                    if (useSim)
                    {
                        args += " -rfnas:true";
                    }
                    else
                    {
                        args += " -rfnas:false";
                    }

                    // Only the four listed log levels add a -rfnlm argument. Any other value
                    // leaves it out, and the restore program then gets no log-level argument.
                    BusinessEntities.EXTENDED_LOG_MODE actCommLogMode = BusinessComponents.LogToFile.Instance.getLogMode();
                    switch (actCommLogMode)
                    {
                        case BusinessEntities.EXTENDED_LOG_MODE.LEVEL_NONE:
                            args += " -rfnlm:none";
                            break;
                        case BusinessEntities.EXTENDED_LOG_MODE.LEVEL_LOW:
                            args += " -rfnlm:low";
                            break;
                        case BusinessEntities.EXTENDED_LOG_MODE.LEVEL_NORMAL:
                            args += " -rfnlm:normal";
                            break;
                        case BusinessEntities.EXTENDED_LOG_MODE.LEVEL_HIGH:
                            args += " -rfnlm:high";
                            break;
                    }

                    // The restore process is started but not awaited. If Process.Start throws, for
                    // example because the executable is not found, control jumps to catch and the
                    // exit thread below is never started, so the server keeps running.
                    Process.Start("RestoreDatabase.exe", args);

                    // Exiting on a separate thread lets this remote call return its Result to the
                    // client before exitIxvarioNetServer sleeps 500 ms and ends the process.
                    Thread exitIxvarioNetServerThread = new Thread(this.exitIxvarioNetServer);
                    exitIxvarioNetServerThread.Start();

                    // Success carries a bare object as payload; it holds no information about the
                    // restore outcome, which is only known to the external program.
                    result.setResult(true, new object());
                    return result;
                }
                else
                {
                    result.ErrorCode = BusinessEntities.ERROR_CODE.CONTROLLER_OVERRULED;
                    return result;
                }
            }
            catch (Exception e)
            {
                // Message and stack trace go to the log file. The returned Result is freshly
                // constructed with no error code set, so the client cannot tell which step failed.
                BusinessComponents.LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                return new BusinessEntities.Result();
            }
        }

        /// <summary>
        /// Builds one quoted command-line argument. It strips every double quote, then doubles
        /// trailing backslashes so the closing quote is not read as escaped under the usual Windows
        /// argument-parsing rules. A null value yields an empty quoted string.
        /// </summary>
        private static string quoteArgument(string value)
        {
            string cleaned = (value ?? "").Replace("\"", "");
            // Counts trailing backslashes by comparing lengths. For D:\db\ the trimmed form D:\db
            // has length 5 against 6, so one extra backslash is appended.
            int trailingBackslashes = cleaned.Length - cleaned.TrimEnd('\\').Length;
            cleaned += new string('\\', trailingBackslashes);
            return "\"" + cleaned + "\"";
        }

        /// <summary>
        /// Sleeps 500 ms so the pending remote reply can be sent, then terminates the whole process
        /// with exit code 0, ending every session served by it. A failure of Exit is only logged.
        /// </summary>
        private void exitIxvarioNetServer()
        {
            try
            {
                Thread.Sleep(500);
                Environment.Exit(0);
            }
            catch (Exception e)
            {
                BusinessComponents.LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
            }
        }

        /// <summary>
        /// Feed hopper and delivery plant updates take Result envelopes and are passed through
        /// unchanged.
        /// </summary>
        public BusinessEntities.Result updateFeedHopper(BusinessEntities.Result result)
        {
            return BusinessComponents.GuiHelperComponent.Instance.updateFeedHopper(result);
        }

        public BusinessEntities.Result updateDeliveryPlantOutlet(BusinessEntities.Result result)
        {
            return BusinessComponents.GuiHelperComponent.Instance.updateDeliveryPlantOutlet(result);
        }

        public BusinessEntities.Result updateDeliveryPlant(BusinessEntities.Result result)
        {
            return BusinessComponents.GuiHelperComponent.Instance.updateDeliveryPlant(result);
        }

        /// <summary>
        /// The plant id, level id and disc count are forwarded unchecked; the helper must handle
        /// zero, negative or oversized removals.
        /// </summary>
        public BusinessEntities.Result shortenPowerline(int deliveryplantId, int deliveryplantLevelId, int discsRemovedFromPowerline)
        {
            return BusinessComponents.GuiHelperComponent.Instance.shortenPowerline(deliveryplantId, deliveryplantLevelId, discsRemovedFromPowerline);
        }

        #region Vector
        /// <summary>
        /// In this region every call is a direct pass-through. Center and room are bytes, so
        /// callers are limited to 0–255 before the helper applies its own limits.
        /// </summary>
        public BusinessEntities.Result getAnimalTableList(byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getAnimalTableList(center);
        }

        public BusinessEntities.Result getTemperatureCurveList(byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getTemperatureCurveList(center, room);
        }

        public BusinessEntities.Result getHumidityCurveList(byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getHumidityCurveList(center, room);
        }

        public BusinessEntities.Result getMinimumVentList(byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getMinimumVentList(center, room);
        }

        public BusinessEntities.Result getSprinklingList(byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getSprinklingList(center, room);
        }

        public BusinessEntities.Result getCoolingList(byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getCoolingList(center, room);
        }

        /// <summary>
        /// The second argument here is named roomCount, while its neighbours take a single room
        /// number. It is forwarded in the same position, so callers must pass a count, not a room.
        /// </summary>
        public BusinessEntities.Result getPressureList(byte center, byte roomCount)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getPressureList(center, roomCount);
        }

        public BusinessEntities.Result getExtraSystemList(byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getExtraSystemList(center, room);
        }

        public BusinessEntities.Result getRoomViewList(byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getRoomViewList(center);
        }

        public BusinessEntities.Result getCenterSetup(byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getCenterSetup(center);
        }

        public BusinessEntities.Result getIOList(byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getIOList(center);
        }

        public BusinessEntities.Result getAOList(byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getAOList(center, room);
        }

        public BusinessEntities.Result getAlarmSettingsList(byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getAlarmSettingsList(center);
        }

        public BusinessEntities.Result getSystemParametersList(byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getSystemParametersList(center);
        }

        public BusinessEntities.Result getCombinationList(byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getCombinationList(center, room);
        }

        public BusinessEntities.Result getLevelList(byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getLevelList(center, room);
        }

        public BusinessEntities.Result getServiceList(byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getServiceList(center);
        }

        public BusinessEntities.Result getHistoryTemperatureList(byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getHistoryTemperatureList(center);
        }

        public BusinessEntities.Result getHistoryHumidityList(byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getHistoryHumidityList(center);
        }

        public BusinessEntities.Result getHistoryAlarmEventList(byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getHistoryAlarmEventList(center);
        }

        public BusinessEntities.Result getCenterVersion(byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getCenterVersion(center);
        }

        public BusinessEntities.Result getSystemSettings()
        {
            return BusinessComponents.GuiHelperComponent.Instance.getSystemSettings();
        }

        public BusinessEntities.Result getClimateList(byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getClimateList(center, room);
        }

        public BusinessEntities.Result getControlModeList(byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getControlModeList(center, room);
        }

        public BusinessEntities.Result getViewControlModeList(byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.getViewControlModeList(center);
        }

        /// <summary>
        /// resetAlarm acts on one center and room through the helper, and its Result comes back
        /// unchanged.
        /// </summary>
        public BusinessEntities.Result resetAlarm(byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.resetAlarm(center, room);
        }

        /// <summary>
        /// The animal table arrives as an untyped ArrayList. Element types are not checked here, so
        /// a wrong element type only fails inside the helper; the same holds for setAlarmSettings
        /// and setSystemParameters.
        /// </summary>
        public BusinessEntities.Result setAnimalTable(System.Collections.ArrayList list, byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setAnimalTable(list, center);
        }

        public BusinessEntities.Result setTemperatureCurve(BusinessEntities.V_TemperatureCurveList_Adv list, byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setTemperatureCurve(list, center, room);
        }

        public BusinessEntities.Result setHumidityCurve(BusinessEntities.V_HumidityCurveList_Adv list, byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setHumidityCurve(list, center, room);
        }

        public BusinessEntities.Result setMiniumVent(BusinessEntities.V_MinimumVentList_Adv list, byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setMiniumVent(list, center, room);
        }

        public BusinessEntities.Result setSprinkling(BusinessEntities.V_SprinklingList_Adv list, byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setSprinkling(list, center, room);
        }

        public BusinessEntities.Result setCooling(BusinessEntities.V_CoolingList_Adv list, byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setCooling(list, center, room);
        }

        /// <summary>
        /// Pressure and IO settings take only a center, with no room, matching their getters
        /// getPressureList and getIOList.
        /// </summary>
        public BusinessEntities.Result setPressureList(BusinessEntities.V_PressureList_Adv list, byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setPressureList(list, center);
        }

        public BusinessEntities.Result setExtraSystem(BusinessEntities.V_ExtraSystemList_Adv list, byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setExtraSystem(list, center, room);
        }

        public BusinessEntities.Result setCenterSetup(BusinessEntities.V_CenterSetup v_CenterSetup, byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setCenterSetup(v_CenterSetup, center);
        }

        public BusinessEntities.Result setIO(BusinessEntities.V_IOList_Adv list, byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setIO(list, center);
        }

        public BusinessEntities.Result setAO(BusinessEntities.V_AOList_Adv list, byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setAO(list, center, room);
        }

        public BusinessEntities.Result setAlarmSettings(System.Collections.ArrayList list, byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setAlarmSettings(list, center);
        }

        public BusinessEntities.Result setSystemParameters(System.Collections.ArrayList list, byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setSystemParameters(list, center);
        }

        public BusinessEntities.Result setCombination(BusinessEntities.V_CombinationList_Adv list, byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setCombination(list, center, room);
        }

        public BusinessEntities.Result setLevel(BusinessEntities.V_LevelList_Adv list, byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setLevel(list, center, room);
        }

        /// <summary>
        /// setClimate takes no room although getClimateList does, so the list itself must identify
        /// rooms.
        /// </summary>
        public BusinessEntities.Result setClimate(BusinessEntities.V_ClimateList_Adv list, byte center)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setClimate(list, center);
        }

        public BusinessEntities.Result setControlMode(BusinessEntities.V_ControlModeList_Adv list, byte center, byte room)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setControlMode(list, center, room);
        }

        /// <summary>
        /// The third argument is named exhaust, not room, and is passed in the same slot.
        /// </summary>
        public BusinessEntities.Result setViewControlMode(BusinessEntities.V_ViewControlModeList_Adv list, byte center, byte exhaust)
        {
            return BusinessComponents.GuiHelperComponent.Instance.setViewControlMode(list, center, exhaust);
        }
        #endregion

        #region Cnc
        /// <summary>
        /// The parameter array is forwarded as is; how it fills the SMS text is decided by the
        /// helper.
        /// </summary>
        public BusinessEntities.Result sendSms(BusinessEntities.SmsText smsText, string[] listOfParams)
        {
            return BusinessComponents.GuiHelperComponent.Instance.sendSms(smsText, listOfParams);
        }

        #endregion

        #region IO
        /// <summary>
        /// Builds a one-item IO message shaped like a digital-input confirmation sent from a
        /// module. It is fed straight into IOServiceInterface.logicalUnitChanged, so the new state
        /// enters the normal input path without any module sending it.
        /// </summary>
        public void SimSetDigitalInState(int moduleId, int physicalId, int state)
        {
            BusinessEntities.IOMsg msg = new BusinessEntities.IOMsg();
            // Each message gets a fresh id from UniqueIdCreater, so repeated calls with the same
            // state are still separate messages.
            msg.Id = BusinessComponents.UniqueIdCreater.Instance.getUniqueId();

            BusinessEntities.IODataMessage dataItem = new BusinessEntities.IODataMessage();
            dataItem.IoMessageType = BusinessEntities.IO_MESSAGE_TYPE.MODULE_TO_PLC_SEND_DI_CONFIRMATION;
            dataItem.ExitType = BusinessEntities.PHYSICIO_EXIT_TYPE.DIGITAL_INPUT;
            // moduleId becomes the message node and physicalId picks the input on that module;
            // neither is checked against the configured IO here.
            dataItem.Node = moduleId;
            dataItem.PhysicalId = physicalId;
            dataItem.TheValue = state;
            msg.addDataMessage(dataItem);

            IOServiceInterface.Instance.logicalUnitChanged(msg);
        }

        /// <summary>
        /// Same construction as SimSetDigitalInState, but typed as an analog-input confirmation.
        /// The integer state is used directly as the analog value.
        /// </summary>
        public void SimSetAnalogInState(int moduleId, int physicalId, int state)
        {
            BusinessEntities.IOMsg msg = new BusinessEntities.IOMsg();
            msg.Id = BusinessComponents.UniqueIdCreater.Instance.getUniqueId();

            BusinessEntities.IODataMessage dataItem = new BusinessEntities.IODataMessage();
            dataItem.IoMessageType = BusinessEntities.IO_MESSAGE_TYPE.MODULE_TO_PLC_SEND_AI_CONFIRMATION;
            dataItem.ExitType = BusinessEntities.PHYSICIO_EXIT_TYPE.ANALOG_INPUT;
            dataItem.Node = moduleId;
            dataItem.PhysicalId = physicalId;
            dataItem.TheValue = state;
            msg.addDataMessage(dataItem);

            // Like the digital case, the message is handed over synchronously, and any work
            // logicalUnitChanged does runs on the caller's thread.
            IOServiceInterface.Instance.logicalUnitChanged(msg);
        }
        #endregion
    }
}

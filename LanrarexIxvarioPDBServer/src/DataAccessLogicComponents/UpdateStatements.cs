/*
 * Builds and runs the update commands for settings, logs, orders, mixsilos, silos, sections, pens,
 * command processes, dry-feed equipment and program lines. Each builder passes
 * StatementHelper.update a table, a comma-separated list of set columns, the key column or
 * columns, and the values in the same order with the key values last. An empty key string means no
 * key values follow. Public methods run one command, or collect several in an ArrayList and pass
 * them to StatementHelper.run in one call. Combined writes answer with StatementHelper.related,
 * which names each object for the caller. Many program line types share the programline table
 * through updateProgramLine, which puts the common columns in front of each type's own.
 */
using System;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    /// <summary>
    /// Writes changed entities. Each public operation runs its commands as one transaction
    /// (Connection.updateTransaction_Command) and returns the entity, or for combined operations
    /// one RelatedTable per stored object, named as the calling holder dispatches on.
    /// </summary>
    public partial class UpdateStatements
    {
        #region Command builders

        internal static FbCommand systemSettingsUpdate(SystemSettings s)
        {
            // Only the three value columns are written, and the row is chosen by id.
            return StatementHelper.update("systemsettings", "value1, longvalue, doublevalue", "id", s.Value1, s.LongValue, s.DoubleValue, s.Id);
        }

        internal static FbCommand logOrderUpdate(LogOrder o)
        {
            // There are thirty-five set columns, matched by position to the properties after them,
            // with o.Id last as the key. The twelve Ana_v values sit between orderedamount and
            // status in both lists.
            return StatementHelper.update("logorder", "retaf, datotid, pcidclient, pcid, scaleidclient, scaleid, ifcomponentid, ifmixesid, orderedamount, " +
                "ana_v_1, ana_v_2, ana_v_3, ana_v_4, ana_v_5, ana_v_6, ana_v_7, ana_v_8, ana_v_9, ana_v_10, ana_v_11, ana_v_12, status, siloid, priority, " +
                "mixid, mixname, deliveryplantid, mixtureid, mixsiloid1, mixsiloid2, percentofmixsilo1, percentofmixsilo2, ordertype, receiverid, amount", "id",
                o.RetAf, o.DatoTid, o.PcIdClient, o.PcId, o.ScaleIdClient, o.ScaleId, o.IfComponentId, o.IfMixesId, o.OrderedAmount,
                o.Ana_v_1, o.Ana_v_2, o.Ana_v_3, o.Ana_v_4, o.Ana_v_5, o.Ana_v_6, o.Ana_v_7, o.Ana_v_8, o.Ana_v_9, o.Ana_v_10, o.Ana_v_11, o.Ana_v_12,
                o.Status, o.SiloId, o.Priority, o.MixId, o.MixName, o.DeliveryPlantId, o.MixtureId, o.MixSiloId1, o.MixSiloId2,
                o.PercentOfMixSilo1, o.PercentOfMixSilo2, o.OrderType, o.ReceiverId, o.Amount, o.Id);
        }

        internal static FbCommand logBatchUpdate(LogBatch l)
        {
            // The key is tid, not id. l.Type goes into transactiontype and l.CalcFeedingAmount
            // into calcfeedamount, so the column names are not a guide to the property order;
            // position is.
            return StatementHelper.update("logbatch", "retaf, datotid, transactionno, transactiontype, status, actualamount, description, fk_logorder_tid, " +
                "fk_ifpen_id, fk_ifpen_tid, fk_scale_id, fk_ifsilo_id, fk_batch_id, fk_tobatch_id, calcfeedamount, batchpcid", "tid",
                l.RetAf, l.DatoTid, l.TransactionNo, l.Type, l.Status, l.ActualAmount, l.Description, l.FK_LogOrder_tID,
                l.FK_IfPen_ID, l.FK_IfPen_tID, l.FK_Scale_ID, l.FK_IfSilo_ID, l.FK_Batch_ID, l.FK_ToBatch_ID, l.CalcFeedingAmount, l.BatchPcid, l.Tid);
        }

        internal static FbCommand mixsiloUpdate(MP_Mixsilo m)
        {
            // The key is mixsiloid, and only the mixsilo table is touched. updateMixsilo and
            // regTransferToMixsilo pair this command with siloUpdate to write the silo row behind
            // the mixsilo.
            return StatementHelper.update("mixsilo", "outletid, percentofdailyquantity, mixtureid, multiphasemixtureid, numberoforderswaiting, " +
                "mixsilotopsensorpriority, mixsilomiddlesensorpriority, mixsilobottomsensorpriority, mixsilotopsensorcontentkg, mixsilomiddlesensorcontentkg, " +
                "mixsilobottomsensorcontentkg, orderamountkgtopsensor, orderamountkgmiddlesensor, orderamountkgbottomsensor, sectionid, penpcid", "mixsiloid",
                m.OutletId, m.PercentOfDailyQuantity, m.MixtureId, m.MultiphaseMixtureId, m.NumberOfOrdersWaiting,
                m.MixsiloTopSensorPriority, m.MixsiloMiddleSensorPriority, m.MixsiloBottomSensorPriority, m.MixsiloTopSensorContentKg, m.MixsiloMiddleSensorContentKg,
                m.MixsiloBottomSensorContentKg, m.OrderAmountKgTopSensor, m.OrderAmountKgMiddleSensor, m.OrderAmountKgBottomSensor, m.SectionId, m.PenPcid, m.MixsiloId);
        }

        /// <summary>
        /// The silo row behind a mixsilo (silo ids from 100 up, see loadAllMixsilos).
        /// </summary>
        internal static FbCommand siloUpdate(Silo s)
        {
            // The silo row keeps the mixsiloid that links it to its mixsilo, and the row is found
            // by s.Id. updateMixsilo passes an MP_Mixsilo here as well, so one object feeds both
            // rows.
            return StatementHelper.update("silo", "name, alarmlimit, maxlimit, actualcontentkg, totalconsumption, pcid, scaleid, dailyuseofcomponent, " +
                "usesincelastmidnightcalculation, intakeatpcid, intakeatscaleid, mixsiloid", "id",
                s.Name, s.AlarmLimit, s.MaxLimit, s.ActualContentKg, s.TotalConsumption, s.PcId, s.ScaleId, s.DailyUseOfComponent,
                s.UseSinceLastMidnightCalculation, s.IntakeAtPcId, s.IntakeAtScaleId, s.MixsiloId, s.Id);
        }

        internal static FbCommand sectionUpdate(Section s)
        {
            // The key is tid, not id. There are thirty-five set columns in all, and s.Day goes
            // into the days column.
            return StatementHelper.update("section", "name, sumamount, sumdrymatter, sumenergy1, sumenergy2, sumcost, minkg, maxkg, summationunit, pausetimebetweenpens, " +
                "sumwater, dailywater, color, sumrawprotein, sumphosphorus, actualtempmax, actualtempmaxad, actualtempnullad, tempbalancing, waterpulseperliter, " +
                "waterbalancing, currentwaterusage, outletid, sectionstatus, mixturesiloid, valvestatus, small, big, fixamount, days, weight, recipeid, curveid, " +
                "lighttime, distanceindiscstooverflowsensor", "tid",
                s.Name, s.SumAmount, s.SumDrymatter, s.SumEnergy1, s.SumEnergy2, s.SumCost, s.MinKg, s.MaxKg, s.SummationUnit, s.PauseTimeBetweenPens,
                s.SumWater, s.DailyWater, s.Color, s.SumRawProtein, s.SumPhosphorus, s.ActualTempMax, s.ActualTempMaxAd, s.ActualTempNullAd, s.TempBalancing, s.WaterPulsePerLiter,
                s.WaterBalancing, s.CurrentWaterUsage, s.OutletId, s.SectionStatus, s.MixtureSiloId, s.ValveStatus, s.Small, s.Big, s.FixAmount, s.Day, s.Weight, s.RecipeId, s.CurveId,
                s.LightTime, s.DistanceInDiscsToOverflowSensor, s.Tid);
        }

        internal static FbCommand penUpdate(Pen p)
        {
            // Overwrites the row with the pen's current Tid and leaves the history columns
            // (recstatus, prevtid, nexttid, OprAf, OprDatoTid, RetAf, RetDatoTid) alone.
            // penWriteCommands uses it for writes without log, and updateSectionPen uses it for
            // every pen.
            return StatementHelper.update("pen", "name, days, weight, noofsows, noofpigs, mixture, deviation, deviationdays, deviationpercent, distributionquantitykg, " +
                "percentofmaxdailyquantity, pendays, summation, fixedquantity, valvestatus, fk_feedingvalve_id, fk_section_id, fk_section_tid, fk_group_id, fk_curve_id, " +
                "multiphasemixture, prevgroupid", "tid",
                p.Name, p.Days, p.Weight, p.NoOfSows, p.NoOfPigs, p.Mixture, p.Deviation, p.DeviationDays, p.DeviationPercent, p.DistributionQuantityKg,
                p.PercentOfMaxDailyQuantity, p.PenDays, p.Summation, p.FixedQuantity, p.ValveStatus, p.FeedingValve_Id, p.Section_Id, p.Section_tID, p.Group_ID, p.Curve_ID,
                p.MultiphaseMixture, p.PrevGroupId, p.Tid);
        }

        internal static FbCommand commandProcessUpdate(CommandProcess c)
        {
            // The key is commandprocessid, and c.CommandProcessStartTime goes into starttime. If
            // TransferAmountKg is a double or decimal, Convert.ToInt32 rounds it to the nearest
            // whole number with halves going to the even one: 12.5 gives 12 and 13.5 gives 14. A
            // value outside the int range throws OverflowException before anything runs.
            return StatementHelper.update("commandprocess", "commandprocesstype, commandstate, createdbyprogramprocessid, createdbyprogramprocessstepno, " +
                "restartcommandprocessid, restartcommandstepno, actiontype, scaleid, mixsiloid, starttime, transferamount, mixid, mixid1, mixid2", "commandprocessid",
                c.CommandProcessType, c.CommandState, c.CreatedByProgramProcessId, c.CreatedByProgramProcessStepNo,
                c.RestartCommandProcessId, c.RestartCommandStepNo, c.ActionType, c.ScaleId, c.MixsiloId, c.CommandProcessStartTime,
                Convert.ToInt32(c.TransferAmountKg), c.MixId, c.MixId1, c.MixId2, c.CommandProcessId);
        }

        internal static FbCommand commandStepUpdate(CommandStep c)
        {
            // The key is the pair commandprocessid and commandstepno, so the values end with the
            // process id and then the step number. The generic slots follow the column list's own
            // order, where int6 and int7 come after long3 and long4 comes last.
            return StatementHelper.update("commandstep", "commandtype, commandstate, restartcondition, int1, int2, int3, int4, int5, executeatcondition, " +
                "long1, long2, long3, int6, int7, long4", "commandprocessid, commandstepno",
                c.CommandType, c.CommandState, c.RestartCondition, c.Int1, c.Int2, c.Int3, c.Int4, c.Int5, c.ExecuteAtCondition,
                c.Long1, c.Long2, c.Long3, c.Int6, c.Int7, c.Long4, c.CommandProcessId, c.CommandStepNo);
        }

        #endregion

        #region Settings and plant

        public SystemSettings updateSystemSettings(SystemSettings newSystemSettings)
        {
            StatementHelper.run(systemSettingsUpdate(newSystemSettings));
            return newSystemSettings;
        }

        public LanrarexSys updateLanrarexSys(LanrarexSys s)
        {
            // The table is named triconsys. No key column is given, so DbRevision is the last
            // value and no key value follows it.
            StatementHelper.run(StatementHelper.update("triconsys", "guidebug, dbbackuppathauto, dbbackuppathmanual, dbbackupatmidnight, dbnumberofdaytostorebackup, " +
                "dbbackupmultifilesmanual, dbbackupmultifilesauto, dblastbackupauto, dblastbackupmanual, dbmajorversion, dbminorversion, dbbuildnumber, dbrevision", "",
                s.GuiDebug, s.DbBackupPathAuto, s.DbBackupPathManual, s.DbBackupAtMidnight, s.DbNumberOfDayToStoreBackup,
                s.DBBackupMultiFilesManual, s.DBBackupMultiFilesAuto, s.DbLastBackupAuto, s.DbLastBackupManual, s.DbMajorVersion, s.DbMinorVersion, s.DbBuildNumber, s.DbRevision));
            return s;
        }

        public PlantDefinition updatePlantDefinition(PlantDefinition newDefinition)
        {
            // The statement comes from UpdateSQL_Generator; this method only runs it.
            StatementHelper.run(UpdateSQL_Generator.Instance._updatePlantDefinition(newDefinition));
            return newDefinition;
        }

        public PlantDefinitionSetting updatePlantDefinitionSetting(PlantDefinitionSetting newDefinition)
        {
            StatementHelper.run(UpdateSQL_Generator.Instance._updatePlantDefinitionSetting(newDefinition));
            return newDefinition;
        }

        public FarmList updateFarmList(FarmList f)
        {
            // The key is id, and the eleven contact and connection columns are written in the
            // listed order.
            StatementHelper.run(StatementHelper.update("farmlist", "name, addr, zip, city, tlf, fax, seno, chrno, giro, farmdbport, farmdbip", "id",
                f.Name, f.Addr, f.Zip, f.City, f.Tlf, f.Fax, f.SeNo, f.ChrNo, f.Giro, f.FarmDbPort, f.FarmDbIp, f.Id));
            return f;
        }

        public SMSGateWay updateSMSGateWay(SMSGateWay s)
        {
            // Only the phone number is written, and the row is found by tid.
            StatementHelper.run(StatementHelper.update("smsgateway", "phonenum", "tid", s.PhoneNum, s.Tid));
            return s;
        }

        public RemoteScale updateRemoteScale(RemoteScale r)
        {
            // The key is id. pipeid and localscaleid are written as plain columns beside the
            // remote scale's settings.
            StatementHelper.run(StatementHelper.update("remotescale", "name, scaleid, pcid, hoseairtime, hosewatertime, drainvalveioid, pipeid, localscaleid, afterflowinkg", "id",
                r.Name, r.ScaleId, r.PcId, r.HoseAirTime, r.HoseWaterTime, r.DrainValveIOId, r.PipeId, r.LocalScaleId, r.AfterflowInKg, r.Id));
            return r;
        }

        public DualPipeSettings updateDualPipeSettings(DualPipeSettings newDualPipeSettings)
        {
            StatementHelper.run(UpdateSQL_Generator.Instance.updateDualPipeSettings(newDualPipeSettings));
            return newDualPipeSettings;
        }

        public ThrottleValveTablePoint updateThrottleValveTablePoint(ThrottleValveTablePoint t)
        {
            // One point of the throttle valve table: the flow rate and its valve value, found by
            // id.
            StatementHelper.run(StatementHelper.update("throttlevalvetablepoint", "flowrate, throttlevalve", "id", t.FlowRate, t.ThrottleValve, t.Id));
            return t;
        }

        /// <summary>
        /// With no key column given, id is written like every other column, which is how a new
        /// alarm replaces the stored one.
        /// </summary>
        public HardAlarm updateHardAlarm(HardAlarm h)
        {
            // The table holds the one hard alarm (AlarmHolder): a new alarm replaces its row.
            StatementHelper.run(StatementHelper.update("hardalarm", "id, alarmtype, alarmdescription, scaleid, alarmstatus, programtime, actualtime, isactive, " +
                "int1, int2, int3, double1, double2, double3, hardalarmno, string1, string2, string3", "",
                h.Id, h.AlarmType, h.AlarmDescription, h.ScaleId, h.AlarmStatus, h.ProgramTime, h.ActualTime, h.IsActive,
                h.Int1, h.Int2, h.Int3, h.Double1, h.Double2, h.Double3, h.HardAlarmNo, h.String1, h.String2, h.String3));
            return h;
        }

        public BackgroundRefillParams updateBackGroundRefillParams(BackgroundRefillParams b)
        {
            // b.Time goes into the timeaday column, and the row is found by id.
            StatementHelper.run(StatementHelper.update("backgroundrefillparams", "timeaday, sectionfrom, sectionto, maxtime, backgroundrefilltype", "id",
                b.Time, b.SectionFrom, b.SectionTo, b.MaxTime, b.BackgroundRefillType, b.Id));
            return b;
        }

        internal static FbCommand referenceUpdate(Reference r)
        {
            // The key is referenceno, and only the name and status change.
            return StatementHelper.update("reference", "name, status", "referenceno", r.Name, r.Status, r.ReferenceNo);
        }

        public Reference updateReference(Reference r)
        {
            StatementHelper.run(referenceUpdate(r));
            return r;
        }

        public ArrayList updateReference_PersistentProgramLineState(Reference r, PersistentProgramLineState state)
        {
            // Both commands go in one run call, so the reference and the line state change
            // together or not at all.
            StatementHelper.run(referenceUpdate(r), UpdateSQL_Generator.Instance._updatePersistentProgramLineState(state));
            return StatementHelper.related("Reference", r, "PersistentProgramLineState", state);
        }

        #endregion

        #region Persistent states

        public PersistentProgramLineState updatePersistentProgramLineState(PersistentProgramLineState state)
        {
            StatementHelper.run(UpdateSQL_Generator.Instance._updatePersistentProgramLineState(state));
            return state;
        }

        internal static FbCommand interpreterStateUpdate(PersistentProgramInterpreterState s)
        {
            // There is no key column, so the value list stops at ParallelActivatedOuts.
            return StatementHelper.update("persistentinterpreterstate", "returnprogramprocessnumber, returnprogramprocessstepnumber, state, activeprogramprocessnumber, " +
                "activeprogramlinenumber, programprocessexecutingstopped, returnset, parallelactivatedouts", "",
                s.ReturnProgramProcessNumber, s.ReturnProgramProcessStepNumber, s.State, s.ActiveProgramProcessNumber,
                s.ActiveProgramLineNumber, s.ProgramProcessExecutingStopped, s.ReturnSet, s.ParallelActivatedOuts);
        }

        public PersistentProgramInterpreterState updatePersistentProgramInterpreterState(PersistentProgramInterpreterState s)
        {
            StatementHelper.run(interpreterStateUpdate(s));
            return s;
        }

        public ArrayList updatePersistentProgramInterpreterState_PersistentProgramLineState(PersistentProgramInterpreterState s, PersistentProgramLineState state)
        {
            // The result names here start in lower case ("persistentProgramInterpreterState",
            // "persistentProgramLineState"), unlike "PersistentProgramLineState" in the other
            // methods. Callers looking up entries from this method must use this spelling.
            StatementHelper.run(interpreterStateUpdate(s), UpdateSQL_Generator.Instance._updatePersistentProgramLineState(state));
            return StatementHelper.related("persistentProgramInterpreterState", s, "persistentProgramLineState", state);
        }

        public PersistentProgramClockState updatePersistentProgramClockState(PersistentProgramClockState s)
        {
            // There is no key column, so only the three clock values are passed.
            StatementHelper.run(StatementHelper.update("persistentprogramclockstate", "programclocktime, lastcheckedminut, runningprogram", "",
                s.ProgramClockTime, s.LastCheckedMinut, s.RunningProgram));
            return s;
        }

        public PersistentParallelOutActivated updatePersistentParallelOutActivated(PersistentParallelOutActivated p)
        {
            // The key is the pair programprocessnumber and stepnumber. Logicalout1 to Logicalout10
            // fill the ten logicalout columns in order.
            StatementHelper.run(StatementHelper.update("persistentparalleloutactivated", "activationmode, timeleft, tuplestate, logicalout1, logicalout2, logicalout3, " +
                "logicalout4, logicalout5, logicalout6, logicalout7, logicalout8, logicalout9, logicalout10", "programprocessnumber, stepnumber",
                p.ActivationMode, p.TimeLeft, p.TupleState, p.Logicalout1, p.Logicalout2, p.Logicalout3, p.Logicalout4, p.Logicalout5,
                p.Logicalout6, p.Logicalout7, p.Logicalout8, p.Logicalout9, p.Logicalout10, p.ProgramProcessNumber, p.StepNumber));
            return p;
        }

        #endregion

        #region Logs and orders

        public LogOrder updateLogOrder(LogOrder logOrder)
        {
            StatementHelper.run(logOrderUpdate(logOrder));
            return logOrder;
        }

        public LogBatch updateLogBatch(LogBatch logBatch)
        {
            // The key is tid, through logBatchUpdate.
            StatementHelper.run(logBatchUpdate(logBatch));
            return logBatch;
        }

        public CommandProcess updateCommandProcess(CommandProcess commandProcess)
        {
            // The process row is written first, then one update for each step in CommandStepHT,
            // all in one transaction. Each step is keyed by process id and step number, so the
            // hashtable's order of enumeration does not matter. An empty table writes the process
            // row alone.
            ArrayList commands = new ArrayList();
            commands.Add(commandProcessUpdate(commandProcess));
            foreach (CommandStep step in commandProcess.CommandStepHT.Values)
                commands.Add(commandStepUpdate(step));
            StatementHelper.run(commands);
            return commandProcess;
        }

        public CommandStep updateCommandStep(CommandStep commandStep)
        {
            StatementHelper.run(commandStepUpdate(commandStep));
            return commandStep;
        }

        #endregion

        #region Curves, mixes, sections

        public ArrayList updateCurve(Curve c, LogEvent logEvent)
        {
            ArrayList commands = new ArrayList();
            // The key is id. The _GUI columns and datotid are written like the rest.
            commands.Add(StatementHelper.update("curve", "name, regtype, quantityamount, use, feedingtype, startweight_gui, endweight_gui, dailyweight_gui, " +
                "daysbetweenpoints_gui, basiccurve_gui, datotid", "id",
                c.Name, c.RegType, c.QuantityAmount, c.Use, c.FeedingType, c.StartWeight_GUI, c.EndWeight_GUI, c.DailyWeight_GUI,
                c.DaysBetweenPoints_GUI, c.BasicCurve_GUI, c.DatoTid, c.Id));
            // Any non-null event is inserted through StatementHelper.logEventInsert, without the
            // DatoTid check that addLogEvent makes.
            if (logEvent != null)
                commands.Add(StatementHelper.logEventInsert(logEvent));
            StatementHelper.run(commands);
            // logEvent goes to related whether or not it was inserted, so a null event is still
            // passed under its name.
            return StatementHelper.related("Curve", c, "LogEvent", logEvent);
        }

        public ArrayList updateCurvePoint(CurvePoint p, LogEvent logEvent)
        {
            ArrayList commands = new ArrayList();
            // The key is id. fk_curve_id is among the written columns, so the point can be moved
            // to another curve here.
            commands.Add(StatementHelper.update("curvepoint", "pointno, mix1, mix2, mix3, mix4, dayno, weight, kgperday, percentmix1, fk_curve_id, " +
                "kgperdaypiglet, multiphasemixid, datotid", "id",
                p.PointNo, p.Mix1, p.Mix2, p.Mix3, p.Mix4, p.DayNo, p.Weight, p.KgPerDay, p.PercentMix1, p.FK_Curve_ID,
                p.KgPerDayPiglet, p.MultiphaseMixId, p.DatoTid, p.Id));
            if (logEvent != null)
                commands.Add(StatementHelper.logEventInsert(logEvent));
            StatementHelper.run(commands);
            return StatementHelper.related("CurvePoint", p, "LogEvent", logEvent);
        }

        public MixesConsistOf updateMixesConsistOf(MixesConsistOf mixesConsistOf)
        {
            // This overload runs the update alone and returns the object. The overload below adds
            // an optional event and returns the related list.
            StatementHelper.run(UpdateSQL_Generator.Instance._updateMixesConsistOf(mixesConsistOf));
            return mixesConsistOf;
        }

        public ArrayList updateMixesConsistOf(MixesConsistOf mixesConsistOf, LogEvent logEvent)
        {
            ArrayList commands = new ArrayList();
            commands.Add(UpdateSQL_Generator.Instance._updateMixesConsistOf(mixesConsistOf));
            if (logEvent != null)
                commands.Add(StatementHelper.logEventInsert(logEvent));
            StatementHelper.run(commands);
            return StatementHelper.related("MixesConsistOf", mixesConsistOf, "LogEvent", logEvent);
        }

        public ArrayList updateMixes_MixesConsistOf(Mixes mixes, ArrayList mixesConsistOfs, LogEvent logEvent)
        {
            ArrayList commands = new ArrayList();
            // The mixes row comes first, then each consist-of row, then the optional event, all in
            // one transaction. An empty mixesConsistOfs list writes only the mixes row and the
            // event.
            commands.Add(UpdateSQL_Generator.Instance._updateMixes(mixes));
            foreach (MixesConsistOf mixesConsistOf in mixesConsistOfs)
                commands.Add(UpdateSQL_Generator.Instance._updateMixesConsistOf(mixesConsistOf));
            if (logEvent != null)
                commands.Add(StatementHelper.logEventInsert(logEvent));
            StatementHelper.run(commands);
            return StatementHelper.related("Mixes", mixes, "MixesConsistOf", mixesConsistOfs, "LogEvent", logEvent);
        }

        public ArrayList updateComponentPerSection(ComponentPerSection c, LogEvent logEvent)
        {
            ArrayList commands = new ArrayList();
            // The key is id. The component and section links are written together with the amount.
            commands.Add(StatementHelper.update("componentpersection", "amount, fk_component_id, fk_section_id, datotid", "id",
                c.Amount, c.FK_Component_ID, c.FK_Section_ID, c.DatoTid, c.Id));
            if (logEvent != null)
                commands.Add(StatementHelper.logEventInsert(logEvent));
            StatementHelper.run(commands);
            return StatementHelper.related("ComponentPerSection", c, "LogEvent", logEvent);
        }

        /// <summary>
        /// Stores the section and its pens and writes the log event beside them.
        /// </summary>
        public ArrayList updateSectionPenWithLog(Section section, ArrayList pens, LogEvent logEvent)
        {
            return updateSectionPen(section, pens, logEvent);
        }

        /// <summary>
        /// Stores the section and its pens; no log event is written.
        /// </summary>
        public ArrayList updateSectionPenWithOutLog(Section section, ArrayList pens, LogEvent logEvent)
        {
            return updateSectionPen(section, pens, null);
        }

        private ArrayList updateSectionPen(Section section, ArrayList pens, LogEvent logEvent)
        {
            ArrayList commands = new ArrayList();
            // The section comes first, then each pen through penUpdate. That overwrites each pen
            // by Tid and adds no history rows, unlike updatePen with log.
            commands.Add(sectionUpdate(section));
            foreach (Pen pen in pens)
                commands.Add(penUpdate(pen));
            // Only updateSectionPenWithLog passes a non-null event, and the event goes last.
            if (logEvent != null)
                commands.Add(StatementHelper.logEventInsert(logEvent));
            StatementHelper.run(commands);
            // The pens list is returned under the single name "Pen".
            return StatementHelper.related("Section", section, "Pen", pens, "LogEvent", logEvent);
        }

        public SectionValues updateSectionValues(SectionValues v)
        {
            // The key is the pair sectionid and measuretime. v.Time supplies the measuretime key,
            // so a measurement is found by section and time.
            StatementHelper.run(StatementHelper.update("sectionvalues", "temperature, waterusage", "sectionid, measuretime", v.Temperature, v.WaterUsage, v.SectionId, v.Time));
            return v;
        }

        #endregion

        #region Dry feeding and mixsilos

        public DF_ActiveDelivery updateActiveDelivery(DF_ActiveDelivery d)
        {
            // The set columns come from ACTIVEDELIVERY_COLUMNS and the whole value list from
            // activeDeliveryValues. That list must match those columns in order and end with the
            // receiverid key value, like every other call here.
            StatementHelper.run(StatementHelper.update("activedelivery", LoadStatements.ACTIVEDELIVERY_COLUMNS, "receiverid", InsertStatements.activeDeliveryValues(d, true)));
            return d;
        }

        public DF_DeliveryPlant updateDeliveryPlant(DF_DeliveryPlant d)
        {
            // The key is id. The speed is given in discs per minute, along with the name and the
            // two minimum speeds.
            StatementHelper.run(StatementHelper.update("deliveryplant", "speedindiscprmin, name, minimumspeedindisc, minimumspeedinsec", "id",
                d.SpeedInDiscPrMin, d.Name, d.MinimumSpeedInDisc, d.MinimumSpeedInSec, d.Id));
            return d;
        }

        internal static FbCommand deliveryPlantOutletUpdate(DF_DeliveryPlantOutlet d)
        {
            // The key is the pair id and deliveryplantid, so d.Id and then d.DeliveryPlantId close
            // the value list.
            return StatementHelper.update("deliveryplantoutlet", "deliveryplantlevelid, distanceindiscstooutlet, outlettype", "id, deliveryplantid",
                d.DeliveryPlantLevelId, d.DistanceInDiscsToOutlet, d.OutletType, d.Id, d.DeliveryPlantId);
        }

        public DF_DeliveryPlantOutlet updateDeliveryPlantOutlet(DF_DeliveryPlantOutlet d)
        {
            StatementHelper.run(deliveryPlantOutletUpdate(d));
            return d;
        }

        internal static FbCommand sectionSiloUpdate(DF_SectionSilo s)
        {
            // The key is sectionsiloid. The sensor amounts and the two disc positions are written
            // with the name and outlet.
            return StatementHelper.update("sectionsilo", "name, sectionplantid, emptysensoramount, levelsensoramount, fullsensoramount, outletid, " +
                "feedhopperpositionindisc, returnoutletpositionindisc", "sectionsiloid",
                s.Name, s.SectionPlantId, s.EmptySensorAmount, s.LevelSensorAmount, s.FullSensorAmount, s.OutletId,
                s.FeedhopperPositionInDisc, s.ReturnOutletPositionInDisc, s.SectionSiloId);
        }

        public DF_SectionSilo updateSectionSilo(DF_SectionSilo s)
        {
            StatementHelper.run(sectionSiloUpdate(s));
            return s;
        }

        internal static FbCommand pulseCounterUpdate(DF_PulseCounter p)
        {
            // Only pulsecount changes. The row is found by deliveryplantid and feedhopperid
            // together.
            return StatementHelper.update("pulsecounter", "pulsecount", "deliveryplantid, feedhopperid", p.PulseCount, p.DeliveryPlantId, p.FeedhopperId);
        }

        public DF_PulseCounter updatePulseCounter(DF_PulseCounter p)
        {
            StatementHelper.run(pulseCounterUpdate(p));
            return p;
        }

        public ArrayList updatePulseCountersAL(ArrayList pulseCounters)
        {
            // Every counter is written in one transaction, and the list comes back as it was
            // passed.
            ArrayList commands = new ArrayList();
            foreach (DF_PulseCounter p in pulseCounters)
                commands.Add(pulseCounterUpdate(p));
            StatementHelper.run(commands);
            return pulseCounters;
        }

        /// <summary>
        /// Stores the shortened level (the pipe's length in discs and return entrance), its feeding
        /// valves' disc positions, the rescaled delivery plant outlets and section silos of a
        /// shortened powerline in one transaction and hands every list back under the names
        /// DF_DeliveryPlantHolder reads. The level's outlets and the mixsilos keep their disc
        /// positions in memory only: no table holds those columns.
        /// </summary>
        public ArrayList shortenPowerline(Pipe deliveryPlantLevel, ArrayList deliveryPlantOutlets, ArrayList deliveryPlantLevelOutlets,
            ArrayList deliveryPlantLevelFeedValves, ArrayList mixsilos, ArrayList sectionSilos)
        {
            ArrayList commands = new ArrayList();
            // Only the pipe's two dry-feed columns change, and everything else on the pipe row
            // stays as stored, unlike with pipeUpdate.
            commands.Add(StatementHelper.update("pipe", "df_powerlinelengthindiscs, df_returnentranceposition", "id",
                deliveryPlantLevel.DF_PowerlineLengthInDiscs, deliveryPlantLevel.DF_ReturnEntrancePosition, deliveryPlantLevel.Id));
            // Each valve gets only its disc position, found by its id.
            foreach (FeedingValve valve in deliveryPlantLevelFeedValves)
                commands.Add(StatementHelper.update("feedingvalve", "df_discposition", "id", valve.DF_DiscPosition, valve.Id));
            // The outlets come after the valves and the section silos come last.
            // deliveryPlantOutlets, sectionSilos and deliveryPlantLevelFeedValves must not be
            // null, since they are iterated.
            foreach (DF_DeliveryPlantOutlet outlet in deliveryPlantOutlets)
                commands.Add(deliveryPlantOutletUpdate(outlet));
            foreach (DF_SectionSilo sectionSilo in sectionSilos)
                commands.Add(sectionSiloUpdate(sectionSilo));
            StatementHelper.run(commands);
            // deliveryPlantOutlets is named "DeliveryPlantOutletsAL" and deliveryPlantLevelOutlets
            // "OutletsAL". mixsilos and deliveryPlantLevelOutlets are only handed back here.
            return StatementHelper.related("DeliveryPlantLevel", deliveryPlantLevel, "DeliveryPlantOutletsAL", deliveryPlantOutlets, "OutletsAL", deliveryPlantLevelOutlets,
                "FeedingValvesAL", deliveryPlantLevelFeedValves, "DF_MixsiloAL", mixsilos, "DF_SectionSiloAL", sectionSilos);
        }

        public MP_Mixsilo updateMixsilo(MP_Mixsilo m)
        {
            // Two commands come from the one object: mixsiloUpdate, keyed on MixsiloId, and
            // siloUpdate, keyed on the silo's Id, in one transaction.
            StatementHelper.run(mixsiloUpdate(m), siloUpdate(m));
            return m;
        }

        /// <summary>
        /// Stores the order and the mixsilo it was transferred to as one transaction.
        /// </summary>
        public ArrayList regTransferToMixsilo(LogOrder logOrder, MP_Mixsilo mixsilo)
        {
            // The order, the mixsilo row and its silo row change together. The order comes first,
            // and the mixsilo object covers both of the other rows.
            StatementHelper.run(logOrderUpdate(logOrder), mixsiloUpdate(mixsilo), siloUpdate(mixsilo));
            return StatementHelper.related("LogOrder", logOrder, "mixsilo", mixsilo);
        }

        #endregion

        #region Program processes and lines

        public ProgramProcess updateProgramProcess(ProgramProcess p)
        {
            // The key is programprocessnumber, and the name and the three timing values are
            // written.
            StatementHelper.run(StatementHelper.update("programprocess", "name, starttime, duration, actualstarttime", "programprocessnumber",
                p.Name, p.StartTime, p.Duration, p.ActualStartTime, p.ProgramProcessNumber));
            return p;
        }

        /// <summary>
        /// Writes the columns every program line has and the type's own columns, named as its
        /// load reads them, with the values in the same order.
        /// </summary>
        private ProgramLine updateProgramLine(ProgramLine obj, string columns, params object[] values)
        {
            // These seven columns lead every program line update, and the first seven slots of the
            // value array match them.
            string common = "PROGRAMLINETYPE, STEPNUMBER, SCALEID, DIGITALAGITATORSPEED, ANALOGAGITATORSPEED, FK_PROGRAMPROCESS_NUMBER, ISACTIVE";
            // The array holds seven common values, then the type's own values, then the Id. Six
            // own values give 7 + 6 + 1 = 14 slots.
            object[] all = new object[values.Length + 8];
            all[0] = obj.Type;
            all[1] = obj.StepNumber;
            all[2] = obj.ScaleId;
            all[3] = obj.DigitalAgitatorSpeed;
            all[4] = obj.AnalogAgitatorSpeed;
            all[5] = obj.FK_ProgramProcess_Number;
            all[6] = obj.IsActive;
            // The type's values start at slot 7, right after IsActive, in the order given by the
            // caller.
            values.CopyTo(all, 7);
            // The Id takes the last slot, as the value for the ID key.
            all[all.Length - 1] = obj.Id;
            // An empty columns string writes only the common columns with eight values: seven
            // common ones and the Id. The names in columns must number exactly values.Length, or
            // names and values fall out of step.
            StatementHelper.run(StatementHelper.update("programline", columns.Length == 0 ? common : common + ", " + columns, "ID", all));
            return obj;
        }

        public MixIntake updateMixIntake(MixIntake obj)
        {
            // The command is built by the generator, not by updateProgramLine.
            StatementHelper.run(UpdateSQL_Generator.Instance._updateMixIntake(obj));
            return obj;
        }

        public Mixing updateMixing(Mixing obj)
        {
            StatementHelper.run(UpdateSQL_Generator.Instance._updateMixing(obj));
            return obj;
        }

        public ResetStarttime updateResetStarttime(ResetStarttime obj)
        {
            StatementHelper.run(UpdateSQL_Generator.Instance._updateResetStarttime(obj));
            return obj;
        }

        public DatabaseBackupRestore updateDatabaseBackupRestore(DatabaseBackupRestore obj)
        {
            StatementHelper.run(UpdateSQL_Generator.Instance._updateDatabaseBackupRestore(obj));
            return obj;
        }

        public ClearOrderQueue updateClearOrderQueue(ClearOrderQueue obj)
        {
            StatementHelper.run(UpdateSQL_Generator.Instance._updateClearOrderQueue(obj));
            return obj;
        }

        public Pause updatePause(Pause obj)
        {
            StatementHelper.run(UpdateSQL_Generator.Instance._updatePause(obj));
            return obj;
        }

        public Recirculation updateRecirculation(Recirculation obj)
        {
            // PipeCircuitNo goes into SMALLINT1 and so on through RecirculateWithoutValidate in
            // SMALLINT6, fourteen values in all.
            return (Recirculation)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5, SMALLINT6", obj.PipeCircuitNo, obj.PumpDirection, obj.RecirculationTimeInMin, obj.RecirculationType, obj.SecondaryScaleId, obj.RecirculateWithoutValidate);
        }

        public FeedDistribution updateFeedDistribution(FeedDistribution obj)
        {
            // Position decides the slot. The first sixteen values fill SMALLINT1 to SMALLINT16,
            // AdditiveShoveComponentAmount goes into DECIMAL1 and AlternativeShoveComponentNo into
            // SMALLINT17.
            return (FeedDistribution)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5, SMALLINT6, SMALLINT7, SMALLINT8, SMALLINT9, SMALLINT10, SMALLINT11, SMALLINT12, SMALLINT13, SMALLINT14, SMALLINT15, SMALLINT16, DECIMAL1, SMALLINT17", obj.DistributionPctOfDailyQuantity, obj.DistributionNo, obj.MaximumDistributionforPen, obj.DistributionForPensFromInclNo, obj.Mix, obj.DistributionForPensToInclNo, obj.PumpDirection, obj.ThrottleValves, obj.PauseBetweenFeedValves, obj.ResidualQuantityPriority, obj.ResidueFree, obj.ShoveComponentNo, obj.FeedDistributionType, obj.SecondaryScaleId, obj.SecondaryMix, obj.AdditiveShoveComponentNo, obj.AdditiveShoveComponentAmount, obj.AlternativeShoveComponentNo);
        }

        public ComponentIntake updateComponentIntake(ComponentIntake obj)
        {
            // ComponentNo and IntakeReplace go into SMALLINT1 and SMALLINT2, AcceptableIntake and
            // IntakeQuantity into DECIMAL1 and DECIMAL2, and Preparation and AlternativeComponent
            // into SMALLINT3 and SMALLINT4.
            return (ComponentIntake)updateProgramLine(obj, "SMALLINT1, SMALLINT2, DECIMAL1, DECIMAL2, SMALLINT3, SMALLINT4", obj.ComponentNo, obj.IntakeReplace, obj.AcceptableIntake, obj.IntakeQuantity, obj.Preparation, obj.AlternativeComponent);
        }

        public WaterDosage updateWaterDosage(WaterDosage obj)
        {
            // Eight smallints: the dosage percent and curve, the pen range, pump direction,
            // throttle valves, pause and ResidueFree, in that order.
            return (WaterDosage)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5, SMALLINT6, SMALLINT7, SMALLINT8", obj.DosageInPercentOfDailyQuantity, obj.DosageCurve, obj.DosageFromPenNo, obj.DosageToPenNo, obj.PumpDirection, obj.ThrottleValves, obj.PauseBetweenFeedValves, obj.ResidueFree);
        }

        public TankEmptying updateTankEmptying(TankEmptying obj)
        {
            // The two quantities in kg take DECIMAL1 and DECIMAL2, between the two emptying flags
            // and the remaining four smallints.
            return (TankEmptying)updateProgramLine(obj, "SMALLINT1, SMALLINT2, DECIMAL1, DECIMAL2, SMALLINT3, SMALLINT4, SMALLINT5, SMALLINT6", obj.EmptyThroughFlowValve, obj.EmptyThroughFeedValve, obj.AcceptableQuantityInKg, obj.QuantityToBeEmptiedInKg, obj.PumpDirection, obj.EmptyingMethod, obj.DigitalFeedPumpSpeed, obj.AnalogFeedPumpSpeed);
        }

        public Strategy updateStrategy(Strategy obj)
        {
            // The seventh value, TimeOfLastIntake, goes into DOUBLEPRECISION. The values after it
            // fill SMALLINT7 to SMALLINT14.
            return (Strategy)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5, SMALLINT6, DOUBLEPRECISION, SMALLINT7, SMALLINT8, SMALLINT9, SMALLINT10, SMALLINT11, SMALLINT12, SMALLINT13, SMALLINT14", obj.MaxDistInPercentOfDailyQuan, obj.PortionQuanInPercentOfDailyQuan, obj.IntakeDistNo, obj.StrategyFromPenNo, obj.Mix, obj.StrategyToPenNo, obj.TimeOfLastIntake, obj.SmallestDistQuanInKgForStartUp, obj.MaxWaitTimeInMinBeforeDist, obj.StrategyPeriodEnd, obj.IntakeNecessary, obj.DirectDistribution, obj.PausePeriod, obj.IntakeMix, obj.SimpleCheck);
        }

        public GoToAndDo updateGoToAndDo(GoToAndDo obj)
        {
            // TimePeriode, the third value, takes DOUBLEPRECISION. The six values after it go into
            // SMALLINT3 to SMALLINT8.
            return (GoToAndDo)updateProgramLine(obj, "SMALLINT1, SMALLINT2, DOUBLEPRECISION, SMALLINT3, SMALLINT4, SMALLINT5, SMALLINT6, SMALLINT7, SMALLINT8", obj.GoToProgramProcessNumber, obj.GoToStepNumber, obj.TimePeriode, obj.WhichDay, obj.WhichTime, obj.SynchronizeRef, obj.ProcessControllerId, obj.LogicId, obj.LogicalState);
        }

        public Return updateReturn(Return obj)
        {
            // A return line has no columns of its own, so only the common columns and the Id are
            // written.
            return (Return)updateProgramLine(obj, "");
        }

        public ActivationStartStop updateActivationStartStop(ActivationStartStop obj)
        {
            // ActivationTimeInSec and ActivationMethod take SMALLINT1 and SMALLINT2. LogicalOut1
            // to LogicalOut10 take SMALLINT3 to SMALLINT12.
            return (ActivationStartStop)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5, SMALLINT6, SMALLINT7, SMALLINT8, SMALLINT9, SMALLINT10, SMALLINT11, SMALLINT12", obj.ActivationTimeInSec, obj.ActivationMethod, obj.LogicalOut1, obj.LogicalOut2, obj.LogicalOut3, obj.LogicalOut4, obj.LogicalOut5, obj.LogicalOut6, obj.LogicalOut7, obj.LogicalOut8, obj.LogicalOut9, obj.LogicalOut10);
        }

        public CheckDistribution updateCheckDistribution(CheckDistribution obj)
        {
            // The minimum percent, the pen range and the error report type go into SMALLINT1 to
            // SMALLINT4.
            return (CheckDistribution)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4", obj.MinimumPercentOfDailyQuantity, obj.FromPen, obj.ToPen, obj.ErrorReportType);
        }

        public Synchronization updateSynchronization(Synchronization obj)
        {
            return (Synchronization)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3", obj.SetRefNo, obj.WaitForRefNo, obj.ProcessControllerNo);
        }

        public SetValveStatus updateSetValveStatus(SetValveStatus obj)
        {
            return (SetValveStatus)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3", obj.FromPenNo, obj.ToPenNo, obj.ValveStatus);
        }

        public TransferMix updateTransferMix(TransferMix obj)
        {
            // WantedQuantityInKg and AcceptableQuantityInKg take DECIMAL1 and DECIMAL2, and PipeId
            // lands in SMALLINT7.
            return (TransferMix)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5, SMALLINT6, DECIMAL1, DECIMAL2, SMALLINT7", obj.OtherScale, obj.ProcessControllerNo, obj.DigitalFeedPumpSpeed, obj.AnalogFeedPumpSpeed, obj.PumpDirection, obj.WhatToTransfer, obj.WantedQuantityInKg, obj.AcceptableQuantityInKg, obj.PipeId);
        }

        public MidnightCalculation updateMidnightCalculation(MidnightCalculation obj)
        {
            // One own column: DeleteSoftAlarms in SMALLINT1.
            return (MidnightCalculation)updateProgramLine(obj, "SMALLINT1", obj.DeleteSoftAlarms);
        }

        public DatabaseCleaner updateDatabaseCleaner(DatabaseCleaner obj)
        {
            return (DatabaseCleaner)updateProgramLine(obj, "");
        }

        public LiquidMineralIntake updateLiquidMineralIntake(LiquidMineralIntake obj)
        {
            return (LiquidMineralIntake)updateProgramLine(obj, "");
        }

        public ChangeBatchOnPipe updateChangeBatchOnPipe(ChangeBatchOnPipe obj)
        {
            // The eleventh value, AdditiveShoveComponentAmount, goes into DECIMAL1.
            // AlternativeShoveComponentNo follows it in SMALLINT11.
            return (ChangeBatchOnPipe)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5, SMALLINT6, SMALLINT7, SMALLINT8, SMALLINT9, SMALLINT10, DECIMAL1, SMALLINT11", obj.PipeId, obj.PumpDirection, obj.BuffertankId, obj.BuffertankRemotePcId, obj.ChangeBatchOn, obj.CheckMixInPipe, obj.RecirculationTime, obj.ShoveComponentNo, obj.MixId, obj.AdditiveShoveComponentNo, obj.AdditiveShoveComponentAmount, obj.AlternativeShoveComponentNo);
        }

        public OrderMixture updateOrderMixture(OrderMixture obj)
        {
            // RegulationQuantity, the seventh value, takes DECIMAL1. The nine values after it fill
            // SMALLINT7 to SMALLINT15.
            return (OrderMixture)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5, SMALLINT6, DECIMAL1, SMALLINT7, SMALLINT8, SMALLINT9, SMALLINT10, SMALLINT11, SMALLINT12, SMALLINT13, SMALLINT14, SMALLINT15", obj.IntakeInPercentOfDailyQuantity, obj.IntakeNumber, obj.MaxIntakeAtPen, obj.FirstPenInIntakeCalculation, obj.Mixture, obj.LastPenInIntakeCalcultion, obj.RegulationQuantity, obj.OtherScale, obj.ProcessControllerNo, obj.CalculateWithRestQuantity, obj.DecompositionOfRestQuantityTank, obj.DecompositionOfRestQuantityPipes, obj.AddQuantity, obj.IntakeMix, obj.IsResidueFree, obj.SplitFeedingPrPipe);
        }

        public IntakeFromBuffertank updateIntakeFromBuffertank(IntakeFromBuffertank obj)
        {
            // IntakeQuantity and AcceptableQuantityInKg, the sixth and seventh values, take
            // DECIMAL1 and DECIMAL2. The other twenty-four values fill SMALLINT1 to SMALLINT24 in
            // order.
            return (IntakeFromBuffertank)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5, DECIMAL1, DECIMAL2, SMALLINT6, SMALLINT7, SMALLINT8, SMALLINT9, SMALLINT10, SMALLINT11, SMALLINT12, SMALLINT13, SMALLINT14, SMALLINT15, SMALLINT16, SMALLINT17, SMALLINT18, SMALLINT19, SMALLINT20, SMALLINT21, SMALLINT22, SMALLINT23, SMALLINT24", obj.OtherScale, obj.ProcessControllerNo, obj.RemoteDigitalAgitatorSpeed, obj.RemoteAnalogAgitatorSpeed, obj.IntakeAsComponentNo, obj.IntakeQuantity, obj.AcceptableQuantityInKg, obj.Preparation, obj.IntakeInPercentOfDailyQuantity, obj.IntakeNumber, obj.MaxIntakeAtPen, obj.FirstPenInIntakeCalculation, obj.Mixture, obj.LastPenInIntakeCalcultion, obj.AddQuantity, obj.IntakeType, obj.IntakeMix, obj.IsResidueFree, obj.ReceiverScale, obj.ReceiverProcessControllerNo, obj.DecompositionOfRestQuantityTank, obj.DecompositionOfRestQuantityPipes, obj.CalculateWithRestQuantity, obj.AmountTypeFromResidueTank, obj.MixComponent, obj.SplitFeedingPrPipe);
        }

        public MP_CheckMixSiloSensors updateCheckMixsiloSensors(MP_CheckMixSiloSensors obj)
        {
            // The mixsilo range, the order scale and PC, the sensor and logic state, and the two
            // go-to steps fill SMALLINT1 to SMALLINT8.
            return (MP_CheckMixSiloSensors)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5, SMALLINT6, SMALLINT7, SMALLINT8", obj.CheckFromMixSiloId, obj.CheckToMixSiloId, obj.OrderAtScaleId, obj.OrderAtPcid, obj.CheckSensorAt, obj.OrderAtLogicState, obj.GoToIntakeStep, obj.GoToPauseStep);
        }

        public MP_MixDeliveryToMixsilo updateMixDeliveryToMixsilo(MP_MixDeliveryToMixsilo obj)
        {
            return (MP_MixDeliveryToMixsilo)updateProgramLine(obj, "SMALLINT1", obj.MixingTimeBeforeDelivery);
        }

        public CheckOrderQueue updateCheckOrderQueue(CheckOrderQueue obj)
        {
            return (CheckOrderQueue)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5", obj.GoToIntake, obj.GoToPause, obj.CheckFromId, obj.CheckToId, obj.Pcid);
        }

        public MP_TransferMix updateMPTransferMix(MP_TransferMix obj)
        {
            return (MP_TransferMix)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5", obj.ReceiverTank, obj.ReceiverTankPcid, obj.OutletId, obj.ReceiverTankDigitalAgitatorSpeed, obj.TransferToBuffersilo);
        }

        public MP_MixIntake updateMPMixIntake(MP_MixIntake obj)
        {
            return (MP_MixIntake)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3", obj.PreparationStart, obj.MixSiloFrom, obj.MixSiloTo);
        }

        public WaitForIn updateWaitForIn(WaitForIn obj)
        {
            return (WaitForIn)updateProgramLine(obj, "SMALLINT1, SMALLINT2", obj.LogicalId, obj.LogicalState);
        }

        public CheckIn updateCheckIn(CheckIn obj)
        {
            return (CheckIn)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3", obj.LogicalId, obj.LogicalState, obj.GotoStepNumber);
        }

        public DF_OrderMixture updateDFOrderMixture(DF_OrderMixture obj)
        {
            // Ten smallints, from OrderType in SMALLINT1 to OrderTo in SMALLINT10.
            return (DF_OrderMixture)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5, SMALLINT6, SMALLINT7, SMALLINT8, SMALLINT9, SMALLINT10", obj.OrderType, obj.Receiver, obj.DeliveryPlantId, obj.OrderFor, obj.OrderCondition, obj.OrderAtInStatus, obj.PercentOfDailyDelivery, obj.MaxDeliveryAmountInPercent, obj.OrderFrom, obj.OrderTo);
        }

        public DF_CheckOrderQueue updateDFCheckOrderQueue(DF_CheckOrderQueue obj)
        {
            return (DF_CheckOrderQueue)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5, SMALLINT6, SMALLINT7", obj.CheckOrderFor, obj.DeliveryPlantId, obj.CheckForOrderStatus, obj.GotoProgramlineForOrder, obj.GotoProgramlineForNoOrder, obj.CheckFrom, obj.CheckTo);
        }

        public DF_MixIntake updateDFMixIntake(DF_MixIntake obj)
        {
            return (DF_MixIntake)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5", obj.IntakeFor, obj.DeliveryPlantId, obj.Preperation, obj.IntakeFrom, obj.IntakeTo);
        }

        public DF_MoveMixture updateDFMoveMixture(DF_MoveMixture obj)
        {
            // A move-mixture line has no columns of its own.
            return (DF_MoveMixture)updateProgramLine(obj, "");
        }

        public DF_MixDelivery updateDFMixDelivery(DF_MixDelivery obj)
        {
            // DeliveryPlantId comes first here, in SMALLINT1, and MaxDeliveryTime is last, in
            // SMALLINT7.
            return (DF_MixDelivery)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5, SMALLINT6, SMALLINT7", obj.DeliveryPlantId, obj.ReceiverUnit, obj.DeliveryFromType, obj.EndCondition, obj.DeliveryFromUnitId, obj.DeliveryToUnitId, obj.MaxDeliveryTime);
        }

        public DF_RunEmpty updateDFRunEmpty(DF_RunEmpty obj)
        {
            return (DF_RunEmpty)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3", obj.SectionFrom, obj.SectionTo, obj.RunEmptyTime);
        }

        public ResidueFreeIntake updateResidueFreeIntake(ResidueFreeIntake obj)
        {
            // The property names mirror the column names, so decimal1 sits ninth and decimal2
            // twentieth, with twenty-two values in all.
            return (ResidueFreeIntake)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5, SMALLINT6, SMALLINT7, SMALLINT8, DECIMAL1, SMALLINT9, SMALLINT10, SMALLINT11, SMALLINT12, SMALLINT13, SMALLINT14, SMALLINT15, SMALLINT16, SMALLINT17, SMALLINT18, DECIMAL2, SMALLINT19, SMALLINT20", obj.smallInt1, obj.smallInt2, obj.smallInt3, obj.smallInt4, obj.smallInt5, obj.smallInt6, obj.smallInt7, obj.smallInt8, obj.decimal1, obj.smallInt9, obj.smallInt10, obj.smallInt11, obj.smallInt12, obj.smallInt13, obj.smallInt14, obj.smallInt15, obj.smallInt16, obj.smallInt17, obj.smallInt18, obj.decimal2, obj.smallInt19, obj.smallInt20);
        }

        public ResidueFreeFeeding updateResidueFreeFeeding(ResidueFreeFeeding obj)
        {
            // Sixteen smallints. The first ten match FeedDistribution's order, without the
            // ResidueFree and shove component values, followed by the type, scale and buffer tank
            // values and SplitFeedingPrPipe.
            return (ResidueFreeFeeding)updateProgramLine(obj, "SMALLINT1, SMALLINT2, SMALLINT3, SMALLINT4, SMALLINT5, SMALLINT6, SMALLINT7, SMALLINT8, SMALLINT9, SMALLINT10, SMALLINT11, SMALLINT12, SMALLINT13, SMALLINT14, SMALLINT15, SMALLINT16", obj.DistributionPctOfDailyQuantity, obj.DistributionNo, obj.MaximumDistributionforPen, obj.DistributionForPensFromInclNo, obj.Mix, obj.DistributionForPensToInclNo, obj.PumpDirection, obj.ThrottleValves, obj.PauseBetweenFeedValves, obj.ResidualQuantityPriority, obj.FeedDistributionType, obj.SecondaryScaleId, obj.FeedingTankBuffertankId, obj.BuffertankPcid, obj.ShoveTankBuffertankId, obj.SplitFeedingPrPipe);
        }

        public DefaultProgramLine updateDefaultProgramLine(DefaultProgramLine obj)
        {
            // The default line writes only the common columns and the Id.
            return (DefaultProgramLine)updateProgramLine(obj, "");
        }

        #endregion
    }
}

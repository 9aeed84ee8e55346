/*
 * Brings the mill plant server up by filling a long chain of singleton holders from the database
 * in a fixed order, then starting the command interpreter. The LanrarexSys record is loaded first
 * so that its database revision can be compared with the running assembly's revision. Two
 * referenced libraries are then checked against required version strings, and any of these
 * mismatches waits for Return and ends the process. Each holder load after those checks returns a
 * bool that only selects a console message: a false result pauses for Return and then carries on,
 * so later holders start from whatever partial state the earlier ones left. Sections are loaded
 * twice so the second pass follows the pen load and its Section_Id patch, and the process kinds
 * are all filled before the command process is loaded and its interpreter started.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using Lanrarex;
using Lanrarex.Ixvario;
using Lanrarex.Ixvario.PDBServer;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using BusinessEntities = Lanrarex.Ixvario.PDBServer.BusinessEntities;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;
using Version = System.Version;


namespace RunPDBServer
{
    partial class RunPDBServer
    {
        /// <summary>
        /// Takes no arguments and returns nothing: every result lands in the holder singletons it
        /// fills, and the console is its only report. Nothing here is wrapped in try/catch, so an
        /// exception thrown by any load, cast or dereference leaves the method at that point, and
        /// the command interpreter at the end is then not started.
        /// </summary>
        private static void loadMillPlant()
        {
            // The same res variable is reused for every later load; for this first one a false
            // result still falls through to the version gate instead of stopping startup.
            bool res = LanrarexSysHolder.Instance.loadLanrarexSys();

            if (!res)
            {
                Console.Out.WriteLine("\nloadLanrarexSys() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                // Console.ReadLine blocks until Return is pressed, so an unattended start halts at
                // every failed load; if standard input is redirected and already at its end,
                // ReadLine returns null at once and startup simply moves on.
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("\nloadLanrarexSys() returns true.");
            }

            // LanrarexSys has to be loaded before anything else, because its DbRevision drives the
            // version gate below. This cast runs even when loadLanrarexSys() returned false, so
            // the check then works with whatever the holder returns.
            LanrarexSys lanrarexSys = (LanrarexSys)LanrarexSysHolder.Instance.getLanrarexSys().EntityObject;
            
            // Check if version matches database version
            string revDB = lanrarexSys.DbRevision + "";
            revDB.Trim();
            
            string revServer = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString();
            revServer.Trim();

            // Ordinal string equality decides the gate: DbRevision 517 becomes "517", equals
            // revServer "517", and startup continues; DbRevision 516 becomes "516", differs, and
            // the process ends once Return is pressed.
            if (revServer != revDB)
            {
                // Both values are shown side by side so the operator can see which revision the
                // database holds and which one the server was built with.
                Console.Out.WriteLine("\nDatabase and server version mismatch!\n");
                Console.Out.WriteLine("Database version  : " + revDB );
                Console.Out.WriteLine("Server version    : " + revServer);
                Console.Out.WriteLine("\nPlease update your database to the correct version.");

                Console.Out.WriteLine("\nPress Return to close the server...");
                Console.ReadLine();
                // Exit code 0 is returned even though startup is refused; none of the loads below
                // have run at this point, so no holder beyond LanrarexSys has been filled.
                Environment.Exit(0);
            }
            else
            {
                // A match is echoed as well, which leaves in the console the revision the server
                // went on to start against.
                Console.Out.WriteLine("\nDatabase and server version match.");
                Console.Out.WriteLine("Database version  : " + revDB);
                Console.Out.WriteLine("Server version    : " + revServer + "\n");
            }

            // Check if the server is running with the correct version of FirebirdSql.Data.Firebird
            FbStatistical pTestObj = new FbStatistical();
            // GetReferencedAssemblies lists the assembly names recorded in this executable's
            // metadata at build time, not the files actually loaded, so both checks below compare
            // build-time references with the required constants. A library absent from the list is
            // never tested and passes.
            System.Reflection.AssemblyName[] referencedAssembliesArray = System.Reflection.Assembly.GetExecutingAssembly().GetReferencedAssemblies();
            // The same array is scanned once per library; a name that is missing, or present with
            // the required version, lets the loop end without any action.
            foreach (System.Reflection.AssemblyName item in referencedAssembliesArray)
            {
                if (item.Name == "FirebirdSql.Data.Firebird" && item.Version.ToString() != FirebirdSql_Data_Firebird_Version)
                {
                    Console.WriteLine("Incorrect FirebirdSql.Data.Firebird version");
                    Console.WriteLine("Version found: " + item.Version.ToString());
                    // This printed version is a literal, separate from the field that drives the
                    // comparison above; changing the field does not change this text.
                    Console.WriteLine("Version required by program: 1.5.4.0");

                    Console.Out.WriteLine("\nPress Return to close the server...");
                    Console.ReadLine();
                    // Ends startup the same way as the revision gate, before TransferId and every
                    // later holder are loaded.
                    Environment.Exit(0);
                }
            }
            // Check if the server is running with the correct version of GenuineChannels
            foreach (System.Reflection.AssemblyName item in referencedAssembliesArray)
            {
                // Same test for GenuineChannels against its own required-version field; a matching
                // name whose version text is equal passes silently.
                if (item.Name == "GenuineChannels" && item.Version.ToString() != Genuine_Channels_Version)
                {
                    Console.WriteLine("Incorrect Genuine_Channels_Version");
                    Console.WriteLine("Version found: " + item.Version.ToString());
                    // As with the Firebird check, this literal is independent of
                    // Genuine_Channels_Version, which alone decides the comparison.
                    Console.WriteLine("Version required by program: 2.5.0.116");
                    
                    Console.Out.WriteLine("\nPress Return to close the server...");
                    Console.ReadLine();
                    Environment.Exit(0);
                }
            }

            // From here on each holder load follows one pattern: the bool picks a "true" or
            // "false!!!" line, and a false pauses for Return but never stops the chain, so a
            // failed holder keeps whatever state its load left and the later loads run regardless.
            res = TransferIdHolder.Instance.loadTransferId();

            if (!res)
            {
                Console.Out.WriteLine("loadTransferId() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadTransferId() returns true.");
            }

            // None of these loads takes an argument, so the order of calls in this method is the
            // only sequencing it imposes between holders; user data comes after the transfer id
            // and before the plant definition.
            res = UserDataHolder.Instance.loadUserData();

            if (!res)
            {
                Console.Out.WriteLine("loadUserData() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadUserData() returns true.");
            }

            res = PlantDefinitionHolder.Instance.loadPlantDefinition();

            if (!res)
            {
                Console.Out.WriteLine("loadPlantDefinition() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPlantDefinition() returns true.");
            }

            // PlantDefinitionSettingHolder is loaded straight after PlantDefinitionHolder and
            // before the system settings and SMS gateways.
            res = PlantDefinitionSettingHolder.Instance.loadPlantDefinitionSetting();

            if (!res)
            {
                Console.Out.WriteLine("loadPlantDefinitionSetting() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPlantDefinitionSetting() returns true.");
            }

            // System settings are loaded before the SMS gateways and the SMS agent init below, so
            // the settings holder is already filled when those run.
            res = SystemSettingsHolder.Instance.loadSystemSettings();

            if (!res)
            {
                Console.Out.WriteLine("loadSystemSettings() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSystemSettings() returns true.");
            }

            // The gateway list is loaded ahead of SmsServiceAgent.init() further down; this bool
            // is not consulted there.
            res = SMSGateWayHolder.Instance.loadSMSGateWays();

            if (!res)
            {
                Console.Out.WriteLine("loadSMSGateWays() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSMSGateWays() returns true.");
            }

            // DualPipeSettingsHolder loads its throttle valve table points before its dual pipe
            // settings; since the two calls run in sequence, loadDualPipeSettings always starts
            // from the state this call leaves.
            res = DualPipeSettingsHolder.Instance.loadThrottleValveTablePoint();

            if (!res)
            {
                Console.Out.WriteLine("loadThrottleValveTablePoint() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadThrottleValveTablePoint() returns true.");
            }

            // The second DualPipeSettingsHolder load runs even if the table point load just above
            // returned false.
            res = DualPipeSettingsHolder.Instance.loadDualPipeSettings();

            if (!res)
            {
                Console.Out.WriteLine("loadDualPipeSettings() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadDualPipeSettings() returns true.");
            }

            // Called without looking at the result of loadSMSGateWays, so the SMS agent init runs
            // even when the gateway load returned false; it sits after the gateways and before the
            // alarm loads.
            SmsServiceAgent.Instance.init();

            // Nothing returned by init() is read, so this line is printed whatever happened inside
            // it, unless init throws.
            Console.WriteLine("SMSGateway Initialized");

            // Hard alarms are loaded before soft alarms through the same AlarmHolder, both after
            // the SMS agent init above.
            res = AlarmHolder.Instance.loadHardAlarms();

            if (!res)
            {
                Console.Out.WriteLine("loadHardAlarms() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadHardAlarms() returns true.");
            }
            res = AlarmHolder.Instance.loadSoftAlarms();

            if (!res)
            {
                Console.Out.WriteLine("loadSoftAlarms() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSoftAlarms() returns true.");
            }

            // Five log holders are loaded one after another here: batches, orders, events, on/off
            // records and pen logs; each has its own holder, and no call in this method passes
            // data from one to the next.
            res = LogBatchHolder.Instance.loadLogBatch();

            if (!res)
            {
                Console.Out.WriteLine("loadLogBatch() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadLogBatch() returns true.");
            }

            res = LogOrderHolder.Instance.loadLogOrders();

            if (!res)
            {
                Console.Out.WriteLine("loadLogOrders() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadLogOrders() returns true.");
            }

            res = LogEventHolder.Instance.loadLogEvents();

            if (!res)
            {
                Console.Out.WriteLine("loadLogEvents() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadLogEvents() returns true.");
            }

            res = LogOnOffHolder.Instance.loadLogOnOff();

            if (!res)
            {
                Console.Out.WriteLine("loadLogOnOff() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadLogOnOff() returns true.");
            }
            // Pen logs are read here, well before PenHolder.loadPens further down, so this load
            // does not follow the pen table being filled.
            res = PenLogHolder.Instance.loadPenLogs();

            if (!res)
            {
                Console.Out.WriteLine("loadPenLogs() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPenLogs() returns true.");
            }
            
            // First SectionHolder pass, run before loadPens; the same two calls repeat after the
            // pen patch below, following the pens and their corrected Section_Id values.
            res = SectionHolder.Instance.loadComponentPerSections();

            if (!res)
            {
                Console.Out.WriteLine("loadComponentPerSections() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadComponentPerSections() returns true.");
            }
            
            // loadSections follows loadComponentPerSections in both passes; the pair keeps the
            // same order each time.
            res = SectionHolder.Instance.loadSections();

            if (!res)
            {
                Console.Out.WriteLine("loadSections() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSections() returns true.");
            }

            // The four Persistent*Holder loads run back to back, before any IO mapping, component,
            // batch or process data is loaded.
            res = PersistentProgramLineStateHolder.Instance.loadPersistentProgramLineState();

            if (!res)
            {
                Console.Out.WriteLine("loadPersistentProgramLineState() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPersistentProgramLineState() returns true.");
            }
            
            res = PersistentParallelOutActivatedHolder.Instance.loadPersistentParallelOutActivated();

            if (!res)
            {
                Console.Out.WriteLine("loadPersistentParallelOutActivated() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPersistentParallelOutActivated() returns true.");
            }

            // As with the other persistent holders, a false here only prints and pauses; the clock
            // state load and everything after it still run.
            res = PersistentProgramInterpreterStateHolder.Instance.loadPersistentProgramInterpreterState();

            if (!res)
            {
                Console.Out.WriteLine("loadPersistentProgramInterpreterState() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPersistentProgramInterpreterState() returns true.");
            }

            res = PersistentProgramClockStateHolder.Instance.loadPersistentProgramClockState();

            if (!res)
            {
                Console.Out.WriteLine("loadPersistentProgramClockState() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPersistentProgramClockState() returns true.");
            }
            
            // LogicalToPhysicalHolder is filled in three steps, physical IO, then logical IO, then
            // loadIsHeavyThreaded, all ahead of the IO modules and CAN bus.
            res = LogicalToPhysicalHolder.Instance.loadPhysicIO();

            if (!res)
            {
                Console.Out.WriteLine("loadPhysicIO() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPhysicIO() returns true.");
            }

            res = LogicalToPhysicalHolder.Instance.loadLogicIO();

            if (!res)
            {
                Console.Out.WriteLine("loadLogicIO() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadLogicIO() returns true.");
            }

			res = LogicalToPhysicalHolder.Instance.loadIsHeavyThreaded();

			if (!res)
			{
				Console.Out.WriteLine("loadIsHeavyThreaded() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadIsHeavyThreaded() returns true.");
			}
			// IO modules and the CAN bus are loaded right after the IO mapping and before any
			// component, batch or scale data.
			res = IOModuleHolder.Instance.loadIOModuls();

			if (!res)
			{
				Console.Out.WriteLine("loadIOModuls() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadIOModuls() returns true.");
			}

			res = CANBusHolder.Instance.loadCANBus();

			if (!res)
			{
				Console.Out.WriteLine("loadCANBus() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadCANBus() returns true.");
			}

			// ComponentHolder is filled in three calls: equipment lists, then have-equipments,
			// then components, so both equipment loads have already run when loadComponents
			// starts.
			res = ComponentHolder.Instance.loadEquipmentLists();

			if (!res)
			{
				Console.Out.WriteLine("loadEquipmentLists() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadEquipmentLists() returns true.");
			}

			res = ComponentHolder.Instance.loadHaveEquipments();

			if (!res)
			{
				Console.Out.WriteLine("loadHaveEquipments() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadHaveEquipments() returns true.");
			}

			// loadComponents is the last ComponentHolder load and comes before BatchHolder,
			// ScaleHolder and the silo and pen holders.
			res = ComponentHolder.Instance.loadComponents();

            if (!res)
            {
                Console.Out.WriteLine("loadComponents() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadComponents() returns true.");
            }

            // BatchHolder loads its consist-of records before its batches, so loadBatches always
            // runs after loadBatchConsistOfs has finished.
            res = BatchHolder.Instance.loadBatchConsistOfs();

            if (!res)
            {
                Console.Out.WriteLine("loadBatchConsistOfs() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadBatchConsistOfs() returns true.");
            }

            res = BatchHolder.Instance.loadBatches();

            if (!res)
            {
                Console.Out.WriteLine("loadBatches() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadBatches() returns true.");
            }

            // The temporary consist-of records are loaded after the batches rather than together
            // with the other consist-of list at the start of this group.
            res = BatchHolder.Instance.loadTempBatchConsistOfs();

            if (!res)
            {
                Console.Out.WriteLine("loadTempBatchConsistOfs() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadTempBatchConsistOfs() returns true.");
            }

			// Three ScaleHolder loads run here, scales, scale components and scale settings; the
			// fourth, loadScaleValues, is deferred to near the end of the method.
			res = ScaleHolder.Instance.loadScales();

			if (!res)
			{
				Console.Out.WriteLine("loadScales() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadScales() returns true.");
			}

			res = ScaleHolder.Instance.loadScaleComponents();

			if (!res)
			{
				Console.Out.WriteLine("loadScaleComponents() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadScaleComponents() returns true.");
			}

			res = ScaleHolder.Instance.loadScaleSettings();

			if (!res)
			{
				Console.Out.WriteLine("loadScaleSettings() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadScaleSettings() returns true.");
			}

			// RemoteScaleHolder is a separate holder loaded straight after the ScaleHolder group
			// and before ReferenceHolder.
			res = RemoteScaleHolder.Instance.loadRemoteScale();

			if (!res)
			{
				Console.Out.WriteLine("loadRemoteScale() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadRemoteScale() returns true.");
			}

			// ReferenceHolder, the augers through PipeHolder, the silos and the mix silos are
			// loaded in this order, between the scale data and the pen data.
			res = ReferenceHolder.Instance.loadReference();

            if (!res)
            {
                Console.Out.WriteLine("loadReference() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadReference() returns true.");
            }

            res = PipeHolder.Instance.loadAugers();

            if (!res)
            {
                Console.Out.WriteLine("loadAugers() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadAugers() returns true.");
            }

            res = SiloHolder.Instance.loadSilos();

            if (!res)
            {
                Console.Out.WriteLine("loadSilos() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSilos() returns true.");
            }

            res = MP_MixsiloHolder.Instance.loadMixsilos();

            if (!res)
            {
                Console.Out.WriteLine("loadMixsilos() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMixsilos() returns true.");
            }

            // PenHolder loads sows before pens, and both come after the silo and mix silo holders.
            res = PenHolder.Instance.loadSows();

            if (!res)
            {
                Console.Out.WriteLine("loadSows() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSows() returns true.");
            }

            // Once this call completes, the patch loop below reads the pen table; if loadPens
            // returned false the loop still runs over whatever table the holder returns.
            res = PenHolder.Instance.loadPens();

            if (!res)
            {
                Console.Out.WriteLine("loadPens() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPens() returns true.");
            }
            
            // Patch for loading Section_Id when going to old database structure
            Pen correctedPen = null;
            // Walks every pen in the table from getAllPensHT and, for a pen whose Id is below 100
            // and differs from its Section_Id, sets Section_Id equal to Id. Example: pen Id 12
            // with Section_Id 3 gets Section_Id 12; pen Id 12 with Section_Id 12, and pen Id 150
            // with any Section_Id, are left as they are.
            foreach (Pen p in ((Hashtable)PenHolder.Instance.getAllPensHT().EntityObject).Values)
                if ((p.Id != p.Section_Id) && (p.Id < 100))
                {
                    // Section_Id is changed on the value returned by p.clone(), not on p, and that
                    // value is what updatePenWithOutLog receives; p itself is never assigned to in
                    // this loop.
                    correctedPen = p.clone();
                    correctedPen.Section_Id = p.Id;
                    PenHolder.Instance.updatePenWithOutLog(correctedPen);   
                }
            
            // Load section after all pens are loaded!
            res = SectionHolder.Instance.loadComponentPerSections();

            // Second SectionHolder pass: it runs after loadPens and the Section_Id patch, whereas
            // the first pass above ran before loadPens was called.
            if (!res)
            {
                Console.Out.WriteLine("loadComponentPerSections() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadComponentPerSections() returns true.");
            }

            res = SectionHolder.Instance.loadSections();

            if (!res)
            {
                Console.Out.WriteLine("loadSections() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSections() returns true.");
            }

            // ProgramProcessHolder is filled one process kind at a time, from mix intakes down to
            // check-in, and only then does loadProgramProcesses run, so every kind-specific load
            // precedes the general one.
            res = ProgramProcessHolder.Instance.loadMixIntakes();

            if (!res)
            {
                Console.Out.WriteLine("loadMixIntakes() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMixIntakes() returns true.");
            }

            res = ProgramProcessHolder.Instance.loadMixings();

            if (!res)
            {
                Console.Out.WriteLine("loadMixings() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMixings() returns true.");
            }

            res = ProgramProcessHolder.Instance.loadResetStarttime();

            if (!res)
            {
                Console.Out.WriteLine("loadResetStarttime() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadResetStarttime() returns true.");
            }

            // Loaded like the other process kinds; a false here leaves this kind in whatever state
            // the failed load produced when loadProgramProcesses runs at the end of the group.
            res = ProgramProcessHolder.Instance.loadDatabaseBackupRestore();

            if (!res)
            {
                Console.Out.WriteLine("loadDatabaseBackupRestore() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadDatabaseBackupRestore() returns true.");
            }

            res = ProgramProcessHolder.Instance.loadClearOrderQueue();

            if (!res)
            {
                Console.Out.WriteLine("loadClearOrderQueue() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadClearOrderQueue() returns true.");
            }
            
            res = ProgramProcessHolder.Instance.loadPauses();

            if (!res)
            {
                Console.Out.WriteLine("loadPauses() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPauses() returns true.");
            }
            
            res = ProgramProcessHolder.Instance.loadRecirculations();

            if (!res)
            {
                Console.Out.WriteLine("loadRecirculations() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadRecirculations() returns true.");
            }
            
            res = ProgramProcessHolder.Instance.loadFeedDistributions();

            if (!res)
            {
                Console.Out.WriteLine("loadFeedDistributions() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadFeedDistributions() returns true.");
            }
            
            res = ProgramProcessHolder.Instance.loadComponentIntakes();

            if (!res)
            {
                Console.Out.WriteLine("loadComponentIntakes() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadComponentIntakes() returns true.");
            }
            
            res = ProgramProcessHolder.Instance.loadWaterDosages();

            if (!res)
            {
                Console.Out.WriteLine("loadWaterDosages() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadWaterDosages() returns true.");
            }

            res = ProgramProcessHolder.Instance.loadTankEmptyings();

            if (!res)
            {
                Console.Out.WriteLine("loadTankEmptyings() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadTankEmptyings() returns true.");
            }
            
            // Each kind in this group has its own ProgramProcessHolder method; a kind loaded after
            // loadProgramProcesses would break the kinds-first order this group keeps.
            res = ProgramProcessHolder.Instance.loadStrategys();

            if (!res)
            {
                Console.Out.WriteLine("loadStrategys() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadStrategys() returns true.");
            }
            
            res = ProgramProcessHolder.Instance.loadGoToAndDos();

            if (!res)
            {
                Console.Out.WriteLine("loadGoToAndDos() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadGoToAndDos() returns true.");
            }
            
            res = ProgramProcessHolder.Instance.loadReturns();

            if (!res)
            {
                Console.Out.WriteLine("loadReturns() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadReturns() returns true.");
            }
            
            res = ProgramProcessHolder.Instance.loadActivationStartStops();

            if (!res)
            {
                Console.Out.WriteLine("loadActivationStartStops() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadActivationStartStops() returns true.");
            }
            
            res = ProgramProcessHolder.Instance.loadCheckDistributions();

            if (!res)
            {
                Console.Out.WriteLine("loadCheckDistributions() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadCheckDistributions() returns true.");
            }
            
            res = ProgramProcessHolder.Instance.loadSynchronizations();

            if (!res)
            {
                Console.Out.WriteLine("loadSynchronizations() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSynchronizations() returns true.");
            }
            
            res = ProgramProcessHolder.Instance.loadSetValveStatus();

            if (!res)
            {
                Console.Out.WriteLine("loadSetValveStatus() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSetValveStatus() returns true.");
            }

            res = ProgramProcessHolder.Instance.loadTransferMixs();

            if (!res)
            {
                Console.Out.WriteLine("loadTransferMixs() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadTransferMixs() returns true.");
            }

            res = ProgramProcessHolder.Instance.loadMidnightCalculations();

            if (!res)
            {
                Console.Out.WriteLine("loadMidnightCalculations() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMidnightCalculations() returns true.");
            }
            
            // Like every call in this group, the database cleaners load is followed by the next
            // kind whatever it returns.
            res = ProgramProcessHolder.Instance.loadDatabaseCleaners();

            if (!res)
            {
                Console.Out.WriteLine("loadDatabaseCleaners() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadDatabaseCleaners() returns true.");
            }
            
            res = ProgramProcessHolder.Instance.loadLiquidMineralIntake();

            if (!res)
            {
                Console.Out.WriteLine("loadLiquidMineralIntake() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadLiquidMineralIntake() returns true.");
            }
            
            res = ProgramProcessHolder.Instance.loadChangeBatchOnPipe();

            if (!res)
            {
                Console.Out.WriteLine("loadChangeBatchOnPipe() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadChangeBatchOnPipe() returns true.");
            }

            res = ProgramProcessHolder.Instance.loadOrderMixture();

            if (!res)
            {
                Console.Out.WriteLine("loadOrderMixture() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadOrderMixture() returns true.");
            }

            res = ProgramProcessHolder.Instance.loadIntakeFromBuffertank();
            
            if (!res)
            {
                Console.Out.WriteLine("loadIntakeFromBuffertank() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadIntakeFromBuffertank() returns true.");
            }
            
            res = ProgramProcessHolder.Instance.loadCheckMixsiloSensor();

            if (!res)
            {
                Console.Out.WriteLine("loadCheckMixsiloSensor() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadCheckMixsiloSensor() returns true.");
            }
            
            res = ProgramProcessHolder.Instance.loadMixDeliveryTiMixsilo();

            if (!res)
            {
                Console.Out.WriteLine("loadMixDeliveryTiMixsilo() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMixDeliveryTiMixsilo() returns true.");
            }
            
            res = ProgramProcessHolder.Instance.loadCheckLogOrderQueue();

            if (!res)
            {
                Console.Out.WriteLine("loadCheckLogOrderQueue() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadCheckLogOrderQueue() returns true.");
            }

            // loadMPTransferMix and loadMPMixIntake run after MP_MixsiloHolder has loaded the mix
            // silos further up; MP_OutletHolder is loaded only after the language step near the
            // end.
            res = ProgramProcessHolder.Instance.loadMPTransferMix();

            if (!res)
            {
                Console.Out.WriteLine("loadMPTransferMix() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMPTransferMix() returns true.");
            }

            res = ProgramProcessHolder.Instance.loadMPMixIntake();

            if (!res)
            {
                Console.Out.WriteLine("loadMPMixIntake()() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMPMixIntake()() returns true.");
            }

            res = ProgramProcessHolder.Instance.loadWaitForIn();

            if (!res)
            {
                Console.Out.WriteLine("loadWaitForIn()() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadWaitForIn()() returns true.");
            }

            res = ProgramProcessHolder.Instance.loadCheckIn();

            if (!res)
            {
                Console.Out.WriteLine("loadCheckIn()() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadCheckIn()() returns true.");
            }
            
            // Runs after every kind-specific load above, including any that returned false, so it
            // always sees all of them attempted.
            res = ProgramProcessHolder.Instance.loadProgramProcesses();

            if (!res)
            {
                Console.Out.WriteLine("loadProgramProcesses() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadProgramProcesses() returns true.");
            }

            // The log of program processes is loaded directly after the program processes
            // themselves.
            res = LogProgramProcessHolder.Instance.loadLogProgramProcesses();

            if (!res)
            {
                Console.Out.WriteLine("loadLogProgramProcesses() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadLogProgramProcesses() returns true.");
            }

            // MixesHolder loads its consist-of records before the mixes, the same order used for
            // batches above.
            res = MixesHolder.Instance.loadMixesConsistOfs();

            if (!res)
            {
                Console.Out.WriteLine("loadMixesConsistOfs() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMixesConsistOfs() returns true.");
            }
            
            res = MixesHolder.Instance.loadMixes();

            if (!res)
            {
                Console.Out.WriteLine("loadMixes() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMixes() returns true.");
            }

            // This is the only FarmListHolder load in the method, and ThisFarm is read from that
            // holder further down.
            res = FarmListHolder.Instance.loadFarmLists();

            if (!res)
            {
                Console.Out.WriteLine("loadFarmLists() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadFarmLists() returns true.");
            }

            // CurveHolder loads its curve points before its curves, so loadCurves runs after the
            // points load has finished.
            res = CurveHolder.Instance.loadCurvePoints();

            if (!res)
            { 
                Console.Out.WriteLine("loadCurvePoints() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            { 
                Console.Out.WriteLine("loadCurvePoints() returns true.");
            }

            res = CurveHolder.Instance.loadCurves();

            if (!res)
            { 
                Console.Out.WriteLine("loadCurves() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            { 
                Console.Out.WriteLine("loadCurves() returns true.");
            }

            // Task schedules are loaded after mixes, farm lists and curves, and before the
            // deferred scale and section values.
            res = TaskScheduleHolder.Instance.loadTaskSchedules();

            if (!res)
            { 
                Console.Out.WriteLine("loadTaskSchedules() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            { 
                Console.Out.WriteLine("loadTaskSchedules() returns true.");
            }

			// Scale values are loaded here, apart from the other ScaleHolder loads, so they follow
			// every holder filled above.
			res = ScaleHolder.Instance.loadScaleValues();

			if (!res)
			{
				Console.Out.WriteLine("loadScaleValues() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadScaleValues() returns true.");
			}

			// Section values come after both section passes and the pen patch, making this the
			// last SectionHolder call.
			res = SectionHolder.Instance.loadSectionValues();

			if (!res)
			{
				Console.Out.WriteLine("loadSectionValues() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadSectionValues() returns true.");
			}

            // GC.Collect() with no arguments forces an immediate collection of all generations
            // once the holders are filled; nothing later in this method reads its outcome.
            GC.Collect();
            Console.Out.WriteLine("Garbage collecting done.");

            // ThisMachine is dereferenced without a null check, so this line throws a
            // NullReferenceException if it is null here; the printed Id and FK_Farm_ID show which
            // machine record the server is running as.
            Console.WriteLine("\nThisMachine has Id set to : " + ProcessControllerHolder.Instance.ThisMachine.Id);
            Console.WriteLine("ThisMachine has FK_FarmId set to : " + ProcessControllerHolder.Instance.ThisMachine.FK_Farm_ID);
            // ThisFarm is likewise read without a null check; its Id can be compared by eye with
            // the FK_Farm_ID printed just above.
            Console.WriteLine("ThisFarm has Id set to : " + FarmListHolder.Instance.ThisFarm.Id +"\n");

            // Start translation.
            loadLanguage();

            // Outlets and the command process are the only loads after the language step, and the
            // interpreter start follows them directly.
            res = MP_OutletHolder.Instance.loadOutlets();

            if (!res)
            {
                Console.Out.WriteLine("loadOutlets() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadOutlets() returns true.");
            }
            // The command process is loaded last so that it is in place before
            // startCommandProcessInterpreter runs; a false result here still lets the interpreter
            // start.
            res = CommandProcessHolder.Instance.loadCommandProcess();

            if (!res)
            {
                Console.Out.WriteLine("loadCommandProcess() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadCommandProcess() returns true.");
            }
            
            // Start pdb event handler 

            CommandInterpreter_BW.Instance.startCommandProcessInterpreter();


        }
    }
}

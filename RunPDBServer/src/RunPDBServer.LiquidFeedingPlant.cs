/*
 * Fills the server's holder singletons at startup in one fixed order, once version checks have
 * passed. loadLiquidFeedingPlant loads the LanrarexSys record and compares its DbRevision with the
 * fourth part of this assembly's version. It then scans the assembly's recorded references for the
 * Firebird client and GenuineChannels versions, and any mismatch ends the process. After that it
 * calls one load method per data set on holders reached through their static Instance property,
 * printing each bool result and pausing for Return on false without aborting. It finishes with a
 * forced garbage collection, prints this machine's and farm's ids, and calls loadLanguage.
 */
using System;
using System.Net.Sockets;
using System.Reflection;

using Lanrarex.Ixvario.PDBServer.BusinessEntities;


namespace RunPDBServer
{
    partial class RunPDBServer
    {
        /// <summary>
        /// Takes no arguments and returns nothing; its whole effect is the state left in the holder
        /// singletons plus console output. Nothing here catches exceptions, so a throwing load, a
        /// failed cast or a null dereference leaves the method at that point and skips every later
        /// load and loadLanguage. Each failed load blocks on Console.ReadLine until Return is
        /// pressed. If standard input is redirected and already at its end, ReadLine returns null
        /// at once and startup moves on without waiting.
        /// </summary>
        private static void loadLiquidFeedingPlant()
        {
            // Shared by every load call below and overwritten by each one, so it only ever holds
            // the latest result. Once the sequence moves on, the only record of which earlier
            // loads returned false is the console lines.
            bool success;

            // load LanrarexSys
            success = LanrarexSysHolder.Instance.loadLanrarexSys();
            // A false result here does not stop startup. The version check below still reads the
            // LanrarexSys entity from the holder.
            if (!success)
            {
                // Every load call in this method is followed by this same failure pattern: report
                // the false result, prompt, then block on ReadLine. The wait holds the message on
                // screen until input arrives. Startup always continues afterwards.
                Console.Out.WriteLine("\nloadLanrarexSys() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                // The success line has the same shape for every load, so the console ends up
                // listing each load that ran, in the order it ran.
                Console.Out.WriteLine("\nloadLanrarexSys() returns true.");
            }

            // The cast expects the holder's EntityObject to be a LanrarexSys. This runs whether or
            // not the load above succeeded.
            LanrarexSys lanrarexSys = (LanrarexSys)LanrarexSysHolder.Instance.getLanrarexSys().EntityObject;

            // DbRevision is turned into text with ToString, so the check below compares two
            // strings, not two numbers.
            String sDbRev = lanrarexSys.DbRevision.ToString();
            sDbRev.Trim();

            String sServerRev = Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString();
            sServerRev.Trim();

            if (sServerRev != sDbRev)
            {
                // Both revisions are printed before exiting. The text says only that they differ,
                // not which side is older.
                Console.Out.WriteLine("\nDatabase and server version mismatch!\n");
                Console.Out.WriteLine("Database version  : " + sDbRev);
                Console.Out.WriteLine("Server version    : " + sServerRev);

                Console.Out.WriteLine("\nPlease update your database to the correct version.");
                Console.Out.WriteLine("\nPress Return to close the server...");
                // The process is held here until Return is pressed or input reaches its end.
                Console.ReadLine();
                // Ends the whole process with exit code 0, so the exit code alone does not signal
                // the mismatch. None of the later loads run, and neither does loadLanguage.
                System.Environment.Exit(0);
            }
            else
            {
                // Match branch: logs both revisions anyway and falls through to the library
                // checks.
                Console.Out.WriteLine("\nDatabase and server version match.");
                Console.Out.WriteLine("Database version  : " + sDbRev);
                Console.Out.WriteLine("Server version    : " + sServerRev + "\n");
            }

            #region check for correct FirebirdSql.Data.FirebirdClient
            FirebirdSql.Data.Services.FbStatistical statistical = new FirebirdSql.Data.Services.FbStatistical();

            // GetReferencedAssemblies reads the references recorded in the server assembly's
            // metadata when it was built, not the assemblies actually loaded at run time. These
            // checks therefore test what the build was compiled against. The array is fetched once
            // and walked by both checks below. Entry order does not matter, and if no entry
            // carries the checked name, the check passes without any output.
            AssemblyName[] asm = Assembly.GetExecutingAssembly().GetReferencedAssemblies();
            foreach (AssemblyName asmName in asm)
            {
                // Both parts must hold to trigger the exit. The reference name must equal
                // "FirebirdSql.Data.Firebird" exactly (case-sensitive), and its version text must
                // differ from the FirebirdSql_Data_Firebird_Version field. Version.ToString joins
                // the defined parts with dots, so the field has to be written in that same dotted
                // four-part form for a match.
                if ((asmName.Name == "FirebirdSql.Data.Firebird") && (asmName.Version.ToString() != FirebirdSql_Data_Firebird_Version))
                {
                    Console.WriteLine("Incorrect FirebirdSql.Data.Firebird version");
                    // The version shown is taken straight from the metadata entry that failed the
                    // test above.
                    Console.WriteLine("Version found: " + asmName.Version.ToString());
                    Console.WriteLine("Version required by program: 1.5.4.0");
                    Console.Out.WriteLine("\nPress Return to close the server...");
                    Console.ReadLine();
                    // Same exit as the revision check: code 0, and nothing after this point runs,
                    // not even the GenuineChannels check.
                    System.Environment.Exit(0);
                }
            }
            #endregion
            #region check for correct Genuine_Channels
            // Second pass over the same reference array, this time for the GenuineChannels
            // assembly. It only runs once the Firebird check has passed, so at most one library
            // mismatch is reported per start.
            foreach (AssemblyName asmName in asm)
            {
                // The assembly name tested is "GenuineChannels", without the underscore used in
                // the Genuine_Channels_Version field name. The version comparison works on dotted
                // text exactly as in the Firebird check.
                if ((asmName.Name == "GenuineChannels") && (asmName.Version.ToString() != Genuine_Channels_Version))
                {
                    Console.WriteLine("Incorrect Genuine_Channels_Version");
                    Console.WriteLine("Version found: " + asmName.Version.ToString());
                    Console.WriteLine("Version required by program: 2.5.0.116");
                    Console.Out.WriteLine("\nPress Return to close the server...");
                    Console.ReadLine();
                    // Exits with code 0 like the other checks. Past this loop there are no further
                    // version tests, and every later problem is reported without stopping.
                    System.Environment.Exit(0);
                }
            }
            #endregion

            // First ordinary load after the checks. From here on each call returns a bool that is
            // printed and, when false, waited on. A false result never stops startup, so later
            // loads run whatever earlier ones returned.
            success = TransferIdHolder.Instance.loadTransferId();
            if (!success)
            {
                Console.Out.WriteLine("loadTransferId() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadTransferId() returns true.");
            }

            // UserDataHolder is loaded right after the transfer id and ahead of all plant
            // definition, alarm and equipment data.
            success = UserDataHolder.Instance.loadUserData();
            if (!success)
            {
                Console.Out.WriteLine("loadUserData() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadUserData() returns true.");
            }


            // load array that holds the plant definitions
            success = PlantDefinitionHolder.Instance.loadPlantDefinition();
            // The plant definition and its settings live in two separate singletons,
            // PlantDefinitionHolder here and PlantDefinitionSettingHolder next. Each has its own
            // load and its own result.
            if (!success)
            {
                Console.Out.WriteLine("loadPlantDefinition() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPlantDefinition() returns true.");
            }

            // load array that holds the plant definitiosetting
            success = PlantDefinitionSettingHolder.Instance.loadPlantDefinitionSetting();
            // Second of the two plant definition loads; it runs even when the definitions above
            // returned false.
            if (!success)
            {
                Console.Out.WriteLine("loadPlantDefinitionSetting() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPlantDefinitionSetting() returns true.");
            }



            // load array that holds the string settings
            success = SystemSettingsHolder.Instance.loadSystemSettings();
            // SystemSettingsHolder is filled before the SMS gateways and before the SMS service
            // agent's init call further down.
            if (!success)
            {
                Console.Out.WriteLine("loadSystemSettings() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSystemSettings() returns true.");
            }

			// load array that holds SMS GateWays
			success = SMSGateWayHolder.Instance.loadSMSGateWays();
			// SMSGateWayHolder's result is only reported here. The agent init below runs whatever
			// this returned.
			if ( !success )
			{
					Console.Out.WriteLine("loadSMSGateWays() returns false!!!");
					Console.WriteLine("Press Return to continue...");
					Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadSMSGateWays() returns true.");
			}

            // load array that holds the throttle valve table settings
            success = DualPipeSettingsHolder.Instance.loadThrottleValveTablePoint();
            // DualPipeSettingsHolder gets two separate calls: throttle valve table points first,
            // then the dual pipe settings in the next block. Each is reported on its own, so one
            // can fail while the other succeeds.
            if (!success)
            {
                Console.Out.WriteLine("loadThrottleValveTablePoint() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadThrottleValveTablePoint() returns true.");
            }

            // load array that holds the dual pipe settings
            success = DualPipeSettingsHolder.Instance.loadDualPipeSettings();
            // Second DualPipeSettingsHolder call, placed after the throttle valve table points.
            if (!success)
            {
                Console.Out.WriteLine("loadDualPipeSettings() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadDualPipeSettings() returns true.");
            }

			// Initialize SMS Service Agent
			Lanrarex.Ixvario.PDBServer.ServiceAgents.SmsServiceAgent.Instance.init();
			// Printed unconditionally once init returns. No result from init is checked, and the
			// line appears even if loadSMSGateWays failed above. Unlike the loads, the init call
			// has no pause-on-failure branch.
			Console.WriteLine("SMSGateway Initialized");
			
            // load array that holds the hard alarms
            success = AlarmHolder.Instance.loadHardAlarms();
            // AlarmHolder is loaded in two steps, hard alarms here and soft alarms next, each with
            // its own result line.
            if (!success)
            {
                Console.Out.WriteLine("loadHardAlarms() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadHardAlarms() returns true.");
            }
            // load array that holds the soft alarms
            success = AlarmHolder.Instance.loadSoftAlarms();
            // Soft alarms load second; a false from the hard alarm load above does not skip this
            // call.
            if (!success)
            {
                Console.Out.WriteLine("loadSoftAlarms() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSoftAlarms() returns true.");
            }

            // load array that holds the log batchs
            success = LogBatchHolder.Instance.loadLogBatch();
            // The log holders follow as separate singletons, loaded in this order: batches,
            // orders, events, on/off records and pen logs.
            if (!success)
            {
                Console.Out.WriteLine("loadLogBatch() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadLogBatch() returns true.");
            }

            // load array that holds the log orders
            success = LogOrderHolder.Instance.loadLogOrders();
            // LogOrderHolder is loaded after LogBatchHolder and before LogEventHolder.
            if (!success)
            {
                Console.Out.WriteLine("loadLogOrders() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadLogOrders() returns true.");
            }

            // load array that holds the log events
            success = LogEventHolder.Instance.loadLogEvents();
            if (!success)
            {
                Console.Out.WriteLine("loadLogEvents() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadLogEvents() returns true.");
            }

            // load array that holds the log on and off
            success = LogOnOffHolder.Instance.loadLogOnOff();
            if (!success)
            {
                Console.Out.WriteLine("loadLogOnOff() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadLogOnOff() returns true.");
            }

            // load array that holds the pen logs
            success = PenLogHolder.Instance.loadPenLogs();
            // PenLogHolder is loaded here, well before PenHolder's sows and pens further down.
            if (!success)
            {
                Console.Out.WriteLine("loadPenLogs() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPenLogs() returns true.");
            }

            // load array that holds the persistent program line states
            success = PersistentProgramLineStateHolder.Instance.loadPersistentProgramLineState();
            // Four persistent-state holders come next, in this order: program line state,
            // parallel-out activation, interpreter state and clock state. Each reports
            // independently.
            if (!success)
            {
                Console.Out.WriteLine("loadPersistentProgramLineState() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPersistentProgramLineState() returns true.");
            }

            // load array that holds the persistent ParallelOutActivated states
            success = PersistentParallelOutActivatedHolder.Instance.loadPersistentParallelOutActivated();
            if (!success)
            {
                Console.Out.WriteLine("loadPersistentParallelOutActivated() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPersistentParallelOutActivated() returns true.");
            }

            // load array that holds the persistent program states
            success = PersistentProgramInterpreterStateHolder.Instance.loadPersistentProgramInterpreterState();
            // The interpreter state loads after the line state and parallel-out data and before
            // the clock state.
            if (!success)
            {
                Console.Out.WriteLine("loadPersistentProgramInterpreterState() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPersistentProgramInterpreterState() returns true.");
            }

            // load array that holds the persistent program clock states
            success = PersistentProgramClockStateHolder.Instance.loadPersistentProgramClockState();
            if (!success)
            {
                Console.Out.WriteLine("loadPersistentProgramClockState() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPersistentProgramClockState() returns true.");
            }

            // load array that holds the all the physic io
            success = LogicalToPhysicalHolder.Instance.loadPhysicIO();
            // LogicalToPhysicalHolder takes three calls in a row: physical IO, logical IO, then
            // the IsHeavyThreaded data. They share one singleton, but each has its own result
            // check.
            if (!success)
            {
                Console.Out.WriteLine("loadPhysicIO() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPhysicIO() returns true.");
            }

            // load array that holds the all the logical io
            success = LogicalToPhysicalHolder.Instance.loadLogicIO();
            if (!success)
            {
                Console.Out.WriteLine("loadLogicIO() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadLogicIO() returns true.");
            }

            // load array that holds the Is Heavy Threaded from IO
            success = LogicalToPhysicalHolder.Instance.loadIsHeavyThreaded();
            // Last of the three LogicalToPhysicalHolder calls, after both IO sets have been
            // attempted.
            if (!success)
            {
                Console.Out.WriteLine("loadIsHeavyThreaded() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadIsHeavyThreaded() returns true.");
            }

            // load array that holds the io moduls
            success = IOModuleHolder.Instance.loadIOModuls();
            // IOModuleHolder and CANBusHolder are loaded right after the IO mapping calls.
            if (!success)
            {
                Console.Out.WriteLine("loadIOModuls() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadIOModuls() returns true.");
            }

            // load array that holds the can busses
            success = CANBusHolder.Instance.loadCANBus();
            if (!success)
            {
                Console.Out.WriteLine("loadCANBus() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadCANBus() returns true.");
            }

            // load array that holds the equipment lists
            success = ComponentHolder.Instance.loadEquipmentLists();
            // ComponentHolder is filled by three calls: equipment lists, then have-equipment
            // entries, then components.
            if (!success)
            {
                Console.Out.WriteLine("loadEquipmentLists() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadEquipmentLists() returns true.");
            }

            // load array that holds the have equipment
            success = ComponentHolder.Instance.loadHaveEquipments();
            if (!success)
            {
                Console.Out.WriteLine("loadHaveEquipments() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadHaveEquipments() returns true.");
            }

            // load array that holds the components
            success = ComponentHolder.Instance.loadComponents();
            // Components load last of the three ComponentHolder calls, after both equipment loads.
            if (!success)
            {
                Console.Out.WriteLine("loadComponents() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadComponents() returns true.");
            }

            // load array that holds the batch consist of
            success = BatchHolder.Instance.loadBatchConsistOfs();
            // BatchHolder order is consist-ofs, then batches, then temp consist-ofs. The temp set
            // has its own call after the batches.
            if (!success)
            {
                Console.Out.WriteLine("loadBatchConsistOfs() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadBatchConsistOfs() returns true.");
            }
            // load array that holds the batch
            success = BatchHolder.Instance.loadBatches();
            if (!success)
            {
                Console.Out.WriteLine("loadBatches() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadBatches() returns true.");
            }

            // load array that holds the temp batch consist of
            success = BatchHolder.Instance.loadTempBatchConsistOfs();
            // Temp consist-ofs are the last BatchHolder call in this method.
            if (!success)
            {
                Console.Out.WriteLine("loadTempBatchConsistOfs() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadTempBatchConsistOfs() returns true.");
            }

            // load array that holds the scales
            success = ScaleHolder.Instance.loadScales();
            // ScaleHolder gets three calls in this run: scales, scale components and scale
            // settings. Its fourth call, loadScaleValues, is placed near the end of the method
            // after curves and task schedules.
            if (!success)
            {
                Console.Out.WriteLine("loadScales() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadScales() returns true.");
            }

            // load array that holds the scales components
            success = ScaleHolder.Instance.loadScaleComponents();
            if (!success)
            {
                Console.Out.WriteLine("loadScaleComponents() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadScaleComponents() returns true.");
            }

            // load array that holds the scale settings
            success = ScaleHolder.Instance.loadScaleSettings();
            if (!success)
            {
                Console.Out.WriteLine("loadScaleSettings() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadScaleSettings() returns true.");
            }

            // load array that holds the remote scales
            success = RemoteScaleHolder.Instance.loadRemoteScale();
            // RemoteScaleHolder is a separate singleton from ScaleHolder and is loaded after the
            // three ScaleHolder calls above.
            if (!success)
            {
                Console.Out.WriteLine("loadRemoteScale() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadRemoteScale() returns true.");
            }


            // load arry that holds the references
            success = ReferenceHolder.Instance.loadReference();
            // ReferenceHolder loads before pipes, valves and silos.
            if (!success)
            {
                Console.Out.WriteLine("loadReference() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadReference() returns true.");
            }

            // load array that holds the pipes
            success = PipeHolder.Instance.loadPipes();
            if (!success)
            {
                Console.Out.WriteLine("loadPipes() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPipes() returns true.");
            }

            // load array that holds the feeding valves
            success = FeedingValveHolder.Instance.loadFeedingValves();
            // FeedingValveHolder loads the valves here and the valve groups in the next block.
            if (!success)
            {
                Console.Out.WriteLine("loadFeedingValves() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadFeedingValves() returns true.");
            }


            // load array that holds the feeding valve groups
            success = FeedingValveHolder.Instance.loadFeedingValveGroups();
            if (!success)
            {
                Console.Out.WriteLine("loadFeedingValveGroups() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadFeedingValveGroups() returns true.");
            }

            // load array that holds the silos
            success = SiloHolder.Instance.loadSilos();
            // SiloHolder is loaded once, between the valve groups and the pen data.
            if (!success)
            {
                Console.Out.WriteLine("loadSilos() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSilos() returns true.");
            }

            // load array that holds the sows
            success = PenHolder.Instance.loadSows();
            // PenHolder loads sows before pens, each with its own result.
            if (!success)
            {
                Console.Out.WriteLine("loadSows() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSows() returns true.");
            }

            // load array that holds the pens
            success = PenHolder.Instance.loadPens();
            if (!success)
            {
                Console.Out.WriteLine("loadPens() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPens() returns true.");
            }

            // load array that holds the components per section
            success = SectionHolder.Instance.loadComponentPerSections();

            // SectionHolder loads the component-per-section entries before the sections
            // themselves. Its third call, loadSectionValues, is the last load in the method.
            if (!success)
            {
                Console.Out.WriteLine("loadComponentPerSections() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadComponentPerSections() returns true.");
            }



            // load array that holds the sections
            success = SectionHolder.Instance.loadSections();
            if (!success)
            {
                Console.Out.WriteLine("loadSections() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSections() returns true.");
            }


            // load array that holds the mixintake
            success = ProgramProcessHolder.Instance.loadMixIntakes();
            // Start of the ProgramProcessHolder block. Here 35 per-kind loads, from mix intakes
            // through residue-free feeding, run one after another, each reported on its own,
            // before loadProgramProcesses is called on the same holder.
            if (!success)
            {
                Console.Out.WriteLine("loadMixIntakes() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMixIntakes() returns true.");
            }

            // load array that holds the mixings
            success = ProgramProcessHolder.Instance.loadMixings();
            if (!success)
            {
                Console.Out.WriteLine("loadMixings() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMixings() returns true.");
            }

            // load array that holds the resetstarttimes
            success = ProgramProcessHolder.Instance.loadResetStarttime();
            if (!success)
            {
                Console.Out.WriteLine("loadResetStarttime() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadResetStarttime() returns true.");
            }

            // load array that holds the database backup restores
            success = ProgramProcessHolder.Instance.loadDatabaseBackupRestore();
            if (!success)
            {
                Console.Out.WriteLine("loadDatabaseBackupRestore() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadDatabaseBackupRestore() returns true.");
            }

            // load array that holds the clear order queues
            success = ProgramProcessHolder.Instance.loadClearOrderQueue();
            // Clear order queues, like every kind in this block, are loaded through
            // ProgramProcessHolder rather than a holder of their own.
            if (!success)
            {
                Console.Out.WriteLine("loadClearOrderQueue() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadClearOrderQueue() returns true.");
            }

            // load array that holds the pauses
            success = ProgramProcessHolder.Instance.loadPauses();
            if (!success)
            {
                Console.Out.WriteLine("loadPauses() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadPauses() returns true.");
            }

            // load array that holds the recirculations
            success = ProgramProcessHolder.Instance.loadRecirculations();
            if (!success)
            {
                Console.Out.WriteLine("loadRecirculations() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadRecirculations() returns true.");
            }

            // load array that holds the feed distributions
            success = ProgramProcessHolder.Instance.loadFeedDistributions();
            if (!success)
            {
                Console.Out.WriteLine("loadFeedDistributions() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadFeedDistributions() returns true.");
            }

            // load array that holds the componentintakes
            success = ProgramProcessHolder.Instance.loadComponentIntakes();
            if (!success)
            {
                Console.Out.WriteLine("loadComponentIntakes() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadComponentIntakes() returns true.");
            }

            // load array that holds the water dosages
            success = ProgramProcessHolder.Instance.loadWaterDosages();
            if (!success)
            {
                Console.Out.WriteLine("loadWaterDosages() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadWaterDosages() returns true.");
            }

            // load array that holds the tank emptyings
            success = ProgramProcessHolder.Instance.loadTankEmptyings();
            if (!success)
            {
                Console.Out.WriteLine("loadTankEmptyings() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadTankEmptyings() returns true.");
            }

            // load array that holds the strategys
            success = ProgramProcessHolder.Instance.loadStrategys();
            if (!success)
            {
                Console.Out.WriteLine("loadStrategys() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadStrategys() returns true.");
            }

            // load array that holds the gotosanddos
            success = ProgramProcessHolder.Instance.loadGoToAndDos();
            if (!success)
            {
                Console.Out.WriteLine("loadGoToAndDos() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadGoToAndDos() returns true.");
            }

            // load array that holds the returns
            success = ProgramProcessHolder.Instance.loadReturns();
            if (!success)
            {
                Console.Out.WriteLine("loadReturns() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadReturns() returns true.");
            }

            // load array that holds the activationstartstops
            success = ProgramProcessHolder.Instance.loadActivationStartStops();
            if (!success)
            {
                Console.Out.WriteLine("loadActivationStartStops() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadActivationStartStops() returns true.");
            }

            // load array that holds the check distributions
            success = ProgramProcessHolder.Instance.loadCheckDistributions();
            if (!success)
            {
                Console.Out.WriteLine("loadCheckDistributions() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadCheckDistributions() returns true.");
            }

            // load array that holds the synchronizations
            success = ProgramProcessHolder.Instance.loadSynchronizations();
            if (!success)
            {
                Console.Out.WriteLine("loadSynchronizations() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSynchronizations() returns true.");
            }

            // load array that holds the setvalvestatus
            success = ProgramProcessHolder.Instance.loadSetValveStatus();
            if (!success)
            {
                Console.Out.WriteLine("loadSetValveStatus() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSetValveStatus() returns true.");
            }

            // load array that holds the TransferMix
            success = ProgramProcessHolder.Instance.loadTransferMixs();
            if (!success)
            {
                Console.Out.WriteLine("loadTransferMixs() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadTransferMixs() returns true.");
            }

            // load array that holds the Midnight calculations 
            success = ProgramProcessHolder.Instance.loadMidnightCalculations();
            // Midnight calculations and database cleaners are loaded here as program process kinds
            // on the same holder. TaskScheduleHolder is loaded separately, later in the method.
            if (!success)
            {
                Console.Out.WriteLine("loadMidnightCalculations() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMidnightCalculations() returns true.");
            }

            // load array that holds the DatabaseCleaners
            success = ProgramProcessHolder.Instance.loadDatabaseCleaners();
            if (!success)
            {
                Console.Out.WriteLine("loadDatabaseCleaners() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadDatabaseCleaners() returns true.");
            }


            // load array that holds the IntakeLiquidMineral
            success = ProgramProcessHolder.Instance.loadLiquidMineralIntake();
            if (!success)
            {
                Console.Out.WriteLine("loadLiquidMineralIntake() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadLiquidMineralIntake() returns true.");
            }

            // load array that holds the ChangeBatchOnPipe
            success = ProgramProcessHolder.Instance.loadChangeBatchOnPipe();
            if (!success)
            {
                Console.Out.WriteLine("loadChangeBatchOnPipe() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadChangeBatchOnPipe() returns true.");
            }

            // load array that holds the OrderMixture
            success = ProgramProcessHolder.Instance.loadOrderMixture();
            if (!success)
            {
                Console.Out.WriteLine("loadOrderMixture() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadOrderMixture() returns true.");
            }

            // load array that holds the IntakeFromBuffertank
            success = ProgramProcessHolder.Instance.loadIntakeFromBuffertank();
            if (!success)
            {
                Console.Out.WriteLine("loadIntakeFromBuffertank() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadIntakeFromBuffertank() returns true.");
            }

            // load array that holds the CheckMixsiloSensor
            success = ProgramProcessHolder.Instance.loadCheckMixsiloSensor();
            if (!success)
            {
                Console.Out.WriteLine("loadCheckMixsiloSensor() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadCheckMixsiloSensor() returns true.");
            }

            // load array that holds the MixDeliveryTiMixsilo
            success = ProgramProcessHolder.Instance.loadMixDeliveryTiMixsilo();
            if (!success)
            {
                Console.Out.WriteLine("loadMixDeliveryTiMixsilo() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMixDeliveryTiMixsilo() returns true.");
            }
            // load array that holds the CheckLogOrderQueue
            success = ProgramProcessHolder.Instance.loadCheckLogOrderQueue();
            if (!success)
            {
                Console.Out.WriteLine("loadCheckLogOrderQueue() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadCheckLogOrderQueue() returns true.");
            }

            // load array that holds the MPTransferMix
            success = ProgramProcessHolder.Instance.loadMPTransferMix();
            // The MP-prefixed loads for transfer mix and mix intake are calls distinct from
            // loadTransferMixs and loadMixIntakes earlier in the block.
            if (!success)
            {
                Console.Out.WriteLine("loadMPTransferMix() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMPTransferMix() returns true.");
            }

            // load array that holds the load MPMixIntake
            success = ProgramProcessHolder.Instance.loadMPMixIntake();
            if (!success)
            {
                Console.Out.WriteLine("loadMPMixIntake()() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMPMixIntake()() returns true.");
            }

            // load array that holds the load WaitForIn
            success = ProgramProcessHolder.Instance.loadWaitForIn();
            if (!success)
            {
                Console.Out.WriteLine("loadWaitForIn()() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadWaitForIn()() returns true.");
            }

            // load array that holds the load CheckIn
            success = ProgramProcessHolder.Instance.loadCheckIn();
            if (!success)
            {
                Console.Out.WriteLine("loadCheckIn()() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadCheckIn()() returns true.");
            }

            // load array that holds the load DFOrderMixture
            success = ProgramProcessHolder.Instance.loadDFOrderMixture();
            // loadDFOrderMixture is a separate call from loadOrderMixture above; both run each
            // time this method runs.
            if (!success)
            {
                Console.Out.WriteLine("loadDFOrderMixture()() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadDFOrderMixture()() returns true.");
            }
            // load array that holds the load ResidueFreeIntake
            success = ProgramProcessHolder.Instance.loadResidueFreeIntake();
            if (!success)
            {
                Console.Out.WriteLine("loadResidueFreeIntake()() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadResidueFreeIntake()() returns true.");
            }
            // load array that holds the load ResidueFreeFeeding
            success = ProgramProcessHolder.Instance.loadResidueFreeFeeding();
            // Last of the 35 per-kind ProgramProcessHolder loads.
            if (!success)
            {
                Console.Out.WriteLine("loadResidueFreeFeeding()() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadResidueFreeFeeding()() returns true.");
            }

            // load the programprocesses
            success = ProgramProcessHolder.Instance.loadProgramProcesses();
            // Called after all 35 per-kind loads on ProgramProcessHolder; it is the last call on
            // that holder in this method.
            if (!success)
            {
                Console.Out.WriteLine("loadProgramProcesses() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadProgramProcesses() returns true.");
            }

            // load the programprocesses for log
            success = LogProgramProcessHolder.Instance.loadLogProgramProcesses();
            // LogProgramProcessHolder is a separate singleton, loaded straight after the program
            // processes.
            if (!success)
            {
                Console.Out.WriteLine("loadLogProgramProcesses() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadLogProgramProcesses() returns true.");
            }

            // load array that holds the mixes consistsof
            success = MixesHolder.Instance.loadMixesConsistOfs();
            // MixesHolder follows the same shape as BatchHolder: consist-ofs first, then the
            // mixes.
            if (!success)
            {
                Console.Out.WriteLine("loadMixesConsistOfs() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMixesConsistOfs() returns true.");
            }

            // load array that holds the mixes
            success = MixesHolder.Instance.loadMixes();
            if (!success)
            {
                Console.Out.WriteLine("loadMixes() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadMixes() returns true.");
            }

            // load array that holds the farm lists
            success = FarmListHolder.Instance.loadFarmLists();
            // FarmListHolder is filled here. The ThisFarm property read at the end of the method
            // belongs to this same holder.
            if (!success)
            {
                Console.Out.WriteLine("loadFarmLists() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadFarmLists() returns true.");
            }

            // load array that holds the curve points
            success = CurveHolder.Instance.loadCurvePoints();
            // CurveHolder loads curve points before curves.
            if (!success)
            {
                Console.Out.WriteLine("loadCurvePoints() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadCurvePoints() returns true.");
            }

            // load array that holds the curves
            success = CurveHolder.Instance.loadCurves();
            if (!success)
            {
                Console.Out.WriteLine("loadCurves() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadCurves() returns true.");
            }

            // load array that holds the TaskSchedules
            success = TaskScheduleHolder.Instance.loadTaskSchedules();
            // TaskScheduleHolder is loaded once, after curves and before the late scale and
            // section value loads.
            if (!success)
            {
                Console.Out.WriteLine("loadTaskSchedules() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadTaskSchedules() returns true.");
            }


            // load array that holds the scalevalues
            success = ScaleHolder.Instance.loadScaleValues();
            // loadScaleValues runs apart from the other ScaleHolder loads, after nearly every
            // other holder. Moving it up would change which holders are already filled when it
            // runs.
            if (!success)
            {
                Console.Out.WriteLine("loadScaleValues() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadScaleValues() returns true.");
            }

            // load array that holds the sectionvalues
            success = SectionHolder.Instance.loadSectionValues();
            // Last load of the method; after it, no further result checks happen.
            if (!success)
            {
                Console.Out.WriteLine("loadSectionValues() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSectionValues() returns true.");
            }

            // Forces a full, blocking collection of all generations once every load has run. It
            // only reclaims unreachable objects; anything the holders still reference stays.
            GC.Collect();
            Console.Out.WriteLine("Garbage collecting done.");

            // These lines dereference ProcessControllerHolder.Instance.ThisMachine, which no call
            // in this method loads, and FarmListHolder.Instance.ThisFarm. If either property is
            // null, a NullReferenceException ends the method here and loadLanguage never runs.
            Console.WriteLine("\nThisMachine has Id set to : " + ProcessControllerHolder.Instance.ThisMachine.Id);
            // The machine's FK_Farm_ID and the farm's Id are printed one after another; nothing
            // here compares them.
            Console.WriteLine("ThisMachine has FK_FarmId set to : " + ProcessControllerHolder.Instance.ThisMachine.FK_Farm_ID);
            Console.WriteLine("ThisFarm has Id set to : " + FarmListHolder.Instance.ThisFarm.Id + "\n");

            // Last step. It is reached only when the version checks passed and nothing above
            // threw, and it runs whatever the load results were.
            loadLanguage();
        }
    }
}

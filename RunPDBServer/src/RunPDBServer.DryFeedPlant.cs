/*
 * Builds the server's in-memory plant model from the database at startup, in one long fixed
 * sequence. It first loads the system record and stops the process unless that record's database
 * revision equals the revision part of the running assembly's version. It then checks the recorded
 * versions of two referenced libraries. After that it calls a long series of singleton holder
 * loaders, each returning a bool. A false result is printed and waits for Return but never ends
 * startup. Between the loads it starts the SMS agent, pulse counter monitoring and the command
 * interpreter, each placed after the data loaded just before it.
 */
using System;
using System.Reflection;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using FirebirdSql.Data.Services;

namespace RunPDBServer
{
	partial class RunPDBServer
	{
		/// <summary>
		/// Returns nothing, so a caller cannot tell whether any load failed. Progress and failures
		/// appear only as console text. The only early ends are the Environment.Exit(0) calls on a
		/// version mismatch, and those happen before any holder other than the system record has
		/// been loaded.
		/// </summary>
		private static void loadDryFeedPlant()
		{
			// The system record is loaded first because the revision check just below reads its
			// entity. The method gives no other holder access to that record.
			bool result = LanrarexSysHolder.Instance.loadLanrarexSys();
			// Every load step below follows this same pattern. False prints a message and blocks
			// for Return, then execution carries on to the next loader exactly as if the load had
			// worked. Only the version checks stop the server.
			if (!result)
			{
				Console.Out.WriteLine("\nloadLanrarexSys() returns false!!!");
				Console.WriteLine("Press Return to continue...");
                // Blocks until a line is entered on the console. When standard input is redirected
                // and already at end of stream, ReadLine returns null at once, so an unattended
                // start does not wait here.
                Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("\nloadLanrarexSys() returns true.");
			}

			//Check dababase version
			LanrarexSys lanrarexSys = (LanrarexSys)(LanrarexSysHolder.Instance.getLanrarexSys().EntityObject);
			string DataBaseVersion;
			// The revision is turned into text so that it can be compared as a string with the
			// assembly revision built below.
			DataBaseVersion = lanrarexSys.DbRevision.ToString();
			DataBaseVersion.Trim();

			string ServerVersion;
			ServerVersion = Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString();
			ServerVersion.Trim();
			if (ServerVersion != DataBaseVersion)
			{
				Console.Out.WriteLine("\nDatabase and server version mismatch!\n");
				Console.Out.WriteLine("Database version  : " + DataBaseVersion);
				Console.Out.WriteLine("Server version    : " + ServerVersion);
				Console.Out.WriteLine("\nPlease update your database to the correct version.");
				Console.Out.WriteLine("\nPress Return to close the server...");
				Console.ReadLine();
				// Exits with code 0 even though startup failed, so a supervisor that reads the
				// exit code sees a normal end. No loader below has run yet, so nothing else is
				// read from a database with the wrong revision.
				Environment.Exit(0);
			}
			else
			{
				// On a match, both values are printed anyway, so the console log of every start
				// records which revision was running.
				Console.Out.WriteLine("\nDatabase and server version match.");
				Console.Out.WriteLine("Database version  : " + DataBaseVersion);
				Console.Out.WriteLine("Server version    : " + ServerVersion + "\n");
			}
			
			FbStatistical statistics = new FbStatistical();
			AssemblyName[] AssemblyNames;
            // GetReferencedAssemblies returns the references recorded in this assembly's metadata.
            // The checks below therefore compare the versions this build was compiled against, not
            // the files that happen to be loaded at run time.
            AssemblyNames = System.Reflection.Assembly.GetExecutingAssembly().GetReferencedAssemblies();

			// A reference name that is absent from the list passes silently. The check fires only
			// when a reference with exactly this name exists and its version text differs from the
			// expected field.
			foreach (AssemblyName ass in AssemblyNames)
			{
				if (ass.Name == "FirebirdSql.Data.Firebird" && ass.Version.ToString() != FirebirdSql_Data_Firebird_Version)
				{
					Console.WriteLine("Incorrect FirebirdSql.Data.Firebird version");
					Console.WriteLine("Version found: " + ass.Version.ToString());
					// The required version printed here is a literal, separate from the field that
					// the comparison uses. Changing the field does not change this message, so
					// both have to be edited together.
					Console.WriteLine("Version required by program: 1.5.4.0");
					Console.Out.WriteLine("\nPress Return to close the server...");
					Console.ReadLine();
					Environment.Exit(0);
				}
			}
			// A second pass over the same array, this time for the channel library. Because the
			// first loop exits on a mismatch, a wrong version in both libraries reports only the
			// first one.
			foreach (AssemblyName ass in AssemblyNames)
			{
				if (ass.Name == "GenuineChannels" && ass.Version.ToString() != Genuine_Channels_Version)
				{
					Console.WriteLine("Incorrect Genuine_Channels_Version");
					Console.WriteLine("Version found: " + ass.Version.ToString());
					// As with the first library, the printed requirement is literal text and is
					// not taken from Genuine_Channels_Version.
					Console.WriteLine("Version required by program: 2.5.0.116");
					Console.Out.WriteLine("\nPress Return to close the server...");
					Console.ReadLine();
					Environment.Exit(0);
				}
			}

            // This is the first holder load after the checks. From here on each loader runs once,
            // in the order written, whatever the loaders before it returned.
            result = TransferIdHolder.Instance.loadTransferId();
            if (!result)
            {
                Console.Out.WriteLine("loadTransferId() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadTransferId() returns true.");
            }

			// User data, plant definition, plant definition setting and system settings all load
			// before any equipment or process data. Keep new steps below them unless the shown
			// order is deliberately changed.
			result = UserDataHolder.Instance.loadUserData();
			if (!result)
			{
				Console.Out.WriteLine("loadUserData() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadUserData() returns true.");
			}
			result = PlantDefinitionHolder.Instance.loadPlantDefinition();
			if (!result)
			{
				Console.Out.WriteLine("loadPlantDefinition() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadPlantDefinition() returns true.");
			}
			result = PlantDefinitionSettingHolder.Instance.loadPlantDefinitionSetting();
			if (!result)
			{
				Console.Out.WriteLine("loadPlantDefinitionSetting() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadPlantDefinitionSetting() returns true.");
			}
            result = SystemSettingsHolder.Instance.loadSystemSettings();
            if (!result)
            {
                Console.Out.WriteLine("loadSystemSettings() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadSystemSettings() returns true.");
            }

			// The gateways are loaded before SmsServiceAgent.init runs, so the agent starts after
			// the gateway list has been read, even when that read returned false.
			result = SMSGateWayHolder.Instance.loadSMSGateWays();
			if (!result)
			{
				Console.Out.WriteLine("loadSMSGateWays() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadSMSGateWays() returns true.");
			}

			// Nothing checks this init call, and the confirmation line is printed whether or not
			// the gateway load above succeeded.
			SmsServiceAgent.Instance.init();
			Console.WriteLine("SMSGateway Initialized");


			// Hard and soft alarms are two separate loads on the same AlarmHolder instance. Hard
			// alarms are loaded first.
			result = AlarmHolder.Instance.loadHardAlarms();
			if (!result)
			{
				Console.Out.WriteLine("loadHardAlarms() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadHardAlarms() returns true.");
			}

			result = AlarmHolder.Instance.loadSoftAlarms();
			if (!result)
			{
				Console.Out.WriteLine("loadSoftAlarms() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadSoftAlarms() returns true.");
			}

			// The log holders (batch, orders, events and on/off) are each loaded here, well before
			// the program process data that appears further down.
			result = LogBatchHolder.Instance.loadLogBatch();
			if (!result)
			{
				Console.Out.WriteLine("loadLogBatch() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadLogBatch() returns true.");
			}

			result = LogOrderHolder.Instance.loadLogOrders();
			if (!result)
			{
				Console.Out.WriteLine("loadLogOrders() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadLogOrders() returns true.");
			}

			result = LogEventHolder.Instance.loadLogEvents();
			if (!result)
			{
				Console.Out.WriteLine("loadLogEvents() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadLogEvents() returns true.");
			}

			result = LogOnOffHolder.Instance.loadLogOnOff();
			if (!result)
			{
				Console.Out.WriteLine("loadLogOnOff() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadLogOnOff() returns true.");
			}

			// Single feeding valves are loaded before their groups, and both loads go to the same
			// FeedingValveHolder.
			result = FeedingValveHolder.Instance.loadFeedingValves();
			if (!result)
			{
				Console.Out.WriteLine("loadFeedingValves() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadFeedingValves() returns true.");
			}

			result = FeedingValveHolder.Instance.loadFeedingValveGroups();
			if (!result)
			{
				Console.Out.WriteLine("loadFeedingValveGroups() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadFeedingValveGroups() returns true.");
			}

			// Pen logs are loaded here, before the pens themselves, which are loaded much further
			// down.
			result = PenLogHolder.Instance.loadPenLogs();
			if (!result)
			{
				Console.Out.WriteLine("loadPenLogs() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadPenLogs() returns true.");
			}

			// The first load of the section data. The same pair, components per section and then
			// sections, is called again after sows and pens have been loaded, so SectionHolder is
			// filled twice during one start.
			result = SectionHolder.Instance.loadComponentPerSections();
			if (!result)
			{
				Console.Out.WriteLine("loadComponentPerSections() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadComponentPerSections() returns true.");
			}

			result = SectionHolder.Instance.loadSections();
			if (!result)
			{
				Console.Out.WriteLine("loadSections() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadSections() returns true.");
			}

			// Four persistent state holders follow in a row: program line state, activated
			// parallel outputs, interpreter state and clock state. Each is a separate singleton
			// with its own bool result.
			result = PersistentProgramLineStateHolder.Instance.loadPersistentProgramLineState();
			if (!result)
			{
				Console.Out.WriteLine("loadPersistentProgramLineState() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadPersistentProgramLineState() returns true.");
			}

			result = PersistentParallelOutActivatedHolder.Instance.loadPersistentParallelOutActivated();
			if (!result)
			{
				Console.Out.WriteLine("loadPersistentParallelOutActivated() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadPersistentParallelOutActivated() returns true.");
			}

			result = PersistentProgramInterpreterStateHolder.Instance.loadPersistentProgramInterpreterState();
			if (!result)
			{
				Console.Out.WriteLine("loadPersistentProgramInterpreterState() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadPersistentProgramInterpreterState() returns true.");
			}

			result = PersistentProgramClockStateHolder.Instance.loadPersistentProgramClockState();
			if (!result)
			{
				Console.Out.WriteLine("loadPersistentProgramClockState() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadPersistentProgramClockState() returns true.");
			}


			// Three loads on LogicalToPhysicalHolder, in this order: physical I/O, then logical
			// I/O, then the heavy-threaded flag.
			result = LogicalToPhysicalHolder.Instance.loadPhysicIO();
			if (!result)
			{
				Console.Out.WriteLine("loadPhysicIO() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadPhysicIO() returns true.");
			}

			result = LogicalToPhysicalHolder.Instance.loadLogicIO();
			if (!result)
			{
				Console.Out.WriteLine("loadLogicIO() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadLogicIO() returns true.");
			}

			result = LogicalToPhysicalHolder.Instance.loadIsHeavyThreaded();
			if (!result)
			{
				Console.Out.WriteLine("loadIsHeavyThreaded() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadIsHeavyThreaded() returns true.");
			}


			// I/O modules are loaded before the CAN bus, each through its own holder.
			result = IOModuleHolder.Instance.loadIOModuls();
			if (!result)
			{
				Console.Out.WriteLine("loadIOModuls() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadIOModuls() returns true.");
			}


			result = CANBusHolder.Instance.loadCANBus();
			if (!result)
			{
				Console.Out.WriteLine("loadCANBus() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadCANBus() returns true.");
			}


			// Three loads on ComponentHolder: equipment lists, then have-equipment entries, then
			// the components themselves.
			result = ComponentHolder.Instance.loadEquipmentLists();
			if (!result)
			{
				Console.Out.WriteLine("loadEquipmentLists() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadEquipmentLists() returns true.");
			}

			result = ComponentHolder.Instance.loadHaveEquipments();
			if (!result)
			{
				Console.Out.WriteLine("loadHaveEquipments() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadHaveEquipments() returns true.");
			}

			result = ComponentHolder.Instance.loadComponents();
			if (!result)
			{
				Console.Out.WriteLine("loadComponents() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadComponents() returns true.");
			}


			// Batch consist-of rows are loaded before the batches, and the temporary consist-of
			// rows after them. All three loads go to BatchHolder.
			result = BatchHolder.Instance.loadBatchConsistOfs();
			if (!result)
			{
				Console.Out.WriteLine("loadBatchConsistOfs() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadBatchConsistOfs() returns true.");
			}

			result = BatchHolder.Instance.loadBatches();
			if (!result)
			{
				Console.Out.WriteLine("loadBatches() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadBatches() returns true.");
			}

			result = BatchHolder.Instance.loadTempBatchConsistOfs();
			if (!result)
			{
				Console.Out.WriteLine("loadTempBatchConsistOfs() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadTempBatchConsistOfs() returns true.");
			}

			// Scales, their components and their settings are loaded here. Scale values are loaded
			// separately near the end, after the curves.
			result = ScaleHolder.Instance.loadScales();
			if (!result)
			{
				Console.Out.WriteLine("loadScales() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadScales() returns true.");
			}

			result = ScaleHolder.Instance.loadScaleComponents();
			if (!result)
			{
				Console.Out.WriteLine("loadScaleComponents() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadScaleComponents() returns true.");
			}

			result = ScaleHolder.Instance.loadScaleSettings();
			if (!result)
			{
				Console.Out.WriteLine("loadScaleSettings() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadScaleSettings() returns true.");
			}

			// Remote scale, reference, augers, silos and mixsilos follow, each from a different
			// holder, with no dependence between their results in this method.
			result = RemoteScaleHolder.Instance.loadRemoteScale();
			if (!result)
			{
				Console.Out.WriteLine("loadRemoteScale() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadRemoteScale() returns true.");
			}

			result = ReferenceHolder.Instance.loadReference();
			if (!result)
			{
				Console.Out.WriteLine("loadReference() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadReference() returns true.");
			}

			result = PipeHolder.Instance.loadAugers();
			if (!result)
			{
				Console.Out.WriteLine("loadAugers() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadAugers() returns true.");
			}

			result = SiloHolder.Instance.loadSilos();
			if (!result)
			{
				Console.Out.WriteLine("loadSilos() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadSilos() returns true.");
			}

			result = MP_MixsiloHolder.Instance.loadMixsilos();
			if (!result)
			{
				Console.Out.WriteLine("loadMixsilos() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadMixsilos() returns true.");
			}

			// Sows are loaded before pens, both on PenHolder.
			result = PenHolder.Instance.loadSows();
			if (!result)
			{
				Console.Out.WriteLine("loadSows() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadSows() returns true.");
			}

			result = PenHolder.Instance.loadPens();
			if (!result)
			{
				Console.Out.WriteLine("loadPens() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadPens() returns true.");
			}

			// The second call of the section pair, now after sows and pens have been loaded. Both
			// calls report under the same message text, so the console log shows each name twice.
			result = SectionHolder.Instance.loadComponentPerSections();
			if (!result)
			{
				Console.Out.WriteLine("loadComponentPerSections() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadComponentPerSections() returns true.");
			}

			result = SectionHolder.Instance.loadSections();
			if (!result)
			{
				Console.Out.WriteLine("loadSections() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadSections() returns true.");
			}


			// From here to loadCheckIn, every step loads one kind of program process into
			// ProgramProcessHolder, with each kind getting its own method and its own message.
			result = ProgramProcessHolder.Instance.loadDFCheckOrderQueue();
			if (!result)
			{
				Console.Out.WriteLine("loadDFCheckOrderQueue() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadDFCheckOrderQueue() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadDFMixDelivery();
			if (!result)
			{
				Console.Out.WriteLine("loadDFMixDelivery() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadDFMixDelivery() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadDFMixIntake();
			if (!result)
			{
				Console.Out.WriteLine("loadDFMixIntake() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadDFMixIntake() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadDFMoveMixture();
			if (!result)
			{
				Console.Out.WriteLine("loadDFMoveMixture() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadDFMoveMixture() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadDFOrderMixture();
			if (!result)
			{
				Console.Out.WriteLine("loadDFOrderMixture() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadDFOrderMixture() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadDFRunEmpty();
			if (!result)
			{
				Console.Out.WriteLine("loadDFRunEmpty() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadDFRunEmpty() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadMixIntakes();
			if (!result)
			{
				Console.Out.WriteLine("loadMixIntakes() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadMixIntakes() returns true.");
			}
			
			result = ProgramProcessHolder.Instance.loadMixings();
			if (!result)
			{
				Console.Out.WriteLine("loadMixings() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadMixings() returns true.");
			}
			
			// Reset start time, database backup/restore and clear order queue are process kinds in
			// the same series. Each is loaded only if its own method returns, and none is treated
			// differently on failure.
			result = ProgramProcessHolder.Instance.loadResetStarttime();
			if (!result)
			{
				Console.Out.WriteLine("loadResetStarttime() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadResetStarttime() returns true.");
			}

            result = ProgramProcessHolder.Instance.loadDatabaseBackupRestore();
            if (!result)
            {
                Console.Out.WriteLine("loadDatabaseBackupRestore() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadDatabaseBackupRestore() returns true.");
            }

			result = ProgramProcessHolder.Instance.loadClearOrderQueue();
			if (!result)
			{
				Console.Out.WriteLine("loadClearOrderQueue() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadClearOrderQueue() returns true.");
			}

			
			result = ProgramProcessHolder.Instance.loadPauses();
			if (!result)
			{
				Console.Out.WriteLine("loadPauses() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadPauses() returns true.");
			}
			
			result = ProgramProcessHolder.Instance.loadRecirculations();
			if (!result)
			{
				Console.Out.WriteLine("loadRecirculations() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadRecirculations() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadFeedDistributions();
			if (!result)
			{
				Console.Out.WriteLine("loadFeedDistributions() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadFeedDistributions() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadComponentIntakes();
			if (!result)
			{
				Console.Out.WriteLine("loadComponentIntakes() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadComponentIntakes() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadWaterDosages();
			if (!result)
			{
				Console.Out.WriteLine("loadWaterDosages() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadWaterDosages() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadTankEmptyings();
			if (!result)
			{
				Console.Out.WriteLine("loadTankEmptyings() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadTankEmptyings() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadStrategys();
			if (!result)
			{
				Console.Out.WriteLine("loadStrategys() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadStrategys() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadGoToAndDos();
			if (!result)
			{
				Console.Out.WriteLine("loadGoToAndDos() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadGoToAndDos() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadReturns();
			if (!result)
			{
				Console.Out.WriteLine("loadReturns() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadReturns() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadActivationStartStops();
			if (!result)
			{
				Console.Out.WriteLine("loadActivationStartStops() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadActivationStartStops() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadCheckDistributions();
			if (!result)
			{
				Console.Out.WriteLine("loadCheckDistributions() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadCheckDistributions() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadSynchronizations();
			if (!result)
			{
				Console.Out.WriteLine("loadSynchronizations() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadSynchronizations() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadSetValveStatus();
			if (!result)
			{
				Console.Out.WriteLine("loadSetValveStatus() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadSetValveStatus() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadTransferMixs();
			if (!result)
			{
				Console.Out.WriteLine("loadTransferMixs() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadTransferMixs() returns true.");
			}

			// Midnight calculations and database cleaners are program process kinds like the
			// others here, and they load through the same holder pattern.
			result = ProgramProcessHolder.Instance.loadMidnightCalculations();
			if (!result)
			{
				Console.Out.WriteLine("loadMidnightCalculations() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadMidnightCalculations() returns true.");
			}
			
			result = ProgramProcessHolder.Instance.loadDatabaseCleaners();
			if (!result)
			{
				Console.Out.WriteLine("loadDatabaseCleaners() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadDatabaseCleaners() returns true.");
			}


			result = ProgramProcessHolder.Instance.loadLiquidMineralIntake();
			if (!result)
			{
				Console.Out.WriteLine("loadLiquidMineralIntake() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadLiquidMineralIntake() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadChangeBatchOnPipe();
			if (!result)
			{
				Console.Out.WriteLine("loadChangeBatchOnPipe() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadChangeBatchOnPipe() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadOrderMixture();
			if (!result)
			{
				Console.Out.WriteLine("loadOrderMixture() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadOrderMixture() returns true.");
			}
			
			result = ProgramProcessHolder.Instance.loadIntakeFromBuffertank();
			if (!result)
			{
				Console.Out.WriteLine("loadIntakeFromBuffertank() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadIntakeFromBuffertank() returns true.");
			}
			
			result = ProgramProcessHolder.Instance.loadCheckMixsiloSensor();
			if (!result)
			{
				Console.Out.WriteLine("loadCheckMixsiloSensor() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadCheckMixsiloSensor() returns true.");
			}
			
			result = ProgramProcessHolder.Instance.loadMixDeliveryTiMixsilo();
			if (!result)
			{
				Console.Out.WriteLine("loadMixDeliveryTiMixsilo() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadMixDeliveryTiMixsilo() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadCheckLogOrderQueue();
			if (!result)
			{
				Console.Out.WriteLine("loadCheckLogOrderQueue() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadCheckLogOrderQueue() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadMPTransferMix();
			if (!result)
			{
				Console.Out.WriteLine("loadMPTransferMix() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadMPTransferMix() returns true.");
			}

			// The three steps that follow print "()()" in their messages, so a search of the logs
			// for these names has to match that text.
			result = ProgramProcessHolder.Instance.loadMPMixIntake();
			if (!result)
			{
				Console.Out.WriteLine("loadMPMixIntake()() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadMPMixIntake()() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadWaitForIn();
			if (!result)
			{
				Console.Out.WriteLine("loadWaitForIn()() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadWaitForIn()() returns true.");
			}

			result = ProgramProcessHolder.Instance.loadCheckIn();
			if (!result)
			{
				Console.Out.WriteLine("loadCheckIn()() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadCheckIn()() returns true.");
			}

			// The general program process load comes after every kind-specific loader above it on
			// the same holder.
			result = ProgramProcessHolder.Instance.loadProgramProcesses();
			if (!result)
			{
				Console.Out.WriteLine("loadProgramProcesses() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadProgramProcesses() returns true.");
			}

			// Log entries for program processes are loaded only after the processes themselves.
			result = LogProgramProcessHolder.Instance.loadLogProgramProcesses();
			if (!result)
			{
				Console.Out.WriteLine("loadLogProgramProcesses() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadLogProgramProcesses() returns true.");
			}

			// Mix consist-of rows are loaded before the mixes, which is the same order used for
			// batches.
			result = MixesHolder.Instance.loadMixesConsistOfs();
			if (!result)
			{
				Console.Out.WriteLine("loadMixesConsistOfs() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadMixesConsistOfs() returns true.");
			}

			result = MixesHolder.Instance.loadMixes();
			if (!result)
			{
				Console.Out.WriteLine("loadMixes() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadMixes() returns true.");
			}

			// The farm list is loaded here, and ThisFarm, which is printed after the garbage
			// collection below, is read from this same holder.
			result = FarmListHolder.Instance.loadFarmLists();
			if (!result)
			{
				Console.Out.WriteLine("loadFarmLists() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadFarmLists() returns true.");
			}

			// Curve points are loaded before the curves.
			result = CurveHolder.Instance.loadCurvePoints();
			if (!result)
			{
				Console.Out.WriteLine("loadCurvePoints() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadCurvePoints() returns true.");
			}

			result = CurveHolder.Instance.loadCurves();
			if (!result)
			{
				Console.Out.WriteLine("loadCurves() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadCurves() returns true.");
			}

			// Scale values are loaded long after the scales themselves, after the mixes, farms and
			// curves.
			result = ScaleHolder.Instance.loadScaleValues();
			if (!result)
			{
				Console.Out.WriteLine("loadScaleValues() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadScaleValues() returns true.");
			}

			// Section values are loaded after both section loads above, and they are the last
			// holder load before the garbage collection.
			result = SectionHolder.Instance.loadSectionValues();
			if (!result)
			{
				Console.Out.WriteLine("loadSectionValues() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadSectionValues() returns true.");
			}			

			// Forces a full collection once the bulk loading is done, so that short-lived objects
			// created by the loaders are reclaimed before the loads and services that follow.
			GC.Collect();
			Console.Out.WriteLine("Garbage collecting done.");
			// ThisMachine is read from ProcessControllerHolder, which no call in this method
			// loads. The printed Id and FK_Farm_ID are whatever that holder already holds.
			Console.WriteLine("\nThisMachine has Id set to : " + ProcessControllerHolder.Instance.ThisMachine.Id);
			Console.WriteLine("ThisMachine has FK_FarmId set to : " + ProcessControllerHolder.Instance.ThisMachine.FK_Farm_ID);
			// The farm Id comes from the FarmListHolder filled by loadFarmLists above. Printing it
			// next to the machine's FK_Farm_ID lets an operator compare the two values on the
			// console.
			Console.WriteLine("ThisFarm has Id set to : " + FarmListHolder.Instance.ThisFarm.Id + "\n");

			// Task schedules are loaded after the ids are printed, so a failure here shows up
			// below those lines in the log.
			result = TaskScheduleHolder.Instance.loadTaskSchedules();
			if (!result)
			{
				Console.Out.WriteLine("loadTaskSchedules() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadTaskSchedules() returns true.");
			}
			// The result of loadLanguage is not checked here and nothing is printed for it in this
			// method.
			loadLanguage();

			// The outlet, section silo, feedhopper, delivery plant outlet, delivery plant,
			// delivery equipment and pulse counter holders load in this order before monitoring
			// starts.
			result = MP_OutletHolder.Instance.loadOutlets();
			if (!result)
			{
				Console.Out.WriteLine("loadOutlets() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadOutlets() returns true.");
			}

			result = DF_SectionSiloHolder.Instance.loadSectionSilos();
			if (!result)
			{
				Console.Out.WriteLine("loadSectionSilos() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadSectionSilos() returns true.");
			}

			result = DF_FeedhopperHolder.Instance.loadFeedhoppers();
			if (!result)
			{
				Console.Out.WriteLine("loadFeedhoppers() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadFeedhoppers() returns true.");
			}

			result = DF_DeliveryPlantOutletHolder.Instance.loadDeliveryPlantOutlets();
			if (!result)
			{
				Console.Out.WriteLine("loadDeliveryPlantOutlets() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadDeliveryPlantOutlets() returns true.");
			}

			result = DF_DeliveryPlantHolder.Instance.loadDeliveryPlants();
			if (!result)
			{
				Console.Out.WriteLine("loadDeliveryPlants() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadDeliveryPlants() returns true.");
			}

			result = DF_DeliveryEquipmentHolder.Instance.loadDeliveryEquipments();
			if (!result)
			{
				Console.Out.WriteLine("loadDeliveryEquipments() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadDeliveryEquipments() returns true.");
			}

			result = DF_PulseCounterHolder.Instance.loadPulseCounters();
			if (!result)
			{
				Console.Out.WriteLine("loadPulseCounters() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadPulseCounters() returns true.");
			}

			// Monitoring starts right after the pulse counter load, even if that load returned
			// false, and before active deliveries are loaded just below.
			DF_PulseCounterController.Instance.startPulseCounterMonitoring();

			// Active deliveries are loaded after pulse counter monitoring is already running, so
			// the two overlap in time from this point on.
			result = DF_ActiveDeliveryHolder.Instance.loadActiveDeliveries();
			if (!result)
			{
				Console.Out.WriteLine("loadActiveDeliveries() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadActiveDeliveries() returns true.");
			}

			// The command process data is loaded before the interpreter is started on the next
			// line.
			result = CommandProcessHolder.Instance.loadCommandProcess();
			if (!result)
			{
				Console.Out.WriteLine("loadCommandProcess() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadCommandProcess() returns true.");
			}
			// The interpreter starts with no check of the load result above, and the background
			// refill parameters are only loaded after it has started.
			CommandInterpreter_BW.Instance.startCommandProcessInterpreter();

			// Background refill
			result = BackgroundRefillParamsHolder.Instance.loadBackGroundRefillParams();
			// The final step. After it the method returns to its caller, with the holders loaded
			// and the started services running.
			if (!result)
			{
				Console.Out.WriteLine("loadBackGroundRefillParams() returns false!!!");
				Console.WriteLine("Press Return to continue...");
				Console.ReadLine();
			}
			else
			{
				Console.Out.WriteLine("loadBackGroundRefillParams() returns true.");
			}
		}
	}
}

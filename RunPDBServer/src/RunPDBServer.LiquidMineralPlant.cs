/*
 * Loads the plant server's business data into the singleton holders when the program runs in the
 * console. It does this in a fixed order, one holder call at a time. Each load step prints whether
 * its holder method returned true; on false it waits for Return and then goes on, so a failed load
 * never stops startup. Two checks do stop the process. The database revision must equal the
 * Revision part of this assembly's version, and the referenced FirebirdSql.Data.Firebird and
 * GenuineChannels assemblies must match the version strings kept in the class fields. Along the
 * way the plant definition setting is loaded, its scale count is forced to one and written back.
 * The method ends with a forced garbage collection, prints this machine's and farm's ids, and
 * calls loadLanguage.
 */
using System;
using System.Reflection;


using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using FirebirdSql.Data.Services;
using FirebirdSql.Data.FirebirdClient;



namespace RunPDBServer
{
	/// <summary>
	/// The class enables the program to be run in the console if wished
	/// The BusinessEntity will be loaded because a Database instance is done if it will not be done otherwise
	/// </summary>
	///
	/// <remarks>
	/// Needed for Debugging 
	/// </remarks>
	internal partial class RunPDBServer 
	{
		/// <summary>
		/// Takes no parameters and returns nothing; everything it touches lives in the static
		/// Instance singletons of the holders and in the console. Calling it a second time would
		/// run every load method and both checks again.
		/// </summary>
		private static void loadLiquidMineralPlant()
		{
			//----------------------------------------------------------//
				// LanrarexSys object load
				//
				
			    bool result = LanrarexSysHolder.Instance.loadLanrarexSys();
			    // On failure the process does not stop: the console waits for Return and execution
			    // falls through to the revision check. If standard input is redirected and at its
			    // end, Console.ReadLine returns null at once, so these pauses do not block.
			    if( result == false )
			    {
				    Console.Out.WriteLine("\nloadLanrarexSys() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("\nloadLanrarexSys() returns true.");
			    }

				// Check database and server versions

				LanrarexSys lanrarexSys = (LanrarexSys)LanrarexSysHolder.Instance.getLanrarexSys().EntityObject;
				// The entity is read whether or not the load above returned true, because the
				// false branch only pauses. DbRevision is turned into text so it can be compared
				// with the assembly revision text below.
				string dbRevision = lanrarexSys.DbRevision.ToString();
				dbRevision.Trim();

				string svrRevision = Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString();
				svrRevision.Trim();

				// Both sides are text produced by ToString of a number, so equal numbers give
				// equal text. Any difference, higher or lower, takes the same exit path.
				if( svrRevision != dbRevision )
				{
					// Both revisions are printed before stopping, so the operator can see which
					// value the database holds and which one the server expects.
					Console.Out.WriteLine("\nDatabase and server version mismatch!\n");

					Console.Out.WriteLine("Database version  : " + dbRevision);
					Console.Out.WriteLine("Server version    : " + svrRevision);	

					Console.Out.WriteLine("\nPlease update your database to the correct version.");
					Console.Out.WriteLine("\nPress Return to close the server...");
					Console.ReadLine();	
					// Ends the whole process with exit code 0 once Return is pressed; no later
					// check or load step runs.
					System.Environment.Exit(0);
				}
				else
				{
					// On a match the same two values are still printed, which leaves the running
					// revision visible in the console output.
					Console.Out.WriteLine("\nDatabase and server version match.");

					Console.Out.WriteLine("Database version  : " + dbRevision);
					Console.Out.WriteLine("Server version    : " + svrRevision + "\n" );	
				}

			 
				FbStatistical statistical = new FbStatistical();


				// The list comes from this executable's metadata and holds the versions it was
				// built against. Both loops below walk this same array and match entries by simple
				// name.
				AssemblyName[] assemblyNames = System.Reflection.Assembly.GetExecutingAssembly().GetReferencedAssemblies();

				// If no reference is named FirebirdSql.Data.Firebird, the loop finds nothing and
				// the check passes without output.
				foreach( AssemblyName aN in assemblyNames )
				{
					// The version is compared as the full dotted text from Version.ToString
					// against the FirebirdSql_Data_Firebird_Version field. The field must
					// therefore hold the same four-part text exactly.
					if( aN.Name == "FirebirdSql.Data.Firebird" && aN.Version.ToString() != FirebirdSql_Data_Firebird_Version )
					{
						Console.WriteLine( "Incorrect FirebirdSql.Data.Firebird version" );
						Console.WriteLine( "Please update to version: " + aN.Version.ToString() );
						Console.Out.WriteLine("\nPress Return to close the server...");
						Console.ReadLine();
						// Stops the process like the revision mismatch does. The GenuineChannels
						// loop below is reached only when no Firebird entry mismatched.
						System.Environment.Exit(0);
					}
				}

				// Makes a second pass over the same array for GenuineChannels, comparing the same
				// way against Genuine_Channels_Version.
				foreach( AssemblyName aN in assemblyNames )
				{
					if( aN.Name == "GenuineChannels" && aN.Version.ToString() != Genuine_Channels_Version )
					{
						// Unlike the Firebird branch, this message names no version before the
						// process exits.
						Console.WriteLine( "Incorrect Genuine_Channels_Version" );
						
						Console.Out.WriteLine("\nPress Return to close the server...");
						Console.ReadLine();
						System.Environment.Exit(0);
					}
				}
				
			    //----------------------------------------------------------//
				// TransferId object load
				//
				
			    result = TransferIdHolder.Instance.loadTransferId();
			    // TransferId is only reached by a build whose database revision and both checked
			    // library versions matched. It is the first holder loaded after those checks.
			    if( result == false )
			    {
					Console.Out.WriteLine("loadTransferId() returns false!!!");
					Console.WriteLine("Press Return to continue...");  
					Console.ReadLine();
			    }
			    else
			    {
					Console.Out.WriteLine("loadTransferId() returns true.");
			    }

			    //----------------------------------------------------------//
				// UserData object load
				//
				
			    result = UserDataHolder.Instance.loadUserData();
			    // The bool of each step is held only in the shared result variable, which the next
			    // load overwrites. Nothing after the console message remembers that a step failed.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadUserData() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadUserData() returns true.");
			    }

			    //----------------------------------------------------------//
				// PlantDefinition object load
				//
				
			    result = PlantDefinitionHolder.Instance.loadPlantDefinition();
			    // The plant definition is loaded ahead of its setting. Both come before the
			    // scale-count override below.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadPlantDefinition() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadPlantDefinition() returns true.");
			    }


			    //----------------------------------------------------------//
				// PlantDefinitionSetting object load
				//
			    result = PlantDefinitionSettingHolder.Instance.loadPlantDefinitionSetting();
			    // The setting has to be in its holder before the block below fetches it with
			    // getPlantDefinitionSetting.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadPlantDefinitionSetting() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadPlantDefinitionSetting() returns true.");
			    }

				{
					// Fetches the loaded setting wrapped in a Result. The override runs only when
					// the Result reports success and carries a PlantDefinitionSetting. Otherwise
					// the block is skipped without any message.
					Result plantDefinitionSettingResult = PlantDefinitionSettingHolder.Instance.getPlantDefinitionSetting();
					if( plantDefinitionSettingResult.Succeed && plantDefinitionSettingResult != null && plantDefinitionSettingResult.EntityObject is PlantDefinitionSetting )
					{
						PlantDefinitionSetting curPDS = (PlantDefinitionSetting)plantDefinitionSettingResult.EntityObject;
						// Forces the scale count to one on every start through this method,
						// whatever value was loaded. The change reaches the holder through
						// updatePlantDefinitionSetting, with the entity wrapped in a new Result.
						curPDS.NumberOfScales = 1;
						// The returned Result replaces the fetched one in the same variable, so
						// the checks that follow look at the outcome of the update, not of the
						// fetch.
						plantDefinitionSettingResult =  PlantDefinitionSettingHolder.Instance.updatePlantDefinitionSetting( new Result( curPDS ) );

						if( plantDefinitionSettingResult != null )
						{
							// Only a failed update is reported, by printing its ErrorCode. No
							// Return is awaited, and startup continues either way.
							if( !plantDefinitionSettingResult.Succeed )
							{
								System.Console.WriteLine(plantDefinitionSettingResult.ErrorCode.ToString());
							}
						}
					}

			    //----------------------------------------------------------//
				// SystemSettings object load
				//
				
			    result = SystemSettingsHolder.Instance.loadSystemSettings();
			    // System settings are loaded after the plant definition setting has already been
			    // written back with one scale.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadSystemSettings() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadSystemSettings() returns true.");
			    }

			    //----------------------------------------------------------//
				// SMSGateWays object load
				//
				
			    result = SMSGateWayHolder.Instance.loadSMSGateWays();
			    // The SMS gateway records are loaded before SmsServiceAgent.init below sets up the
			    // client connections. A false result here still lets init run.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadSMSGateWays() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadSMSGateWays() returns true.");
			    }

			    //----------------------------------------------------------//
				// ThrottleValveTablePoint object load
				//
				
			    result = DualPipeSettingsHolder.Instance.loadThrottleValveTablePoint();
			    // DualPipeSettingsHolder is called twice, throttle valve table points first and
			    // dual pipe settings second, and each call reports its own result.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadThrottleValveTablePoint() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadThrottleValveTablePoint() returns true.");
			    }

			    //----------------------------------------------------------//
				// DualPipeSetting object load
				//
				
			    result = DualPipeSettingsHolder.Instance.loadDualPipeSettings();
			    // This second DualPipeSettingsHolder load runs even when the throttle valve table
			    // point load just before it returned false.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadDualPipeSettings() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadDualPipeSettings() returns true.");
			    }
			    //----------------------------------------------------------//
				// SMSGateway - Initialization of client connections.
				//
				
			    SmsServiceAgent.Instance.init();
				// Printed without any check, because the init call above returns nothing this
				// method looks at. The line only shows that init came back.
				System.Console.WriteLine("SMSGateway Initialized");

			    //----------------------------------------------------------//
				// Alarm object load
				//
				
			    result = AlarmHolder.Instance.loadHardAlarms();
			    // AlarmHolder is loaded in two calls: hard alarms here, soft alarms next.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadHardAlarms() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadHardAlarms() returns true.");
			    }

			    //----------------------------------------------------------//
				// SoftAlarm object load
				//
				
			    result = AlarmHolder.Instance.loadSoftAlarms();
			    // The soft alarms follow the hard alarms in the same holder, each with its own
			    // result message.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadSoftAlarms() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadSoftAlarms() returns true.");
			    }

			    //----------------------------------------------------------//
				// LogBatch object load
				//
				
			    result = LogBatchHolder.Instance.loadLogBatch();
			    // The log holders for batches, orders, events and on/off records load one after
			    // another, each through its own singleton.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadLogBatch() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadLogBatch() returns true.");
			    }

			    //----------------------------------------------------------//
				// LogOrder object load
				//
				
			    result = LogOrderHolder.Instance.loadLogOrders();
			    // The order log loads right after the batch log.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadLogOrders() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadLogOrders() returns true.");
			    }

			    //----------------------------------------------------------//
				// LogEvent object load
				//
				
			    result = LogEventHolder.Instance.loadLogEvents();
			    // The event log loads next.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadLogEvents() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadLogEvents() returns true.");
			    }

			    //----------------------------------------------------------//
				// LogOnOff object load
				//
				
			    result = LogOnOffHolder.Instance.loadLogOnOff();
			    // The on/off log is the last of the four log loads.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadLogOnOff() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadLogOnOff() returns true.");
			    }

			    //----------------------------------------------------------//
				// PersistentProgramLineState object load
				//
				
			    result = PersistentProgramLineStateHolder.Instance.loadPersistentProgramLineState();
			    // The persisted program states start here. Program line state, parallel out
			    // activation, interpreter state and clock state follow in that order, each from
			    // its own holder.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadPersistentProgramLineState() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadPersistentProgramLineState() returns true.");
			    }

			    //----------------------------------------------------------//
				// PersistentParallelOutActivated object load
				//
				
			    result = PersistentParallelOutActivatedHolder.Instance.loadPersistentParallelOutActivated();
			    // Parallel out activation comes second among the persisted states.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadPersistentParallelOutActivated() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadPersistentParallelOutActivated() returns true.");
			    }

			    //----------------------------------------------------------//
				// PersistentProgramInterpreterState object load
				//
				
			    result = PersistentProgramInterpreterStateHolder.Instance.loadPersistentProgramInterpreterState();
			    // The interpreter state comes third.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadPersistentProgramInterpreterState() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadPersistentProgramInterpreterState() returns true.");
			    }

			    //----------------------------------------------------------//
				// PersistentProgramClockState object load
				//
				
			    result = PersistentProgramClockStateHolder.Instance.loadPersistentProgramClockState();
			    // The clock state closes the group of persisted states.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadPersistentProgramClockState() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadPersistentProgramClockState() returns true.");
			    }

			    //----------------------------------------------------------//
				// PhysicalIO object load
				//
				
			    result = LogicalToPhysicalHolder.Instance.loadPhysicIO();
			    // LogicalToPhysicalHolder gets three calls in a row: physical IO, then logical IO,
			    // then the heavy-threaded flag.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadPhysicIO() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadPhysicIO() returns true.");
			    }

			    //----------------------------------------------------------//
				// LogicalIO object load
				//
				
			    result = LogicalToPhysicalHolder.Instance.loadLogicIO();
			    // Logical IO is loaded after physical IO in the same holder.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadLogicIO() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadLogicIO() returns true.");
			    }

			    //----------------------------------------------------------//
				// IsHeavyThreaded object load
				//
				
			    result = LogicalToPhysicalHolder.Instance.loadIsHeavyThreaded();
			    // The heavy-threaded flag is the third LogicalToPhysicalHolder load.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadIsHeavyThreaded() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadIsHeavyThreaded() returns true.");
			    }

			    //----------------------------------------------------------//
				// IOModule object load
				//
				
			    result = IOModuleHolder.Instance.loadIOModuls();
			    // IO modules load after the IO mapping calls. The holder method's spelling
			    // loadIOModuls is used as it stands.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadIOModuls() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadIOModuls() returns true.");
			    }

			    //----------------------------------------------------------//
				// CANBus object load
				//
				
			    result = CANBusHolder.Instance.loadCANBus();
			    // The CAN bus data loads right after the IO modules.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadCANBus() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadCANBus() returns true.");
			    }

			    //----------------------------------------------------------//
				// EquipmentList object load
				//
				
			    result = ComponentHolder.Instance.loadEquipmentLists();
			    // ComponentHolder gets three calls in order: equipment lists, have-equipment
			    // records, then components.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadEquipmentLists() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadEquipmentLists() returns true.");
			    }

			    //----------------------------------------------------------//
				// HaveEquipment object load
				//
				
			    result = ComponentHolder.Instance.loadHaveEquipments();
			    // Have-equipment records come after the equipment lists in the same holder.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadHaveEquipments() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadHaveEquipments() returns true.");
			    }

			    //----------------------------------------------------------//
				// Component object load
				//
				
			    result = ComponentHolder.Instance.loadComponents();
			    // Components are the last ComponentHolder load, so both equipment loads have run
			    // before it.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadComponents() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadComponents() returns true.");
			    }

			    //----------------------------------------------------------//
				// BatchConsistOf object load
				//
				
			    result = BatchHolder.Instance.loadBatchConsistOfs();
			    // BatchHolder loads batch consist-of records, then batches, then temporary
			    // consist-of records. Moving one call changes what the holder already holds when
			    // the next one runs.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadBatchConsistOfs() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadBatchConsistOfs() returns true.");
			    }

			    //----------------------------------------------------------//
				// Batch object load
				//
				
			    result = BatchHolder.Instance.loadBatches();
			    // Batches load after their consist-of records.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadBatches() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadBatches() returns true.");
			    }

			    //----------------------------------------------------------//
				// TempBatchConsistOf object load
				//
				
			    result = BatchHolder.Instance.loadTempBatchConsistOfs();
			    // The temporary consist-of records are loaded last of the three BatchHolder calls.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadTempBatchConsistOfs() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadTempBatchConsistOfs() returns true.");
			    }


			    //----------------------------------------------------------//
				// Scale object load
				//
				
			    result = ScaleHolder.Instance.loadScales();
			    // ScaleHolder loads scales, then scale components, then scale settings. The plant
			    // definition setting had its scale count set to one earlier in this method, before
			    // any scale loads.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadScales() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadScales() returns true.");
			    }


			    //----------------------------------------------------------//
				// ScaleComponentSettings object load
				//
				
			    result = ScaleHolder.Instance.loadScaleComponents();
			    // Scale components load after the scales.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadScaleComponents() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadScaleComponents() returns true.");
			    }

			    //----------------------------------------------------------//
				// ScaleSettings object load
				//
				
			    result = ScaleHolder.Instance.loadScaleSettings();
			    // Scale settings are the last ScaleHolder call.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadScaleSettings() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadScaleSettings() returns true.");
			    }

			    //----------------------------------------------------------//
				// RemoteScale object load
				//
				
			    result = RemoteScaleHolder.Instance.loadRemoteScale();
			    // The remote scale has its own holder and loads after the local scale data.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadRemoteScale() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadRemoteScale() returns true.");
			    }

			    //----------------------------------------------------------//
				// Reference object load
				//
				
			    result = ReferenceHolder.Instance.loadReference();
			    // The reference data loads here, between the scales and the feeding valves.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadReference() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadReference() returns true.");
			    }

			    //----------------------------------------------------------//
				// FeedingValve object load
				//
				
			    result = FeedingValveHolder.Instance.loadFeedingValves();
			    // FeedingValveHolder is loaded in two calls: valves first, groups second.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadFeedingValves() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadFeedingValves() returns true.");
			    }

			    //----------------------------------------------------------//
				// FeedingValveGroup object load
				//
				
			    result = FeedingValveHolder.Instance.loadFeedingValveGroups();
			    // The feeding valve groups load after the individual valves.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadFeedingValveGroups() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadFeedingValveGroups() returns true.");
			    }

			    //----------------------------------------------------------//
				// Silo object load
				//
				
			    result = SiloHolder.Instance.loadSilos();
			    // Silos load after the feeding valves.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadSilos() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadSilos() returns true.");
			    }

			    //----------------------------------------------------------//
				// MixIntake object load
				//
				
			    result = ProgramProcessHolder.Instance.loadMixIntakes();
			    // ProgramProcessHolder gets the longest run of calls, one per kind of program
			    // step, starting with mix intakes. loadProgramProcesses comes only after all of
			    // them.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadMixIntakes() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadMixIntakes() returns true.");
			    }

			    //----------------------------------------------------------//
				// Mixing object load
				//
				
			    result = ProgramProcessHolder.Instance.loadMixings();
			    // Mixings follow the mix intakes.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadMixings() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadMixings() returns true.");
			    }
			    //----------------------------------------------------------//
				// ResetStarttime object load
				//
				
			    result = ProgramProcessHolder.Instance.loadResetStarttime();
			    // Reset start time is loaded as a further ProgramProcessHolder step.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadResetStarttime() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadResetStarttime() returns true.");
			    }

			    //----------------------------------------------------------//
				// DatabaseBackupRestore object load
				//
				
			    result = ProgramProcessHolder.Instance.loadDatabaseBackupRestore();
			    // Database backup and restore is loaded through ProgramProcessHolder like the
			    // process steps around it.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadDatabaseBackupRestore() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadDatabaseBackupRestore() returns true.");
			    }

			    //----------------------------------------------------------//
				// ClearOrderQueue object load
				//
				
			    result = ProgramProcessHolder.Instance.loadClearOrderQueue();
			    // Clear order queue is another ProgramProcessHolder load in the same sequence.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadClearOrderQueue() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadClearOrderQueue() returns true.");
			    }

			    //----------------------------------------------------------//
				// Pause object load
				//
				
			    result = ProgramProcessHolder.Instance.loadPauses();
			    // The pauses load here.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadPauses() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadPauses() returns true.");
			    }

			    //----------------------------------------------------------//
				// Recirculation object load
				//
				
			    result = ProgramProcessHolder.Instance.loadRecirculations();
			    // Recirculations follow the pauses.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadRecirculations() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadRecirculations() returns true.");
			    }

			    //----------------------------------------------------------//
				// FeedDistribution object load
				//
				
			    result = ProgramProcessHolder.Instance.loadFeedDistributions();
			    // Feed distributions load after the recirculations.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadFeedDistributions() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadFeedDistributions() returns true.");
			    }

			    //----------------------------------------------------------//
				// ComponentIntake object load
				//
				
			    result = ProgramProcessHolder.Instance.loadComponentIntakes();
			    // Component intakes are loaded next.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadComponentIntakes() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadComponentIntakes() returns true.");
			    }

			    //----------------------------------------------------------//
				// WaterDosage object load
				//
				
			    result = ProgramProcessHolder.Instance.loadWaterDosages();
			    // Water dosages follow the component intakes.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadWaterDosages() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadWaterDosages() returns true.");
			    }

			    //----------------------------------------------------------//
				// TankEmptying object load
				//
				
			    result = ProgramProcessHolder.Instance.loadTankEmptyings();
			    // Tank emptyings are loaded next.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadTankEmptyings() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadTankEmptyings() returns true.");
			    }


				//----------------------------------------------------------//
				// Strategy object load
				//
				
			    result = ProgramProcessHolder.Instance.loadStrategys();
			    // Strategies follow the tank emptyings; the method name loadStrategys is used as
			    // it stands.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadStrategys() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadStrategys() returns true.");
			    }

			    //----------------------------------------------------------//
				// GoToAndDo object load
				//
				
			    result = ProgramProcessHolder.Instance.loadGoToAndDos();
			    // Go-to-and-do records load after the strategies.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadGoToAndDos() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadGoToAndDos() returns true.");
			    }

			    //----------------------------------------------------------//
				// Return object load
				//
				
			    result = ProgramProcessHolder.Instance.loadReturns();
			    // Returns load next in the ProgramProcessHolder sequence.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadReturns() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadReturns() returns true.");
			    }

			    //----------------------------------------------------------//
				// ActivationStartStop object load
				//
				
			    result = ProgramProcessHolder.Instance.loadActivationStartStops();
			    // Activation start/stop records follow.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadActivationStartStops() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadActivationStartStops() returns true.");
			    }

			    //----------------------------------------------------------//
				// CheckDistribution object load
				//
				
			    result = ProgramProcessHolder.Instance.loadCheckDistributions();
			    // Check distributions are loaded next.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadCheckDistributions() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadCheckDistributions() returns true.");
			    }

			    //----------------------------------------------------------//
				// Synchronization object load
				//
				
			    result = ProgramProcessHolder.Instance.loadSynchronizations();
			    // Synchronizations follow.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadSynchronizations() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadSynchronizations() returns true.");
			    }

			    //----------------------------------------------------------//
				// SetValveStatus object load
				//
				
			    result = ProgramProcessHolder.Instance.loadSetValveStatus();
			    // Set valve status records load next.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadSetValveStatus() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadSetValveStatus() returns true.");
			    }

			    //----------------------------------------------------------//
				// TransferMix object load
				//
				
			    result = ProgramProcessHolder.Instance.loadTransferMixs();
			    // Transfer mixes follow the set valve status load.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadTransferMixs() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadTransferMixs() returns true.");
			    }

			    //----------------------------------------------------------//
				// MidnightCalculation object load
				//
				
			    result = ProgramProcessHolder.Instance.loadMidnightCalculations();
			    // Midnight calculations are loaded here.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadMidnightCalculations() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadMidnightCalculations() returns true.");
			    }

			    //----------------------------------------------------------//
				// DatabaseCleaner object load
				//
				
			    result = ProgramProcessHolder.Instance.loadDatabaseCleaners();
			    // Database cleaners follow the midnight calculations.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadDatabaseCleaners() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadDatabaseCleaners() returns true.");
			    }

			    //----------------------------------------------------------//
				// LiquidMineralIntake object load
				//
				
			    result = ProgramProcessHolder.Instance.loadLiquidMineralIntake();
			    // Liquid mineral intake loads as one more ProgramProcessHolder step.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadLiquidMineralIntake() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadLiquidMineralIntake() returns true.");
			    }

			    //----------------------------------------------------------//
				// ChangeBatchOnPipe object load
				//
				
			    result = ProgramProcessHolder.Instance.loadChangeBatchOnPipe();
			    // Change batch on pipe follows the liquid mineral intake.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadChangeBatchOnPipe() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadChangeBatchOnPipe() returns true.");
			    }


			    //----------------------------------------------------------//
				// OrderMixture object load
				//
				
			    result = ProgramProcessHolder.Instance.loadOrderMixture();
			    // Order mixture is loaded next.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadOrderMixture() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadOrderMixture() returns true.");
			    }

			    //----------------------------------------------------------//
				// IntakeFromBuffertank object load
				//
				
			    result = ProgramProcessHolder.Instance.loadIntakeFromBuffertank();
			    // Intake from buffer tank is the last step kind loaded before the program
			    // processes.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadIntakeFromBuffertank() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadIntakeFromBuffertank() returns true.");
			    }

			    //----------------------------------------------------------//
				// ProgramProcess object load
				//
				
			    result = ProgramProcessHolder.Instance.loadProgramProcesses();
			    // This call comes after every other ProgramProcessHolder load in this method, so
			    // all the step kinds above have already been loaded by then.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadProgramProcesses() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadProgramProcesses() returns true.");
			    }

			    //----------------------------------------------------------//
				// LogProgramProcess object load
				//
				
			    result = LogProgramProcessHolder.Instance.loadLogProgramProcesses();
			    // The program process log has its own holder and loads right after the program
			    // processes.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadLogProgramProcesses() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadLogProgramProcesses() returns true.");
			    }

			    //----------------------------------------------------------//
				// MixesConsistOf object load
				//
				
			    result = MixesHolder.Instance.loadMixesConsistOfs();
			    // MixesHolder loads consist-of records before the mixes themselves, in two
			    // separate calls.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadMixesConsistOfs() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadMixesConsistOfs() returns true.");
			    }

			    //----------------------------------------------------------//
				// Mixes object load
				//
				
			    result = MixesHolder.Instance.loadMixes();
			    // The mixes load after their consist-of records.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadMixes() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadMixes() returns true.");
			    }

			    //----------------------------------------------------------//
				// FarmList object load
				//
				
			    result = FarmListHolder.Instance.loadFarmLists();
			    // Farm lists load here. ThisFarm, printed near the end, is read from this same
			    // holder after this call.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadFarmLists() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadFarmLists() returns true.");
			    }

			    //----------------------------------------------------------//
				// CurvePoint object load
				//
				
			    result = CurveHolder.Instance.loadCurvePoints();
			    // CurveHolder loads curve points before curves.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadCurvePoints() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadCurvePoints() returns true.");
			    }

			    //----------------------------------------------------------//
				// Curve object load
				//
				
			    result = CurveHolder.Instance.loadCurves();
			    // Curves load after their points.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadCurves() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadCurves() returns true.");
			    }




			    //----------------------------------------------------------//
				// Taskschedule object load
				//
				
			    result = TaskScheduleHolder.Instance.loadTaskSchedules();
			    // Task schedules are the last holder load in this method. Only garbage collection,
			    // the id output and loadLanguage follow.
			    if( result == false )
			    {
				    Console.Out.WriteLine("loadTaskSchedules() returns false!!!");
				    Console.WriteLine("Press Return to continue...");  
				    Console.ReadLine();
			    }
			    else
			    {
				    Console.Out.WriteLine("loadTaskSchedules() returns true.");
			    }


				// Forces a collection of all generations once every holder has been loaded, so
				// temporary objects from the loading steps can be reclaimed before the server goes
				// on.
				GC.Collect();
				Console.Out.WriteLine("Garbage collecting done.");

				// Prints the ids of this machine and its farm, read from ProcessControllerHolder
				// and FarmListHolder after all loads, so the operator can confirm which records
				// the server will use.
				Console.WriteLine("\nThisMachine has Id set to : " + ProcessControllerHolder.Instance.ThisMachine.Id );
				Console.WriteLine("ThisMachine has FK_FarmId set to : " + ProcessControllerHolder.Instance.ThisMachine.FK_Farm_ID);
				Console.WriteLine("ThisFarm has Id set to : " + FarmListHolder.Instance.ThisFarm.Id + "\n");

				// loadLanguage, another member of this partial class, is the final step. It runs
				// only after all loads, the checks and the scale-count update above have finished.
				loadLanguage();
			}
		}
	}

}

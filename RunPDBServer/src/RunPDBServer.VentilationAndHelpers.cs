/*
 * Starts up the server's plant model and provides helper loops for a console host.
 * loadVentilationPlant fills a chain of singleton holders in a fixed order. It checks the database
 * revision and two referenced library versions against this build, writes defaults into a few
 * system settings, and loads the language file last. A failed load prints a message and waits for
 * Return but startup goes on, while a version mismatch waits and then ends the process. The other
 * helpers either run once or loop forever (thread-pool logging, two IO simulations that send
 * analog-out messages through ExecuteIOMsg), so each looping one needs its own thread.
 */
using System;
using System.Threading;
using System.IO;
using System.Diagnostics; 
using System.Reflection;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using FirebirdSql.Data.Services;
using FirebirdSql.Data.Isql;

namespace RunPDBServer
{
    partial class RunPDBServer
    {
        /// <summary>
        /// Each holder load reports its result, and a false result only pauses for Return before
        /// continuing with whatever that holder contains. Only the three version checks stop the
        /// process. The load order matters: later steps read entities loaded by earlier ones, and
        /// the language is loaded last.
        /// </summary>
        private static void loadVentilationPlant()
        {
            // LanrarexSys has to be loaded first because the revision check below reads DbRevision
            // from its entity.
            bool result =  LanrarexSysHolder.Instance.loadLanrarexSys();     
            if (result == false)          
            {
                System.Console.Out.WriteLine("\nloadLanrarexSys() returns false!!!");
                System.Console.WriteLine("Press Return to continue...");
                System.Console.ReadLine();
            }
            else
            {
                System.Console.Out.WriteLine("\nloadLanrarexSys() returns true.");
            }

            // ------------------------------------------------------------------------------------------------------------------------------
            // Verify database version and server version
            // ------------------------------------------------------------------------------------------------------------------------------

            LanrarexSys lanrarexSys = (LanrarexSys)LanrarexSysHolder.Instance.getLanrarexSys().EntityObject;
            
            // The empty-string prefix turns DbRevision into text so it can be compared with the
            // assembly revision as strings.
            string dbRevision = "" + lanrarexSys.DbRevision;
            dbRevision.Trim();

            string serverRevision = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString();
            serverRevision.Trim();

            // The comparison is an exact string match. A database value of "057" would not match a
            // server revision of "57".
            if (serverRevision != dbRevision)
            {          
                System.Console.Out.WriteLine("\nDatabase and server version mismatch!\n");
                System.Console.Out.WriteLine("Database version  : " + dbRevision);
                System.Console.Out.WriteLine("Server version    : " + serverRevision);

                System.Console.Out.WriteLine("\nPlease update your database to the correct version.");
                System.Console.Out.WriteLine("\nPress Return to close the server...");

                System.Console.ReadLine();
                // Exit ends the whole process after the operator presses Return, so none of the
                // later loads run.
                System.Environment.Exit(0);
            }
            else
            {        
                System.Console.Out.WriteLine("\nDatabase and server version match.");
                System.Console.Out.WriteLine("Database version  : " + dbRevision);
                System.Console.Out.WriteLine("Server version    : " + serverRevision + "\n");
            }
            
            FbStatistical stats = new FbStatistical();

            // GetReferencedAssemblies reads the references recorded in this assembly's metadata,
            // so it reports the versions the build was compiled against. Both checks below scan
            // this one array.
            System.Reflection.AssemblyName[] referencedAssemblies = System.Reflection.Assembly.GetExecutingAssembly().GetReferencedAssemblies();
                   
            foreach(System.Reflection.AssemblyName name in referencedAssemblies)
            {
                // The name match is case-sensitive. If no reference carries this name, the check
                // passes without a message.
                if (name.Name == "FirebirdSql.Data.Firebird")
                {
                    if (name.Version.ToString() != FirebirdSql_Data_Firebird_Version)
                    {
                        System.Console.WriteLine("Incorrect FirebirdSql.Data.Firebird version");
                        System.Console.WriteLine("Version found: " + name.Version.ToString());
                        System.Console.WriteLine("Version required by program: " + FirebirdSql_Data_Firebird_Version);

                        System.Console.Out.WriteLine("\nPress Return to close the server...");
                        System.Console.ReadLine();
                        System.Environment.Exit(0);
                    }               
                }
            }

            
            // This second pass repeats the same exact-match check for the GenuineChannels
            // reference, using its own required-version constant.
            foreach(System.Reflection.AssemblyName name in referencedAssemblies)
            {
                if (name.Name == "GenuineChannels")
                {
                    if (name.Version.ToString() != Genuine_Channels_Version)
                    {
                        System.Console.WriteLine("Incorrect Genuine_Channels_Version");
                        System.Console.WriteLine("Version found: " + name.Version.ToString());
                        System.Console.WriteLine("Version required by program: " + Genuine_Channels_Version);

                        System.Console.Out.WriteLine("\nPress Return to close the server...");
                        System.Console.ReadLine();
                        System.Environment.Exit(0);
                    }               
                }
            }
            
            // From here on, each load follows the same pattern: report the result, pause on false,
            // and carry on either way.
            result =  TransferIdHolder.Instance.loadTransferId();   
            
            if (result == false)
            {
                System.Console.Out.WriteLine("loadTransferId() returns false!!!");
                System.Console.WriteLine("Press Return to continue...");
                System.Console.ReadLine();
            }
            else
            {
                System.Console.Out.WriteLine("loadTransferId() returns true.");
            }
            
            result =  UserDataHolder.Instance.loadUserData();   

            if (result == false)
            {
                System.Console.Out.WriteLine("loadUserData() returns false!!!");
                System.Console.WriteLine("Press Return to continue...");
                System.Console.ReadLine();
            }
            else
            {
                System.Console.Out.WriteLine("loadUserData() returns true.");
            }

            result =  PlantDefinitionHolder.Instance.loadPlantDefinition();   

            if (result == false)
            {
                System.Console.Out.WriteLine("loadPlantDefinition() returns false!!!");
                System.Console.WriteLine("Press Return to continue...");
                System.Console.ReadLine();
            }
            else
            {
                System.Console.Out.WriteLine("loadPlantDefinition() returns true.");
            }

            result =  PlantDefinitionSettingHolder.Instance.loadPlantDefinitionSetting();   

            if (result == false)
            {
                System.Console.Out.WriteLine("loadPlantDefinitionSetting() returns false!!!");
                System.Console.WriteLine("Press Return to continue...");
                System.Console.ReadLine();
            }
            else
            {
                System.Console.Out.WriteLine("loadPlantDefinitionSetting() returns true.");
            }

            result = SystemSettingsHolder.Instance.loadSystemSettings();
            if (result == false)
            {
                System.Console.Out.WriteLine("loadSystemSettings() returns false!!!");
                System.Console.WriteLine("Press Return to continue...");
                System.Console.ReadLine();
            }
            else
            {
                // The settings defaults below run only when loadSystemSettings succeeds. If it
                // fails, PigCenterAgent keeps whatever ComPort and BaudRate it already had.
                System.Console.Out.WriteLine("loadSystemSettings() returns true.");

                // Pig Center Com port initialization
                SystemSettings ss = (SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.PIG_CENTER_CONTROL_INTERFACE_ON_COM_PORT).EntityObject;
                // A zero or negative value counts as unset. The default of 1 is written into both
                // Value1 and DoubleValue and saved through updateSystemSetting, so later starts
                // read 1 and skip this branch.
                if (ss.Value1 > 0)
                {
                    PigCenterAgent.Instance.ComPort = ss.Value1;
                }
                else
                {
                    ss.Value1 = 1;
                    ss.DoubleValue = 1;
                    SystemSettingsHolder.Instance.updateSystemSetting(new Result(ss));
                    PigCenterAgent.Instance.ComPort = 1;
                }

                // Pig Center Com port Baud Rate initialization
                ss = (SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.COM_PORT_1_BAUD_RATE).EntityObject;
                // The baud rate follows the same rule: a value of 0 or below becomes 9600, which
                // is saved and then applied to the agent.
                if (ss.Value1 > 0)
                {
                    PigCenterAgent.Instance.BaudRate = ss.Value1;
                }
                else
                {
                    ss.Value1 = 9600;
                    ss.DoubleValue = 9600;
                    SystemSettingsHolder.Instance.updateSystemSetting(new Result(ss));
                    PigCenterAgent.Instance.BaudRate = 9600;
                }

                // Section width initialization
                ss = (SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.SECTION_EVERY_X_INCH).EntityObject;
                // Here only exactly zero is replaced, so a negative width stays as stored. This
                // value is saved but not passed to any agent.
                if (ss.Value1 == 0)  // For a newly upgraded database
                {
                    ss.Value1 = 15; 
                    ss.DoubleValue = 15;
                    SystemSettingsHolder.Instance.updateSystemSetting(new Result(ss));
                }

                // Prints the values now held by the agent, which are either the stored settings or
                // the defaults just written.
                System.Console.WriteLine("Commnunication on COM port " + PigCenterAgent.Instance.ComPort + " at " + PigCenterAgent.Instance.BaudRate + " Baud");
            }


            result = SMSGateWayHolder.Instance.loadSMSGateWays();
            if (result == false)
            {
                System.Console.Out.WriteLine("loadSMSGateWays() returns false!!!");
                System.Console.WriteLine("Press Return to continue...");
                System.Console.ReadLine();
            }
            else
            {
                System.Console.Out.WriteLine("loadSMSGateWays() returns true.");
            }

            // The SMS agent is initialised even when loadSMSGateWays returned false.
            SmsServiceAgent.Instance.init();
            System.Console.WriteLine("SMSGateway Initialized");

            result =  FarmListHolder.Instance.loadFarmLists();   

            if (result == false)
            {
                System.Console.Out.WriteLine("loadFarmLists() returns false!!!");
                System.Console.WriteLine("Press Return to continue...");
                System.Console.ReadLine();
            }
            else
            {
                System.Console.Out.WriteLine("loadFarmLists() returns true.");
            }

            // These lines read ThisMachine and ThisFarm only after the farm lists have loaded, so
            // ThisFarm reflects the list just read.
            System.Console.WriteLine("\nThisMachine has Id set to : " + ProcessControllerHolder.Instance.ThisMachine.Id);
            System.Console.WriteLine("ThisMachine has FK_FarmId set to : " + ProcessControllerHolder.Instance.ThisMachine.FK_Farm_ID);
            System.Console.WriteLine("ThisFarm has Id set to : " + FarmListHolder.Instance.ThisFarm.Id + "\n");

            // language needs to be loaded in the end after all other resource initialization
            loadLanguage();
        }

        /// <summary>
        /// Only DataValidatingException is caught here, and any other exception passes to the
        /// caller. After a caught error the operator presses Return and the server runs without a
        /// successfully read language.
        /// </summary>
        public static void loadLanguage()
        {
            try
            {
                Xml_Language.Instance.readXmlLanguage();
            }
            catch (DataValidatingException dve)
            {
                string msg = dve.Message != null ? dve.Message : "";
                System.Console.WriteLine("");
                System.Console.WriteLine("Error while reading XML Language");
                // ValidationSender is printed as the name of the language that failed to read.
                System.Console.WriteLine("Language name: " + dve.ValidationSender);
                System.Console.WriteLine("Error message: " + dve.Message);
                System.Console.WriteLine("");
                System.Console.WriteLine("Press Return to continue...");
                System.Console.ReadLine();
            }
        }
            
        /// <summary>
        /// Never returns: it polls the thread pool once per second. It writes to the log file only
        /// when the available worker-thread count differs from the last value, which is kept in the
        /// shared static m_threads. The IO completion count is read but not logged.
        /// </summary>
        public static void checkThreads()
        {
            while (true)
            {
                try
                {
                    int threads = 0, iocp_threads = 0;
                    System.Threading.ThreadPool.GetAvailableThreads(out threads, out iocp_threads);
                    if (m_threads != threads)
                    {                    
                        LogToFile.Instance.logALineToFile("******************************\n*Threads available in threadpool: *\n*- " + threads + "*\n******************************", false);
                        m_threads = threads;
                    }
                }
                catch (System.Exception e1)
                {
                    // An exception is printed to the console and the loop keeps polling.
                    System.Console.WriteLine(e1.Message);
                    System.Console.WriteLine(e1.StackTrace);
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Builds a one-line program process and hands it to the interpreter.
        /// </summary>
        private static void startLiquidMineralPlant()
        {
            ProgramLine pl = new LiquidMineralIntake(ProgramLineType.PL_LIQUID_MINERAL_COMPONENT_INTAKE, 1, 1, 1, 0);            
            ProgramProcess program = new ProgramProcess(1, "", 0, 0, 0);
            // Lines are keyed by their step number in ProgramLineHT, so a second line with the
            // same step would replace the first.
            program.ProgramLineHT[pl.StepNumber] = pl;
            ProgramInterpreter.Instance.executeProgramProcess(program);
        }

        /// <summary>
        /// Moves matching log files out of the current directory into a new timestamped folder and
        /// copies the database file there. The moved logs leave the working directory, but the
        /// database stays in place.
        /// </summary>
        private static void secureLogFilesAndDatabase()
        {
            // MUST CONFIGURE anonymous account to have write access on logs and database
            // else any write/copy operation will fail

            if(doBackupLogfilesAndDatabase)
            {
                DateTime time = DateTime.Now;

                // The folder name is "logs" plus the year, then "_MMDD_HHMMSS" with two-digit
                // parts. For example, month 3, day 7 at 09:05:02 gives "_0307_090502" after the
                // year, so runs in different seconds get different folders.
                DirectoryInfo logDir = System.IO.Directory.CreateDirectory("logs" + time.Year + "_" + setTens(time.Month) + setTens(time.Day) + "_" + setTens(time.Hour) + setTens(time.Minute) + setTens(time.Second));
                               
                DirectoryInfo currDir = new DirectoryInfo(System.IO.Directory.GetCurrentDirectory());
                // Only the current directory is listed, without subdirectories, and every file is
                // tested by name.
                System.IO.FileInfo[] logFiles = currDir.GetFiles("*.*");
                                
                foreach (System.IO.FileInfo logfile in logFiles)
                {
                    // The exact names and the prefix tests are all case-sensitive. The length
                    // guards keep Substring from throwing on names shorter than the prefix, for
                    // example a three-letter name tested against "LOGS".
                    if(logfile.Name.Equals("ExtendedLogs.txt") ||
                       logfile.Name.Equals("logCheckTiming.txt") ||
                       logfile.Name.Equals("logOtherThreads.txt") ||
                       logfile.Name.Equals("logReceive.txt") ||
                       (logfile.Name.Length >= 4 && logfile.Name.Substring(0,4).Equals("LOGS")) ||
                       (logfile.Name.Length >= 7 && logfile.Name.Substring(0,7).Equals("SQLLOGS")) ||
                       logfile.Name.Equals("logSend.txt") ||
                       logfile.Name.Equals("log.txt") ||
                       (logfile.Name.Length >= 11 && logfile.Name.Substring(0,11).Equals("DUALPIPELOG")) ||
                       (logfile.Name.Length >= 9 && logfile.Name.Substring(0,9).Equals("DecompLog")) ||
                       logfile.Name.StartsWith("NETWORKLOG") ||
                       logfile.Name.StartsWith("CANLOG"))
                     {                            
                        // Move takes the file out of the working directory, so the next run starts
                        // without these logs.
                        System.IO.File.Move(logfile.Name,logDir + @"\" + logfile.Name);                                                   
                    }
                    else if(logfile.Name == "IXVARIO.GDB")
                    {                        
                        // The database is copied rather than moved, so the running server keeps
                        // its file.
                        System.IO.File.Copy(logfile.Name,logDir + @"\" + logfile.Name);                                                                            
                    }
                }
            }
        }

        /// <summary>
        /// Pads a number below 10 with a leading zero: 7 becomes "07" and 12 stays "12".
        /// </summary>
        private static string setTens(int number)
        {
            if(number >= 10)
            {
                return "" + number;
            }
            else
            {
                return "0" + number;
            }
        }

        /// <summary>
        /// Never returns: every 100 ms it reads two logical inputs by fixed ids. If the up input is
        /// 1, it sends the hoist's current logic state plus one as an analog-out value. Otherwise,
        /// if the down input is 1, it sends that state minus one.
        /// </summary>
        private static void millSimWS()
        {
            int hUpId = 24399;
            int hDownId = 24599;
            int hoistId = 33001;
            
            LogicIO hUp = null;
            LogicIO hDown = null;
            IOMsg msg = null;
            IODataMessage msgD = null;
            LogicIO hoistLv;
            PhysicIO hoist;

            while (true)
            {
                
                // Both inputs are fetched again on every pass so that changes in their state are
                // seen.
                hUp = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(hUpId).EntityObject;
                hDown = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(hDownId).EntityObject;
                
                // Up is tested first, so when both inputs are 1 only the increase is sent. The
                // value is not bounded here.
                if (hUp.LogicState == 1)
                {
                    hoistLv = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(hoistId).EntityObject;
                    // The physical IO is looked up through the logical IO's tID, and its IO module
                    // id is used as the message node.
                    hoist = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(hoistLv.FK_PhysicIO_tID).EntityObject;
                    
                    msg = new IOMsg();
                    msg.Id = UniqueIdCreater.Instance.getUniqueId();
                    msgD = new IODataMessage();
                    msgD.IoMessageType = IO_MESSAGE_TYPE.SET_ANALOG_OUT_VALUE;
                    msgD.Node = hoist.FK_IOModule_ID;
                    // This is based on the hoist's current logic state, so each 100 ms pass with
                    // up held moves the value by one. For example, a state of 5 sends 6.
                    msgD.TheValue = hoistLv.LogicState + 1;
                    msg.addDataMessage(msgD);

                    ExecuteIOMsg.Instance.executeIOMsg(msg);
                }
                else if (hDown.LogicState == 1)
                {
                    hoistLv = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(hoistId).EntityObject;
                    hoist = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(hoistLv.FK_PhysicIO_tID).EntityObject;

                    msg = new IOMsg();
                    msg.Id = UniqueIdCreater.Instance.getUniqueId();
                    msgD = new IODataMessage();
                    msgD.IoMessageType = IO_MESSAGE_TYPE.SET_ANALOG_OUT_VALUE;
                    msgD.Node = hoist.FK_IOModule_ID;
                    msgD.TheValue = hoistLv.LogicState - 1;
                    msg.addDataMessage(msgD);

                    ExecuteIOMsg.Instance.executeIOMsg(msg);
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Never returns: every 3 s it simulates scale 1's weight signal through the analog output
        /// with logical id 33301. The value rises by one while an intake to this scale is active
        /// and falls by one while the scale outlet is open, within 0 to 100. The current value
        /// persists across passes in the static weightSignalAnalogOutValueScale1.
        /// </summary>
        private static void millSimScale1()
        {
            int scaleId = 1;
            LogicIO logicIO = null;
            IOMsg msg = null;
            IODataMessage msgD = null;
            bool manWeigh = false;
            bool outletOpen = false;

            Scale aScale;
            aScale = (Scale)ScaleHolder.Instance.getScale(2).EntityObject;

            PhysicIO physAOut;

            while (true)
            {
                try
                {
                    // Scans logical ids 12001 to 12099, and the first active one whose silo feeds
                    // this scale sets manWeigh. The break leaves only this for loop.
                    for (int lvId = 12001; lvId < 12100; lvId++)
                    {
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(lvId).EntityObject;
                        if (logicIO.LogicState == 1)
                        {
                            // The component code is the offset from 12000, so for example id 12005
                            // maps to component 5.
                            int componentCodeNo = lvId - 12000;                            
                            Component tr_Component = (Component)ComponentHolder.Instance.getComponent(componentCodeNo).EntityObject;
                            Silo tr_Silo = (Silo)SiloHolder.Instance.getSilo(tr_Component.FK_Silo_ID).EntityObject;

                            // An IntakeAtPcId of 0 is accepted as well as this machine's id, so
                            // such a silo can trigger the intake on any machine.
                            if (tr_Silo.IntakeAtPcId == ProcessControllerHolder.Instance.ThisMachine.Id || tr_Silo.IntakeAtPcId == 0)
                            {                            
                                if (tr_Silo.IntakeAtScaleId == scaleId)
                                {
                                    manWeigh = true; 
                                    break;
                                } 
                            }
                        }
                    }

                    Scale weightScale = (Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject;

                    // The outlet is checked only when the scale has an outlet id greater than
                    // zero.
                    if (weightScale.OutletId > 0)
                    {
                        int LogId = ((MP_Outlet)MP_OutletHolder.Instance.getOutlet(weightScale.OutletId).EntityObject).OutletDigitalOutLogicId;
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(LogId).EntityObject;
                        if (logicIO.LogicState == 1)
                        {
                            outletOpen = true;
                        }
                        else
                        {
                            LogId = ((MP_Outlet)MP_OutletHolder.Instance.getOutlet(weightScale.OutletId).EntityObject).OutletClosedDigitalInLogicId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(LogId).EntityObject;
                            // The closed input counts only when it is mapped to a physical IO (tID
                            // above zero). A reading of 0 then means the outlet is not closed.
                            if (logicIO.FK_PhysicIO_tID > 0 && logicIO.LogicState == 0)
                            {
                                outletOpen = true;
                            }
                        }
                    }

                    if (manWeigh)
                    {
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(33301).EntityObject;                            
                        physAOut = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;

                        msg = new IOMsg();
                        msg.Id = UniqueIdCreater.Instance.getUniqueId();
                        msgD = new IODataMessage();
                        msgD.IoMessageType = IO_MESSAGE_TYPE.SET_ANALOG_OUT_VALUE;
                        msgD.LogicalId = logicIO.LogicId;
                        // msgD is replaced by the object getPhysicalId returns for this logical
                        // id, and the value is then set on that returned object.
                        msgD = LogicalToPhysicalHolder.Instance.getPhysicalId(msgD);
                        // Raises the value by one up to 100. From 99 it becomes 100, and at 100 it
                        // stays at 100.
                        if (weightSignalAnalogOutValueScale1 <= 99)
                        {
                            weightSignalAnalogOutValueScale1 = weightSignalAnalogOutValueScale1 + 1;
                            msgD.TheValue = weightSignalAnalogOutValueScale1;
                        }
                        else
                        {
                            weightSignalAnalogOutValueScale1 = 100;
                            msgD.TheValue = 100;
                        }
                        msg.addDataMessage(msgD);
                        ExecuteIOMsg.Instance.executeIOMsg(msg);
                    }

                    // This test is independent of manWeigh. When both are true in one pass, two
                    // messages go out and the value ends where it started.
                    if (outletOpen)
                    {
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(33301).EntityObject;                            
                        physAOut = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;

                        msg = new IOMsg();
                        msg.Id = UniqueIdCreater.Instance.getUniqueId();
                        msgD = new IODataMessage();
                        msgD.IoMessageType = IO_MESSAGE_TYPE.SET_ANALOG_OUT_VALUE;
                        msgD.LogicalId = logicIO.LogicId;
                        msgD = LogicalToPhysicalHolder.Instance.getPhysicalId(msgD);
                        // Lowers the value by one down to 0. From 1 it becomes 0, and at 0 it
                        // stays at 0.
                        if (weightSignalAnalogOutValueScale1 >= 1)
                        {
                            weightSignalAnalogOutValueScale1 = weightSignalAnalogOutValueScale1 - 1;
                            msgD.TheValue = weightSignalAnalogOutValueScale1;
                        }
                        else
                        {
                            weightSignalAnalogOutValueScale1 = 0;
                            msgD.TheValue = 0;
                        }
                        
                        msg.addDataMessage(msgD);
                        ExecuteIOMsg.Instance.executeIOMsg(msg);
                    }

                    // When neither condition holds, the current value is sent again unchanged, so
                    // the output is refreshed on every pass.
                    if (!outletOpen && !manWeigh)
                    {
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(33301).EntityObject;                            
                        physAOut = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;

                        msg = new IOMsg();
                        msg.Id = UniqueIdCreater.Instance.getUniqueId();
                        msgD = new IODataMessage();
                        msgD.IoMessageType = IO_MESSAGE_TYPE.SET_ANALOG_OUT_VALUE;
                        msgD.LogicalId = logicIO.LogicId;
                        msgD = LogicalToPhysicalHolder.Instance.getPhysicalId(msgD);
                        msgD.TheValue = weightSignalAnalogOutValueScale1;
                        msg.addDataMessage(msgD);
                        ExecuteIOMsg.Instance.executeIOMsg(msg);
                    }

                    // Both flags are reset so that each pass is judged only on the states it read.
                    manWeigh = false;
                    outletOpen = false;
               
                }
                catch (Exception exp)
                {
                    // Failures are logged to file and the loop continues with the next pass after
                    // the sleep.
                    LogToFile.Instance.logALineToFile(exp.Message + "\n" + exp.StackTrace,true);
                }
                Thread.Sleep(3000);
            }
        }
    }
}

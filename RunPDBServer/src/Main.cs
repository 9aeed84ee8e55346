/*
 * Starts the PDB server process: it hooks a crash logger, applies the command-line options, loads
 * the plant and its process controllers, then loads the setup for the plant's PC type and, for all
 * but ventilation plants, starts IO, alarms and the program interpreter. The order matters:
 * readOptions sets ExecuteIOMsg.UseSim before the IO check reads it, and the remoting channel is
 * published before the farm agent is contacted on the same port. The process then blocks on the
 * console until Return and exits with code 0.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using Belikov.GenuineChannels.GenuineTcp;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using Lanrarex.Ixvario.PDBServer.ServiceInterface;
using RunPDBServer.Properties;

namespace RunPDBServer
{
    partial class RunPDBServer
    {
        /// <summary>
        /// URI under which clients reach the GuiServiceInterface singleton on the channel that
        /// publishGuiService registers.
        /// </summary>
        private const string GUI_SERVICE_URI = "GuiServiceInterface";

        private static Random m_rnd = new Random();
        private static int m_threads = 0;
        private static int m_scaleWeight = 0;
        private static int weightSignalAnalogOutValueScale1 = 0;
        private static int weightSignalAnalogOutValueScale2 = 0;
        /// <summary>
        /// Read from the application settings once, when the class's static fields are initialized.
        /// </summary>
        private static bool doBackupLogfilesAndDatabase = Settings.Default.BackupLogfilesAndDatabase;

        /// <summary>
        /// Options (as GuiServiceInterface.restoreDatabase hands them on for the restart):
        /// -rfnas:true runs on the IO simulation (ExecuteIOMsg.UseSim), -rfnlm:none|low|normal|high
        /// sets the extended log mode.
        /// </summary>
        static void Main(string[] args)
        {
            // The handler is hooked first so that an exception thrown by any later startup step is
            // logged through CurrentDomain_UnhandledException.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            secureLogFilesAndDatabase();
            // Options are applied before any loading, so UseSim and the log level are already set
            // when the loads and the IO check below run.
            readOptions(args);
            validateAllXmlFiles();
            checkThatXMLAndEnumsMatch();

            PlantHolder.Instance.load();
            bool result = ProcessControllerHolder.Instance.loadProcessControllers();
            // A false result is printed and waits for Return, but startup goes on with whatever
            // the holder loaded.
            if (result == false)
            {
                Console.Out.WriteLine("loadProcessControllers() returns false!!!");
                Console.WriteLine("Press Return to continue...");
                Console.ReadLine();
            }
            else
            {
                Console.Out.WriteLine("loadProcessControllers() returns true.");
            }

            PCTYPE pcType = PlantHolder.Instance.Plant.PCType;
            // The switch has no default case, so a PC type without a case loads no plant data and
            // still goes on to start the services below.
            switch (pcType)
            {
                case PCTYPE.MILL: loadMillPlant(); break;
                case PCTYPE.VENTILATION: loadVentilationPlant(); break;
                case PCTYPE.LIQUID_FEEDING: loadLiquidFeedingPlant(); break;
                case PCTYPE.DRY_FEEDING: loadDryFeedPlant(); break;
                case PCTYPE.LIQUID_MINERALS: loadLiquidMineralPlant(); break;
            }

            // A ventilation plant has no IO modules, scales or program processes.
            if (pcType != PCTYPE.VENTILATION)
            {
                // Hardware IO is initialized only for machines that are not portable mills and
                // only when -rfnas:true was not given.
                if (ProcessControllerHolder.Instance.ThisMachine.PlantType != PLANT_TYPE.PORTABLE_MILL &&
                    !ExecuteIOMsg.Instance.UseSim)
                {
                    IOServiceAgent.Instance.INIT();
                }
                AlarmController.Instance.Init();
                ProgramInterpreter programInterpreter = ProgramInterpreter.Instance;
                if (pcType == PCTYPE.LIQUID_MINERALS)
                {
                    startLiquidMineralPlant();
                }
            }
            // Starts the Clock and the ProgramClock, and the time updates to the clients.
            ServiceAgentClockHelper clockHelper = ServiceAgentClockHelper.Instance;

            // The channel must be registered before connectToFarmAgent is called with the same
            // port.
            publishGuiService(PDBServiceAgent.Port);
            StartClientServiceInterface.Instance.connectToFarmAgent(PDBServiceAgent.Port);

            // ReadLine blocks the main thread until Return. Environment.Exit then ends the whole
            // process with code 0, including the remoting channel's threads.
            Console.WriteLine("\nServer running on port " + PDBServiceAgent.Port + ". Press Return to close the server...");
            Console.ReadLine();
            Environment.Exit(0);
        }

        /// <summary>
        /// Unknown options are ignored, and a later occurrence of an option overrides an earlier
        /// one. Any -rfnas value other than exactly "true", for example "True", sets UseSim to
        /// false. An unknown -rfnlm level leaves the log mode untouched.
        /// </summary>
        private static void readOptions(string[] args)
        {
            foreach (string arg in args)
            {
                if (arg.StartsWith("-rfnas:"))
                {
                    ExecuteIOMsg.Instance.UseSim = arg.Substring(7) == "true";
                }
                else if (arg.StartsWith("-rfnlm:"))
                {
                    switch (arg.Substring(7))
                    {
                        case "none": LogToFile.enableLog(EXTENDED_LOG_MODE.LEVEL_NONE); break;
                        case "low": LogToFile.enableLog(EXTENDED_LOG_MODE.LEVEL_LOW); break;
                        case "normal": LogToFile.enableLog(EXTENDED_LOG_MODE.LEVEL_NORMAL); break;
                        case "high": LogToFile.enableLog(EXTENDED_LOG_MODE.LEVEL_HIGH); break;
                    }
                }
            }
        }

        /// <summary>
        /// GuiServiceInterface, and PDBServiceInterface for the other PDB servers of the farm, as
        /// well-known singletons on a GenuineChannels TCP server channel.
        /// </summary>
        private static void publishGuiService(int port)
        {
            IDictionary prop = new Hashtable();
            prop["name"] = "GTCPGuiServer";
            prop["priority"] = "100";
            prop["port"] = port.ToString();
            // Remoting allows only one channel with a given name per process, so a second call
            // with "GTCPGuiServer" would make RegisterChannel throw.
            ChannelServices.RegisterChannel(new GenuineTcpChannel(prop, null, null));
            // Singleton mode makes every client call on this URI go to one shared server object.
            RemotingConfiguration.RegisterWellKnownServiceType(new WellKnownServiceTypeEntry(typeof(GuiServiceInterface), GUI_SERVICE_URI, WellKnownObjectMode.Singleton));
            RemotingConfiguration.RegisterWellKnownServiceType(new WellKnownServiceTypeEntry(typeof(PDBServiceInterface), PDBServiceAgent.OBJECT_URI, WellKnownObjectMode.Singleton));
        }
    }
}

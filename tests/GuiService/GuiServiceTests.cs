/*
 * Starts real server processes as xUnit class fixtures and drives their GUI service over
 * GenuineChannels remoting. Each answer is checked against the database file, the farm agent or
 * the serial-line devices the fixture wires in. GuiClient opens the one client channel per test
 * process, hands out proxies, and is also the callback object a login registers; it records only
 * time updates. MillServer runs a mill plant on the IO simulation, and VentilationServer runs a
 * ventilation plant whose COM1 and COM3 are pty pairs served by an in-process controller and GSM
 * modem. Each fixture waits for the server's ready line before connecting, so every test starts
 * against a running server.
 */
using System;
using System.Collections;
using System.Linq;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Threading;
using Belikov.GenuineChannels.GenuineTcp;
using ComInterfaces;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Server.Tests;
using SMSGateway.Tests;
using Xunit;

namespace GuiService.Tests
{
    /// <summary>The GUI service of a server process, reached over loopback as the README's example client reaches it.</summary>
    public class GuiClient : MarshalByRefObject, IGuiClientCallback
    {
        /// <summary>
        /// Set once per test process under the lock in Connect. The remoting services refuse a
        /// second channel with the same name, so later fixtures reuse the first channel.
        /// </summary>
        private static bool registered;
        /// <summary>
        /// updateTime writes this list on a remoting thread while the test thread reads it, hence
        /// the synchronized wrapper.
        /// </summary>
        public readonly ArrayList Times = ArrayList.Synchronized(new ArrayList());

        /// <summary>
        /// Returns a proxy to the server's GuiServiceInterface on loopback, at the port the
        /// ServerProcess reports. Activator.GetObject makes no call of its own, so an unreachable
        /// server shows up only at the first method call.
        /// </summary>
        public static IGuiServiceInterface Connect(int port)
        {
            // Locking the type keeps two fixtures built at the same moment from both seeing
            // registered as false.
            lock (typeof(GuiClient))
            {
                if (!registered)
                {
                    IDictionary props = new Hashtable();
                    props["name"] = "GTCPGuiClient";
                    props["port"] = "0";
                    // This client channel also carries the server's calls back into GuiClient
                    // objects that are passed to login.
                    ChannelServices.RegisterChannel(new GenuineTcpChannel(props, null, null), false);
                    registered = true;
                }
            }
            return (IGuiServiceInterface)Activator.GetObject(typeof(IGuiServiceInterface), "gtcp://127.0.0.1:" + port + "/GuiServiceInterface");
        }

        /// <summary>Waits for the server to run; one that does not is stopped with its fixture.</summary>
        public static void WaitForStart(ServerProcess server, IDisposable fixture)
        {
            // 120 is handed to ServerProcess.WaitFor as its limit for the ready line.
            if (server.WaitFor("Press Return to close the server", 120))
                return;
            // The output is read before Dispose so that the failure message still holds what the
            // server printed.
            string output = server.Output;
            // The fixture's constructor is still running, so xUnit will not dispose it after the
            // throw; disposing here is what stops the server.
            fixture.Dispose();
            Assert.Fail(output);
        }

        /// <summary>
        /// Every callback except updateTime is accepted and dropped, because the tests only check
        /// that time updates arrive.
        /// </summary>
        public void updateEntity(EntityType type, object entity, Status status) { }
        public void programLineStatus(OperationMessage operationMessage) { }
        public void hardAlarm(HardAlarm hardAlarm) { }
        public void softAlarm(SoftAlarm softAlarm) { }
        public void forceGarbageCollection() { }
        public void updateTime(DateTime time) { Times.Add(time); }
        public void updateProgramClockTime(DateTime time) { }

        /// <summary>
        /// A null lease keeps remoting from disconnecting the callback object while the server
        /// still holds a reference to it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>A mill plant on the IO simulation (-rfnas:true): the plain seed, with no scale, and one digital
    /// input (module 1, channel 1) wired to logic IO 10001.</summary>
    public class MillServer : IDisposable
    {
        public readonly ServerProcess Server;
        public readonly IGuiServiceInterface Gui;

        public MillServer()
        {
            // The seed SQL adds IO module 1, a digital input on its channel 1, and logic IO 10001
            // bound to that input; ASimulatedInputReachesItsLogicIO drives this input.
            string seed = ServerProcess.Seed("seed-mill.sql",
                "INSERT INTO iomodule (id, modultype) VALUES (1, 1);\n" +
                "INSERT INTO physicio (tid, physicid, exittype, fk_iomodule_id) VALUES (1, 1, " + (int)PHYSICIO_EXIT_TYPE.DIGITAL_INPUT + ", 1);\n" +
                "INSERT INTO logicio (logicid, name, fk_physicio_tid) VALUES (10001, 'DI', 1);");
            // The farm agent of this machine (TCP 10000), which the server registers with at its start.
            Environment.SetEnvironmentVariable("GENUINECHANNELS_SENDTO", "127.0.0.1");
            // The holder is touched before the server starts, so the farm agent it holds is in
            // place when the server registers.
            FarmAgentEngine.FarmAgentObjectHolder farmAgent = FarmAgentEngine.FarmAgentObjectHolder.Instance;
            // TheFarmAgentListsTheServer looks for port 18710 in the agent's node list.
            Server = new ServerProcess(1, seed, 18710, "-rfnas:true");
            // If the server does not start, the fixture is disposed and the constructor throws, so
            // no test of the class runs.
            GuiClient.WaitForStart(Server, this);
            Gui = GuiClient.Connect(Server.Port);
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    /// <summary>
    /// Shares the xUnit collection with other users of the process-wide farm agent, so none of them
    /// run in parallel.
    /// </summary>
    [Collection("FarmAgent")]
    public class MillGuiServiceTests : IClassFixture<MillServer>
    {
        private readonly MillServer mill;

        public MillGuiServiceTests(MillServer mill)
        {
            this.mill = mill;
        }

        [Fact]
        public void LogsInAndGetsTheMillStartupPackage()
        {
            GuiClient callback = new GuiClient();
            // Logs in with a subscription to ManualOperation only. The returned ClientLogin
            // carries the user id, which is 0 for admin here.
            Result login = mill.Gui.login(new ClientLogin("admin", "CHANGE_ME"), callback, new EntityType[] { EntityType.ManualOperation });
            Assert.True(login.Succeed);
            Assert.Equal(0, ((ClientLogin)login.EntityObject).UserId);
            // A time update proves the server can call back through the client channel; the test
            // waits up to 10 for it.
            Assert.True(ServerProcess.WaitFor(() => callback.Times.Count > 0, 10), "no time update reached the client");

            // The mill startup package is a list with fixed positions: 18 entries, a ScaleList
            // first, the mix silos last, and a Hashtable at index 11 keyed by names such as
            // comp_intake.
            ArrayList package = mill.Gui.getStartupPackage(PLANT_TYPE.MILL);
            Assert.Equal(18, package.Count);
            Assert.IsType<ScaleList>(package[0]);
            Assert.IsType<MP_MixsiloList_Adv>(package[17]);
            Assert.Contains("comp_intake", ((Hashtable)package[11]).Keys.Cast<string>());
        }

        [Fact]
        public void TheFarmAgentListsTheServer()
        {
            FarmAgent.PDBServer listed = null;
            // NodeList is locked while it is scanned, because it is shared with the agent that
            // fills it.
            lock (FarmAgentEngine.FarmAgentObjectHolder.Instance.NodeList)
                foreach (FarmAgent.PDBServer pdb in FarmAgentEngine.FarmAgentObjectHolder.Instance.NodeList.Values)
                    if (pdb.Port == 18710)
                        listed = pdb;
            Assert.NotNull(listed);
            Assert.Equal(PLANT_TYPE.MILL.ToString(), listed.Type.ToString());
            Assert.Equal(1, listed.FarmId);
        }

        [Fact]
        public void UpdatesPlantDataIntoTheDatabaseAndRefusesAnUnknownReference()
        {
            LanrarexSys sys = (LanrarexSys)mill.Gui.getLanrarexSys().EntityObject;
            // Adding 4 makes the new value differ from the stored one, so a write that changed
            // nothing would fail the checks below.
            sys.DbNumberOfDayToStoreBackup = sys.DbNumberOfDayToStoreBackup + 4;
            Assert.True(mill.Gui.updateLanrarexSys(sys).Succeed);
            Assert.Equal(sys.DbNumberOfDayToStoreBackup, ((LanrarexSys)mill.Gui.getLanrarexSys().EntityObject).DbNumberOfDayToStoreBackup);
            // Opens the server's database file directly to show that the update reached the
            // triconsys table itself.
            using (FbConnection db = new FbConnection("DataSource=127.0.0.1;Database=" + Path.Combine(mill.Server.Folder, "IXVARIO.GDB") + ";User=SYSDBA;Password=CHANGE_ME;Dialect=1"))
            {
                db.Open();
                Assert.Equal(sys.DbNumberOfDayToStoreBackup, Convert.ToInt32(new FbCommand("SELECT dbnumberofdaytostorebackup FROM triconsys", db).ExecuteScalar()));
            }

            // This fixture never creates reference 98, so the update is refused with
            // REFERENCE_NOT_EXISTED.
            Reference unknown = new Reference();
            unknown.ReferenceNo = 98;
            Result refused = mill.Gui.updateReference(unknown);
            Assert.False(refused.Succeed);
            Assert.Equal(ERROR_CODE.REFERENCE_NOT_EXISTED, refused.ErrorCode);
        }

        [Fact]
        public void ManualOperationTakesAChangeAndRefusesOthers()
        {
            int scaleNo = -1; // the manual controller's scale before a client chooses one
            ManualOperation manual = (ManualOperation)mill.Gui.getManualOperation(scaleNo).EntityObject;
            manual.PenNo = 7;
            // The change flag names the field to apply; with PEN_NO the server takes the new
            // PenNo.
            Assert.True(mill.Gui.updateManualOperation(manual, MANUAL_OPERATION_CHANGED.PEN_NO).Succeed);
            Assert.Equal(7, ((ManualOperation)mill.Gui.getManualOperation(scaleNo).EntityObject).PenNo);

            // scaleNo + 1 is scale 0, which getManualOperation refuses as PARAMETER_INVALID.
            Assert.Equal(ERROR_CODE.PARAMETER_INVALID, mill.Gui.getManualOperation(scaleNo + 1).ErrorCode);
            // The same entity sent with the LIGHT_IS_ON flag is refused with PARAMETER_INVALID, so
            // only some kinds of change are taken here.
            Result refused = mill.Gui.updateManualOperation(manual, MANUAL_OPERATION_CHANGED.LIGHT_IS_ON);
            Assert.False(refused.Succeed);
            Assert.Equal(ERROR_CODE.PARAMETER_INVALID, refused.ErrorCode);
        }

        [Fact]
        public void ASimulatedInputReachesItsLogicIO()
        {
            // Module 1, channel 1, state 1: this is the digital input seeded by the fixture.
            mill.Gui.SimSetDigitalInState(1, 1, 1);
            // Polls for up to 10. The delegate answers false until logic IO 10001 appears with
            // physic state 1, and the server output becomes the failure message.
            Assert.True(ServerProcess.WaitFor(delegate
            {
                foreach (ViewLogicPhysicIOs io in (ViewLogicPhysicIOsList_Adv)mill.Gui.GetAllUsedViewLogicPhysicIO().EntityObject)
                    if (io.LogicIOId == 10001)
                        return io.PhysicState == 1;
                return false;
            }, 10), mill.Server.Output);
        }
    }

    /// <summary>A ventilation plant whose controller (COM1) is the stand-in on a pty and whose SMS gateway
    /// (COM3, PIN 1234, one phone number) is the GSM modem stand-in on another.</summary>
    public class VentilationServer : IDisposable
    {
        public readonly ServerProcess Server;
        public readonly IGuiServiceInterface Gui;
        public readonly GsmModem.Modem Modem;
        public readonly VentilationController.Controller Controller;
        private readonly Pty controllerLine = new Pty(), modemLine = new Pty();

        public VentilationServer()
        {
            // The seed SQL points the SMS gateway at COM3 at 9600 baud with PIN 1234, and stores
            // one phone number to send to.
            string seed = ServerProcess.Seed("seed-ventilation.sql",
                "UPDATE systemsettings SET value1 = 3 WHERE id = " + (int)LIQUID_SYSTEM_SETTINGS.SMS_GATEWAY_COMPORT + ";\n" +
                "UPDATE systemsettings SET value1 = 9600 WHERE id = " + (int)LIQUID_SYSTEM_SETTINGS.SMS_GATEWAY_BAUDRATE + ";\n" +
                "UPDATE systemsettings SET value1 = 1234 WHERE id = " + (int)LIQUID_SYSTEM_SETTINGS.SMS_MODULE_PIN + ";\n" +
                "INSERT INTO smsgateway (tid, phonenum) VALUES (1, '4512345678');");
            // The controller serves the B end of its pty, and the server is given the A end as
            // COM1 below.
            Controller = new VentilationController.Controller(controllerLine.B, 0);
            Thread controller = new Thread(Controller.Run);
            // Runs as a background thread so that the controller loop cannot keep the test process
            // alive.
            controller.IsBackground = true;
            controller.Start();
            // Uses the same PIN as the seed's SMS_MODULE_PIN.
            Modem = new GsmModem.Modem(modemLine.B, "1234");
            Modem.Start();
            // Both devices are already running when the server starts, so its ports answer as soon
            // as it opens them. The environment entries map COM1 and COM3 to the A ends.
            Server = new ServerProcess(2, seed, 18711, "", 0, 1, "IXVARIO_PORT_COM1=" + controllerLine.A, "IXVARIO_PORT_COM3=" + modemLine.A);
            GuiClient.WaitForStart(Server, this);
            Gui = GuiClient.Connect(Server.Port);
        }

        public void Dispose()
        {
            // The server is stopped before the modem and the ptys it talks over are closed.
            Server.Dispose();
            Modem.Stop();
            controllerLine.Dispose();
            modemLine.Dispose();
        }
    }

    public class VentilationGuiServiceTests : IClassFixture<VentilationServer>
    {
        private readonly VentilationServer ventilation;

        public VentilationGuiServiceTests(VentilationServer ventilation)
        {
            this.ventilation = ventilation;
        }

        [Fact]
        public void WritesAlarmSettingsToTheControllerAndReadsThemBack()
        {
            // Copied into an ArrayList for setAlarmSettings. The entities are the same objects, so
            // the edits below are what gets written.
            ArrayList settings = new ArrayList((V_AlarmSettingsList_Adv)ventilation.Gui.getAlarmSettingsList(1).EntityObject);
            ((V_AlarmSettings)settings[0]).HighTemperature = 31.5f;
            ((V_AlarmSettings)settings[0]).MaxWater = 40;
            Result stored = ventilation.Gui.setAlarmSettings(settings, 1);
            Assert.True(stored.Succeed, stored.ErrorCode.ToString());
            V_AlarmSettingsList_Adv back = (V_AlarmSettingsList_Adv)ventilation.Gui.getAlarmSettingsList(1).EntityObject;
            Assert.Equal(31.5f, ((V_AlarmSettings)back[0]).HighTemperature);
            Assert.Equal(40, ((V_AlarmSettings)back[0]).MaxWater);
        }

        [Fact]
        public void AGuiClientWritesAndReadsBackAControllerTable()
        {
            Result read = ventilation.Gui.getCenterSetup(1);
            Assert.True(read.Succeed, read.ErrorCode + "\n" + ventilation.Server.Output);
            V_CenterSetup setup = (V_CenterSetup)read.EntityObject;
            setup.NumberOfRooms = 7;
            setup.Exhaust = 3;
            setup.Language = LANGUAGE.DANISH;
            setup.BaudRate = 2;
            Result written = ventilation.Gui.setCenterSetup(setup, 1);
            Assert.True(written.Succeed, written.ErrorCode.ToString());

            V_CenterSetup back = (V_CenterSetup)ventilation.Gui.getCenterSetup(1).EntityObject;
            // The three fields are compared as one byte array, so a failure shows all of them at
            // once.
            Assert.Equal(new byte[] { 7, 3, 2 }, new byte[] { back.NumberOfRooms, back.Exhaust, back.BaudRate });
            Assert.Equal(LANGUAGE.DANISH, back.Language);
        }

        [Fact]
        public void ControllerRowsReachTheirEntitiesAndGoBack()
        {
            V_TemperatureCurveList_Adv curve = (V_TemperatureCurveList_Adv)ventilation.Gui.getTemperatureCurveList(1, 2).EntityObject;
            curve[0].Day = 1;
            curve[0].Target = 32.5f;
            curve[1].Day = 35;
            curve[1].Target = 21f;
            Assert.True(ventilation.Gui.setTemperatureCurve(curve, 1, 2).Succeed);
            V_CoolingList_Adv cooling = (V_CoolingList_Adv)ventilation.Gui.getCoolingList(1, 2).EntityObject;
            cooling[0].On = 120;
            Assert.True(ventilation.Gui.setCooling(cooling, 1, 2).Succeed);
            V_ControlModeList_Adv modes = (V_ControlModeList_Adv)ventilation.Gui.getControlModeList(1, 0).EntityObject;
            modes[0].HeatingOutput = 60;
            Assert.True(ventilation.Gui.setControlMode(modes, 1, 0).Succeed);
            V_IOList_Adv io = (V_IOList_Adv)ventilation.Gui.getIOList(1).EntityObject;
            io[0].DigitalInput3 = DIGITAL_INPUT.FOOD;
            io[0].RelayMode2 = RELAY_MODE.NORM_CLOSED;
            Assert.True(ventilation.Gui.setIO(io, 1).Succeed);

            V_TemperatureCurveList_Adv back = (V_TemperatureCurveList_Adv)ventilation.Gui.getTemperatureCurveList(1, 2).EntityObject;
            // Day is boxed as short because equality between boxed values needs the same type; a
            // boxed int 1 would not equal it.
            Assert.Equal(new object[] { (short)1, 32.5f, (short)35, 21f }, new object[] { back[0].Day, back[0].Target, back[1].Day, back[1].Target });
            Assert.Equal(120, ((V_CoolingList_Adv)ventilation.Gui.getCoolingList(1, 2).EntityObject)[0].On);
            // The control mode written as HeatingOutput is read back through the view list as
            // HeatOutput.
            Assert.Equal(60, ((V_ViewControlModeList_Adv)ventilation.Gui.getViewControlModeList(1).EntityObject)[0].HeatOutput);
            V_IO ioBack = ((V_IOList_Adv)ventilation.Gui.getIOList(1).EntityObject)[0];
            // RelayMode1 was never set here, and it is expected as NORM_OPEN alongside the two
            // fields that were set.
            Assert.Equal(new object[] { DIGITAL_INPUT.FOOD, RELAY_MODE.NORM_CLOSED, RELAY_MODE.NORM_OPEN }, new object[] { ioBack.DigitalInput3, ioBack.RelayMode2, ioBack.RelayMode1 });
        }

        [Fact]
        public void TheAnimalTotalAndGrowthDayGoThroughOneEntity()
        {
            ArrayList animals = (ArrayList)ventilation.Gui.getAnimalTableList(1).EntityObject;
            ((V_Animal)animals[0]).AnimalUpdate = 950;
            ((V_Animal)animals[0]).GrowthDay = 12;
            Assert.True(ventilation.Gui.setAnimalTable(animals, 1).Succeed);
            V_Animal back = (V_Animal)((ArrayList)ventilation.Gui.getAnimalTableList(1).EntityObject)[0];
            Assert.Equal(new int[] { 950, 12 }, new int[] { back.AnimalUpdate, back.GrowthDay });
        }

        [Fact]
        public void TheRoomViewShowsTheControllerReadings()
        {
            // Builds a zero-filled main table of the controller's data size, with only room 0's
            // average temperature set to 215.
            CenterCom.MainTable main = new CenterCom.MainTable();
            main.Fill(new byte[main.DataSize]);
            main.DataArray[0].Temp.Average = 215;
            // Stores the table in the in-process controller, so the GUI read below can see it only
            // by fetching it from the controller through the server.
            ventilation.Controller.Put(1, 0, main.Command, main.Version, main.GetBytes());
            Result rooms = ventilation.Gui.getRoomViewList(1);
            Assert.True(rooms.Succeed, rooms.ErrorCode.ToString());
            Assert.Equal(215, ((V_RoomViewList_Adv)rooms.EntityObject)[0].AverageTemperature);
        }

        [Fact]
        public void TheAlarmHistoryGivesEachRoomsAlarms()
        {
            // Command 25, version 0: ten rooms of 602 bytes, a List word then entries of 6 bytes, the code first.
            byte[] history = new byte[6020];
            // Room 0, first entry: the code byte follows the room's 2-byte List word.
            history[2] = (byte)ALARMS_EVENTS_MESSAGE.HIGH_TEMPERATURE;
            // Room 0, second entry, which starts 6 bytes after the first.
            history[2 + 6] = (byte)ALARMS_EVENTS_MESSAGE.POWER_ON;
            // Room 2, first entry, at byte 2 * 602 + 2 = 1206; every other room stays all zero.
            history[2 * 602 + 2] = (byte)ALARMS_EVENTS_MESSAGE.WATER_OVERFLOW;
            ventilation.Controller.Put(1, 0, 25, 0, history);
            Result result = ventilation.Gui.getHistoryAlarmEventList(1);
            Assert.True(result.Succeed, result.ErrorCode.ToString());
            // Entries come out room by room in order, and the zero-filled entries produce no
            // alarms.
            Assert.Equal(new[] { "0 HIGH_TEMPERATURE", "0 POWER_ON", "2 WATER_OVERFLOW" },
                ((V_AlarmList_Adv)result.EntityObject).Cast<V_Alarm>().Select(alarm => alarm.Room + " " + alarm.AlarmMessage));
        }

        [Fact]
        public void TwoSoftAlarmsStandAtOnce()
        {
            // Both alarms share one code, so only their distinct ids show whether the second one
            // kept the first.
            ventilation.Gui.createSoftAlarm(SOFT_ALARM_CODE.RealTimeClock, "first", 0, 0, 0);
            ventilation.Gui.createSoftAlarm(SOFT_ALARM_CODE.RealTimeClock, "second", 0, 0, 0);
            using (FbConnection db = new FbConnection("DataSource=127.0.0.1;Database=" + Path.Combine(ventilation.Server.Folder, "IXVARIO.GDB") + ";User=SYSDBA;Password=CHANGE_ME;Dialect=1"))
            {
                db.Open();
                // Two distinct ids mean the second alarm is stored beside the first rather than
                // replacing it.
                Assert.Equal(2, Convert.ToInt32(new FbCommand("SELECT COUNT(DISTINCT id) FROM softalarm", db).ExecuteScalar()));
            }
        }

        [Fact]
        public void SendsAnSmsThroughTheModem()
        {
            // sendSms returns before the modem sees anything. The PDU arrives later over COM3, so
            // the check polls for up to 60.
            Assert.True(ventilation.Gui.sendSms(SmsText.Test, new string[] { "from the GUI" }).Succeed);
            Assert.True(ServerProcess.WaitFor(() => ventilation.Modem.SentPdus.Count > 0, 60), ventilation.Server.Output);
        }

        [Fact]
        public void ARefusedLoginLeavesTheClientWithoutUpdates()
        {
            GuiClient callback = new GuiClient();
            Result refused = ventilation.Gui.login(new ClientLogin("admin", "wrong"), callback, new EntityType[0]);
            Assert.False(refused.Succeed);
            Assert.Equal(ERROR_CODE.INVALID_USER, refused.ErrorCode);
            // The pause gives any time update a chance to arrive before the list is checked to be
            // empty.
            Thread.Sleep(3000);
            Assert.Empty(callback.Times);
        }
    }
}

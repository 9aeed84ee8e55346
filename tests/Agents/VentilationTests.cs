using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Threading;
using Belikov.GenuineChannels.GenuineTcp;
using ComInterfaces;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Server.Tests;
using Xunit;

namespace AgentTests
{
    /// <summary>
    /// A ventilation server whose controller link (system setting 64) is COM12, a pty joined by
    /// socat to the controller stand-in; a GUI client reads and writes the center setup table.
    /// </summary>
    public class VentilationTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "agents-vent-" + Guid.NewGuid().ToString("N"));
        private readonly Process socat;
        private readonly Thread controller;

        public VentilationTests()
        {
            Directory.CreateDirectory(dir);
            socat = Process.Start("socat", "pty,raw,echo=0,link=" + dir + "/com pty,raw,echo=0,link=" + dir + "/ctl");
            for (int i = 0; i < 50 && !(File.Exists(dir + "/com") && File.Exists(dir + "/ctl")); i++)
                Thread.Sleep(100);
            Environment.SetEnvironmentVariable("IXVARIO_PORT_COM12", dir + "/com");
            controller = new Thread(new VentilationController.Controller(dir + "/ctl", 0).Run);
            controller.IsBackground = true;
            controller.Start();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("IXVARIO_PORT_COM12", null);
            socat.Kill();
            socat.WaitForExit(5000);
            controller.Join(5000);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void AGuiClientWritesAndReadsBackAControllerTable()
        {
            string seed = ServerProcess.Seed("seed-ventilation.sql", "UPDATE systemsettings SET value1 = 12, doublevalue = 12 WHERE id = 64;");
            using (ServerProcess server = new ServerProcess(2, seed, 18720))
            {
                Assert.True(server.WaitFor("Press Return to close the server", 120), server.Output);
                bool registered = false;
                foreach (IChannel channel in ChannelServices.RegisteredChannels)
                    registered |= channel is GenuineTcpChannel;
                if (!registered)
                    ChannelServices.RegisterChannel(new GenuineTcpChannel(new Hashtable { { "name", "agents-gtcp" } }, null, null));
                IGuiServiceInterface gui = (IGuiServiceInterface)Activator.GetObject(typeof(IGuiServiceInterface), "gtcp://127.0.0.1:18720/GuiServiceInterface");

                Result read = gui.getCenterSetup(1);
                Assert.True(read.Succeed, read.ErrorCode + "\n" + server.Output);
                V_CenterSetup setup = (V_CenterSetup)read.EntityObject;
                setup.NumberOfRooms = 7;
                setup.Exhaust = 3;
                Result written = gui.setCenterSetup(setup, 1);
                Assert.True(written.Succeed, written.ErrorCode.ToString());

                V_CenterSetup back = (V_CenterSetup)gui.getCenterSetup(1).EntityObject;
                Assert.Equal(new byte[] { 7, 3 }, new byte[] { back.NumberOfRooms, back.Exhaust });
            }
        }
    }
}

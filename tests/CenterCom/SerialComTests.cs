using System;
using System.IO;
using System.Threading;
using SMSGateway.Tests;
using Xunit;

namespace CenterCom.Tests
{
    /// <summary>SerialCom on COM5, joined by socat ptys to the ventilation-controller stand-in.</summary>
    public class SerialComTests : IDisposable
    {
        private Pty pty = new Pty();
        private Thread controller;

        public SerialComTests()
        {
            LogWriter.Instance.LogFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "centercom-log")).FullName + "/";
            // The environment variable maps COM5 to the pty's first end before any SerialCom is
            // created.
            Environment.SetEnvironmentVariable("IXVARIO_PORT_COM5", pty.A);
            controller = new Thread(new VentilationController.Controller(pty.B, 0).Run);
            controller.IsBackground = true;
            controller.Start();
        }

        public void Dispose()
        {
            pty.Dispose();
            controller.Join(5000);
        }

        [Fact]
        public void StoresATableAndFetchesItBack()
        {
            SerialCom com = new SerialCom();
            com.ComPort = 5;
            MainTable table = new MainTable();
            Assert.Equal(RECEIVE_ANSWERS.OK, com.FetchData(table, 0, 1));
            table.DataArray[3].Temp.Average = 215;
            table.DataArray[9].Press.Target = 1.5f;
            Assert.Equal(RECEIVE_ANSWERS.DONE, com.StoreData(table, 0, 1));

            MainTable back = new MainTable();
            Assert.Equal(RECEIVE_ANSWERS.OK, com.FetchData(back, 0, 1));
            Assert.Equal(215, back.DataArray[3].Temp.Average);
            Assert.Equal(1.5f, back.DataArray[9].Press.Target);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AWrongPasswordIsRefused(bool store)
        {
            SerialCom com = new SerialCom();
            com.ComPort = 5;
            com.Passl = 7;
            SetupCenter table = new SetupCenter();
            Assert.Equal(RECEIVE_ANSWERS.ERR_PASSWORD, store ? com.StoreData(table, 0, 1) : com.FetchData(table, 0, 1));
        }

        [Fact]
        public void TheChecksumIsTheByteSum()
        {
            // The sum byte is 0x80 + 0x90 + 0x05 = 0x115, kept to its low byte, 0x15.
            byte[] framed = CRCcalc.Append1(new byte[] { 0x80, 0x90, 0x05 });
            Assert.Equal(0x15, framed[3]);
            Assert.True(CRCcalc.Check1(framed));
            // Changing any one byte breaks the sum.
            framed[1]++;
            Assert.False(CRCcalc.Check1(framed));
        }
    }
}

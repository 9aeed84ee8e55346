using System;
using System.Reflection;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using Server.Tests;
using SMSGateway;
using SMSGateway.Tests;
using Xunit;

namespace AgentTests
{
    /// <summary>
    /// The SMS gateway on COM11 (a pty to the modem stand-in, PIN 1234) on this machine, one
    /// receiver number. SmsServiceAgent reads its settings once, so the test starts a new one.
    /// </summary>
    [Collection("IXVARIO.GDB")]
    public class AlarmSmsTests : AgentTest
    {
        private const string Phone = "27838890001";
        // An SMS-DELIVER from that number (as in the SMSGateway tests), its user data to follow.
        private const string DeliverHead = "07917283010010F5040BC87238880900F1000099309251619580";
        // The same from 27838890002, a number no alarm goes to.
        private const string OtherHead = "07917283010010F5040BC87238880900F2000099309251619580";
        /// <summary>
        /// Each pair is a setting id and the value the test needs; the constructor replaces that
        /// value with the stored one so Dispose can restore it.
        /// </summary>
        private readonly object[][] settings = {
            new object[] { LIQUID_SYSTEM_SETTINGS.SMS_GATEWAY_COMPORT, 11 }, new object[] { LIQUID_SYSTEM_SETTINGS.SMS_GATEWAY_BAUDRATE, 19200 },
            new object[] { LIQUID_SYSTEM_SETTINGS.SMS_MODULE_PIN, 1234 }, new object[] { LIQUID_SYSTEM_SETTINGS.SMS_GATEWAY_PCID, 0 } };

        public AlarmSmsTests()
        {
            foreach (object[] setting in settings)
            {
                object old = Scalar("SELECT value1 FROM systemsettings WHERE id = @p0", (int)setting[0]);
                Exec("UPDATE systemsettings SET value1 = @p0 WHERE id = @p1", setting[1], (int)setting[0]);
                // From here on this slot holds the value to put back: COMPORT 11 becomes whatever
                // the row held before.
                setting[1] = old;
            }
            Insert("smsgateway", "tid, phonenum", 9001, Phone);
            // The holders are reloaded so the server sees the new settings and the gateway row
            // 9001.
            Assert.True(SystemSettingsHolder.Instance.loadSystemSettings() && SMSGateWayHolder.Instance.loadSMSGateWays());
        }

        public override void Dispose()
        {
            // Settings go back before base.Dispose deletes row 9001; the holders are reloaded only
            // afterwards, so they drop that row too.
            foreach (object[] setting in settings)
                Exec("UPDATE systemsettings SET value1 = @p0 WHERE id = @p1", setting[1], (int)setting[0]);
            base.Dispose();
            SystemSettingsHolder.Instance.loadSystemSettings();
            SMSGateWayHolder.Instance.loadSMSGateWays();
        }

        private static void Deliver(GsmModem.Modem modem, string text, string head = DeliverHead)
        {
            // The head is followed by what the outgoing PDU for the text holds after its first 28
            // characters.
            modem.Deliver(head + new SmsMessageOut(text, Phone).getPDU().Substring(28));
        }

        [Fact]
        public void AHardAlarmGoesOutAsSmsAndAnSmsNamingItResetsIt()
        {
            using (Pty pty = new Pty())
            {
                GsmModem.Modem modem = new GsmModem.Modem(pty.B, "1234");
                modem.Start();
                Environment.SetEnvironmentVariable("IXVARIO_PORT_COM11", pty.A);
                try
                {
                    // Clearing the static instance makes Instance build a new agent that reads the
                    // settings written above.
                    typeof(SmsServiceAgent).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                    Assert.NotNull(SmsServiceAgent.Instance);
                    Assert.True(SmsServiceAgent.HasSmsGateway);

                    AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.GENERAL_ALARM,
                        HARD_ALARM_DESCRIPTION.DB_ERROR, 0, HARD_ALARM_STATUS.AUTO_RESET, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                    Assert.True(AlarmController.Instance.HasHardAlarm());
                    // The alarm must reach the modem as exactly one sent PDU.
                    Assert.True(ServerProcess.WaitFor(() => modem.SentPdus.Count == 1, 60));
                    Assert.True(ServerProcess.WaitFor(() => Value("SELECT COUNT(*) FROM logevent WHERE logentrytype = @p0 AND smsnumber = @p1",
                        (int)LOGEVENT_ENTRY_TYPE.SMS_SENT_CONCERNING_ALARM, Phone) > 0, 30));

                    // Another number of this machine, or "1-0" from a phone no alarm goes to, leaves
                    // the alarm; "1-0" (what the SMS named) from the gateway's number resets it.
                    Deliver(modem, "1-5");
                    // Each delivery waits for the modem's store to be empty again before the next
                    // one is sent.
                    Assert.True(ServerProcess.WaitFor(() => modem.StoredCount == 0, 60));
                    Deliver(modem, "1-0", OtherHead);
                    Assert.True(ServerProcess.WaitFor(() => modem.StoredCount == 0, 60));
                    // This gives the server time to act on the two messages before the check that
                    // the alarm still stands.
                    Thread.Sleep(1000);
                    Assert.True(AlarmController.Instance.HasHardAlarm());
                    Deliver(modem, "1-0");
                    Assert.True(ServerProcess.WaitFor(() => !AlarmController.Instance.HasHardAlarm(), 60));
                    // The reset goes out as an SMS.
                    Assert.True(ServerProcess.WaitFor(() => modem.SentPdus.Count >= 2 && SmsGatewayTests.Idle(modem), 60));
                }
                finally
                {
                    // These run even when an assertion fails: the server's side closes before the
                    // modem stops, and COM11 falls back to its default path.
                    Main.Instance.closeCommunication();
                    Main.Instance.SetIlligalPin();
                    Environment.SetEnvironmentVariable("IXVARIO_PORT_COM11", null);
                    modem.Stop();
                }
            }
        }
    }
}

using System;
using System.Collections;
using Server.Tests;
using Xunit;

namespace SMSGateway.Tests
{
	// SMSGateway has one serial port per process: one collection with the alarm SMS tests.
	[Collection("IXVARIO.GDB")]
	public class SmsGatewayTests
	{
		// 10 digits "27838890001" + "hellohello": the packing example of GSM 03.40.
		const string SubmitPdu = "0011000B917238880900F10000AA0AE8329BFD4697D9EC37";
		const string DeliverPdu = "07917283010010F5040BC87238880900F10000993092516195800AE8329BFD4697D9EC37";

		/// <summary>
		/// Whether the gateway is done with the modem: nothing stored, nothing queued, no command waiting
		/// for its OK. A port closed before that lets the command time out and be queued again for the
		/// next test.
		/// </summary>
		internal static bool Idle(GsmModem.Modem modem)
		{
			return modem.StoredCount == 0 && ObjectHolder.Instance.CommandListCount == 0 && !ObjectHolder.Instance.IsProcessingCommand;
		}

		[Fact]
		public void SendsSmsAsPduAndReceivesOneThroughTheModem()
		{
			using (Pty pty = new Pty())
			{
				GsmModem.Modem modem = new GsmModem.Modem(pty.B, "1234");
				modem.Start();
				Environment.SetEnvironmentVariable("IXVARIO_PORT_COM7", pty.A);
				Hashtable sent = Hashtable.Synchronized(new Hashtable());
				ArrayList received = ArrayList.Synchronized(new ArrayList());
				Main.CommandObjectDelegate onSend = delegate(int id, bool status, ERROR_CODE error) { sent[id] = status; };
				Main.NewSmsDelegate onSms = delegate(ArrayList messages) { received.AddRange(messages); };
				Main.Instance.CommandSendEvent += onSend;
				Main.Instance.NewSmsEvent += onSms;
				try
				{
					Main.Instance.InitCommunication("COM7", "1234");
					int txId = CommandObject.SendSmsAsPDU("27838890001", "hellohello");
					Assert.True(ServerProcess.WaitFor(delegate { return sent.ContainsKey(txId); }, 60));
					Assert.Equal(true, sent[txId]);
					Assert.Equal(new object[] { SubmitPdu }, modem.SentPdus.ToArray());

					modem.Deliver(DeliverPdu);
					Assert.True(ServerProcess.WaitFor(delegate { return received.Count > 0 && Idle(modem); }, 30));
					SmsMessageIn sms = (SmsMessageIn)received[0];
					Assert.Equal("+27838890001", sms.PhoneNumber);
					Assert.Equal("hellohello", sms.Message);
					Assert.Equal(new DateTime(2099, 3, 29, 15, 16, 59), sms.Time);
				}
				finally
				{
					Main.Instance.closeCommunication();
					Main.Instance.SetIlligalPin();	// the code's one public way to stop its command loop
					Main.Instance.CommandSendEvent -= onSend;
					Main.Instance.NewSmsEvent -= onSms;
					Environment.SetEnvironmentVariable("IXVARIO_PORT_COM7", null);
					modem.Stop();
				}
			}
		}

		[Theory]
		[InlineData("€", "9B32")]
		[InlineData("\f", "1B05")]
		public void ExtensionCharacterTakesEscapeAndCodeSeptets(string text, string packed)
		{
			// '€' is 0x1B 0x65 in the extension table: two septets, packed into 9B 32; a form
			// feed (0x1B 0x0A) into 1B 05.
			Assert.Equal("0011000B917238880900F10000AA02" + packed, new SmsMessageOut(text, "27838890001").getPDU());
		}
	}
}

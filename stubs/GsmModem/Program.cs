// Console start of the GSM modem stand-in (see Modem.cs):
//   mono GsmModem.exe <device> [pin]
// Each line typed on stdin is delivered as an incoming SMS (SMS-DELIVER PDU in hex).
using System;

namespace GsmModem
{
	public class Program
	{
		public static void Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.WriteLine("usage: GsmModem <device> [pin]");
				return;
			}
			Modem modem = new Modem(args[0], args.Length > 1 ? args[1] : null);
			modem.Start();
			string pdu;
			while ((pdu = Console.ReadLine()) != null)
			{
				if (pdu.Trim() != "") Console.WriteLine("GsmModem: +CMTI index " + modem.Deliver(pdu.Trim()));
			}
			modem.Stop();
		}
	}
}

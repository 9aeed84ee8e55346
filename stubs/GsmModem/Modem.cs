// Stands in for the GSM modem that SMSGateway drives over a serial port. It answers, on a
// device file (one end of a pty pair), the AT commands SMSGateway sends: echo of what it gets,
// at+cpin? / AT+CPIN=<pin>, at+cnmi, at+creg?, at+cfun, AT+CMGF, AT+CMGS=<n> + PDU + Ctrl-Z
// (-> +CMGS: <ref>, OK), AT+CPMS, AT+CMGR=<i>, AT+CMGD=<i>. Results are framed <CR><LF>..<CR><LF>
// as a modem does. Deliver() stores an incoming SMS-DELIVER PDU and reports it with +CMTI.
// The PDUs it was sent are kept in SentPdus.
using System;
using System.Collections;
using System.IO;
using System.Threading;

namespace GsmModem
{
	public class Modem
	{
		private string path;
		private string pin;
		private bool pinOk;
		private FileStream rx, tx;
		private bool running;
		private string line = "";
		private int cmgsLength = -1;	// >= 0 while the PDU of AT+CMGS is being typed
		private int messageRef;
		private int nextIndex = 1;
		private Hashtable stored = Hashtable.Synchronized(new Hashtable());

		public ArrayList SentPdus = ArrayList.Synchronized(new ArrayList());

		/// <summary>pin null or "" means the SIM asks for no PIN.</summary>
		public Modem(string devicePath, string pin)
		{
			this.path = devicePath;
			this.pin = pin;
			this.pinOk = (pin == null || pin == "");
		}

		public int StoredCount
		{
			get { return stored.Count; }
		}

		public void Start()
		{
			rx = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
			tx = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
			running = true;
			Thread t = new Thread(new ThreadStart(Run));
			t.IsBackground = true;
			t.Start();
		}

		public void Stop()
		{
			running = false;
			rx.Close();
			tx.Close();
		}

		/// <summary>Stores an incoming SMS (PDU in hex, SMSC part first) and announces it.</summary>
		public int Deliver(string pdu)
		{
			int index;
			lock (this)
			{
				index = nextIndex++;
			}
			stored[index] = pdu;
			Write("\r\n+CMTI: \"SM\"," + index + "\r\n");
			return index;
		}

		private void Run()
		{
			byte[] buf = new byte[256];
			try
			{
				int n;
				while (running && (n = rx.Read(buf, 0, buf.Length)) > 0)
				{
					for (int i = 0; i < n; i++)
						OnByte((char)buf[i]);
				}
			}
			catch (Exception e)
			{
				if (running) Console.WriteLine("GsmModem: " + e.Message);
			}
		}

		private void OnByte(char c)
		{
			if (cmgsLength >= 0)
			{
				if (c == (char)26)
				{
					EndPdu(line.Trim());
					line = "";
					return;
				}
				Write(c.ToString());
				line += c;
				return;
			}
			Write(c.ToString());	// echo
			if (c == '\r')
			{
				string cmd = line.Trim();
				line = "";
				if (cmd != "")
				{
					Thread.Sleep(100);	// the modem takes a moment before it answers
					Command(cmd);
				}
			}
			else if (c != '\n')
			{
				line += c;
			}
		}

		private void Command(string cmd)
		{
			string upper = cmd.ToUpper();
			if (upper == "AT")
				Result("");
			else if (upper == "AT+CPIN?")
				Result(pinOk ? "+CPIN: READY" : "+CPIN: SIM PIN");
			else if (upper.StartsWith("AT+CPIN="))
			{
				bool ok = !pinOk && cmd.Substring(8).Trim('"') == pin;
				if (ok) pinOk = true;
				Final(ok);
			}
			else if (!pinOk)
				Final(false);	// everything else needs the PIN
			else if (upper.StartsWith("AT+CNMI=") || upper.StartsWith("AT+CMGF="))
				Result("");
			else if (upper.StartsWith("AT+CFUN="))
			{
				pinOk = (pin == null || pin == "");	// restarts: the SIM asks for its PIN again
				Result("");
			}
			else if (upper == "AT+CREG?")
				Result("+CREG: 0,1");
			else if (upper.StartsWith("AT+CPMS="))
				Result("+CPMS: " + stored.Count + ",30," + stored.Count + ",30," + stored.Count + ",30");
			else if (upper.StartsWith("AT+CMGS="))
			{
				cmgsLength = int.Parse(cmd.Substring(8).Trim());
				Write("\r\n> ");
			}
			else if (upper.StartsWith("AT+CMGR="))
			{
				string pdu = (string)stored[Index(cmd)];
				if (pdu == null)
					Final(false);
				else
				{
					int smscOctets = Convert.ToInt32(pdu.Substring(0, 2), 16) + 1;
					Result("+CMGR: 0,," + (pdu.Length / 2 - smscOctets) + "\r\n" + pdu);
				}
			}
			else if (upper.StartsWith("AT+CMGD="))
			{
				int i = Index(cmd);
				bool ok = stored.ContainsKey(i);
				stored.Remove(i);
				Final(ok);
			}
			else
				Final(false);
		}

		/// <summary>AT+CMGS gave the TPDU length: the octets after the SMSC part.</summary>
		private void EndPdu(string pdu)
		{
			int length = cmgsLength;
			cmgsLength = -1;
			Thread.Sleep(100);
			int smscOctets = Convert.ToInt32(pdu.Substring(0, 2), 16) + 1;
			if (pdu.Length % 2 != 0 || pdu.Length / 2 - smscOctets != length)
			{
				Final(false);
				return;
			}
			SentPdus.Add(pdu);
			Console.WriteLine("GsmModem: SMS sent, PDU " + pdu);
			messageRef = (messageRef + 1) % 256;
			Result("+CMGS: " + messageRef);
		}

		private static int Index(string cmd)
		{
			return int.Parse(cmd.Substring(cmd.IndexOf('=') + 1).Trim());
		}

		private void Result(string text)
		{
			if (text != "") Write("\r\n" + text + "\r\n");
			Final(true);
		}

		private void Final(bool ok)
		{
			Write(ok ? "\r\nOK\r\n" : "\r\nERROR\r\n");
		}

		private void Write(string s)
		{
			byte[] b = new byte[s.Length];
			for (int i = 0; i < s.Length; i++) b[i] = (byte)s[i];
			lock (tx)
			{
				tx.Write(b, 0, b.Length);
				tx.Flush();
			}
		}
	}
}

// Stands in for the JH.CommBase serial library (CommBase, CommBaseSettings), which cannot be had.
// Written from its caller (SMSGateway SerialCom) with only the members it uses. The port is
// opened as a device file (Mono's SerialPort.Open fails on a pty); baud rate and handshake are
// kept but not applied. Port "COMn" maps to the path in environment variable IXVARIO_PORT_COMn,
// else to /dev/ttyS(n-1).
using System;
using System.IO;
using System.Threading;

namespace JH.CommBase
{
	public class CommBaseSettings
	{
		public string port = "COM1";
		public int baudRate = 2400;
		public CommBase.Handshake handshake = CommBase.Handshake.none;

		public void SetStandard(string Port, int Baud, CommBase.Handshake Hs)
		{
			port = Port;
			baudRate = Baud;
			handshake = Hs;
		}
	}

	public abstract class CommBase
	{
		public enum Handshake { none, XonXoff, CtsRts, DsrDtr }

		private FileStream rx, tx;
		private bool online;

		public bool Online
		{
			get { return online; }
		}

		/// <summary>
		/// Opens the device of CommSettings().port and starts the thread that hands each received
		/// byte to OnRxChar. Returns false when the device cannot be opened.
		/// </summary>
		public bool Open()
		{
			if (online) return true;
			string path = DevicePath(CommSettings().port);
			try
			{
				rx = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
				tx = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
			}
			catch (Exception)
			{
				Close();
				return false;
			}
			online = true;
			Thread t = new Thread(new ParameterizedThreadStart(ReceiveThread));
			t.IsBackground = true;
			t.Start(rx);
			return true;
		}

		public void Close()
		{
			online = false;
			if (rx != null) rx.Close();
			if (tx != null) tx.Close();
			rx = null;
			tx = null;
		}

		protected void Send(byte[] tosend)
		{
			FileStream s = tx;
			if (!online || s == null) throw new IOException("Port not open");
			s.Write(tosend, 0, tosend.Length);
			s.Flush();
			OnTxDone();
		}

		protected virtual CommBaseSettings CommSettings()
		{
			return new CommBaseSettings();
		}

		protected virtual void OnRxChar(byte ch)
		{
		}

		protected virtual void OnTxDone()
		{
		}

		protected virtual void OnRxException(Exception e)
		{
		}

		private void ReceiveThread(object o)
		{
			FileStream s = (FileStream)o;
			byte[] buf = new byte[256];
			try
			{
				int n;
				while ((n = s.Read(buf, 0, buf.Length)) > 0)
				{
					for (int i = 0; i < n; i++)
						OnRxChar(buf[i]);
				}
			}
			catch (Exception e)
			{
				// A read that fails because Close ran is not an error.
				if (online && s == rx) OnRxException(e);
			}
		}

		/// <summary>
		/// "COM3" gives $IXVARIO_PORT_COM3 if set, else /dev/ttyS2. Other names are used as paths.
		/// </summary>
		internal static string DevicePath(string port)
		{
			string name = port.Trim().ToUpper();
			string path = Environment.GetEnvironmentVariable("IXVARIO_PORT_" + name);
			if (path != null && path != "") return path;
			if (name.StartsWith("COM")) return "/dev/ttyS" + (int.Parse(name.Substring(3)) - 1);
			return port;
		}
	}
}

using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace SMSGateway.Tests
{
	/// <summary>A pty pair joined by socat; A and B are the two device paths. Dispose stops socat.</summary>
	public class Pty : IDisposable
	{
		public string A, B;
		private Process socat;

		public Pty()
		{
			ProcessStartInfo psi = new ProcessStartInfo("socat", "-d -d pty,raw,echo=0 pty,raw,echo=0");
			psi.UseShellExecute = false;
			psi.RedirectStandardError = true;
			socat = Process.Start(psi);
			while (B == null)
			{
				string line = socat.StandardError.ReadLine();
				if (line == null) throw new Exception("socat gave no pty");
				Match m = Regex.Match(line, "PTY is (\\S+)");
				if (!m.Success) continue;
				if (A == null) A = m.Groups[1].Value; else B = m.Groups[1].Value;
			}
		}

		public void Dispose()
		{
			if (!socat.HasExited) socat.Kill();
			socat.WaitForExit(5000);
			socat.Dispose();
		}
	}
}

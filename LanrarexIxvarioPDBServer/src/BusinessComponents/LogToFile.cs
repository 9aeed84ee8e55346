using System;
using System.Collections;
using System.IO;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
	/// <summary>
	/// The PDB server's log files, in the folder "logs" beside the executable. One time-stamped
	/// line per call, appended to the file of its kind:
	///   LOGSyyyyMMdd.txt        general log (logALineToFile)
	///   SQLLOGSyyyyMMdd.txt     statements saved or not saved (logALineToSQLlog)
	///   ExtendedLogs.txt        trace lines with an EXTENDED_LOGGING category, written only while
	///                           an extended log mode is on
	///   DecompLogyyyyMMdd.txt   lines kept in memory until flushDecompLog (or flushLogs)
	///   DRYFEEDLOGyyyyMMdd.txt, CANLOGyyyyMMdd.txt, NETWORKLOGyyyyMMdd.txt
	/// The bool argument of a call also writes the line to the console. All writing goes through
	/// one lock, so lines from different threads never mix. A failed write is told on the console
	/// and the server goes on.
	/// </summary>
	public class LogToFile
	{
		private static LogToFile instance = null;
		private static object syncObj = new object();

		// NONE until enableLog(mode) turns an extended log mode on.
		private static EXTENDED_LOG_MODE logMode = EXTENDED_LOG_MODE.NONE;

		private string logFolder;
		private ArrayList decompLines = new ArrayList();

		private LogToFile()
		{
			logFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");
		}

		public static LogToFile Instance
		{
			get
			{
				lock (syncObj)
				{
					if (instance == null)
						instance = new LogToFile();

					return instance;
				}
			}
		}

		public static void enableLog()
		{
			// nothing to turn on: the general log is always written
		}

		/// <summary>
		/// Sets the extended log mode, so the extended trace lines are written from now on.
		/// </summary>
		public static void enableLog(EXTENDED_LOG_MODE mode)
		{
			lock (syncObj)
			{
				logMode = mode;
			}
			Instance.logALineToFile("Extended logging: " + mode, false);
		}

		public EXTENDED_LOG_MODE getLogMode()
		{
			lock (syncObj)
			{
				return logMode;
			}
		}

		public void logALineToFile(string text)
		{
			logALineToFile(text, false);
		}

		public void logALineToFile(string text, bool toConsole)
		{
			writeLine("LOGS" + DateTime.Now.ToString("yyyyMMdd") + ".txt", text, toConsole);
		}

		/// <summary>
		/// A trace line of the given category; written only while an extended log mode is on.
		/// </summary>
		public void logALineToFile(string text, bool toConsole, EXTENDED_LOGGING category)
		{
			lock (syncObj)
			{
				if (logMode == EXTENDED_LOG_MODE.NONE)
					return;
			}
			writeLine("ExtendedLogs.txt", category + ";" + text, toConsole);
		}

		public void logALineToSQLlog(string text, bool toConsole)
		{
			writeLine("SQLLOGS" + DateTime.Now.ToString("yyyyMMdd") + ".txt", text, toConsole);
		}

		public void dryfeedLogALineToFile(string text)
		{
			writeLine("DRYFEEDLOG" + DateTime.Now.ToString("yyyyMMdd") + ".txt", text, false);
		}

		public void LogALineToCANlog(string text, bool toConsole)
		{
			writeLine("CANLOG" + DateTime.Now.ToString("yyyyMMdd") + ".txt", text, toConsole);
		}

		public void LogALineToNetworklog(string text, bool toConsole)
		{
			writeLine("NETWORKLOG" + DateTime.Now.ToString("yyyyMMdd") + ".txt", text, toConsole);
		}

		/// <summary>
		/// Keeps the line in memory; flushDecompLog writes the kept lines in one go.
		/// </summary>
		public void logALineToDecompFile(string text, bool toConsole)
		{
			string line = stamp(text);
			lock (syncObj)
			{
				decompLines.Add(line);
			}
			if (toConsole)
				Console.WriteLine(text);
		}

		public void flushDecompLog()
		{
			string[] lines;
			lock (syncObj)
			{
				lines = (string[])decompLines.ToArray(typeof(string));
				decompLines.Clear();
			}
			if (lines.Length > 0)
				appendLines("DecompLog" + DateTime.Now.ToString("yyyyMMdd") + ".txt", lines);
		}

		/// <summary>
		/// Writes what is still kept in memory and marks the general log with the reason, e.g.
		/// before the process ends.
		/// </summary>
		public void flushLogs(string reason)
		{
			flushDecompLog();
			writeLine("LOGS" + DateTime.Now.ToString("yyyyMMdd") + ".txt", "Logs flushed: " + reason, false);
		}

		private static string stamp(string text)
		{
			return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " : " + text;
		}

		private void writeLine(string fileName, string text, bool toConsole)
		{
			if (toConsole)
				Console.WriteLine(text);
			appendLines(fileName, new string[] { stamp(text) });
		}

		private void appendLines(string fileName, string[] lines)
		{
			lock (syncObj)
			{
				StreamWriter w = null;
				try
				{
					if (!Directory.Exists(logFolder))
						Directory.CreateDirectory(logFolder);

					w = File.AppendText(Path.Combine(logFolder, fileName));
					foreach (string line in lines)
						w.WriteLine(line);
				}
				catch (Exception e)
				{
					Console.WriteLine("LogToFile: " + e.Message);
				}
				finally
				{
					if (w != null)
						w.Close();
				}
			}
		}
	}
}

/*
 * Appends lines of text to FA.log in the working directory captured when the single shared
 * instance is first created. The instance is built lazily under a static lock, and each write
 * locks that instance, then opens the file, appends one line and closes it again.
 */
using System;
using System.IO;

namespace FarmAgentEngine
{
	public class LogToFile
	{
		private const string logFile = @"FA.log";
		private static LogToFile instance = null;
		private string path;
        private static object syncObj = new object();

		private LogToFile()
		{
			// Captured once, so later changes to the current directory do not move the log.
			path = Environment.CurrentDirectory;
		}
		
		public static LogToFile Instance
		{
			get { 
                lock (syncObj)
                { 
				    if(instance == null)
					    instance = new LogToFile();

				    return instance; 
                }
			}
		}

		public void logToFile(string text)
		{
            try
            {
                lock(instance)
                {
                    StreamWriter w = null;
                
                    FileInfo f = new FileInfo(Path.Combine(path, logFile));

                    if(!f.Exists)
                        w = f.CreateText();
                    else
                        w = f.AppendText();

                    w.WriteLine(text);
                    w.Close();
                }
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message + "\r\n" + e.StackTrace);
            }
		}
	}
}

/*
 * Writes text lines and byte dumps to one log file per day, in a folder under the application base
 * directory. The singleton is built on first access of Instance. Every write first calls
 * deleteOldFiles, which once per calendar day prunes old .txt files, closes the previous writer
 * and opens today's file in append mode. No writer exists until that first call.
 */
using System;
using System.IO;

namespace CenterCom
{
    public class LogWriter
    {
        private static LogWriter instance = null;

        private string logFolder = "";

        /// <summary>
        /// Starts at the default DateTime, so the first write always counts as a new day and opens
        /// a file.
        /// </summary>
        private DateTime lastCleanDate = new DateTime();

        private StreamWriter logWriter = null;

        private LogWriter()
        {
            logFolder = AppDomain.CurrentDomain.BaseDirectory + "\\VentilationLog\\";

            if (!Directory.Exists(logFolder))
                Directory.CreateDirectory(logFolder);
        }

        public static LogWriter Instance
        {
            get
            {
                if (instance == null)
                    instance = new LogWriter();

                return instance;
            }
        }

        /// <summary>
        /// Setting this changes where later files are listed and opened, but it does not create the
        /// folder.
        /// </summary>
        public string LogFolder
        {
            get { return logFolder; }
            set { logFolder = value; }
        }

        /// <summary>
        /// Bytes are written in decimal, each followed by a space, so {1, 255} becomes "1 255 ".
        /// Three lines are written and then flushed.
        /// </summary>
        public void writeBytes(string preFix, byte[] bytes, byte cmd, byte center, byte room)
        {
            deleteOldFiles();

            string text = "";

            foreach (byte b in bytes)
                text += b + " ";


            logWriter.WriteLine(DateTime.Now.ToString() + " - " + preFix);
            logWriter.WriteLine("Command=" + cmd + ", Center=" + center + ",Room=" + room);

            logWriter.WriteLine(text);
                
            logWriter.Flush();
        }

        private string getTodaysFileName()
        {
            // The name follows the current culture's short date format; dots and slashes are
            // replaced by underscores.
            return DateTime.Now.ToShortDateString().Replace(".", "_").Replace("/", "_") + ".txt";
        }

        private void deleteOldFiles()
        {
            DateTime nowDateTime = DateTime.Now;

            // Compares calendar dates only, so pruning and reopening run at most once per day.
            if (lastCleanDate.Year != nowDateTime.Year || lastCleanDate.Month != nowDateTime.Month || lastCleanDate.Day != nowDateTime.Day)
            {
                DateTime deleteDate = DateTime.Now.AddDays(-5);

                lastCleanDate = nowDateTime;

                string[] fileNames = Directory.GetFiles(logFolder, "*.txt");

                // Files are pruned only when more than four exist. Each file is deleted when its
                // creation date is before the date five days back, so on the 10th a file made on
                // the 4th goes and one made on the 5th stays.
                if (fileNames.Length > 4)
                {
                    foreach (string fileName in fileNames)
                    {
                        FileInfo info = new FileInfo(fileName);

                        DateTime createDate = info.CreationTime;

                        if (createDate.Date < deleteDate.Date)
                            info.Delete();

                    }
                }

                if (logWriter != null)
                    logWriter.Close();

                logWriter = new StreamWriter(logFolder + getTodaysFileName(), true);
            }
        }
        
        public void writeLine(string text)
        {
            deleteOldFiles();

            logWriter.WriteLine(text);

            logWriter.Flush();
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using FirebirdSql.Data.Services;

namespace RestoreDatabase
{
    /// <summary>
    /// RestoreDatabase.exe -sdbd:&lt;backup&gt; -rdbp:&lt;database&gt; -rfnas:true|false -rfnlm:none|low|normal|high,
    /// as GuiServiceInterface.restoreDatabase starts it from the server's folder before the server
    /// ends itself: waits for that server to end, restores the backup over the database and starts
    /// RunPDBServer.exe again with the -rfnas and -rfnlm given.
    /// </summary>
    class RestoreDatabase
    {
        static void Main(string[] args)
        {
            string backup = "";
            string database = "";
            string serverArgs = "";
            foreach (string arg in args)
            {
                if (arg.StartsWith("-sdbd:"))
                {
                    backup = arg.Substring(6);
                }
                else if (arg.StartsWith("-rdbp:"))
                {
                    database = arg.Substring(6);
                }
                else if (arg.StartsWith("-rfnas:") || arg.StartsWith("-rfnlm:"))
                {
                    serverArgs += " " + arg;
                }
            }

            waitForServerToEnd();

            // The server writes the path for Windows (backslashes, "Ixvario.GDB"): the file of that
            // name in that folder, whatever its case, is the server's database.
            database = database.Replace('\\', Path.DirectorySeparatorChar);
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(database)))
            {
                if (string.Compare(Path.GetFileName(file), Path.GetFileName(database), true) == 0)
                {
                    database = file;
                }
            }

            try
            {
                // The login of the server's Connection.
                FbRestore fbRestore = new FbRestore();
                fbRestore.ConnectionString = "Database=" + database + ";" +
                             "User=SYSDBA;" +
                             "Password=CHANGE_ME;" +
                             "Dialect=1;" +
                             "Charset=NONE;" +
                             "Server=localhost";
                fbRestore.BackupFiles.Add(new FbBackupFile(backup, 2048));
                fbRestore.Options = FbRestoreFlags.Create | FbRestoreFlags.Replace;
                fbRestore.Execute();
                Console.WriteLine("Restored " + backup + " to " + database);
            }
            catch (Exception e)
            {
                Console.WriteLine("Restore of " + backup + " to " + database + " failed: " + e.Message);
            }

            Process server = Process.Start("RunPDBServer.exe", serverArgs.Trim());
            Console.WriteLine("RunPDBServer.exe started again, process " + server.Id);
        }

        /// <summary>
        /// The server is the process that started this one (its parent); waits until it is gone.
        /// </summary>
        private static void waitForServerToEnd()
        {
            string stat = File.ReadAllText("/proc/self/stat");
            int serverId = int.Parse(stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1]);
            try
            {
                while (true)
                {
                    Process.GetProcessById(serverId);
                    Thread.Sleep(100);
                }
            }
            catch (ArgumentException)
            {
            }
        }
    }
}

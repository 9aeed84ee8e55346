using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using FirebirdSql.Data.FirebirdClient;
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
            // The login of the server's Connection.
            string connectionString = "Database=" + database + ";" +
                         "User=SYSDBA;" +
                         "Password=CHANGE_ME;" +
                         "Dialect=1;" +
                         "Charset=NONE;" +
                         "Server=localhost";

            waitForServerToEnd(connectionString);

            try
            {
                FbRestore fbRestore = new FbRestore();
                fbRestore.ConnectionString = connectionString;
                fbRestore.BackupFiles.Add(new FbBackupFile(backup, 2048));
                fbRestore.Options = FbRestoreFlags.Create | FbRestoreFlags.Replace;
                // Execute waits for the end of the restore only while it reads the verbose output.
                fbRestore.Verbose = true;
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
        /// The server has ended when no other connection holds its database any more and its GUI
        /// port (IXVARIO_PDB_PORT, which this program inherits from it) is free again.
        /// </summary>
        private static void waitForServerToEnd(string connectionString)
        {
            using (FbConnection connection = new FbConnection(connectionString + ";Pooling=false"))
            {
                connection.Open();
                FbCommand command = new FbCommand("SELECT COUNT(*) FROM MON$ATTACHMENTS WHERE MON$ATTACHMENT_ID <> CURRENT_CONNECTION AND MON$SYSTEM_FLAG = 0", connection);
                while (Convert.ToInt32(command.ExecuteScalar()) > 0)
                {
                    Thread.Sleep(100);
                }
            }
            TcpListener listener = new TcpListener(IPAddress.Any, Lanrarex.Ixvario.PDBServer.ServiceAgents.PDBServiceAgent.Port);
            while (true)
            {
                try
                {
                    listener.Start();
                    listener.Stop();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}

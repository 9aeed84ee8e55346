/*
 * Manages one Firebird database through a singleton that copies its login, server and database
 * path from Connection.Instance once, on first access. It tunes database settings, runs sweeps,
 * and makes backups. The scheduled backup first deletes expired automatic backups. It then dumps
 * the live database to temp.bak with the backup service, restores that into temp.gdb, and writes
 * each user table of that copy to its own XML file. AutoBackupRestoreDatabase backs up the live
 * file and restores it in place, and setDbPassword drives gsec to change the SYSDBA password. The
 * service calls and backups lock DatabaseLock.Instance; these locks nest, which works because a C#
 * lock is re-entrant on the same thread.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using FirebirdSql.Data.Services;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Threading;
using System.Text.RegularExpressions;


namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public class FireBirdUtil
    {
        /// <summary>
        /// File-name prefixes for the XML backups. deleteOldBackupFiles only removes names starting
        /// with AUTO_BACKUP_NAME, so manual backups are never removed by age here.
        /// </summary>
        private const string MANUAL_BACKUP_NAME = "ObdeNixBackupManual";
        private const string AUTO_BACKUP_NAME = "ObdeNixBackupAuto";

        /// <summary>
        /// Created on the first read of Instance and reused after that; nothing in this class
        /// resets it.
        /// </summary>
        protected static FireBirdUtil instance;

        /// <summary>
        /// Filled once in the constructor from Connection.Instance, so later changes to those
        /// settings are not seen. url is the database file path; it is used in service connection
        /// strings and, in AutoBackupRestoreDatabase, to find the folder for the backup file.
        /// </summary>
        private string myConString = "";
        private string url = "";

        private string user = "";
        private string password = "";
        private string dialect = "";
        private string charset = "";
        private string server = "";

        /// <summary>
        /// Private, so Instance is the only way to get the object. Connection.Instance must already
        /// hold its settings when Instance is first read, or these fields stay as copied.
        /// </summary>
        private FireBirdUtil()
        {

            myConString = Connection.Instance.getURLToDB();
            url = Connection.Instance.Database;
            user = Connection.Instance.DbUser;
            password = Connection.Instance.DbPassword;
            dialect = Connection.Instance.Dialect;
            charset = Connection.Instance.Charset;
            server = Connection.Instance.Server;

        }
        public static FireBirdUtil Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FireBirdUtil();
                }
                return instance;
            }
        }

        public void writeDatabaseInfoToConsole()
        {

            // Reads statistics over the shared connection in Connection.Instance. Each Get call
            // below is a separate request, so the figures can shift slightly between lines.
            FbDatabaseInfo databaseInfo = new FbDatabaseInfo(Connection.Instance.MyConnection);

            Console.WriteLine("");
            Console.WriteLine("Firebird database info:");
            Console.WriteLine("number of active transction: " + databaseInfo.GetActiveTransactionsCount());
            Console.WriteLine("number of database pages allocated: " + databaseInfo.GetAllocationPages());
            Console.WriteLine("Amount of server memory (in bytes) currently in use: " + databaseInfo.GetCurrentMemory());
            Console.WriteLine("database size in pages.: " + databaseInfo.GetDatabaseSizeInPages());
            Console.WriteLine("ForcedWrites enabled: " + databaseInfo.GetForcedWrites());
            Console.WriteLine("number of the next transction.: " + databaseInfo.GetNextTransaction());
            Console.WriteLine("page size of the database.: " + databaseInfo.GetPageSize());
            Console.WriteLine("number of page reads: " + databaseInfo.GetReads());
            Console.WriteLine("number of page writes.: " + databaseInfo.GetWrites());
            Console.WriteLine("number of database updates since the database was last attached.: " + databaseInfo.GetUpdateCount());
            Console.WriteLine("number of transactions that are committed between “sweeps” to remove database record versions that are no longer needed: " + databaseInfo.GetSweepInterval());
            Console.WriteLine("");
        }

        /// <summary>
        /// Applies three database settings through the services API. Each setting has its own try,
        /// so one failure still lets the others run; the method returns false if any of them fails,
        /// or if building the service objects fails. The connection strings hard-code dialect 1 and
        /// charset NONE instead of the stored dialect and charset fields.
        /// </summary>
        public bool setFirebirdProperties()
        {
            lock (DatabaseLock.Instance)
            {
                bool result = true;

                FbServerProperties fbServerProperties = null;
                FbConfiguration fbConfiguration = null;

                try
                {
                    fbServerProperties = new FbServerProperties();
                    fbServerProperties.ConnectionString = "User=" + user + ";" +
                                        "Password=" + password + ";" +
                                        "Dialect=" + 1 + ";" +
                                        "Charset=" + "NONE" + ";" +
                                        "Server=" + server;

                    fbConfiguration = new FbConfiguration();
                    fbConfiguration.ConnectionString = "Database=" + url + ";" +
                                        "User=" + user + ";" +
                                        "Password=" + password + ";" +
                                        "Dialect=" + 1 + ";" +
                                        "Charset=" + "NONE" + ";" +
                                        "Server=" + server;

                    try
                    {
                        Console.WriteLine("SetPageBuffers begin");
                        // Number of cache pages the server allocates for this database.
                        int pageBuffersValue = 8192;
                        fbConfiguration.SetPageBuffers(pageBuffersValue);
                        Console.WriteLine("SetPageBuffers end");
                    }
                    catch (Exception e1)
                    {
                        Console.WriteLine("SetPageBuffers: " + e1.Message + " - " + e1.StackTrace.ToString());
                        result = false;
                    }
                    try
                    {
                        Console.WriteLine("SetForcedWrites begin");
                        // Forced writes make the server write changed pages to disk synchronously
                        // instead of leaving them to the operating system cache.
                        bool ForcedWritesValue = true;
                        fbConfiguration.SetForcedWrites(ForcedWritesValue);
                        Console.WriteLine("SetForcedWrites end");
                    }
                    catch (Exception e2)
                    {
                        Console.WriteLine("setForcedWrites: " + e2.Message + " - " + e2.StackTrace.ToString());
                        result = false;
                    }
                    try
                    {
                        FbDatabaseInfo databaseInfo = new FbDatabaseInfo(Connection.Instance.MyConnection);
                        Console.WriteLine("Sweep interval (before): {0}", databaseInfo.GetSweepInterval());
                        // An interval of 0 turns automatic sweeping off; sweepDatabase runs a
                        // sweep on demand instead.
                        int sweepIntervalValue = 0;
                        Console.WriteLine("SetSweepInterval begin");
                        fbConfiguration.SetSweepInterval(sweepIntervalValue);
                        Console.WriteLine("SetSweepInterval end");
                        Console.WriteLine("Sweep interval (After): {0}", databaseInfo.GetSweepInterval());
                    }
                    catch (Exception e3)
                    {
                        Console.WriteLine("SetSweepInterval: " + e3.Message + " - " + e3.StackTrace.ToString());
                        result = false;
                    }
                }
                catch (Exception e4)
                {
                    Console.WriteLine("setFirebirdProperties: " + e4.Message + " - " + e4.StackTrace.ToString());
                    result = false;
                }
                return result;
            }
        }

        /// <summary>
        /// Subscribed in sweepDatabase. Its body is empty, so any text the validation service
        /// reports is dropped.
        /// </summary>
        private void validationSvc_ServiceOutput(object sender, ServiceOutputEventArgs e)
        {

        }
        /// <summary>
        /// Asks the validation service for a sweep, which removes record versions no longer needed
        /// by any transaction. It returns false and logs the error if the service call throws.
        /// </summary>
        public bool sweepDatabase()
        {
            lock (DatabaseLock.Instance)
            {
                bool result = true;
                FbValidation validationSvc;
                try
                {
                    validationSvc = new FbValidation();
                    validationSvc.ServiceOutput += new EventHandler<ServiceOutputEventArgs>(validationSvc_ServiceOutput);
                    validationSvc.ConnectionString = "Database=" + url + ";" +
                                        "User=" + user + ";" +
                                        "Password=" + password + ";" +
                                        "Dialect=" + 1 + ";" +
                                        "Charset=" + "NONE" + ";" +
                                        "Server=" + server;

                    validationSvc.Options = FbValidationFlags.SweepDatabase;
                    validationSvc.Execute();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.StackTrace.ToString());
                    Console.WriteLine(e.Message.ToString());
                    result = false;
                }
                return result;
            }
        }
        /// <summary>
        /// Completion callback passed to BeginInvoke in startMidnightBackupDBAsync. It only logs
        /// and does not read the Result of midnightBackupDB.
        /// </summary>
        public void asyncBackupHelperCallbackMethod(IAsyncResult ar)
        {
            Console.WriteLine("asyncBackupHelperCallbackMethod...");
        }
        /// <summary>
        /// When the system settings ask for a backup at midnight, runs midnightBackupDB in the
        /// background and returns at once.
        /// </summary>
        public void startMidnightBackupDBAsync()
        {
            LanrarexSys lanrarexSys = (LanrarexSys)LanrarexSysHolder.Instance.getLanrarexSys().EntityObject;
            // Only the value 1 starts a backup; any other value does nothing.
            if (lanrarexSys.DbBackupAtMidnight == 1)
            {
                StartDatabaseBackupAsync startDatabaseBackupAsync = new StartDatabaseBackupAsync(midnightBackupDB);
                startDatabaseBackupAsync.BeginInvoke(new AsyncCallback(asyncBackupHelperCallbackMethod), null);
            }
        }

        /// <summary>
        /// Deletes the automatic backups older than the days to keep, then backs up every table
        /// into the automatic backup folder.
        /// </summary>
        private Result midnightBackupDB()
        {
            lock (DatabaseLock.Instance)
            {
                LanrarexSys lanrarexSys = (LanrarexSys)LanrarexSysHolder.Instance.getLanrarexSys().EntityObject;
                // Old files are removed before the new backup is made. With a keep period of 0,
                // every earlier automatic file goes, because creation time plus 0 days is already
                // past. An IO error here is rethrown and skips the backup.
                deleteOldBackupFiles(lanrarexSys.DbNumberOfDayToStoreBackup, lanrarexSys.DbBackupPathAuto);
                // The table list comes from getDatabaseTableNames, which excludes names starting
                // with RDB.
                return backupEachTableInDatabase(lanrarexSys.DbBackupPathAuto, lanrarexSys, getDatabaseTableNames(), true);
            }
        }

        public void startManualBackupDBAsync(string backupLocation, string backupName, bool oneFilePerDataGroup, ArrayList datagroupsAL)
        {

        }


        /// <summary>
        /// Deletes files in the folder whose names start with the automatic prefix once their
        /// creation time plus the keep period has passed. For example, with 7 days, a file created
        /// on day 1 at 23:59 is deleted by the first run after day 8 at 23:59. A missing folder
        /// does nothing, and any IO error is rethrown to the caller.
        /// </summary>
        private void deleteOldBackupFiles(int numberOfDayToStoreBackup, string pathToStoreBackup)
        {
            try
            {
                DirectoryInfo dirInfo;
                if (Directory.Exists(pathToStoreBackup))
                {
                    dirInfo = new DirectoryInfo(pathToStoreBackup);
                    FileInfo[] retInfo = dirInfo.GetFiles();
                    StringCollection sc = new StringCollection();
                    foreach (FileInfo fileInfo in retInfo)
                    {
                        if (fileInfo.Name.StartsWith(AUTO_BACKUP_NAME))
                        {
                            DateTime now = DateTime.Now;
                            // Re-reads the file attributes so CreationTime reflects the disk at
                            // this moment.
                            fileInfo.Refresh();
                            DateTime fileInfoCreated = fileInfo.CreationTime;
                            fileInfoCreated = fileInfoCreated.AddDays(numberOfDayToStoreBackup);


                            if (now > fileInfoCreated)
                            {
                                sc.Add(fileInfo.FullName);
                            }
                        }
                    }
                    for (int i = 0; i < sc.Count; i++)
                    {
                        if (File.Exists(sc[i]))
                        {
                            File.Delete(sc[i]);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes a consistent snapshot before exporting: backs up the live database to temp.bak,
        /// restores it to temp.gdb in the same folder, then reads every listed table from temp.gdb.
        /// Succeed is true only when all three stages finish. A table that throws ends the loop, so
        /// XML files already written for earlier tables stay and later tables are skipped. Errors
        /// are logged, not thrown.
        /// </summary>
        private Result backupEachTableInDatabase(string pathToStoreBackup, LanrarexSys lanrarexSys, ArrayList datagroupsAL, bool isAutoBackup)
        {
            lock (DatabaseLock.Instance)
            {
                bool everythingIsFine = true;

                Result result = new Result();
                result.setResult(false, null);
                try
                {
                    Result resultFromBackupDB = backupDb(pathToStoreBackup, "temp");
                    if (resultFromBackupDB.Succeed)
                    {
                        // temp.bak is the file backupDb writes for the name "temp". The Replace
                        // flag in restoreDb lets a temp.gdb left by an earlier run be overwritten.
                        Result resultFromRestoreDB = restoreDb(pathToStoreBackup + "\\temp.bak", pathToStoreBackup + "\\temp.gdb");
                        if (resultFromRestoreDB.Succeed)
                        {
                            string databasePath = pathToStoreBackup + "\\temp.gdb";
                            DayOfWeek day = DateTime.Now.DayOfWeek;
                            try
                            {
                                string backupName = "";
                                if (isAutoBackup)
                                {
                                    // Parts are not zero-padded: day 5, month 3, 9:07 gives
                                    // "ObdeNixBackupAuto_5_3_<year>_9_7". Two runs in the same
                                    // minute get the same name, and WriteXml overwrites the
                                    // earlier files.
                                    backupName = AUTO_BACKUP_NAME + "_" +
                                        DateTime.Now.Day + "_" +
                                        DateTime.Now.Month + "_" +
                                        DateTime.Now.Year + "_" +
                                        DateTime.Now.Hour + "_" +
                                        DateTime.Now.Minute;
                                }
                                else
                                {
                                    backupName = MANUAL_BACKUP_NAME + "_" +
                                        DateTime.Now.Day + "_" +
                                        DateTime.Now.Month + "_" +
                                        DateTime.Now.Year + "_" +
                                        DateTime.Now.Hour + "_" +
                                        DateTime.Now.Minute;
                                }
                                // All tables of one run share backupName, so their files differ
                                // only by the table part of the name.
                                foreach (string datagroupName in datagroupsAL)
                                {
                                    backupSingleTable(datagroupName, pathToStoreBackup, day, databasePath, backupName);
                                }
                            }
                            catch (Exception ex)
                            {
                                everythingIsFine = false;
                                Console.WriteLine(ex.Message + " - " + ex.StackTrace);
                            }
                        }
                        else
                        {
                            everythingIsFine = false;
                        }
                    }
                    else
                    {
                        everythingIsFine = false;
                    }
                    if (everythingIsFine)
                    {
                        result.setResult(true, new Object());
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.StackTrace.ToString());
                    Console.WriteLine(e.Message.ToString());
                }
                return result;
            }
        }

        /// <summary>
        /// Reads the Tables schema collection from the shared connection and keeps the upper-cased
        /// names that don't start with RDB. That filter drops Firebird's RDB$ system tables, and
        /// also any user table whose name happens to begin with RDB. Errors are rethrown.
        /// </summary>
        public ArrayList getDatabaseTableNames()
        {
            ArrayList result = new ArrayList();

            try
            {
                DataTable metaData;

                string[] objOptionalArguments = null;
                metaData = Connection.Instance.MyConnection.GetSchema("Tables", objOptionalArguments);
                // The one-element array makes this outer loop run exactly once, over metaData.
                foreach (DataTable dt in new DataTable[] { metaData })
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        if (row.ItemArray.Length > 0 && !row["TABLE_NAME"].ToString().ToUpper().StartsWith("RDB"))
                        {
                            result.Add(row["TABLE_NAME"].ToString().ToUpper());
                        }
                    }
                }

            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Reads every row of one table from the database at databasePath and writes the DataSet as
        /// XML, replacing any file with the same name. It opens its own pooled connection to
        /// localhost in dialect 1 rather than using the shared connection.
        /// </summary>
        private void backupSingleTable(string tableName, string pathToStoreBackup, DayOfWeek day, string databasePath, string backupName)
        {
            FbConnection dbConnection = null;
            FbDataAdapter dataAdapter = null;
            FbTransaction dbTransaction = null;
            FbCommand dbCommand = null;
            try
            {
                // The table name is pasted straight into the SELECT text, so only a letter
                // followed by letters, digits, _ or $ is accepted. Anything else, including null,
                // throws ArgumentException before a connection is opened.
                if (tableName == null || !Regex.IsMatch(tableName, @"^[A-Za-z][A-Za-z0-9_$]*$"))
                {
                    throw new ArgumentException("Invalid table name: " + tableName);
                }

                // For example, backupName "ObdeNixBackupAuto_5_3_<year>_9_7" and table ORDERS give
                // <path>\ObdeNixBackupAuto_5_3_<year>_9_7_ORDERS.XML.
                string fileNameBackup = pathToStoreBackup + @"\" + backupName + "_" + tableName + ".XML";

                string connectionStringWithSelectedDatabase = "Database=" + databasePath + ";" +
                                "User=" + user + ";" +
                                "Password=" + password + ";" +
                                "Dialect=1;" +
                                "Charset=" + "NONE" + ";" +
                                "Server=" + "localhost" + "; Pooling=true; Connection Lifetime=60;";
             
                dbConnection = new FbConnection(connectionStringWithSelectedDatabase);
                dbConnection.Open();
                dataAdapter = new FbDataAdapter();
                dbTransaction = dbConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                dbCommand = new FbCommand("SELECT * FROM " + tableName, dbConnection, dbTransaction);
                dataAdapter.SelectCommand = dbCommand;
                DataSet ds = new DataSet(tableName);
                dataAdapter.Fill(ds);
                ds.WriteXml(fileNameBackup);
                if (ds != null)
                {
                    ds.Dispose();
                }

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Runs on success and on failure. Objects are disposed in roughly reverse order of
                // creation, and the connection is closed last.
                if (dataAdapter != null)
                {
                    dataAdapter.Dispose();
                }
                if (dbCommand != null)
                {
                    dbCommand.Dispose();
                }
                if (dbTransaction != null)
                {
                    dbTransaction.Dispose();
                }
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection.Dispose();
                }
            }

        }

        /// <summary>
        /// Backs up the live database (url on localhost) into backupPath\backupName.bak, creating
        /// the folder if it is missing. On success, Succeed is true and EntityObject is the .bak
        /// path, which AutoBackupRestoreDatabase casts to string. On failure, it holds false and an
        /// error message string. Besides DatabaseLock, it also holds the monitor on this object
        /// while it works.
        /// </summary>
        private Result backupDb(string backupPath, string backupName)
        {
            string backFileName = "";
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                result.setResult(false, null);
                FbBackup fb = null;
                try
                {
                    Monitor.Enter(this);
                    DirectoryInfo dirInfo = new DirectoryInfo(backupPath);
                    if (!dirInfo.Exists)
                    {
                        dirInfo.Create();
                        System.Threading.Thread.Sleep(100);
                    }
                    // For example, backupPath C:\bk and name "temp" give C:\bk\temp.bak.
                    backFileName = Path.Combine(backupPath, backupName + ".bak");

                    fb = new FbBackup();
                    if (fb != null)
                    {
                        if (!(backFileName.EndsWith(".bak") || backFileName.EndsWith(".BAK")))
                        {
                            backFileName = backFileName + ".bak";
                        }

                        fb.ConnectionString = "Database=" + url + ";" +
                                 "User=" + user + ";" +
                                 "Password=" + password + ";" +
                                 "Dialect=" + 1 + ";" +
                                 "Charset=" + "NONE" + ";" +
                                 "Server=" + "localhost";
                        fb.BackupFiles.Add(new FbBackupFile(backFileName, 2048));
                        // Verbose asks the service to report progress lines as it runs.
                        fb.Verbose = true;
                        fb.Execute();
                        result.setResult(true, backFileName);
                    }

                    return result;
                }
                catch (Exception ex)
                {
                    try
                    {
                        Console.WriteLine(ex.StackTrace.ToString());
                        Console.WriteLine(ex.Message.ToString());
                        result.setResult(false, "Error on backup. Please try again");
                        Console.WriteLine("Database url: " + url);
                        Console.WriteLine("backFileName: " + backFileName);
                    }
                    catch (Exception ex1)
                    {
                        Console.WriteLine(ex1.Message.ToString());
                    }
                }
                finally
                {
                    if (fb != null)
                    {
                        FbServiceState status = fb.State;
                    }
                    Monitor.Exit(this);
                }
                return result;
            }
        }


        /// <summary>
        /// Restores a .bak file into a database on localhost, creating it or replacing an existing
        /// file. A missing source file returns Succeed false without contacting the server, and
        /// service errors are logged and also return false. It logs in with its own fixed SYSDBA
        /// credentials, not the user and password copied from Connection.
        /// </summary>
        public Result restoreDb(string databaseToRestoreFrom, string databaseToRestoreTo)
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                result.setResult(false, null);
                FbRestore fbRestore = new FbRestore();

                bool databaseToRestoreFromIsFine = true;
                try
                {
                    FileInfo databaseToRestoreFromFile = new FileInfo(databaseToRestoreFrom);
                    if (!databaseToRestoreFromFile.Exists)
                    {
                        databaseToRestoreFromIsFine = false;
                    }
                    DirectoryInfo databaseToRestoreToDir = new DirectoryInfo(@Path.GetDirectoryName(databaseToRestoreTo));
                    if (databaseToRestoreFromIsFine && fbRestore != null)
                    {
                        string usernameRestore = "sysdba";
                        string passwordRestore = "<restore-password>";
                        string cs = "";
                        // A target of C:\db\copy becomes C:\db\copy.GDB. Names already ending in
                        // .gdb or .GDB are used as given, while x.fdb becomes x.fdb.GDB.
                        if (databaseToRestoreTo.EndsWith(".gdb") || databaseToRestoreTo.EndsWith(".GDB"))
                        {
                            cs = databaseToRestoreTo;
                        }
                        else
                        {
                            cs = databaseToRestoreTo + ".GDB";
                        }
                        fbRestore.ConnectionString = "Database=" + cs + ";" +
                                     "User=" + usernameRestore + ";" +
                                     "Password=" + passwordRestore + ";" +
                                     "Dialect=" + 1 + ";" +
                                     "Charset=" + "NONE" + ";" +
                                     "Server=" + "localhost";
                        fbRestore.BackupFiles.Add(new FbBackupFile(databaseToRestoreFrom, 2048));
                        fbRestore.Verbose = true;
                        // Create makes the file if it is absent. Replace lets it overwrite an
                        // existing database, which both the temp.gdb snapshot and the in-place
                        // restore rely on.
                        fbRestore.Options = FbRestoreFlags.Create | FbRestoreFlags.Replace;
                        fbRestore.Execute();
                        if (fbRestore != null)
                        {
                            FbServiceState status = fbRestore.State;
                        }
                        result.setResult(true, "Restore done.");
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.StackTrace.ToString());
                    Console.WriteLine(e.Message.ToString());
                }
                finally
                {
                    if (fbRestore != null)
                    {
                        FbServiceState status = fbRestore.State;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Backs up the live database beside it and restores the backup over it, which rebuilds
        /// the database file. The caller closes its connection first.
        /// </summary>
        public void AutoBackupRestoreDatabase()
        {
            lock (DatabaseLock.Instance)
            {
                // The backup file is written into the live database's own folder under the
                // automatic prefix name.
                Result backupResult = backupDb(Path.GetDirectoryName(url), AUTO_BACKUP_NAME);
                if (backupResult.Succeed)
                {
                    // Pooled connections keep the database attached, and Firebird will not replace
                    // a database that is still in use. Clearing all pools first lets the Replace
                    // restore overwrite the file. The restore's Result is not checked.
                    FbConnection.ClearAllPools();
                    restoreDb((string)backupResult.EntityObject, url);
                }
            }
        }

        /// <summary>
        /// Tries to open ixvario.gdb in the given folder as SYSDBA with newPassword. Returns false
        /// only if that login succeeds. Any failure, including a missing file or a stopped server,
        /// returns true.
        /// </summary>
        public bool isUsingOldPassword(string path, string newPassword)
        {
            FbConnection myConnLogin = null;
            string connectionString = "Database=" + path + "\\ixvario.gdb;User=sysdba;Password=" + newPassword + ";Dialect=1;Charset=NONE;Server=localhost";
            bool result;
            try
            {
                myConnLogin = new FbConnection(connectionString);
                myConnLogin.Open();
                // Reaching this line means newPassword was accepted, which is the one case that
                // returns false.
                result = false;
            }
            catch (Exception)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Wraps a value in double quotes for the gsec command line and escapes inner quotes with a
        /// backslash; null gives an empty quoted string. For example, ab"c becomes "ab\"c".
        /// </summary>
        private static string quoteArgument(string value)
        {
            if (value == null)
            {
                return "\"\"";
            }
            return "\"" + value.Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// Finds the default Firebird install folder in the registry and starts gsec, logged in as
        /// the configured user with oldPassword. It then types the modify command for SYSDBA into
        /// gsec's standard input and waits until gsec exits. If the registry key is missing or gsec
        /// fails to start, the whole process ends with exit code 1.
        /// </summary>
        public void setDbPassword(string password, string oldPassword)
        {
            string instance = string.Empty;
            string FirebirdPath = string.Empty;
            ProcessStartInfo gsecProcessInfo = null;
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Firebird Project\Firebird Server\Instances");
            if (rk != null)
            {
                instance = (string)rk.GetValue("DefaultInstance");
                // The registry value is joined directly to bin\gsec.exe, so the path only works if
                // that value ends with a backslash.
                FirebirdPath = instance + @"bin\gsec.exe";
                gsecProcessInfo = new ProcessStartInfo(FirebirdPath, @"-user " + quoteArgument(user) + " -password " + quoteArgument(oldPassword));
                // Redirecting standard input requires UseShellExecute to be false.
                gsecProcessInfo.RedirectStandardInput = true;
                gsecProcessInfo.UseShellExecute = false;

                Process regProcess = Process.Start(gsecProcessInfo);

                if (regProcess != null)
                {
                    Console.WriteLine("*** Updating the password for SYSDBA using GSEC ***");
                    // Here password is the parameter holding the new password, which hides the
                    // field of the same name. It is written unquoted into the gsec command.
                    regProcess.StandardInput.WriteLine("modify SYSDBA -pw " + password);
                    // gsec ends on quit once it has carried out the modify.
                    regProcess.StandardInput.WriteLine("quit");
                    regProcess.WaitForExit();
                }
                else
                {
                    System.Environment.Exit(1);
                }
            }
            else
            {
                System.Environment.Exit(1);
            }
        }

    }
}

/*
 * Keeps one shared Firebird connection to the IXVARIO.GDB database in the application's base
 * directory. The Instance getter creates the object on first use. The private constructor builds a
 * connection string from the fixed fields through getURLToDB, creates the FbConnection and opens
 * it, and then Instance runs the FireBirdUtil setup. Each read of MyFDBConnection closes and
 * reopens that same connection before returning it, so all callers share one FbConnection object.
 * Failures while constructing, opening or closing are logged rather than thrown, so a caller may
 * get an unopened or null connection.
 */
using System;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public class FDBConnection
    {
        /// <summary>
        /// Created on the first read of Instance and returned on every later read.
        /// </summary>
        static private FDBConnection instance;
        private FbConnection myFDBConnection;
        private string myConnectionString = "";

        //Local database
        private string database = AppDomain.CurrentDomain.BaseDirectory+"IXVARIO.GDB"; //this works regardless of deploy target in config
        private string user = "SYSDBA";
        private string password = "<DB_PASSWORD>";
        private string dialect = "1";
        private string charset = "NONE";
        private string server = "localhost";

        /// <summary>
        /// Private, so objects are made only through Instance. Any exception here is logged and the
        /// object is still returned, possibly without a usable connection.
        /// </summary>
        private FDBConnection() 
        {
            try 
            {
                myConnectionString = getURLToDB();
                myFDBConnection = new FbConnection(myConnectionString);
                openConnection();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.ToString(), true);
            }
        }


        static public FDBConnection Instance 
        {
            get 
            {
                if (null == instance)
                {
                    instance = new FDBConnection();
                    // Runs only once, right after the first object is created.
                    FireBirdUtil.Instance.setFirebirdProperties();
                }
                return instance;
            }
        }


        public FbConnection MyFDBConnection
        {
            get 
            {
                try {
                    // Closing first makes each read return a freshly opened connection. Because
                    // Pooling=true, Close hands the connection back to the pool and Open may reuse
                    // it.
                    if (null != myFDBConnection)
                    {
                        closeConnection();
                    }

                    openConnection();
                }
                catch (Exception ex)
                {
                    LogToFile.Instance.logALineToFile(ex.ToString(), true);
                }
                return myFDBConnection;
            }
        }

        public string Database
        {
            get { return database; }
        }

        public string User
        { 
            get { return user; }
        }

        public string Password
        {
            get { return password; }
        }

        public string Dialect
        { 
            get { return dialect; }
        }

        public string Charset
        { 
            get { return charset; }
        }

        public string Server
        {
            get { return server; }
        }

        public string getURLToDB() 
        {
            string url = "";
            // Connection Lifetime=60 caps, in seconds, how long a pooled connection is kept.
            url = "Database=" + this.database + ";User=" + this.user + ";Password=" + this.password + ";Dialect=" + this.dialect + ";Charset="+this.charset+";Server=" + this.server + "; Pooling=true; Connection Lifetime=60;";
            return url;
        }

        public void openConnection()
        {
            try
            {
                // The state check stops Open from being called on a connection that is already
                // open, which would throw.
                if(myFDBConnection.State != ConnectionState.Open)
                    myFDBConnection.Open();
            }
            catch (Exception ex) 
            {
                // Any open failure reaches this handler, whatever its cause. The error is printed
                // and logged but not rethrown.
                Console.WriteLine("IXVARIO.GDB not found. \nMake sure that it exist in the same folder as IxvarioNetServer.exe");
                Console.WriteLine(ex.Message);
                LogToFile.Instance.logALineToFile(ex.Message.ToString(), true);
            }
        }


        public void closeConnection()
        {
            try
            {
                // Close is skipped only when the state is Closed, so other states such as Broken
                // are still closed.
                if(ConnectionState.Closed != myFDBConnection.State)
                    myFDBConnection.Close();
            }
            catch (Exception ex) 
            {
                LogToFile.Instance.logALineToFile(ex.ToString(), true);
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
        }
    }
}

/*
 * Loads alarm, background-refill, system, remote-scale, transfer-id, pen-log and SMS-gateway rows
 * from a Firebird database and turns each row into its business entity. Every method follows the
 * same steps: take the shared connection from Connection.Instance, begin a transaction, call
 * Connection.incrementTransactionCount, run one SELECT, map each row with casts that need the
 * exact column types, close the reader and commit. Loaders for many rows return a Hashtable keyed
 * by the entity's id. Single loaders return the last row read, or null. Any exception is logged,
 * the transaction is disposed, the shared connection is closed and reopened, and the exception is
 * rethrown to the caller.
 */
using System;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;


namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public partial class LoadStatements
    {
        //load hardalarm
        public HardAlarm loadHardAlarm()
        {
            // Stays null when the hardalarm table has no rows, and the method then returns null.
            HardAlarm hardalarm = null;
            FbTransaction trans = null;
            // Starts as an empty command so the finally block has a non-null command to dispose
            // even if BeginTransaction throws before the real command is built.
            FbCommand cmd = new FbCommand();

            // The connection comes from Connection.Instance and is not opened here on the success
            // path. It must already be open, because BeginTransaction needs an open connection.
            FbConnection myConnection = Connection.Instance.MyConnection;

            // There is no WHERE clause, so every row is read, and each row replaces the previous
            // one in hardalarm.
            string sqlSelect = "SELECT * FROM hardalarm";

            try
            {
                // The command below is created with this transaction, so the SELECT runs inside
                // it, and the transaction ends with the Commit once the reader is closed.
                trans = myConnection.BeginTransaction();
                // Reached only after BeginTransaction succeeds, so a failed BeginTransaction is
                // not counted.
                Connection.incrementTransactionCount();
                cmd = new FbCommand(sqlSelect, myConnection, trans);

                // The reader is not in a using block. It is closed explicitly below on the success
                // path only.
                FbDataReader theFeedReader = cmd.ExecuteReader();
                while (theFeedReader.Read())
                {

                    // Each column is unboxed with a direct cast, so the stored type must match
                    // exactly: int for integer columns, double for programtime, actualtime and
                    // hardalarmno, decimal for double1 to double3, and string for string1 to
                    // string3. A NULL column comes back as DBNull, and its cast throws
                    // InvalidCastException, which lands in the catch block. Convert.ToInt64 on a
                    // double rounds to the nearest integer with ties to even, so 1234.5 becomes
                    // 1234 and 1235.5 becomes 1236.
                    hardalarm = new HardAlarm(
                      (int)theFeedReader["id"],
                      (int)theFeedReader["alarmtype"],
                      (int)theFeedReader["alarmdescription"],
                      (int)theFeedReader["scaleid"],
                      (int)theFeedReader["alarmstatus"],
                      Convert.ToInt64((double)theFeedReader["programtime"]),
                      Convert.ToInt64((double)theFeedReader["actualtime"]),
                      (int)theFeedReader["isactive"],
                      (int)theFeedReader["int1"],
                      (int)theFeedReader["int2"],
                      (int)theFeedReader["int3"],
                      Convert.ToDouble((decimal)theFeedReader["double1"]),
                      Convert.ToDouble((decimal)theFeedReader["double2"]),
                      Convert.ToDouble((decimal)theFeedReader["double3"]),
                      Convert.ToInt64((double)theFeedReader["hardalarmno"]),
                      (string)theFeedReader["string1"],
                      (string)theFeedReader["string2"],
                      (string)theFeedReader["string3"]
                      );
                }
                // Closed before Commit so that no open cursor remains on the transaction when it
                // ends. If an exception is thrown, this line is skipped.
                theFeedReader.Close();

                // The work is read-only, so Commit only ends the transaction and changes no data.
                trans.Commit();
            }
            catch (Exception e)
            {
                // Only the stack trace text is written, not the exception message or type.
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                // trans is still null if BeginTransaction itself threw, and then there is nothing
                // to dispose.
                if (trans != null)
                {
                    if (trans != null) trans.Dispose();
                }
                // Closing and reopening leaves the shared connection open for the next call. Every
                // loader here uses Connection.Instance.MyConnection without opening it itself.
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                // Rethrown after the reconnect, so the caller gets the exception instead of a
                // partial or null result.
                throw e;
            }
            finally
            {
                // Runs on both success and failure. cmd is assigned at its declaration, so this
                // check finds it non-null.
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            // This is the last row the loop read, or null for an empty table.
            return hardalarm;
        }

        //load all SoftAlarmds
        public Hashtable loadAllSoftAlarms()
        {
            // A single variable reused for every row. Each new instance is stored in the table
            // before the next row replaces it.
            SoftAlarm softalarm = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();
            // Keyed by SoftAlarm.Id. An empty softalarm table gives an empty Hashtable, not null.
            Hashtable softalarms = new Hashtable();

            FbConnection myConnection = Connection.Instance.MyConnection;

            // All rows are fetched. Rows with id 0 are filtered out in code rather than in SQL.
            string sqlSelect = "SELECT * FROM softalarm";

            try
            {
                trans = myConnection.BeginTransaction();
                // Counted the same way as in every other loader here, once per transaction begun.
                Connection.incrementTransactionCount();
                cmd = new FbCommand(sqlSelect, myConnection, trans);

                FbDataReader theFeedReader = cmd.ExecuteReader();
                while (theFeedReader.Read())
                {
                    // Rows whose id is 0 never reach the Hashtable. Convert.ToInt32 on the already
                    // unboxed int leaves the value unchanged. loadSingleSoftAlarm has no such
                    // filter, so loadSingleSoftAlarm(0) can return a row that this method leaves
                    // out.
                    if (Convert.ToInt32((int)theFeedReader["id"]) != 0)
                    {
                        // alarmtime and alarmprogramtime must be double columns and are rounded to
                        // long. double1 to double3 must be decimal columns. Any NULL value makes
                        // its cast throw.
                        softalarm = new SoftAlarm(
                          (int)theFeedReader["id"],
                          (int)theFeedReader["scaleid"],
                          (int)theFeedReader["programprocessno"],
                          (int)theFeedReader["stepno"],
                          (int)theFeedReader["programlinetype"],
                          (int)theFeedReader["softalarmcode"],
                          (int)theFeedReader["alarmstatus"],
                          Convert.ToInt64((double)theFeedReader["alarmtime"]),
                          Convert.ToInt64((double)theFeedReader["alarmprogramtime"]),
                          (int)theFeedReader["int1"],
                          (int)theFeedReader["int2"],
                          (int)theFeedReader["int3"],
                          Convert.ToDouble((decimal)theFeedReader["double1"]),
                          Convert.ToDouble((decimal)theFeedReader["double2"]),
                          Convert.ToDouble((decimal)theFeedReader["double3"]),
                          (string)theFeedReader["string1"],
                          (string)theFeedReader["string2"],
                          (string)theFeedReader["string3"]
                          );
                        // Hashtable.Add throws ArgumentException when two rows give the same Id.
                        // That goes through the catch block, so the whole load fails and neither
                        // row is returned.
                        softalarms.Add(softalarm.Id, softalarm);
                    }

                }
                // The reader is closed only after every row has been added, so an exception
                // part-way leaves it to the reconnect in the catch block.
                theFeedReader.Close();

                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null)
                {
                    if (trans != null) trans.Dispose();
                }
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                // The Hashtable built so far is discarded. Callers never see a partly filled
                // result.
                throw e;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            return softalarms;
        }

        //load single SoftAlarm
        public SoftAlarm loadSingleSoftAlarm(int id)
        {
            // Remains null when no row matches the id, which is how callers can tell that nothing
            // was found.
            SoftAlarm softalarm = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();
            FbConnection myConnection = Connection.Instance.MyConnection;

            // The @id placeholder is filled from a command parameter, so the id is never spliced
            // into the SQL text.
            string sqlSelect = "SELECT * FROM softalarm WHERE id = @id";

            try
            {
                trans = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(sqlSelect, myConnection, trans);
                // id is bound as an int, matching the int parameter type of this method.
                cmd.Parameters.AddWithValue("@id", id);

                FbDataReader theFeedReader = cmd.ExecuteReader();
                // If several rows share the id, the last one read wins. If none match, softalarm
                // stays null.
                while (theFeedReader.Read())
                {

                    // The mapping is the same as in loadAllSoftAlarms, but there is no id-0 check
                    // here.
                    softalarm = new SoftAlarm(
                      (int)theFeedReader["id"],
                      (int)theFeedReader["scaleid"],
                      (int)theFeedReader["programprocessno"],
                      (int)theFeedReader["stepno"],
                      (int)theFeedReader["programlinetype"],
                      (int)theFeedReader["softalarmcode"],
                      (int)theFeedReader["alarmstatus"],
                      Convert.ToInt64((double)theFeedReader["alarmtime"]),
                      Convert.ToInt64((double)theFeedReader["alarmprogramtime"]),
                      (int)theFeedReader["int1"],
                      (int)theFeedReader["int2"],
                      (int)theFeedReader["int3"],
                      Convert.ToDouble((decimal)theFeedReader["double1"]),
                      Convert.ToDouble((decimal)theFeedReader["double2"]),
                      Convert.ToDouble((decimal)theFeedReader["double3"]),
                      (string)theFeedReader["string1"],
                      (string)theFeedReader["string2"],
                      (string)theFeedReader["string3"]
                      );
                }
                theFeedReader.Close();

                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null)
                {
                    if (trans != null) trans.Dispose();
                }
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            // Either the matching alarm or null.
            return softalarm;
        }

        //load all backgroundrefillparams
        public Hashtable loadAllBackgroundRefillParams()
        {
            // Reused per row, like the other collection loaders.
            BackgroundRefillParams backgroundrefillparams = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();
            // Keyed by BackgroundRefillParams.PrimaryKey, not by Id.
            Hashtable allbackgroundrefillparamss = new Hashtable();

            FbConnection myConnection = Connection.Instance.MyConnection;

            // All rows are read. Rows with id 0 are dropped below.
            string sqlSelect = "SELECT * FROM backgroundrefillparams";

            try
            {
                trans = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(sqlSelect, myConnection, trans);

                FbDataReader theFeedReader = cmd.ExecuteReader();
                while (theFeedReader.Read())
                {
                    // Skips id 0 rows in the same way as loadAllSoftAlarms.
                    // loadSingleBackgroundRefillParams does not skip them.
                    if (Convert.ToInt32((int)theFeedReader["id"]) != 0)
                    {
                        // Only timeaday is a double column, which is rounded to long; for example,
                        // 3600.0 becomes 3600. The remaining fields must be integer columns, and a
                        // NULL in any of them makes the cast throw.
                        backgroundrefillparams = new BackgroundRefillParams(
                          (int)theFeedReader["id"],
                          Convert.ToInt64((double)theFeedReader["timeaday"]),
                          (int)theFeedReader["sectionfrom"],
                          (int)theFeedReader["sectionto"],
                          (int)theFeedReader["maxtime"],
                          (int)theFeedReader["backgroundrefilltype"]
                          );
                        // Keyed by PrimaryKey. A duplicate key makes Add throw ArgumentException,
                        // and that goes through the catch block.
                        allbackgroundrefillparamss.Add(backgroundrefillparams.PrimaryKey, backgroundrefillparams);
                    }
                }
                theFeedReader.Close();

                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null)
                {
                    if (trans != null) trans.Dispose();
                }
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            // Empty when the table has no rows, or when every row has id 0.
            return allbackgroundrefillparamss;
        }

        //load single backgroundrefillparams
        public BackgroundRefillParams loadSingleBackgroundRefillParams(int id)
        {
            BackgroundRefillParams backgroundrefillparams = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();
            FbConnection myConnection = Connection.Instance.MyConnection;

            // Filters on the id column, while the collection loader keys its table by PrimaryKey.
            string sqlSelect = "SELECT * FROM backgroundrefillparams WHERE id = @id";

            try
            {
                trans = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(sqlSelect, myConnection, trans);
                // The int id is bound as a parameter rather than being concatenated into the
                // query.
                cmd.Parameters.AddWithValue("@id", id);

                FbDataReader theFeedReader = cmd.ExecuteReader();
                // The last matching row wins. No match leaves the result null.
                while (theFeedReader.Read())
                {

                    backgroundrefillparams = new BackgroundRefillParams(
                      (int)theFeedReader["id"],
                      Convert.ToInt64((double)theFeedReader["timeaday"]),
                      (int)theFeedReader["sectionfrom"],
                      (int)theFeedReader["sectionto"],
                      (int)theFeedReader["maxtime"],
                      (int)theFeedReader["backgroundrefilltype"]
                      );
                }
                theFeedReader.Close();

                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null)
                {
                    if (trans != null) trans.Dispose();
                }
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            // Null when no row has this id.
            return backgroundrefillparams;
        }

        //load LanrarexSys
        public LanrarexSys loadLanrarexSys()
        {
            // Stays null if the triconsys table is empty.
            LanrarexSys triconsys = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();
            FbConnection myConnection = Connection.Instance.MyConnection;

            // The whole triconsys table is read. With more than one row, only the last row read is
            // returned.
            string sqlSelect = "SELECT * FROM triconsys";

            try
            {
                trans = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(sqlSelect, myConnection, trans);

                FbDataReader theFeedReader = cmd.ExecuteReader();
                while (theFeedReader.Read())
                {

                    // dblastbackupauto and dblastbackupmanual must be double columns, rounded to
                    // long. The two backup paths must be non-NULL strings, and the remaining
                    // fields must be integer columns; any NULL makes a cast throw.
                    triconsys = new LanrarexSys(
                      (int)theFeedReader["guidebug"],
                      (string)theFeedReader["dbbackuppathauto"],
                      (string)theFeedReader["dbbackuppathmanual"],
                      (int)theFeedReader["dbbackupatmidnight"],
                      (int)theFeedReader["dbnumberofdaytostorebackup"],
                      (int)theFeedReader["dbbackupmultifilesmanual"],
                      (int)theFeedReader["dbbackupmultifilesauto"],
                      Convert.ToInt64((double)theFeedReader["dblastbackupauto"]),
                      Convert.ToInt64((double)theFeedReader["dblastbackupmanual"]),
                      (int)theFeedReader["dbmajorversion"],
                      (int)theFeedReader["dbminorversion"],
                      (int)theFeedReader["dbbuildnumber"],
                      (int)theFeedReader["dbrevision"]
                      );
                }
                theFeedReader.Close();

                // Committed only after the single object has been built and the reader closed.
                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null)
                {
                    if (trans != null) trans.Dispose();
                }
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            // The system row, or null.
            return triconsys;
        }

        //load loadAllRemoteScale
        public Hashtable loadAllRemoteScale()
        {
            // Reused for each row before it is added to remotescales.
            RemoteScale remotescale = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();

            // Keyed by RemoteScale.Id.
            Hashtable remotescales = new Hashtable();
            FbConnection myConnection = Connection.Instance.MyConnection;

            // Unlike the soft-alarm and refill loaders, no rows are skipped here, so a row with id
            // 0 is included.
            string sqlSelect = "SELECT * FROM remotescale";

            try
            {
                trans = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(sqlSelect, myConnection, trans);


                FbDataReader theFeedReader = cmd.ExecuteReader();
                while (theFeedReader.Read())
                {

                    // afterflowinkg must be a decimal column and is converted to double. Every
                    // other field must be an int or a non-NULL string.
                    remotescale = new RemoteScale(
                      (int)theFeedReader["id"],
                      (string)theFeedReader["name"],
                      (int)theFeedReader["scaleid"],
                      (int)theFeedReader["pcid"],
                      (int)theFeedReader["hoseairtime"],
                      (int)theFeedReader["hosewatertime"],
                      (int)theFeedReader["drainvalveioid"],
                      (int)theFeedReader["pipeid"],
                      (int)theFeedReader["localscaleid"],
                      Convert.ToDouble((decimal)theFeedReader["afterflowinkg"])
                      );
                    // A duplicate Id makes Add throw ArgumentException, and the whole load then
                    // fails through the catch block.
                    remotescales.Add(remotescale.Id, remotescale);
                }
                theFeedReader.Close();

                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null)
                {
                    if (trans != null) trans.Dispose();
                }
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            // An empty Hashtable for an empty table.
            return remotescales;
        }

        //load single loadSingleRemoteScale
        public RemoteScale loadSingleRemoteScale(int id)
        {
            RemoteScale remotescale = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();
            FbConnection myConnection = Connection.Instance.MyConnection;

            // Filtered by id through a parameter.
            string sqlSelect = "SELECT * FROM remotescale WHERE id = @id";

            try
            {
                trans = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(sqlSelect, myConnection, trans);
                // id is bound as an int.
                cmd.Parameters.AddWithValue("@id", id);

                FbDataReader theFeedReader = cmd.ExecuteReader();
                // The last matching row wins. No match returns null.
                while (theFeedReader.Read())
                {

                    remotescale = new RemoteScale(
                      (int)theFeedReader["id"],
                      (string)theFeedReader["name"],
                      (int)theFeedReader["scaleid"],
                      (int)theFeedReader["pcid"],
                      (int)theFeedReader["hoseairtime"],
                      (int)theFeedReader["hosewatertime"],
                      (int)theFeedReader["drainvalveioid"],
                      (int)theFeedReader["pipeid"],
                      (int)theFeedReader["localscaleid"],
                      Convert.ToDouble((decimal)theFeedReader["afterflowinkg"])
                      );
                }
                theFeedReader.Close();

                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null)
                {
                    if (trans != null) trans.Dispose();
                }
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            // Null when no remote scale has this id.
            return remotescale;
        }

        //load AllTransferId
        public Hashtable loadAllTransferId()
        {
            // Reused for every row.
            TransferId transferid = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();
            // Keys are boxed long values. Hashtable compares keys with Equals, and a boxed int is
            // never equal to a boxed long, so a lookup with an int key such as 42 misses an entry
            // stored under 42L.
            Hashtable transferids = new Hashtable();

            FbConnection myConnection = Connection.Instance.MyConnection;

            // All rows are read, with no filtering.
            string sqlSelect = "SELECT * FROM transferid";

            try
            {
                trans = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(sqlSelect, myConnection, trans);

                FbDataReader theFeedReader = cmd.ExecuteReader();
                while (theFeedReader.Read())
                {
                    // Both id and time_stamp must be double columns, each rounded to long; an id
                    // stored as 42.0 becomes 42L.
                    transferid = new TransferId(
                      Convert.ToInt64((double)theFeedReader["id"]),
                      Convert.ToInt64((double)theFeedReader["time_stamp"])
                      );
                    // A duplicate Id makes Add throw ArgumentException, which is handled by the
                    // catch block.
                    transferids.Add(transferid.Id, transferid);
                }
                theFeedReader.Close();

                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null)
                {
                    if (trans != null) trans.Dispose();
                }
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            // An empty Hashtable when the table is empty.
            return transferids;
        }

        //load SingleTransferId
        public TransferId loadSingleTransferId(long id)
        {
            // Stays null when no row matches.
            TransferId transferid = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();

            FbConnection myConnection = Connection.Instance.MyConnection;

            // The id column is compared against the bound long parameter by the database.
            string sqlSelect = "SELECT * FROM transferid WHERE id = @id";

            try
            {
                trans = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(sqlSelect, myConnection, trans);
                // Bound as a long, which is the parameter type of this method, unlike the int ids
                // of the other single loaders.
                cmd.Parameters.AddWithValue("@id", id);

                FbDataReader theFeedReader = cmd.ExecuteReader();
                // The last matching row wins.
                while (theFeedReader.Read())
                {
                    // The same double-to-long rounding as in loadAllTransferId.
                    transferid = new TransferId(Convert.ToInt64((double)theFeedReader["id"]),
                                                Convert.ToInt64((double)theFeedReader["time_stamp"])
                      );
                }
                theFeedReader.Close();


                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null)
                {
                    if (trans != null) trans.Dispose();
                }
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            // Null when no row has this id.
            return transferid;
        }

        //load all penlogs
        public Hashtable loadAllPenLogs()
        {
            // Reused for each row.
            PenLog penlog = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();

            // Keyed by PenLog.Tid rather than by an id column.
            Hashtable penlogs = new Hashtable();

            FbConnection myConnection = Connection.Instance.MyConnection;

            // All rows are read, with none skipped.
            string sqlSelect = "SELECT * FROM penlog";

            try
            {
                trans = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(sqlSelect, myConnection, trans);

                FbDataReader theFeedReader = cmd.ExecuteReader();
                while (theFeedReader.Read())
                {
                    // sowid and timestamp_ must be non-NULL strings. avgweightofdead and
                    // avgweightofmoved must be decimal columns, converted to double.
                    // timestamp_datetime must be a double column, rounded to long. All other
                    // fields are int casts.
                    penlog = new PenLog(
                      (int)theFeedReader["tid"],
                      (int)theFeedReader["penid"],
                      (string)theFeedReader["sowid"],
                      (int)theFeedReader["noofdead"],
                      Convert.ToDouble((decimal)theFeedReader["avgweightofdead"]),
                      (int)theFeedReader["noofmoved"],
                      Convert.ToDouble((decimal)theFeedReader["avgweightofmoved"]),
                      (int)theFeedReader["movedtoid"],
                      (int)theFeedReader["movedtonodeid"],
                      (int)theFeedReader["movedfromnodeid"],
                      (string)theFeedReader["timestamp_"],
                      Convert.ToInt64((double)theFeedReader["timestamp_datetime"])
                      );
                    // A duplicate Tid makes Add throw ArgumentException, and the load fails
                    // through the catch block.
                    penlogs.Add(penlog.Tid, penlog);
                }
                theFeedReader.Close();

                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null)
                {
                    if (trans != null) trans.Dispose();
                }
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            // Empty when the penlog table has no rows.
            return penlogs;
        }

        //load single penlog
        public PenLog loadSinglePenLog(int tid)
        {
            // Null unless a row with the given tid is found.
            PenLog penlog = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();
            FbConnection myConnection = Connection.Instance.MyConnection;

            // This single loader filters on tid, the same column the collection loader uses as its
            // key.
            string sqlSelect = "SELECT * FROM penlog WHERE tid = @tid";

            try
            {
                trans = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(sqlSelect, myConnection, trans);
                // tid is bound as an int parameter.
                cmd.Parameters.AddWithValue("@tid", tid);

                FbDataReader theFeedReader = cmd.ExecuteReader();
                // If several rows share the tid, the last one read is returned.
                while (theFeedReader.Read())
                {
                    penlog = new PenLog(
                      (int)theFeedReader["tid"],
                      (int)theFeedReader["penid"],
                      (string)theFeedReader["sowid"],
                      (int)theFeedReader["noofdead"],
                      Convert.ToDouble((decimal)theFeedReader["avgweightofdead"]),
                      (int)theFeedReader["noofmoved"],
                      Convert.ToDouble((decimal)theFeedReader["avgweightofmoved"]),
                      (int)theFeedReader["movedtoid"],
                      (int)theFeedReader["movedtonodeid"],
                      (int)theFeedReader["movedfromnodeid"],
                      (string)theFeedReader["timestamp_"],
                      Convert.ToInt64((double)theFeedReader["timestamp_datetime"])
                      );

                }
                theFeedReader.Close();

                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null)
                {
                    if (trans != null) trans.Dispose();
                }
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            // The pen log for tid, or null.
            return penlog;
        }

        //load all smsgateway
        public Hashtable loadAllSMSGateWays()
        {
            // Reused for every row.
            SMSGateWay smsGateway = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();

            // Keyed by SMSGateWay.Tid.
            Hashtable smsGateways = new Hashtable();
            FbConnection myConnection = Connection.Instance.MyConnection;

            // Every row is read and none is filtered.
            string sqlSelect = "SELECT * FROM smsgateway";

            try
            {
                trans = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(sqlSelect, myConnection, trans);

                FbDataReader theFeedReader = cmd.ExecuteReader();
                while (theFeedReader.Read())
                {
                    // Only two columns are mapped. A NULL phonenum makes the string cast throw,
                    // which ends the load in the catch block.
                    smsGateway = new SMSGateWay(
                      (int)theFeedReader["tid"],
                      (string)theFeedReader["phonenum"]
                      );
                    // A duplicate Tid makes Add throw ArgumentException, with the same outcome as
                    // a failed cast.
                    smsGateways.Add(smsGateway.Tid, smsGateway);
                }
                theFeedReader.Close();

                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null)
                {
                    if (trans != null) trans.Dispose();
                }
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            // An empty Hashtable when the table has no rows.
            return smsGateways;
        }
    }
}

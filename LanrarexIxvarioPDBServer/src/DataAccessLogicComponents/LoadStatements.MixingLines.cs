/*
 * Reads configuration rows and program-line rows from a Firebird database and turns each row into
 * a business entity. Each method returns either one object looked up by key or a Hashtable of
 * objects keyed by their Id. Every method follows the same sequence on the connection shared
 * through Connection.Instance: begin a transaction, call Connection.incrementTransactionCount, run
 * one SELECT through an FbDataReader, close the reader, then commit. The programline table holds
 * several kinds of rows, and the collection loaders pick one kind by a ProgramLineType value. On
 * any exception a method logs the stack trace, disposes the transaction, closes and reopens the
 * shared connection, and rethrows the caught exception.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using FirebirdSql.Data.FirebirdClient;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public partial class LoadStatements
    {
        

        ///<summary>
        ///delivers an initialized SMSGateway from database
        ///</summary>
        public SMSGateWay loadSingleSMSGateWay(int tid)
        {
            // Stays null when no row has the requested tid, so callers must be ready for a null
            // return rather than an exception.
            SMSGateWay smsgateway = null;
            FbCommand sqlCommand = new FbCommand();
            FbTransaction transaction = null;
            // The connection is shared and is not opened here, so it is expected to be open
            // already because BeginTransaction is called on it directly.
            FbConnection myConnection = Connection.Instance.MyConnection;
            // The tid is bound as a parameter below instead of being written into the SQL text.
            string select = "SELECT * FROM smsgateway WHERE tid = @tid";
            try
            {
                transaction = myConnection.BeginTransaction();
                // Called once per transaction, right after it begins; none of the methods here
                // calls a matching decrement.
                Connection.incrementTransactionCount();

                sqlCommand = new FbCommand(select, myConnection, transaction);
                sqlCommand.Parameters.AddWithValue("@tid", tid);
                FbDataReader dataReader = sqlCommand.ExecuteReader();
                // If several rows share the tid, each one overwrites the previous object and the
                // last row read is returned.
                while (dataReader.Read())
                {
                    // Both casts assume non-null values of the expected types: a DBNull in tid or
                    // phonenum throws InvalidCastException, which is handled by the catch block
                    // below.
                    smsgateway = new SMSGateWay((int)dataReader["tid"], (string)dataReader["phonenum"]);
                }
                // The reader is closed while its transaction is still open, before Commit ends
                // that transaction.
                dataReader.Close();
                transaction.Commit();
            }
            catch (Exception e)
            {
                // Only the stack trace is written, not the exception message or type, so the log
                // alone may not show what failed.
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                // transaction is still null when BeginTransaction itself threw, so the check keeps
                // a NullReferenceException from replacing the original error.
                if (transaction != null) transaction.Dispose();
                // Closing and reopening the shared connection resets it for every user of
                // Connection.Instance, not just for this method.
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                // The caught exception is thrown again, so nothing is returned when loading fails.
                throw (e);
            }
            finally
            {
                // Runs on both the success path and the rethrow path, after the catch block has
                // finished.
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            return smsgateway;
        }



        ///<summary>
        ///delivers a ThrottleValveTablePoint-hashtable from database
        ///</summary>
        public Hashtable loadAllThrottleValveTablePoint()
        {
            // A single variable is reused for every row; the Hashtable keeps the references to
            // each created object.
            ThrottleValveTablePoint throttlevalvetablepoint = null;
            FbCommand sqlCommand = new FbCommand();
            FbTransaction transaction = null;
            // Returned empty, not null, when the table has no rows.
            Hashtable throttlevalvetablepointtable = new Hashtable();

            FbConnection myConnection = Connection.Instance.MyConnection;
            string select = "SELECT * FROM throttlevalvetablepoint";
            try
            {
                transaction = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();

                sqlCommand = new FbCommand(select, myConnection, transaction);
                FbDataReader dataReader = sqlCommand.ExecuteReader();
                while (dataReader.Read())
                {
                    // flowrate is unboxed as decimal and converted to double, so a stored 12.50
                    // becomes 12.5; DBNull or a column of another type makes the cast throw.
                    throttlevalvetablepoint = new ThrottleValveTablePoint((int)dataReader["id"], Convert.ToDouble((decimal)dataReader["flowrate"]), (int)dataReader["throttlevalve"]);
                    // Hashtable.Add throws ArgumentException on a duplicate Id, which aborts the
                    // whole load through the catch block instead of skipping the row.
                    throttlevalvetablepointtable.Add(throttlevalvetablepoint.Id, throttlevalvetablepoint);
                }
                dataReader.Close();
                transaction.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                // Reached without Commit when any step after BeginTransaction failed, such as a
                // bad cast while reading a row.
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw (e);
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            return throttlevalvetablepointtable;
        }



        ///<summary>
        ///delivers an initialized ThrottleValveTablePoint from database
        ///</summary>
        public ThrottleValveTablePoint loadSingleThrottleValveTablePoint(int id)
        {
            // Null is returned when no row has this id.
            ThrottleValveTablePoint throttlevalvetablepoint = null;
            FbCommand sqlCommand = new FbCommand();
            FbTransaction transaction = null;
            FbConnection myConnection = Connection.Instance.MyConnection;
            string select = "SELECT * FROM throttlevalvetablepoint WHERE id = @id";
            try
            {
                transaction = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();

                sqlCommand = new FbCommand(select, myConnection, transaction);
                sqlCommand.Parameters.AddWithValue("@id", id);
                FbDataReader dataReader = sqlCommand.ExecuteReader();
                // With a matching id the loop normally runs once; if it runs more often, the last
                // row read wins.
                while (dataReader.Read())
                {
                    // Uses the same column mapping as loadAllThrottleValveTablePoint, so a change
                    // to the column list has to be made in both places.
                    throttlevalvetablepoint = new ThrottleValveTablePoint((int)dataReader["id"], Convert.ToDouble((decimal)dataReader["flowrate"]), (int)dataReader["throttlevalve"]);
                }
                dataReader.Close();
                transaction.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw (e);
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            return throttlevalvetablepoint;
        }


        ///<summary>
        ///delivers an initialized DualPipeSettings from database
        ///</summary>
        public DualPipeSettings loadDualPipeSettings()
        {
            // Null is returned when the dualpipesettings table is empty.
            DualPipeSettings dualpipesettings = null;
            FbCommand sqlCommand = new FbCommand();
            FbTransaction transaction = null;
            FbConnection myConnection = Connection.Instance.MyConnection;
            // No WHERE clause and no ORDER BY, so the whole table is read and each row replaces
            // the previous object; with several rows, the one returned is whichever the database
            // yields last.
            string select = "SELECT * FROM dualpipesettings";
            try
            {
                transaction = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();

                sqlCommand = new FbCommand(select, myConnection, transaction);
                FbDataReader dataReader = sqlCommand.ExecuteReader();
                while (dataReader.Read())
                {
                    // The four integer columns are passed by position, so their order must match
                    // the DualPipeSettings constructor's parameters.
                    dualpipesettings = new DualPipeSettings((int)dataReader["pumpstartuptime"], (int)dataReader["pumpspeedincreasementinpercent"], (int)dataReader["recirculationtimeatmaxpumpspeed"], (int)dataReader["adjustpumptospeedtime"]);
                }
                dataReader.Close();
                transaction.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw (e);
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            return dualpipesettings;
        }


        ///<summary>
        ///delivers a MixIntake-hashtable from database
        ///</summary>
        public Hashtable loadAllMixIntake()
        {
            MixIntake mixintake = null;
            FbCommand sqlCommand = new FbCommand();
            FbTransaction transaction = null;
            // Keyed by MixIntake.Id; it stays empty when no row passes both the type filter and
            // the isactive check.
            Hashtable mixintaketable = new Hashtable();

            FbConnection myConnection = Connection.Instance.MyConnection;
            // The enum value is converted to its integer and concatenated into the SQL, so the
            // database returns only programline rows of the MixIntake type; the text depends on no
            // caller input.
            string select = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.MixIntake);
            try
            {
                transaction = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();

                sqlCommand = new FbCommand(select, myConnection, transaction);
                FbDataReader dataReader = sqlCommand.ExecuteReader();
                while (dataReader.Read())
                {
                    // Only rows whose isactive column equals 0 are kept, and the single-row loader
                    // below does not apply this check; isactive is unboxed as short, so the column
                    // must come back as a 16-bit value.
                    if (Convert.ToInt32((short)dataReader["isactive"]) == 0)
                    {
                        // Arguments are positional: id, the seven shared programline columns,
                        // smallint1 to smallint8, decimal1 converted to double, then smallint9 to
                        // smallint18. The shared columns are unboxed as short and widened, while
                        // the smallintN columns are unboxed directly as int, so each cast must
                        // match the type the reader returns for that column.
                        mixintake = new MixIntake((int)dataReader["id"], Convert.ToInt32((short)dataReader["programlinetype"]), Convert.ToInt32((short)dataReader["stepnumber"]), Convert.ToInt32((short)dataReader["scaleid"]), Convert.ToInt32((short)dataReader["digitalagitatorspeed"]), Convert.ToInt32((short)dataReader["analogagitatorspeed"]), Convert.ToInt32((short)dataReader["fk_programprocess_number"]), Convert.ToInt32((short)dataReader["isactive"]), (int)dataReader["smallint1"], (int)dataReader["smallint2"], (int)dataReader["smallint3"], (int)dataReader["smallint4"], (int)dataReader["smallint5"], (int)dataReader["smallint6"], (int)dataReader["smallint7"], (int)dataReader["smallint8"], (double)Convert.ToDouble((decimal)dataReader["decimal1"]), (int)dataReader["smallint9"], (int)dataReader["smallint10"], (int)dataReader["smallint11"], (int)dataReader["smallint12"], (int)dataReader["smallint13"], (int)dataReader["smallint14"], (int)dataReader["smallint15"], (int)dataReader["smallint16"], (int)dataReader["smallint17"], (int)dataReader["smallint18"]);
                        // A duplicate Id makes Add throw and the whole load fails.
                        mixintaketable.Add(mixintake.Id, mixintake);
                    }
                }
                dataReader.Close();
                transaction.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                if (transaction != null) transaction.Dispose();
                // After the reconnect, the next loader call starts on a freshly opened shared
                // connection.
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw (e);
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            return mixintaketable;
        }


        ///<summary>
        ///delivers an initialized MixIntake from database
        ///</summary>
        public MixIntake loadSingleMixIntake(int id)
        {
            // Null is returned when no programline row has this id.
            MixIntake mixintake = null;

            FbCommand sqlCommand = new FbCommand();
            FbTransaction transaction = null;
            FbConnection myConnection = Connection.Instance.MyConnection;
            // Only the id selects the row: neither programlinetype nor isactive is checked, so any
            // matching programline row is mapped to a MixIntake with its stored type and isactive
            // values passed through.
            string select = "SELECT * FROM programline WHERE id = @id";
            try
            {
                transaction = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();

                sqlCommand = new FbCommand(select, myConnection, transaction);
                sqlCommand.Parameters.AddWithValue("@id", id);
                FbDataReader dataReader = sqlCommand.ExecuteReader();
                while (dataReader.Read())
                {
                    // Must stay in step with the positional mapping in loadAllMixIntake, including
                    // the decimal-to-double conversion of decimal1.
                    mixintake = new MixIntake((int)dataReader["id"], Convert.ToInt32((short)dataReader["programlinetype"]), Convert.ToInt32((short)dataReader["stepnumber"]), Convert.ToInt32((short)dataReader["scaleid"]), Convert.ToInt32((short)dataReader["digitalagitatorspeed"]), Convert.ToInt32((short)dataReader["analogagitatorspeed"]), Convert.ToInt32((short)dataReader["fk_programprocess_number"]), Convert.ToInt32((short)dataReader["isactive"]), (int)dataReader["smallint1"], (int)dataReader["smallint2"], (int)dataReader["smallint3"], (int)dataReader["smallint4"], (int)dataReader["smallint5"], (int)dataReader["smallint6"], (int)dataReader["smallint7"], (int)dataReader["smallint8"], (double)Convert.ToDouble((decimal)dataReader["decimal1"]), (int)dataReader["smallint9"], (int)dataReader["smallint10"], (int)dataReader["smallint11"], (int)dataReader["smallint12"], (int)dataReader["smallint13"], (int)dataReader["smallint14"], (int)dataReader["smallint15"], (int)dataReader["smallint16"], (int)dataReader["smallint17"], (int)dataReader["smallint18"]);
                }
                dataReader.Close();
                transaction.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                // Rethrown after the shared connection has been reopened, so the caller gets the
                // failure while the connection is left usable.
                throw (e);
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            return mixintake;
        }



        ///<summary>
        ///delivers a Mixing-hashtable from database
        ///</summary>
        public Hashtable loadAllMixing()
        {
            Mixing mixing = null;
            FbCommand sqlCommand = new FbCommand();
            FbTransaction transaction = null;
            // Keyed by Mixing.Id; it stays empty when no Mixing row with isactive 0 exists.
            Hashtable mixingtable = new Hashtable();

            FbConnection myConnection = Connection.Instance.MyConnection;
            // The integer of ProgramLineType.Mixing is written into the SQL text, so only Mixing
            // rows of programline are returned.
            string select = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.Mixing);
            try
            {
                transaction = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();

                sqlCommand = new FbCommand(select, myConnection, transaction);
                FbDataReader dataReader = sqlCommand.ExecuteReader();
                while (dataReader.Read())
                {
                    // Same filter as the other collection loaders: rows whose isactive is not 0
                    // are skipped and never reach the table.
                    if (Convert.ToInt32((short)dataReader["isactive"]) == 0)
                    {
                        // Mixing takes the seven shared programline columns after id plus
                        // smallint1 to smallint3; the row's other smallintN columns and decimal1
                        // are not read.
                        mixing = new Mixing((int)dataReader["id"], Convert.ToInt32((short)dataReader["programlinetype"]), Convert.ToInt32((short)dataReader["stepnumber"]), Convert.ToInt32((short)dataReader["scaleid"]), Convert.ToInt32((short)dataReader["digitalagitatorspeed"]), Convert.ToInt32((short)dataReader["analogagitatorspeed"]), Convert.ToInt32((short)dataReader["fk_programprocess_number"]), Convert.ToInt32((short)dataReader["isactive"]), (int)dataReader["smallint1"], (int)dataReader["smallint2"], (int)dataReader["smallint3"]);
                        // Add rejects a second entry with the same Id, aborting the load.
                        mixingtable.Add(mixing.Id, mixing);
                    }
                }
                dataReader.Close();
                transaction.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw (e);
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            return mixingtable;
        }


        ///<summary>
        ///delivers an initialized Mixing from database
        ///</summary>
        public Mixing loadSingleMixing(int id)
        {
            Mixing mixing = null;

            FbCommand sqlCommand = new FbCommand();
            FbTransaction transaction = null;
            FbConnection myConnection = Connection.Instance.MyConnection;
            // The same query text as the other single program-line loaders; the id alone decides
            // the row, whatever its programlinetype.
            string select = "SELECT * FROM programline WHERE id = @id";
            try
            {
                transaction = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();

                sqlCommand = new FbCommand(select, myConnection, transaction);
                sqlCommand.Parameters.AddWithValue("@id", id);
                FbDataReader dataReader = sqlCommand.ExecuteReader();
                while (dataReader.Read())
                {
                    // Mapping must stay in step with loadAllMixing, since both build Mixing from
                    // the same columns in the same order.
                    mixing = new Mixing((int)dataReader["id"], Convert.ToInt32((short)dataReader["programlinetype"]), Convert.ToInt32((short)dataReader["stepnumber"]), Convert.ToInt32((short)dataReader["scaleid"]), Convert.ToInt32((short)dataReader["digitalagitatorspeed"]), Convert.ToInt32((short)dataReader["analogagitatorspeed"]), Convert.ToInt32((short)dataReader["fk_programprocess_number"]), Convert.ToInt32((short)dataReader["isactive"]), (int)dataReader["smallint1"], (int)dataReader["smallint2"], (int)dataReader["smallint3"]);
                }
                dataReader.Close();
                transaction.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw (e);
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            // Null when the id matches no row.
            return mixing;
        }



        ///<summary>
        ///delivers a ResetStarttime-hashtable from database
        ///</summary>
        public Hashtable loadAllResetStarttime()
        {
            ResetStarttime resetstarttime = null;
            FbCommand sqlCommand = new FbCommand();
            FbTransaction transaction = null;
            // Keyed by ResetStarttime.Id; empty when no row passes the filters.
            Hashtable resetstarttimetable = new Hashtable();

            FbConnection myConnection = Connection.Instance.MyConnection;
            // Limits the result to programline rows whose type equals the integer of
            // ProgramLineType.ResetStarttime.
            string select = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.ResetStarttime);
            try
            {
                transaction = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();

                sqlCommand = new FbCommand(select, myConnection, transaction);
                FbDataReader dataReader = sqlCommand.ExecuteReader();
                while (dataReader.Read())
                {
                    // Only rows with isactive equal to 0 are turned into objects.
                    if (Convert.ToInt32((short)dataReader["isactive"]) == 0)
                    {
                        // Only the seven shared programline columns after id are used; none of the
                        // smallintN or decimal1 columns are read for this type.
                        resetstarttime = new ResetStarttime((int)dataReader["id"], Convert.ToInt32((short)dataReader["programlinetype"]), Convert.ToInt32((short)dataReader["stepnumber"]), Convert.ToInt32((short)dataReader["scaleid"]), Convert.ToInt32((short)dataReader["digitalagitatorspeed"]), Convert.ToInt32((short)dataReader["analogagitatorspeed"]), Convert.ToInt32((short)dataReader["fk_programprocess_number"]), Convert.ToInt32((short)dataReader["isactive"]));
                        // A duplicate Id makes Add throw, which fails the whole load through the
                        // catch block.
                        resetstarttimetable.Add(resetstarttime.Id, resetstarttime);
                    }
                }
                dataReader.Close();
                transaction.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw (e);
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            return resetstarttimetable;
        }


        ///<summary>
        ///delivers an initialized ResetStarttime from database
        ///</summary>
        public ResetStarttime loadSingleResetStarttime(int id)
        {
            // Null when no row with this id exists.
            ResetStarttime resetstarttime = null;

            FbCommand sqlCommand = new FbCommand();
            FbTransaction transaction = null;
            FbConnection myConnection = Connection.Instance.MyConnection;
            // The id alone selects the row, and isactive is passed through without being checked.
            string select = "SELECT * FROM programline WHERE id = @id";
            try
            {
                transaction = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();

                sqlCommand = new FbCommand(select, myConnection, transaction);
                sqlCommand.Parameters.AddWithValue("@id", id);
                FbDataReader dataReader = sqlCommand.ExecuteReader();
                while (dataReader.Read())
                {
                    // Same eight-column mapping as loadAllResetStarttime.
                    resetstarttime = new ResetStarttime((int)dataReader["id"], Convert.ToInt32((short)dataReader["programlinetype"]), Convert.ToInt32((short)dataReader["stepnumber"]), Convert.ToInt32((short)dataReader["scaleid"]), Convert.ToInt32((short)dataReader["digitalagitatorspeed"]), Convert.ToInt32((short)dataReader["analogagitatorspeed"]), Convert.ToInt32((short)dataReader["fk_programprocess_number"]), Convert.ToInt32((short)dataReader["isactive"]));
                }
                dataReader.Close();
                transaction.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw (e);
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            // Either the object built from the last matching row or null.
            return resetstarttime;
        }



        ///<summary>
        ///delivers a DatabaseBackupRestore-hashtable from database
        ///</summary>
        public Hashtable loadAllDatabaseBackupRestore()
        {
            DatabaseBackupRestore databasebackuprestore = null;
            FbCommand sqlCommand = new FbCommand();
            FbTransaction transaction = null;
            // Keyed by DatabaseBackupRestore.Id; returned empty when nothing matches.
            Hashtable databasebackuprestoretable = new Hashtable();

            FbConnection myConnection = Connection.Instance.MyConnection;
            // Filters programline by the integer of ProgramLineType.DatabaseBackupRestore written
            // directly into the SQL.
            string select = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.DatabaseBackupRestore);
            try
            {
                transaction = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();

                sqlCommand = new FbCommand(select, myConnection, transaction);
                FbDataReader dataReader = sqlCommand.ExecuteReader();
                while (dataReader.Read())
                {
                    // Rows whose isactive is not 0 are skipped, as in the other collection
                    // loaders.
                    if (Convert.ToInt32((short)dataReader["isactive"]) == 0)
                    {
                        // Built from id and the seven shared programline columns only, like
                        // ResetStarttime.
                        databasebackuprestore = new DatabaseBackupRestore((int)dataReader["id"], Convert.ToInt32((short)dataReader["programlinetype"]), Convert.ToInt32((short)dataReader["stepnumber"]), Convert.ToInt32((short)dataReader["scaleid"]), Convert.ToInt32((short)dataReader["digitalagitatorspeed"]), Convert.ToInt32((short)dataReader["analogagitatorspeed"]), Convert.ToInt32((short)dataReader["fk_programprocess_number"]), Convert.ToInt32((short)dataReader["isactive"]));
                        // A duplicate Id makes Add throw, which fails the whole load.
                        databasebackuprestoretable.Add(databasebackuprestore.Id, databasebackuprestore);
                    }
                }
                dataReader.Close();
                transaction.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw (e);
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            return databasebackuprestoretable;
        }


        ///<summary>
        ///delivers an initialized DatabaseBackupRestore from database
        ///</summary>
        public DatabaseBackupRestore loadSingleDatabaseBackupRestore(int id)
        {
            // Null when no row with this id exists.
            DatabaseBackupRestore databasebackuprestore = null;

            FbCommand sqlCommand = new FbCommand();
            FbTransaction transaction = null;
            FbConnection myConnection = Connection.Instance.MyConnection;
            // Neither programlinetype nor isactive is checked, so any programline row with this id
            // is mapped to DatabaseBackupRestore.
            string select = "SELECT * FROM programline WHERE id = @id";
            try
            {
                transaction = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();

                sqlCommand = new FbCommand(select, myConnection, transaction);
                sqlCommand.Parameters.AddWithValue("@id", id);
                FbDataReader dataReader = sqlCommand.ExecuteReader();
                while (dataReader.Read())
                {
                    // Same mapping as loadAllDatabaseBackupRestore; a column whose value is not a
                    // short makes the cast throw.
                    databasebackuprestore = new DatabaseBackupRestore((int)dataReader["id"], Convert.ToInt32((short)dataReader["programlinetype"]), Convert.ToInt32((short)dataReader["stepnumber"]), Convert.ToInt32((short)dataReader["scaleid"]), Convert.ToInt32((short)dataReader["digitalagitatorspeed"]), Convert.ToInt32((short)dataReader["analogagitatorspeed"]), Convert.ToInt32((short)dataReader["fk_programprocess_number"]), Convert.ToInt32((short)dataReader["isactive"]));
                }
                dataReader.Close();
                transaction.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw (e);
            }
            finally
            {
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
            // Either the object built from the last matching row or null when no row matched.
            return databasebackuprestore;
        }
    }
}

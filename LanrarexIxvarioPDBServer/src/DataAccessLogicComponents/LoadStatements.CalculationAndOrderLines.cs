/*
 * Reads rows from the programline table and maps each into a typed program-line object, with one
 * load-all and one load-by-id method for each of five types. Each load-all method selects by
 * programlinetype and keeps only rows whose isactive column converts to 0. It returns a Hashtable
 * keyed by the object's Id. Each load-by-id method selects by id alone, with no type or isactive
 * filter, and returns null when nothing matches. All ten methods share
 * Connection.Instance.MyConnection. Each one begins its own transaction, bumps the transaction
 * count, reads, closes the reader and commits. On any exception it logs the stack trace, disposes
 * the transaction, closes and reopens the shared connection, and rethrows.
 */
using System;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public partial class LoadStatements
    {
        /// <summary>
        /// Loads all MidnightCalculation instances
        /// </summary>
        /// <returns>System.Collections.Hashtable</returns>
        public System.Collections.Hashtable loadAllMidnightCalculation()
        {
            // Reused for every matching row; only the Hashtable keeps all of them, so this
            // variable ends up holding just the last row mapped.
            MidnightCalculation midnightcalculation = null;
            FbTransaction myTrans = null;
            // Starts as an empty command so the finally block has something to dispose even when
            // BeginTransaction throws before the real command is built.
            FbCommand command = new FbCommand();

            // Stays empty, not null, when no row matches the type or every matching row is
            // filtered out by isactive.
            Hashtable returnList = new Hashtable();

            // The shared singleton connection is expected to be open already; the catch block
            // below is the only place in these methods that closes and reopens it.
            FbConnection conn = Connection.Instance.MyConnection;
            // The enum member is converted to its integer value and concatenated into the SQL
            // text; a member whose value were 3 would give "... WHERE programlinetype = 3".
            string query = "SELECT * FROM programline WHERE programlinetype = " + System.Convert.ToInt32(ProgramLineType.MIDNIGHT_CALCULATION);
            try
            {
                // The transaction must exist before the command, because the command constructor
                // binds it to this transaction.
                myTrans = conn.BeginTransaction();
                // Counted as soon as the transaction is begun, so the count rises even if the
                // query or mapping later fails.
                Connection.incrementTransactionCount();
                command = new FbCommand(query, conn, myTrans);
                // The reader is closed explicitly on the success path only; it is not wrapped in a
                // using block.
                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Rows whose isactive converts to any value other than 0 are skipped.
                    // Convert.ToInt32 accepts any numeric boxed type, but a DBNull value throws
                    // InvalidCastException and ends the whole load.
                    if (System.Convert.ToInt32(reader["isactive"]) == 0)
                    {
                        // id and smallint1 are unboxed with a direct (int) cast, which succeeds
                        // only for a boxed Int32; any other boxed type or DBNull throws
                        // InvalidCastException.
                        midnightcalculation = new MidnightCalculation((int)reader["id"],
                            Convert.ToInt32(reader["programlinetype"]),
                            Convert.ToInt32(reader["stepnumber"]),
                            Convert.ToInt32(reader["fk_programprocess_number"]),
                            Convert.ToInt32(reader["isactive"]),
                            (int)reader["smallint1"]);

                        // Hashtable.Add throws ArgumentException on a duplicate key, so two rows
                        // mapping to the same Id would send the whole call into the catch block.
                        returnList.Add(midnightcalculation.Id, midnightcalculation);
                    }

                }
                // Closed before Commit so the cursor is finished before its transaction ends.
                reader.Close();
                myTrans.Commit();
            }
            catch (Exception ex)
            {
                // Only the stack trace is written; the exception message and type do not appear in
                // the log.
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                // myTrans is still null when BeginTransaction itself threw, so it is disposed only
                // if it was created.
                if (myTrans != null)
                    myTrans.Dispose();
                // Closing and reopening resets the shared connection for the next caller; anything
                // else using the same connection at that moment loses it.
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                // throw ex restarts the exception's StackTrace at this line; the trace logged
                // above is the one that records where it first failed.
                throw ex;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            // Reached only on success, after the finally block has disposed the command.
            return returnList;
        }

        /// <summary>
        /// Load single MidnightCalculation instance process by PK
        /// </summary>
        /// <param name="id">primary key Id</param>
        /// <returns>MidnightCalculation</returns>
        public MidnightCalculation loadSingleMidnightCalculation(int id)
        {
            // Stays null when no row has the given id, and null is what the method then returns.
            MidnightCalculation midnightcalculation = null;
            FbTransaction myTrans = null;
            FbCommand command = new FbCommand();

            FbConnection conn = Connection.Instance.MyConnection;
            // The id is concatenated into the SQL, so id = 42 gives "SELECT * FROM programline
            // WHERE id = 42". No programlinetype condition is added, so a row of any type is
            // mapped as a MidnightCalculation.
            string query = "SELECT * FROM programline WHERE id = " + id;
            try
            {
                myTrans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(query, conn, myTrans);
                FbDataReader reader = command.ExecuteReader();
                // If several rows came back, each would overwrite the previous one and the last
                // read would be returned.
                while (reader.Read())
                {
                    // Unlike the load-all method, no isactive check is made here, so a row is
                    // returned whatever its isactive value.
                    midnightcalculation = new MidnightCalculation((int)reader["id"],
                            Convert.ToInt32(reader["programlinetype"]),
                            Convert.ToInt32(reader["stepnumber"]),
                            Convert.ToInt32(reader["fk_programprocess_number"]),
                            Convert.ToInt32(reader["isactive"]),
                            (int)reader["smallint1"]);
                }
                reader.Close();
                myTrans.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (myTrans != null)
                    myTrans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            // Callers must handle a null result for an id that does not exist.
            return midnightcalculation;
        }
        /// <summary>
        /// Loads all DatabaseCleaner instances
        /// </summary>
        /// <returns>System.Collections.Hashtable</returns>
        public System.Collections.Hashtable loadAllDatabaseCleaners()
        {
            // Holds only the most recently mapped row; all accepted rows live in returnList.
            DatabaseCleaner databasecleaner = null;
            FbTransaction myTrans = null;
            FbCommand command = new FbCommand();

            Hashtable returnList = new Hashtable();

            FbConnection conn = Connection.Instance.MyConnection;
            // Same shape as the other load-all queries; only the enum member chosen for the filter
            // differs.
            string query = "SELECT * FROM programline WHERE programlinetype = " + System.Convert.ToInt32(ProgramLineType.DB_CLEANER);
            try
            {
                myTrans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(query, conn, myTrans);
                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // The same isactive == 0 filter as the other load-all methods, so rows with
                    // any other value never reach the Hashtable.
                    if (System.Convert.ToInt32(reader["isactive"]) == 0)
                    {
                        // Only the five common columns are read for this type; no scale, agitator
                        // or smallint columns are touched, so their contents cannot cause a cast
                        // failure here.
                        databasecleaner = new DatabaseCleaner((int)reader["id"],
                            Convert.ToInt32(reader["programlinetype"]),
                            Convert.ToInt32(reader["stepnumber"]),
                            Convert.ToInt32(reader["fk_programprocess_number"]),
                            Convert.ToInt32(reader["isactive"]));

                        // Keyed by Id; a repeated Id throws and is handled by the catch block like
                        // any database error.
                        returnList.Add(databasecleaner.Id, databasecleaner);
                    }

                }
                reader.Close();
                myTrans.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (myTrans != null)
                    myTrans.Dispose();
                // The reopen happens before the rethrow, so a caller that catches the exception
                // can retry on a freshly opened connection.
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            return returnList;
        }

        /// <summary>
        /// Load single DatabaseCleaner instance process by PK
        /// </summary>
        /// <param name="id">primary key Id</param>
        /// <returns>DatabaseCleaner</returns>
        public DatabaseCleaner loadSingleDatabaseCleaner(int id)
        {
            DatabaseCleaner databasecleaner = null;
            FbTransaction myTrans = null;
            FbCommand command = new FbCommand();

            FbConnection conn = Connection.Instance.MyConnection;
            // Matches on id only, so an id belonging to another program-line type is still read
            // and built as a DatabaseCleaner.
            string query = "SELECT * FROM programline WHERE id = " + id;
            try
            {
                myTrans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(query, conn, myTrans);
                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // No isactive filter here; a row is returned regardless of that column.
                    databasecleaner = new DatabaseCleaner((int)reader["id"],
                            Convert.ToInt32(reader["programlinetype"]),
                            Convert.ToInt32(reader["stepnumber"]),
                            Convert.ToInt32(reader["fk_programprocess_number"]),
                            Convert.ToInt32(reader["isactive"]));
                }
                reader.Close();
                myTrans.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (myTrans != null)
                    myTrans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            // Null when the id is not found.
            return databasecleaner;
        }
        /// <summary>
        /// Loads all LiquidMineralIntake instances
        /// </summary>
        /// <returns>System.Collections.Hashtable</returns>
        public System.Collections.Hashtable loadAllLiquidMineralIntake()
        {
            LiquidMineralIntake liquidmineralintake = null;
            FbTransaction myTrans = null;
            FbCommand command = new FbCommand();

            Hashtable returnList = new Hashtable();

            FbConnection conn = Connection.Instance.MyConnection;
            // Filters on the liquid-mineral-intake enum member; rows of other types are never
            // read.
            string query = "SELECT * FROM programline WHERE programlinetype = " + System.Convert.ToInt32(ProgramLineType.LIQUID_MINERAL_INTAKE);
            try
            {
                myTrans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(query, conn, myTrans);
                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    if (System.Convert.ToInt32(reader["isactive"]) == 0)
                    {
                        // Adds scaleid and the two agitator speeds after stepnumber. All are read
                        // through Convert.ToInt32, so any numeric column type is accepted but
                        // DBNull throws. The arguments are positional ints, so reordering them
                        // still compiles yet assigns the wrong columns.
                        liquidmineralintake = new LiquidMineralIntake((int)reader["id"],
                            Convert.ToInt32(reader["programlinetype"]),
                            Convert.ToInt32(reader["stepnumber"]),
                            Convert.ToInt32(reader["scaleid"]),
                            Convert.ToInt32(reader["digitalagitatorspeed"]),
                            Convert.ToInt32(reader["analogagitatorspeed"]),
                            Convert.ToInt32(reader["fk_programprocess_number"]),
                            Convert.ToInt32(reader["isactive"]));

                        // Only rows that passed the isactive check are added, keyed by their Id.
                        returnList.Add(liquidmineralintake.Id, liquidmineralintake);
                    }

                }
                reader.Close();
                myTrans.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (myTrans != null)
                    myTrans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            return returnList;
        }

        /// <summary>
        /// Load single LiquidMineralIntake instance process by PK
        /// </summary>
        /// <param name="id">primary key Id</param>
        /// <returns>LiquidMineralIntake</returns>
        public LiquidMineralIntake loadSingleLiquidMineralIntake(int id)
        {
            LiquidMineralIntake liquidmineralintake = null;
            FbTransaction myTrans = null;
            FbCommand command = new FbCommand();

            FbConnection conn = Connection.Instance.MyConnection;
            // The id is the sole filter; neither type nor isactive is checked.
            string query = "SELECT * FROM programline WHERE id = " + id;
            try
            {
                myTrans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(query, conn, myTrans);
                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Built from the same eight columns as in the load-all method, so both paths
                    // yield equal objects for the same row.
                    liquidmineralintake = new LiquidMineralIntake((int)reader["id"],
                            Convert.ToInt32(reader["programlinetype"]),
                            Convert.ToInt32(reader["stepnumber"]),
                            Convert.ToInt32(reader["scaleid"]),
                            Convert.ToInt32(reader["digitalagitatorspeed"]),
                            Convert.ToInt32(reader["analogagitatorspeed"]),
                            Convert.ToInt32(reader["fk_programprocess_number"]),
                            Convert.ToInt32(reader["isactive"]));
                }
                reader.Close();
                myTrans.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (myTrans != null)
                    myTrans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            // Returns the last row read, or null when the id has no row.
            return liquidmineralintake;
        }
        /// <summary>
        /// Loads all ChangeBatchOnPipe instances
        /// </summary>
        /// <returns>System.Collections.Hashtable</returns>
        public System.Collections.Hashtable loadAllChangeBatchOnPipe()
        {
            // Overwritten per accepted row; the Hashtable holds the collected results.
            ChangeBatchOnPipe changebatchonpipe = null;
            FbTransaction myTrans = null;
            FbCommand command = new FbCommand();

            Hashtable returnList = new Hashtable();

            FbConnection conn = Connection.Instance.MyConnection;
            // Selects rows of the change-batch-on-pipe type only.
            string query = "SELECT * FROM programline WHERE programlinetype = " + System.Convert.ToInt32(ProgramLineType.CHANGE_BATCH_ON_PIPE);
            try
            {
                myTrans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(query, conn, myTrans);
                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    if (System.Convert.ToInt32(reader["isactive"]) == 0)
                    {
                        // smallint1 to smallint10 are passed in order, then decimal1, then
                        // smallint11 last; the constructor's positional order must match this
                        // exact sequence. decimal1 is unboxed as decimal and turned into a double,
                        // so 12.5m becomes 12.5. A non-decimal boxed value throws
                        // InvalidCastException.
                        changebatchonpipe = new ChangeBatchOnPipe((int)reader["id"],
                            Convert.ToInt32(reader["programlinetype"]),
                            Convert.ToInt32(reader["stepnumber"]),
                            Convert.ToInt32(reader["scaleid"]),
                            Convert.ToInt32(reader["digitalagitatorspeed"]),
                            Convert.ToInt32(reader["analogagitatorspeed"]),
                            Convert.ToInt32(reader["fk_programprocess_number"]),
                            Convert.ToInt32(reader["isactive"]),
                            (int)reader["smallint1"],
                            (int)reader["smallint2"],
                            (int)reader["smallint3"],
                            (int)reader["smallint4"],
                            (int)reader["smallint5"],
                            (int)reader["smallint6"],
                            (int)reader["smallint7"],
                            (int)reader["smallint8"],
                            (int)reader["smallint9"],
                            (int)reader["smallint10"],
                            Convert.ToDouble((decimal)reader["decimal1"]),
                            (int)reader["smallint11"]);

                        // A duplicate Id throws ArgumentException, which aborts the load and
                        // resets the connection.
                        returnList.Add(changebatchonpipe.Id, changebatchonpipe);
                    }

                }
                reader.Close();
                myTrans.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (myTrans != null)
                    myTrans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            return returnList;
        }

        /// <summary>
        /// Load single ChangeBatchOnPipe instance process by PK
        /// </summary>
        /// <param name="id">primary key Id</param>
        /// <returns>ChangeBatchOnPipe</returns>
        public ChangeBatchOnPipe loadSingleChangeBatchOnPipe(int id)
        {
            ChangeBatchOnPipe changebatchonpipe = null;
            FbTransaction myTrans = null;
            FbCommand command = new FbCommand();

            FbConnection conn = Connection.Instance.MyConnection;
            // Same id-only query as the other single loads; the row is mapped as ChangeBatchOnPipe
            // whatever its stored type.
            string query = "SELECT * FROM programline WHERE id = " + id;
            try
            {
                myTrans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(query, conn, myTrans);
                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Every smallint column is unboxed directly as Int32, so a DBNull in any of
                    // the eleven makes the whole call fail.
                    changebatchonpipe = new ChangeBatchOnPipe((int)reader["id"],
                            Convert.ToInt32(reader["programlinetype"]),
                            Convert.ToInt32(reader["stepnumber"]),
                            Convert.ToInt32(reader["scaleid"]),
                            Convert.ToInt32(reader["digitalagitatorspeed"]),
                            Convert.ToInt32(reader["analogagitatorspeed"]),
                            Convert.ToInt32(reader["fk_programprocess_number"]),
                            Convert.ToInt32(reader["isactive"]),
                            (int)reader["smallint1"],
                            (int)reader["smallint2"],
                            (int)reader["smallint3"],
                            (int)reader["smallint4"],
                            (int)reader["smallint5"],
                            (int)reader["smallint6"],
                            (int)reader["smallint7"],
                            (int)reader["smallint8"],
                            (int)reader["smallint9"],
                            (int)reader["smallint10"],
                            Convert.ToDouble((decimal)reader["decimal1"]),
                            (int)reader["smallint11"]);
                }
                reader.Close();
                myTrans.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (myTrans != null)
                    myTrans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            // Null when no row matched the id.
            return changebatchonpipe;
        }
        /// <summary>
        /// Loads all OrderMixture instances
        /// </summary>
        /// <returns>System.Collections.Hashtable</returns>
        public System.Collections.Hashtable loadAllOrderMixture()
        {
            // Only the last accepted row remains here after the loop.
            OrderMixture ordermixture = null;
            FbTransaction myTrans = null;
            FbCommand command = new FbCommand();

            Hashtable returnList = new Hashtable();

            FbConnection conn = Connection.Instance.MyConnection;
            // Selects rows of the order-mixture type only.
            string query = "SELECT * FROM programline WHERE programlinetype = " + System.Convert.ToInt32(ProgramLineType.ORDER_MIXTURE);
            try
            {
                myTrans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(query, conn, myTrans);
                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    if (System.Convert.ToInt32(reader["isactive"]) == 0)
                    {
                        // Here decimal1 sits between smallint6 and smallint7, a different position
                        // from the change-batch constructor. smallint15 becomes a bool through
                        // Convert.ToBoolean, so 0 gives false and any other value, such as 2,
                        // gives true.
                        ordermixture = new OrderMixture((int)reader["id"],
                            Convert.ToInt32(reader["programlinetype"]),
                            Convert.ToInt32(reader["stepnumber"]),
                            Convert.ToInt32(reader["scaleid"]),
                            Convert.ToInt32(reader["digitalagitatorspeed"]),
                            Convert.ToInt32(reader["analogagitatorspeed"]),
                            Convert.ToInt32(reader["fk_programprocess_number"]),
                            Convert.ToInt32(reader["isactive"]),
                            (int)reader["smallint1"],
                            (int)reader["smallint2"],
                            (int)reader["smallint3"],
                            (int)reader["smallint4"],
                            (int)reader["smallint5"],
                            (int)reader["smallint6"],
                            Convert.ToDouble((decimal)reader["decimal1"]),
                            (int)reader["smallint7"],
                            (int)reader["smallint8"],
                            (int)reader["smallint9"],
                            (int)reader["smallint10"],
                            (int)reader["smallint11"],
                            (int)reader["smallint12"],
                            (int)reader["smallint13"],
                            (int)reader["smallint14"],
                            Convert.ToBoolean((int)reader["smallint15"]));

                        // Keyed by Id, so the caller can look up one mixture line directly from
                        // the returned table.
                        returnList.Add(ordermixture.Id, ordermixture);
                    }

                }
                reader.Close();
                myTrans.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (myTrans != null)
                    myTrans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            return returnList;
        }

        /// <summary>
        /// Load single OrderMixture instance process by PK
        /// </summary>
        /// <param name="id">primary key Id</param>
        /// <returns>OrderMixture</returns>
        public OrderMixture loadSingleOrderMixture(int id)
        {
            OrderMixture ordermixture = null;
            FbTransaction myTrans = null;
            FbCommand command = new FbCommand();

            FbConnection conn = Connection.Instance.MyConnection;
            // No type filter, so any programline row with this id is built into an OrderMixture.
            string query = "SELECT * FROM programline WHERE id = " + id;
            try
            {
                myTrans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(query, conn, myTrans);
                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Reads the same 24 values in the same order as the load-all method, including
                    // the decimal-to-double and int-to-bool conversions.
                    ordermixture = new OrderMixture((int)reader["id"],
                            Convert.ToInt32(reader["programlinetype"]),
                            Convert.ToInt32(reader["stepnumber"]),
                            Convert.ToInt32(reader["scaleid"]),
                            Convert.ToInt32(reader["digitalagitatorspeed"]),
                            Convert.ToInt32(reader["analogagitatorspeed"]),
                            Convert.ToInt32(reader["fk_programprocess_number"]),
                            Convert.ToInt32(reader["isactive"]),
                            (int)reader["smallint1"],
                            (int)reader["smallint2"],
                            (int)reader["smallint3"],
                            (int)reader["smallint4"],
                            (int)reader["smallint5"],
                            (int)reader["smallint6"],
                            Convert.ToDouble((decimal)reader["decimal1"]),
                            (int)reader["smallint7"],
                            (int)reader["smallint8"],
                            (int)reader["smallint9"],
                            (int)reader["smallint10"],
                            (int)reader["smallint11"],
                            (int)reader["smallint12"],
                            (int)reader["smallint13"],
                            (int)reader["smallint14"],
                            Convert.ToBoolean((int)reader["smallint15"]));
                }
                reader.Close();
                myTrans.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (myTrans != null)
                    myTrans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (command != null)
                    command.Dispose();
            }
            // Null if the id was not found; otherwise the last row read.
            return ordermixture;
        }
    }
}

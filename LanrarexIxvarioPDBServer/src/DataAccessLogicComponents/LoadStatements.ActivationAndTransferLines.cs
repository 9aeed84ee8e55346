/*
 * Loads program-line records from the Firebird programline table and turns them into typed entity
 * objects for five line kinds: ActivationStartStop, CheckDistribution, Synchronization,
 * SetValveStatus and TransferMix. Each kind has a pair of loaders. One collects every row of that
 * kind whose isactive is 0 into a Hashtable keyed by entity Id. The other maps the single row with
 * a given id. All ten methods follow one sequence on the connection shared through
 * Connection.Instance: begin a transaction, bump Connection's static transaction counter, run a
 * concatenated SELECT, map columns by name to constructor arguments, close the reader and commit.
 * On any exception they log the stack trace, dispose the transaction, close and reopen that shared
 * connection and rethrow, while a finally block disposes the command.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;


namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public partial class LoadStatements
    {
        //programline type - 12
        public System.Collections.Hashtable loadAllActivationStartStop()
        {
            // Reassigned for each qualifying row; every instance goes straight into the table, so
            // only the current one is ever referenced here.
            ActivationStartStop activationstartstop = null;

            // Stays null until BeginTransaction succeeds, which lets the catch block tell whether
            // there is a transaction to release.
            FbTransaction myTransaction = null;

            // Starts non-null so the finally block has something to dispose even when an exception
            // is thrown before the real command is built below.
            FbCommand myCommand = new FbCommand();

            // Maps entity Id to ActivationStartStop; when no row qualifies the caller gets an
            // empty table, not null.
            Hashtable hashtable = new Hashtable();

            // The connection comes from the Connection singleton and is shared by every loader;
            // nothing here opens it on the success path, so it is expected to be open already.
            FbConnection conn = Connection.Instance.MyConnection;

            // The enum is converted to its integer value and appended to the SQL text, so the
            // filter compares against the numeric programlinetype column; SELECT * lets the
            // mapping below read columns by name.
            string myQuery = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.ActivationLine);
            try
            {
                myTransaction = conn.BeginTransaction();
                // Incremented only after BeginTransaction returns, so a failed begin is not
                // counted; nothing in these loaders decrements it.
                Connection.incrementTransactionCount();
                // Replaces the placeholder command with one bound to the shared connection and
                // this transaction, so the read runs inside it.
                myCommand = new FbCommand(myQuery, conn, myTransaction);

                FbDataReader rdr = myCommand.ExecuteReader();

                while (rdr.Read())
                {
                    // Only rows with isactive equal to 0 are kept: rows id 5 (isactive 0), id 6
                    // (isactive 1) and id 7 (isactive 0) give a table holding keys 5 and 7.
                    if (Convert.ToInt32(rdr["isactive"]) == 0)
                    {
                        // Builds the entity from 20 values in constructor order: eight header
                        // columns, then smallint1 to smallint12. The direct (int) casts only
                        // succeed when the provider returns a boxed Int32, while Convert.ToInt32
                        // accepts any numeric width. A NULL in any of these columns arrives as
                        // DBNull and throws, which sends control to the catch block.
                        activationstartstop = new ActivationStartStop((int)rdr["id"], Convert.ToInt32(rdr["programlinetype"]), Convert.ToInt32(rdr["stepnumber"]),
                                            Convert.ToInt32(rdr["scaleid"]), Convert.ToInt32(rdr["digitalagitatorspeed"]), Convert.ToInt32(rdr["analogagitatorspeed"]),
                                            Convert.ToInt32(rdr["fk_programprocess_number"]), Convert.ToInt32(rdr["isactive"]), (int)rdr["smallint1"],
                                            (int)rdr["smallint2"], (int)rdr["smallint3"], (int)rdr["smallint4"], (int)rdr["smallint5"], (int)rdr["smallint6"],
                                            (int)rdr["smallint7"], (int)rdr["smallint8"], (int)rdr["smallint9"], (int)rdr["smallint10"], (int)rdr["smallint11"], (int)rdr["smallint12"]);

                        // Hashtable.Add throws on a repeated key, so two rows yielding the same Id
                        // abort the whole load instead of overwriting.
                        hashtable.Add(activationstartstop.Id, activationstartstop);
                    }
                }

                // The reader is closed while the transaction is still open, releasing the result
                // set before the commit ends the transaction.
                rdr.Close();

                // Nothing was written, so the commit only ends the read transaction; the table is
                // returned only after it succeeds.
                myTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Only the stack trace is written, not the exception message.
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);

                // If BeginTransaction itself threw, there is no transaction to release.
                if (myTransaction != null)
                    myTransaction.Dispose();

                // Closing and reopening the shared connection gives later calls a newly opened
                // connection; every other user of Connection.Instance is affected too.
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                // The exception goes back to the caller after cleanup, so no partially filled
                // table is ever returned.
                throw ex;
            }
            finally
            {
                // Runs on success and failure alike and disposes whichever command myCommand
                // refers to at that moment.
                if (myCommand != null)
                    myCommand.Dispose();
            }

            return hashtable;
        }

        /// <summary>
        /// Loads one row by primary id without checking programlinetype or isactive, so an inactive
        /// row or a row of another line kind is still mapped with this type's columns.
        /// </summary>
        public ActivationStartStop loadSingleActivationStartStop(int id)
        {
            ActivationStartStop activationstartstop = null;

            FbTransaction myTransaction = null;

            FbCommand myCommand = new FbCommand();

            FbConnection conn = Connection.Instance.MyConnection;

            // The int id is appended to the SQL text directly.
            string myQuery = "SELECT * FROM programline WHERE id = " + id;
            try
            {
                myTransaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                myCommand = new FbCommand(myQuery, conn, myTransaction);

                FbDataReader rdr = myCommand.ExecuteReader();

                // The loop keeps the last row read; with id matching at most one row it runs once
                // or not at all.
                while (rdr.Read())
                {
                    // Same 20-value mapping as in the bulk loader, with the same cast rules and
                    // DBNull behaviour.
                    activationstartstop = new ActivationStartStop((int)rdr["id"], Convert.ToInt32(rdr["programlinetype"]), Convert.ToInt32(rdr["stepnumber"]),
                                        Convert.ToInt32(rdr["scaleid"]), Convert.ToInt32(rdr["digitalagitatorspeed"]), Convert.ToInt32(rdr["analogagitatorspeed"]),
                                        Convert.ToInt32(rdr["fk_programprocess_number"]), Convert.ToInt32(rdr["isactive"]), (int)rdr["smallint1"],
                                        (int)rdr["smallint2"], (int)rdr["smallint3"], (int)rdr["smallint4"], (int)rdr["smallint5"], (int)rdr["smallint6"],
                                        (int)rdr["smallint7"], (int)rdr["smallint8"], (int)rdr["smallint9"], (int)rdr["smallint10"], (int)rdr["smallint11"], (int)rdr["smallint12"]);
                }

                rdr.Close();

                myTransaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);

                if (myTransaction != null)
                    myTransaction.Dispose();

                // As in the bulk loader, a failure recycles the shared connection before
                // rethrowing.
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                throw ex;
            }
            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }

            // Null when no row has this id, e.g. an id that was never stored.
            return activationstartstop;
        }

        //programline type - 13
        public System.Collections.Hashtable loadAllCheckDistribution()
        {
            CheckDistribution checkdistribution = null;

            FbTransaction myTransaction = null;

            FbCommand myCommand = new FbCommand();

            Hashtable hashtable = new Hashtable();

            FbConnection conn = Connection.Instance.MyConnection;

            // Filters on the CheckDistributionLine enum value, converted to its integer.
            string myQuery = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.CheckDistributionLine);
            try
            {
                myTransaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                myCommand = new FbCommand(myQuery, conn, myTransaction);

                FbDataReader rdr = myCommand.ExecuteReader();

                while (rdr.Read())
                {
                    // Keeps only rows whose isactive is 0, as the other bulk loaders do.
                    if (Convert.ToInt32(rdr["isactive"]) == 0)
                    {
                        // CheckDistribution takes 10 values: id, programlinetype, stepnumber,
                        // scaleid, fk_programprocess_number, isactive and smallint1 to smallint4.
                        // The agitator speed columns are not read.
                        checkdistribution = new CheckDistribution((int)rdr["id"], Convert.ToInt32(rdr["programlinetype"]), Convert.ToInt32(rdr["stepnumber"]),
                                            Convert.ToInt32(rdr["scaleid"]), Convert.ToInt32(rdr["fk_programprocess_number"]),
                                            Convert.ToInt32(rdr["isactive"]), (int)rdr["smallint1"], (int)rdr["smallint2"],
                                            (int)rdr["smallint3"], (int)rdr["smallint4"]);

                        // A duplicate Id throws here and the whole load fails through the catch
                        // block.
                        hashtable.Add(checkdistribution.Id, checkdistribution);
                    }
                }

                rdr.Close();

                myTransaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);

                if (myTransaction != null)
                    myTransaction.Dispose();

                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                throw ex;
            }
            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }

            return hashtable;
        }

        /// <summary>
        /// Reads by id only, so the type and active state of the row are not checked before
        /// mapping.
        /// </summary>
        public CheckDistribution loadSingleCheckDistribution(int id)
        {
            CheckDistribution checkdistribution = null;

            FbTransaction myTransaction = null;

            FbCommand myCommand = new FbCommand();

            FbConnection conn = Connection.Instance.MyConnection;

            string myQuery = "SELECT * FROM programline WHERE id = " + id;
            try
            {
                myTransaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                myCommand = new FbCommand(myQuery, conn, myTransaction);

                FbDataReader rdr = myCommand.ExecuteReader();

                // If several rows came back, each would overwrite the previous one and the last
                // would be returned.
                while (rdr.Read())
                {
                    checkdistribution = new CheckDistribution((int)rdr["id"], Convert.ToInt32(rdr["programlinetype"]), Convert.ToInt32(rdr["stepnumber"]),
                                            Convert.ToInt32(rdr["scaleid"]), Convert.ToInt32(rdr["fk_programprocess_number"]),
                                            Convert.ToInt32(rdr["isactive"]), (int)rdr["smallint1"], (int)rdr["smallint2"],
                                            (int)rdr["smallint3"], (int)rdr["smallint4"]);
                }

                rdr.Close();

                myTransaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);

                if (myTransaction != null)
                    myTransaction.Dispose();

                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                throw ex;
            }
            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }

            // Null when no row matched.
            return checkdistribution;
        }

        //programline type - 14
        public System.Collections.Hashtable loadAllSynchronization()
        {
            Synchronization synchronization = null;

            FbTransaction myTransaction = null;

            FbCommand myCommand = new FbCommand();

            Hashtable hashtable = new Hashtable();

            FbConnection conn = Connection.Instance.MyConnection;

            // Filters on the SynchronizationLine enum value, converted to its integer.
            string myQuery = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.SynchronizationLine);
            try
            {
                myTransaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                myCommand = new FbCommand(myQuery, conn, myTransaction);

                FbDataReader rdr = myCommand.ExecuteReader();

                while (rdr.Read())
                {
                    if (Convert.ToInt32(rdr["isactive"]) == 0)
                    {
                        // Synchronization takes 11 values: the eight header columns, including
                        // both agitator speeds, then smallint1 to smallint3.
                        synchronization = new Synchronization((int)rdr["id"], Convert.ToInt32(rdr["programlinetype"]), Convert.ToInt32(rdr["stepnumber"]),
                                            Convert.ToInt32(rdr["scaleid"]), Convert.ToInt32(rdr["digitalagitatorspeed"]), Convert.ToInt32(rdr["analogagitatorspeed"]),
                                            Convert.ToInt32(rdr["fk_programprocess_number"]), Convert.ToInt32(rdr["isactive"]), (int)rdr["smallint1"],
                                            (int)rdr["smallint2"], (int)rdr["smallint3"]);

                        // Keyed by entity Id; a repeated Id throws.
                        hashtable.Add(synchronization.Id, synchronization);
                    }
                }

                rdr.Close();

                myTransaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);

                if (myTransaction != null)
                    myTransaction.Dispose();

                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                throw ex;
            }
            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }

            return hashtable;
        }

        /// <summary>
        /// Single-row loader with the same id-only filter, so a row of any programlinetype is
        /// mapped as a Synchronization.
        /// </summary>
        public Synchronization loadSingleSynchronization(int id)
        {
            Synchronization synchronization = null;

            FbTransaction myTransaction = null;

            FbCommand myCommand = new FbCommand();

            FbConnection conn = Connection.Instance.MyConnection;

            string myQuery = "SELECT * FROM programline WHERE id = " + id;
            try
            {
                myTransaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                myCommand = new FbCommand(myQuery, conn, myTransaction);

                FbDataReader rdr = myCommand.ExecuteReader();

                while (rdr.Read())
                {
                    // Same 11-value mapping as the bulk Synchronization loader.
                    synchronization = new Synchronization((int)rdr["id"], Convert.ToInt32(rdr["programlinetype"]), Convert.ToInt32(rdr["stepnumber"]),
                                        Convert.ToInt32(rdr["scaleid"]), Convert.ToInt32(rdr["digitalagitatorspeed"]), Convert.ToInt32(rdr["analogagitatorspeed"]),
                                        Convert.ToInt32(rdr["fk_programprocess_number"]), Convert.ToInt32(rdr["isactive"]), (int)rdr["smallint1"],
                                        (int)rdr["smallint2"], (int)rdr["smallint3"]);
                }

                rdr.Close();

                myTransaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);

                if (myTransaction != null)
                    myTransaction.Dispose();

                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                throw ex;
            }
            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }

            // Null when the id matches no row.
            return synchronization;
        }

        //programline type - 15
        public System.Collections.Hashtable loadAllSetValveStatus()
        {
            SetValveStatus setvalvestatus = null;

            FbTransaction myTransaction = null;

            FbCommand myCommand = new FbCommand();

            Hashtable hashtable = new Hashtable();

            FbConnection conn = Connection.Instance.MyConnection;

            // The enum member used here is SetValvesStatusLine, converted to its integer.
            string myQuery = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.SetValvesStatusLine);
            try
            {
                myTransaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                myCommand = new FbCommand(myQuery, conn, myTransaction);

                FbDataReader rdr = myCommand.ExecuteReader();

                while (rdr.Read())
                {
                    if (Convert.ToInt32(rdr["isactive"]) == 0)
                    {
                        // SetValveStatus takes 9 values: id, programlinetype, stepnumber, scaleid,
                        // fk_programprocess_number, isactive and smallint1 to smallint3, with no
                        // agitator columns.
                        setvalvestatus = new SetValveStatus((int)rdr["id"], Convert.ToInt32(rdr["programlinetype"]), Convert.ToInt32(rdr["stepnumber"]),
                                            Convert.ToInt32(rdr["scaleid"]), Convert.ToInt32(rdr["fk_programprocess_number"]),
                                            Convert.ToInt32(rdr["isactive"]), (int)rdr["smallint1"], (int)rdr["smallint2"],
                                            (int)rdr["smallint3"]);

                        // Each active row adds one entry, and a repeated Id throws.
                        hashtable.Add(setvalvestatus.Id, setvalvestatus);
                    }
                }

                rdr.Close();

                myTransaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);

                if (myTransaction != null)
                    myTransaction.Dispose();

                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                throw ex;
            }
            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }

            return hashtable;
        }

        /// <summary>
        /// Maps the row with this id as a SetValveStatus, whatever its programlinetype or isactive.
        /// </summary>
        public SetValveStatus loadSingleSetValveStatus(int id)
        {
            SetValveStatus setvalvestatus = null;

            FbTransaction myTransaction = null;

            FbCommand myCommand = new FbCommand();

            FbConnection conn = Connection.Instance.MyConnection;

            string myQuery = "SELECT * FROM programline WHERE id = " + id;
            try
            {
                myTransaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                myCommand = new FbCommand(myQuery, conn, myTransaction);

                FbDataReader rdr = myCommand.ExecuteReader();

                while (rdr.Read())
                {
                    // Same 9-value mapping as the bulk loader.
                    setvalvestatus = new SetValveStatus((int)rdr["id"], Convert.ToInt32(rdr["programlinetype"]), Convert.ToInt32(rdr["stepnumber"]),
                                        Convert.ToInt32(rdr["scaleid"]), Convert.ToInt32(rdr["fk_programprocess_number"]),
                                        Convert.ToInt32(rdr["isactive"]), (int)rdr["smallint1"], (int)rdr["smallint2"],
                                        (int)rdr["smallint3"]);
                }

                rdr.Close();

                myTransaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);

                if (myTransaction != null)
                    myTransaction.Dispose();

                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                throw ex;
            }
            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }

            // Null when no row has this id.
            return setvalvestatus;
        }

        //programline type - 16
        public System.Collections.Hashtable loadAllTransferMix()
        {
            TransferMix transmix = null;

            FbTransaction myTransaction = null;

            FbCommand myCommand = new FbCommand();

            Hashtable hashtable = new Hashtable();

            FbConnection conn = Connection.Instance.MyConnection;

            // The enum member used here is TransferLine, converted to its integer.
            string myQuery = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.TransferLine);
            try
            {
                myTransaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                myCommand = new FbCommand(myQuery, conn, myTransaction);

                FbDataReader rdr = myCommand.ExecuteReader();

                while (rdr.Read())
                {
                    if (Convert.ToInt32(rdr["isactive"]) == 0)
                    {
                        transmix = new TransferMix((int)rdr["id"], Convert.ToInt32(rdr["programlinetype"]), Convert.ToInt32(rdr["stepnumber"]),
                                            Convert.ToInt32(rdr["scaleid"]), Convert.ToInt32(rdr["digitalagitatorspeed"]), Convert.ToInt32(rdr["analogagitatorspeed"]),
                                            Convert.ToInt32(rdr["fk_programprocess_number"]), Convert.ToInt32(rdr["isactive"]), (int)rdr["smallint1"],
                                            (int)rdr["smallint2"], (int)rdr["smallint3"], (int)rdr["smallint4"], (int)rdr["smallint5"], (int)rdr["smallint6"],
                                            Convert.ToDouble(rdr["decimal1"]), Convert.ToDouble(rdr["decimal2"]), (int)rdr["smallint7"]);

                        // Entries are keyed by TransferMix Id; a repeated Id throws and the load
                        // fails.
                        hashtable.Add(transmix.Id, transmix);
                    }
                }

                rdr.Close();

                myTransaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);

                if (myTransaction != null)
                    myTransaction.Dispose();

                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                throw ex;
            }
            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }

            return hashtable;
        }

        /// <summary>
        /// Loads the row with this id as a TransferMix with no programlinetype or isactive check; a
        /// missing row yields null.
        /// </summary>
        public TransferMix loadSingleTransferMix(int id)
        {
            TransferMix transmix = null;

            FbTransaction myTransaction = null;

            FbCommand myCommand = new FbCommand();

            FbConnection conn = Connection.Instance.MyConnection;

            string myQuery = "SELECT * FROM programline WHERE id = " + id;
            try
            {
                myTransaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                myCommand = new FbCommand(myQuery, conn, myTransaction);

                FbDataReader rdr = myCommand.ExecuteReader();

                while (rdr.Read())
                {
                    // Same 17-value mapping as the bulk TransferMix loader, including the
                    // decimal-to-double conversion.
                    transmix = new TransferMix((int)rdr["id"], Convert.ToInt32(rdr["programlinetype"]), Convert.ToInt32(rdr["stepnumber"]),
                                        Convert.ToInt32(rdr["scaleid"]), Convert.ToInt32(rdr["digitalagitatorspeed"]), Convert.ToInt32(rdr["analogagitatorspeed"]),
                                        Convert.ToInt32(rdr["fk_programprocess_number"]), Convert.ToInt32(rdr["isactive"]), (int)rdr["smallint1"],
                                        (int)rdr["smallint2"], (int)rdr["smallint3"], (int)rdr["smallint4"], (int)rdr["smallint5"], (int)rdr["smallint6"],
                                        Convert.ToDouble(rdr["decimal1"]), Convert.ToDouble(rdr["decimal2"]), (int)rdr["smallint7"]);
                }

                rdr.Close();

                myTransaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);

                if (myTransaction != null)
                    myTransaction.Dispose();

                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                // Rethrows after logging and reconnecting, so the caller sees the failure instead
                // of a null result.
                throw ex;
            }
            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }

            // Null when the loop read no row.
            return transmix;
        }
    }
}

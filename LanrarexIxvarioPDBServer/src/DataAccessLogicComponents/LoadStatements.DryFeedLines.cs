/*
 * Reads rows of the programline table through the shared Firebird connection and turns them into
 * dosing-step entity objects. For each entity kind there is a loadAll method, a loadSingle method,
 * or both: loadAll fetches every row of one programlinetype and keeps only those whose isactive is
 * 0, storing them in a Hashtable keyed by Id, while loadSingle fetches the row with a given id.
 * Every method runs the same sequence: begin a transaction on the connection from
 * Connection.Instance, bump the static transaction count, run the query, build objects from the
 * reader, close the reader and commit. On any exception the stack trace is logged, the transaction
 * disposed, the shared connection closed and reopened, and the exception rethrown, while the
 * command is disposed in finally on both paths.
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
        #region DF_CheckOrderQueue

        /// <summary>
        /// Builds a DF_CheckOrderQueue from the programline row whose id equals the argument, or
        /// returns null when no row has that id. The row's programlinetype and isactive are copied
        /// into the object but not checked, so any programline row with that id is mapped into this
        /// type.
        /// </summary>
        public DF_CheckOrderQueue loadSingleDFCheckOrderQueue(int id)
        {
            Lanrarex.Ixvario.PDBServer.BusinessEntities.DF_CheckOrderQueue programlineObject = null;
            // Stays null until BeginTransaction succeeds, which lets the catch block tell whether
            // there is a transaction to dispose.
            FbTransaction fbTransaction = null;
            // This placeholder keeps fbcommand non-null, so the finally block has something to
            // dispose even if BeginTransaction throws before the real command is built.
            FbCommand fbcommand = new FbCommand();
            // Every loader uses this one shared connection, and the catch block closes and reopens
            // it, so a failure in one loader changes the connection state seen by all the others.
            FbConnection myConnection = DataAccessLogicComponents.Connection.Instance.MyConnection;
            // The id is bound as the @id parameter, not written into the SQL text.
            string sqlStatement = "SELECT * FROM programline WHERE id = @id";
            try
            {
                //open a transaction for the current session and associate it with command object
                fbTransaction = myConnection.BeginTransaction();
                // Runs only after BeginTransaction has returned, so a begin that throws is not
                // counted.
                DataAccessLogicComponents.Connection.incrementTransactionCount();
                // Replaces the placeholder command with one tied to both the shared connection and
                // fbTransaction, so the SELECT runs inside the transaction committed below.
                fbcommand = new FirebirdSql.Data.FirebirdClient.FbCommand(sqlStatement, myConnection, fbTransaction);
                fbcommand.Parameters.AddWithValue("@id", id);
                FbDataReader dataReaderMain = fbcommand.ExecuteReader();
                while (dataReaderMain.Read()) //only one time
                {
                    // Fifteen constructor arguments: the eight common columns, each unboxed with a
                    // (short) cast and widened to int, then smallint1 to smallint7, each unboxed
                    // straight to int. An unboxing cast succeeds only for the exact boxed type, so
                    // these lines expect Int16 for the common columns and Int32 for the smallintN
                    // columns. A NULL arrives as DBNull, and its cast then throws
                    // InvalidCastException and takes the catch path.
                    programlineObject = new DF_CheckOrderQueue((int)dataReaderMain["id"], Convert.ToInt32((short)dataReaderMain["programlinetype"]), Convert.ToInt32((short)dataReaderMain["stepnumber"]), Convert.ToInt32((short)dataReaderMain["scaleid"]),
                                    Convert.ToInt32((short)dataReaderMain["digitalagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["analogagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["fk_programprocess_number"]),
                                     Convert.ToInt32((short)dataReaderMain["isactive"]), (int)dataReaderMain["smallint1"], (int)dataReaderMain["smallint2"], (int)dataReaderMain["smallint3"], (int)dataReaderMain["smallint4"],
                                                                                         (int)dataReaderMain["smallint5"], (int)dataReaderMain["smallint6"], (int)dataReaderMain["smallint7"]);
                }

                // Closing the reader releases its result set before the transaction it runs under
                // is committed.
                dataReaderMain.Close();
                // Nothing was written, so the commit only ends the transaction begun above.
                fbTransaction.Commit();

            }

            catch (Exception ex)
            {
                // Only ex.StackTrace goes to the log, so the exception message itself does not
                // appear there.
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                // fbTransaction is null here only when BeginTransaction itself threw.
                if (fbTransaction != null)
                    fbTransaction.Dispose();
                // Closing and then reopening the shared connection resets it after any failure,
                // whether it came from the query, a cast or the entity constructor.
                DataAccessLogicComponents.Connection.Instance.closeConnection();
                DataAccessLogicComponents.Connection.Instance.openConnection();
                // The caller still receives the exception, but only after the connection has been
                // reset.
                throw ex;
            }

            finally
            {
                // Runs on success and failure alike. The reader and transaction are handled inside
                // try or catch, and the command is handled here.
                if (fbcommand != null)
                    fbcommand.Dispose();
            }

            // Null when the query returned no row.
            return programlineObject;

        }


        #endregion


        #region DF_MixIntake
        /// <summary>
        /// Collects every programline row of the mix-intake type whose isactive is 0 into a
        /// Hashtable keyed by each entity's Id. For example, three matching rows with isactive 0, 1
        /// and 0 give a table of two entries. With no matching rows the result is an empty table,
        /// not null.
        /// </summary>
        public Hashtable loadAllDFMixIntake()
        {
            Lanrarex.Ixvario.PDBServer.BusinessEntities.DF_MixIntake programlineObject = null;
            FbTransaction fbTransaction = null;
            FbCommand fbcommand = new FbCommand();
            // Created before the try, so an empty result set still returns a usable empty table.
            Hashtable ht = new Hashtable();
            FbConnection myConnection = DataAccessLogicComponents.Connection.Instance.MyConnection;
            // The filter value is the ProgramLineType enum converted to its integer, so the SQL
            // text carries a number taken from the enum and no caller input.
            string sqlStatement = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.dosingfunction_mixintake);
            try
            {
                //open a transaction for the current session and associate it with command object
                fbTransaction = myConnection.BeginTransaction();
                DataAccessLogicComponents.Connection.incrementTransactionCount();
                fbcommand = new FirebirdSql.Data.FirebirdClient.FbCommand(sqlStatement, myConnection, fbTransaction);


                FbDataReader dataReaderMain = fbcommand.ExecuteReader();
                while (dataReaderMain.Read())
                {
                    // A row is kept only when isactive equals 0, and any other value skips it. The
                    // loadSingle methods apply no such filter.
                    if (Convert.ToInt32((short)dataReaderMain["isactive"]) == 0)
                    {
                        // Thirteen constructor arguments: the eight common columns, unboxed as
                        // short, plus smallint1 to smallint5, unboxed as int.
                        programlineObject = new DF_MixIntake((int)dataReaderMain["id"], Convert.ToInt32((short)dataReaderMain["programlinetype"]), Convert.ToInt32((short)dataReaderMain["stepnumber"]), Convert.ToInt32((short)dataReaderMain["scaleid"]),
                                        Convert.ToInt32((short)dataReaderMain["digitalagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["analogagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["fk_programprocess_number"]),
                                         Convert.ToInt32((short)dataReaderMain["isactive"]), (int)dataReaderMain["smallint1"], (int)dataReaderMain["smallint2"], (int)dataReaderMain["smallint3"], (int)dataReaderMain["smallint4"],
                                                                                                 (int)dataReaderMain["smallint5"]);
                        // Hashtable.Add throws ArgumentException on a duplicate key. That
                        // exception goes through the catch block like any other, so the caller
                        // gets the exception and no partial table.
                        ht.Add(programlineObject.Id, programlineObject);
                    }
                }

                dataReaderMain.Close();
                fbTransaction.Commit();

            }

            catch (Exception ex)
            {

                // A failure partway through the loop reaches this block, and the rows added so far
                // are dropped with the local table.
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (fbTransaction != null)
                    fbTransaction.Dispose();
                DataAccessLogicComponents.Connection.Instance.closeConnection();
                DataAccessLogicComponents.Connection.Instance.openConnection();
                throw ex;
            }

            finally
            {
                if (fbcommand != null)
                    fbcommand.Dispose();
            }

            // Reached only when every row was read and the commit succeeded.
            return ht;

        }



        /// <summary>
        /// Follows the same flow as loadSingleDFCheckOrderQueue but builds a DF_MixIntake from
        /// smallint1 to smallint5. It returns null if no row has the id and checks neither the
        /// row's type nor its isactive flag.
        /// </summary>
        public DF_MixIntake loadSingleDFMixIntake(int id)
        {
            Lanrarex.Ixvario.PDBServer.BusinessEntities.DF_MixIntake programlineObject = null;
            FbTransaction fbTransaction = null;
            FbCommand fbcommand = new FbCommand();
            FbConnection myConnection = DataAccessLogicComponents.Connection.Instance.MyConnection;
            string sqlStatement = "SELECT * FROM programline WHERE id = @id";
            try
            {
                //open a transaction for the current session and associate it with command object
                fbTransaction = myConnection.BeginTransaction();
                DataAccessLogicComponents.Connection.incrementTransactionCount();
                fbcommand = new FirebirdSql.Data.FirebirdClient.FbCommand(sqlStatement, myConnection, fbTransaction);
                fbcommand.Parameters.AddWithValue("@id", id);
                FbDataReader dataReaderMain = fbcommand.ExecuteReader();
                // Should a second row match, its object would replace the first, so the last row
                // read is the one returned.
                while (dataReaderMain.Read()) //only one time
                {
                    // Reads the same thirteen columns as the mix-intake entries built in
                    // loadAllDFMixIntake, so the single and bulk loads give identically shaped
                    // objects.
                    programlineObject = new DF_MixIntake((int)dataReaderMain["id"], Convert.ToInt32((short)dataReaderMain["programlinetype"]), Convert.ToInt32((short)dataReaderMain["stepnumber"]), Convert.ToInt32((short)dataReaderMain["scaleid"]),
                                    Convert.ToInt32((short)dataReaderMain["digitalagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["analogagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["fk_programprocess_number"]),
                                     Convert.ToInt32((short)dataReaderMain["isactive"]), (int)dataReaderMain["smallint1"], (int)dataReaderMain["smallint2"], (int)dataReaderMain["smallint3"], (int)dataReaderMain["smallint4"],
                                                                                         (int)dataReaderMain["smallint5"]);
                }

                dataReaderMain.Close();
                // The commit comes after the reader is closed, in the same order as every other
                // loader here.
                fbTransaction.Commit();

            }

            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (fbTransaction != null)
                    fbTransaction.Dispose();
                // The reset here affects later calls of every loader, because they all share this
                // connection.
                DataAccessLogicComponents.Connection.Instance.closeConnection();
                DataAccessLogicComponents.Connection.Instance.openConnection();
                throw ex;
            }

            finally
            {
                if (fbcommand != null)
                    fbcommand.Dispose();
            }

            return programlineObject;

        }

        #endregion

        #region DF_MoveMixture
        /// <summary>
        /// Follows the same pattern as loadAllDFMixIntake for the move-mixture type, keeping rows
        /// whose isactive is 0. This entity takes only the eight common columns, so no smallintN
        /// column is read.
        /// </summary>
        public Hashtable loadAllDFMoveMixture()
        {
            Lanrarex.Ixvario.PDBServer.BusinessEntities.DF_MoveMixture programlineObject = null;
            FbTransaction fbTransaction = null;
            FbCommand fbcommand = new FbCommand();
            Hashtable ht = new Hashtable();
            FbConnection myConnection = DataAccessLogicComponents.Connection.Instance.MyConnection;
            // The integer of ProgramLineType.dosingfunction_movemixture selects the rows. Changing
            // the enum value changes which rows this query matches.
            string sqlStatement = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.dosingfunction_movemixture);
            try
            {
                //open a transaction for the current session and associate it with command object
                fbTransaction = myConnection.BeginTransaction();
                DataAccessLogicComponents.Connection.incrementTransactionCount();
                fbcommand = new FirebirdSql.Data.FirebirdClient.FbCommand(sqlStatement, myConnection, fbTransaction);


                FbDataReader dataReaderMain = fbcommand.ExecuteReader();
                while (dataReaderMain.Read())
                {
                    // Applies the same isactive-equals-0 rule as the other bulk loaders.
                    if (Convert.ToInt32((short)dataReaderMain["isactive"]) == 0)
                    {
                        // Eight arguments, all from smallint columns unboxed as short and widened
                        // to int. A NULL in any of them throws before the row is added.
                        programlineObject = new DF_MoveMixture((int)dataReaderMain["id"], Convert.ToInt32((short)dataReaderMain["programlinetype"]), Convert.ToInt32((short)dataReaderMain["stepnumber"]), Convert.ToInt32((short)dataReaderMain["scaleid"]),
                                        Convert.ToInt32((short)dataReaderMain["digitalagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["analogagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["fk_programprocess_number"]),
                                         Convert.ToInt32((short)dataReaderMain["isactive"])
                                                                                                );
                        // Keyed by the new object's Id, so a repeated Id throws and goes through
                        // the catch path.
                        ht.Add(programlineObject.Id, programlineObject);
                    }
                }

                dataReaderMain.Close();
                fbTransaction.Commit();

            }

            catch (Exception ex)
            {

                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (fbTransaction != null)
                    fbTransaction.Dispose();
                DataAccessLogicComponents.Connection.Instance.closeConnection();
                DataAccessLogicComponents.Connection.Instance.openConnection();
                throw ex;
            }

            finally
            {
                if (fbcommand != null)
                    fbcommand.Dispose();
            }

            // Returns an empty table when no move-mixture row has isactive 0.
            return ht;

        }

        /// <summary>
        /// Looks up one programline row by id and maps it to a DF_MoveMixture from the eight common
        /// columns, returning null when the id is absent. The row's type is not checked.
        /// </summary>
        public DF_MoveMixture loadSingleDFMoveMixture(int id)
        {
            Lanrarex.Ixvario.PDBServer.BusinessEntities.DF_MoveMixture programlineObject = null;
            FbTransaction fbTransaction = null;
            FbCommand fbcommand = new FbCommand();
            FbConnection myConnection = DataAccessLogicComponents.Connection.Instance.MyConnection;
            string sqlStatement = "SELECT * FROM programline WHERE id = @id";
            try
            {
                //open a transaction for the current session and associate it with command object
                fbTransaction = myConnection.BeginTransaction();
                DataAccessLogicComponents.Connection.incrementTransactionCount();
                fbcommand = new FirebirdSql.Data.FirebirdClient.FbCommand(sqlStatement, myConnection, fbTransaction);
                fbcommand.Parameters.AddWithValue("@id", id);
                FbDataReader dataReaderMain = fbcommand.ExecuteReader();
                // With no matching row the loop body never runs and programlineObject stays null.
                while (dataReaderMain.Read()) //only one time
                {
                    programlineObject = new DF_MoveMixture((int)dataReaderMain["id"], Convert.ToInt32((short)dataReaderMain["programlinetype"]), Convert.ToInt32((short)dataReaderMain["stepnumber"]), Convert.ToInt32((short)dataReaderMain["scaleid"]),
                                    Convert.ToInt32((short)dataReaderMain["digitalagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["analogagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["fk_programprocess_number"]),
                                     Convert.ToInt32((short)dataReaderMain["isactive"]));
                }

                dataReaderMain.Close();
                fbTransaction.Commit();

            }

            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (fbTransaction != null)
                    fbTransaction.Dispose();
                DataAccessLogicComponents.Connection.Instance.closeConnection();
                DataAccessLogicComponents.Connection.Instance.openConnection();
                // The exception reaches the caller after the shared connection has been reopened.
                throw ex;
            }

            finally
            {
                if (fbcommand != null)
                    fbcommand.Dispose();
            }

            return programlineObject;

        }

        #endregion

        #region DF_MixDelivery
        /// <summary>
        /// Gathers mix-delivery rows whose isactive is 0 into a Hashtable keyed by Id. It reads the
        /// same fifteen columns as loadSingleDFCheckOrderQueue.
        /// </summary>
        public Hashtable loadAllDFMixDelivery()
        {
            Lanrarex.Ixvario.PDBServer.BusinessEntities.DF_MixDelivery programlineObject = null;
            FbTransaction fbTransaction = null;
            FbCommand fbcommand = new FbCommand();
            Hashtable ht = new Hashtable();
            FbConnection myConnection = DataAccessLogicComponents.Connection.Instance.MyConnection;
            // The integer of ProgramLineType.dosingfunction_mixdelivery is concatenated into the
            // SQL text as the type filter.
            string sqlStatement = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.dosingfunction_mixdelivery);
            try
            {
                //open a transaction for the current session and associate it with command object
                fbTransaction = myConnection.BeginTransaction();
                DataAccessLogicComponents.Connection.incrementTransactionCount();
                fbcommand = new FirebirdSql.Data.FirebirdClient.FbCommand(sqlStatement, myConnection, fbTransaction);


                FbDataReader dataReaderMain = fbcommand.ExecuteReader();
                while (dataReaderMain.Read())
                {
                    // A row whose isactive is nonzero, for example 1, is skipped and never reaches
                    // the table.
                    if (Convert.ToInt32((short)dataReaderMain["isactive"]) == 0)
                    {
                        // Fifteen arguments: the eight common columns plus smallint1 to smallint7.
                        // The smallintN values are unboxed directly to int, so they must arrive as
                        // Int32.
                        programlineObject = new DF_MixDelivery((int)dataReaderMain["id"], Convert.ToInt32((short)dataReaderMain["programlinetype"]), Convert.ToInt32((short)dataReaderMain["stepnumber"]), Convert.ToInt32((short)dataReaderMain["scaleid"]),
                                        Convert.ToInt32((short)dataReaderMain["digitalagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["analogagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["fk_programprocess_number"]),
                                         Convert.ToInt32((short)dataReaderMain["isactive"]), (int)dataReaderMain["smallint1"], (int)dataReaderMain["smallint2"], (int)dataReaderMain["smallint3"], (int)dataReaderMain["smallint4"],
                                                                                                (int)dataReaderMain["smallint5"], (int)dataReaderMain["smallint6"], (int)dataReaderMain["smallint7"]);
                        // A duplicate Id throws here and abandons the whole load through the catch
                        // block.
                        ht.Add(programlineObject.Id, programlineObject);
                    }
                }

                dataReaderMain.Close();
                fbTransaction.Commit();

            }

            catch (Exception ex)
            {

                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (fbTransaction != null)
                    fbTransaction.Dispose();
                DataAccessLogicComponents.Connection.Instance.closeConnection();
                DataAccessLogicComponents.Connection.Instance.openConnection();
                throw ex;
            }

            finally
            {
                if (fbcommand != null)
                    fbcommand.Dispose();
            }

            return ht;

        }



        /// <summary>
        /// Returns a DF_MixDelivery for the programline row with this id, or null if there is none.
        /// Neither programlinetype nor isactive is used to filter the row.
        /// </summary>
        public DF_MixDelivery loadSingleDFMixDelivery(int id)
        {
            Lanrarex.Ixvario.PDBServer.BusinessEntities.DF_MixDelivery programlineObject = null;
            FbTransaction fbTransaction = null;
            FbCommand fbcommand = new FbCommand();
            FbConnection myConnection = DataAccessLogicComponents.Connection.Instance.MyConnection;
            string sqlStatement = "SELECT * FROM programline WHERE id = @id";
            try
            {
                //open a transaction for the current session and associate it with command object
                fbTransaction = myConnection.BeginTransaction();
                DataAccessLogicComponents.Connection.incrementTransactionCount();
                fbcommand = new FirebirdSql.Data.FirebirdClient.FbCommand(sqlStatement, myConnection, fbTransaction);
                fbcommand.Parameters.AddWithValue("@id", id);
                FbDataReader dataReaderMain = fbcommand.ExecuteReader();
                while (dataReaderMain.Read()) //only one time
                {
                    // Maps the same fifteen columns, in the same order, as the bulk mix-delivery
                    // load.
                    programlineObject = new DF_MixDelivery((int)dataReaderMain["id"], Convert.ToInt32((short)dataReaderMain["programlinetype"]), Convert.ToInt32((short)dataReaderMain["stepnumber"]), Convert.ToInt32((short)dataReaderMain["scaleid"]),
                                    Convert.ToInt32((short)dataReaderMain["digitalagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["analogagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["fk_programprocess_number"]),
                                     Convert.ToInt32((short)dataReaderMain["isactive"]), (int)dataReaderMain["smallint1"], (int)dataReaderMain["smallint2"], (int)dataReaderMain["smallint3"], (int)dataReaderMain["smallint4"],
                                                                                         (int)dataReaderMain["smallint5"], (int)dataReaderMain["smallint6"], (int)dataReaderMain["smallint7"]);
                }

                dataReaderMain.Close();
                fbTransaction.Commit();

            }

            catch (Exception ex)
            {

                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (fbTransaction != null)
                    fbTransaction.Dispose();
                DataAccessLogicComponents.Connection.Instance.closeConnection();
                DataAccessLogicComponents.Connection.Instance.openConnection();
                // Rethrows after the reset, so callers must handle the exception themselves.
                throw ex;
            }

            finally
            {
                if (fbcommand != null)
                    fbcommand.Dispose();
            }

            return programlineObject;

        }
        #endregion

        #region DF_RunEmpty
        /// <summary>
        /// Loads run-empty rows whose isactive is 0 into a Hashtable keyed by Id, each built from
        /// the eight common columns plus smallint1 to smallint3.
        /// </summary>
        public Hashtable loadAllDFRunEmpty()
        {
            Lanrarex.Ixvario.PDBServer.BusinessEntities.DF_RunEmpty programlineObject = null;
            FbTransaction fbTransaction = null;
            FbCommand fbcommand = new FbCommand();
            Hashtable ht = new Hashtable();
            FbConnection myConnection = DataAccessLogicComponents.Connection.Instance.MyConnection;
            // The type filter comes from ProgramLineType.dosingfunction_runempty converted to its
            // integer value.
            string sqlStatement = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.dosingfunction_runempty);
            try
            {
                //open a transaction for the current session and associate it with command object
                fbTransaction = myConnection.BeginTransaction();
                DataAccessLogicComponents.Connection.incrementTransactionCount();
                fbcommand = new FirebirdSql.Data.FirebirdClient.FbCommand(sqlStatement, myConnection, fbTransaction);


                FbDataReader dataReaderMain = fbcommand.ExecuteReader();
                while (dataReaderMain.Read())
                {
                    // Keeps only rows with isactive equal to 0, the same rule as the other bulk
                    // loaders.
                    if (Convert.ToInt32((short)dataReaderMain["isactive"]) == 0)
                    {
                        // Eleven constructor arguments. smallint4 and above are not read for this
                        // entity.
                        programlineObject = new DF_RunEmpty((int)dataReaderMain["id"], Convert.ToInt32((short)dataReaderMain["programlinetype"]), Convert.ToInt32((short)dataReaderMain["stepnumber"]), Convert.ToInt32((short)dataReaderMain["scaleid"]),
                                        Convert.ToInt32((short)dataReaderMain["digitalagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["analogagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["fk_programprocess_number"]),
                                         Convert.ToInt32((short)dataReaderMain["isactive"]), (int)dataReaderMain["smallint1"], (int)dataReaderMain["smallint2"], (int)dataReaderMain["smallint3"]);
                        // Hashtable.Add rejects a repeated key with ArgumentException, which ends
                        // the load through the catch block.
                        ht.Add(programlineObject.Id, programlineObject);
                    }
                }

                dataReaderMain.Close();
                fbTransaction.Commit();

            }

            catch (Exception ex)
            {

                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (fbTransaction != null)
                    fbTransaction.Dispose();
                DataAccessLogicComponents.Connection.Instance.closeConnection();
                DataAccessLogicComponents.Connection.Instance.openConnection();
                throw ex;
            }

            finally
            {
                if (fbcommand != null)
                    fbcommand.Dispose();
            }

            // The table is empty, not null, when no run-empty row passes the isactive test.
            return ht;

        }



        /// <summary>
        /// Fetches one programline row by id and builds a DF_RunEmpty from its eight common columns
        /// and smallint1 to smallint3, returning null if the id is absent. The row's type is not
        /// checked.
        /// </summary>
        public DF_RunEmpty loadSingleDFRunEmpty(int id)
        {
            Lanrarex.Ixvario.PDBServer.BusinessEntities.DF_RunEmpty programlineObject = null;
            FbTransaction fbTransaction = null;
            FbCommand fbcommand = new FbCommand();
            FbConnection myConnection = DataAccessLogicComponents.Connection.Instance.MyConnection;
            string sqlStatement = "SELECT * FROM programline WHERE id = @id";
            try
            {
                //open a transaction for the current session and associate it with command object
                fbTransaction = myConnection.BeginTransaction();
                DataAccessLogicComponents.Connection.incrementTransactionCount();
                fbcommand = new FirebirdSql.Data.FirebirdClient.FbCommand(sqlStatement, myConnection, fbTransaction);
                fbcommand.Parameters.AddWithValue("@id", id);
                FbDataReader dataReaderMain = fbcommand.ExecuteReader();
                // Should a second row match, its object would replace the first, so the last row
                // read is the one returned.
                while (dataReaderMain.Read()) //only one time
                {
                    // Uses the same eleven-argument mapping as the bulk run-empty load.
                    programlineObject = new DF_RunEmpty((int)dataReaderMain["id"], Convert.ToInt32((short)dataReaderMain["programlinetype"]), Convert.ToInt32((short)dataReaderMain["stepnumber"]), Convert.ToInt32((short)dataReaderMain["scaleid"]),
                                    Convert.ToInt32((short)dataReaderMain["digitalagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["analogagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["fk_programprocess_number"]),
                                     Convert.ToInt32((short)dataReaderMain["isactive"]), (int)dataReaderMain["smallint1"], (int)dataReaderMain["smallint2"], (int)dataReaderMain["smallint3"]);
                }

                dataReaderMain.Close();
                fbTransaction.Commit();

            }

            catch (Exception ex)
            {

                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (fbTransaction != null)
                    fbTransaction.Dispose();
                DataAccessLogicComponents.Connection.Instance.closeConnection();
                DataAccessLogicComponents.Connection.Instance.openConnection();
                throw ex;
            }

            finally
            {
                if (fbcommand != null)
                    fbcommand.Dispose();
            }

            return programlineObject;

        }
        #endregion

        #region Residue Free Intake
        /// <summary>
        /// Loads residue-free-intake rows whose isactive is 0 into a Hashtable keyed by Id. This
        /// entity takes the widest row of any loader here, with 30 constructor arguments.
        /// </summary>
        public Hashtable loadAllResidueFreeIntake()
        {
            Lanrarex.Ixvario.PDBServer.BusinessEntities.ResidueFreeIntake programlineObject = null;
            FbTransaction fbTransaction = null;
            FbCommand fbcommand = new FbCommand();
            Hashtable ht = new Hashtable();
            FbConnection myConnection = DataAccessLogicComponents.Connection.Instance.MyConnection;
            // The integer of ProgramLineType.dosingfunction_ResidueFreeIntake is the type filter.
            string sqlStatement = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.dosingfunction_ResidueFreeIntake);
            try
            {
                //open a transaction for the current session and associate it with command object
                fbTransaction = myConnection.BeginTransaction();
                DataAccessLogicComponents.Connection.incrementTransactionCount();
                fbcommand = new FirebirdSql.Data.FirebirdClient.FbCommand(sqlStatement, myConnection, fbTransaction);


                FbDataReader dataReaderMain = fbcommand.ExecuteReader();
                while (dataReaderMain.Read())
                {
                    // Rows with a nonzero isactive are skipped before any of the 30 columns is
                    // read.
                    if (Convert.ToInt32((short)dataReaderMain["isactive"]) == 0)
                    {
                        programlineObject = new ResidueFreeIntake((int)dataReaderMain["id"], Convert.ToInt32((short)dataReaderMain["programlinetype"]), Convert.ToInt32((short)dataReaderMain["stepnumber"]), Convert.ToInt32((short)dataReaderMain["scaleid"]),
                                        Convert.ToInt32((short)dataReaderMain["digitalagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["analogagitatorspeed"]), Convert.ToInt32((short)dataReaderMain["fk_programprocess_number"]),
                                        Convert.ToInt32((short)dataReaderMain["isactive"]), (int)dataReaderMain["smallint1"], (int)dataReaderMain["smallint2"], (int)dataReaderMain["smallint3"], (int)dataReaderMain["smallint4"],
                                                                                            (int)dataReaderMain["smallint5"], (int)dataReaderMain["smallint6"], (int)dataReaderMain["smallint7"], (int)dataReaderMain["smallint8"], Convert.ToDouble((decimal)dataReaderMain["decimal1"]),
                                                                                             (int)dataReaderMain["smallint9"], (int)dataReaderMain["smallint10"], (int)dataReaderMain["smallint11"], (int)dataReaderMain["smallint12"],
                                                                                            (int)dataReaderMain["smallint13"], (int)dataReaderMain["smallint14"], (int)dataReaderMain["smallint15"], (int)dataReaderMain["smallint16"], (int)dataReaderMain["smallint17"], (int)dataReaderMain["smallint18"],
                                                                                               Convert.ToDouble((decimal)dataReaderMain["decimal2"]), (int)dataReaderMain["smallint19"], Convert.ToBoolean((int)dataReaderMain["smallint20"])
                                                                                            );

                        // A duplicate Id throws ArgumentException here and sends the whole load
                        // down the catch path.
                        ht.Add(programlineObject.Id, programlineObject);
                    }
                }

                dataReaderMain.Close();
                // Commits only after every row has been converted, so a cast failure on any of the
                // 30 columns skips the commit.
                fbTransaction.Commit();

            }

            catch (Exception ex)
            {

                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (fbTransaction != null)
                    fbTransaction.Dispose();
                DataAccessLogicComponents.Connection.Instance.closeConnection();
                DataAccessLogicComponents.Connection.Instance.openConnection();
                // The caller gets the exception and no table, after the shared connection has been
                // reopened.
                throw ex;
            }

            finally
            {
                if (fbcommand != null)
                    fbcommand.Dispose();
            }

            // Holds only the residue-free-intake rows whose isactive was 0, and is empty when none
            // matched.
            return ht;

        }
        #endregion

    }
}

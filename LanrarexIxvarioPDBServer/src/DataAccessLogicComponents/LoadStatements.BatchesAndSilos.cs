/*
 * Reads batches, the component rows that make up each batch, temporary component rows, silos and
 * scale components from a Firebird database into business entity objects. Every method uses the
 * connection shared through the Connection singleton, opens a transaction on it, bumps the global
 * transaction counter, runs SELECT statements, builds one entity per row by casting each column,
 * closes the reader and commits. On any exception a method logs it, disposes the transaction,
 * closes and reopens the shared connection and rethrows, so the caller still sees the failure.
 * List loaders return a Hashtable, empty when no rows match; single loaders return null when
 * nothing matches.
 */
using System;
using System.Collections;
using System.Data.Common;

using FirebirdSql.Data.FirebirdClient;

using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public partial class LoadStatements
    {
        /// <summary>
        /// Returns every row of the batch table as Batch objects in a Hashtable keyed by the text
        /// "batchNo,remotePcId". With zero rows the result is an empty table, not null.
        /// </summary>
        public Hashtable loadAllBatches()
        {
            Batch batch = null;

            FbTransaction transaction = null;
            FbCommand cmd = new FbCommand();

            Hashtable result = new Hashtable();

            // This is the one connection held by the Connection singleton, not a new one, so the
            // catch block below that closes and reopens it also affects every other user of
            // Connection.Instance.MyConnection.
            FbConnection conn = Connection.Instance.MyConnection;

            string selectStatement = "SELECT * FROM batch";

            try
            {
                // The transaction must exist before the command is built, because the command is
                // bound to it and the commit below ends it.
                transaction = conn.BeginTransaction();
                // The shared counter is incremented once per transaction started here; nothing in
                // these methods decrements it.
                Connection.incrementTransactionCount();

                cmd = new FbCommand(selectStatement, conn, transaction);

                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    // Each cast must match the type the provider returns for its column, or an
                    // InvalidCastException goes to the catch block; a NULL in any cast column
                    // fails the same way. deliverydate is read as a double and Convert.ToInt64
                    // rounds it to the nearest whole number, with halves going to the even
                    // neighbour, so 2.5 becomes 2 and 3.5 becomes 4. Decimal columns become
                    // doubles, which can drop digits beyond double precision. PreviousBatchNo goes
                    // through Convert.ToInt32, which accepts any numeric column type instead of
                    // needing an exact int.
                    batch = new Batch((int)reader["batchno"], Convert.ToInt64((double)reader["deliverydate"]),
                        (string)reader["suppliername"], (string)reader["supplierbatchno"],
                        Convert.ToDouble((Decimal)reader["price"]), Convert.ToDouble((decimal)reader["amount"]),
                        (int)reader["scaleid"], (int)reader["siloid"], Convert.ToDouble((Decimal)reader["ana_v_1"]),
                        Convert.ToDouble((Decimal)reader["ana_v_2"]), Convert.ToDouble((Decimal)reader["ana_v_3"]),
                        Convert.ToDouble((Decimal)reader["ana_v_4"]), Convert.ToDouble((Decimal)reader["ana_v_5"]),
                        Convert.ToDouble((Decimal)reader["ana_v_6"]), Convert.ToDouble((Decimal)reader["ana_v_7"]),
                        Convert.ToDouble((Decimal)reader["ana_v_8"]), Convert.ToDouble((Decimal)reader["ana_v_9"]),
                        Convert.ToDouble((Decimal)reader["ana_v_10"]), Convert.ToDouble((Decimal)reader["ana_v_11"]),
                        Convert.ToDouble((Decimal)reader["ana_v_12"]), (int)reader["actualfermpercent"],
                        (int)reader["fk_ifmix_id"], (int)reader["ifmixid1"], (int)reader["ifmixid2"],
                        (int)reader["remotepcid"], (int)reader["remotecomponentid"], (int)reader["activeonsilo"],
                        (int)reader["percentmix1"], (int)reader["percentmix2"],
                        Convert.ToInt32(reader["PreviousBatchNo"])
                    );

                    // Batch numbers repeat across remote PCs, so the key joins both values: batch
                    // 17 from PC 3 gets the key "17,3" and batch 17 from PC 4 gets "17,4", and
                    // both are kept.
                    string key = batch.BatchNo + "," + batch.RemotePcId;
                    // Hashtable.Add throws ArgumentException if two rows give the same key, which
                    // sends the whole load into the catch block and returns no batches at all.
                    result.Add(key, batch);
                }
                // The reader is closed before the commit so the transaction ends with no open
                // cursor on it.
                reader.Close();

                transaction.Commit();
            }
            catch (Exception ex)
            {
                // The second argument is true on every error path in this file and false only for
                // the informational lines logged after a successful single load.
                LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                // Closing and reopening gives the next caller a new connection with no
                // half-finished transaction left on it.
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                // The exception is rethrown after the reconnect, so the caller still sees the
                // failure even though the connection has been reset.
                throw ex;
            }
            finally
            {
                // The finally block runs on both the success path and the error path, so the
                // command is disposed even when the exception is rethrown.
                if (cmd != null) cmd.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Loads the one batch identified by both its batch number and the remote PC that created
        /// it, or returns null when no row matches.
        /// </summary>
        public Batch loadSingleBatch(int batchNo, int pcId)
        {
            Batch result = null;

            FbTransaction transaction = null;
            FbCommand cmd = new FbCommand();

            FbConnection conn = Connection.Instance.MyConnection;

            string selectStatement = "SELECT * FROM batch WHERE batchno = @batchNo AND remotepcid = @pcId";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();

                cmd = new FbCommand(selectStatement, conn, transaction);
                // Values are bound as parameters rather than joined into the SQL text, so the
                // provider handles their types and quoting.
                cmd.Parameters.AddWithValue("@batchNo", batchNo);
                cmd.Parameters.AddWithValue("@pcId", pcId);

                FbDataReader reader = cmd.ExecuteReader();

                // If several rows matched, each one overwrites result and the last row read is
                // returned; if none matched, result stays null.
                while (reader.Read())
                {
                    result = new Batch((int)reader["batchno"], Convert.ToInt64((double)reader["deliverydate"]),
                        (string)reader["suppliername"], (string)reader["supplierbatchno"],
                        Convert.ToDouble((Decimal)reader["price"]), Convert.ToDouble((decimal)reader["amount"]),
                        (int)reader["scaleid"], (int)reader["siloid"],
                        Convert.ToDouble((Decimal)reader["ana_v_1"]),
                        Convert.ToDouble((Decimal)reader["ana_v_2"]), Convert.ToDouble((Decimal)reader["ana_v_3"]),
                        Convert.ToDouble((Decimal)reader["ana_v_4"]), Convert.ToDouble((Decimal)reader["ana_v_5"]),
                        Convert.ToDouble((Decimal)reader["ana_v_6"]), Convert.ToDouble((Decimal)reader["ana_v_7"]),
                        Convert.ToDouble((Decimal)reader["ana_v_8"]), Convert.ToDouble((Decimal)reader["ana_v_9"]),
                        Convert.ToDouble((Decimal)reader["ana_v_10"]), Convert.ToDouble((Decimal)reader["ana_v_11"]),
                        Convert.ToDouble((Decimal)reader["ana_v_12"]), (int)reader["actualfermpercent"],
                        (int)reader["fk_ifmix_id"], (int)reader["ifmixid1"], (int)reader["ifmixid2"],
                        (int)reader["remotepcid"], (int)reader["remotecomponentid"], (int)reader["activeonsilo"],
                        (int)reader["percentmix1"], (int)reader["percentmix2"],
                        Convert.ToInt32(reader["PreviousBatchNo"]));
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.Message + " " + ex.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Like loadSingleBatch, but in the same transaction it also reads the batch's component
        /// rows and stores them in the batch's BatchConsistOfHT table keyed by their id.
        /// </summary>
        public Batch loadSingleBatchWithBatchConsistOfs(int batchNo, int pcId)
        {
            Batch result = null;

            FbTransaction transaction = null;
            FbCommand cmd = new FbCommand();

            FbConnection conn = Connection.Instance.MyConnection;

            string selectStatement = "SELECT * FROM batch WHERE batchno = @batchNo AND remotepcid = @pcId";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();

                cmd = new FbCommand(selectStatement, conn, transaction);
                cmd.Parameters.AddWithValue("@batchNo", batchNo);
                cmd.Parameters.AddWithValue("@pcId", pcId);

                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    result = new Batch((int)reader["batchno"], Convert.ToInt64((double)reader["deliverydate"]),
                        (string)reader["suppliername"], (string)reader["supplierbatchno"],
                        Convert.ToDouble((Decimal)reader["price"]), Convert.ToDouble((decimal)reader["amount"]),
                        (int)reader["scaleid"], (int)reader["siloid"],
                        Convert.ToDouble((Decimal)reader["ana_v_1"]),
                        Convert.ToDouble((Decimal)reader["ana_v_2"]), Convert.ToDouble((Decimal)reader["ana_v_3"]),
                        Convert.ToDouble((Decimal)reader["ana_v_4"]), Convert.ToDouble((Decimal)reader["ana_v_5"]),
                        Convert.ToDouble((Decimal)reader["ana_v_6"]), Convert.ToDouble((Decimal)reader["ana_v_7"]),
                        Convert.ToDouble((Decimal)reader["ana_v_8"]), Convert.ToDouble((Decimal)reader["ana_v_9"]),
                        Convert.ToDouble((Decimal)reader["ana_v_10"]), Convert.ToDouble((Decimal)reader["ana_v_11"]),
                        Convert.ToDouble((Decimal)reader["ana_v_12"]), (int)reader["actualfermpercent"],
                        (int)reader["fk_ifmix_id"], (int)reader["ifmixid1"], (int)reader["ifmixid2"],
                        (int)reader["remotepcid"], (int)reader["remotecomponentid"], (int)reader["activeonsilo"],
                        (int)reader["percentmix1"], (int)reader["percentmix2"],
                        Convert.ToInt32(reader["PreviousBatchNo"]));
                }
                // The first reader is closed before the second command is executed on the same
                // connection and transaction.
                reader.Close();

                // Component rows are selected by batch number only; their remotepcid column is not
                // compared with pcId in this query.
                selectStatement = "SELECT * FROM batchconsistOf WHERE fk_batch_id = @batchNo";

                // The counter is bumped again for the second command even though it runs inside
                // the transaction already counted above.
                Connection.incrementTransactionCount();
                cmd = new FbCommand(selectStatement, conn, transaction);
                cmd.Parameters.AddWithValue("@batchNo", batchNo);

                reader = cmd.ExecuteReader();

                BatchConsistOf batchConsistOf = null;

                while (reader.Read())
                {
                    batchConsistOf = new  BatchConsistOf(Convert.ToInt64((double)reader["id"]),
                         Convert.ToDouble((Decimal)reader["componentamount"]),
                         (int)reader["fk_component_id"],
                         (int)reader["fk_batch_id"],
                         (int)reader["fk_componentbatch_id"],
                         Convert.ToDouble((Decimal)reader["calculatedamount"]),
                         (int)reader["remotepcid"],
                         (int)reader["showongui"]);

                    // When no batch row was found, result is null and the component rows are read
                    // but dropped. A repeated id makes Add throw, which sends the load to the
                    // catch block.
                    if (result != null) result.BatchConsistOfHT.Add(batchConsistOf.Id, batchConsistOf);
                }
                reader.Close();

                // A single commit covers both queries, so the batch and its components are read
                // within one transaction.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.Message + " " + ex.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Returns every row of batchconsistof as BatchConsistOf objects keyed by their id. An
        /// empty table gives an empty Hashtable.
        /// </summary>
        public Hashtable loadAllBatchConsistOfs()
        {
            BatchConsistOf batchConsistOf = null;

            FbTransaction transaction = null;
            FbCommand cmd = new FbCommand();

            Hashtable result = new Hashtable();

            FbConnection conn = Connection.Instance.MyConnection;

            string selectStatement = "SELECT * FROM batchconsistof";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();

                cmd = new FbCommand(selectStatement, conn, transaction);

                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    // id is stored as a double and rounded to a long with Convert.ToInt64, so a
                    // stored 12.0 becomes 12 and 12.5 becomes 12 under round-half-to-even.
                    batchConsistOf = new  BatchConsistOf(Convert.ToInt64((double)reader["id"]),
                         Convert.ToDouble((Decimal)reader["componentamount"]),
                         (int)reader["fk_component_id"],
                         (int)reader["fk_batch_id"],
                         (int)reader["fk_componentbatch_id"],
                         Convert.ToDouble((Decimal)reader["calculatedamount"]),
                         (int)reader["remotepcid"],
                         (int)reader["showongui"]);

                    // The key is a boxed long, so a lookup must also use a long: a boxed int with
                    // the same value does not compare equal in a Hashtable and finds nothing.
                    result.Add(batchConsistOf.Id, batchConsistOf);
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Loads one component row by id, or returns null when no row has that id; if several
        /// match, the last one read wins.
        /// </summary>
        public BatchConsistOf loadSingleBatchConsistOf(long id)
        {
            BatchConsistOf result = null;

            FbTransaction transaction = null;
            FbCommand cmd = new FbCommand();

            FbConnection conn = Connection.Instance.MyConnection;

            string selectStatement = "SELECT * FROM batchconsistof WHERE id = @id";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();

                cmd = new FbCommand(selectStatement, conn, transaction);
                // The long id is passed as is, and the provider compares it with the id column.
                cmd.Parameters.AddWithValue("@id", id);

                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    result = new  BatchConsistOf(Convert.ToInt64((double)reader["id"]),
                         Convert.ToDouble((Decimal)reader["componentamount"]),
                         (int)reader["fk_component_id"],
                         (int)reader["fk_batch_id"],
                         (int)reader["fk_componentbatch_id"],
                         Convert.ToDouble((Decimal)reader["calculatedamount"]),
                         (int)reader["remotepcid"],
                         (int)reader["showongui"]);
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
            }

            // The remote PC id is written to the log only after a successful commit and only when
            // a row was found, using the informational flag rather than the error flag.
            if (result != null)
                LogToFile.Instance.logALineToFile("LoadStatements : loadSingleBatchConsistOf : batchConsistOf : REMOTE PCID : " + result.RemotePcId, false);
            return result;
        }

        /// <summary>
        /// Same mapping and keying as loadAllBatchConsistOfs, but reads the tempbatchconsistof
        /// table, whose rows are built as the same BatchConsistOf type.
        /// </summary>
        public Hashtable loadAllTempBatchConsistOfs()
        {
            BatchConsistOf batchConsistOf = null;

            FbTransaction transaction = null;
            FbCommand cmd = new FbCommand();

            Hashtable result = new Hashtable();

            FbConnection conn = Connection.Instance.MyConnection;

            string selectStatement = "SELECT * FROM tempbatchconsistof";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();

                cmd = new FbCommand(selectStatement, conn, transaction);

                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    batchConsistOf = new  BatchConsistOf(Convert.ToInt64((double)reader["id"]),
                         Convert.ToDouble((Decimal)reader["componentamount"]),
                         (int)reader["fk_component_id"],
                         (int)reader["fk_batch_id"],
                         (int)reader["fk_componentbatch_id"],
                         Convert.ToDouble((Decimal)reader["calculatedamount"]),
                         (int)reader["remotepcid"],
                         (int)reader["showongui"]);

                    // Keys are boxed longs here too, and a repeated id makes Add throw, which
                    // aborts the whole load through the catch block.
                    result.Add(batchConsistOf.Id, batchConsistOf);
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Loads one row of tempbatchconsistof by id, or returns null when none matches, using the
        /// same mapping as loadSingleBatchConsistOf.
        /// </summary>
        public BatchConsistOf loadSingleTempBatchConsistOf(long id)
        {
            BatchConsistOf result = null;

            FbTransaction transaction = null;
            FbCommand cmd = new FbCommand();

            FbConnection conn = Connection.Instance.MyConnection;

            string selectStatement = "SELECT * FROM tempbatchconsistof WHERE id = @id";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();

                cmd = new FbCommand(selectStatement, conn, transaction);
                cmd.Parameters.AddWithValue("@id", id);

                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    result = new  BatchConsistOf(Convert.ToInt64((double)reader["id"]),
                         Convert.ToDouble((Decimal)reader["componentamount"]),
                         (int)reader["fk_component_id"],
                         (int)reader["fk_batch_id"],
                         (int)reader["fk_componentbatch_id"],
                         Convert.ToDouble((Decimal)reader["calculatedamount"]),
                         (int)reader["remotepcid"],
                         (int)reader["showongui"]);
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
            }

            // The logged text is the same as the one written by loadSingleBatchConsistOf.
            if (result != null)
                LogToFile.Instance.logALineToFile("LoadStatements : loadSingleBatchConsistOf : batchConsistOf : REMOTE PCID : " + result.RemotePcId, false);
            return result;
        }

        /// <summary>
        /// Returns silos with an id below 100 as Silo objects keyed by their int id.
        /// </summary>
        public Hashtable loadAllSilos()
        {
            Silo silo = null;

            FbTransaction transaction = null;
            FbCommand cmd = new FbCommand();

            Hashtable result = new Hashtable();

            FbConnection conn = Connection.Instance.MyConnection;

            // Silos with an id of 100 or more are left out here, though loadSingleSilo still
            // returns them when asked by id.
            string selectStatement = "SELECT * FROM silo where id < 100";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();

                cmd = new FbCommand(selectStatement, conn, transaction);

                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    silo = new Silo((int)reader["id"], (string)reader["name"],
                        Convert.ToDouble((decimal)reader["alarmlimit"]),
                        Convert.ToDouble((decimal)reader["maxlimit"]),
                        (double)reader["actualcontentkg"],
                        (double)reader["totalconsumption"],
                        (int)reader["pcid"], (int)reader["scaleid"],
                        Convert.ToDouble((double)reader["dailyuseofcomponent"]),
                        Convert.ToDouble((double)reader["usesincelastmidnightcalculation"]),
                        (int)reader["intakeatpcid"], (int)reader["intakeatscaleid"], (int)reader["mixsiloid"]);

                    // The key is a boxed int, so callers must look up silos with an int key; a
                    // long of the same value does not match.
                    result.Add(silo.Id, silo);
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Loads one silo by id with no range limit, or returns null when none matches; if several
        /// rows match, the last one read wins.
        /// </summary>
        public Silo loadSingleSilo(int id)
        {
            Silo result = null;

            FbTransaction transaction = null;
            FbCommand cmd = new FbCommand();

            FbConnection conn = Connection.Instance.MyConnection;

            string selectStatement = "SELECT * FROM silo WHERE id = @id";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();

                cmd = new FbCommand(selectStatement, conn, transaction);
                // The id is bound as a parameter, so values outside the range used by loadAllSilos
                // are accepted here.
                cmd.Parameters.AddWithValue("@id", id);

                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    result = new Silo((int)reader["id"], (string)reader["name"],
                        Convert.ToDouble((decimal)reader["alarmlimit"]),
                        Convert.ToDouble((decimal)reader["maxlimit"]),
                        (double)reader["actualcontentkg"],
                        (double)reader["totalconsumption"],
                        (int)reader["pcid"], (int)reader["scaleid"],
                        Convert.ToDouble((double)reader["dailyuseofcomponent"]),
                        Convert.ToDouble((double)reader["usesincelastmidnightcalculation"]),
                        (int)reader["intakeatpcid"], (int)reader["intakeatscaleid"], (int)reader["mixsiloid"]);
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Returns every row of scalecomponents as ScaleComponents objects keyed by their int id.
        /// </summary>
        public Hashtable loadAllScaleComponents()
        {
            ScaleComponents scaleComponent = null;

            FbTransaction transaction = null;
            FbCommand cmd = new FbCommand();

            Hashtable result = new Hashtable();

            FbConnection conn = Connection.Instance.MyConnection;

            string selectStatement = "SELECT * FROM scalecomponents";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();

                cmd = new FbCommand(selectStatement, conn, transaction);

                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    // description is cast to int, so that column must come back as an integer type
                    // or the cast throws and the load fails through the catch block.
                    scaleComponent = new  ScaleComponents((int)reader["id"],
                        (int)reader["description"], (int)reader["iotype"],
                        (int)reader["logicio_id"], (int)reader["scale_id"]);

                    // A repeated id makes Hashtable.Add throw, so the table returned to the caller
                    // has at most one entry per id.
                    result.Add(scaleComponent.Id, scaleComponent);
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
            }
            return result;
        }

    }
}

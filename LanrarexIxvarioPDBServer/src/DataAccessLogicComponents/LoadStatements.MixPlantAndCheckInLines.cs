/*
 * Reads rows of the Firebird programline table into typed program-line objects. Each method
 * follows the same sequence on the single connection held by Connection.Instance: begin a
 * transaction, bump the static transaction counter, run one SELECT, pass each row's columns to the
 * entity's constructor, close the reader and commit. The load-all methods select by
 * programlinetype, keep only rows whose isactive column is 0, and collect them in a Hashtable
 * keyed by the entity's Id; the single-row methods select by id. On any failure the stack trace is
 * logged, the shared connection is closed and reopened, and the exception is rethrown, so a caller
 * gets either a complete result or an exception. The fixed columns are unboxed as Int16 and
 * widened, while the smallintN columns are unboxed as int and feed different constructor
 * parameters for each entity type.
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
        #region ProgramLine Handled Managment

        #region MP_TransferMix

        /// <summary>
        /// Reads one programline row by id into an MP_TransferMix. Neither isactive nor
        /// programlinetype is checked here, so a row of any type with that id is mapped as a
        /// transfer mix. If several rows matched, the loop would keep the last one.
        /// </summary>
        public MP_TransferMix loadSingleMPTransferMix(int id)
        {
            MP_TransferMix retMPTransferMix = null;
            FbTransaction trans = null;
            // The empty command made here is replaced once the transaction exists. The finally
            // block disposes whichever command cmd holds, so this placeholder is the one disposed
            // when BeginTransaction throws.
            FbCommand cmd = new FbCommand();
            // conn is the one connection shared through Connection.Instance, so every loader here
            // runs its transaction on it in turn. The catch blocks close and reopen this same
            // object.
            FbConnection conn = Connection.Instance.MyConnection;

            // The int id is concatenated as decimal text, so id 42 gives "SELECT * FROM
            // programline WHERE id = 42".
            string command = "SELECT * FROM programline WHERE id = " + id;

            try
            {
                trans = conn.BeginTransaction();
                // The counter is raised straight after BeginTransaction succeeds, so it also rises
                // for transactions whose query later fails.
                Connection.incrementTransactionCount();
                cmd = new FbCommand(command, conn, trans);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // Each Int16 cast unboxes the reader value and needs that column to come back
                    // as exactly a 16-bit integer, while the smallintN columns must come back as
                    // exactly int. A type mismatch or a DBNull in any of them throws
                    // InvalidCastException, which lands in the catch block. smallint5 becomes a
                    // bool through Convert.ToBoolean: 0 gives false and any other value, say 2,
                    // gives true.
                    retMPTransferMix = new MP_TransferMix((int)reader["id"], Convert.ToInt32((Int16)reader["programlinetype"]), Convert.ToInt32((Int16)reader["stepnumber"]), Convert.ToInt32((Int16)reader["scaleid"]), Convert.ToInt32((Int16)reader["digitalagitatorspeed"]), Convert.ToInt32((Int16)reader["analogagitatorspeed"]), Convert.ToInt32((Int16)reader["fk_programprocess_number"]), Convert.ToInt32((Int16)reader["isactive"]), (int)reader["smallint1"], (int)reader["smallint2"], (int)reader["smallint3"], (int)reader["smallint4"], Convert.ToBoolean((int)reader["smallint5"]));
                }
                // The reader is closed before Commit so its result set is released while the
                // transaction that produced it is still open.
                reader.Close();
                trans.Commit();
            }
            catch (Exception e)
            {
                // Only the stack trace is logged, not the message. The transaction is disposed
                // without a rollback, the shared connection is closed and reopened so the next
                // caller starts clean, and the exception is rethrown. trans is still null if
                // BeginTransaction itself threw, and then there is nothing to dispose.
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null) trans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                // throw e restarts the exception's stack trace at this line, so the trace logged
                // above is the only record of where the failure began.
                throw e;
            }
            finally
            {
                // cmd is never null here because it starts as a new FbCommand. This therefore
                // disposes either that placeholder or the query command.
                if (cmd != null)
                    cmd.Dispose();
            }

            // Null when no row has this id.
            return retMPTransferMix;
        }

        #endregion MP_TransferMix

        #region MP_MixIntake

        /// <summary>
        /// Returns MP_MixIntake objects keyed by Id, built from rows whose programlinetype is
        /// MP_MIXINTAKE and whose isactive is 0. The type filter runs in SQL and the isactive
        /// filter runs in code. An empty table, not null, comes back when nothing qualifies.
        /// </summary>
        public Hashtable loadAllMPMixIntake()
        {
            MP_MixIntake retMPMixIntake = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();

            Hashtable retMPMixIntakeColl = new Hashtable();
            FbConnection conn = Connection.Instance.MyConnection;

            // Convert.ToInt32 turns the enum member into its underlying integer, which is what the
            // programlinetype column is compared with. For example, a member whose value is 7
            // gives "WHERE programlinetype = 7".
            string command = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.MP_MIXINTAKE);

            try
            {
                trans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(command, conn, trans);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // Rows with any nonzero isactive are still read from the database but are
                    // skipped here, so they never reach the returned table.
                    if (Convert.ToInt32((Int16)reader["isactive"]) == 0)
                    {
                        // smallint1 is cast straight to PREPARATIONTYPE. The cast does not check
                        // that the number names a member, so an unknown value still yields an
                        // object holding that raw number.
                        retMPMixIntake = new MP_MixIntake((int)reader["id"], Convert.ToInt32((Int16)reader["programlinetype"]), Convert.ToInt32((Int16)reader["stepnumber"]), Convert.ToInt32((Int16)reader["scaleid"]), Convert.ToInt32((Int16)reader["digitalagitatorspeed"]), Convert.ToInt32((Int16)reader["analogagitatorspeed"]), Convert.ToInt32((Int16)reader["fk_programprocess_number"]), Convert.ToInt32((Int16)reader["isactive"]), (PREPARATIONTYPE)(int)reader["smallint1"], (int)reader["smallint2"], (int)reader["smallint3"]);
                        // Hashtable.Add throws ArgumentException when the key is already present.
                        // Two rows yielding the same Id therefore end in the catch block, and the
                        // caller gets the exception instead of a table.
                        retMPMixIntakeColl.Add(retMPMixIntake.Id, retMPMixIntake);
                    }
                }
                reader.Close();
                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null) trans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

            return retMPMixIntakeColl;
        }

        /// <summary>
        /// Works like loadSingleMPTransferMix but maps into MP_MixIntake with the PREPARATIONTYPE
        /// cast. isactive and programlinetype are not checked, so any row with this id is returned,
        /// and the result is null only when the id is absent.
        /// </summary>
        public MP_MixIntake loadSingleMPMixIntake(int id)
        {
            MP_MixIntake retMPMixIntake = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();
            FbConnection conn = Connection.Instance.MyConnection;

            string command = "SELECT * FROM programline WHERE id = " + id;

            try
            {
                trans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(command, conn, trans);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // The arguments match those in loadAllMPMixIntake, so both methods build
                    // identical objects from the same row.
                    retMPMixIntake = new MP_MixIntake((int)reader["id"], Convert.ToInt32((Int16)reader["programlinetype"]), Convert.ToInt32((Int16)reader["stepnumber"]), Convert.ToInt32((Int16)reader["scaleid"]), Convert.ToInt32((Int16)reader["digitalagitatorspeed"]), Convert.ToInt32((Int16)reader["analogagitatorspeed"]), Convert.ToInt32((Int16)reader["fk_programprocess_number"]), Convert.ToInt32((Int16)reader["isactive"]), (PREPARATIONTYPE)(int)reader["smallint1"], (int)reader["smallint2"], (int)reader["smallint3"]);
                }
                reader.Close();
                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null) trans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

            return retMPMixIntake;
        }

        #endregion MP_MixIntake

        #region WaitForIn

        /// <summary>
        /// Returns WaitForIn objects keyed by Id for WAITFORIN rows whose isactive is 0. Of the
        /// smallintN columns, only smallint1 and smallint2 are passed to the constructor.
        /// </summary>
        public Hashtable loadAllWaitForIn()
        {
            WaitForIn retWaitForIn = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();

            Hashtable retWaitForInCollection = new Hashtable();
            FbConnection conn = Connection.Instance.MyConnection;

            string command = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.WAITFORIN);

            try
            {
                trans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(command, conn, trans);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    if (Convert.ToInt32((Int16)reader["isactive"]) == 0)
                    {
                        retWaitForIn = new WaitForIn((int)reader["id"], Convert.ToInt32((Int16)reader["programlinetype"]), Convert.ToInt32((Int16)reader["stepnumber"]), Convert.ToInt32((Int16)reader["scaleid"]), Convert.ToInt32((Int16)reader["digitalagitatorspeed"]), Convert.ToInt32((Int16)reader["analogagitatorspeed"]), Convert.ToInt32((Int16)reader["fk_programprocess_number"]), Convert.ToInt32((Int16)reader["isactive"]), (int)reader["smallint1"], (int)reader["smallint2"]);
                        retWaitForInCollection.Add(retWaitForIn.Id, retWaitForIn);
                    }
                }
                reader.Close();
                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null) trans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

            return retWaitForInCollection;
        }

        /// <summary>
        /// Unlike the transfer-mix and mix-intake single loaders, this one applies the isactive
        /// test. It returns null both when the id is absent and when the row exists with a nonzero
        /// isactive. programlinetype is not checked, so a row of another type with isactive 0 is
        /// still mapped as a CheckIn.
        /// </summary>
        public CheckIn loadSingleCheckIn(int id)
        {
            CheckIn retCheckIn = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();
            FbConnection conn = Connection.Instance.MyConnection;

            string command = "SELECT * FROM programline WHERE id = " + id;

            try
            {
                trans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(command, conn, trans);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // A row found by id but with an isactive other than 0 leaves retCheckIn null,
                    // the same result as a missing id, so callers cannot tell the two cases apart.
                    if (Convert.ToInt32((Int16)reader["isactive"]) == 0)
                    {
                        retCheckIn = new CheckIn((int)reader["id"], Convert.ToInt32((Int16)reader["programlinetype"]), Convert.ToInt32((Int16)reader["stepnumber"]), Convert.ToInt32((Int16)reader["scaleid"]), Convert.ToInt32((Int16)reader["digitalagitatorspeed"]), Convert.ToInt32((Int16)reader["analogagitatorspeed"]), Convert.ToInt32((Int16)reader["fk_programprocess_number"]), Convert.ToInt32((Int16)reader["isactive"]), (int)reader["smallint1"], (int)reader["smallint2"], (int)reader["smallint3"]);
                    }
                }
                reader.Close();
                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null) trans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

            return retCheckIn;
        }

        /// <summary>
        /// Mirrors loadSingleCheckIn, with the same isactive filter and the same null results, but
        /// maps only smallint1 and smallint2 into a WaitForIn.
        /// </summary>
        public WaitForIn loadSingleWaitForIn(int id)
        {
            WaitForIn retWaitForIn = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();
            FbConnection conn = Connection.Instance.MyConnection;

            string command = "SELECT * FROM programline WHERE id = " + id;

            try
            {
                trans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(command, conn, trans);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    if (Convert.ToInt32((Int16)reader["isactive"]) == 0)
                    {
                        retWaitForIn = new WaitForIn((int)reader["id"], Convert.ToInt32((Int16)reader["programlinetype"]), Convert.ToInt32((Int16)reader["stepnumber"]), Convert.ToInt32((Int16)reader["scaleid"]), Convert.ToInt32((Int16)reader["digitalagitatorspeed"]), Convert.ToInt32((Int16)reader["analogagitatorspeed"]), Convert.ToInt32((Int16)reader["fk_programprocess_number"]), Convert.ToInt32((Int16)reader["isactive"]), (int)reader["smallint1"], (int)reader["smallint2"]);
                    }
                }
                reader.Close();
                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null) trans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

            return retWaitForIn;
        }

        /// <summary>
        /// Selects WAITFORCHECKIN lines, not WAITFORIN, into CheckIn objects keyed by Id, again
        /// keeping only rows whose isactive is 0. CheckIn takes smallint1 through smallint3, one
        /// column more than WaitForIn.
        /// </summary>
        public Hashtable loadAllCheckIn()
        {
            CheckIn retCheckIn = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();

            Hashtable retCheckInCollectoin = new Hashtable();
            FbConnection conn = Connection.Instance.MyConnection;

            string command = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.WAITFORCHECKIN);

            try
            {
                trans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(command, conn, trans);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    if (Convert.ToInt32((Int16)reader["isactive"]) == 0)
                    {
                        retCheckIn = new CheckIn((int)reader["id"], Convert.ToInt32((Int16)reader["programlinetype"]), Convert.ToInt32((Int16)reader["stepnumber"]), Convert.ToInt32((Int16)reader["scaleid"]), Convert.ToInt32((Int16)reader["digitalagitatorspeed"]), Convert.ToInt32((Int16)reader["analogagitatorspeed"]), Convert.ToInt32((Int16)reader["fk_programprocess_number"]), Convert.ToInt32((Int16)reader["isactive"]), (int)reader["smallint1"], (int)reader["smallint2"], (int)reader["smallint3"]);
                        retCheckInCollectoin.Add(retCheckIn.Id, retCheckIn);
                    }
                }
                reader.Close();
                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null) trans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

            return retCheckInCollectoin;
        }

        #endregion WaitForIn

        #region DF_OrderMixture

        /// <summary>
        /// Returns DF_OrderMixture objects keyed by Id for DF_ORDERMIXTURE rows whose isactive is
        /// 0. All ten smallintN columns are read, the most of any loader here, so each one must be
        /// a non-null int in those rows.
        /// </summary>
        public Hashtable loadAllDFOrderMixture()
        {
            DF_OrderMixture retDF_OrderMixture = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();

            Hashtable retDFOrderMixtureCollection = new Hashtable();
            FbConnection conn = Connection.Instance.MyConnection;

            string command = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.DF_ORDERMIXTURE);

            try
            {
                trans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(command, conn, trans);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    if (Convert.ToInt32((Int16)reader["isactive"]) == 0)
                    {
                        // smallint7 and smallint8 are unboxed as int and widened to double with no
                        // scaling, so a stored 125 arrives as 125.0. Every int converts to double
                        // exactly, so nothing is rounded. The other eight smallintN values stay
                        // int.
                        retDF_OrderMixture = new DF_OrderMixture((int)reader["id"], Convert.ToInt32((Int16)reader["programlinetype"]), Convert.ToInt32((Int16)reader["stepnumber"]), Convert.ToInt32((Int16)reader["scaleid"]), Convert.ToInt32((Int16)reader["digitalagitatorspeed"]), Convert.ToInt32((Int16)reader["analogagitatorspeed"]), Convert.ToInt32((Int16)reader["fk_programprocess_number"]), Convert.ToInt32((Int16)reader["isactive"]), (int)reader["smallint1"], (int)reader["smallint2"], (int)reader["smallint3"], (int)reader["smallint4"], (int)reader["smallint5"], (int)reader["smallint6"], Convert.ToDouble((int)reader["smallint7"]), Convert.ToDouble((int)reader["smallint8"]), (int)reader["smallint9"], (int)reader["smallint10"]);
                        retDFOrderMixtureCollection.Add(retDF_OrderMixture.Id, retDF_OrderMixture);
                    }
                }
                reader.Close();
                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null) trans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

            return retDFOrderMixtureCollection;
        }

        /// <summary>
        /// Reads one row by id with the same ten-column mapping as loadAllDFOrderMixture. There is
        /// no isactive or programlinetype check, the result is null only when the id is absent, and
        /// the last row is kept if several match.
        /// </summary>
        public DF_OrderMixture loadSingleDFOrderMixture(int id)
        {
            DF_OrderMixture retDF_OrderMixture = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();
            FbConnection conn = Connection.Instance.MyConnection;

            string command = "SELECT * FROM programline WHERE id = " + id;

            try
            {
                trans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(command, conn, trans);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    retDF_OrderMixture = new DF_OrderMixture((int)reader["id"], Convert.ToInt32((Int16)reader["programlinetype"]), Convert.ToInt32((Int16)reader["stepnumber"]), Convert.ToInt32((Int16)reader["scaleid"]), Convert.ToInt32((Int16)reader["digitalagitatorspeed"]), Convert.ToInt32((Int16)reader["analogagitatorspeed"]), Convert.ToInt32((Int16)reader["fk_programprocess_number"]), Convert.ToInt32((Int16)reader["isactive"]), (int)reader["smallint1"], (int)reader["smallint2"], (int)reader["smallint3"], (int)reader["smallint4"], (int)reader["smallint5"], (int)reader["smallint6"], Convert.ToDouble((int)reader["smallint7"]), Convert.ToDouble((int)reader["smallint8"]), (int)reader["smallint9"], (int)reader["smallint10"]);
                }
                reader.Close();
                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null) trans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

            return retDF_OrderMixture;
        }

        #endregion DF_OrderMixture

        #region DF_CheckOrderQueue

        /// <summary>
        /// Returns DF_CheckOrderQueue objects keyed by Id for DF_CHECKORDERQUEUE rows whose
        /// isactive is 0. The constructor takes smallint1 through smallint7 as plain ints, so a
        /// DBNull or non-int value in any of them aborts the whole load through the catch block.
        /// </summary>
        public Hashtable loadAllDFCheckOrderQueue()
        {
            DF_CheckOrderQueue retDF_CheckOrderQueue = null;
            FbTransaction trans = null;
            FbCommand cmd = new FbCommand();

            Hashtable retDFCheckOrderQueueCollection = new Hashtable();
            FbConnection conn = Connection.Instance.MyConnection;

            // As in the other load-all methods, the enum member's integer value is the only thing
            // that separates these rows from other program-line types in the same table.
            string command = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.DF_CHECKORDERQUEUE);

            try
            {
                trans = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                cmd = new FbCommand(command, conn, trans);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    if (Convert.ToInt32((Int16)reader["isactive"]) == 0)
                    {
                        // The first eight arguments are in the same order as in every other loader
                        // here. Only the trailing smallintN arguments differ by entity type.
                        retDF_CheckOrderQueue = new DF_CheckOrderQueue((int)reader["id"], Convert.ToInt32((Int16)reader["programlinetype"]), Convert.ToInt32((Int16)reader["stepnumber"]), Convert.ToInt32((Int16)reader["scaleid"]), Convert.ToInt32((Int16)reader["digitalagitatorspeed"]), Convert.ToInt32((Int16)reader["analogagitatorspeed"]), Convert.ToInt32((Int16)reader["fk_programprocess_number"]), Convert.ToInt32((Int16)reader["isactive"]), (int)reader["smallint1"], (int)reader["smallint2"], (int)reader["smallint3"], (int)reader["smallint4"], (int)reader["smallint5"], (int)reader["smallint6"], (int)reader["smallint7"]);
                        retDFCheckOrderQueueCollection.Add(retDF_CheckOrderQueue.Id, retDF_CheckOrderQueue);
                    }
                }
                reader.Close();
                trans.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (trans != null) trans.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

            return retDFCheckOrderQueueCollection;
        }

        #endregion DF_CheckOrderQueue

        #endregion ProgramLine Handled Managment
    }
}

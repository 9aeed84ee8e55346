/*
 * Reads rows of the programline table over the shared Firebird connection and turns them into
 * business-entity objects. Each line kind gets a load-all method and a load-by-id method, except
 * transfer-mix, which has only a load-all. Every method follows the same path: build a SELECT,
 * begin a transaction on Connection.Instance.MyConnection and bump the shared transaction counter,
 * map each row's columns by name into an entity constructor, close the reader and commit. On any
 * exception, each method logs the stack trace, disposes the transaction, closes and reopens the
 * shared connection, and rethrows, so the next call gets a freshly opened connection.
 */
using System;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public partial class LoadStatements
    {
        /// <summary>
        /// Selects every programline row whose type equals the IntakeFromBuffertank enum value. It
        /// keeps only rows with isactive equal to 0 and keys them by Id. If no rows match, it
        /// returns an empty Hashtable, not null.
        /// </summary>
        public System.Collections.Hashtable loadAllIntakeFromBufferTank()
        {

            // Reused for every row; after the loop it holds only the last entity built, so the
            // Hashtable is what carries all of them.
            IntakeFromBuffertank temp = null;
            FbTransaction mytrx = null;

            FbCommand myCommand = new FbCommand();
            Hashtable tempBT = new Hashtable();
            // Shared connection taken from the Connection singleton. It is neither opened nor
            // closed on the success path, so it must already be open when this method runs.
            FbConnection connection = Connection.Instance.MyConnection;
            // The enum is converted to its integer and spliced into the SQL text; for example, a
            // value of 3 yields "SELECT * FROM programline WHERE programlinetype = 3".
            String myCommandString = "SELECT * FROM programline WHERE programlinetype = "
                + Convert.ToInt32(ProgramLineType.IntakeFromBuffertank);
            try
            {

                // The command built below is bound to this transaction, so the transaction must
                // exist first.
                mytrx = connection.BeginTransaction();
                // Called once for each transaction begun, in every method here, including calls
                // that later fail.
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.incrementTransactionCount();
                myCommand = new FbCommand(myCommandString, connection, mytrx);

                FbDataReader reader = myCommand.ExecuteReader();
                while (reader.Read())
                {
                    // The column is read as a short and compared to 0. Rows with any other
                    // isactive value, such as 1, are skipped and never reach the Hashtable.
                    if (Convert.ToInt32((short)(reader["isactive"])) == 0)
                    {
                        // Arguments are positional and must match the IntakeFromBuffertank
                        // constructor order exactly. The first eight are the common programline
                        // columns, read as short and widened to int. The generic smallintN columns
                        // are cast directly with (int), so the reader must return each as an int.
                        // decimal1 and decimal2 are converted to double and each is supplied at
                        // two positions. smallint24 becomes a bool: 0 gives false, and any
                        // non-zero value gives true.
                        temp = new IntakeFromBuffertank((int)(reader["id"]), Convert.ToInt32((short)(reader["programlinetype"])), Convert.ToInt32((short)(reader["stepnumber"])),
                            Convert.ToInt32((short)(reader["scaleid"])), Convert.ToInt32((short)(reader["digitalagitatorspeed"])), Convert.ToInt32((short)(reader["analogagitatorspeed"])),
                            Convert.ToInt32((short)(reader["fk_programprocess_number"])), Convert.ToInt32((short)(reader["isactive"])),

                            (int)(reader["smallint1"]), (int)(reader["smallint2"]), (int)(reader["smallint3"]), (int)(reader["smallint4"]), (int)(reader["smallint5"]),
                            Convert.ToDouble((decimal)(reader["decimal1"])), Convert.ToDouble((decimal)(reader["decimal2"])), (int)(reader["smallint6"]), (int)(reader["smallint7"]), (int)(reader["smallint8"]), (int)(reader["smallint9"]), (int)(reader["smallint10"]), (int)(reader["smallint11"]),
                            (int)(reader["smallint12"]), (int)(reader["smallint13"]), Convert.ToDouble((decimal)(reader["decimal1"])), (int)(reader["smallint14"]), (int)(reader["smallint15"]), (int)(reader["smallint16"]), (int)(reader["smallint17"]), (int)(reader["smallint18"]),
                            (int)(reader["smallint19"]), (int)(reader["smallint20"]), (int)(reader["smallint21"]), (int)(reader["smallint22"]), Convert.ToDouble((decimal)(reader["decimal2"])), (int)(reader["smallint23"]), Convert.ToBoolean((int)(reader["smallint24"])));
                        // Hashtable.Add throws ArgumentException if two rows share an Id, which
                        // sends control into the catch block.
                        tempBT.Add(temp.Id, temp);
                    }
                }
                // The reader is closed before Commit, so the transaction ends with no open cursor.
                reader.Close();
                // Reached only when every row has been read and converted without an exception.
                mytrx.Commit();
            }
            catch (Exception e)
            {
                // Only the stack trace is written, not the exception message; every handler in
                // this class passes true as the second argument.
                Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(e.StackTrace, true);
                // mytrx is still null if BeginTransaction itself threw, hence the check before
                // disposing the uncommitted transaction.
                if (mytrx != null)
                    mytrx.Dispose();
                // The connection is closed first so that openConnection starts from a closed
                // state. This leaves the shared connection reopened for whichever method runs
                // next.
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.closeConnection();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.openConnection();
                // Rethrows after cleanup, so a failed load never returns a partially filled
                // Hashtable.
                throw e;
            }

            finally
            {
                // Runs on both the success and the failure path, after the catch block has
                // finished its cleanup.
                if (myCommand != null)
                    myCommand.Dispose();
            }


            // Reached only after a successful commit.
            return tempBT;


        }

        /// <summary>
        /// Loads one programline row by id and builds an IntakeFromBuffertank from it. Unlike the
        /// load-all method, it filters neither on programlinetype nor on isactive, so it builds an
        /// entity from whatever row has that id. It returns null when no row matches.
        /// </summary>
        public Lanrarex.Ixvario.PDBServer.BusinessEntities.IntakeFromBuffertank loadSingleIntakeFromBuffertank(Int32 id)
        {
            IntakeFromBuffertank temp = null;
            FbTransaction mytrx = null;

            FbCommand myCommand = new FbCommand();

            FbConnection connection = Connection.Instance.MyConnection;
            // The id is appended as decimal text; for example, id 42 gives "SELECT * FROM
            // programline WHERE id = 42".
            String myCommandString = "SELECT * FROM programline WHERE id = " + id;
            try
            {

                mytrx = connection.BeginTransaction();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.incrementTransactionCount();
                myCommand = new FbCommand(myCommandString, connection, mytrx);

                FbDataReader reader = myCommand.ExecuteReader();
                // A loop rather than a single Read call. If several rows came back, each would
                // overwrite temp and the last one would be returned; with zero rows, temp stays
                // null.
                while (reader.Read())
                {

                    // Same positional mapping as loadAllIntakeFromBufferTank, including decimal1
                    // and decimal2 each used twice. smallint24 passes through Convert.ToBoolean
                    // twice, which gives the same result as converting once.
                    temp = new IntakeFromBuffertank((int)(reader["id"]), Convert.ToInt32((short)(reader["programlinetype"])), Convert.ToInt32((short)(reader["stepnumber"])),
                        Convert.ToInt32((short)(reader["scaleid"])), Convert.ToInt32((short)(reader["digitalagitatorspeed"])), Convert.ToInt32((short)(reader["analogagitatorspeed"])),
                        Convert.ToInt32((short)(reader["fk_programprocess_number"])), Convert.ToInt32((short)(reader["isactive"])),

                        (int)(reader["smallint1"]), (int)(reader["smallint2"]), (int)(reader["smallint3"]), (int)(reader["smallint4"]), (int)(reader["smallint5"]),
                        Convert.ToDouble((decimal)(reader["decimal1"])), Convert.ToDouble((decimal)(reader["decimal2"])), (int)(reader["smallint6"]), (int)(reader["smallint7"]), (int)(reader["smallint8"]), (int)(reader["smallint9"]), (int)(reader["smallint10"]), (int)(reader["smallint11"]),
                        (int)(reader["smallint12"]), (int)(reader["smallint13"]), Convert.ToDouble((decimal)(reader["decimal1"])), (int)(reader["smallint14"]), (int)(reader["smallint15"]), (int)(reader["smallint16"]), (int)(reader["smallint17"]), (int)(reader["smallint18"]),
                        (int)(reader["smallint19"]), (int)(reader["smallint20"]), (int)(reader["smallint21"]), (int)(reader["smallint22"]), Convert.ToDouble((decimal)(reader["decimal2"])), (int)(reader["smallint23"]), Convert.ToBoolean(Convert.ToBoolean((int)(reader["smallint24"]))));

                }
                reader.Close();
                mytrx.Commit();
            }
            catch (Exception e)
            {
                Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (mytrx != null)
                    mytrx.Dispose();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.closeConnection();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.openConnection();
                throw e;
            }

            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }


            // Null when the id matched no row.
            return temp;

        }


        /// <summary>
        /// Selects rows of the CheckMixsiloSensors type and returns those with isactive equal to 0
        /// as MP_CheckMixSiloSensors objects keyed by Id. Transaction, error and cleanup handling
        /// match loadAllIntakeFromBufferTank.
        /// </summary>
        public System.Collections.Hashtable loadAllCheckMixsiloSensors()
        {

            MP_CheckMixSiloSensors temp = null;
            FbTransaction mytrx = null;

            FbCommand myCommand = new FbCommand();
            Hashtable tempMP = new Hashtable();
            FbConnection connection = Connection.Instance.MyConnection;
            String myCommandString = "SELECT * FROM programline WHERE programlinetype = "
                + Convert.ToInt32(ProgramLineType.CheckMixsiloSensors);
            try
            {

                mytrx = connection.BeginTransaction();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.incrementTransactionCount();
                myCommand = new FbCommand(myCommandString, connection, mytrx);

                FbDataReader reader = myCommand.ExecuteReader();
                while (reader.Read())
                {
                    // Same isactive rule as the other load-all methods: only 0 is kept.
                    if (Convert.ToInt32((short)(reader["isactive"])) == 0)
                    {
                        // Besides the eight common columns, this entity takes smallint1 through
                        // smallint8 in order, each cast directly with (int).
                        temp = new MP_CheckMixSiloSensors((int)(reader["id"]), Convert.ToInt32((short)(reader["programlinetype"])), Convert.ToInt32((short)(reader["stepnumber"])),
                            Convert.ToInt32((short)(reader["scaleid"])), Convert.ToInt32((short)(reader["digitalagitatorspeed"])), Convert.ToInt32((short)(reader["analogagitatorspeed"])),
                            Convert.ToInt32((short)(reader["fk_programprocess_number"])), Convert.ToInt32((short)(reader["isactive"])),

                           (int)(reader["smallint1"]), (int)(reader["smallint2"]), (int)(reader["smallint3"]), (int)(reader["smallint4"]), (int)(reader["smallint5"]),
                            (int)(reader["smallint6"]), (int)(reader["smallint7"]), (int)(reader["smallint8"]));
                        // A duplicate Id makes Hashtable.Add throw, which triggers the catch path;
                        // that path resets the connection and rethrows.
                        tempMP.Add(temp.Id, temp);
                    }
                }
                reader.Close();
                mytrx.Commit();
            }
            catch (Exception e)
            {
                Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (mytrx != null)
                    mytrx.Dispose();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.closeConnection();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.openConnection();
                throw e;
            }

            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }

            return tempMP;

        }

        /// <summary>
        /// Loads one row by id into MP_CheckMixSiloSensors, with no filter on type or isactive. It
        /// returns null when no row has that id, and the last row read wins if more than one does.
        /// </summary>
        public Lanrarex.Ixvario.PDBServer.BusinessEntities.MP_CheckMixSiloSensors loadSingleCheckMixsiloSensors(Int32 id)
        {
            MP_CheckMixSiloSensors temp = null;
            FbTransaction mytrx = null;

            FbCommand myCommand = new FbCommand();

            FbConnection connection = Connection.Instance.MyConnection;
            String myCommandString = "SELECT * FROM programline WHERE id = " + id;
            try
            {

                mytrx = connection.BeginTransaction();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.incrementTransactionCount();
                myCommand = new FbCommand(myCommandString, connection, mytrx);

                FbDataReader reader = myCommand.ExecuteReader();
                while (reader.Read())
                {

                    // The mapping matches loadAllCheckMixsiloSensors, so both methods build
                    // identical objects from the same row.
                    temp = new MP_CheckMixSiloSensors((int)(reader["id"]), Convert.ToInt32((short)(reader["programlinetype"])), Convert.ToInt32((short)(reader["stepnumber"])),
                            Convert.ToInt32((short)(reader["scaleid"])), Convert.ToInt32((short)(reader["digitalagitatorspeed"])), Convert.ToInt32((short)(reader["analogagitatorspeed"])),
                            Convert.ToInt32((short)(reader["fk_programprocess_number"])), Convert.ToInt32((short)(reader["isactive"])),

                           (int)(reader["smallint1"]), (int)(reader["smallint2"]), (int)(reader["smallint3"]), (int)(reader["smallint4"]), (int)(reader["smallint5"]),
                            (int)(reader["smallint6"]), (int)(reader["smallint7"]), (int)(reader["smallint8"]));

                }
                reader.Close();
                mytrx.Commit();
            }
            catch (Exception e)
            {
                Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (mytrx != null)
                    mytrx.Dispose();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.closeConnection();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.openConnection();
                throw e;
            }

            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }


            return temp;

        }


        /// <summary>
        /// Selects MixDeliveryToMixsilo rows, keeps those with isactive equal to 0 and keys them by
        /// Id. Its entity takes the smallest set of columns in this class: the eight common columns
        /// plus smallint1.
        /// </summary>
        public System.Collections.Hashtable loadAllMixDeliveryToMixsilo()
        {

            MP_MixDeliveryToMixsilo temp = null;
            FbTransaction mytrx = null;

            FbCommand myCommand = new FbCommand();
            Hashtable tempMP = new Hashtable();
            FbConnection connection = Connection.Instance.MyConnection;
            String myCommandString = "SELECT * FROM programline WHERE programlinetype = "
                + Convert.ToInt32(ProgramLineType.MixDeliveryToMixsilo);
            try
            {

                mytrx = connection.BeginTransaction();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.incrementTransactionCount();
                myCommand = new FbCommand(myCommandString, connection, mytrx);

                FbDataReader reader = myCommand.ExecuteReader();
                while (reader.Read())
                {
                    // Rows whose isactive is anything but 0 are skipped.
                    if (Convert.ToInt32((short)(reader["isactive"])) == 0)
                    {
                        // Only smallint1 is read beyond the common columns; any other generic
                        // columns on the row are ignored.
                        temp = new MP_MixDeliveryToMixsilo((int)(reader["id"]), Convert.ToInt32((short)(reader["programlinetype"])), Convert.ToInt32((short)(reader["stepnumber"])),
                            Convert.ToInt32((short)(reader["scaleid"])), Convert.ToInt32((short)(reader["digitalagitatorspeed"])), Convert.ToInt32((short)(reader["analogagitatorspeed"])),
                            Convert.ToInt32((short)(reader["fk_programprocess_number"])), Convert.ToInt32((short)(reader["isactive"])),

                           (int)(reader["smallint1"]));
                        tempMP.Add(temp.Id, temp);
                    }
                }
                reader.Close();
                mytrx.Commit();
            }
            catch (Exception e)
            {
                Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (mytrx != null)
                    mytrx.Dispose();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.closeConnection();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.openConnection();
                throw e;
            }

            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }

            return tempMP;

        }

        /// <summary>
        /// Single-row counterpart of loadAllMixDeliveryToMixsilo. It returns null for an unknown id
        /// and does not check that the row is of the MixDeliveryToMixsilo type.
        /// </summary>
        public Lanrarex.Ixvario.PDBServer.BusinessEntities.MP_MixDeliveryToMixsilo loadSingleMixDeliveryToMixsilo(Int32 id)
        {
            MP_MixDeliveryToMixsilo temp = null;
            FbTransaction mytrx = null;

            FbCommand myCommand = new FbCommand();

            FbConnection connection = Connection.Instance.MyConnection;
            String myCommandString = "SELECT * FROM programline WHERE id = " + id;
            try
            {

                mytrx = connection.BeginTransaction();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.incrementTransactionCount();
                myCommand = new FbCommand(myCommandString, connection, mytrx);

                FbDataReader reader = myCommand.ExecuteReader();
                // The last matching row wins; with no rows, temp stays null.
                while (reader.Read())
                {

                    temp = new MP_MixDeliveryToMixsilo((int)(reader["id"]), Convert.ToInt32((short)(reader["programlinetype"])), Convert.ToInt32((short)(reader["stepnumber"])),
                        Convert.ToInt32((short)(reader["scaleid"])), Convert.ToInt32((short)(reader["digitalagitatorspeed"])), Convert.ToInt32((short)(reader["analogagitatorspeed"])),
                        Convert.ToInt32((short)(reader["fk_programprocess_number"])), Convert.ToInt32((short)(reader["isactive"])),

                       (int)(reader["smallint1"]));

                }
                reader.Close();
                mytrx.Commit();
            }
            catch (Exception e)
            {
                Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (mytrx != null)
                    mytrx.Dispose();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.closeConnection();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.openConnection();
                throw e;
            }

            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }


            return temp;

        }


        /// <summary>
        /// Selects CheckOrderQueue rows with isactive equal to 0, keyed by Id. Each is built from
        /// the common columns plus smallint1 through smallint5.
        /// </summary>
        public System.Collections.Hashtable loadAllCheckOrderQueue()
        {

            CheckOrderQueue temp = null;
            FbTransaction mytrx = null;

            FbCommand myCommand = new FbCommand();
            Hashtable tempCK = new Hashtable();
            FbConnection connection = Connection.Instance.MyConnection;
            String myCommandString = "SELECT * FROM programline WHERE programlinetype = "
                + Convert.ToInt32(ProgramLineType.CheckOrderQueue);
            try
            {

                mytrx = connection.BeginTransaction();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.incrementTransactionCount();
                myCommand = new FbCommand(myCommandString, connection, mytrx);

                FbDataReader reader = myCommand.ExecuteReader();
                while (reader.Read())
                {
                    if (Convert.ToInt32((short)(reader["isactive"])) == 0)
                    {
                        // Column order must match the CheckOrderQueue constructor; smallint1 to
                        // smallint5 are cast directly with (int).
                        temp = new CheckOrderQueue((int)(reader["id"]), Convert.ToInt32((short)(reader["programlinetype"])), Convert.ToInt32((short)(reader["stepnumber"])),
                            Convert.ToInt32((short)(reader["scaleid"])), Convert.ToInt32((short)(reader["digitalagitatorspeed"])), Convert.ToInt32((short)(reader["analogagitatorspeed"])),
                            Convert.ToInt32((short)(reader["fk_programprocess_number"])), Convert.ToInt32((short)(reader["isactive"])),

                           (int)(reader["smallint1"]), (int)(reader["smallint2"]), (int)(reader["smallint3"]), (int)(reader["smallint4"]), (int)(reader["smallint5"]));
                        tempCK.Add(temp.Id, temp);
                    }
                }
                reader.Close();
                mytrx.Commit();
            }
            catch (Exception e)
            {
                Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (mytrx != null)
                    mytrx.Dispose();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.closeConnection();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.openConnection();
                throw e;
            }

            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }

            return tempCK;

        }

        /// <summary>
        /// Loads any programline row with the given id as a CheckOrderQueue, regardless of its
        /// stored type; returns null if no row matches.
        /// </summary>
        public Lanrarex.Ixvario.PDBServer.BusinessEntities.CheckOrderQueue loadSingleCheckOrderQueue(Int32 id)
        {
            CheckOrderQueue temp = null;
            FbTransaction mytrx = null;

            FbCommand myCommand = new FbCommand();

            FbConnection connection = Connection.Instance.MyConnection;
            String myCommandString = "SELECT * FROM programline WHERE id = " + id;
            try
            {

                mytrx = connection.BeginTransaction();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.incrementTransactionCount();
                myCommand = new FbCommand(myCommandString, connection, mytrx);

                FbDataReader reader = myCommand.ExecuteReader();
                // Same multi-row rule as the other single loads: the last row wins, and no rows
                // gives null.
                while (reader.Read())
                {

                    temp = new CheckOrderQueue((int)(reader["id"]), Convert.ToInt32((short)(reader["programlinetype"])), Convert.ToInt32((short)(reader["stepnumber"])),
                            Convert.ToInt32((short)(reader["scaleid"])), Convert.ToInt32((short)(reader["digitalagitatorspeed"])), Convert.ToInt32((short)(reader["analogagitatorspeed"])),
                            Convert.ToInt32((short)(reader["fk_programprocess_number"])), Convert.ToInt32((short)(reader["isactive"])),

                           (int)(reader["smallint1"]), (int)(reader["smallint2"]), (int)(reader["smallint3"]), (int)(reader["smallint4"]), (int)(reader["smallint5"]));

                }
                reader.Close();
                mytrx.Commit();
            }
            catch (Exception e)
            {
                Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (mytrx != null)
                    mytrx.Dispose();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.closeConnection();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.openConnection();
                throw e;
            }

            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }


            return temp;

        }


        /// <summary>
        /// Collects transfer-mix lines as MP_TransferMix objects keyed by Id, keeping only rows
        /// with isactive equal to 0. The type filter uses ProgramLineType.TransferMP.
        /// </summary>
        public System.Collections.Hashtable loadAllMPTransferMix()
        {

            MP_TransferMix temp = null;
            FbTransaction mytrx = null;

            FbCommand myCommand = new FbCommand();
            Hashtable tempMP = new Hashtable();
            FbConnection connection = Connection.Instance.MyConnection;
            // The integer value of ProgramLineType.TransferMP is spliced into the query text, the
            // same way as in the other load-all methods.
            String myCommandString = "SELECT * FROM programline WHERE programlinetype = "
                + Convert.ToInt32(ProgramLineType.TransferMP);
            try
            {

                mytrx = connection.BeginTransaction();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.incrementTransactionCount();
                myCommand = new FbCommand(myCommandString, connection, mytrx);

                FbDataReader reader = myCommand.ExecuteReader();
                while (reader.Read())
                {
                    if (Convert.ToInt32((short)(reader["isactive"])) == 0)
                    {
                        // smallint1 to smallint4 stay integers, while smallint5 becomes the
                        // constructor's bool argument: 0 gives false, and any other value gives
                        // true.
                        temp = new MP_TransferMix((int)(reader["id"]), Convert.ToInt32((short)(reader["programlinetype"])), Convert.ToInt32((short)(reader["stepnumber"])),
                            Convert.ToInt32((short)(reader["scaleid"])), Convert.ToInt32((short)(reader["digitalagitatorspeed"])), Convert.ToInt32((short)(reader["analogagitatorspeed"])),
                            Convert.ToInt32((short)(reader["fk_programprocess_number"])), Convert.ToInt32((short)(reader["isactive"])),

                           (int)(reader["smallint1"]), (int)(reader["smallint2"]), (int)(reader["smallint3"]), (int)(reader["smallint4"]), Convert.ToBoolean((int)(reader["smallint5"])));
                        tempMP.Add(temp.Id, temp);
                    }
                }
                reader.Close();
                mytrx.Commit();
            }
            catch (Exception e)
            {
                Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (mytrx != null)
                    mytrx.Dispose();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.closeConnection();
                Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.openConnection();
                throw e;
            }

            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }

            // Empty when no transfer-mix rows with isactive equal to 0 exist.
            return tempMP;

        }
    }
}

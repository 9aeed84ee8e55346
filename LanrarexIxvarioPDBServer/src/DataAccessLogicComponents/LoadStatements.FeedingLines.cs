/*
 * Reads rows of the programline table into entity objects for five kinds of program line:
 * ClearOrderQueue, Pause, Recirculation, FeedDistribution and ComponentIntake. Each kind has a
 * bulk loader and a single loader. The bulk loader selects rows by programlinetype, keeps only
 * rows whose isactive equals MyBool.False and returns them in a Hashtable keyed by Id. The single
 * loader selects by id alone and returns the last matching row, or null. Every method uses the one
 * connection held by Connection.Instance and runs its query in its own transaction. On error each
 * follows the same path: log, dispose the transaction, close and reopen the connection, rethrow.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public partial class LoadStatements
    {

        /// <summary>
        /// Loads all ClearOrderQueues in database that are not active.
        /// </summary>
        public Hashtable loadAllClearOrderQueue()
        {
            // Holds the object built from the current row. It is overwritten on every qualifying
            // row, so after the loop it refers only to the last one, while the table keeps them
            // all.
            ClearOrderQueue tempProgramLine = null;

            // Starts as an empty command so the finally block has an object to dispose even when a
            // failure happens before the real command is created below.
            FbCommand myCommand = new FbCommand();
            // Stays null until BeginTransaction succeeds. The catch block relies on this to skip
            // Dispose when the failure came from starting the transaction itself.
            FbTransaction programLineTransaction = null;

            // Keys are boxed int Id values, so callers must look up with an int. For example,
            // table[5] finds the entry added for Id 5, but a boxed long 5L does not match, because
            // a boxed Int32 never equals a boxed Int64.
            Hashtable programLineList = new Hashtable();

            // Every loader in this class takes this same connection object from the Connection
            // singleton and starts a fresh transaction on it.
            FbConnection myConnection = Connection.Instance.MyConnection;

            // The type filter is built by converting the enum member to its underlying number and
            // appending it to the text. For a member whose value is 4, the statement ends in
            // programlinetype = 4.
            string sql = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.ClearOrderQueue);
       
            try
            {
                // BeginTransaction throws if the connection is not open. In that case the
                // transaction stays null and control goes straight to the catch block.
                programLineTransaction = myConnection.BeginTransaction();

                // Called after the transaction starts and before the query runs, so the count is
                // raised for every transaction begun here, including one whose query later fails.
                Connection.incrementTransactionCount();

                myCommand = new FbCommand(sql, myConnection, programLineTransaction);            
                // The reader runs inside this transaction. On the success path it is released by
                // the explicit Close below.
                FbDataReader dataReader = myCommand.ExecuteReader();

                // Read moves forward one row at a time and returns false once the result set is
                // exhausted. With no matching rows the body never runs and an empty table is
                // returned. A second row whose Id is already a key makes Hashtable.Add throw
                // ArgumentException, which leaves the loop and takes the catch path.
                while(dataReader.Read())
                {
                    // only if it is not active
                    if(Convert.ToInt32(dataReader["isactive"]) == (int)MyBool.False) {

                        // set values
                        tempProgramLine = new ClearOrderQueue(
                            (int)dataReader["id"], 
                            Convert.ToInt32(dataReader["programlinetype"]), 
                            Convert.ToInt32(dataReader["stepnumber"]), 
                            Convert.ToInt32(dataReader["scaleid"]), 
                            Convert.ToInt32(dataReader["digitalagitatorspeed"]), 
                            Convert.ToInt32(dataReader["analogagitatorspeed"]), 
                            Convert.ToInt32(dataReader["fk_programprocess_number"]), 
                            Convert.ToInt32(dataReader["isactive"]));

                         // add to hashmap
                        programLineList.Add(tempProgramLine.Id, tempProgramLine);
                    }
                }
                // Closed before Commit, so the transaction ends with no result set still open on
                // it.
                dataReader.Close();
                // Nothing was written, so committing only ends the read transaction.
                programLineTransaction.Commit();
            }
            catch (Exception e)
            {
                // Only the stack trace text goes to the log file; the exception message itself is
                // not written here.
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                // rollback transaction if error
                if (programLineTransaction != null) programLineTransaction.Dispose();

                // Closes and then reopens the shared connection before the exception leaves this
                // method. Because every loader here uses that same connection, this affects any
                // later call as well.
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                // The caller still receives the exception. No partial table is returned, even if
                // some rows had already been added.
                throw e;
            }
            finally
            {
                // Runs on success and failure alike. myCommand cannot be null here because it is
                // assigned a new command at declaration, so Dispose runs on whichever command it
                // references at that point.
                if(myCommand != null)
                {
                    myCommand.Dispose();
                }
            }
            // The table may be empty but is never null. Every entry is a ClearOrderQueue whose
            // isactive equals MyBool.False.
            return programLineList;
        }




        /// <summary>
        /// Loads single ClearOrderQueue from database using id.
        /// </summary>
        public ClearOrderQueue loadSingleClearOrderQueue(int id)
        {
            // Stays null when no row has the given id, and that null is what the method returns.
            ClearOrderQueue tempProgramLine = null;

            FbCommand myCommand = new FbCommand();
            FbTransaction programLineTransaction = null;

            FbConnection myConnection = Connection.Instance.MyConnection;

            // Filters on id only. The row's programlinetype and isactive are not checked, so
            // whatever row carries this id is read into a ClearOrderQueue.
            string sql = "SELECT * FROM programline WHERE id = @id";

            try
            {
                programLineTransaction = myConnection.BeginTransaction();

                Connection.incrementTransactionCount();

                myCommand = new FbCommand(sql, myConnection, programLineTransaction);                  
                // Binds the int argument to the @id placeholder rather than formatting it into the
                // SQL text.
                myCommand.Parameters.AddWithValue("@id", id);
                FbDataReader dataReader = myCommand.ExecuteReader();                

                // If several rows matched, each would replace the previous object, leaving the
                // last one read. For one row the loop runs once; for none it does not run.
                while(dataReader.Read())
                {
                    // set values
                    tempProgramLine = new ClearOrderQueue(
                        (int)dataReader["id"], 
                        Convert.ToInt32(dataReader["programlinetype"]), 
                        Convert.ToInt32(dataReader["stepnumber"]), 
                        Convert.ToInt32(dataReader["scaleid"]), 
                        Convert.ToInt32(dataReader["digitalagitatorspeed"]), 
                        Convert.ToInt32(dataReader["analogagitatorspeed"]), 
                        Convert.ToInt32(dataReader["fk_programprocess_number"]), 
                        Convert.ToInt32(dataReader["isactive"]));
                }
                dataReader.Close();
                programLineTransaction.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                // rollback transaction if error
                if (programLineTransaction != null) programLineTransaction.Dispose();

                // As in the bulk loaders, the shared connection is closed and reopened before
                // rethrowing, so a failed single lookup also touches the connection later calls
                // use.
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
    
                throw e;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                }
            }
            // Null means no row had this id, so callers must check before using the result.
            return tempProgramLine;
        }




        /// <summary>
        /// Loads all Pauses in database that are not active.
        /// </summary>
        public Hashtable loadAllPause()
        {
            // Rows are turned into Pause objects. Unlike the other kinds, the agitator speed
            // columns are not read for a Pause.
            Pause tempProgramLine = null;

            FbCommand myCommand = new FbCommand();
            FbTransaction programLineTransaction = null;

            Hashtable programLineList = new Hashtable();

            FbConnection myConnection = Connection.Instance.MyConnection;

            // Same enum-to-number filter as the other bulk loaders, here using the Pause member's
            // value.
            string sql = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.Pause);
       
            try
            {
                programLineTransaction = myConnection.BeginTransaction();

                Connection.incrementTransactionCount();

                myCommand = new FbCommand(sql, myConnection, programLineTransaction);            
                FbDataReader dataReader = myCommand.ExecuteReader();

                // Each qualifying row gives the Pause constructor seven values: id, type, step
                // number, scale id, process number, isactive and smallint1. smallint1 is unboxed
                // with (int), so it must arrive as a boxed Int32.
                while(dataReader.Read())
                {
                    // only if it is not active
                    if(Convert.ToInt32(dataReader["isactive"]) == (int)MyBool.False) {

                        // set values
                        tempProgramLine = new Pause(
                            (int)dataReader["id"], 
                            Convert.ToInt32(dataReader["programlinetype"]), 
                            Convert.ToInt32(dataReader["stepnumber"]), 
                            Convert.ToInt32(dataReader["scaleid"]),                             
                            Convert.ToInt32(dataReader["fk_programprocess_number"]), 
                            Convert.ToInt32(dataReader["isactive"]),
                            (int)dataReader["smallint1"]);

                         // add to hashmap
                        programLineList.Add(tempProgramLine.Id, tempProgramLine);
                    }
                }
                dataReader.Close();
                programLineTransaction.Commit();
            }
            catch (Exception e)
            {
                // Failure handling matches the other loaders, so a bad row here discards every
                // Pause read so far.
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                // rollback transaction if error
                if (programLineTransaction != null) programLineTransaction.Dispose();

                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                throw e;
            }
            finally
            {
                if(myCommand != null)
                {
                    myCommand.Dispose();
                }
            }
            // Holds only the inactive Pause entries keyed by Id, or is empty.
            return programLineList;
        }




        /// <summary>
        /// Loads single Pause from database using id.
        /// </summary>
        public Pause loadSinglePause(int id)
        {
            Pause tempProgramLine = null;

            FbCommand myCommand = new FbCommand();
            FbTransaction programLineTransaction = null;

            FbConnection myConnection = Connection.Instance.MyConnection;

            // The id alone selects the row. Every programline row has all the columns read below,
            // so a row of another type with this id would still be read as a Pause.
            string sql = "SELECT * FROM programline WHERE id = @id";

            try
            {
                programLineTransaction = myConnection.BeginTransaction();

                Connection.incrementTransactionCount();

                myCommand = new FbCommand(sql, myConnection, programLineTransaction);                  
                myCommand.Parameters.AddWithValue("@id", id);
                FbDataReader dataReader = myCommand.ExecuteReader();                

                // The last matching row wins. The (int) unboxing of smallint1 throws
                // InvalidCastException if that column is NULL for the row.
                while(dataReader.Read())
                {
                    // set values
                    tempProgramLine = new Pause(
                        (int)dataReader["id"], 
                        Convert.ToInt32(dataReader["programlinetype"]), 
                        Convert.ToInt32(dataReader["stepnumber"]), 
                        Convert.ToInt32(dataReader["scaleid"]),                        
                        Convert.ToInt32(dataReader["fk_programprocess_number"]), 
                        Convert.ToInt32(dataReader["isactive"]),
                        (int)dataReader["smallint1"]);
                }
                dataReader.Close();
                programLineTransaction.Commit();
            }
            catch (Exception e)
            {
                // Logs, disposes the transaction and cycles the shared connection before
                // rethrowing to the caller.
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                // rollback transaction if error
                if (programLineTransaction != null) programLineTransaction.Dispose();

                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                throw e;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                }
            }
            // Null when the id matched no row.
            return tempProgramLine;
        }




        /// <summary>
        /// Loads all Recirculations in database that are not active.
        /// </summary>
        public Hashtable loadAllRecirculation()
        {
            // Holds the Recirculation built from the current qualifying row.
            Recirculation tempProgramLine = null;

            FbCommand myCommand = new FbCommand();
            FbTransaction programLineTransaction = null;

            Hashtable programLineList = new Hashtable();

            FbConnection myConnection = Connection.Instance.MyConnection;

            // Selects Recirculation rows. The isactive test happens in the loop below rather than
            // in the WHERE clause.
            string sql = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.Recirculation);
       
            try
            {
                programLineTransaction = myConnection.BeginTransaction();

                Connection.incrementTransactionCount();

                myCommand = new FbCommand(sql, myConnection, programLineTransaction);            
                FbDataReader dataReader = myCommand.ExecuteReader();

                // A Recirculation takes the eight shared columns followed by smallint1 through
                // smallint6 in that order. All six are int, so swapping two of them still compiles
                // and would silently mix up the fields.
                while(dataReader.Read())
                {
                    // only if it is not active
                    if(Convert.ToInt32(dataReader["isactive"]) == (int)MyBool.False) {

                        // set values
                        tempProgramLine = new Recirculation(
                            (int)dataReader["id"], 
                            Convert.ToInt32(dataReader["programlinetype"]), 
                            Convert.ToInt32(dataReader["stepnumber"]), 
                            Convert.ToInt32(dataReader["scaleid"]), 
                            Convert.ToInt32(dataReader["digitalagitatorspeed"]), 
                            Convert.ToInt32(dataReader["analogagitatorspeed"]), 
                            Convert.ToInt32(dataReader["fk_programprocess_number"]), 
                            Convert.ToInt32(dataReader["isactive"]),
                            (int)dataReader["smallint1"],
                            (int)dataReader["smallint2"],
                            (int)dataReader["smallint3"],
                            (int)dataReader["smallint4"],                            
                            (int)dataReader["smallint5"],
                            (int)dataReader["smallint6"]);
                        // add to hashmap
                        programLineList.Add(tempProgramLine.Id, tempProgramLine);
                    }
                }
                dataReader.Close();
                programLineTransaction.Commit();
            }
            catch (Exception e)
            {
                // On failure no table is returned; the logged stack trace is the only record left
                // here.
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                // rollback transaction if error
                if (programLineTransaction != null) programLineTransaction.Dispose();

                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                throw e;
            }
            finally
            {
                if(myCommand != null)
                {
                    myCommand.Dispose();
                }
            }
            // An empty table means no inactive Recirculation rows were found.
            return programLineList;
        }




        /// <summary>
        /// Loads single Recirculation from database using id.
        /// </summary>
        public Recirculation loadSingleRecirculation(int id)
        {
            Recirculation tempProgramLine = null;

            FbCommand myCommand = new FbCommand();
            FbTransaction programLineTransaction = null;

            FbConnection myConnection = Connection.Instance.MyConnection;

            // Unlike loadAllRecirculation, neither type nor isactive is filtered; any row with
            // this id is read.
            string sql = "SELECT * FROM programline WHERE id = @id";

            try
            {
                programLineTransaction = myConnection.BeginTransaction();

                Connection.incrementTransactionCount();

                myCommand = new FbCommand(sql, myConnection, programLineTransaction);                  
                myCommand.Parameters.AddWithValue("@id", id);
                FbDataReader dataReader = myCommand.ExecuteReader();                

                // Builds the same fourteen-argument Recirculation as the bulk loader, in the same
                // column order, so the two methods must change together when the constructor does.
                while(dataReader.Read())
                {
                    // set values                    
                    tempProgramLine = new Recirculation(
                        (int)dataReader["id"], 
                        Convert.ToInt32(dataReader["programlinetype"]), 
                        Convert.ToInt32(dataReader["stepnumber"]), 
                        Convert.ToInt32(dataReader["scaleid"]), 
                        Convert.ToInt32(dataReader["digitalagitatorspeed"]), 
                        Convert.ToInt32(dataReader["analogagitatorspeed"]), 
                        Convert.ToInt32(dataReader["fk_programprocess_number"]), 
                        Convert.ToInt32(dataReader["isactive"]),
                        (int)dataReader["smallint1"],
                        (int)dataReader["smallint2"],
                        (int)dataReader["smallint3"],
                        (int)dataReader["smallint4"],                            
                        (int)dataReader["smallint5"],
                        (int)dataReader["smallint6"]);

                }
                dataReader.Close();
                programLineTransaction.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                // rollback transaction if error
                if (programLineTransaction != null) programLineTransaction.Dispose();

                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                throw e;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                }
            }
            // Returns the last matching row, or null.
            return tempProgramLine;
        }






        /// <summary>
        /// Loads all FeedDistributions in database that are not active.
        /// </summary>
        public Hashtable loadAllFeedDistribution()
        {
            FeedDistribution tempProgramLine = null;

            FbCommand myCommand = new FbCommand();
            FbTransaction programLineTransaction = null;

            Hashtable programLineList = new Hashtable();           

            FbConnection myConnection = Connection.Instance.MyConnection;

            // Selects FeedDistribution rows, filtering by the enum member's numeric value.
            string sql = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.FeedDistribution);                        
       
            try
            {
                programLineTransaction = myConnection.BeginTransaction();

                Connection.incrementTransactionCount();

                myCommand = new FbCommand(sql, myConnection, programLineTransaction);            
                FbDataReader dataReader = myCommand.ExecuteReader();

                // Each qualifying row yields a FeedDistribution with twenty-six arguments: the
                // eight shared columns, smallint1 to smallint16, then decimal1 and finally
                // smallint17. decimal1 therefore sits between smallint16 and smallint17 in the
                // parameter list.
                while(dataReader.Read())
                {
                    // only if it is not active
                    if(Convert.ToInt32(dataReader["isactive"]) == (int)MyBool.False) {


                        // set values
                        tempProgramLine = new FeedDistribution(
                            (int)dataReader["id"], 
                            Convert.ToInt32(dataReader["programlinetype"]), 
                            Convert.ToInt32(dataReader["stepnumber"]), 
                            Convert.ToInt32(dataReader["scaleid"]), 
                            Convert.ToInt32(dataReader["digitalagitatorspeed"]), 
                            Convert.ToInt32(dataReader["analogagitatorspeed"]), 
                            Convert.ToInt32(dataReader["fk_programprocess_number"]), 
                            Convert.ToInt32(dataReader["isactive"]),

                            (int)dataReader["smallint1"],
                            (int)dataReader["smallint2"],
                            (int)dataReader["smallint3"],
                            (int)dataReader["smallint4"],
                            (int)dataReader["smallint5"],
                            (int)dataReader["smallint6"],
                            (int)dataReader["smallint7"],
                            (int)dataReader["smallint8"],
                            (int)dataReader["smallint9"],
                            (int)dataReader["smallint10"],
                            (int)dataReader["smallint11"],
                            (int)dataReader["smallint12"],
                            (int)dataReader["smallint13"],
                            (int)dataReader["smallint14"],
                            (int)dataReader["smallint15"],
                            (int)dataReader["smallint16"],
                            Convert.ToDouble((decimal)dataReader["decimal1"]),
                            (int)dataReader["smallint17"]);

                         // add to hashmap
                        programLineList.Add(tempProgramLine.Id, tempProgramLine);
                    }
                }
                dataReader.Close();
                programLineTransaction.Commit();
            }
            catch (Exception e)
            {
                // A failed cast on any of the twenty-six columns of any row lands here and
                // discards the whole table.
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                // rollback transaction if error
                if (programLineTransaction != null) programLineTransaction.Dispose();

                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                throw e;
            }
            finally
            {
                if(myCommand != null)
                {
                    myCommand.Dispose();
                }
            }
            // Holds each inactive FeedDistribution keyed by its Id, or is empty.
            return programLineList;
        }

        
        
        
        /// <summary>
        /// Loads single FeedDistribution from database using id.
        /// </summary>
        public FeedDistribution loadSingleFeedDistribution(int id)
        {
            FeedDistribution tempProgramLine = null;
            
            FbCommand myCommand = new FbCommand();
            FbTransaction programLineTransaction = null;

            FbConnection myConnection = Connection.Instance.MyConnection;

            // The id alone selects the row, as in the other single loaders.
            string sql = "SELECT * FROM programline WHERE id = @id";

            try
            {
                programLineTransaction = myConnection.BeginTransaction();

                Connection.incrementTransactionCount();

                myCommand = new FbCommand(sql, myConnection, programLineTransaction);                  
                myCommand.Parameters.AddWithValue("@id", id);
                FbDataReader dataReader = myCommand.ExecuteReader();                
                
                while(dataReader.Read())
                {
                    // decimal1 is unboxed as decimal and widened to double, so a stored 12.50
                    // arrives as 12.5. The unboxing needs a boxed decimal and throws
                    // InvalidCastException on DBNull. The argument order matches
                    // loadAllFeedDistribution exactly.
                    tempProgramLine = new FeedDistribution(
                        (int)dataReader["id"], 
                        Convert.ToInt32(dataReader["programlinetype"]), 
                        Convert.ToInt32(dataReader["stepnumber"]), 
                        Convert.ToInt32(dataReader["scaleid"]), 
                        Convert.ToInt32(dataReader["digitalagitatorspeed"]), 
                        Convert.ToInt32(dataReader["analogagitatorspeed"]), 
                        Convert.ToInt32(dataReader["fk_programprocess_number"]), 
                        Convert.ToInt32(dataReader["isactive"]),

                        (int)dataReader["smallint1"],
                        (int)dataReader["smallint2"],
                        (int)dataReader["smallint3"],
                        (int)dataReader["smallint4"],
                        (int)dataReader["smallint5"],
                        (int)dataReader["smallint6"],
                        (int)dataReader["smallint7"],
                        (int)dataReader["smallint8"],
                        (int)dataReader["smallint9"],
                        (int)dataReader["smallint10"],
                        (int)dataReader["smallint11"],
                        (int)dataReader["smallint12"],
                        (int)dataReader["smallint13"],
                        (int)dataReader["smallint14"],
                        (int)dataReader["smallint15"],
                        (int)dataReader["smallint16"],
                        Convert.ToDouble((decimal)dataReader["decimal1"]),
                        (int)dataReader["smallint17"]);
                }
                dataReader.Close();
                programLineTransaction.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                // rollback transaction if error
                if (programLineTransaction != null) programLineTransaction.Dispose();

                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                throw e;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                }
            }
            // Null when no row had this id.
            return tempProgramLine;
        }





         /// <summary>
        /// Loads all ComponentIntakes in database that are not active.
        /// </summary>
        public Hashtable loadAllComponentIntake()
        {
            ComponentIntake tempProgramLine = null;

            FbCommand myCommand = new FbCommand();
            FbTransaction programLineTransaction = null;

            Hashtable programLineList = new Hashtable();

            FbConnection myConnection = Connection.Instance.MyConnection;

            // Selects ComponentIntake rows, filtering by the enum member's numeric value.
            string sql = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.ComponentIntake);
       
            try
            {
                programLineTransaction = myConnection.BeginTransaction();

                Connection.incrementTransactionCount();

                myCommand = new FbCommand(sql, myConnection, programLineTransaction);            
                FbDataReader dataReader = myCommand.ExecuteReader();

                // A ComponentIntake mixes types. After the eight shared columns come smallint1 and
                // smallint2, then decimal1 and decimal2 converted to double, then smallint3 and
                // smallint4, fourteen arguments in all.
                while(dataReader.Read())
                {
                    // only if it is not active
                    if(Convert.ToInt32(dataReader["isactive"]) == (int)MyBool.False) {

                        // set values
                        tempProgramLine = new ComponentIntake(
                            (int)dataReader["id"], 
                            Convert.ToInt32(dataReader["programlinetype"]), 
                            Convert.ToInt32(dataReader["stepnumber"]), 
                            Convert.ToInt32(dataReader["scaleid"]), 
                            Convert.ToInt32(dataReader["digitalagitatorspeed"]), 
                            Convert.ToInt32(dataReader["analogagitatorspeed"]), 
                            Convert.ToInt32(dataReader["fk_programprocess_number"]), 
                            Convert.ToInt32(dataReader["isactive"]),
                            (int)dataReader["smallint1"],
                            (int)dataReader["smallint2"],
                            Convert.ToDouble((decimal)dataReader["decimal1"]),
                            Convert.ToDouble((decimal)dataReader["decimal2"]),
                            (int)dataReader["smallint3"],
                            (int)dataReader["smallint4"]);

                         // add to hashmap
                        programLineList.Add(tempProgramLine.Id, tempProgramLine);
                    }
                }
                dataReader.Close();
                programLineTransaction.Commit();
            }
            catch (Exception e)
            {
                // Same recovery as the other loaders: log the trace, dispose the transaction,
                // close and reopen the shared connection, rethrow.
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                // rollback transaction if error
                if (programLineTransaction != null) programLineTransaction.Dispose();

                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();

                throw e;
            }
            finally
            {
                if(myCommand != null)
                {
                    myCommand.Dispose();
                }
            }
            // Contains only inactive ComponentIntake rows, keyed by Id.
            return programLineList;
        }




        /// <summary>
        /// Loads single ComponentIntake from database using id.
        /// </summary>
        public ComponentIntake loadSingleComponentIntake(int id)
        {
            ComponentIntake tempProgramLine = null;

            FbCommand myCommand = new FbCommand();
            FbTransaction programLineTransaction = null;

            FbConnection myConnection = Connection.Instance.MyConnection;

            // Neither type nor isactive is checked here, unlike the bulk loader above.
            string sql = "SELECT * FROM programline WHERE id = @id";

            try
            {
                programLineTransaction = myConnection.BeginTransaction();

                Connection.incrementTransactionCount();

                myCommand = new FbCommand(sql, myConnection, programLineTransaction);                  
                myCommand.Parameters.AddWithValue("@id", id);
                FbDataReader dataReader = myCommand.ExecuteReader();                

                // Mirrors the bulk loader's fourteen arguments, including both decimal-to-double
                // conversions; a decimal2 of 0.75 becomes the double 0.75.
                while(dataReader.Read())
                {
                    // set values
                    tempProgramLine = new ComponentIntake(
                        (int)dataReader["id"], 
                        Convert.ToInt32(dataReader["programlinetype"]), 
                        Convert.ToInt32(dataReader["stepnumber"]), 
                        Convert.ToInt32(dataReader["scaleid"]), 
                        Convert.ToInt32(dataReader["digitalagitatorspeed"]), 
                        Convert.ToInt32(dataReader["analogagitatorspeed"]), 
                        Convert.ToInt32(dataReader["fk_programprocess_number"]), 
                        Convert.ToInt32(dataReader["isactive"]),
                        (int)dataReader["smallint1"],
                        (int)dataReader["smallint2"],
                        Convert.ToDouble((decimal)dataReader["decimal1"]),
                        Convert.ToDouble((decimal)dataReader["decimal2"]),
                        (int)dataReader["smallint3"],
                        (int)dataReader["smallint4"]);                    
                }
                dataReader.Close();
                programLineTransaction.Commit();
            }
            catch (Exception e)
            {
                // A failure here also closes and reopens the connection shared by every loader in
                // this class.
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                // rollback transaction if error
                if (programLineTransaction != null) programLineTransaction.Dispose();

                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
   
                throw e;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                }
            }
            // Returns the ComponentIntake for the id, or null when no row matched.
            return tempProgramLine;
        }      
    }
}

using System;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;


namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public partial class LoadStatements
    {
        /// <summary>
        /// loads the data from the database based on id and puts it into a business object
        /// </summary>
        /// <param name="id">Id to be mapped in database</param>
        /// <returns>BusinessObject filled with data from database</returns>
        public CommandProcess loadSingleCommandProcess(int id)
        {
            //declare and initialize
            CommandProcess myReturnCommandProcess = null;
            FbTransaction myTransaction = null;
            FbCommand command = new FbCommand();
            Hashtable ht = new Hashtable();
            String selectString;
            //create a connection object from the Connection
            FbConnection con = Connection.Instance.MyConnection;

            // The id is bound as a parameter rather than joined into the SQL text.
            selectString = "SELECT * FROM commandprocess where commandprocessid = @id";

            try
            {
                // here the transaction is created
                
                myTransaction = con.BeginTransaction();

                // The counter is raised only after BeginTransaction succeeds, so a failed begin is
                // never counted.
                Connection.incrementTransactionCount();


                // This command replaces the one created at the start. Only this one is disposed in
                // the finally block.
                command = new FbCommand(selectString, con, myTransaction);  //inline ok
                command.Parameters.AddWithValue("@id", id);
                FbDataReader dr = command.ExecuteReader();  //inline ok

                // If several rows come back, the last one read wins. If none match, the method
                // returns null.
                while (dr.Read())  //inline ok
                {            
                    // Each cast must match the stored column type exactly, or an
                    // InvalidCastException is raised. starttime is read as a double and rounded to
                    // a long with Convert.ToInt64, which rounds halves to even, so 2.5 gives 2 and
                    // 3.5 gives 4. transferamount is read as an int and widened to a double. A
                    // NULL in any of these columns also throws on the cast. The step table starts
                    // empty here and is filled after the commit.
                    myReturnCommandProcess = new CommandProcess((int)dr["commandprocessid"], (int)dr["commandprocesstype"], (int)dr["commandstate"], (int)dr["createdbyprogramprocessId"], 
                        (int)dr["createdbyprogramprocessstepno"], (int)dr["restartcommandProcessid"], (int)dr["restartcommandstepno"], (int)dr["actiontype"], 
                        (int)dr["scaleId"], (int)dr["mixsiloId"], Convert.ToInt64((double)dr["starttime"]), (double)(int)dr["transferamount"],
                          (int)dr["mixid"], (int)dr["mixid1"], (int)dr["mixid2"],new Hashtable());
                }
               

                // The reader is closed before the commit so the transaction has no open cursor
                // when it ends.
                dr.Close();  //inline doesn't need to be checked if it's ok
                //commit the transaction 
                myTransaction.Commit();
                // The steps are loaded only when a process was found, and only after this
                // transaction is committed. loadAllCommandSteps opens its own transaction on the
                // same shared connection, so this order keeps the two transactions from
                // overlapping.
                if (myReturnCommandProcess != null)
                    myReturnCommandProcess.CommandStepHT = loadAllCommandSteps(myReturnCommandProcess.CommandProcessId);
          
                    
            }

            catch (Exception e)
            {
                

                    // Only the stack trace is written to the log, so the exception message itself
                    // is not recorded here.
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                            
                    //rollback
                    if (myTransaction != null) myTransaction.Dispose();
                    // Every loader uses the one connection held by Connection.Instance. Closing
                    // and reopening it here resets it for all later calls, not just for this
                    // method. The exception is then passed on to the caller.
                    Connection.Instance.closeConnection();
                    Connection.Instance.openConnection();
                
                    throw e;
            }
            finally
            {
                if (command != null)
                command.Dispose();
            }

            return myReturnCommandProcess;
        }//end loadSingleCommandProcess


         /// <summary>
         /// loads all command steps of a command process from the database and puts them into a hashtable of business objects
         /// </summary>
         /// <param name="commandProcessId">Id to be mapped in database</param>
         /// <returns>Hashtable of BusinessObjects filled with data from database</returns>
        public Hashtable loadAllCommandSteps(int commandProcessId)
        {
            //declare and initialize
            CommandStep myReturnCommandStep = null;
            FbTransaction myTransaction = null;
            FbCommand command = new FbCommand();
            Hashtable ht = new Hashtable();
            //create a connection object from the Connection
            FbConnection con = Connection.Instance.MyConnection;

            // Returns an empty table, not null, when the process has no steps.
            String selectString = "SELECT * FROM commandstep where commandprocessid = @commandprocessid";

            try
            {
                // here the transaction is created
                
                myTransaction = con.BeginTransaction();

                Connection.incrementTransactionCount();


                command = new FbCommand(selectString, con, myTransaction);  //inline ok
                command.Parameters.AddWithValue("@commandprocessid", commandProcessId);
                FbDataReader dr = command.ExecuteReader();  //inline ok

                while (dr.Read())   //inline ok
                {
                    // The long1 to long4 columns are stored as doubles and rounded to longs with
                    // Convert.ToInt64, which rounds halves to even. A value such as 7.5 becomes 8,
                    // and 6.5 becomes 6.
                    myReturnCommandStep = new CommandStep((int)dr["commandprocessid"], (int)dr["commandstepno"], (int)dr["commandtype"], (int)dr["commandstate"], (int)dr["restartcondition"], (int)dr["int1"],
                         (int)dr["int2"], (int)dr["int3"], (int)dr["int4"], (int)dr["int5"], (int)dr["executeatcondition"], Convert.ToInt64((double)dr["long1"]),
                         Convert.ToInt64((double)dr["long2"]), Convert.ToInt64((double)dr["long3"]), (int)dr["int6"], (int)dr["int7"], Convert.ToInt64((double)dr["long4"]));
                    // Steps are keyed by step number alone, which is enough because the query is
                    // limited to one command process. A duplicate step number makes Hashtable.Add
                    // throw an ArgumentException. That sends control to the catch block, which
                    // reconnects, and no table is returned.
                    ht.Add(myReturnCommandStep.CommandStepNo,myReturnCommandStep);
                }



                dr.Close();    //inline doesn't need to be checked if it's ok

                //commit the transaction 
                myTransaction.Commit();


            }
            
            catch (Exception e)
            {
                    // The log holds the stack trace only, and the exception is passed on after the
                    // reconnect.
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                
                    //rollback
                    if (myTransaction != null) myTransaction.Dispose();
                    // Reconnecting affects every loader, because all of them share this one
                    // connection.
                    Connection.Instance.closeConnection();
                    Connection.Instance.openConnection();
                
                    throw e;
            }
            finally
            {
                if (command != null)
                command.Dispose();
            }

            return ht;
        }//end loadAllComandSteps

        /// <summary>
        /// loads the data from the database based on id and puts it into a business object
        /// </summary>
        /// <param name="commandProcessId">Id to be mapped in database</param>
        /// <param name="commandStepNo">Step number to be mapped in database</param>
        /// <returns>BusinessObject filled with data from database</returns>
        public CommandStep loadSingleCommandStep(int commandProcessId, int commandStepNo)
        {
            //declare and initialize
            CommandStep myReturnCommandStep = null;
            FbTransaction myTransaction = null;
            FbCommand command = new FbCommand();
            //create a connection object from the Connection
            FbConnection con = Connection.Instance.MyConnection;

            // The process id and the step number together select a single step.
            String selectString = "SELECT * FROM commandstep where commandprocessid = @commandprocessid" +
                " AND commandstepno = @commandstepno";

            try
            {
                // here the transaction is created
                
                myTransaction = con.BeginTransaction();

                Connection.incrementTransactionCount();


                // Both parameters must be added, because the statement refers to both names.
                command = new FbCommand(selectString, con, myTransaction);  //inline ok
                command.Parameters.AddWithValue("@commandprocessid", commandProcessId);
                command.Parameters.AddWithValue("@commandstepno", commandStepNo);
                FbDataReader dr = command.ExecuteReader();  //inline ok

                // If no row matches the pair, the method returns null. If more than one matches,
                // the last row read is kept.
                while (dr.Read())   //inline ok
                {
                    // Same column mapping as in loadAllCommandSteps. Any change to the commandstep
                    // columns must be made in both places.
                    myReturnCommandStep = new CommandStep((int)dr["commandprocessid"], (int)dr["commandstepno"], (int)dr["commandtype"], (int)dr["commandstate"], (int)dr["restartcondition"], (int)dr["int1"],
                         (int)dr["int2"], (int)dr["int3"], (int)dr["int4"], (int)dr["int5"], (int)dr["executeatcondition"], Convert.ToInt64((double)dr["long1"]),
                         Convert.ToInt64((double)dr["long2"]), Convert.ToInt64((double)dr["long3"]), (int)dr["int6"], (int)dr["int7"], Convert.ToInt64((double)dr["long4"]));

                }



                dr.Close();    //inline doesn't need to be checked if it's ok

                myTransaction.Commit();
            }
            
            catch (Exception e)
            {

                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                
                    //rollback
                    if (myTransaction != null) myTransaction.Dispose();
                    Connection.Instance.closeConnection();
                    Connection.Instance.openConnection();
                
                    throw e;
            }
            finally
            {
                if (command != null)
                command.Dispose();
            }

            return myReturnCommandStep;
        }//end loadSingleComandStep


        /// <summary>
        /// loads all rows from the database and puts them into a hashtable of business objects
        /// </summary>
        /// <returns>Hashtable of BusinessObjects filled with data from database</returns>
        public Hashtable loadAllOutlets()
        {
            //declare and initialize
            MP_Outlet myReturnOutlet = null;
            FbTransaction myTransaction = null;
            FbCommand command = new FbCommand();
            Hashtable ht = new Hashtable();
            //create a connection object from the Connection
            FbConnection con = Connection.Instance.MyConnection;

            String selectString = "SELECT * FROM outlet";

            try
            {
                // here the transaction is created
                
                myTransaction = con.BeginTransaction();

                Connection.incrementTransactionCount();


                command = new FbCommand(selectString, con, myTransaction);  //inline ok
                FbDataReader dr = command.ExecuteReader();  //inline ok

                // The whole table is read in one transaction, so the set returned comes from a
                // single consistent read.
                while (dr.Read())   //inline ok
                {
                    // outletname is cast straight to String, so a NULL name throws an
                    // InvalidCastException here.
                    myReturnOutlet = new MP_Outlet((int)dr["id"], (String)dr["outletname"], (int)dr["emptyingtime"], (int)dr["outlettype"]); 
                    // Outlets are keyed by OutletId, filled from the id column. A repeated id
                    // throws and aborts the whole load.
                    ht.Add(myReturnOutlet.OutletId,myReturnOutlet);
                }

                dr.Close();    //inline doesn't need to be checked if it's ok

                //commit the transaction 
                myTransaction.Commit();
            }
            
            catch (Exception e)
            {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                
                    //rollback
                    if (myTransaction != null) myTransaction.Dispose();
                    Connection.Instance.closeConnection();
                    Connection.Instance.openConnection();
                
                    throw e;
            }
            finally
            {
                if (command != null)
                command.Dispose();
            }

            return ht;
        }//end load


        /// <summary>
        /// Returns the outlet with the given id, or null if there is none.
        /// </summary>
        public MP_Outlet loadSingleOutlet(int id)
        {
            //declare and initialize
            MP_Outlet myReturnOutlet = null;
            FbTransaction myTransaction = null;
            FbCommand command = new FbCommand();
            //create a connection object from the Connection
            FbConnection con = Connection.Instance.MyConnection;

            String selectString = "SELECT * FROM outlet where id = @id";

            try
            {
                // here the transaction is created
                
                myTransaction = con.BeginTransaction();

                Connection.incrementTransactionCount();


                command = new FbCommand(selectString, con, myTransaction);  //inline ok
                command.Parameters.AddWithValue("@id", id);
                FbDataReader dr = command.ExecuteReader();  //inline ok

                while (dr.Read())   //inline ok
                {
                    // Same mapping as in loadAllOutlets. Both must change together.
                    myReturnOutlet = new MP_Outlet((int)dr["id"], (String)dr["outletname"], (int)dr["emptyingtime"], (int)dr["outlettype"]); 
                }

                dr.Close();    //inline doesn't need to be checked if it's ok

                //commit the transaction 
                myTransaction.Commit();
            }
            
            catch (Exception e)
            {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                
                    //rollback
                    if (myTransaction != null) myTransaction.Dispose();
                    Connection.Instance.closeConnection();
                    Connection.Instance.openConnection();
                
                    throw e;
            }
            finally
            {
                if (command != null)
                command.Dispose();
            }

            return myReturnOutlet;
        }//end load

        /// <summary>
        /// loads all rows from the database and puts them into a hashtable of business objects
        /// </summary>
        /// <returns>Hashtable of BusinessObjects filled with data from database</returns>
        public Hashtable loadAllSectionSilos()
        {
            //declare and initialize
            DF_SectionSilo mySectionSilo = null;
            FbTransaction myTransaction = null;
            FbCommand command = new FbCommand();
            Hashtable ht = new Hashtable();
            //create a connection object from the Connection
            FbConnection con = Connection.Instance.MyConnection;

            String selectString = "SELECT * FROM sectionsilo";

            try
            {
                // here the transaction is created
                
                myTransaction = con.BeginTransaction();

                Connection.incrementTransactionCount();


                command = new FbCommand(selectString, con, myTransaction);  //inline ok
                FbDataReader dr = command.ExecuteReader();  //inline ok

                // Rows come back in no set order, but the Hashtable key makes order irrelevant to
                // callers.
                while (dr.Read())   //inline ok
                {
                    // Every column after name must be a non-NULL integer, or the cast fails. The
                    // mapping is repeated in loadSingleSectionSilo.
                    mySectionSilo = new DF_SectionSilo((int)dr["sectionsiloid"], (String)dr["name"], (int)dr["sectionplantid"], (int)dr["emptysensoramount"], 
                        (int)dr["levelsensoramount"], (int)dr["fullsensoramount"], (int)dr["outletid"], 
                      (int)dr["feedhopperpositionindisc"], (int)dr["returnoutletpositionindisc"]);
                    // Keyed by SectionSiloId. A duplicate key throws an ArgumentException and ends
                    // the load through the catch block.
                    ht.Add(mySectionSilo.SectionSiloId, mySectionSilo);
                }


                dr.Close();    //inline doesn't need to be checked if it's ok

                //commit the transaction 
                myTransaction.Commit();
            }
            
            catch (Exception e)
            {

                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                
                    //rollback
                    if (myTransaction != null) myTransaction.Dispose();
                    Connection.Instance.closeConnection();
                    Connection.Instance.openConnection();
                
                    throw e;
            }
            finally
            {
                if (command != null)
                command.Dispose();
            }

            return ht;
        }//end load

        /// <summary>
        /// Returns null when no section silo has this id.
        /// </summary>
        public DF_SectionSilo loadSingleSectionSilo(int sectionsiloid)
        {
            //declare and initialize
            DF_SectionSilo mySectionSilo = null;
            FbTransaction myTransaction = null;
            FbCommand command = new FbCommand();
            //create a connection object from the Connection
            FbConnection con = Connection.Instance.MyConnection;

            String selectString = "SELECT * FROM sectionsilo where sectionsiloid = @sectionsiloid";

            try
            {
                // here the transaction is created
                
                myTransaction = con.BeginTransaction();

                Connection.incrementTransactionCount();


                command = new FbCommand(selectString, con, myTransaction);  //inline ok
                command.Parameters.AddWithValue("@sectionsiloid", sectionsiloid);
                FbDataReader dr = command.ExecuteReader();  //inline ok

                while (dr.Read())   //inline ok
                {
                    mySectionSilo = new DF_SectionSilo((int)dr["sectionsiloid"], (String)dr["name"], (int)dr["sectionplantid"], (int)dr["emptysensoramount"],
                        (int)dr["levelsensoramount"], (int)dr["fullsensoramount"], (int)dr["outletid"],
                      (int)dr["feedhopperpositionindisc"], (int)dr["returnoutletpositionindisc"]); 
                }



                dr.Close();    //inline doesn't need to be checked if it's ok

                //commit the transaction 
                myTransaction.Commit();
            }
            
            catch (Exception e)
            {
                
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                
                    //rollback
                    if (myTransaction != null) myTransaction.Dispose();
                    Connection.Instance.closeConnection();
                    Connection.Instance.openConnection();
                
                    throw e;
            }
            finally
            {
                if (command != null)
                command.Dispose();
            }

            return mySectionSilo;
        }//end load

        /// <summary>
        /// loads all rows from the database and puts them into a hashtable of business objects
        /// </summary>
        /// <returns>Hashtable of BusinessObjects filled with data from database</returns>
        public Hashtable loadAllPulseCounters()
        {
            //declare and initialize
            DF_PulseCounter myPulseCounter = null;
            FbTransaction myTransaction = null;
            FbCommand command = new FbCommand();
            Hashtable ht = new Hashtable();
            //create a connection object from the Connection
            FbConnection con = Connection.Instance.MyConnection;

            String selectString = "SELECT * FROM pulsecounter";

            try
            {
                // here the transaction is created
                
                myTransaction = con.BeginTransaction();

                Connection.incrementTransactionCount();


                command = new FbCommand(selectString, con, myTransaction);  //inline ok
                FbDataReader dr = command.ExecuteReader();  //inline ok

                // Counters are read inside one transaction, so their values come from the same
                // read.
                while (dr.Read())   //inline ok
                {
                    // pulsecount is stored as a double and rounded to a long, with halves rounded
                    // to even.
                    myPulseCounter = new DF_PulseCounter((int)dr["deliveryplantid"], Convert.ToInt64((double)dr["pulsecount"]), (int)dr["feedhopperid"]);
                    
                    // The key joins both ids with a dash. Delivery plant 3 and feed hopper 12 give
                    // "3-12". Lookups in the returned table must build the string the same way,
                    // plant id first. A second row with the same pair throws on Add.
                    String key = myPulseCounter.DeliveryPlantId + "-" + myPulseCounter.FeedhopperId;
                    ht.Add(key, myPulseCounter);
                }

                dr.Close();    //inline doesn't need to be checked if it's ok

                //commit the transaction 
                myTransaction.Commit();
            }
            
            catch (Exception e)
            {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                
                    //rollback
                    if (myTransaction != null) myTransaction.Dispose();
                    Connection.Instance.closeConnection();
                    Connection.Instance.openConnection();
                
                    throw e;
            }
            finally
            {
                if (command != null)
                command.Dispose();
            }

            return ht;
        }//end load

        /// <summary>
        /// The delivery plant id and the feed hopper id together select the counter, matching the
        /// string key used in loadAllPulseCounters.
        /// </summary>
        public DF_PulseCounter loadSinglePulseCounter(int deliveryPlantId, int feedhopperid)
        {
            //declare and initialize
            DF_PulseCounter myPulseCounter = null;
            FbTransaction myTransaction = null;
            FbCommand command = new FbCommand();
            //create a connection object from the Connection
            FbConnection con = Connection.Instance.MyConnection;

            String selectString = "SELECT * FROM pulsecounter where deliveryplantid = @deliveryplantid" + 
                " AND feedhopperid = @feedhopperid";

            try
            {
                // here the transaction is created
                
                myTransaction = con.BeginTransaction();

                Connection.incrementTransactionCount();


                command = new FbCommand(selectString, con, myTransaction);  //inline ok
                command.Parameters.AddWithValue("@deliveryplantid", deliveryPlantId);
                command.Parameters.AddWithValue("@feedhopperid", feedhopperid);
                FbDataReader dr = command.ExecuteReader();  //inline ok

                while (dr.Read())   //inline ok
                {
                    // Returns null when no counter exists for this pair.
                    myPulseCounter = new DF_PulseCounter((int)dr["deliveryplantid"], Convert.ToInt64((double)dr["pulsecount"]), (int)dr["feedhopperid"]);
                }

                dr.Close();    //inline doesn't need to be checked if it's ok

                //commit the transaction 
                myTransaction.Commit();
            }
            
            catch (Exception e)
            {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                
                    //rollback
                    if (myTransaction != null) myTransaction.Dispose();
                    Connection.Instance.closeConnection();
                    Connection.Instance.openConnection();
                
                    throw e;
            }
            finally
            {
                if (command != null)
                command.Dispose();
            }

            return myPulseCounter;
        }//end load

        /// <summary>
        /// loads all rows from the database and puts them into a hashtable of business objects
        /// </summary>
        /// <returns>Hashtable of BusinessObjects filled with data from database</returns>
        public Hashtable loadAllFeedhoppers()
        {
            //declare and initialize
            DF_Feedhopper myFeedhopper = null;
            FbTransaction myTransaction = null;
            FbCommand command = new FbCommand();
            Hashtable ht = new Hashtable();
            //create a connection object from the Connection
            FbConnection con = Connection.Instance.MyConnection;

            String selectString = "SELECT * FROM feedhopper";

            try
            {
                // here the transaction is created
                
                myTransaction = con.BeginTransaction();

                Connection.incrementTransactionCount();


                command = new FbCommand(selectString, con, myTransaction);  //inline ok
                FbDataReader dr = command.ExecuteReader();  //inline ok

                while (dr.Read())   //inline ok
                {
                    // The int and double casts must match the feedhopper column types one to one.
                    // laststopped and the three pulse values are stored as doubles and rounded to
                    // longs. The constructor arguments are positional, so their order must match
                    // the constructor.
                    myFeedhopper = new DF_Feedhopper((int)dr["id"], (int)dr["deliveryplantid"], (int)dr["disccounttozeropoint"],
                        (int)dr["isrunning"], Convert.ToInt64((double)dr["laststopped"]), (double)dr["amountinkgprround"], Convert.ToInt64((double)dr["startPulseValue"]), Convert.ToInt64((double)dr["stopPulseValue"]),
                        Convert.ToInt64((double)dr["totalPulseCount"]), (int)dr["taringLowAnalogPercent"], (double)dr["taringLowAnalogAmount"], (int)dr["taringHighAnalogPercent"],
                        (double)dr["taringHighAnalogAmount"], (double)dr["amountInKgPrMin"], (int)dr["AnalogFhSpeedInPercent"],
                        (double)dr["taringLowAnalogAmountPrMin"], (double)dr["taringHighAnalogAmountPrMin"], (int)dr["runningas"]);
                  
                    // A second feed hopper with the same UniqueKey makes Add throw, and the whole
                    // load fails.
                    ht.Add(myFeedhopper.UniqueKey, myFeedhopper);
                }

                dr.Close();    //inline doesn't need to be checked if it's ok

                //commit the transaction 
                myTransaction.Commit();
            }
            
            catch (Exception e)
            {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                
                    //rollback
                    if (myTransaction != null) myTransaction.Dispose();
                    Connection.Instance.closeConnection();
                    Connection.Instance.openConnection();
                
                    throw e;
            }
            finally
            {
                if (command != null)
                command.Dispose();
            }

            return ht;
        }//end load

        /// <summary>
        /// Both the id and the delivery plant id are needed to pick out one feed hopper.
        /// </summary>
        public DF_Feedhopper loadSingleFeedhopper(int id, int deliveryPlantId)
        {
            //declare and initialize
            DF_Feedhopper myFeedhopper = null;
            FbTransaction myTransaction = null;
            FbCommand command = new FbCommand();
            //create a connection object from the Connection
            FbConnection con = Connection.Instance.MyConnection;

            String selectString = "SELECT * FROM feedhopper where id = @id AND deliveryplantid = @deliveryplantid";

            try
            {
                // here the transaction is created
                
                myTransaction = con.BeginTransaction();

                Connection.incrementTransactionCount();


                command = new FbCommand(selectString, con, myTransaction);  //inline ok
                command.Parameters.AddWithValue("@id", id);
                command.Parameters.AddWithValue("@deliveryplantid", deliveryPlantId);
                FbDataReader dr = command.ExecuteReader();  //inline ok

                while (dr.Read())   //inline ok
                {
                    // Same mapping as in loadAllFeedhoppers. Both must change together.
                    myFeedhopper = new DF_Feedhopper((int)dr["id"], (int)dr["deliveryplantid"], (int)dr["disccounttozeropoint"],
                        (int)dr["isrunning"], Convert.ToInt64((double)dr["laststopped"]), (double)dr["amountinkgprround"], Convert.ToInt64((double)dr["startPulseValue"]), Convert.ToInt64((double)dr["stopPulseValue"]),
                        Convert.ToInt64((double)dr["totalPulseCount"]), (int)dr["taringLowAnalogPercent"], (double)dr["taringLowAnalogAmount"], (int)dr["taringHighAnalogPercent"],
                        (double)dr["taringHighAnalogAmount"], (double)dr["amountInKgPrMin"], (int)dr["AnalogFhSpeedInPercent"],
                        (double)dr["taringLowAnalogAmountPrMin"], (double)dr["taringHighAnalogAmountPrMin"], (int)dr["runningas"]);
                    
          
                }

                dr.Close();    //inline doesn't need to be checked if it's ok

                //commit the transaction 
                myTransaction.Commit();
            }
            
            catch (Exception e)
            {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                
                    //rollback
                    if (myTransaction != null) myTransaction.Dispose();
                    Connection.Instance.closeConnection();
                    Connection.Instance.openConnection();
                
                    throw e;
            }
            finally
            {
                if (command != null)
                command.Dispose();
            }

            return myFeedhopper;
        }//end load

        /// <summary>
        /// loads all rows from the database and puts them into a hashtable of business objects
        /// </summary>
        /// <returns>Hashtable of BusinessObjects filled with data from database</returns>
        public Hashtable loadAllDeliveryEquipments()
        {
            //declare and initialize
            DF_DeliveryEquipment myDF_DeliveryEquipment = null;
            FbTransaction myTransaction = null;
            FbCommand command = new FbCommand();
            Hashtable ht = new Hashtable();
            //create a connection object from the Connection
            FbConnection con = Connection.Instance.MyConnection;

            String selectString = "SELECT * FROM deliveryequipment";

            try
            {
                // here the transaction is created
                
                myTransaction = con.BeginTransaction();

                Connection.incrementTransactionCount();


                command = new FbCommand(selectString, con, myTransaction);  //inline ok
                FbDataReader dr = command.ExecuteReader();  //inline ok

                // The key is declared outside the loop and rebuilt for each row.
                String key = "";

                // The table is read in full, with no filter.
                while (dr.Read())   //inline ok
                {
                    myDF_DeliveryEquipment = new DF_DeliveryEquipment((int)dr["logicid"], (int)dr["logicvalue"], (int)dr["receiverid"]);
                    // The key joins logic id and receiver id with a dash. Logic id 5 and receiver
                    // 7 give "5-7". logicvalue is not part of the key, so two rows with the same
                    // pair throw on Add.
                    key = myDF_DeliveryEquipment.LogicId + "-" + myDF_DeliveryEquipment.ReceiverId;
                    ht.Add(key, myDF_DeliveryEquipment);
                }

                dr.Close();    //inline doesn't need to be checked if it's ok

                //commit the transaction 
                myTransaction.Commit();
            }
            
            catch (Exception e)
            {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                
                    //rollback
                    if (myTransaction != null) myTransaction.Dispose();
                    Connection.Instance.closeConnection();
                    Connection.Instance.openConnection();
                
                    throw e;
            }
            finally
            {
                if (command != null)
                command.Dispose();
            }

            return ht;
        }//end load

        /// <summary>
        /// Returns null when no row matches the logic id and receiver pair.
        /// </summary>
        public DF_DeliveryEquipment loadSingleDeliveryEquipment(int logicId, int receiverId)
        {
            //declare and initialize
            DF_DeliveryEquipment myDF_DeliveryEquipment = null;
            FbTransaction myTransaction = null;
            FbCommand command = new FbCommand();
            //create a connection object from the Connection
            FbConnection con = Connection.Instance.MyConnection;

            String selectString = "SELECT * FROM deliveryequipment where logicid = @logicid AND receiverid = @receiverid";

            try
            {
                // here the transaction is created
                
                myTransaction = con.BeginTransaction();

                Connection.incrementTransactionCount();


                command = new FbCommand(selectString, con, myTransaction);  //inline ok
                command.Parameters.AddWithValue("@logicid", logicId);
                command.Parameters.AddWithValue("@receiverid", receiverId);
                FbDataReader dr = command.ExecuteReader();  //inline ok

                while (dr.Read())   //inline ok
                {
                    // If several rows match the pair, the last one read is kept.
                    myDF_DeliveryEquipment = new DF_DeliveryEquipment((int)dr["logicid"], (int)dr["logicvalue"], (int)dr["receiverid"]);
                }


                dr.Close();    //inline doesn't need to be checked if it's ok

                //commit the transaction 
                myTransaction.Commit();
            }
            
            catch (Exception e)
            {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                
                    //rollback
                    if (myTransaction != null) myTransaction.Dispose();
                    Connection.Instance.closeConnection();
                    Connection.Instance.openConnection();
                
                    throw e;
            }
            finally
            {
                if (command != null)
                command.Dispose();
            }

            return myDF_DeliveryEquipment;
        }//end load

    }//end class

}//end namespace

/*
 * Loads rows from the scalecomponents, reference, pipe, farmlist, taskschedule, mixes and
 * mixesconsistof tables and turns each row into a business entity, all through the shared
 * connection held by Connection.Instance. Every method follows one pattern: begin a transaction on
 * that connection, call Connection.incrementTransactionCount, run a SELECT, map columns with casts
 * or Convert calls, close the reader and commit. The loadAll methods return a Hashtable keyed by
 * each entity's id. The single loaders return one entity, or null when no row matches. On any
 * failure the method logs the stack trace, disposes the transaction, closes and reopens the shared
 * connection and rethrows, and finally disposes the command in both outcomes.
 */
namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    using System;
    using System.Collections;
    using FirebirdSql.Data.FirebirdClient;
    using BusinessComponents;
    using Lanrarex.Ixvario.PDBServer.BusinessEntities;

    public partial class LoadStatements
    {

        #region ScaleComponents

        /// <summary>
        /// Reads the scalecomponents row whose id equals the argument. All five columns,
        /// description and iotype included, are unboxed with a plain (int) cast. A NULL value
        /// arrives as DBNull, and a value boxed as any type other than Int32 also fails; either
        /// throws InvalidCastException and takes the catch path.
        /// </summary>
        public ScaleComponents loadSingleScaleComponent(int id)
        {
            ScaleComponents scaleComponent = null;

            FbTransaction transaction = null;
            // The try block replaces this instance with a command bound to the connection and
            // transaction, and finally disposes whichever instance the variable holds at that
            // point.
            FbCommand command = new FbCommand();
            // conn is the connection exposed by Connection.Instance, and every loader in this
            // class uses it. A failure in any of them closes and reopens that connection for all
            // later calls.
            FbConnection conn = Connection.Instance.MyConnection;

            // SELECT * means the mapping below reads columns by name, so column order in the table
            // does not matter. Each named column must exist, though, or the reader's indexer
            // throws.
            string queryString = "SELECT * FROM scalecomponents WHERE id = @id";

            try
            {
                transaction = conn.BeginTransaction();
                // This runs only after BeginTransaction has returned, so a BeginTransaction that
                // throws never reaches it.
                Connection.incrementTransactionCount();
                command = new FbCommand(queryString, conn, transaction);
                // The id is sent as a bound parameter rather than spliced into the SQL text, so
                // the query string stays constant and needs no quoting.
                command.Parameters.AddWithValue("@id", id);

                FbDataReader reader = command.ExecuteReader();
                // Zero matching rows leave scaleComponent null, and the caller gets null back. If
                // several rows match, each pass overwrites the variable and the last row read
                // wins.
                while (reader.Read())
                {
                    scaleComponent = new ScaleComponents(
                    (int)reader["id"],
                    (int)reader["description"],
                    (int)reader["iotype"],
                    (int)reader["logicio_id"],
                    (int)reader["scale_id"]); 
                }
                // The reader is closed before Commit, so the transaction ends with no cursor still
                // open on it.
                reader.Close();

                transaction.Commit();
            }
            catch (Exception exc)
            {
                // Logging comes first, so the trace is recorded even if the dispose or reconnect
                // that follows throws.
                LogToFile.Instance.logALineToFile(exc.StackTrace, true);
                // If BeginTransaction itself throws, transaction is still null here and there is
                // nothing to dispose.
                if (transaction != null) transaction.Dispose();
                // Closing and then reopening the shared connection means the next loader finds it
                // open again after the failure. openConnection must stay after closeConnection for
                // that to hold.
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw exc;
            }
            finally
            {
                // finally runs on both the normal return and the rethrow, so the command is
                // disposed either way.
                if (command != null)
                {
                    command.Dispose();  // Prevents deadlocks in the Db.......
                }
            }

            return scaleComponent;

        }
        #endregion

        #region Reference

        /// <summary>
        /// Reads every row of reference into a Hashtable keyed by ReferenceNo as a boxed int, so
        /// lookups must use an int key. An empty table gives an empty Hashtable, not null.
        /// </summary>
        public Hashtable loadAllReference()
        {
            Reference reference = null;

            FbTransaction transaction = null;
            FbCommand command = new FbCommand();
            Hashtable referenceTable = new Hashtable();
            FbConnection conn = Connection.Instance.MyConnection;

            string queryString = "SELECT * FROM reference";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(queryString, conn, transaction);

                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // name is cast to string, so a NULL name arrives as DBNull and throws
                    // InvalidCastException instead of producing a null string.
                    reference = new Reference(
                    (int)reader["referenceNo"],
                    (string)reader["name"],
                    (int)reader["status"]
                    );
                    
                    // Hashtable.Add throws ArgumentException on a repeated key. Two rows with the
                    // same referenceNo therefore abort the whole load through the catch path; one
                    // does not silently overwrite the other.
                    referenceTable.Add(reference.ReferenceNo, reference);
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception exc)
            {
                LogToFile.Instance.logALineToFile(exc.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw exc;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();  // Prevents deadlocks in the Db.......
                }
            }

            return referenceTable;
        }

        /// <summary>
        /// Uses the same three-column mapping as loadAllReference, filtered on referenceno, and
        /// returns the Reference itself. It returns null when no row matches, and the last row read
        /// when several do.
        /// </summary>
        public Reference loadSingleReference(int referenceNo)
        {
            Reference reference = null;

            FbTransaction transaction = null;
            FbCommand command = new FbCommand();
            FbConnection conn = Connection.Instance.MyConnection;

            string queryString = "SELECT * FROM reference WHERE referenceno = @referenceno";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(queryString, conn, transaction);
                command.Parameters.AddWithValue("@referenceno", referenceNo);

                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    reference = new Reference(
                    (int)reader["referenceNo"],
                    (string)reader["name"],
                    (int)reader["status"]);  
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception exc)
            {
                LogToFile.Instance.logALineToFile(exc.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw exc;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();  // Prevents deadlocks in the Db.......
                }
            }

            return reference;

        }
        #endregion

        #region Pipe

        /// <summary>
        /// Builds a Hashtable of Pipe keyed by Id from every pipe row. The 29 positional
        /// constructor arguments must follow the Pipe constructor's parameter order exactly. Most
        /// are ints, so swapping two of them would still compile and load wrong values.
        /// </summary>
        public Hashtable loadAllPipes()
        {
            Pipe pipe = null;

            FbTransaction transaction = null;
            FbCommand command = new FbCommand();
            Hashtable pipeTable = new Hashtable();
            FbConnection conn = Connection.Instance.MyConnection;

            string queryString = "SELECT * FROM pipe";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(queryString, conn, transaction);

                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Columns unboxed with (decimal) must come back as decimal (NUMERIC/DECIMAL)
                    // values and are then widened to double. openingpercentage, alarmlimit and
                    // recirDigitalFeedpumpSpeed go through Convert.ToInt32, which accepts other
                    // numeric types too, while plain (int) casts demand a boxed Int32.
                    // Convert.ToChar needs a string of exactly one character: "-" gives '-', and
                    // "" or "ab" throw FormatException.
                    pipe = new Pipe(
                    (int)reader["id"],
                    (string)reader["name"],
                    (int)(reader["lastpenid"]),
                    Convert.ToChar((string)reader["signforcorrection"]),
                    Convert.ToDouble((decimal)reader["correctiononfirstfeedvalvekg"]),
                    Convert.ToDouble((decimal)reader["feeddistributionrate"]),
                    Convert.ToInt32(reader["openingpercentage"]),
                    Convert.ToDouble((decimal) reader["waterperpen"]),
                    (int)reader["lighttime"],
                    Convert.ToInt32(reader["alarmlimit"]),
                    Convert.ToDouble((decimal)reader["flowvolume"]),
                    (int)reader["fk_batchflow_id"],
                    Convert.ToDouble((decimal)reader["recirculationvolume"]),
                    (int)reader["fk_batchrecirkulation_id"],
                    Convert.ToDouble((decimal)reader["pipevolume"]),
                    (int)reader["fk_batchpipe_id"],
                    (int)(reader["prevpipeid"]),
                    (int)(reader["nextpipeid"]),
                    (int)(reader["isprimarysecondarypipe"]),
                    (int)(reader["secondarypipeid"]),
                    (int)(reader["digitalFeedPumpSpeed"]),
                    (int)(reader["analogFeedPumpSpeed"]),
                    (int)(reader["pressuretesttimeinsec"]),
                    Convert.ToDouble((decimal)reader["maxlossbypressuretest"]),
                    Convert.ToInt32(reader["recirDigitalFeedpumpSpeed"]),
                    Convert.ToBoolean(Convert.ToInt32(reader["linkedPipe"])),
                    (int)reader["changeFeedSpeedAtKgMissing"],
                    (int)reader["preSafetyMargin"],
                    (int)reader["postSafetyMargin"] );  
                    // The six DF_ values are not constructor arguments, so they are set here,
                    // after construction and before the pipe goes into the table.
                    pipe.DF_DeliveryPlantId = (int)reader["df_deliveryplantid"];
                    pipe.DF_DeliveryPlantLevelId = (int)reader["df_deliveryplantlevelid"];
                    pipe.DF_PowerlineLengthInDiscs = (int)reader["df_powerlinelengthindiscs"];
                    pipe.DF_ReturnEntrancePosition = (int)reader["df_returnentranceposition"];
                    pipe.DF_FirstValveOnLevel = (int)reader["df_firstvalveonlevel"];
                    pipe.DF_LastValveOnLevel = (int)reader["df_lastvalveonlevel"];
                    
                    // As with references, a repeated pipe Id makes Add throw and sends the whole
                    // load to the catch path.
                    pipeTable.Add(pipe.Id, pipe);
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception exc)
            {
                LogToFile.Instance.logALineToFile(exc.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw exc;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();  // Prevents deadlocks in the Db.......
                }
            }

            return pipeTable;
        }

        /// <summary>
        /// Maps one pipe row, filtered by id, with the same 29 constructor arguments as
        /// loadAllPipes. It sets none of the six DF_ properties that loadAllPipes assigns
        /// afterwards, so a change to the Pipe mapping has to be made in both methods. It returns
        /// null when no row matches.
        /// </summary>
        public Pipe loadSinglePipe(int id)
        {
            Pipe pipe = null;

            FbTransaction transaction = null;
            FbCommand command = new FbCommand();
            FbConnection conn = Connection.Instance.MyConnection;

            string queryString = "SELECT * FROM pipe WHERE id = @id";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(queryString, conn, transaction);
                command.Parameters.AddWithValue("@id", id);

                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Here recirDigitalFeedpumpSpeed and linkedPipe are unboxed with (int), so in
                    // this method both columns must arrive as Int32. loadAllPipes passes them
                    // through Convert.ToInt32 instead. linkedPipe becomes false for 0 and true for
                    // any other value, for example 1 or 2.
                    pipe = new Pipe(
                    (int)reader["id"],
                    (string)reader["name"],
                    (int)(reader["lastpenid"]),
                    Convert.ToChar((string)reader["signforcorrection"]),
                    Convert.ToDouble((decimal)reader["correctiononfirstfeedvalvekg"]),
                    Convert.ToDouble((decimal)reader["feeddistributionrate"]),
                    Convert.ToInt32(reader["openingpercentage"]),
                    Convert.ToDouble((decimal)reader["waterperpen"]),
                    (int)reader["lighttime"],
                    Convert.ToInt32(reader["alarmlimit"]),
                    Convert.ToDouble((decimal)reader["flowvolume"]),
                    (int)reader["fk_batchflow_id"],
                    Convert.ToDouble((decimal)reader["recirculationvolume"]),
                    (int)reader["fk_batchrecirkulation_id"],
                    Convert.ToDouble((decimal)reader["pipevolume"]),
                    (int)reader["fk_batchpipe_id"],
                    (int)(reader["prevpipeid"]),
                    (int)(reader["nextpipeid"]),
                    (int)(reader["isprimarysecondarypipe"]),
                    (int)(reader["secondarypipeid"]),
                    (int)(reader["digitalFeedPumpSpeed"]),
                    (int)(reader["analogFeedPumpSpeed"]),
                    (int)(reader["pressuretesttimeinsec"]),
                    Convert.ToDouble((decimal)reader["maxlossbypressuretest"]),
                    (int)reader["recirDigitalFeedpumpSpeed"],
                    Convert.ToBoolean((int)reader["linkedPipe"]),
                    (int)reader["changeFeedSpeedAtKgMissing"], 
                    (int)reader["preSafetyMargin"],
                    (int)reader["postSafetyMargin"]    );
                    
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception exc)
            {
                LogToFile.Instance.logALineToFile(exc.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw exc;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();  // Prevents deadlocks in the Db.......
                }
            }

            return pipe;

        }
        #endregion

        #region Farm List
        /// <summary>
        /// Turns every farmlist row into a FarmList keyed by Id. Ten of the twelve columns are cast
        /// to string, so a NULL in any of them, such as a fax number stored as NULL, throws
        /// InvalidCastException instead of yielding null.
        /// </summary>
        public Hashtable loadAllFarmLists()
        {
            FarmList farmList = null;

            FbTransaction transaction = null;
            FbCommand command = new FbCommand();
            Hashtable farmListTable = new Hashtable();
            FbConnection conn = Connection.Instance.MyConnection;

            string queryString = "SELECT * FROM farmlist";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(queryString, conn, transaction);

                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    farmList = new FarmList(
                    (int)reader["id"],
                    (string)reader["name"],
                    (string)reader["addr"],
                    (string)reader["zip"],
                    (string)reader["city"],
                    (string)reader["tlf"],
                    (string)reader["fax"],
                    (string)reader["seno"],
                    (string)reader["chrno"],
                    (string)reader["giro"],
                    (int)reader["farmdbport"],
                    (string)reader["farmdbip"]
                    );

                    // A repeated Id makes Add throw ArgumentException, which ends the load through
                    // the catch path.
                    farmListTable.Add(farmList.Id, farmList);
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception exc)
            {
                LogToFile.Instance.logALineToFile(exc.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw exc;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();  // Prevents deadlocks in the Db.......
                }
            }

            return farmListTable;
        }

        /// <summary>
        /// Uses the same twelve-column mapping as loadAllFarmLists, filtered by id. It returns null
        /// when no row matches.
        /// </summary>
        public FarmList loadSingleFarmList(int id)
        {
            FarmList farmList = null;

            FbTransaction transaction = null;
            FbCommand command = new FbCommand();
            FbConnection conn = Connection.Instance.MyConnection;

            string queryString = "SELECT * FROM farmlist WHERE id = @id";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(queryString, conn, transaction);
                command.Parameters.AddWithValue("@id", id);

                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    farmList = new FarmList(
                    (int)reader["id"],
                    (string)reader["name"],
                    (string)reader["addr"],
                    (string)reader["zip"],
                    (string)reader["city"],
                    (string)reader["tlf"],
                    (string)reader["fax"],
                    (string)reader["seno"],
                    (string)reader["chrno"],
                    (string)reader["giro"],
                    (int)reader["farmdbport"],
                    (string)reader["farmdbip"]); ;
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception exc)
            {
                LogToFile.Instance.logALineToFile(exc.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw exc;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();  // Prevents deadlocks in the Db.......
                }
            }

            return farmList;

        }
        #endregion

        #region Task Schedule

        /// <summary>
        /// Reads the whole taskschedule table and returns a single TaskSchedule. With several rows
        /// the last one read wins, and with none the result is null.
        /// </summary>
        public TaskSchedule loadTaskSchedule()
        {
            TaskSchedule taskSchedule = null;

            FbTransaction transaction = null;
            FbCommand command = new FbCommand();
            Hashtable taskScheduleTable = new Hashtable();
            FbConnection conn = Connection.Instance.MyConnection;

            string queryString = "SELECT * FROM taskschedule";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(queryString, conn, transaction);

                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // mixingSpeed is unboxed straight to AgitatorSpeed, which succeeds only when
                    // the boxed value has the enum's underlying type. A number that matches no
                    // named member still converts without error.
                    taskSchedule = new TaskSchedule(
                    (int)reader["updateIntervalPh"],
                    (int)reader["updateIntervalTemperature"],
                    (int)reader["updateIntervalWaterUsage"],
                    (int)reader["mixingInterval"],
                    (int)reader["mixingTime"],
                    (int)reader["mixingTanks"],
                    (AgitatorSpeed)reader["mixingSpeed"]
                    );
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception exc)
            {
                LogToFile.Instance.logALineToFile(exc.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw exc;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();  // Prevents deadlocks in the Db.......
                }
            }

            return taskSchedule;
        }

        /// <summary>
        /// Runs the same unfiltered query and mapping as loadTaskSchedule, so for the same table
        /// contents both methods return equal results, including null for an empty table.
        /// </summary>
        public TaskSchedule loadSingleTaskSchedule()
        {
            TaskSchedule taskSchedule = null;

            FbTransaction transaction = null;
            FbCommand command = new FbCommand();
            FbConnection conn = Connection.Instance.MyConnection;

            string queryString = "SELECT * FROM taskschedule";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(queryString, conn, transaction);

                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    taskSchedule = new TaskSchedule(
                    (int)reader["updateIntervalPh"],
                    (int)reader["updateIntervalTemperature"],
                    (int)reader["updateIntervalWaterUsage"],
                    (int)reader["mixingInterval"],
                    (int)reader["mixingTime"],
                    (int)reader["mixingTanks"],
                    (AgitatorSpeed)reader["mixingSpeed"]
                    );
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception exc)
            {
                LogToFile.Instance.logALineToFile(exc.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw exc;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();  // Prevents deadlocks in the Db.......
                }
            }

            return taskSchedule;
        }

        #endregion

        #region Mixes

        /// <summary>
        /// Builds a Hashtable of Mixes keyed by MixId from every mixes row. An empty table yields
        /// an empty Hashtable.
        /// </summary>
        public Hashtable loadAllMixes()
        {
            Mixes mixes = null;

            FbTransaction transaction = null;
            FbCommand command = new FbCommand();
            Hashtable mixesTable = new Hashtable();
            FbConnection conn = Connection.Instance.MyConnection;

            string queryString = "SELECT * FROM mixes";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(queryString, conn, transaction);

                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // datotid, dailyuseofmix, usesincelastmidnightcalculation and density are
                    // unboxed as double, so they must be floating-point columns; a decimal column
                    // would throw InvalidCastException. Convert.ToInt64 rounds datotid to the
                    // nearest whole number with halves going to even, so 1234.6 gives 1235 and 2.5
                    // gives 2. LastMixesBatchNo goes through Convert.ToInt32, which accepts any
                    // numeric type and rounds the same way.
                    mixes = new Mixes(
                    (int)reader["mixid"],
                    (string)reader["name"],
                    (int)reader["fermpercent"],
                    (int)reader["fk_pc_id"],
                    Convert.ToInt64((double)reader["datotid"]),
                    (int)reader["proteinsickdays"],
                    (int)reader["proteinregulation"],
                    Convert.ToDouble((double)reader["dailyuseofmix"]),
                    Convert.ToDouble((double)reader["usesincelastmidnightcalculation"]),
                    Convert.ToDouble((double)reader["density"]),
                    Convert.ToInt32(reader["LastMixesBatchNo"])
                    );

                    // A repeated MixId makes Add throw ArgumentException, and the whole load ends
                    // through the catch path.
                    mixesTable.Add(mixes.MixId, mixes);
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception exc)
            {
                LogToFile.Instance.logALineToFile(exc.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw exc;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();  // Prevents deadlocks in the Db.......
                }
            }

            return mixesTable;
        }
       
        /// <summary>
        /// Filters on mixid, not id, and uses the same eleven-value mapping as loadAllMixes. It
        /// returns null when nothing matches.
        /// </summary>
        public Mixes loadSingleMixes(int id)
        {
            Mixes mixes = null;

            FbTransaction transaction = null;
            FbCommand command = new FbCommand();
            FbConnection conn = Connection.Instance.MyConnection;

            string queryString = "SELECT * FROM mixes WHERE mixid = @mixid";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(queryString, conn, transaction);
                command.Parameters.AddWithValue("@mixid", id);

                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    mixes = new Mixes(
                    (int)reader["mixid"],
                    (string)reader["name"],
                    (int)reader["fermpercent"],
                    (int)reader["fk_pc_id"],
                    Convert.ToInt64((double)reader["datotid"]),
                    (int)reader["proteinsickdays"],
                    (int)reader["proteinregulation"],
                    Convert.ToDouble((double)reader["dailyuseofmix"]),
                    Convert.ToDouble((double)reader["usesincelastmidnightcalculation"]),
                    Convert.ToDouble((double)reader["density"]),
                    Convert.ToInt32(reader["LastMixesBatchNo"])
                    );

                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception exc)
            {
                LogToFile.Instance.logALineToFile(exc.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw exc;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();  // Prevents deadlocks in the Db.......
                }
            }

            return mixes;

        }
        #endregion

        #region MixesConsistOf

        /// <summary>
        /// Loads every mixesconsistof row into a Hashtable keyed by Id. An empty table gives an
        /// empty Hashtable.
        /// </summary>
        public Hashtable loadAllMixesConsistOfs()
        {
            MixesConsistOf mixesConsistOf = null;

            FbTransaction transaction = null;
            FbCommand command = new FbCommand();
            Hashtable mixesConsistOfTable = new Hashtable();
            FbConnection conn = Connection.Instance.MyConnection;

            string queryString = "SELECT * FROM mixesconsistof";

            try
            {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(queryString, conn, transaction);

                FbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // componentamount and the two lastintake columns are unboxed as decimal and
                    // widened to double. datotid is a double rounded to long, as in loadAllMixes.
                    // updatemixtureatcomponentempty goes through Convert.ToBoolean on the raw
                    // value, so numeric 0 gives false and any other number gives true.
                    mixesConsistOf = new MixesConsistOf(
                    (int)reader["id"],
                    Convert.ToDouble((decimal) reader["componentamount"]),
                    (int)reader["alternativecomponentid"],
                    (int)reader["digitalagitatorspeed"],
                    (int)reader["analogagitatorspeed"],
                    Convert.ToDouble((decimal)reader["lastintakecalculatedkg"]),
                    Convert.ToDouble((decimal)reader["lastintakeactualkg"]),
                    (int)reader["fk_mixes_id"],
                    (int)reader["fk_component_id"],
                    Convert.ToInt64((double)reader["datotid"]),
                    Convert.ToBoolean(reader["updatemixtureatcomponentempty"]));

                    // As in the other loadAll methods, a repeated Id makes Add throw and sends the
                    // load to the catch path.
                    mixesConsistOfTable.Add(mixesConsistOf.Id, mixesConsistOf);
                }
                reader.Close();

                transaction.Commit();
            }
            catch (Exception exc)
            {
                LogToFile.Instance.logALineToFile(exc.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw exc;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();  // Prevents deadlocks in the Db.......
                }
            }

            return mixesConsistOfTable;
        }
        #endregion
    }
}

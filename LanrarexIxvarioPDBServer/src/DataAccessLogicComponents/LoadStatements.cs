/*
 * Reads users with their settings, plant definitions, the plant definition setting and pens from a
 * Firebird database into entity objects. Each loader takes the one connection held by
 * Connection.Instance, begins a transaction on it, calls Connection.incrementTransactionCount,
 * runs a SELECT, builds one entity per row, closes the reader and commits. The collection loaders
 * return Hashtables keyed by an id read from each row. The single-row loaders return the last
 * matching row, or null when none matches. On any exception a loader logs the stack trace,
 * disposes the latest transaction, calls closeConnection then openConnection on
 * Connection.Instance and rethrows, so the caller gets the exception instead of a partial result.
 */
using System;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
#region loadsInsertsDatabase
    //------------------------------------------------------------------------------------
    /// DATA ACCESS CLASS LoadStatements
    //------------------------------------------------------------------------------------
    public partial class LoadStatements	       
    {
        /// <summary>
        /// Holds no state: each loader fetches the shared connection itself, so one instance can
        /// serve any number of calls in any order.
        /// </summary>
        public LoadStatements()
        {

        }

        //------------------------------------------------------------------------------------
        /// <summary>
        ///loadAllUserData
        /// </summary>
        //------------------------------------------------------------------------------------
        public Hashtable loadAllUserData()
        {
            // Starts null so the catch block can tell whether any transaction was begun before the
            // failure. This loader runs one transaction for all userdata rows, then one more per
            // user for usersettings, so N users cost N + 1 queries and N + 1 calls to
            // incrementTransactionCount; for 3 users that is 4 of each.
            FbTransaction transaction = null;
            // Starts as an empty command so the finally block has an object to dispose even when
            // BeginTransaction throws before the real command is built.
            FbCommand findCommand = new FbCommand();
            // Keyed by UserId converted to a string, not by the int, so lookups must pass a
            // string: users["7"] finds user 7, while users[7] returns null.
            Hashtable users = new Hashtable();
            // All loaders share this single connection from Connection.Instance; the loaders
            // themselves close and reopen it only on the error path.
            FbConnection m_objFBConn = Connection.Instance.MyConnection;
            // SELECT * lets the reader fetch columns by name below, so the column order in
            // userdata does not matter, but every named column must exist or the indexer throws.
            string sSql = "SELECT * FROM userdata";
            try
            {
                //Begin the transaction
                transaction = m_objFBConn.BeginTransaction();
                // Every BeginTransaction in these loaders is followed by this call, so the counter
                // grows by one for each query issued.
                Connection.incrementTransactionCount();
                //Instantiate a new instance of FbCommand
                findCommand = new FbCommand(sSql, m_objFBConn, transaction);               
                //Create an FbDataReader object
                FbDataReader findReader = findCommand.ExecuteReader();
                UserData userDataItem;
                while (findReader.Read())
                {
                    // Each column is cast directly, so a NULL value, which the reader returns as
                    // DBNull, makes the cast throw InvalidCastException and sends the whole load
                    // to the catch block. The stored password goes through EncDec.Decrypt before
                    // it reaches UserData.
                    userDataItem = new UserData((Int32)findReader["tid"], (Int32)findReader["userid"], (String)findReader["username"]
                       , EncDec.Decrypt((String)findReader["userpassword"])
                        , (String)findReader["profession"]
                        , (String)findReader["language"]
                        , (Int32)findReader["isactive"]);
                    // Hashtable.Add throws ArgumentException when two rows share a userid, which
                    // aborts the whole load through the catch block instead of keeping either row.
                    users.Add(userDataItem.UserId.ToString(), userDataItem);
                }//close while read
                // The user reader is closed and its transaction committed before any settings
                // query starts, so the settings loop below runs with no user reader still open on
                // the shared connection.
                findReader.Close();
                transaction.Commit();
                // Settings keys are USER_SETTING values parsed from the text of setting_type: a
                // numeric string parses even when no member has that value, while a name
                // USER_SETTING does not define makes Enum.Parse throw ArgumentException.
                Type en = typeof(USER_SETTING);
                int datatype;
                // Only the UserData objects are changed inside this loop, not the Hashtable, so
                // enumerating users.Values while filling settings does not invalidate the
                // enumerator.
                foreach(UserData user in users.Values)
                {
                    // UserId is an int appended to the SQL text; each user gets its own query and
                    // its own transaction.
                    sSql = "SELECT setting_type, data_type, int_value, double_value, string_value FROM usersettings WHERE user_id = " + user.UserId;
                    transaction = m_objFBConn.BeginTransaction();
                    Connection.incrementTransactionCount();
                    //Instantiate a new instance of FbCommand
                    findCommand = new FbCommand(sSql, m_objFBConn, transaction);
                    //Create an FbDataReader object
                    findReader = findCommand.ExecuteReader();
                    while (findReader.Read())
                    {
                        // data_type selects the column that holds the value: 1 int_value, 2
                        // double_value, 3 string_value, 4 double_value read as DateTime ticks. A
                        // row with any other data_type is skipped and sets nothing. For 1 to 3 the
                        // object is stored as the reader returns it, without conversion.
                        datatype = (Int32)findReader["data_type"];
                        // For data_type 4 the double is rounded to a long by Convert.ToInt64 and
                        // used as ticks: a stored 864000000000.0 becomes 864000000000 ticks, one
                        // day after DateTime.MinValue. A negative value, or one above
                        // DateTime.MaxValue.Ticks, makes the DateTime constructor throw
                        // ArgumentOutOfRangeException.
                        if (datatype == 1)
                            user.UserSettings[Enum.Parse(en, "" + findReader["SETTING_TYPE"])] = findReader["int_value"];
                        else if (datatype == 2)
                            user.UserSettings[Enum.Parse(en, "" + findReader["SETTING_TYPE"])] = findReader["double_value"];
                        else if (datatype == 3)
                            user.UserSettings[Enum.Parse(en, "" + findReader["SETTING_TYPE"])] = findReader["string_value"];
                        else if (datatype == 4)
                            user.UserSettings[Enum.Parse(en, "" + findReader["SETTING_TYPE"])] = new DateTime(Convert.ToInt64((Double)findReader["double_value"]));
                    }//close while read
                    // The reader is closed and the transaction committed inside the loop, so each
                    // user's settings transaction ends before the next user's begins.
                    findReader.Close();
                    transaction.Commit();

                }
               
            }//close try

            catch (Exception localException)
            {
                // The stack trace is written before any cleanup, so the log keeps the failure even
                // if closing or reopening the connection throws as well.
                LogToFile.Instance.logALineToFile(localException.StackTrace, true);
                // Holds the most recently begun transaction, which may already be committed when
                // the failure came later, or null when the first BeginTransaction threw.
                if (transaction != null) transaction.Dispose();
                // Resets the shared connection for every caller of Connection.Instance, not only
                // this loader, before the exception reaches the caller.
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                // Because the return below is skipped, users loaded before the failure are
                // discarded and the caller never receives a partial Hashtable.
                throw localException;
            }

            finally
            {
                // Runs on both the normal path and after the rethrow, so the command assigned last
                // is disposed either way.
                if (findCommand != null)
                findCommand.Dispose();
            }
            // An empty Hashtable, not null, when userdata has no rows.
            return users;
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        ///loadSingleUserData
        /// </summary>
        //------------------------------------------------------------------------------------
        public UserData loadSingleUserData(int tid)
        {
            // Stays null when no userdata row has this tid; that null is returned and the settings
            // query is skipped.
            UserData userDataItem = null;
            FbTransaction transaction = null;
            FbCommand findCommand = new FbCommand();
            FbConnection m_objFBConn = Connection.Instance.MyConnection;
            // Looks the user up by the tid column, whereas loadSingleUserDataFromUserId looks it
            // up by userid; both then fetch settings by the UserId read from the row.
            string sSql =  "SELECT * FROM userdata WHERE tid = " + tid;
            try
            {
                //Begin the transaction
                transaction = m_objFBConn.BeginTransaction();
                Connection.incrementTransactionCount();
                //Instantiate a new instance of FbCommand
                findCommand = new FbCommand(sSql, m_objFBConn, transaction);
                //Create an FbDataReader object
                FbDataReader findReader = findCommand.ExecuteReader();

                // When several rows match, each one replaces the previous object, so the row read
                // last is the one returned.
                while (findReader.Read())
                {
                    userDataItem = new UserData((Int32)findReader["tid"], (Int32)findReader["userid"], (String)findReader["username"]
                        , EncDec.Decrypt((String)findReader["userpassword"])
                        , (String)findReader["profession"]
                        , (String)findReader["language"]
                        , (Int32)findReader["isactive"]);
                }//close while read
         
                findReader.Close();
                transaction.Commit();
                // Settings are fetched only when a user row was found, so an unknown tid costs one
                // query and one transaction instead of two.
                if (userDataItem != null)
                {
                    Type en = typeof(USER_SETTING);
                    // usersettings is filtered on user_id, so this uses the UserId taken from the
                    // row, not the tid the caller passed.
                    sSql = "SELECT setting_type, data_type, int_value, double_value, string_value FROM usersettings WHERE user_id = " + userDataItem.UserId;
                    transaction = m_objFBConn.BeginTransaction();
                    Connection.incrementTransactionCount();
                    //Instantiate a new instance of FbCommand
                    findCommand = new FbCommand(sSql, m_objFBConn, transaction);
                    //Create an FbDataReader object
                    findReader = findCommand.ExecuteReader();
                    while (findReader.Read())
                    {
                        // Same mapping as loadAllUserData: 1, 2 and 3 copy int_value, double_value
                        // or string_value as read, 4 turns double_value into DateTime ticks, and
                        // any other data_type is skipped.
                        int datatype = (Int32)findReader["data_type"];
                        if (datatype == 1)
                            userDataItem.UserSettings[Enum.Parse(en, "" + findReader["SETTING_TYPE"])] = findReader["int_value"];
                        else if (datatype == 2)
                            userDataItem.UserSettings[Enum.Parse(en, "" + findReader["SETTING_TYPE"])] = findReader["double_value"];
                        else if (datatype == 3)
                            userDataItem.UserSettings[Enum.Parse(en, "" + findReader["SETTING_TYPE"])] = findReader["string_value"];
                        else if (datatype == 4)
                            userDataItem.UserSettings[Enum.Parse(en, "" + findReader["SETTING_TYPE"])] = new DateTime(Convert.ToInt64((Double)findReader["double_value"]));
                    }//close while read
                    findReader.Close();
                    transaction.Commit();
                }//close if user not null
            }//close try

            catch (Exception localException)
            {
                LogToFile.Instance.logALineToFile(localException.StackTrace, true);
                // If the settings query failed, the user row's transaction was already committed
                // and this disposes the settings transaction instead.
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw localException;
            }
            finally
            {
                if (findCommand != null)
                    findCommand.Dispose();
            }
            // Null when no row matched; otherwise the user plus every settings row whose data_type
            // was 1 to 4.
            return userDataItem;
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        ///loadSingleUserDataFromUserId
        /// </summary>
        //------------------------------------------------------------------------------------
        public UserData loadSingleUserDataFromUserId(int userId)
        {
            // Same two-step read as loadSingleUserData, but selecting on userid; the one other
            // difference is that the returned object has P_inputoutputcc set to 1.
            UserData userDataItem = null;
            FbTransaction transaction = null;
            FbCommand findCommand = new FbCommand();
            FbConnection m_objFBConn = Connection.Instance.MyConnection;
            string sSql =  "SELECT * FROM userdata WHERE userid = " + userId;
            try
            {
                //Begin the transaction
                transaction = m_objFBConn.BeginTransaction();
                Connection.incrementTransactionCount();
                //Instantiate a new instance of FbCommand
                findCommand = new FbCommand(sSql, m_objFBConn, transaction);
                //Create an FbDataReader object
                FbDataReader findReader = findCommand.ExecuteReader();
                while (findReader.Read())
                {
                    userDataItem = new UserData((Int32)findReader["tid"], (Int32)findReader["userid"], (String)findReader["username"]
                        , EncDec.Decrypt((String)findReader["userpassword"])
                        , (String)findReader["profession"]
                        , (String)findReader["language"]
                        , (Int32)findReader["isactive"]);
                    // Set for every row read here, so the returned object always carries 1;
                    // loadSingleUserData and loadAllUserData do not assign P_inputoutputcc.
                    userDataItem.P_inputoutputcc = 1;
                }//close while read
                findReader.Close();
                transaction.Commit();
                // An unknown userid returns null without querying usersettings.
                if (userDataItem != null)
                {
                    Type en = typeof(USER_SETTING);
                    sSql = "SELECT setting_type, data_type, int_value, double_value, string_value FROM usersettings WHERE user_id = " + userDataItem.UserId;
                    transaction = m_objFBConn.BeginTransaction();
                    Connection.incrementTransactionCount();
                    //Instantiate a new instance of FbCommand
                    findCommand = new FbCommand(sSql, m_objFBConn, transaction);
                    //Create an FbDataReader object
                    findReader = findCommand.ExecuteReader();
                    while (findReader.Read())
                    {
                        int datatype = (Int32)findReader["data_type"];
                        // A setting_type that Enum.Parse rejects throws inside this loop, after
                        // the user row's transaction has already been committed.
                        if (datatype == 1)
                            userDataItem.UserSettings[Enum.Parse(en, "" + findReader["SETTING_TYPE"])] = findReader["int_value"];
                        else if (datatype == 2)
                            userDataItem.UserSettings[Enum.Parse(en, "" + findReader["SETTING_TYPE"])] = findReader["double_value"];
                        else if (datatype == 3)
                            userDataItem.UserSettings[Enum.Parse(en, "" + findReader["SETTING_TYPE"])] = findReader["string_value"];
                        else if (datatype == 4)
                            userDataItem.UserSettings[Enum.Parse(en, "" + findReader["SETTING_TYPE"])] = new DateTime(Convert.ToInt64((Double)findReader["double_value"]));
                    }//close while read
                    findReader.Close();
                    transaction.Commit();
                }//close if user not null
            }//close try

            catch (Exception localException)
            {
                LogToFile.Instance.logALineToFile(localException.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw localException;
            }
            finally
            {
                if (findCommand != null)
                findCommand.Dispose();
            }
            // Null for an unknown userid.
            return userDataItem;
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        ///loadAllPlantDefinition
        /// </summary>
        //------------------------------------------------------------------------------------
        public Hashtable loadAllPlantDefinition()
        {
            // Reads every plantdefinition row in one transaction into a Hashtable keyed by the
            // boxed int Id, so lookups need an int key: fbpcGroups[3] works, fbpcGroups["3"]
            // returns null.
            PlantDefinition plantDefinitionItem = null;
            FbTransaction transaction = null;
            FbCommand findCommand = new FbCommand();
            Hashtable fbpcGroups = new Hashtable();
            FbConnection m_objFBConn = Connection.Instance.MyConnection;
            string sSql = "SELECT * FROM plantdefinition";
            try
            {
                //Begin the transaction
                transaction = m_objFBConn.BeginTransaction();
                Connection.incrementTransactionCount();
                //Instantiate a new instance of FbCommand
                findCommand = new FbCommand(sSql, m_objFBConn, transaction);
                //Create an FbDataReader object
                FbDataReader findReader = findCommand.ExecuteReader();
                // plant_type is turned into its string form and parsed as PLANT_TYPE: a number
                // outside the defined members still parses into an undefined value, while an
                // unknown name makes Enum.Parse throw ArgumentException and aborts the load.
                Type pointer = typeof(PLANT_TYPE);
                while (findReader.Read())
                {
                    plantDefinitionItem = new PlantDefinition((Int32)findReader["id"],
                        (Int32)findReader["scaleno"],
                        (String)findReader["componentname"],
                        (Int32)findReader["visible"],
                        (PLANT_TYPE)Enum.Parse(pointer, "" + findReader["plant_type"]),
                        (Int32)findReader["comp_type"]);
                    // A repeated id makes Hashtable.Add throw ArgumentException, so the load fails
                    // as a whole instead of keeping one of the rows.
                    fbpcGroups.Add(plantDefinitionItem.Id, plantDefinitionItem);
                }//close while read
                findReader.Close();
                transaction.Commit();
            }//close try

            catch (Exception localException)
            {
                LogToFile.Instance.logALineToFile(localException.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw localException;
            }
            finally
            {
                if (findCommand != null)
                findCommand.Dispose();
            }
            // An empty Hashtable when plantdefinition has no rows.
            return fbpcGroups;

        }

        //------------------------------------------------------------------------------------
        /// <summary>
        ///loadSinglePlantDefinition
        /// </summary>
        //------------------------------------------------------------------------------------
        public PlantDefinition loadSinglePlantDefinition(int id)
        {
            // Uses the same row mapping as loadAllPlantDefinition for one id; stays null when
            // nothing matches, and if several rows share the id the last one read wins.
            PlantDefinition plantDefinitionItem = null;
            FbTransaction transaction = null;
            FbCommand findCommand = new FbCommand();
            FbConnection m_objFBConn = Connection.Instance.MyConnection;
            // id is an int, so appending it yields plain digits in the WHERE clause.
            string sSql = "SELECT * FROM plantdefinition WHERE id = " + id;
            try
            {
                //Begin the transaction
                transaction = m_objFBConn.BeginTransaction();
                Connection.incrementTransactionCount();
                //Instantiate a new instance of FbCommand
                findCommand = new FbCommand(sSql, m_objFBConn, transaction);
                //Create an FbDataReader object
                FbDataReader findReader = findCommand.ExecuteReader();
                Type pointer = typeof(PLANT_TYPE);
                while (findReader.Read())
                {
                    plantDefinitionItem = new PlantDefinition((Int32)findReader["id"],
                        (Int32)findReader["scaleno"],
                        (String)findReader["componentname"],
                        (Int32)findReader["visible"],
                        (PLANT_TYPE)Enum.Parse(pointer, "" + findReader["plant_type"]),
                        (Int32)findReader["comp_type"]);
                }//close while read
                findReader.Close();
                transaction.Commit();
            }//close try

            catch (Exception localException)
            {
                LogToFile.Instance.logALineToFile(localException.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw localException;
            }
            finally
            {
                if (findCommand != null)
                findCommand.Dispose();
            }
            return plantDefinitionItem;
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        ///loadPlantDefinitionSetting
        /// </summary>
        //------------------------------------------------------------------------------------
        public PlantDefinitionSetting loadPlantDefinitionSetting()
        {
            // The table is read whole, with no WHERE clause; each row overwrites the previous
            // object, so only the last row read is returned and an empty table yields null.
            PlantDefinitionSetting plantDefinitionItem = null;
            FbTransaction transaction = null;
            FbCommand findCommand = new FbCommand();
            FbConnection m_objFBConn = Connection.Instance.MyConnection;
            string sSql = "SELECT * FROM plantdefinitionsettings";
            try
            {
                //Begin the transaction
                transaction = m_objFBConn.BeginTransaction();
                Connection.incrementTransactionCount();
                //Instantiate a new instance of FbCommand
                findCommand = new FbCommand(sSql, m_objFBConn, transaction);
                //Create an FbDataReader object
                FbDataReader findReader = findCommand.ExecuteReader();
                while (findReader.Read())
                {
                    // numberofscales and backgroundcolor are cast straight to Int32, so a NULL in
                    // either column throws and the method rethrows after resetting the connection.
                    plantDefinitionItem = new PlantDefinitionSetting((Int32)findReader["numberofscales"],
                        (Int32)findReader["backgroundcolor"]);
                }//close while read
                findReader.Close();
                transaction.Commit();
            }//close try

            catch (Exception localException)
            {
                LogToFile.Instance.logALineToFile(localException.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw localException;
            }
            finally
            {
                if (findCommand != null)
                findCommand.Dispose();
            }
            return plantDefinitionItem;
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        ///loadAllPens
        /// </summary>
        //------------------------------------------------------------------------------------
        public Hashtable loadAllPens()
        {
            // Declared outside the try so the catch block can print the Id of the last Pen built
            // before the failure.
            Pen penItem = null;
            FbTransaction transaction = null;
            FbCommand findCommand = new FbCommand();
            // Keyed by the Pen Id as a boxed int; a second active row with the same Id makes
            // Hashtable.Add throw and aborts the load.
            Hashtable fbpcPens = new Hashtable();
            FbConnection m_objFBConn = Connection.Instance.MyConnection;
            // Convert.ToInt32 turns RecStatus.Active into its underlying number before
            // concatenation, so the SQL compares recstatus to digits, not to the enum name.
            string sSql = "SELECT * FROM pen WHERE recstatus =" + Convert.ToInt32(RecStatus.Active);
            try
            {
                //Begin the transaction
                transaction = m_objFBConn.BeginTransaction();
                Connection.incrementTransactionCount();
                //Instantiate a new instance of FbCommand
                findCommand = new FbCommand(sSql, m_objFBConn, transaction);
                //Create an FbDataReader object
                FbDataReader findReader = findCommand.ExecuteReader();
                while (findReader.Read())
                {
                    // oprdatotid and retdatotid come back as Double and Convert.ToInt64 rounds
                    // them half to even, so 12.5 becomes 12 and 13.5 becomes 14. Decimal columns
                    // become double, and deviation must be a one-character string or
                    // Convert.ToChar throws FormatException. The last argument is ThisMachine.Id,
                    // the same for every pen in the load.
                    penItem = new Pen((Int32)findReader["tid"],
                        (Int32)findReader["recstatus"],
                        (Int32)findReader["prevtid"],
                        (Int32)findReader["nexttid"],
                        (Int32)findReader["opraf"],
                        Convert.ToInt64((Double)findReader["oprdatotid"]),
                        (Int32)findReader["retaf"],
                        Convert.ToInt64((Double)findReader["retdatotid"]),
                        (Int32)findReader["id"],
                        (String)findReader["name"],
                        (Int32)findReader["days"],
                        Convert.ToDouble((Decimal)findReader["weight"]),
                        (Int32)findReader["noofsows"],
                        (Int32)findReader["noofpigs"],
                        (Int32)findReader["mixture"],
                        Convert.ToChar((String)findReader["deviation"]),
                        (Int32)findReader["deviationdays"],
                        (Int32)findReader["deviationpercent"],
                        Convert.ToDouble((Decimal)findReader["distributionquantitykg"]),
                        Convert.ToDouble((Decimal)findReader["percentofmaxdailyquantity"]),
                        (Int32)findReader["pendays"],
                        Convert.ToDouble((Decimal)findReader["summation"]),
                        Convert.ToDouble((Decimal)findReader["fixedquantity"]),
                        (Int32)findReader["valvestatus"],
                        (Int32)findReader["fk_feedingvalve_id"],
                        (Int32)findReader["fk_section_id"],
                        (Int32)findReader["fk_section_tid"],
                        (Int32)findReader["fk_group_id"],
                        (Int32)findReader["fk_curve_id"],
                        (String)findReader["multiphasemixture"],
                        (Int32)findReader["prevgroupid"],
                        ProcessControllerHolder.Instance.ThisMachine.Id);
                    //Add object to hashtable
                    fbpcPens.Add(penItem.Id, penItem);

                }//close while read
                findReader.Close();
                transaction.Commit();
            }//close try

            catch (Exception localException)
            {
                // penItem is the failing row only when Add threw on a duplicate Id. When a cast or
                // the constructor failed, it is the previous row, which was already added. It is
                // null when the first row failed.
                if (penItem != null)
                    System.Console.WriteLine(penItem.Id.ToString());
                LogToFile.Instance.logALineToFile(localException.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw localException;
            }
            finally
            {
                if (findCommand != null)
                findCommand.Dispose();
            }
            // An empty Hashtable when no pen row has the active recstatus.
            return fbpcPens;
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        ///loadSinglePen
        /// </summary>
        //------------------------------------------------------------------------------------
        public Pen loadSinglePen(int tid)
        {
            // Unlike loadAllPens, no recstatus filter is applied, so a pen of any status is
            // returned for its tid; the last matching row wins, and null means no match.
            Pen penItem = null;
            FbTransaction transaction = null;
            FbCommand findCommand = new FbCommand();
            FbConnection m_objFBConn = Connection.Instance.MyConnection;
            string sSql = "SELECT * FROM pen WHERE tid = " + tid;
            try
            {
                //Begin the transaction
                transaction = m_objFBConn.BeginTransaction();
                Connection.incrementTransactionCount();
                //Instantiate a new instance of FbCommand
                findCommand = new FbCommand(sSql, m_objFBConn, transaction);
                //Create an FbDataReader object
                FbDataReader findReader = findCommand.ExecuteReader();
                while (findReader.Read())
                {
                    // The argument list matches the one in loadAllPens and loadRetrievalPens line
                    // for line, so a change to the Pen constructor or the pen columns has to be
                    // made in all three.
                    penItem = new Pen((Int32)findReader["tid"],
                        (Int32)findReader["recstatus"],
                        (Int32)findReader["prevtid"],
                        (Int32)findReader["nexttid"],
                        (Int32)findReader["opraf"],
                        Convert.ToInt64((Double)findReader["oprdatotid"]),
                        (Int32)findReader["retaf"],
                        Convert.ToInt64((Double)findReader["retdatotid"]),
                        (Int32)findReader["id"],
                        (String)findReader["name"],
                        (Int32)findReader["days"],
                        Convert.ToDouble((Decimal)findReader["weight"]),
                        (Int32)findReader["noofsows"],
                        (Int32)findReader["noofpigs"],
                        (Int32)findReader["mixture"],
                        Convert.ToChar((String)findReader["deviation"]),
                        (Int32)findReader["deviationdays"],
                        (Int32)findReader["deviationpercent"],
                        Convert.ToDouble((Decimal)findReader["distributionquantitykg"]),
                        Convert.ToDouble((Decimal)findReader["percentofmaxdailyquantity"]),
                        (Int32)findReader["pendays"],
                        Convert.ToDouble((Decimal)findReader["summation"]),
                        Convert.ToDouble((Decimal)findReader["fixedquantity"]),
                        (Int32)findReader["valvestatus"],
                        (Int32)findReader["fk_feedingvalve_id"],
                        (Int32)findReader["fk_section_id"],
                        (Int32)findReader["fk_section_tid"],
                        (Int32)findReader["fk_group_id"],
                        (Int32)findReader["fk_curve_id"],
                        (String)findReader["multiphasemixture"],
                        (Int32)findReader["prevgroupid"],
                        ProcessControllerHolder.Instance.ThisMachine.Id);
                }//close while read
                findReader.Close();
                transaction.Commit();
            }//close try

            catch (Exception localException)
            {
                LogToFile.Instance.logALineToFile(localException.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw localException;
            }
            finally
            {
                if (findCommand != null)
                findCommand.Dispose();
            }
            // Null when no pen row has this tid.
            return penItem;
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        ///loadRetrievalPens
        /// </summary>
        //------------------------------------------------------------------------------------
        public Hashtable loadRetrievalPens()
        {
            // Loads every pen row regardless of recstatus and keys the Hashtable by Tid rather
            // than Id, so rows that share an Id but differ in Tid are all kept, where loadAllPens
            // would throw on Add.
            Pen penItem = null;
            FbTransaction transaction = null;
            FbCommand findCommand = new FbCommand();
            Hashtable fbpcPens = new Hashtable();
            FbConnection m_objFBConn = Connection.Instance.MyConnection;
            // With no WHERE clause, rows of every recstatus are included, unlike the filter in
            // loadAllPens.
            string sSql = "SELECT * FROM pen";
            try
            {
                //Begin the transaction
                transaction = m_objFBConn.BeginTransaction();
                Connection.incrementTransactionCount();
                //Instantiate a new instance of FbCommand
                findCommand = new FbCommand(sSql, m_objFBConn, transaction);
                //Create an FbDataReader object
                FbDataReader findReader = findCommand.ExecuteReader();
                while (findReader.Read())
                {
                    penItem = new Pen((Int32)findReader["tid"],
                        (Int32)findReader["recstatus"],
                        (Int32)findReader["prevtid"],
                        (Int32)findReader["nexttid"],
                        (Int32)findReader["opraf"],
                        Convert.ToInt64((Double)findReader["oprdatotid"]),
                        (Int32)findReader["retaf"],
                        Convert.ToInt64((Double)findReader["retdatotid"]),
                        (Int32)findReader["id"],
                        (String)findReader["name"],
                        (Int32)findReader["days"],
                        Convert.ToDouble((Decimal)findReader["weight"]),
                        (Int32)findReader["noofsows"],
                        (Int32)findReader["noofpigs"],
                        (Int32)findReader["mixture"],
                        Convert.ToChar((String)findReader["deviation"]),
                        (Int32)findReader["deviationdays"],
                        (Int32)findReader["deviationpercent"],
                        Convert.ToDouble((Decimal)findReader["distributionquantitykg"]),
                        Convert.ToDouble((Decimal)findReader["percentofmaxdailyquantity"]),
                        (Int32)findReader["pendays"],
                        Convert.ToDouble((Decimal)findReader["summation"]),
                        Convert.ToDouble((Decimal)findReader["fixedquantity"]),
                        (Int32)findReader["valvestatus"],
                        (Int32)findReader["fk_feedingvalve_id"],
                        (Int32)findReader["fk_section_id"],
                        (Int32)findReader["fk_section_tid"],
                        (Int32)findReader["fk_group_id"],
                        (Int32)findReader["fk_curve_id"],
                        (String)findReader["multiphasemixture"],
                        (Int32)findReader["prevgroupid"],
                        ProcessControllerHolder.Instance.ThisMachine.Id);
                    //Add object to hashtable
                    fbpcPens.Add(penItem.Tid, penItem);
                }//close while read
                findReader.Close();
                transaction.Commit();
            }//close try

            catch (Exception localException)
            {
                // Prints the Id, not the Tid, of the last Pen built, even though this Hashtable is
                // keyed by Tid.
                if (penItem != null)
                    System.Console.WriteLine(penItem.Id.ToString());
                LogToFile.Instance.logALineToFile(localException.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw localException;
            }
            finally
            {
                if (findCommand != null)
                findCommand.Dispose();
            }
            // An empty Hashtable when the pen table has no rows.
            return fbpcPens;
        }
    }
    #endregion loadsInsertsDatabase
}//close namespace

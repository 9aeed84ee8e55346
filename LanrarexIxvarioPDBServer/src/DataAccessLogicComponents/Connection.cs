/*
 * Keeps one shared Firebird connection for the server and runs the transactional database work on
 * it. The Instance property creates the object once: the constructor builds the connection string
 * from the private fields and opens the connection, and then FireBirdUtil sets its properties.
 * Each read of MyConnection closes and reopens the current connection, and after enough reads it
 * replaces it with a new one. generateIdNo, updateTransaction_Command, checkDefaultUsers and
 * AutoBackupRestoreDatabase each take the DatabaseLock.Instance lock before touching the
 * connection, so none of them overlaps another. Errors are written through LogToFile, and some are
 * also printed to the console.
 */
using System;
using System.Text;
using System.Collections;

using FirebirdSql.Data.FirebirdClient;

using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
	/// <summary>
	///		This class is used to handle the connection to Firebird.
	/// </summary>
	public class Connection
	{	
		/// <summary>
		/// Transaction counting hook; intentionally does nothing
		/// </summary>
		public static void incrementTransactionCount()
		{
		}
		
		private static object transactionCountLock = new object();
		
		/// <summary>
		/// Singleton class
		/// </summary>
		private static Connection instance = null;
		/// <summary>
		/// Lazily created shared instance; the getter is the only place the private constructor is
		/// called.
		/// </summary>
		public static Connection Instance
		{
			get 
			{
				// On the first read the object is built, and its constructor has already tried to
				// open the connection before FireBirdUtil sets the Firebird properties; later
				// reads skip both steps.
				if(instance == null)
				{
					instance = new Connection();

					// Set the properties
					FireBirdUtil.Instance.setFirebirdProperties();
				}

				return instance;
			}
		}

		
		/// <summary>
		/// Default constructor
		/// Specifying the IB's interbase properties
		/// </summary>
		private Connection()
		{
			// Exceptions here are logged and swallowed, so Instance still hands out an object. If
			// the connection string or FbConnection constructor throws, myConnection stays null.
			try
			{
				myConnectionString = getURLToDB();
				myConnection = new FbConnection(myConnectionString);
				openConnection();
			}
			catch(Exception ex)
			{	
				string message = ex.Message;
				string stacktrace = ex.StackTrace;
				LogToFile.Instance.logALineToFile(ex.ToString(),true);
			}
		}
		
		/// <summary>
		/// Counts MyConnection reads since the connection was last rebuilt; MyConnection and
		/// AutoBackupRestoreDatabase reset it to 0.
		/// </summary>
		int connectionCounter = 0;
		private FbConnection myConnection;
		
		/// <summary>
		/// Properties
		/// </summary>
		public FbConnection MyConnection
		{
			get 
			{
				try
				{
					// Trace from 0: reads 1 to 501 take the else branch and leave the counter at
					// 501, so read 502 disposes the connection, builds a new one from
					// myConnectionString and resets the counter to 0.
					if(connectionCounter > 500)
					{
						// Exceeded the number of allowed connections
						if(myConnection != null)
						{
							myConnection.Dispose();
							myConnection = new FbConnection(myConnectionString);
							openConnection();	
						
							// Auto reset
							connectionCounter = 0;
						}
					}
					else
					{
						// Close the existing connection
						if(myConnection != null)
							closeConnection();
						
						// Open the connection
						openConnection();
						
						// Increment the connection counte
						connectionCounter++;
					}
				}
				catch(Exception ex)
				{
					LogToFile.Instance.logALineToFile(ex.ToString(),true);
				}
				
				// Returned even when the code above failed and logged an error, so callers can
				// receive a closed or null connection.
				return myConnection;
			}
		}

		/// <summary>
		/// This and the following read-only properties expose the private values that getURLToDB
		/// concatenates into the connection string.
		/// </summary>
		public string Database
		{
			get { return database; }
		}

		public string DbUser
		{
			get { return user; }
		}

		public string DbPassword
		{
			get { return password; }
		}

		/// <summary>
		/// Reads the same field as DbPassword.
		/// </summary>
		public string DbOldPassword
		{
			get { return password; }
		}

		public string Dialect
		{
			get { return dialect; }
		}

		public string Charset
		{
			get { return charset; }
		}

		public string Server
		{
			get { return server; }
		}


		/// <summary>
		/// Set once by the constructor and reused every time a new FbConnection is built, in
		/// MyConnection and in AutoBackupRestoreDatabase.
		/// </summary>
		private string myConnectionString = "";
		/// <summary>
		/// The database file is expected next to the running executable, resolved through the
		/// application domain's base directory.
		/// </summary>
		private string database = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IXVARIO.GDB");
		private string user = "SYSDBA";
		private string password = "CHANGE_ME";
		private string dialect = "1";
		private string charset = "NONE";
		private string server = "localhost";
		DateTime date = DateTime.Now;




		/// <summary>
		/// Joins the private fields into one Firebird key=value string by plain concatenation, with
		/// client pooling on and a 60-second connection lifetime.
		/// </summary>
		public string getURLToDB()
		{
			string connectionString = "";
			connectionString = "Database=" + database + ";User=" + user + ";Password=" + password + ";Dialect=" + dialect +";Charset=" + charset + ";Server=" + server + "; Pooling=true; Connection Lifetime=60;";
			return connectionString;
		}

		/// <summary>
		/// Opens only when the state is not Open. Failures are printed and logged but not rethrown,
		/// so the caller continues with whatever state the connection is left in.
		/// </summary>
		public void openConnection()
		{
			try
			{
				// If myConnection is null, the NullReferenceException is caught and reported with
				// the same console message as a failed open.
				if(myConnection.State != System.Data.ConnectionState.Open)
					myConnection.Open();
			}
			catch(Exception ex)
			{
				Console.WriteLine("IXVARIO.GDB not found. \nMake sure that it exist in the same folder as RunPDBServer.exe");
				Console.WriteLine(ex.Message);
				LogToFile.Instance.logALineToFile(ex.Message.ToString(), true);
			}	
		}
		
		
		/// <summary>
		/// Closes only when the state is not already Closed; failures are logged and printed, not
		/// rethrown.
		/// </summary>
		public void closeConnection()
		{
			try
			{
				if(this.myConnection.State != System.Data.ConnectionState.Closed)
					myConnection.Close();
			}
			catch(Exception ex)
			{
				LogToFile.Instance.logALineToFile(ex.ToString(),true);
				Console.WriteLine(ex.Message);
				Console.WriteLine(ex.StackTrace);
			}
			
		}

		/// <summary>
		/// Generate an Id for when inserting new data rows
		/// </summary>
		/// <param name="key">the key that refers to the right generator id</param>
		public int generateIdNo(string key)
		{
			// Block the financial database for error preventing stuff
			lock(DatabaseLock.Instance)
			{
				// Holds the value read from the table, which is also what the method returns.
				int result = 0;
				int new_generatorid = 0;
				
				// Taken inside the DatabaseLock, so both locks are always acquired in that order
				// here.
				lock(this)
				{
					FbTransaction myTransaction = null;
					string select_string = "SELECT generatorid FROM idgenerator WHERE generatorkey = @GeneratorKey ";

				
					try
					{
						
						// Reading MyConnection closes and reopens the connection (or rebuilds it),
						// so the transaction starts on a freshly opened connection.
						this.myConnection = this.MyConnection;
						myTransaction = this.myConnection.BeginTransaction();
						incrementTransactionCount();
					
						FbCommand select_command = new  FbCommand(select_string, this.myConnection, myTransaction);
						select_command.Parameters.Add("@GeneratorKey", FbDbType.Text).Value = key;
					
						// If no row matches the key, ExecuteScalar gives null and unboxing it to
						// int throws, which sends control to the catch block below.
						result = (int)select_command.ExecuteScalar();
						// Example: a stored generatorid of 41 gives new_generatorid 42; the row is
						// updated to 42 and the method returns 41.
						new_generatorid = result + 1;
					
					
						StringBuilder updateStatement = new StringBuilder(4000);
						updateStatement.Append(" UPDATE idgenerator SET " );
						updateStatement.Append(" GENERATORID = @GeneratorId");
						updateStatement.Append(" WHERE GENERATORKEY = @GeneratorKey");

						FbCommand updateCommand = new FbCommand();
						updateCommand.CommandText = updateStatement.ToString();
					
						updateCommand.Parameters.Add("@GeneratorId", FbDbType.Integer).Value = new_generatorid;
						updateCommand.Parameters.Add("@GeneratorKey", FbDbType.Text).Value = key;

						updateCommand.Connection = this.myConnection;
						updateCommand.Transaction = myTransaction;
						updateCommand.ExecuteNonQuery();
						// The read and the update commit together in one transaction, so the
						// stored counter only advances when both succeed.
						myTransaction.Commit();
						
						select_command.Dispose();
						updateCommand.Dispose();
					} 
					catch(Exception e)
					{
						LogToFile.Instance.logALineToFile(e.StackTrace,true);
						LogToFile.Instance.logALineToFile(e.Message,true);
						// On failure the transaction is rolled back and disposed, the connection
						// is closed and reopened, and the exception is thrown on to the caller.
						if(myTransaction != null) myTransaction.Rollback();
						if(myTransaction != null) myTransaction.Dispose();
						closeConnection();
						openConnection();
						throw e;
					}
				}

				return result;
			}
		}





		/// <summary>
		/// Takes a list of statements and runs them as a single transaction 
		/// </summary>
		public bool updateTransaction_Command(ArrayList statements)
		{
			// Runs under the same lock as the other database methods, so no other transaction on
			// this connection interleaves with the statements.
			lock(DatabaseLock.Instance)
			{
				// Holds the log text of the statement in progress, so the catch block can report
				// it as not saved.
				ArrayList statementLogList = new ArrayList();
				FbTransaction myTransaction = null;
				
				try
				{
					myConnection = MyConnection;
					myTransaction = myConnection.BeginTransaction();
					incrementTransactionCount();
					
					// Every element must be an FbCommand; any other type makes the foreach cast
					// throw, which rolls the transaction back.
					foreach (FbCommand command in statements)
					{
						StringBuilder statementLog = new StringBuilder(4000);						
						
						statementLog.Append(command.CommandText);
						statementLog.Append(", Parameters: ");
						foreach (FbParameter par in command.Parameters)
						{
							statementLog.Append(par.ParameterName);
							statementLog.Append(" set to: ");
							statementLog.Append(par.Value);
							statementLog.Append(" , ");
						}

						// Cleared on each pass, so the list holds only the current statement's
						// text, never earlier ones.
						statementLogList.Clear();
						statementLogList.Add(statementLog);
								
						// Whatever connection or transaction a command arrived with is replaced,
						// so all statements run in this one transaction.
						command.Connection = myConnection;
						command.Transaction = myTransaction;
						command.ExecuteNonQuery();
						
						// Written right after each statement executes, before the transaction
						// commits.
						LogToFile.Instance.logALineToSQLlog("This SQL-statement WAS saved in the database: " + statementLog, false);
						command.Dispose();
					}
					// Commits only after every statement has run; any exception before this rolls
					// them all back.
					myTransaction.Commit();
				} 
				catch(Exception e)
				{	
					LogToFile.Instance.logALineToFile(e.Message, true);
					LogToFile.Instance.logALineToFile(e.StackTrace, true);
					
					foreach(StringBuilder statementLogged in statementLogList)
					{
						LogToFile.Instance.logALineToSQLlog("This SQL-statement WAS NOT saved in the database: " + statementLogged, false);
					}
					
					// Rolls back, disposes the transaction, reconnects and rethrows, so the method
					// never returns false; it either returns true or throws.
					if(myTransaction != null) myTransaction.Rollback();
					if(myTransaction != null) myTransaction.Dispose();
					closeConnection();
					openConnection();
					
					throw e;
				}
				return true;
			}

		}		
	

		
		/*================================================
		 * Check for the default users...
		 *===============================================*/
		public bool checkDefaultUsers()
		{
			// Becomes false when either catch block runs; the inner catch returns it without
			// rethrowing.
			bool success = true;
			bool adminChanged = false;
			FbTransaction myTransaction = null;
			FbCommand cmd;
			FbDataReader dr;

			lock(DatabaseLock.Instance)
			{
				try
				{
					cmd = new FbCommand();
					dr = null;
					myConnection = MyConnection;
					// Every read, insert and update below shares this one transaction and command
					// object, so a failure at any step undoes all of them.
					myTransaction = myConnection.BeginTransaction();
					incrementTransactionCount();	
					cmd.Connection = myConnection;
					cmd.Transaction = myTransaction;
				
					try
					{
						// Prepare the default user settings
						Hashtable settings = new Hashtable();
					
						// Every value put in this table is an int or DateTime.Now, so only the int
						// and DateTime branches of the insert loops below are taken.
						settings[USER_SETTING.COUNTER_ERRORS] = 0;
						settings[USER_SETTING.COUNTER_ERRORS_LIMIT] = 1000;
						settings[USER_SETTING.COUNTER_MISCELANEOUS] = 0;
						settings[USER_SETTING.COUNTER_MISCELANEOUS_LIMIT] = 1000;
						settings[USER_SETTING.COUNTER_RESET_ERRORS] = DateTime.Now;
						settings[USER_SETTING.COUNTER_RESET_MISCELANEOUS] = DateTime.Now;
						settings[USER_SETTING.COUNTER_RESET_TRANSACTIONS] = DateTime.Now;

						settings[USER_SETTING.P1] = 1;
						settings[USER_SETTING.P2] = 1;
						settings[USER_SETTING.P3] = 1;
						settings[USER_SETTING.P4] = 1;
						settings[USER_SETTING.P5] = 0;
						settings[USER_SETTING.P6] = 0;
						settings[USER_SETTING.P7] = 2;
						settings[USER_SETTING.P8] = 2;
						settings[USER_SETTING.P9] = 2;
						settings[USER_SETTING.P10] = 2;
						settings[USER_SETTING.P11] = 2;
						settings[USER_SETTING.P12] = 2;
						settings[USER_SETTING.P13] = 2;
						settings[USER_SETTING.P14] = 2;
						settings[USER_SETTING.P15] = 2;
						settings[USER_SETTING.P16] = 2;
						settings[USER_SETTING.P17] = 2;
						settings[USER_SETTING.P18] = 2;
						settings[USER_SETTING.P19] = 2;
						settings[USER_SETTING.P20] = 2;
						settings[USER_SETTING.P21] = 2;
						settings[USER_SETTING.P22] = 2;
						settings[USER_SETTING.P23] = 2;
						settings[USER_SETTING.P24] = 2;
						settings[USER_SETTING.P25] = 2;
						settings[USER_SETTING.P26] = 2;						
						settings[USER_SETTING.P27] = 2;	
						settings[USER_SETTING.P28] = 2;							
						settings[USER_SETTING.P29] = 2;							
						settings[USER_SETTING.P30] = 2;	
						settings[USER_SETTING.P31] = 2;
						settings[USER_SETTING.P32] = 2;
						settings[USER_SETTING.P33] = 0;	
						settings[USER_SETTING.P34] = 2;							
						settings[USER_SETTING.P35] = 2;							
						settings[USER_SETTING.P36] = 2;	
						settings[USER_SETTING.P37] = 2;
						settings[USER_SETTING.P38] = 2;

						settings[USER_SETTING.ALLOW_ABOVE_MAX_WEIGHT] = 1;
						settings[USER_SETTING.GROSS_WEIGHT_LIMIT] = 10;
						settings[USER_SETTING.ALLOW_ABOVE_TARE_WEIGHT] = 0;
						settings[USER_SETTING.TARE_WEIGHT_LIMIT] = 10;
						settings[USER_SETTING.P_TARE_STOP_ON_SCALE_MOVEMENT] = 0;
						settings[USER_SETTING.P_PROCESS_CONTROL_START] = 2;

						settings[USER_SETTING.SMS_STATUS] = 0;
						settings[USER_SETTING.SMS_RESENDINTERVAL] = 15;
						settings[USER_SETTING.P_ALLOWED_TARE_WEIGHT]= 0;
						settings[USER_SETTING.P_LOAD_ATTEMPT_WINDOW_DELAY] = 0;
						settings[USER_SETTING.P_LOAD_ATTEMPT_DELAY]=0;
						settings[USER_SETTING.P_LOAD_INTERMEDIATE_TIMEOUT]=0;
						settings[USER_SETTING.P_LOAD_TIMEOUT]=0;
						settings[USER_SETTING.P_TIME_TO_TARE]=0;
						settings[USER_SETTING.P_SHOW_SMS_WHEN_BUSY] = 0;
						settings[USER_SETTING.P_LOAD_SCALE_CHANGE_ALLOWED] = 2;
						
						// Check default users
						cmd.CommandText = "SELECT * FROM USERDATA WHERE USERID = 0";
						dr = cmd.ExecuteReader();
						if(dr.Read())
						{
							// Casting the column to string throws if it is null in the database;
							// that exception reaches the inner catch and the method returns false.
							adminChanged = ((string)(dr["USERPASSWORD"])).Equals("admin");
							dr.Close();
							// When the stored password equals the compared literal, it is replaced
							// with the fixed value in the update below.
							if (adminChanged)
							{
								Console.WriteLine("Admin will be updated with a new password...");

								cmd.CommandText = "UPDATE USERDATA SET USERPASSWORD = 'CHANGE_ME' WHERE USERID = 0";
								cmd.ExecuteNonQuery();
								Console.WriteLine("-*-*-*-* password has been changed for user: admin *-*-*-*-");
							}
						}
						else
						{
							// User 0 is missing, so it is inserted, its old settings rows are
							// deleted and one row per entry in the settings table is written.
							Console.WriteLine("Default user1 not found in database, so we insert the user");							
							dr.Close();

							cmd.CommandText = "INSERT INTO USERDATA (TID,USERID,USERPASSWORD,USERNAME,PROFESSION,LANGUAGE,ISACTIVE) VALUES (0,0,'CHANGE_ME','admin','admin','ENG',1)";
							cmd.ExecuteNonQuery();
							
							// Create this user's default settings
							cmd.CommandText = "DELETE FROM USERSETTINGS WHERE user_id = 0";
							cmd.ExecuteNonQuery();

							foreach(DictionaryEntry setting in settings)
							{
								cmd.Parameters.Clear();
								cmd.CommandText = "INSERT INTO usersettings(user_id, setting_type, data_type, int_value, double_value, string_value) " +
												   "VALUES(@userid, @settingtype, @datatype, @intval, @doubleval, @stringval);";

								cmd.Parameters.Add(new FbParameter("@userid", FbDbType.Integer)).Value = 0;
								cmd.Parameters.Add(new FbParameter("@settingtype", FbDbType.Text)).Value = setting.Key;

								// data_type marks which column holds the value: 1 means int_value,
								// and the other value columns are filled with -1 or an empty
								// string.
								if(setting.Value is int)
								{
									cmd.Parameters.Add(new FbParameter("@datatype", FbDbType.Integer )).Value = 1;
									cmd.Parameters.Add(new FbParameter("@intval", FbDbType.Integer )).Value = setting.Value;
									cmd.Parameters.Add(new FbParameter("@doubleval", FbDbType.Double)).Value = -1;
									cmd.Parameters.Add(new FbParameter("@stringval", FbDbType.Text )).Value = "";
								}
								if(setting.Value is double)
								{
									cmd.Parameters.Add(new FbParameter("@datatype", FbDbType.Integer )).Value = 2;
									cmd.Parameters.Add(new FbParameter("@intval", FbDbType.Integer )).Value = -1;
									cmd.Parameters.Add(new FbParameter("@doubleval", FbDbType.Double)).Value = setting.Value;
									cmd.Parameters.Add(new FbParameter("@stringval", FbDbType.Text )).Value = "";
								}
								if(setting.Value is string)
								{
									cmd.Parameters.Add(new FbParameter("@datatype", FbDbType.Integer )).Value = 3;
									cmd.Parameters.Add(new FbParameter("@intval", FbDbType.Integer )).Value = -1;
									cmd.Parameters.Add(new FbParameter("@doubleval", FbDbType.Double)).Value = -1;
									cmd.Parameters.Add(new FbParameter("@stringval", FbDbType.Text )).Value = (string)setting.Value;
								}
								else if(setting.Value is DateTime)
								{
									cmd.Parameters.Add(new FbParameter("@datatype", FbDbType.Integer )).Value = 4;
									cmd.Parameters.Add(new FbParameter("@intval", FbDbType.Integer )).Value = -1;
									cmd.Parameters.Add(new FbParameter("@doubleval", FbDbType.Double)).Value = ((DateTime)setting.Value).Ticks;
									cmd.Parameters.Add(new FbParameter("@stringval", FbDbType.Text )).Value = "";
								}
								cmd.ExecuteNonQuery();
							} // foreach
						} // if/else
						dr.Close();

						// User 1 is checked separately, so it is created even when user 0 already
						// exists.
						cmd.CommandText = "SELECT * FROM USERDATA WHERE USERID = 1";
						dr = cmd.ExecuteReader();
						if(dr.HasRows)
						{
							dr.Close();
						}
						else
						{
							Console.WriteLine("Default user2 not found in database, so we insert the user");
							dr.Close();
							cmd.CommandText = "INSERT INTO USERDATA (TID,USERID,USERPASSWORD,USERNAME,PROFESSION,LANGUAGE,ISACTIVE) VALUES (1,1,'supervisor','supervisor','supervisor','ENG',1)";
							cmd.ExecuteNonQuery();

							// Create this user's default settings
							cmd.CommandText = "DELETE FROM USERSETTINGS WHERE user_id = 1";
							cmd.ExecuteNonQuery();

							// Change to other default values
							settings[USER_SETTING.ALLOW_ABOVE_MAX_WEIGHT] = 0;
							settings[USER_SETTING.P_LOAD_SCALE_CHANGE_ALLOWED] = 0;
							
							foreach(DictionaryEntry setting in settings)
							{
								cmd.Parameters.Clear();
								cmd.CommandText = "INSERT INTO usersettings(user_id, setting_type, data_type, int_value, double_value, string_value) " +
									"VALUES( @userid, @settingtype, @datatype, @intval, @doubleval, @stringval);";

								cmd.Parameters.Add(new FbParameter("@userid", FbDbType.Integer)).Value = 1;
								cmd.Parameters.Add(new FbParameter("@settingtype", FbDbType.Text)).Value = setting.Key;

								if(setting.Value is int)
								{
									cmd.Parameters.Add(new FbParameter("@datatype", FbDbType.Integer )).Value = 1;
									cmd.Parameters.Add(new FbParameter("@intval", FbDbType.Integer )).Value = setting.Value;
									cmd.Parameters.Add(new FbParameter("@doubleval", FbDbType.Double)).Value = -1;
									cmd.Parameters.Add(new FbParameter("@stringval", FbDbType.Text )).Value = "";
								}
								if(setting.Value is double)
								{
									cmd.Parameters.Add(new FbParameter("@datatype", FbDbType.Integer )).Value = 2;
									cmd.Parameters.Add(new FbParameter("@intval", FbDbType.Integer )).Value = -1;
									cmd.Parameters.Add(new FbParameter("@doubleval", FbDbType.Double)).Value = setting.Value;
									cmd.Parameters.Add(new FbParameter("@stringval", FbDbType.Text )).Value = "";
								}
								if(setting.Value is string)
								{
									cmd.Parameters.Add(new FbParameter("@datatype", FbDbType.Integer )).Value = 3;
									cmd.Parameters.Add(new FbParameter("@intval", FbDbType.Integer )).Value = -1;
									cmd.Parameters.Add(new FbParameter("@doubleval", FbDbType.Double)).Value = -1;
									cmd.Parameters.Add(new FbParameter("@stringval", FbDbType.Text )).Value = (string)setting.Value;
								}
								else if(setting.Value is DateTime)
								{
									cmd.Parameters.Add(new FbParameter("@datatype", FbDbType.Integer )).Value = 4;
									cmd.Parameters.Add(new FbParameter("@intval", FbDbType.Integer )).Value = -1;
									cmd.Parameters.Add(new FbParameter("@doubleval", FbDbType.Double)).Value = ((DateTime)setting.Value).Ticks;
									cmd.Parameters.Add(new FbParameter("@stringval", FbDbType.Text )).Value = "";
								}
								cmd.ExecuteNonQuery();
							} // foreach

						}
						
						// Check the new parameter settings
						ArrayList existingSettings = new ArrayList();
						
						dr.Close();
						cmd.Parameters.Clear();
						// Collects the setting names already stored for user 1, including any rows
						// inserted just above.
						cmd.CommandText = "SELECT * FROM USERSETTINGS WHERE USER_ID = 1";
						dr = cmd.ExecuteReader();
						while(dr.Read())
						{
							existingSettings.Add((string)(dr["SETTING_TYPE"]));
						}
						dr.Close();
						
						// Look for settings in USER_SETTING, that doesnt exist in DB (BackOffice)
						string[] userSettings = Enum.GetNames(typeof(USER_SETTING)) ;
						foreach(string setting in userSettings)
						{
							// Only enum names with the P_ prefix are checked; each one missing for
							// user 1 is added as an int setting with value 2.
							if(setting.StartsWith("P_") && !existingSettings.Contains(setting))
							{
								// Add it...
								cmd.Parameters.Clear();
								cmd.CommandText = "INSERT INTO usersettings(user_id, setting_type, data_type, int_value, double_value, string_value) " +
									"VALUES(@userid, @settingtype, @datatype, @intval, @doubleval, @stringval);";
								
								cmd.Parameters.Add(new FbParameter("@userid", FbDbType.Integer)).Value = 1;
								cmd.Parameters.Add(new FbParameter("@settingtype", FbDbType.Text)).Value = setting;
								cmd.Parameters.Add(new FbParameter("@datatype", FbDbType.Integer )).Value = 1;
								cmd.Parameters.Add(new FbParameter("@intval", FbDbType.Integer )).Value = 2;
								cmd.Parameters.Add(new FbParameter("@doubleval", FbDbType.Double)).Value = -1;
								cmd.Parameters.Add(new FbParameter("@stringval", FbDbType.Text )).Value = "";
								cmd.ExecuteNonQuery();							
							}
						}
						
						// Set every integer setting of user 1 to the value 2
						cmd.Parameters.Clear();
						// The update has no data_type filter, so every user 1 row gets int_value
						// 2, including DateTime rows and the two settings set to 0 above.
						cmd.CommandText = "UPDATE usersettings SET int_value=@intval WHERE user_id=@userid;";
						cmd.Parameters.Add(new FbParameter("@userid", FbDbType.Integer)).Value = 1;
						cmd.Parameters.Add(new FbParameter("@intval", FbDbType.Integer )).Value = 2;
						cmd.ExecuteNonQuery();
						
						dr.Close();
						myTransaction.Commit();
					}
					catch(Exception ex)
					{
						// Errors inside the transaction roll it back and are not rethrown; the
						// caller only sees success become false.
						success = false;
						if(myTransaction != null)
							myTransaction.Rollback();
					}
					finally
					{
						if(cmd != null)
							cmd.Dispose();
					
						// The connection is closed whatever the outcome; the next read of
						// MyConnection opens it again.
						if(myConnection != null)
							myConnection.Close();
					}
				}
				catch(Exception ex)
				{
					// Reached when building the command, reading MyConnection or starting the
					// transaction fails; unlike the inner catch, it rethrows.
					success = false;
					throw;
				}
			}

			return success;
		}


		/// <summary>
		/// Closes the connection, runs the automatic backup/restore and opens the connection again
		/// </summary>
		public void AutoBackupRestoreDatabase()
		{
			// The lock keeps every other database method off the connection while it is closed for
			// the backup and restore.
			lock(DatabaseLock.Instance)
			{
				// Close connection
				if(myConnection != null)
				{
					// Closed and disposed before FireBirdUtil runs, with the read counter reset as
					// the connection will be rebuilt; skipped when no connection exists.
					myConnection.Close();
					myConnection.Dispose();
					connectionCounter = 0;
				}
			
				// Do the backup
				FireBirdUtil.Instance.AutoBackupRestoreDatabase();
			
				// Open the connection again
				myConnection = new FbConnection(myConnectionString);
				// A new FbConnection is always built from the stored connection string, even when
				// none existed before the backup.
				openConnection();
			}
		}
	}

}

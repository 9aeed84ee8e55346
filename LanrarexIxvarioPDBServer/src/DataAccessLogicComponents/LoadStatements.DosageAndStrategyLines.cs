/*
 * Loads program lines of five kinds from the programline table into business entities: water
 * dosage, tank emptying, strategy, go-to-and-do and return. Each kind has a loadAll method that
 * selects rows by their programlinetype code, keeps only rows whose isactive column is 0, and
 * gathers them in a Hashtable keyed by entity Id. Each kind also has a loadSingle method that
 * selects one row by id and returns it as that entity, or null. Every method runs on the shared
 * Connection.Instance.MyConnection inside a transaction it begins, counts with
 * Connection.incrementTransactionCount and commits. On any failure it logs, drops the transaction,
 * closes and reopens that shared connection, and rethrows.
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
		/// <summary>
		/// Returns a Hashtable mapping each kept row's Id to a WaterDosage built from it; when no
		/// row matches, the table is returned empty rather than null.
		/// </summary>
		public Hashtable loadAllWaterDosage()
		{
			WaterDosage Temp = null;
			FbTransaction myTran = null;
			FbCommand myCmd = new FbCommand();
			Hashtable myHashtable=new Hashtable();
			FbConnection myConn=Connection.Instance.MyConnection;
			// The enum member is converted to its integer code and concatenated into the WHERE
			// clause, so the query selects rows by the numeric programlinetype stored in the
			// table.
			String sql = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.ENQUEUETYPE_WATERDOSAGE);
			try
			{
				// The transaction is opened on the shared connection object, so every caller of
				// these loaders runs its reads on the same connection.
				myTran = myConn.BeginTransaction();
				// The counter is bumped right after the transaction begins and before anything
				// else can fail, so each started transaction is counted once, including ones that
				// later end in the catch block.
				Connection.incrementTransactionCount();
				myCmd = new FbCommand(sql,myConn,myTran);
				FbDataReader myRdr = myCmd.ExecuteReader();
				while(myRdr.Read())
				{
					// Rows pass only when isactive converts to exactly 0; a row holding 1 or any
					// other value is skipped, and a NULL isactive makes Convert.ToInt32 throw,
					// which ends the whole load through the catch block.
					if(Convert.ToInt32(myRdr["isactive"]) == 0)
					{

						// Arguments are positional, so their order must match the WaterDosage
						// constructor. The (int) casts unbox and need the column value to be a
						// boxed Int32, else they throw InvalidCastException, while Convert.ToInt32
						// also accepts other numeric types. smallint8 becomes a bool through
						// Convert.ToBoolean, so 0 gives false and any non-zero value, such as 2,
						// gives true.
						Temp = new WaterDosage(
							(int)myRdr["id"],
							Convert.ToInt32(myRdr["programlinetype"]),
							Convert.ToInt32(myRdr["stepnumber"]),
							Convert.ToInt32(myRdr["scaleid"]),
							Convert.ToInt32(myRdr["digitalagitatorspeed"]),
							Convert.ToInt32(myRdr["analogagitatorspeed"]),
							Convert.ToInt32(myRdr["fk_programprocess_number"]),
							Convert.ToInt32(myRdr["isactive"]),
							(int)myRdr["smallint1"],
							(int)myRdr["smallint2"],
							(int)myRdr["smallint3"],
							(int)myRdr["smallint4"],
							(int)myRdr["smallint5"],
							(int)myRdr["smallint6"],
							(int)myRdr["smallint7"],
							Convert.ToBoolean(myRdr["smallint8"])
							);
						// Hashtable.Add throws ArgumentException when the key is already present,
						// so two kept rows with the same Id abort the load through the catch
						// block.
						myHashtable.Add(Temp.Id,Temp);

					}//if(Convert.ToInt32(myRdr["isactive"]) == 0)
				}//while(myRdr.Read())
				// The reader reads through this transaction, so it is closed before the
				// transaction is committed.
				myRdr.Close();
				myTran.Commit();
				
			}
			catch (Exception e)
			{
				// Only the stack trace is written to the log file, not the exception message.
				LogToFile.Instance.logALineToFile(e.StackTrace,true);
				if (myTran != null) myTran.Dispose();
				Connection.Instance.closeConnection();
				// Closing and reopening the shared connection means the next loader called after a
				// failure begins its own transaction on a freshly opened connection.
				Connection.Instance.openConnection();
				throw e;
			}
			finally//guarantee that the cmd will get dispose no mater what
			{
				// This runs on success and on failure, so the command built with the transaction
				// is disposed either way.
				if(myCmd != null)
				{
					myCmd.Dispose();
				}
			}
			return myHashtable;
		}

		/// <summary>
		/// Reads the programline row with the given id and returns it as a WaterDosage, or null
		/// when no row has that id.
		/// </summary>
		public WaterDosage loadSingleWaterDosage(Int32 id)
		{
			WaterDosage Temp = null;
			FbTransaction myTran = null;
			FbCommand myCmd = new FbCommand();
			FbConnection myConn=Connection.Instance.MyConnection;
			// Only the id is used in the filter, with no check of programlinetype or isactive, so
			// a row of another kind or with a non-zero isactive is still mapped as a WaterDosage.
			String sql = "SELECT * FROM programline WHERE id = " + id;
			try
			{
				myTran = myConn.BeginTransaction();
				Connection.incrementTransactionCount();
				myCmd = new FbCommand(sql,myConn,myTran);
				FbDataReader myRdr = myCmd.ExecuteReader();
				while(myRdr.Read())
				{


					// Each row read overwrites Temp, so if more than one row matched, the last one
					// read is returned.
					Temp = new WaterDosage(
						  (int)myRdr["id"],
						Convert.ToInt32(myRdr["programlinetype"]),
						Convert.ToInt32(myRdr["stepnumber"]),
						Convert.ToInt32(myRdr["scaleid"]),
						Convert.ToInt32(myRdr["digitalagitatorspeed"]),
						Convert.ToInt32(myRdr["analogagitatorspeed"]),
						Convert.ToInt32(myRdr["fk_programprocess_number"]),
						Convert.ToInt32(myRdr["isactive"]),
						(int)myRdr["smallint1"],
						(int)myRdr["smallint2"],
						(int)myRdr["smallint3"],
						(int)myRdr["smallint4"],
						(int)myRdr["smallint5"],
						(int)myRdr["smallint6"],
						(int)myRdr["smallint7"],
						Convert.ToBoolean(myRdr["smallint8"])
						);
				

				}//while(myRdr.Read())
				myRdr.Close();
				myTran.Commit();
				
			}
			catch (Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace,true);
				if (myTran != null) myTran.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally//guarantee that the cmd will get dispose no mater what
			{
				if(myCmd != null)
				{
					myCmd.Dispose();
				}
			}
			// Temp keeps its initial null when the reader returned no row.
			return Temp;
		}
		/// <summary>
		/// Same flow as loadAllWaterDosage, but it selects tank-emptying rows and builds
		/// TankEmptying entities keyed by Id.
		/// </summary>
		public Hashtable loadAllTankEmptying()
		{
			TankEmptying Temp = null;
			FbTransaction myTran = null;
			FbCommand myCmd = new FbCommand();
			Hashtable myHashtable=new Hashtable();
			FbConnection myConn=Connection.Instance.MyConnection;
			String sql = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.ENQUEUETYPE_TANKEMPTYING);
			try
			{
				myTran = myConn.BeginTransaction();
				Connection.incrementTransactionCount();
				myCmd = new FbCommand(sql,myConn,myTran);
				FbDataReader myRdr = myCmd.ExecuteReader();
				while(myRdr.Read())
				{
					if(Convert.ToInt32(myRdr["isactive"]) == 0)
					{

						// Unlike the water dosage mapping, this one reads decimal1 and decimal2
						// between smallint2 and smallint3 and converts them to double, and it has
						// no boolean flag. The argument order must follow the TankEmptying
						// constructor.
						Temp = new TankEmptying(
							(int)myRdr["id"],
							Convert.ToInt32(myRdr["programlinetype"]),
							Convert.ToInt32(myRdr["stepnumber"]),
							Convert.ToInt32(myRdr["scaleid"]),
							Convert.ToInt32(myRdr["digitalagitatorspeed"]),
							Convert.ToInt32(myRdr["analogagitatorspeed"]),
							Convert.ToInt32(myRdr["fk_programprocess_number"]),
							Convert.ToInt32(myRdr["isactive"]),
							(int)myRdr["smallint1"],
							(int)myRdr["smallint2"],
							Convert.ToDouble(myRdr["decimal1"]),
							Convert.ToDouble(myRdr["decimal2"]),	
							(int)myRdr["smallint3"],
							(int)myRdr["smallint4"],
							(int)myRdr["smallint5"],
							(int)myRdr["smallint6"]
							);
						myHashtable.Add(Temp.Id,Temp);

					}//if(Convert.ToInt32(myRdr["isactive"]) == 0)
				}//while(myRdr.Read())
				myRdr.Close();
				myTran.Commit();
				
			}
			catch (Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace,true);
				if (myTran != null) myTran.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally//guarantee that the cmd will get dispose no mater what
			{
				if(myCmd != null)
				{
					myCmd.Dispose();
				}
			}
			return myHashtable;
		}

		/// <summary>
		/// Reads one row by id as a TankEmptying, with no check of its programlinetype or isactive,
		/// and returns null when nothing matches.
		/// </summary>
		public TankEmptying loadSingleTankEmptying(Int32 id)
		{
			TankEmptying Temp = null;
			FbTransaction myTran = null;
			FbCommand myCmd = new FbCommand();
			FbConnection myConn=Connection.Instance.MyConnection;
			String sql = "SELECT * FROM programline WHERE id = " + id;
			try
			{
				myTran = myConn.BeginTransaction();
				Connection.incrementTransactionCount();
				myCmd = new FbCommand(sql,myConn,myTran);
				FbDataReader myRdr = myCmd.ExecuteReader();
				while(myRdr.Read())
				{


					// When several rows match, the last one read wins, because each read
					// overwrites Temp.
					Temp = new TankEmptying(
							(int)myRdr["id"],
							Convert.ToInt32(myRdr["programlinetype"]),
							Convert.ToInt32(myRdr["stepnumber"]),
							Convert.ToInt32(myRdr["scaleid"]),
							Convert.ToInt32(myRdr["digitalagitatorspeed"]),
							Convert.ToInt32(myRdr["analogagitatorspeed"]),
							Convert.ToInt32(myRdr["fk_programprocess_number"]),
							Convert.ToInt32(myRdr["isactive"]),
							(int)myRdr["smallint1"],
							(int)myRdr["smallint2"],
							Convert.ToDouble(myRdr["decimal1"]),
							Convert.ToDouble(myRdr["decimal2"]),	
							(int)myRdr["smallint3"],
							(int)myRdr["smallint4"],
							(int)myRdr["smallint5"],
							(int)myRdr["smallint6"]
						);
				

				}//while(myRdr.Read())
				myRdr.Close();
				myTran.Commit();
				
			}
			catch (Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace,true);
				if (myTran != null) myTran.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally//guarantee that the cmd will get dispose no mater what
			{
				if(myCmd != null)
				{
					myCmd.Dispose();
				}
			}
			return Temp;
		}
		/// <summary>
		/// Same flow as the other loadAll methods, but for strategy rows, and it maps the widest
		/// column set in this class.
		/// </summary>
		public Hashtable loadAllStrategy()
		{
			Strategy Temp = null;
			FbTransaction myTran = null;
			FbCommand myCmd = new FbCommand();
			Hashtable myHashtable=new Hashtable();
			FbConnection myConn=Connection.Instance.MyConnection;
			String sql = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.ENQUEUETYPE_STRATEGY);
			try
			{
				myTran = myConn.BeginTransaction();
				Connection.incrementTransactionCount();
				myCmd = new FbCommand(sql,myConn,myTran);
				FbDataReader myRdr = myCmd.ExecuteReader();
				while(myRdr.Read())
				{
					if(Convert.ToInt32(myRdr["isactive"]) == 0)
					{

						// doubleprecision goes through Convert.ToInt64. If it arrives as a double,
						// it is rounded to the nearest whole number, with ties going to the even
						// value, so 2.5 gives 2 and 3.5 gives 4. smallint14 becomes a bool, where
						// 0 gives false and any other value gives true.
						Temp = new Strategy(
							(int)myRdr["id"],
							Convert.ToInt32(myRdr["programlinetype"]),
							Convert.ToInt32(myRdr["stepnumber"]),
							Convert.ToInt32(myRdr["scaleid"]),
							Convert.ToInt32(myRdr["digitalagitatorspeed"]),
							Convert.ToInt32(myRdr["analogagitatorspeed"]),
							Convert.ToInt32(myRdr["fk_programprocess_number"]),
							Convert.ToInt32(myRdr["isactive"]),
							(int)myRdr["smallint1"],
							(int)myRdr["smallint2"],
							(int)myRdr["smallint3"],
							(int)myRdr["smallint4"],
							(int)myRdr["smallint5"],
							(int)myRdr["smallint6"],
							Convert.ToInt64(myRdr["doubleprecision"]),
							(int)myRdr["smallint7"],
							(int)myRdr["smallint8"],
							(int)myRdr["smallint9"],
							(int)myRdr["smallint10"],
							(int)myRdr["smallint11"],
							(int)myRdr["smallint12"],
							(int)myRdr["smallint13"],
							Convert.ToBoolean(myRdr["smallint14"])
							);
						myHashtable.Add(Temp.Id,Temp);

					}//if(Convert.ToInt32(myRdr["isactive"]) == 0)
				}//while(myRdr.Read())
				myRdr.Close();
				myTran.Commit();
				
			}
			catch (Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace,true);
				if (myTran != null) myTran.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally//guarantee that the cmd will get dispose no mater what
			{
				if(myCmd != null)
				{
					myCmd.Dispose();
				}
			}
			return myHashtable;
		}

		/// <summary>
		/// Reads one row by id as a Strategy, with no check of its programlinetype or isactive, and
		/// returns null when no row has that id.
		/// </summary>
		public Strategy loadSingleStrategy(Int32 id)
		{
			Strategy Temp = null;
			FbTransaction myTran = null;
			FbCommand myCmd = new FbCommand();
			FbConnection myConn=Connection.Instance.MyConnection;
			String sql = "SELECT * FROM programline WHERE id = " + id;
			try
			{
				myTran = myConn.BeginTransaction();
				Connection.incrementTransactionCount();
				myCmd = new FbCommand(sql,myConn,myTran);
				FbDataReader myRdr = myCmd.ExecuteReader();
				while(myRdr.Read())
				{


					// The mapping must stay identical to the one in loadAllStrategy, so that a
					// strategy loaded singly matches the same strategy loaded in bulk.
					Temp = new Strategy(
							(int)myRdr["id"],
							Convert.ToInt32(myRdr["programlinetype"]),
							Convert.ToInt32(myRdr["stepnumber"]),
							Convert.ToInt32(myRdr["scaleid"]),
							Convert.ToInt32(myRdr["digitalagitatorspeed"]),
							Convert.ToInt32(myRdr["analogagitatorspeed"]),
							Convert.ToInt32(myRdr["fk_programprocess_number"]),
							Convert.ToInt32(myRdr["isactive"]),
							(int)myRdr["smallint1"],
							(int)myRdr["smallint2"],
							(int)myRdr["smallint3"],
							(int)myRdr["smallint4"],
							(int)myRdr["smallint5"],
							(int)myRdr["smallint6"],
							Convert.ToInt64(myRdr["doubleprecision"]),
							(int)myRdr["smallint7"],
							(int)myRdr["smallint8"],
							(int)myRdr["smallint9"],
							(int)myRdr["smallint10"],
							(int)myRdr["smallint11"],
							(int)myRdr["smallint12"],
							(int)myRdr["smallint13"],
							Convert.ToBoolean(myRdr["smallint14"])
						);
				

				}//while(myRdr.Read())
				myRdr.Close();
				myTran.Commit();
				
			}
			catch (Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace,true);
				if (myTran != null) myTran.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally//guarantee that the cmd will get dispose no mater what
			{
				if(myCmd != null)
				{
					myCmd.Dispose();
				}
			}
			return Temp;
		}
		/// <summary>
		/// Same flow as the other loadAll methods, but for go-to-and-do rows keyed by Id.
		/// </summary>
		public Hashtable loadAllGoToAndDo()
		{
			GoToAndDo Temp = null;
			FbTransaction myTran = null;
			FbCommand myCmd = new FbCommand();
			Hashtable myHashtable=new Hashtable();
			FbConnection myConn=Connection.Instance.MyConnection;
			String sql = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.ENQUEUETYPE_GOTOANDDO);
			try
			{
				myTran = myConn.BeginTransaction();
				Connection.incrementTransactionCount();
				myCmd = new FbCommand(sql,myConn,myTran);
				FbDataReader myRdr = myCmd.ExecuteReader();
				while(myRdr.Read())
				{
					if(Convert.ToInt32(myRdr["isactive"]) == 0)
					{

						// This mapping skips digitalagitatorspeed and analogagitatorspeed and
						// passes fk_programprocess_number right after scaleid. It reads
						// doubleprecision as Int64 between smallint2 and smallint3, in the order
						// the GoToAndDo constructor expects.
						Temp = new GoToAndDo(
							(int)myRdr["id"],
							Convert.ToInt32(myRdr["programlinetype"]),
							Convert.ToInt32(myRdr["stepnumber"]),
							Convert.ToInt32(myRdr["scaleid"]),
							Convert.ToInt32(myRdr["fk_programprocess_number"]),
							Convert.ToInt32(myRdr["isactive"]),
							(int)myRdr["smallint1"],
							(int)myRdr["smallint2"],
							Convert.ToInt64(myRdr["doubleprecision"]),
							(int)myRdr["smallint3"],
							(int)myRdr["smallint4"],
							(int)myRdr["smallint5"],
							(int)myRdr["smallint6"],
							(int)myRdr["smallint7"],
							(int)myRdr["smallint8"]						
							);
						myHashtable.Add(Temp.Id,Temp);

					}//if(Convert.ToInt32(myRdr["isactive"]) == 0)
				}//while(myRdr.Read())
				myRdr.Close();
				myTran.Commit();
				
			}
			catch (Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace,true);
				if (myTran != null) myTran.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally//guarantee that the cmd will get dispose no mater what
			{
				if(myCmd != null)
				{
					myCmd.Dispose();
				}
			}
			return myHashtable;
		}

		/// <summary>
		/// Reads one row by id as a GoToAndDo, with no check of its programlinetype or isactive,
		/// and returns null when the id is absent.
		/// </summary>
		public GoToAndDo loadSingleGoToAndDo(Int32 id)
		{
			GoToAndDo Temp = null;
			FbTransaction myTran = null;
			FbCommand myCmd = new FbCommand();
			FbConnection myConn=Connection.Instance.MyConnection;
			String sql = "SELECT * FROM programline WHERE id = " + id;
			try
			{
				myTran = myConn.BeginTransaction();
				Connection.incrementTransactionCount();
				myCmd = new FbCommand(sql,myConn,myTran);
				FbDataReader myRdr = myCmd.ExecuteReader();
				while(myRdr.Read())
				{


					// If several rows match, the last one read is the one returned.
					Temp = new GoToAndDo(
							(int)myRdr["id"],
							Convert.ToInt32(myRdr["programlinetype"]),
							Convert.ToInt32(myRdr["stepnumber"]),
							Convert.ToInt32(myRdr["scaleid"]),
							Convert.ToInt32(myRdr["fk_programprocess_number"]),
							Convert.ToInt32(myRdr["isactive"]),
							(int)myRdr["smallint1"],
							(int)myRdr["smallint2"],
							Convert.ToInt64(myRdr["doubleprecision"]),
							(int)myRdr["smallint3"],
							(int)myRdr["smallint4"],
							(int)myRdr["smallint5"],
							(int)myRdr["smallint6"],
							(int)myRdr["smallint7"],
							(int)myRdr["smallint8"]						
						);
				

				}//while(myRdr.Read())
				myRdr.Close();
				myTran.Commit();
				
			}
			catch (Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace,true);
				if (myTran != null) myTran.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally//guarantee that the cmd will get dispose no mater what
			{
				if(myCmd != null)
				{
					myCmd.Dispose();
				}
			}
			return Temp;
		}
		/// <summary>
		/// Same flow as the other loadAll methods, but for return rows, and it maps only the shared
		/// columns.
		/// </summary>
		public Hashtable loadAllReturn()
		{
			Return Temp = null;
			FbTransaction myTran = null;
			FbCommand myCmd = new FbCommand();
			Hashtable myHashtable=new Hashtable();
			FbConnection myConn=Connection.Instance.MyConnection;
			String sql = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.ENQUEUETYPE_RETURN);
			try
			{
				myTran = myConn.BeginTransaction();
				Connection.incrementTransactionCount();
				myCmd = new FbCommand(sql,myConn,myTran);
				FbDataReader myRdr = myCmd.ExecuteReader();
				while(myRdr.Read())
				{
					if(Convert.ToInt32(myRdr["isactive"]) == 0)
					{

						// Only id, programlinetype, stepnumber, scaleid, fk_programprocess_number
						// and isactive are read. The smallint, decimal and doubleprecision columns
						// of a return row play no part in the entity.
						Temp = new Return(
							(int)myRdr["id"],
							Convert.ToInt32(myRdr["programlinetype"]),
							Convert.ToInt32(myRdr["stepnumber"]),
							Convert.ToInt32(myRdr["scaleid"]),
							Convert.ToInt32(myRdr["fk_programprocess_number"]),
							Convert.ToInt32(myRdr["isactive"])
						);
						myHashtable.Add(Temp.Id,Temp);

					}//if(Convert.ToInt32(myRdr["isactive"]) == 0)
				}//while(myRdr.Read())
				myRdr.Close();
				myTran.Commit();
				
			}
			catch (Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace,true);
				if (myTran != null) myTran.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally//guarantee that the cmd will get dispose no mater what
			{
				if(myCmd != null)
				{
					myCmd.Dispose();
				}
			}
			return myHashtable;
		}

		/// <summary>
		/// Reads one row by id as a Return, with no check of its programlinetype or isactive, and
		/// returns null when no row has that id.
		/// </summary>
		public Return loadSingleReturn(Int32 id)
		{
			Return Temp = null;
			FbTransaction myTran = null;
			FbCommand myCmd = new FbCommand();
			FbConnection myConn=Connection.Instance.MyConnection;
			String sql = "SELECT * FROM programline WHERE id = " + id;
			try
			{
				myTran = myConn.BeginTransaction();
				Connection.incrementTransactionCount();
				myCmd = new FbCommand(sql,myConn,myTran);
				FbDataReader myRdr = myCmd.ExecuteReader();
				while(myRdr.Read())
				{


					// A row of any kind with that id gets through, since a Return needs only the
					// six shared columns.
					Temp = new Return(
							(int)myRdr["id"],
							Convert.ToInt32(myRdr["programlinetype"]),
							Convert.ToInt32(myRdr["stepnumber"]),
							Convert.ToInt32(myRdr["scaleid"]),
							Convert.ToInt32(myRdr["fk_programprocess_number"]),
							Convert.ToInt32(myRdr["isactive"])
						);
				

				}//while(myRdr.Read())
				myRdr.Close();
				myTran.Commit();
				
			}
			catch (Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace,true);
				if (myTran != null) myTran.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally//guarantee that the cmd will get dispose no mater what
			{
				if(myCmd != null)
				{
					myCmd.Dispose();
				}
			}
			// A null result means the query found no row with the given id; a failed query raises
			// an exception instead.
			return Temp;
		}
	}

 }

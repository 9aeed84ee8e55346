/*
 * Reads program lines, mixsilos and command processes from a Firebird database over the shared
 * Connection.Instance connection and turns each row into a business entity. Every query follows
 * the same steps: begin a transaction, bump the transaction counter, run a SELECT, map columns by
 * name with casts, close the reader, then commit. On any exception the stack trace is logged, the
 * transaction disposed, the shared connection closed and reopened, and the exception rethrown. The
 * mixsilo loaders run a second query on the silo table and copy stock and alarm values from silo
 * id (mixsilo id + 100) onto the mixsilo. Command processes get their steps through
 * loadAllCommandSteps once their own read is committed.
 */
using System;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
	/**
	 * Name:  LoadStatements
	 * 
	 * Der SQL-Code für das LADEN von Datensätzen aus der PDB.			 
	 */
	public partial class LoadStatements
	{

		/// <summary>
		/// Loads the programline row with the given id as a ResidueFreeIntake, or returns null when
		/// no row matches. programlinetype is not checked, so a row of any type with that id is
		/// mapped into the intake layout.
		/// </summary>
		public ResidueFreeIntake loadSingleResidueFreeIntake(int id)
		{
			ResidueFreeIntake resObj = null;
			FbTransaction transact = null;
			FbCommand cmd = new FbCommand();
			FbConnection conn = Connection.Instance.MyConnection;
			string strSql = "SELECT * FROM programline WHERE id = @id";
			try 
			{
				transact = conn.BeginTransaction();
                Connection.incrementTransactionCount();
				cmd = new FbCommand(strSql, conn, transact);
				cmd.Parameters.AddWithValue("@id", id);
				FbDataReader aRead = cmd.ExecuteReader();
				// id is queried by equality, so at most one row is expected; if several came back,
				// the last one read would be the one returned.
				while (aRead.Read()) 
				{
					// Columns read as Int16 are unboxed as Int16 and then widened, while the
					// smallintN columns are unboxed straight to int; unboxing needs the exact
					// stored type, so a type mismatch or a DBNull value throws
					// InvalidCastException. The intake layout is smallint1-8, decimal1,
					// smallint9-18, decimal2, smallint19, and smallint20 as a flag where any
					// nonzero value is true.
					resObj = new ResidueFreeIntake((int)aRead["id"],
						Convert.ToInt32((Int16)aRead["programlinetype"]),
						Convert.ToInt32((Int16)aRead["stepnumber"]),
						Convert.ToInt32((Int16)aRead["scaleid"]),
						Convert.ToInt32((Int16)aRead["digitalagitatorspeed"]),
						Convert.ToInt32((Int16)aRead["analogagitatorspeed"]),
						Convert.ToInt32((Int16)aRead["fk_programprocess_number"]),
						Convert.ToInt32((Int16)aRead["isactive"]),
						(int)aRead["smallint1"],
						(int)aRead["smallint2"],
						(int)aRead["smallint3"],
						(int)aRead["smallint4"],
						(int)aRead["smallint5"],
						(int)aRead["smallint6"],
						(int)aRead["smallint7"],
						(int)aRead["smallint8"],
						Convert.ToDouble((decimal)aRead["decimal1"]),
						(int)aRead["smallint9"],
						(int)aRead["smallint10"],
						(int)aRead["smallint11"],
						(int)aRead["smallint12"],
						(int)aRead["smallint13"],
						(int)aRead["smallint14"],
						(int)aRead["smallint15"],
						(int)aRead["smallint16"],
						(int)aRead["smallint17"],
						(int)aRead["smallint18"],
						Convert.ToDouble((decimal)aRead["decimal2"]),
						(int)aRead["smallint19"],
						Convert.ToBoolean((int)aRead["smallint20"])
						);
				}
				// The reader is closed before the commit so the transaction has no open cursor
				// when it ends.
				aRead.Close();
				transact.Commit();
			}
			catch (Exception ex) 
			{
				// The shared connection is closed and reopened so later loaders start on a fresh
				// connection. The exception still reaches the caller, so no partial object is
				// returned.
				LogToFile.Instance.logALineToFile(ex.StackTrace, true);
				if (transact != null) transact.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw ex;
			}
			finally 
			{
				// The command is disposed on both the success and the failure path.
				if (cmd != null) cmd.Dispose();
			}
			return resObj;
		}

		/// <summary>
		/// Returns a Hashtable keyed by Id holding every ResidueFreeFeeding line whose isactive
		/// column is 0. An empty table is returned when nothing matches. Hashtable.Add throws
		/// ArgumentException if two rows share an Id.
		/// </summary>
		public Hashtable loadAllResidueFreeFeeding()
		{
			ResidueFreeFeeding resObj = null;
			FbTransaction transact = null;
			FbCommand cmd = new FbCommand();
			Hashtable resHt = new Hashtable();
			FbConnection conn = Connection.Instance.MyConnection;
			// The enum member is concatenated into the SQL as its numeric value, so only rows of
			// the feeding type reach the reader.
			string strSql = "SELECT * FROM programline WHERE programlinetype = " + Convert.ToInt32(ProgramLineType.ResidueFreeFeeding);
			try 
			{
				transact = conn.BeginTransaction();
                Connection.incrementTransactionCount();
				cmd = new FbCommand(strSql, conn, transact);
				FbDataReader aRead = cmd.ExecuteReader();
				while (aRead.Read()) 
				{
					// The isactive filter runs here in code, not in the SQL; rows with any value
					// other than 0 are read but skipped.
					if (Convert.ToInt32((Int16)aRead["isactive"]) == 0) 
					{
						// The feeding layout differs from the intake one: it has smallint1-15 and
						// no decimal columns, and smallint16 becomes the boolean (nonzero is
						// true).
						resObj = new ResidueFreeFeeding((int)aRead["id"],
							Convert.ToInt32((Int16)aRead["programlinetype"]),
							Convert.ToInt32((Int16)aRead["stepnumber"]),
							Convert.ToInt32((Int16)aRead["scaleid"]),
							Convert.ToInt32((Int16)aRead["digitalagitatorspeed"]),
							Convert.ToInt32((Int16)aRead["analogagitatorspeed"]),
							Convert.ToInt32((Int16)aRead["fk_programprocess_number"]),
							Convert.ToInt32((Int16)aRead["isactive"]),
							(int)aRead["smallint1"],
							(int)aRead["smallint2"],
							(int)aRead["smallint3"],
							(int)aRead["smallint4"],
							(int)aRead["smallint5"],
							(int)aRead["smallint6"],
							(int)aRead["smallint7"],
							(int)aRead["smallint8"],
							(int)aRead["smallint9"],
							(int)aRead["smallint10"],
							(int)aRead["smallint11"],
							(int)aRead["smallint12"],
							(int)aRead["smallint13"],
							(int)aRead["smallint14"],
							(int)aRead["smallint15"],
							Convert.ToBoolean((int)aRead["smallint16"])
							);
						resHt.Add(resObj.Id, resObj);
					}
				  }
				aRead.Close();
				transact.Commit();
			}
			catch (Exception ex) 
			{
				LogToFile.Instance.logALineToFile(ex.StackTrace, true);
				if (transact != null) transact.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw ex;
			}
			finally 
			{
				if (cmd != null) cmd.Dispose();
			}
			return resHt;
		}

		/// <summary>
		/// Loads one programline row by id in the feeding layout, or returns null. Unlike
		/// loadAllResidueFreeFeeding, it applies neither the type filter nor the isactive filter.
		/// </summary>
		public ResidueFreeFeeding loadSingleResidueFreeFeeding(int id)
		{
			ResidueFreeFeeding resObj = null;
			FbTransaction transact = null;
			FbCommand cmd = new FbCommand();
			FbConnection conn = Connection.Instance.MyConnection;
			string strSql = "SELECT * FROM programline WHERE id = @id";
			try 
			{
				transact = conn.BeginTransaction();
                Connection.incrementTransactionCount();
				cmd = new FbCommand(strSql, conn, transact);
				cmd.Parameters.AddWithValue("@id", id);
				FbDataReader aRead = cmd.ExecuteReader();
				while (aRead.Read()) 
				{
					resObj = new ResidueFreeFeeding((int)aRead["id"],
						Convert.ToInt32((Int16)aRead["programlinetype"]),
						Convert.ToInt32((Int16)aRead["stepnumber"]),
						Convert.ToInt32((Int16)aRead["scaleid"]),
						Convert.ToInt32((Int16)aRead["digitalagitatorspeed"]),
						Convert.ToInt32((Int16)aRead["analogagitatorspeed"]),
						Convert.ToInt32((Int16)aRead["fk_programprocess_number"]),
						Convert.ToInt32((Int16)aRead["isactive"]),
						(int)aRead["smallint1"],
						(int)aRead["smallint2"],
						(int)aRead["smallint3"],
						(int)aRead["smallint4"],
						(int)aRead["smallint5"],
						(int)aRead["smallint6"],
						(int)aRead["smallint7"],
						(int)aRead["smallint8"],
						(int)aRead["smallint9"],
						(int)aRead["smallint10"],
						(int)aRead["smallint11"],
						(int)aRead["smallint12"],
						(int)aRead["smallint13"],
						(int)aRead["smallint14"],
						(int)aRead["smallint15"],
						Convert.ToBoolean((int)aRead["smallint16"])
						); 
				}
				aRead.Close();
				transact.Commit();
			}
			catch (Exception ex) 
			{
				LogToFile.Instance.logALineToFile(ex.StackTrace, true);
				if (transact != null) transact.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw ex;
			}
			finally 
			{
				if (cmd != null) cmd.Dispose();
			}
			return resObj;
		}

		/// <summary>
		/// Builds every mixsilo in two phases. It first reads the mixsilo table, then reads silos
		/// with ids of 100 and up, and copies each matching silo's values onto its mixsilo. The
		/// result is a new Hashtable keyed by MixsiloId.
		/// </summary>
		public Hashtable loadAllMixsilos()
		{
			MP_Mixsilo resObj = null;
			FbTransaction transact = null;
			FbCommand cmd = new FbCommand();
			Hashtable resHt = new Hashtable();
			FbConnection conn = Connection.Instance.MyConnection;
			string strSql = "SELECT * FROM mixsilo";
			try 
			{
				transact = conn.BeginTransaction();
                Connection.incrementTransactionCount();
				cmd = new FbCommand(strSql, conn, transact);
				FbDataReader aRead = cmd.ExecuteReader();
				while (aRead.Read()) 
				{
					resObj = new MP_Mixsilo(
						(int)aRead["mixsiloid"],
						(int)aRead["outletid"],
						Convert.ToDouble((decimal)aRead["percentofdailyquantity"]),
						(int)aRead["mixtureid"],
						(String)aRead["multiphasemixtureid"],
						(int)aRead["numberoforderswaiting"],
						(int)aRead["mixsilotopsensorpriority"],
						(int)aRead["mixsilomiddlesensorpriority"],
						(int)aRead["mixsilobottomsensorpriority"],
						Convert.ToDouble((decimal)aRead["mixsilotopsensorcontentkg"]),
						Convert.ToDouble((decimal)aRead["mixsilomiddlesensorcontentkg"]),
						Convert.ToDouble((decimal)aRead["mixsilobottomsensorcontentkg"]),
						Convert.ToDouble((decimal)aRead["orderamountkgtopsensor"]),
						Convert.ToDouble((decimal)aRead["orderamountkgmiddlesensor"]),
						Convert.ToDouble((decimal)aRead["orderamountkgbottomsensor"]),
						(int)aRead["sectionid"],
						(int)aRead["penpcid"]
						);
					// Rows are keyed by MixsiloId, which the merge below relies on to find the
					// matching silo.
					resHt.Add(resObj.MixsiloId, resObj);
				}
				aRead.Close();
				transact.Commit();
			}
			catch (Exception ex) 
			{
				LogToFile.Instance.logALineToFile(ex.StackTrace, true);
				if (transact != null) transact.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw ex;
			}
			// LOAD ALARM LIMITS FOR SILO
			Silo resObj2 = null;
			// The first phase has no finally block, so this phase is reached only after the first
			// one has committed. The local variables are reset and reused for the silo query.
			transact = null;
			cmd = new FbCommand();
			Hashtable resHt2 = new Hashtable();
			conn = Connection.Instance.MyConnection;
			// Only silos with ids from 100 upward are loaded. These are the ones paired with
			// mixsilos, silo id = mixsilo id + 100.
			strSql = "SELECT * FROM silo where id >= 100";
			try 
			{
				transact = conn.BeginTransaction();
                Connection.incrementTransactionCount();
				cmd = new FbCommand(strSql, conn, transact);
				FbDataReader aRead = cmd.ExecuteReader();
				while (aRead.Read()) 
				{
					// actualcontentkg, totalconsumption and the two usage columns are unboxed as
					// double, while alarmlimit and maxlimit are stored as decimal and converted.
					resObj2 = new Silo(
						(int)aRead["id"],
						(string)aRead["name"],
						Convert.ToDouble((decimal)aRead["alarmlimit"]),
						Convert.ToDouble((decimal)aRead["maxlimit"]),
						(double)aRead["actualcontentkg"],
						(double)aRead["totalconsumption"],
						(int)aRead["pcid"],
						(int)aRead["scaleid"],
						Convert.ToDouble((double)aRead["dailyuseofcomponent"]),
						Convert.ToDouble((double)aRead["usesincelastmidnightcalculation"]),
						(int)aRead["intakeatpcid"],
						(int)aRead["intakeatscaleid"],
						(int)aRead["mixsiloid"]
						);
					// Keyed by silo id, such as 103, to match the lookup key built in the merge
					// loop.
					resHt2.Add(resObj2.Id, resObj2);
				}
				aRead.Close();
				transact.Commit();
			}
			catch (Exception ex) 
			{
				LogToFile.Instance.logALineToFile(ex.StackTrace, true);
				if (transact != null) transact.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw ex;
			}
			finally 
			{
				if (cmd != null) cmd.Dispose();
			}
			// Every loaded mixsilo goes into the result, whether or not it has a silo. Unmatched
			// ones keep only the values their constructor set.
			Hashtable resHash = new Hashtable();
			foreach (MP_Mixsilo mix in resHt.Values) 
			{
				// The Hashtable indexer returns null for a missing key, and casting null to Silo
				// gives null. Mixsilo 3, for example, looks up silo 103 and is left unchanged if
				// that silo is absent.
				resObj2 = (Silo) resHt2[mix.MixsiloId+100];
				if (!(resObj2== null)) 
				{
					mix.ActualContentKg = resObj2.ActualContentKg;
					mix.AlarmLimit = resObj2.AlarmLimit;
					mix.AllBatchesAL = resObj2.AllBatchesAL;
					mix.BatchAL = resObj2.BatchAL;
					mix.DailyUseOfComponent = resObj2.DailyUseOfComponent;
					// Id takes the silo's id, such as 103, while MixsiloId stays 3 and remains the
					// key of the returned table.
					mix.Id = resObj2.Id;
					mix.MaxLimit = resObj2.MaxLimit;
					mix.Name = resObj2.Name;
					mix.PcId = resObj2.PcId;
					mix.ScaleId = resObj2.ScaleId;
					mix.TotalConsumption = resObj2.TotalConsumption;
					mix.UseSinceLastMidnightCalculation = resObj2.UseSinceLastMidnightCalculation;
				}
				resHash.Add(mix.MixsiloId, mix);
			}
			
			return resHash;
		}

		/// <summary>
		/// Loads one mixsilo and merges in the values of its paired silo. Returns null if the
		/// mixsilo row is missing, even when the silo exists.
		/// </summary>
		public MP_Mixsilo loadSingleMixsilo(int mixsiloId)
		{
			MP_Mixsilo resObj = null;
			FbTransaction transact = null;
			FbCommand cmd = new FbCommand();
			FbConnection conn = Connection.Instance.MyConnection;
			string strSql = "SELECT * FROM mixsilo where mixsiloid = @mixsiloid";
			try 
			{
				transact = conn.BeginTransaction();
                Connection.incrementTransactionCount();
				cmd = new FbCommand(strSql, conn, transact);
				cmd.Parameters.AddWithValue("@mixsiloid", mixsiloId);
				FbDataReader aRead = cmd.ExecuteReader();
				while (aRead.Read()) 
				{
					resObj = new MP_Mixsilo(
						(int)aRead["mixsiloid"],
						(int)aRead["outletid"],
						Convert.ToDouble((decimal)aRead["percentofdailyquantity"]),
						(int)aRead["mixtureid"],
						(string)aRead["multiphasemixtureid"],
						(int)aRead["numberoforderswaiting"],
						(int)aRead["mixsilotopsensorpriority"],
						(int)aRead["mixsilomiddlesensorpriority"],
						(int)aRead["mixsilobottomsensorpriority"],
						Convert.ToDouble((decimal)aRead["mixsilotopsensorcontentkg"]),
						Convert.ToDouble((decimal)aRead["mixsilomiddlesensorcontentkg"]),
						Convert.ToDouble((decimal)aRead["mixsilobottomsensorcontentkg"]),
						Convert.ToDouble((decimal)aRead["orderamountkgtopsensor"]),
						Convert.ToDouble((decimal)aRead["orderamountkgmiddlesensor"]),
						Convert.ToDouble((decimal)aRead["orderamountkgbottomsensor"]),
						(int)aRead["sectionid"],
						(int)aRead["penpcid"]
						);
				}
				aRead.Close();
				transact.Commit();
			}
			catch (Exception ex) 
			{
				LogToFile.Instance.logALineToFile(ex.StackTrace, true);
				if (transact != null) transact.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw ex;
			}
			// LOAD ALARM LIMITS FOR SILO
			Silo resObj2 = null;
			transact = null;
			cmd = new FbCommand();
			Hashtable resHt2 = new Hashtable();
			conn = Connection.Instance.MyConnection;
			strSql = "SELECT * FROM silo where id = @id";
			try 
			{
				transact = conn.BeginTransaction();
                Connection.incrementTransactionCount();
				cmd = new FbCommand(strSql, conn, transact);
				// The silo is looked up by the same offset as in loadAllMixsilos; mixsiloId 7
				// queries silo id 107.
				cmd.Parameters.AddWithValue("@id", 100+mixsiloId);
				FbDataReader aRead = cmd.ExecuteReader();
				while (aRead.Read()) 
				{
					resObj2 = new Silo(
						(int)aRead["id"],
						(string)aRead["name"],
						Convert.ToDouble((decimal)aRead["alarmlimit"]),
						Convert.ToDouble((decimal)aRead["maxlimit"]),
						(double)aRead["actualcontentkg"],
						(double)aRead["totalconsumption"],
						(int)aRead["pcid"],
						(int)aRead["scaleid"],
						Convert.ToDouble((double)aRead["dailyuseofcomponent"]),
						Convert.ToDouble((double)aRead["usesincelastmidnightcalculation"]),
						(int)aRead["intakeatpcid"],
						(int)aRead["intakeatscaleid"],
						(int)aRead["mixsiloid"]
						);
				}
				aRead.Close();
				transact.Commit();
			}
			catch (Exception ex) 
			{
				LogToFile.Instance.logALineToFile(ex.StackTrace, true);
				if (transact != null) transact.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw ex;
			}
			finally 
			{
				if (cmd != null) cmd.Dispose();
			}
			// Values are copied only when both rows were found. A mixsilo without a silo is
			// returned with its constructor values only.
			if (!(resObj2== null) && !(resObj== null)) 
			{
				resObj.ActualContentKg = resObj2.ActualContentKg;
				resObj.AlarmLimit = resObj2.AlarmLimit;
				resObj.AllBatchesAL = resObj2.AllBatchesAL;
				resObj.BatchAL = resObj2.BatchAL;
				resObj.DailyUseOfComponent = resObj2.DailyUseOfComponent;
				resObj.Id = resObj2.Id;
				resObj.MaxLimit = resObj2.MaxLimit;
				resObj.Name = resObj2.Name;
				resObj.PcId = resObj2.PcId;
				resObj.ScaleId = resObj2.ScaleId;
				resObj.TotalConsumption = resObj2.TotalConsumption;
				resObj.UseSinceLastMidnightCalculation = resObj2.UseSinceLastMidnightCalculation;
			}
			return resObj;
		}

		/// <summary>
		/// Loads every command process keyed by CommandProcessId, then attaches the steps of each
		/// one. Hashtable.Add throws ArgumentException on a duplicate id.
		/// </summary>
		public Hashtable loadAllCommandProcess()
		{
			CommandProcess resObj = null;
			FbTransaction transact = null;
			FbCommand cmd = new FbCommand();
			Hashtable resHt = new Hashtable();
			FbConnection conn = Connection.Instance.MyConnection;
			string strSql = "SELECT * FROM commandprocess";
			try 
			{
				transact = conn.BeginTransaction();
                Connection.incrementTransactionCount();
				cmd = new FbCommand(strSql, conn, transact);
				FbDataReader aRead = cmd.ExecuteReader();
				while (aRead.Read()) 
				{
					// The empty Hashtable is a placeholder; the loop after the commit replaces it
					// with the loaded steps.
					resObj = new CommandProcess(
						(int)aRead["commandprocessid"],
						(int)aRead["commandprocesstype"],
						(int)aRead["commandstate"],
						(int)aRead["createdbyprogramprocessId"],
						(int)aRead["createdbyprogramprocessstepno"],
						(int)aRead["restartcommandProcessid"],
						(int)aRead["restartcommandstepno"],
						(int)aRead["actiontype"],
						(int)aRead["scaleId"],
						(int)aRead["mixsiloId"],
						Convert.ToInt64((double)aRead["starttime"]),
						(int)aRead["transferamount"],
						(int)aRead["mixid"],
						(int)aRead["mixid1"],
						(int)aRead["mixid2"],
						new Hashtable()
						);
					resHt.Add(resObj.CommandProcessId, resObj);
				}
				aRead.Close();
				transact.Commit();
				// Steps are loaded only after this reader is closed and the transaction committed,
				// so the step queries don't run alongside the open cursor. An exception from
				// loadAllCommandSteps still lands in the catch below, which disposes the committed
				// transaction, reconnects and rethrows.
				foreach (CommandProcess cp in resHt.Values) 
				{
					cp.CommandStepHT = loadAllCommandSteps(cp.CommandProcessId);
				}
			}
			catch (Exception ex) 
			{
				LogToFile.Instance.logALineToFile(ex.StackTrace, true);
				if (transact != null) transact.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw ex;
			}
			finally 
			{
				if (cmd != null) cmd.Dispose();
			}
			return resHt;
		}

	}
}

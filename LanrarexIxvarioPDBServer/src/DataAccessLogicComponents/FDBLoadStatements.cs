/*
 * Reads rows from the FarmDB tables through the Firebird client, turns each row into a business
 * entity, and returns the entities in an ArrayList. Every load method follows the same path. It
 * takes the shared connection from the FDBConnection singleton, begins a transaction, calls the
 * Connection transaction counter, runs one SELECT, maps each row, closes the reader and commits.
 * Most methods take a fromTicks and toTicks pair, and several of them put it in a BETWEEN clause
 * on a time column stored as double ticks. On any exception the stack trace is logged, the
 * transaction is disposed, the Connection singleton closes and reopens, and the exception is
 * rethrown.
 */
using System;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
	/// <summary>
	/// All the DB-statements of loading objects from FarmDB.
	/// </summary>
	public class FDBLoadStatements
	{
		/// <summary>
		/// The class keeps no fields, so any instance can run any load. The state the methods share
		/// lives in the FDBConnection and Connection singletons.
		/// </summary>
		public FDBLoadStatements()
		{
		}

		/// <summary>
		/// Returns every stored batch whose number is above 2, read in one transaction on the
		/// shared FarmDB connection. Each field is cast straight to its expected type, so a NULL in
		/// any of these columns ends the whole load with an InvalidCastException.
		/// </summary>
		public ArrayList loadBatches(long fromTicks, long toTicks)
		{
			// Declared outside the loop and overwritten for every row; each batch is either added
			// or dropped before the next Read.
			Batch myBatch = null;
            FbTransaction trans = null;
			// This first command exists so the finally block always has something to dispose. It
			// is replaced once the transaction exists, so if BeginTransaction throws, it is this
			// empty command that gets disposed.
			FbCommand command = new FbCommand();
            var returnBatches = new ArrayList();

			// The connection is taken from the singleton and is not opened here, so it must
			// already be open before any load is called, or BeginTransaction fails and the catch
			// path runs.
			FbConnection conn = FDBConnection.Instance.MyFDBConnection;
			// Columns are read by name below, so their order in the table does not matter, but
			// every named column must exist or the reader's indexer throws.
			string strSql = "SELECT * FROM batch";
			try
			{
				trans = conn.BeginTransaction();
				// The counter is called right after the transaction starts and before any row is
				// read, so it is reached for every begun transaction, whether or not that
				// transaction later commits.
				Connection.incrementTransactionCount();
                command = new FbCommand(strSql, conn, trans);
                var reader = command.ExecuteReader();
				// Each cast unboxes the field and must match its stored .NET type exactly: (int)
				// works only on an integer column and (decimal) only on a numeric one.
				// PreviousBatchNo goes through Convert.ToInt32 instead, which accepts any numeric
				// type and rounds halves to even, so 7.5 becomes 8 and 6.5 becomes 6.
				while(reader.Read())
				{
					// Time values are stored as double precision and rounded to whole ticks here,
					// so a stored 6.35e17 becomes the long 635000000000000000.
					myBatch = new Batch(
						(int)reader["batchno"],
						Convert.ToInt64((double)reader["deliverydate"]),
						(string)reader["suppliername"],
						(string)reader["supplierbatchno"],
						Convert.ToDouble((decimal)reader["price"]),
						Convert.ToDouble((decimal)reader["amount"]),
						(int)reader["scaleid"],
						(int)reader["siloid"],
						Convert.ToDouble((decimal)reader["ana_v_1"]),
						Convert.ToDouble((decimal)reader["ana_v_2"]),
						Convert.ToDouble((decimal)reader["ana_v_3"]),
						Convert.ToDouble((decimal)reader["ana_v_4"]),
						Convert.ToDouble((decimal)reader["ana_v_5"]),
						Convert.ToDouble((decimal)reader["ana_v_6"]),
						Convert.ToDouble((decimal)reader["ana_v_7"]),
						Convert.ToDouble((decimal)reader["ana_v_8"]),
						Convert.ToDouble((decimal)reader["ana_v_9"]),
						Convert.ToDouble((decimal)reader["ana_v_10"]),
						Convert.ToDouble((decimal)reader["ana_v_11"]),
						Convert.ToDouble((decimal)reader["ana_v_12"]),
						(int)reader["actualfermpercent"],
						(int)reader["fk_ifmix_id"],
						(int)reader["ifmixid1"],
						(int)reader["ifmixid2"],
						(int)reader["remotepcid"],
						(int)reader["remotecomponentid"],
                        (int)reader["activeonsilo"],
                        (int)reader["percentmix1"],
                        (int)reader["percentmix2"],
                        Convert.ToInt32(reader["PreviousBatchNo"])
					);
					//Only add if other than supplier batch
					if(myBatch.BatchNo > 2)
					{
						// Batch numbers 1 and 2 are supplier batches and are left out of the
						// result.
						returnBatches.Add(myBatch);
					}
				}
				// The reader runs inside trans, so it is closed before the transaction is
				// committed.
				reader.Close();
				// Nothing is written, so the commit only ends the transaction and releases its
				// snapshot.
				trans.Commit();
			}
			catch(Exception e)
			{
				// On any failure the transaction is dropped and the shared connection is closed
				// and reopened, so the next load starts on a fresh connection. The exception is
				// then passed on to the caller, and no partial list is returned.
				LogToFile.Instance.logALineToFile(e.StackTrace, true);
				if (trans != null) trans.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				// By the time the caller sees the exception, the reconnect has already happened,
				// so a retry by the caller runs on the reopened connection.
				throw e;
			}
			finally
			{
				// The command is disposed on both the normal and the failing path.
				if (command != null)
				{
					command.Dispose();
				}
			}
			// Reached only after a successful commit; an empty table gives an empty list rather
			// than null.
			return returnBatches;
		}
		
		/// <summary>
		/// Returns every row of batchconsistof, with the same casting, rollback and reconnect rules
		/// as loadBatches.
		/// </summary>
		public ArrayList loadBatchConsistOfs(long fromTicks, long toTicks)
		{
			// Reused for each row, as in loadBatches; the list below holds every constructed
			// entry.
			BatchConsistOf myBatchConsistOf = null;
            FbTransaction trans = null;
			FbCommand command = new FbCommand();
            var returnBatchConsistOfs = new ArrayList();

			FbConnection conn = FDBConnection.Instance.MyFDBConnection;
			string strSql = "SELECT * FROM batchconsistof";
			try
			{
				trans = conn.BeginTransaction();
				Connection.incrementTransactionCount();
                command = new FbCommand(strSql, conn, trans);
                var reader = command.ExecuteReader();
				// Only id goes through rounding, because the foreign keys are read as plain ints.
				// Convert.ToInt64 rounds halves to even, so a stored 12.5 becomes 12 and 13.5
				// becomes 14.
				while(reader.Read())
				{
					// The id is stored as a double and rounded to a long.
					myBatchConsistOf = new BatchConsistOf(
						Convert.ToInt64((double)reader["id"]),
						Convert.ToDouble((decimal)reader["componentamount"]),
						(int)reader["fk_component_id"],
						(int)reader["fk_batch_id"],
						(int)reader["fk_componentbatch_id"],
						Convert.ToDouble((decimal)reader["calculatedamount"]),
						(int)reader["remotepcid"],
						(int)reader["showongui"]
					);
					// No batch-number filter is applied here, so entries that refer to batches 1
					// and 2 are returned even though loadBatches leaves those batches out.
					returnBatchConsistOfs.Add(myBatchConsistOf);
				}
				reader.Close();
				// Commits only after the reader is closed, the same order loadBatches keeps.
				trans.Commit();
			}
			catch(Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace, true);
				if (trans != null) trans.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally
			{
				if (command != null)
				{
					command.Dispose();
				}
			}
			// The list keeps the order in which the reader returned the rows, since the query has
			// no ORDER BY.
			return returnBatchConsistOfs;
		}
		
		/// <summary>
		/// Returns only components that have a name, because rows whose name is empty or NULL are
		/// filtered out in the query.
		/// </summary>
		public ArrayList loadComponents(long fromTicks, long toTicks)
		{
			Component myComponent = null;
            FbTransaction trans = null;
			FbCommand command = new FbCommand();
            var returnComponents = new ArrayList();

			FbConnection conn = FDBConnection.Instance.MyFDBConnection;
			// Both tests are needed, since in SQL a NULL name does not satisfy "name <> ''".
			string strSql = "SELECT * FROM component WHERE name <> '' AND NOT name IS NULL";
			try
			{
				trans = conn.BeginTransaction();
				Connection.incrementTransactionCount();
                command = new FbCommand(strSql, conn, trans);
                var reader = command.ExecuteReader();
				while(reader.Read())
				{
					// dailyuseofcomponent and expecteddailyuseofcomponent are unboxed as double,
					// so those columns must be stored as double. triviaboundary, intakerate and
					// replacementfactor must be numeric columns that arrive as decimal.
					myComponent = new Component(
						(int)reader["id"],
						(string)reader["name"],
						(int)reader["preparationtime"],
						(int)reader["pausetime"],
						Convert.ToDouble((decimal)reader["triviaboundary"]),
						(int)reader["color"],
						(int)reader["minratekg"],
						(int)reader["minratesec"],
						Convert.ToDouble((decimal)reader["intakerate"]),
						(int)reader["componenttype"],
						(int)reader["extractspeed"],
						(int)reader["replacementcomponent"],
						Convert.ToDouble((decimal)reader["replacementfactor"]),
						(int)reader["fk_scale_id"],
						(int)reader["fk_silo_id"],
						Convert.ToInt64((double)reader["datotid"]),
						(int)reader["componentgroup"],
						Convert.ToDouble((double)reader["dailyuseofcomponent"]),
						Convert.ToDouble((double)reader["expecteddailyuseofcomponent"])
					);
					// Every row that passed the name filter is added; there is no check on id or
					// type here.
					returnComponents.Add(myComponent);
				}
				reader.Close();
				trans.Commit();
			}
			catch(Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace, true);
				if (trans != null) trans.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				// As in loadBatches, the connection has been reset before the exception reaches
				// the caller.
				throw e;
			}
			finally
			{
				if (command != null)
				{
					command.Dispose();
				}
			}
			// An empty list means no component had a non-empty name.
			return returnComponents;
		}

		/// <summary>
		/// Returns batch log rows whose datotid falls inside the window. BETWEEN includes both
		/// ends, so a row stamped exactly fromTicks or toTicks is included.
		/// </summary>
		public ArrayList loadLogBatches(long fromTicks, long toTicks)
		{
			LogBatch myLogBatch = null;
            FbTransaction trans = null;
			FbCommand command = new FbCommand();
            var returnLogBatches = new ArrayList();

			FbConnection conn = FDBConnection.Instance.MyFDBConnection;
			// The ticks are joined into the SQL text as decimal digits, so fromTicks 100 and
			// toTicks 200 give "... WHERE datotid BETWEEN 100 AND 200", compared against the
			// double column.
			string strSql = "SELECT * FROM logbatch WHERE datotid BETWEEN " + fromTicks + " AND " +  toTicks;
			try
			{
				trans = conn.BeginTransaction();
				Connection.incrementTransactionCount();
                command = new FbCommand(strSql, conn, trans);
                var reader = command.ExecuteReader();
				// An (Int16) unboxing succeeds only on a boxed short, so if retaf, transactiontype
				// or status came back as int, the cast would throw InvalidCastException.
				while(reader.Read())
				{
					// retaf, transactiontype and status are small integer columns, widened here to
					// int.
					myLogBatch = new LogBatch(
						(int)reader["tid"],
						Convert.ToInt32((Int16)reader["retaf"]),
						Convert.ToInt64((double)reader["datotid"]),
						(int)reader["transactionno"],
						Convert.ToInt32((Int16)reader["transactiontype"]),
						Convert.ToInt32((Int16)reader["status"]),
						Convert.ToDouble((decimal)reader["actualamount"]),
						(string)reader["description"],
						(int)reader["fk_logorder_tid"],
						(int)reader["fk_ifpen_id"],
						(int)reader["fk_ifpen_tid"],
						(int)reader["fk_scale_id"],
						(int)reader["fk_ifsilo_id"],
						(int)reader["fk_batch_id"],
						(int)reader["fk_tobatch_id"],
						Convert.ToDouble((decimal)reader["calcfeedamount"]),
                        (int)reader["batchpcid"]
					);
					// Rows come in the reader's order; there is no ORDER BY on datotid, so callers
					// must not assume time order.
					returnLogBatches.Add(myLogBatch);
				}
				reader.Close();
				trans.Commit();
			}
			catch(Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace, true);
				if (trans != null) trans.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally
			{
				if (command != null)
				{
					command.Dispose();
				}
			}
			return returnLogBatches;
		}
		
		/// <summary>
		/// Returns mixture lines whose datotid falls inside the inclusive window.
		/// </summary>
		public ArrayList loadMixesConsistOfs(long fromTicks, long toTicks)
		{
			MixesConsistOf myMixesConsistOf = null;
            FbTransaction trans = null;
			FbCommand command = new FbCommand();
            var returnMixesConsistOf = new ArrayList();

			FbConnection conn = FDBConnection.Instance.MyFDBConnection;
			// Built the same way as in loadLogBatches, with both ends of the window included.
			string strSql = "SELECT * FROM mixesconsistof WHERE datotid BETWEEN " + fromTicks + " AND " +  toTicks;
			try
			{
				trans = conn.BeginTransaction();
				Connection.incrementTransactionCount();
                command = new FbCommand(strSql, conn, trans);
                var reader = command.ExecuteReader();
				while(reader.Read())
				{
					// Convert.ToBoolean on the boxed value accepts a number, a boolean or the
					// strings "True" and "False". A stored 0 gives false, any other number gives
					// true, and a NULL throws.
					myMixesConsistOf = new MixesConsistOf(
						(int)reader["id"],
						Convert.ToDouble((decimal)reader["componentamount"]),
						(int)reader["alternativecomponentid"],
						(int)reader["digitalagitatorspeed"],
						(int)reader["analogagitatorspeed"],
						Convert.ToDouble((decimal)reader["lastintakecalculatedkg"]),
						Convert.ToDouble((decimal)reader["lastintakeactualkg"]),
						(int)reader["fk_mixes_id"],
						(int)reader["fk_component_id"],
						Convert.ToInt64((double)reader["datotid"]),
						Convert.ToBoolean(reader["updatemixtureatcomponentempty"])
					);
					// Each line is kept; there is no check that fk_mixes_id refers to a mixture
					// that loadMixes returns.
					returnMixesConsistOf.Add(myMixesConsistOf);
				}
				reader.Close();
				trans.Commit();
			}
			catch(Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace, true);
				if (trans != null) trans.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally
			{
				if (command != null)
				{
					command.Dispose();
				}
			}
			return returnMixesConsistOf;
		}
		
		/// <summary>
		/// Returns every stored mixture.
		/// </summary>
		public ArrayList loadMixes(long fromTicks, long toTicks)
		{
			Mixes myMixes = null;
		    FbTransaction trans = null;
			FbCommand command = new FbCommand();
		    var returnMixes = new ArrayList();

			FbConnection conn = FDBConnection.Instance.MyFDBConnection;
			string strSql = "SELECT * FROM mixes";
			try
			{
				trans = conn.BeginTransaction();
				Connection.incrementTransactionCount();
                command = new FbCommand(strSql, conn, trans);
                var reader = command.ExecuteReader();
				while(reader.Read())
				{
					// LastMixesBatchNo is read through Convert.ToInt32, so any numeric column type
					// works and a double is rounded, but a NULL still throws InvalidCastException.
					myMixes = new Mixes(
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
					// Every mixture row is added, including any whose name is empty.
					returnMixes.Add(myMixes);
				}
				reader.Close();
				trans.Commit();
			}
			catch(Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace, true);
				if (trans != null) trans.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally
			{
				if (command != null)
				{
					command.Dispose();
				}
			}
			return returnMixes;
		}
		
		/// <summary>
		/// Returns pens whose retdatotid is inside the inclusive window, with the oldest change
		/// first.
		/// </summary>
		public ArrayList loadPens(long fromTicks, long toTicks)
		{
			Pen myPen = null;
            FbTransaction trans = null;
			FbCommand command = new FbCommand();
            var returnPens = new ArrayList();

			FbConnection conn = FDBConnection.Instance.MyFDBConnection;
			// ORDER BY retdatotid returns the oldest change first. Among rows with equal
			// retdatotid, the order is left to the database.
			string strSql = "SELECT * FROM pen WHERE retdatotid BETWEEN " + fromTicks + " AND " +  toTicks + " ORDER BY retdatotid" ;
			try
			{
				trans = conn.BeginTransaction();
				Connection.incrementTransactionCount();
                command = new FbCommand(strSql, conn, trans);
                var reader = command.ExecuteReader();
				while(reader.Read())
				{
					// Convert.ToChar needs a string of exactly one character, so "A" becomes 'A'
					// while "AB" throws FormatException. The last argument comes from
					// ProcessControllerHolder instead of the row, so each pen gets the Id of
					// ThisMachine as read when that pen is built.
					myPen = new Pen(
						(int)reader["tid"],
						(int)reader["recstatus"],
						(int)reader["prevtid"],
						(int)reader["nexttid"],
						(int)reader["opraf"],
						Convert.ToInt64((double)reader["oprdatotid"]),
						(int)reader["retaf"],
						Convert.ToInt64((double)reader["retdatotid"]),
						(int)reader["id"],
						(string)reader["name"],
						(int)reader["days"],
						Convert.ToDouble((decimal)reader["weight"]),
						(int)reader["noofsows"],
						(int)reader["noofpigs"],
						(int)reader["mixture"],
						Convert.ToChar((string)reader["deviation"]),
						(int)reader["deviationdays"],
						(int)reader["deviationpercent"],
						Convert.ToDouble((decimal)reader["distributionquantitykg"]),
						Convert.ToDouble((decimal)reader["percentofmaxdailyquantity"]),
						(int)reader["pendays"],
						Convert.ToDouble((decimal)reader["summation"]),
						Convert.ToDouble((decimal)reader["fixedquantity"]),
						(int)reader["valvestatus"],
						(int)reader["fk_feedingvalve_id"],
						(int)reader["fk_section_id"],
						(int)reader["fk_section_tid"],
						(int)reader["fk_group_id"],
						(int)reader["fk_curve_id"],
						(string)reader["multiphasemixture"],
						(int)reader["prevgroupid"],
						//Not existing in loaded db
						ProcessControllerHolder.Instance.ThisMachine.Id
					);
					// The list keeps the retdatotid order set by the query.
					returnPens.Add(myPen);
				}
				reader.Close();
				trans.Commit();
			}
			catch(Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace, true);
				if (trans != null) trans.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally
			{
				if (command != null)
				{
					command.Dispose();
				}
			}
			return returnPens;
		}
		
		/// <summary>
		/// Returns every pen log row.
		/// </summary>
		public ArrayList loadPenLogs(long fromTicks, long toTicks)
		{
			PenLog myPenLog = null;
            FbTransaction trans = null;
			FbCommand command = new FbCommand();
            var returnPenLogs = new ArrayList();

			FbConnection conn = FDBConnection.Instance.MyFDBConnection;
			string strSql = "SELECT * FROM penlog";
			try
			{
				trans = conn.BeginTransaction();
				Connection.incrementTransactionCount();
                command = new FbCommand(strSql, conn, trans);
                var reader = command.ExecuteReader();
				while(reader.Read())
				{
					// timestamp_ is kept as the stored string, next to timestamp_datetime rounded
					// to a long. The two are passed separately and not checked against each other.
					myPenLog = new PenLog(
						(int)reader["tid"],
						(int)reader["penid"],
						(string)reader["sowid"],
						(int)reader["noofdead"],
						Convert.ToDouble((decimal)reader["avgweightofdead"]),
						(int)reader["noofmoved"],
						Convert.ToDouble((decimal)reader["avgweightofmoved"]),
						(int)reader["movedtoid"],
						(int)reader["movedtonodeid"],
						(int)reader["movedfromnodeid"],
						(string)reader["timestamp_"],
						Convert.ToInt64((double)reader["timestamp_datetime"])
					);
					// Every pen log row is added, whatever its tid or penid.
					returnPenLogs.Add(myPenLog);
				}
				reader.Close();
				trans.Commit();
			}
			catch(Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace, true);
				if (trans != null) trans.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally
			{
				if (command != null)
				{
					command.Dispose();
				}
			}
			return returnPenLogs;
		}
		
		/// <summary>
		/// Returns sections whose retdatotid is inside the inclusive window. The sum and
		/// fixed-amount columns are cast straight to double, while the others are decimal columns
		/// converted to double.
		/// </summary>
		public ArrayList loadSections(long fromTicks, long toTicks)
		{
			Section mySection = null;
            FbTransaction trans = null;
			FbCommand command = new FbCommand();
            var returnSections = new ArrayList();

			FbConnection conn = FDBConnection.Instance.MyFDBConnection;
			// Unlike loadPens, this query has no ORDER BY, so sections in the same window may come
			// back in any order.
			string strSql = "SELECT * FROM section WHERE retdatotid BETWEEN " + fromTicks + " AND " +  toTicks;
			try
			{
				trans = conn.BeginTransaction();
				Connection.incrementTransactionCount();
                command = new FbCommand(strSql, conn, trans);
                var reader = command.ExecuteReader();
				while(reader.Read())
				{
					// Values are passed by position, so a new column must go into the same slot of
					// the Section constructor. Swapping two neighbouring double arguments would
					// still compile and would silently exchange their values.
					mySection = new Section(
						(int)reader["tid"],
						(int)reader["recstatus"],
						(int)reader["prevtid"],
						(int)reader["nexttid"],
						(int)reader["opraf"],
						Convert.ToInt64((double)reader["oprdatotid"]),
						(int)reader["retaf"],
						Convert.ToInt64((double)reader["retdatotid"]),
						(int)reader["id"],
						(string)reader["name"],
						(double)reader["sumamount"],
						(double)reader["sumdrymatter"],
						(double)reader["sumenergy1"],
						(double)reader["sumenergy2"],
						(double)reader["sumcost"],
						Convert.ToDouble((decimal)reader["minkg"]),
						Convert.ToDouble((decimal)reader["maxkg"]),
						(int)reader["summationunit"],
						(int)reader["pausetimebetweenpens"],
						(double)reader["sumwater"],
						Convert.ToDouble((decimal)reader["dailywater"]),
						(int)reader["color"],
						(double)reader["sumrawprotein"],
						(double)reader["sumphosphorus"],
						Convert.ToDouble((decimal)reader["actualTempMax"]),
						(int)reader["actualTempMaxAd"],
						(int)reader["actualTempNullAd"],
						(int)reader["tempBalancing"],
						(int)reader["waterPulsePerLiter"],
						(int)reader["waterBalancing"],
						Convert.ToDouble((decimal)reader["currentwaterusage"]),
						(int)reader["outletid"],
						(int)reader["sectionstatus"],
						(int)reader["mixtureSiloId"],
						(int)reader["valveStatus"],
						(int)reader["small"],
						(int)reader["big"],
						(double)reader["fixAmount"],
						(int)reader["days"],
						(double)reader["weight"],
						(int)reader["recipeId"],
						(int)reader["curveId"],
						(int)reader["lighttime"],
						(int)reader["distanceindiscstooverflowsensor"]
					);
					// Each section is added; rows whose recstatus or sectionstatus marks any state
					// are not filtered here.
					returnSections.Add(mySection);
				}
				reader.Close();
				trans.Commit();
			}
			catch(Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace, true);
				if (trans != null) trans.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally
			{
				if (command != null)
				{
					command.Dispose();
				}
			}
			return returnSections;
		}
		
		/// <summary>
		/// Returns sows whose retdatotid is inside the inclusive window.
		/// </summary>
		public ArrayList loadSows(long fromTicks, long toTicks)
		{
			// Reused for each row; each sow is added unconditionally.
			Sow mySow = null;
            FbTransaction trans = null;
			FbCommand command = new FbCommand();
            var returnSows = new ArrayList();

			FbConnection conn = FDBConnection.Instance.MyFDBConnection;
			string strSql = "SELECT * FROM sow WHERE retdatotid BETWEEN " + fromTicks + " AND " +  toTicks;
			try
			{
				trans = conn.BeginTransaction();
				Connection.incrementTransactionCount();
                command = new FbCommand(strSql, conn, trans);
                var reader = command.ExecuteReader();
				while(reader.Read())
				{
					// As in loadPens, the last argument is the current machine's Id and is not
					// read from the row.
					mySow = new Sow(
						(int)reader["tid"],
						(int)reader["recstatus"],
						(int)reader["prevtid"],
						(int)reader["nexttid"],
						(int)reader["opraf"],
						Convert.ToInt64((double)reader["oprdatotid"]),
						(int)reader["retaf"],
						Convert.ToInt64((double)reader["retdatotid"]),
						(int)reader["penid"],
						(string)reader["sowid"],
						//Not existing in loaded db
						ProcessControllerHolder.Instance.ThisMachine.Id
					);
					// No ORDER BY, so the list follows the reader's order.
					returnSows.Add(mySow);
				}
				reader.Close();
				trans.Commit();
			}
			catch(Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace, true);
				if (trans != null) trans.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally
			{
				if (command != null)
				{
					command.Dispose();
				}
			}
			return returnSows;
		}
		
		/// <summary>
		/// Returns section readings inside the inclusive window. Rows where temperature and water
		/// usage are both 0 are left out, but a row with only one of them set is kept.
		/// </summary>
		public ArrayList loadSectionValues(long fromTicks, long toTicks)
		{
			SectionValues mySectionValues = null;
            FbTransaction trans = null;
			FbCommand command = new FbCommand();
            var returnSectionValues = new ArrayList();

			FbConnection conn = FDBConnection.Instance.MyFDBConnection;
			// A comparison with NULL is not true in SQL, so a row whose temperature and waterusage
			// are both NULL is left out. With measuretime 500 to 900, a row at 900 with
			// temperature 0 and waterusage 3 is kept.
			string strSql = "SELECT * FROM sectionValues WHERE measuretime BETWEEN " + fromTicks + " AND " +  toTicks + " AND (temperature <> 0 OR waterusage <> 0)";
			try
			{
				trans = conn.BeginTransaction();
				Connection.incrementTransactionCount();
                command = new FbCommand(strSql, conn, trans);
                var reader = command.ExecuteReader();
				while(reader.Read())
				{
					// measuretime is rounded to a long and used as DateTime ticks. A negative
					// value or one above DateTime.MaxValue.Ticks throws
					// ArgumentOutOfRangeException and ends the load.
					mySectionValues = new SectionValues(
						(int)reader["sectionid"],
						new DateTime(Convert.ToInt64((double)reader["measuretime"])),
						Convert.ToDouble((decimal)reader["temperature"]),
						Convert.ToDouble((decimal)reader["waterusage"])
					);
					// Readings are kept in the reader's order, not sorted by measuretime.
					returnSectionValues.Add(mySectionValues);
				}
				reader.Close();
				trans.Commit();
			}
			catch(Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace, true);
				if (trans != null) trans.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally
			{
				if (command != null)
				{
					command.Dispose();
				}
			}
			return returnSectionValues;
		}
		
		/// <summary>
		/// Returns scale readings inside the inclusive window whose pH value is above 0. Zero and
		/// negative readings are left out.
		/// </summary>
		public ArrayList loadScaleValues(long fromTicks, long toTicks)
		{
			ScaleValues myScaleValues = null;
            FbTransaction trans = null;
			FbCommand command = new FbCommand();
            var returnScaleValues = new ArrayList();

			FbConnection conn = FDBConnection.Instance.MyFDBConnection;
			// A NULL phvalue makes "phvalue > 0" not true, so such rows are left out along with
			// zero and negative readings.
			string strSql = "SELECT * FROM scalevalues WHERE measuretime BETWEEN " + fromTicks + " AND " +  toTicks + " AND phvalue > 0";
			try
			{
				trans = conn.BeginTransaction();
				Connection.incrementTransactionCount();
                command = new FbCommand(strSql, conn, trans);
                var reader = command.ExecuteReader();
				while(reader.Read())
				{
					// The same ticks-to-DateTime conversion as in loadSectionValues applies, with
					// the same range rule.
					myScaleValues = new ScaleValues(
						(int)reader["scaleid"],
						new DateTime(Convert.ToInt64((double)reader["measuretime"])),
						Convert.ToDouble((decimal)reader["phvalue"])
					);
					// Each reading that passed the query filter is added.
					returnScaleValues.Add(myScaleValues);
				}
				reader.Close();
				trans.Commit();
			}
			catch(Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace, true);
				if (trans != null) trans.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally
			{
				if (command != null)
				{
					command.Dispose();
				}
			}
			return returnScaleValues;
		}
		
		/// <summary>
		/// Load scales. Only loads id and name for use when restoring scale values.
		/// </summary>
		/// <returns></returns>
		public ArrayList loadScales()
		{
            FbTransaction trans = null;
			FbCommand command = new FbCommand();
            var returnScales = new ArrayList();

			FbConnection conn = FDBConnection.Instance.MyFDBConnection;
			// Only two columns are selected, so a Scale built here has only Id and Name set, and
			// every other property keeps the default its constructor gives.
			string strSql = "SELECT id, name FROM scale";
			try
			{
				trans = conn.BeginTransaction();
				Connection.incrementTransactionCount();
                command = new FbCommand(strSql, conn, trans);
                var reader = command.ExecuteReader();
				while(reader.Read())
				{
					// Filled through property setters instead of a constructor, because only the
					// two selected columns are available.
					var myScale = new Scale();
					myScale.Id = (int)reader["id"];
					// Joining with an empty string turns a NULL name into an empty string instead
					// of throwing, as a cast would.
					myScale.Name = "" + reader["name"];
					// A Scale with an empty Name may be added when the stored name was NULL.
					returnScales.Add(myScale);
				}
				reader.Close();
				trans.Commit();
			}
			catch(Exception e)
			{
				LogToFile.Instance.logALineToFile(e.StackTrace, true);
				if (trans != null) trans.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw e;
			}
			finally
			{
				if (command != null)
				{
					command.Dispose();
				}
			}
			// Takes no time window, so every scale row is returned each time.
			return returnScales;
		}
	}
}

/*
 * Loads rows from a Firebird database into business entities: mix components, CAN bus ports,
 * process controllers, feeding valve groups, feed curves, curve points and per-section component
 * amounts. Each method takes the shared connection from Connection.Instance, begins a transaction,
 * bumps the transaction counter, runs one SELECT, maps every row with explicit casts, closes the
 * reader and commits. The loadAll methods return a Hashtable keyed by the entity's key property,
 * and the loadSingle methods return one object or null. On any exception the method logs the stack
 * trace, disposes the transaction, closes and reopens the shared connection, and rethrows, so the
 * caller sees the failure and later calls start on a reopened connection.
 */
using System;
using System.Collections;

using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents {
    public partial class LoadStatements {

        /// <summary>
        /// Reads the row with the given id. Because the loop assigns on every row, the last row
        /// wins if several match, and the result stays null if none match.
        /// </summary>
        public MixesConsistOf loadSingleMixesConsistOf(int id) {
            MixesConsistOf data = null;
            FbTransaction transaction = null;
            // Creating a command up front keeps myLoadCommand non-null, so the finally block can
            // dispose it even when BeginTransaction throws before the real command is built.
            FbCommand myLoadCommand = new FbCommand();
            // The connection is a shared instance, so it must already be open. The catch block
            // below closes and reopens it for every caller, not just this one.
            FbConnection conn = Connection.Instance.MyConnection;
            String SQL = "SELECT * FROM mixesconsistof WHERE id = @id";
            try {
                transaction = conn.BeginTransaction();
                // Runs only after BeginTransaction succeeds, so the counter counts transactions
                // that were actually started.
                Connection.incrementTransactionCount();
                myLoadCommand = new FbCommand(SQL, conn, transaction);
                // Binding @id as a parameter keeps the value out of the SQL text. The column type
                // must match an int for the comparison.
                myLoadCommand.Parameters.AddWithValue("@id", id);
                FbDataReader reader = myLoadCommand.ExecuteReader();
                while (reader.Read()) {
                    // Decimal columns are unboxed as decimal and then widened to double. Datotid
                    // is unboxed as double and rounded by Convert.ToInt64, for example 1234.6
                    // gives 1235 and 1234.5 gives 1234. A DBNull or differently typed column
                    // throws InvalidCastException, which takes the catch path.
                    data = new MixesConsistOf((int)reader["id"], Convert.ToDouble((decimal)reader["componentamount"]), (int)reader["alternativecomponentid"], (int)reader["digitalagitatorspeed"], (int)reader["analogagitatorspeed"], Convert.ToDouble((decimal)reader["lastintakecalculatedkg"]), Convert.ToDouble((decimal)reader["lastintakeactualkg"]), (int)reader["fk_mixes_id"], (int)reader["fk_component_id"], Convert.ToInt64((double)reader["datotid"]), Convert.ToBoolean(reader["updatemixtureatcomponentempty"]));
                }
                // The reader must be closed before Commit, since the transaction cannot finish
                // while the reader still holds its result set.
                reader.Close();
                transaction.Commit();
            } catch (Exception ex) {
                // Only the stack trace is written, not the message. The second argument is passed
                // as true in every handler here.
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                // Disposing the open transaction, without a Commit, leaves none of its work
                // committed, and this runs before the connection is recycled.
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                // Reopening right after closing lets the next call on Connection.Instance find an
                // open connection.
                Connection.Instance.openConnection();
                // Rethrowing passes the original exception object to the caller after cleanup, so
                // the caller still has to handle the failure.
                throw ex;
            } finally {
                // Runs on both success and failure and disposes whichever command object
                // myLoadCommand points to at that moment.
                if (myLoadCommand != null) myLoadCommand.Dispose();
            }
            return data;
        }
		/// <summary>
		/// Returns every CAN bus row keyed by port number. An empty table gives an empty Hashtable,
		/// not null.
		/// </summary>
		public Hashtable loadAllCANBus() {
			CANBus data = null;
			FbTransaction transaction = null;
			FbCommand myLoadCommand = new FbCommand();
			Hashtable hash = new Hashtable();
			FbConnection conn = Connection.Instance.MyConnection;
			String SQL = "SELECT * FROM canbus";
			try {
				transaction = conn.BeginTransaction();
				Connection.incrementTransactionCount();
				myLoadCommand = new FbCommand(SQL, conn, transaction);
				FbDataReader reader = myLoadCommand.ExecuteReader();
				while (reader.Read()) {
					// Only port and pcCANId are mapped, and each must come back as an int or the
					// cast throws.
					data = new CANBus((int)reader["port"], (int)reader["pcCANId"]);
					// Hashtable.Add throws ArgumentException on a duplicate key. If two rows share
					// a port, the whole load fails through the catch block instead of one row
					// overwriting the other.
					hash.Add(data.Port, data);
				}
				reader.Close();
				transaction.Commit();
			} catch (Exception ex) {
				LogToFile.Instance.logALineToFile(ex.StackTrace, true);
				if (transaction != null) transaction.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw ex;
			} finally {
				if (myLoadCommand != null) myLoadCommand.Dispose();
			}
			return hash;
		}
		/// <summary>
		/// Filters on the tid column, which is not copied into the CANBus object. A caller cannot
		/// read the tid back from the result.
		/// </summary>
		public CANBus loadSingleCANBus(int tid) {
			CANBus data = null;
			FbTransaction transaction = null;
			FbCommand myLoadCommand = new FbCommand();
			FbConnection conn = Connection.Instance.MyConnection;
			String SQL = "SELECT * FROM canbus WHERE tid = @tid";
			try {
				transaction = conn.BeginTransaction();
				Connection.incrementTransactionCount();
				myLoadCommand = new FbCommand(SQL, conn, transaction);
				// The tid argument is bound as an int parameter, in the same way as the id
				// lookups.
				myLoadCommand.Parameters.AddWithValue("@tid", tid);
				FbDataReader reader = myLoadCommand.ExecuteReader();
				while (reader.Read()) {
					data = new CANBus((int)reader["port"], (int)reader["pcCANId"]);
				}
				reader.Close();
				transaction.Commit();
			} catch (Exception ex) {
				LogToFile.Instance.logALineToFile(ex.StackTrace, true);
				if (transaction != null) transaction.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw ex;
			} finally {
				if (myLoadCommand != null) myLoadCommand.Dispose();
			}
			return data;
		}
		/// <summary>
		/// Loads all process controllers keyed by Id. A duplicate id aborts the load, as in the CAN
		/// bus case.
		/// </summary>
		public Hashtable loadAllProcessControllers() {
			ProcessController data = null;
			FbTransaction transaction = null;
			FbCommand myLoadCommand = new FbCommand();
			Hashtable hash = new Hashtable();
			FbConnection conn = Connection.Instance.MyConnection;
			String SQL = "SELECT * FROM processcontroller";
			try {
				transaction = conn.BeginTransaction();
				Connection.incrementTransactionCount();
				myLoadCommand = new FbCommand(SQL, conn, transaction);
				FbDataReader reader = myLoadCommand.ExecuteReader();
				while (reader.Read()) {
					// Name is cast straight to String, so a NULL name comes back as DBNull and
					// throws InvalidCastException.
					data = new ProcessController((int)reader["id"], (String)reader["name"], (int)reader["planttype"], (int)reader["fk_farm_id"]);
					hash.Add(data.Id, data);
				}
				reader.Close();
				transaction.Commit();
			} catch (Exception ex) {
				LogToFile.Instance.logALineToFile(ex.StackTrace, true);
				if (transaction != null) transaction.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw ex;
			} finally {
				if (myLoadCommand != null) myLoadCommand.Dispose();
			}
			return hash;
		}
		/// <summary>
		/// Same mapping as loadAllProcessControllers, limited to one id. It returns null when no
		/// row matches.
		/// </summary>
		public ProcessController loadSingleProcessController(int id) {
			ProcessController data = null;
			FbTransaction transaction = null;
			FbCommand myLoadCommand = new FbCommand();
			FbConnection conn = Connection.Instance.MyConnection;
			String SQL = "SELECT * FROM processcontroller WHERE id = @id";
			try {
				transaction = conn.BeginTransaction();
				Connection.incrementTransactionCount();
				myLoadCommand = new FbCommand(SQL, conn, transaction);
				myLoadCommand.Parameters.AddWithValue("@id", id);
				FbDataReader reader = myLoadCommand.ExecuteReader();
				while (reader.Read()) {
					data = new ProcessController((int)reader["id"], (String)reader["name"], (int)reader["planttype"], (int)reader["fk_farm_id"]);
				}
				reader.Close();
				transaction.Commit();
			} catch (Exception ex) {
				LogToFile.Instance.logALineToFile(ex.StackTrace, true);
				if (transaction != null) transaction.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw ex;
			} finally {
				if (myLoadCommand != null) myLoadCommand.Dispose();
			}
			return data;
		}
		/// <summary>
		/// Loads all feeding valve groups keyed by Id. A duplicate id throws and ends the load
		/// through the catch path.
		/// </summary>
		public Hashtable loadAllFeedingValveGroups() {
			FeedingValveGroups data = null;
			FbTransaction transaction = null;
			FbCommand myLoadCommand = new FbCommand();
			Hashtable hash = new Hashtable();
			FbConnection conn = Connection.Instance.MyConnection;
			String SQL = "SELECT * FROM feedingvalvegroups";
			try {
				transaction = conn.BeginTransaction();
				Connection.incrementTransactionCount();
				myLoadCommand = new FbCommand(SQL, conn, transaction);
				FbDataReader reader = myLoadCommand.ExecuteReader();
				while (reader.Read()) {
					// Valvegroupname and lastvalve must be non-null, because the direct casts
					// reject DBNull.
					data = new FeedingValveGroups((int)reader["id"], (String)reader["valvegroupname"], (int)reader["lastvalve"]);
					hash.Add(data.Id, data);
				}
				reader.Close();
				transaction.Commit();
			} catch (Exception ex) {
				LogToFile.Instance.logALineToFile(ex.StackTrace, true);
				if (transaction != null) transaction.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw ex;
			} finally {
				if (myLoadCommand != null) myLoadCommand.Dispose();
			}
			return hash;
		}
		/// <summary>
		/// Single-row version of the valve group load, with the same column mapping. It returns
		/// null when no row matches.
		/// </summary>
		public FeedingValveGroups loadSingleFeedingValveGroups(int id) {
			FeedingValveGroups data = null;
			FbTransaction transaction = null;
			FbCommand myLoadCommand = new FbCommand();
			FbConnection conn = Connection.Instance.MyConnection;
			String SQL = "SELECT * FROM feedingvalvegroups WHERE id = @id";
			try {
				transaction = conn.BeginTransaction();
				Connection.incrementTransactionCount();
				myLoadCommand = new FbCommand(SQL, conn, transaction);
				myLoadCommand.Parameters.AddWithValue("@id", id);
				FbDataReader reader = myLoadCommand.ExecuteReader();
				while (reader.Read()) {
					data = new FeedingValveGroups((int)reader["id"], (String)reader["valvegroupname"], (int)reader["lastvalve"]);
				}
				reader.Close();
				transaction.Commit();
			} catch (Exception ex) {
				LogToFile.Instance.logALineToFile(ex.StackTrace, true);
				if (transaction != null) transaction.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw ex;
			} finally {
				if (myLoadCommand != null) myLoadCommand.Dispose();
			}
			return data;
		}
        /// <summary>
        /// Loads every feed curve keyed by Id. The constructor takes twelve values read from the
        /// row in a fixed order.
        /// </summary>
        public Hashtable loadAllCurves() {
            Curve data = null;
            FbTransaction transaction = null;
            FbCommand myLoadCommand = new FbCommand();
            Hashtable hash = new Hashtable();
            FbConnection conn = Connection.Instance.MyConnection;
            String SQL = "SELECT * FROM curve";
            try {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                myLoadCommand = new FbCommand(SQL, conn, transaction);
                FbDataReader reader = myLoadCommand.ExecuteReader();
                while (reader.Read()) {
                    // The three weight columns are decimal in the database and converted to
                    // double. The _gui integer columns are cast directly, and datotid is rounded
                    // to long as in the other loaders.
                    data = new Curve((int)reader["id"], (String)reader["name"], (int)reader["regtype"], (int)reader["quantityamount"], (int)reader["use"], (int)reader["feedingtype"], Convert.ToDouble((decimal)reader["startweight_gui"]), Convert.ToDouble((decimal)reader["endweight_gui"]), Convert.ToDouble((decimal)reader["dailyweight_gui"]), (int)reader["daysbetweenpoints_gui"], (int)reader["basiccurve_gui"], Convert.ToInt64((double)reader["datotid"]));
                    hash.Add(data.Id, data);
                }
                reader.Close();
                transaction.Commit();
            } catch (Exception ex) {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            } finally {
                if (myLoadCommand != null) myLoadCommand.Dispose();
            }
            return hash;
        }
        /// <summary>
        /// Returns the curve with the given id, or null if none exists, using the same column
        /// mapping as loadAllCurves.
        /// </summary>
        public Curve loadSingleCurve(int id) {
            Curve data = null;
            FbTransaction transaction = null;
            FbCommand myLoadCommand = new FbCommand();
            FbConnection conn = Connection.Instance.MyConnection;
            String SQL = "SELECT * FROM curve WHERE id = @id";
            try {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                myLoadCommand = new FbCommand(SQL, conn, transaction);
                myLoadCommand.Parameters.AddWithValue("@id", id);
                FbDataReader reader = myLoadCommand.ExecuteReader();
                while (reader.Read()) {
                    data = new Curve((int)reader["id"], (String)reader["name"], (int)reader["regtype"], (int)reader["quantityamount"], (int)reader["use"], (int)reader["feedingtype"], Convert.ToDouble((decimal)reader["startweight_gui"]), Convert.ToDouble((decimal)reader["endweight_gui"]), Convert.ToDouble((decimal)reader["dailyweight_gui"]), (int)reader["daysbetweenpoints_gui"], (int)reader["basiccurve_gui"], Convert.ToInt64((double)reader["datotid"]));
                }
                reader.Close();
                transaction.Commit();
            } catch (Exception ex) {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            } finally {
                if (myLoadCommand != null) myLoadCommand.Dispose();
            }
            return data;
        }
        /// <summary>
        /// Loads every curve point in the table, across all curves, keyed by the point's own Id.
        /// Callers group the points by FK_Curve_ID themselves.
        /// </summary>
        public Hashtable loadAllCurvePoints() {
            CurvePoint data = null;
            FbTransaction transaction = null;
            FbCommand myLoadCommand = new FbCommand();
            Hashtable hash = new Hashtable();
            FbConnection conn = Connection.Instance.MyConnection;
            String SQL = "SELECT * FROM curvepoint";
            try {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                myLoadCommand = new FbCommand(SQL, conn, transaction);
                FbDataReader reader = myLoadCommand.ExecuteReader();
                while (reader.Read()) {
                    // Weight, kgperday and kgperdaypiglet go through the decimal-to-double
                    // conversion. The four mix columns, percentmix1 and multiphasemixid must all
                    // be non-null ints.
                    data = new CurvePoint((int)reader["id"], (int)reader["pointno"], (int)reader["mix1"], (int)reader["mix2"], (int)reader["mix3"], (int)reader["mix4"], (int)reader["dayno"], Convert.ToDouble((decimal)reader["weight"]), Convert.ToDouble((decimal)reader["kgperday"]), (int)reader["percentmix1"], (int)reader["fk_curve_id"], Convert.ToDouble((decimal)reader["kgperdaypiglet"]), (int)reader["multiphasemixid"], Convert.ToInt64((double)reader["datotid"]));
                    hash.Add(data.Id, data);
                }
                reader.Close();
                transaction.Commit();
            } catch (Exception ex) {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            } finally {
                if (myLoadCommand != null) myLoadCommand.Dispose();
            }
            return hash;
        }
        /// <summary>
        /// Single-point lookup with the same mapping as loadAllCurvePoints. It returns null when
        /// the id is absent.
        /// </summary>
        public CurvePoint loadSingleCurvePoint(int id) {
            CurvePoint data = null;
            FbTransaction transaction = null;
            FbCommand myLoadCommand = new FbCommand();
            FbConnection conn = Connection.Instance.MyConnection;
            String SQL = "SELECT * FROM curvepoint WHERE id = @id";
            try {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                myLoadCommand = new FbCommand(SQL, conn, transaction);
                myLoadCommand.Parameters.AddWithValue("@id", id);
                FbDataReader reader = myLoadCommand.ExecuteReader();
                while (reader.Read()) {
                    data = new CurvePoint((int)reader["id"], (int)reader["pointno"], (int)reader["mix1"], (int)reader["mix2"], (int)reader["mix3"], (int)reader["mix4"], (int)reader["dayno"], Convert.ToDouble((decimal)reader["weight"]), Convert.ToDouble((decimal)reader["kgperday"]), (int)reader["percentmix1"], (int)reader["fk_curve_id"], Convert.ToDouble((decimal)reader["kgperdaypiglet"]), (int)reader["multiphasemixid"], Convert.ToInt64((double)reader["datotid"]));
                }
                reader.Close();
                transaction.Commit();
            } catch (Exception ex) {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            } finally {
                if (myLoadCommand != null) myLoadCommand.Dispose();
            }
            return data;
        }
		/// <summary>
		/// Loads all component-per-section rows, then runs a second query in the same transaction
		/// to attach each component's name from the component table.
		/// </summary>
		public Hashtable loadAllComponentPerSections() {
			ComponentPerSection data = null;
			FbTransaction transaction = null;
			FbCommand myLoadCommand = new FbCommand();
			Hashtable hash = new Hashtable();
			FbConnection conn = Connection.Instance.MyConnection;
			String SQL = "SELECT * FROM componentpersection";
			try {
				transaction = conn.BeginTransaction();
				Connection.incrementTransactionCount();
				myLoadCommand = new FbCommand(SQL, conn, transaction);
				FbDataReader reader = myLoadCommand.ExecuteReader();
				while (reader.Read()) {
					// Amount is unboxed directly as double, unlike the decimal columns in the
					// other loaders, so the column must come back from the provider as a double.
					data = new ComponentPerSection((int)reader["id"], (double)reader["amount"], (int)reader["fk_component_id"], (int)reader["fk_section_id"], Convert.ToInt64((double)reader["datotid"]));
					hash.Add(data.Id, data);
				}
				// The first reader is closed before the next query runs on the same connection and
				// transaction.
				reader.Close();

                FbDataReader reader2 = null;
                // A lookup of component id to name. It is built in full so the names can be joined
                // in memory without one query per row.
                Hashtable componentNames = new Hashtable();
                SQL = "SELECT id,name FROM component";
                // This new command replaces the first one in myLoadCommand, so the finally block
                // disposes this second command.
                myLoadCommand = new FbCommand(SQL, conn, transaction);
                reader2 = myLoadCommand.ExecuteReader();
                while (reader2.Read()) {
                    // A duplicate component id would make Hashtable.Add throw and fail the whole
                    // load. A NULL name fails the String cast.
                    componentNames.Add((int)reader2["id"], (String)reader2["name"]);
                }
                reader2.Close();

				// Commit comes before the name join because the join only touches objects in
				// memory and needs no further database access.
				transaction.Commit();

                // A component id that is missing from componentNames yields null from the Hashtable
                // indexer, so ComponentName becomes null rather than throwing.
                foreach (ComponentPerSection data2 in hash.Values) {
                    // For example, a row with FK_Component_ID 7 and componentNames holding 7 →
                    // "Barley" ends up with ComponentName "Barley".
                    data2.ComponentName = (String)componentNames[data2.FK_Component_ID];
                }

			} catch (Exception ex) {
				LogToFile.Instance.logALineToFile(ex.StackTrace, true);
				if (transaction != null) transaction.Dispose();
				Connection.Instance.closeConnection();
				Connection.Instance.openConnection();
				throw ex;
			} finally {
				if (myLoadCommand != null) myLoadCommand.Dispose();
			}
			return hash;
		}
        /// <summary>
        /// Overload that limits the rows to one section. The name lookup below still reads every
        /// component, not only those used in the section.
        /// </summary>
        public Hashtable loadAllComponentPerSections(int sectionId) {
            ComponentPerSection data = null;
            FbTransaction transaction = null;
            FbCommand myLoadCommand = new FbCommand();
            Hashtable hash = new Hashtable();
            FbConnection conn = Connection.Instance.MyConnection;
            String SQL = "SELECT * FROM componentpersection where fk_section_id = @sectionId";
            try {
                transaction = conn.BeginTransaction();
                Connection.incrementTransactionCount();
                myLoadCommand = new FbCommand(SQL, conn, transaction);
                // The section id is bound as a parameter. A section with no rows returns an empty
                // Hashtable.
                myLoadCommand.Parameters.AddWithValue("@sectionId", sectionId);
                FbDataReader reader = myLoadCommand.ExecuteReader();
                while (reader.Read()) {
                    // Uses the same row mapping as the unfiltered overload, including the direct
                    // double cast on amount.
                    data = new ComponentPerSection((int)reader["id"], (double)reader["amount"], (int)reader["fk_component_id"], (int)reader["fk_section_id"], Convert.ToInt64((double)reader["datotid"]));
                    hash.Add(data.Id, data);
                }
                reader.Close();

                FbDataReader reader2 = null;
                Hashtable componentNames = new Hashtable();
                SQL = "SELECT id,name FROM component";
                // The second command reuses the transaction that is still open, and the finally
                // block disposes this command.
                myLoadCommand = new FbCommand(SQL, conn, transaction);
                reader2 = myLoadCommand.ExecuteReader();
                while (reader2.Read()) {
                    componentNames.Add((int)reader2["id"], (String)reader2["name"]);
                }
                reader2.Close();

                // Both queries have finished reading by this point, so the transaction can be
                // committed before the names are attached.
                transaction.Commit();

                // A row whose component has no match in componentNames gets a null ComponentName.
                foreach (ComponentPerSection data2 in hash.Values) {
                    // The lookup key is the row's FK_Component_ID, boxed as int to match the int
                    // keys added to componentNames.
                    data2.ComponentName = (String)componentNames[data2.FK_Component_ID];
                }

            } catch (Exception ex) {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                if (transaction != null) transaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw ex;
            } finally {
                if (myLoadCommand != null) myLoadCommand.Dispose();
            }
            return hash;
        }

    }

}

/*
 * Loads rows from the Firebird tables section, component, equipmentlist and haveequipment into
 * business entities. Each table can be loaded whole into a Hashtable or as a single row looked up
 * by key. Every method follows the same path: take the shared connection from the Connection
 * singleton, begin a transaction, count it, run one SELECT, map each row column by column into the
 * entity's constructor, then close the reader and commit. On any exception the stack trace is
 * logged, the transaction is disposed, and the shared connection is closed and reopened before the
 * exception is rethrown, so later loads start on a fresh connection. The command is disposed
 * whether the load succeeds or fails.
 */
using System;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using RecStatus = Lanrarex.Ixvario.PDBServer.BusinessEntities.RecStatus;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public partial class LoadStatements
    {
        /// <summary>
        /// Returns every section whose recstatus equals RecStatus.VALID, keyed by the section's Id.
        /// Hashtable.Add throws on a duplicate key, so two valid rows with the same Id make the
        /// whole load fail through the catch block rather than keeping one of them. An empty result
        /// yields an empty Hashtable.
        /// </summary>
        public Hashtable loadAllSections()
        {
            Section tmpItem = null;
            FbTransaction txn = null;
            FbCommand command = new FbCommand();
            Hashtable allSections = new Hashtable();
            FbConnection myConnection = Connection.Instance.MyConnection;
            // The status filter is built by concatenating the integer value of RecStatus.VALID
            // into the SQL text, so only that one status is matched. The single-row loads bind
            // their keys as parameters instead.
            string selectCommandString = @"SELECT * FROM section WHERE recstatus =" + Convert.ToInt32(RecStatus.VALID);

            try
            {
                // The transaction is begun on the connection shared by all loads and is handed to
                // the command below, so the SELECT runs inside it.
                txn = myConnection.BeginTransaction();
                // The count is raised once per load, right after the transaction starts; nothing
                // in this file lowers it.
                Connection.incrementTransactionCount();
                command = new FbCommand(selectCommandString, myConnection, txn);
                FbDataReader dataReader = command.ExecuteReader();
                while (dataReader.Read())
                {
                    tmpItem = new Section((int)dataReader[@"tid"], (int)dataReader[@"recstatus"], (int)dataReader[@"prevtid"],
                        (int)dataReader[@"nexttid"], (int)dataReader[@"opraf"], Convert.ToInt64((double)dataReader[@"oprdatotid"]),
                        (int)dataReader[@"retaf"], Convert.ToInt64((double)dataReader[@"retdatotid"]), (int)dataReader[@"id"],
                        (string)dataReader[@"name"], (double)dataReader[@"sumamount"], (double)dataReader[@"sumdrymatter"],
                        (double)dataReader[@"sumenergy1"], (double)dataReader[@"sumenergy2"], (double)dataReader[@"sumcost"],
                        Convert.ToDouble((decimal)dataReader[@"minkg"]), Convert.ToDouble((decimal)dataReader[@"maxkg"]), (int)dataReader[@"summationunit"],
                        (int)dataReader[@"pausetimebetweenpens"], (double)dataReader[@"sumwater"], Convert.ToDouble((decimal)dataReader[@"dailywater"]),
                        (int)dataReader[@"color"], (double)dataReader[@"sumrawprotein"], (double)dataReader[@"sumphosphorus"],
                        Convert.ToDouble((decimal)dataReader[@"actualTempMax"]), (int)dataReader[@"actualTempMaxAd"], (int)dataReader[@"actualTempNullAd"], (int)dataReader[@"tempBalancing"],
                        (int)dataReader[@"waterPulsePerLiter"], (int)dataReader[@"waterBalancing"],Convert.ToDouble((decimal)dataReader["currentwaterusage"]), (int)dataReader[@"outletid"], (int)dataReader[@"sectionstatus"], (int)dataReader[@"mixtureSiloId"], (int)dataReader[@"valveStatus"], (int)dataReader[@"small"], (int)dataReader[@"big"],
                        (double)dataReader[@"fixAmount"], (int)dataReader[@"days"], (double)dataReader[@"weight"], (int)dataReader[@"recipeId"], (int)dataReader[@"curveId"], (int)dataReader[@"lighttime"], (int)dataReader[@"distanceindiscstooverflowsensor"]);

                    // Keyed by Id, not Tid, so callers look sections up by Id;
                    // loadRetrievalSections keys by Tid instead.
                    allSections.Add(tmpItem.Id, tmpItem);
                }
                // The reader is closed before the commit, so its use of the transaction ends
                // first. The entities already built stay in the Hashtable and are returned after
                // the commit.
                dataReader.Close();
                txn.Commit();
            }
            catch (Exception e)
            {
                // Failure path shared by every load. The stack trace goes to the log file, the
                // transaction is disposed without a commit, and the shared connection is closed
                // and reopened so the next load does not inherit its state. The same exception
                // object is then thrown on to the caller, so no partial Hashtable is ever
                // returned.
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (txn != null) txn.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                // The fully qualified cast is needed because the bare name Component in this file
                // resolves to the business entity built by loadAllComponents, not to
                // System.ComponentModel.Component. This runs on success and failure alike.
                if (command != null) ((System.ComponentModel.Component)(command)).Dispose();
            }

            return allSections;
        }

        /// <summary>
        /// Returns the section with the given tid, or null when no row matches. The loop overwrites
        /// tmpItem on each row, so if several rows shared this tid, the last one read would be
        /// returned. Unlike loadAllSections, no recstatus filter is applied, so a row of any status
        /// can come back.
        /// </summary>
        public Section loadSingleSection(int tid)
        {
            Section tmpItem = null;
            FbTransaction txn = null;
            FbCommand command = new FbCommand();
            FbConnection myConnection = Connection.Instance.MyConnection;
            // The tid is bound as the parameter @tid rather than concatenated into the SQL text.
            string selectCommandString = @"SELECT * FROM section WHERE tid = @tid";

            try
            {
                txn = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(selectCommandString, myConnection, txn);
                command.Parameters.AddWithValue("@tid", tid);
                FbDataReader dataReader = command.ExecuteReader();
                // For an unknown tid, Read returns false at once and tmpItem stays null.
                while (dataReader.Read())
                {
                    tmpItem = new Section((int)dataReader[@"tid"], (int)dataReader[@"recstatus"], (int)dataReader[@"prevtid"],
                        (int)dataReader[@"nexttid"], (int)dataReader[@"opraf"], Convert.ToInt64((double)dataReader[@"oprdatotid"]),
                        (int)dataReader[@"retaf"], Convert.ToInt64((double)dataReader[@"retdatotid"]), (int)dataReader[@"id"],
                        (string)dataReader[@"name"], (double)dataReader[@"sumamount"], (double)dataReader[@"sumdrymatter"],
                        (double)dataReader[@"sumenergy1"], (double)dataReader[@"sumenergy2"], (double)dataReader[@"sumcost"],
                        Convert.ToDouble((decimal)dataReader[@"minkg"]), Convert.ToDouble((decimal)dataReader[@"maxkg"]), (int)dataReader[@"summationunit"],
                        (int)dataReader[@"pausetimebetweenpens"], (double)dataReader[@"sumwater"], Convert.ToDouble((decimal)dataReader[@"dailywater"]),
                        (int)dataReader[@"color"], (double)dataReader[@"sumrawprotein"], (double)dataReader[@"sumphosphorus"],
                        Convert.ToDouble((decimal)dataReader[@"actualTempMax"]), (int)dataReader[@"actualTempMaxAd"], (int)dataReader[@"actualTempNullAd"], (int)dataReader[@"tempBalancing"],
                        (int)dataReader[@"waterPulsePerLiter"], (int)dataReader[@"waterBalancing"], Convert.ToDouble((decimal)dataReader["currentwaterusage"]), (int)dataReader[@"outletid"], (int)dataReader[@"sectionstatus"], (int)dataReader[@"mixtureSiloId"], (int)dataReader[@"valveStatus"], (int)dataReader[@"small"], (int)dataReader[@"big"],
                        (double)dataReader[@"fixAmount"], (int)dataReader[@"days"], (double)dataReader[@"weight"], (int)dataReader[@"recipeId"], (int)dataReader[@"curveId"], (int)dataReader[@"lighttime"], (int)dataReader[@"distanceindiscstooverflowsensor"]);

                }
                dataReader.Close();
                txn.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (txn != null) txn.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (command != null) ((System.ComponentModel.Component)(command)).Dispose();
            }

            // Null here when the SELECT returned no rows; a failed load never reaches this line
            // because the catch block rethrows.
            return tmpItem;
        }

        /// <summary>
        /// Loads every row of the section table, whatever its recstatus, keyed by Tid. Keying by
        /// Tid lets several rows that share an Id but differ in Tid be held at once, which
        /// loadAllSections cannot do because it keys by Id. A duplicate Tid still throws from
        /// Hashtable.Add and goes through the catch block.
        /// </summary>
        public Hashtable loadRetrievalSections()
        {
            Section tmpItem = null;
            FbTransaction txn = null;
            FbCommand command = new FbCommand();
            Hashtable allSections = new Hashtable();
            FbConnection myConnection = Connection.Instance.MyConnection;
            String selectCommandString = @"SELECT * FROM section";

            try
            {
                txn = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(selectCommandString, myConnection, txn);
                FbDataReader dataReader = command.ExecuteReader();
                while (dataReader.Read())
                {
                    // Here actualTempMax is unboxed as decimal, as in the other section loads. A
                    // cast that does not match the column's provider type throws
                    // InvalidCastException.
                    tmpItem = new Section((int)dataReader[@"tid"], (int)dataReader[@"recstatus"], (int)dataReader[@"prevtid"],
                        (int)dataReader[@"nexttid"], (int)dataReader[@"opraf"], Convert.ToInt64((double)dataReader[@"oprdatotid"]),
                        (int)dataReader[@"retaf"], Convert.ToInt64((double)dataReader[@"retdatotid"]), (int)dataReader[@"id"],
                        (string)dataReader[@"name"], (double)dataReader[@"sumamount"], (double)dataReader[@"sumdrymatter"],
                        (double)dataReader[@"sumenergy1"], (double)dataReader[@"sumenergy2"], (double)dataReader[@"sumcost"],
                        Convert.ToDouble((decimal)dataReader[@"minkg"]), Convert.ToDouble((decimal)dataReader[@"maxkg"]), (int)dataReader[@"summationunit"],
                        (int)dataReader[@"pausetimebetweenpens"], (double)dataReader[@"sumwater"], Convert.ToDouble((decimal)dataReader[@"dailywater"]),
                        (int)dataReader[@"color"], (double)dataReader[@"sumrawprotein"], (double)dataReader[@"sumphosphorus"],
                        Convert.ToDouble((decimal)dataReader[@"actualTempMax"]), (int)dataReader[@"actualTempMaxAd"], (int)dataReader[@"actualTempNullAd"], (int)dataReader[@"tempBalancing"],
                        (int)dataReader[@"waterPulsePerLiter"], (int)dataReader[@"waterBalancing"], Convert.ToDouble((decimal)dataReader["currentwaterusage"]), (int)dataReader[@"outletid"], (int)dataReader[@"sectionstatus"], (int)dataReader[@"mixtureSiloId"], (int)dataReader[@"valveStatus"], (int)dataReader[@"small"], (int)dataReader[@"big"],
                        (double)dataReader[@"fixAmount"], (int)dataReader[@"days"], (double)dataReader[@"weight"], (int)dataReader[@"recipeId"], (int)dataReader[@"curveId"], (int)dataReader[@"lighttime"], (int)dataReader[@"distanceindiscstooverflowsensor"]);

                    allSections.Add(tmpItem.Tid, tmpItem);
                }
                dataReader.Close();
                txn.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (txn != null) txn.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (command != null) ((System.ComponentModel.Component)(command)).Dispose();
            }

            return allSections;
        }

        /// <summary>
        /// Returns every row of the component table, keyed by Id. As with the section loads, a
        /// duplicate Id, a NULL column or a column type that does not match its unbox makes the
        /// load throw after the shared connection has been reset.
        /// </summary>
        public Hashtable loadAllComponents()
        {
            Component tmpItem = null;
            FbTransaction txn = null;
            FbCommand command = new FbCommand();
            Hashtable allComponents = new Hashtable();
            FbConnection myConnection = Connection.Instance.MyConnection;
            // No WHERE clause, so every row of the table is loaded.
            string selectCommandString = @"SELECT * FROM component";

            try
            {
                txn = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(selectCommandString, myConnection, txn);
                FbDataReader dataReader = command.ExecuteReader();
                while (dataReader.Read())
                {
                    tmpItem = new Component((int)dataReader["id"], (string)dataReader[@"name"], (int)dataReader[@"preparationtime"],
                        (int)dataReader[@"pausetime"], Convert.ToDouble((decimal)dataReader[@"triviaboundary"]), (int)dataReader[@"color"],
                        (int)dataReader[@"minratekg"], (int)dataReader[@"minratesec"], Convert.ToDouble((decimal)dataReader[@"intakerate"]), (int)dataReader[@"componenttype"],
                        (int)dataReader[@"extractspeed"], (int)dataReader[@"replacementcomponent"], Convert.ToDouble((decimal)dataReader[@"replacementfactor"]),
                        (int)dataReader[@"fk_scale_id"], (int)dataReader[@"fk_silo_id"], Convert.ToInt64((double)dataReader[@"datotid"]), (int)dataReader[@"componentgroup"], Convert.ToDouble((double)dataReader["dailyuseofcomponent"]), Convert.ToDouble((double)dataReader["expecteddailyuseofcomponent"]));
                    // These three logic-IO values are not constructor arguments, so they are set
                    // after construction and before the entity enters the Hashtable.
                    // loadSingleComponent does not read these three columns.
                    tmpItem.LogicIOIntakeComponentOut = (int)dataReader[@"logiciointakecomponentout"];
                    tmpItem.LogicIOIntakeSpeedOut = (int)dataReader[@"logiciointakespeedout"];
                    tmpItem.LogicIOPrepComponentOut = (int)dataReader[@"logicioprepcomponentout"];

                    // Keyed by Id; a repeated id throws ArgumentException from Hashtable.Add and
                    // fails the whole load.
                    allComponents.Add(tmpItem.Id, tmpItem);
                }
                dataReader.Close();
                txn.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (txn != null) txn.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (command != null) ((System.ComponentModel.Component)(command)).Dispose();
            }

            return allComponents;
        }

        /// <summary>
        /// Returns the component with the given id, or null when no row matches; if several rows
        /// match, the last one read wins. It maps the same constructor columns as
        /// loadAllComponents.
        /// </summary>
        public Component loadSingleComponent(int id)
        {
            Component tmpItem = null;
            FbTransaction txn = null;
            FbCommand command = new FbCommand();
            FbConnection myConnection = Connection.Instance.MyConnection;
            String selectCommandString = @"SELECT * FROM component WHERE id = @id";

            try
            {
                txn = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(selectCommandString, myConnection, txn);
                // AddWithValue takes the parameter type from the int argument, and the id never
                // enters the SQL text.
                command.Parameters.AddWithValue("@id", id);
                FbDataReader dataReader = command.ExecuteReader();
                while (dataReader.Read())
                {
                    tmpItem = new Component((int)dataReader[@"id"], (string)dataReader[@"name"], (int)dataReader[@"preparationtime"],
                        (int)dataReader[@"pausetime"], Convert.ToDouble((decimal)dataReader[@"triviaboundary"]), (int)dataReader[@"color"],
                        (int)dataReader[@"minratekg"], (int)dataReader[@"minratesec"], Convert.ToDouble((decimal)dataReader[@"intakerate"]), (int)dataReader[@"componenttype"],
                        (int)dataReader[@"extractspeed"], (int)dataReader[@"replacementcomponent"], Convert.ToDouble((decimal)dataReader[@"replacementfactor"]),
                        (int)dataReader[@"fk_scale_id"], (int)dataReader[@"fk_silo_id"], Convert.ToInt64((double)dataReader[@"datotid"]), (int)dataReader[@"componentgroup"], Convert.ToDouble((double)dataReader["dailyuseofcomponent"]), Convert.ToDouble((double)dataReader["expecteddailyuseofcomponent"]));

                }
                dataReader.Close();
                txn.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (txn != null) txn.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (command != null) ((System.ComponentModel.Component)(command)).Dispose();
            }

            // Null when no row matched the id.
            return tmpItem;
        }

        /// <summary>
        /// Returns every row of the equipmentlist table, keyed by Id. fk_component_id and
        /// fk_scale_id are copied as plain integers; nothing here checks that the rows they refer
        /// to exist.
        /// </summary>
        public Hashtable loadAllEquipmentLists()
        {
            EquipmentList tmpItem = null;
            FbTransaction txn = null;
            FbCommand command = new FbCommand();
            Hashtable allEquipmentLists = new Hashtable();
            FbConnection myConnection = Connection.Instance.MyConnection;
            string selectCommandString = @"SELECT * FROM equipmentlist";

            try
            {
                txn = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(selectCommandString, myConnection, txn);
                FbDataReader dataReader = command.ExecuteReader();
                while (dataReader.Read())
                {
                    tmpItem = new EquipmentList((int)dataReader[@"id"], (string)dataReader[@"name"], (int)dataReader[@"timeinsec"],
                        Convert.ToDouble((decimal)dataReader[@"afterflowinkg"]), (int)dataReader[@"millspeeddigital"], (int)dataReader[@"millspeedanalog"],
                        (int)dataReader[@"millf"], (int)dataReader[@"milli"], (int)dataReader[@"millp"], (int)dataReader[@"fk_component_id"],
                        (int)dataReader[@"fk_scale_id"], Convert.ToDouble(dataReader["maxafterflowInKg"]));

                    // A duplicate Id throws here and takes the catch path like the other bulk
                    // loads.
                    allEquipmentLists.Add(tmpItem.Id, tmpItem);
                }
                dataReader.Close();
                txn.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (txn != null) txn.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (command != null) ((System.ComponentModel.Component)(command)).Dispose();
            }

            return allEquipmentLists;
        }

        /// <summary>
        /// Looks up one equipment list by id. It returns null when none matches and the last
        /// matching row when several do.
        /// </summary>
        public EquipmentList loadSingleEquipmentList(int id)
        {
            EquipmentList tmpItem = null;
            FbTransaction txn = null;
            FbCommand command = new FbCommand();
            FbConnection myConnection = Connection.Instance.MyConnection;
            String selectCommandString = @"SELECT * FROM equipmentlist WHERE id = @id";

            try
            {
                txn = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(selectCommandString, myConnection, txn);
                // Bound parameter, so the id is not placed in the SQL text.
                command.Parameters.AddWithValue("@id", id);
                FbDataReader dataReader = command.ExecuteReader();
                while (dataReader.Read())
                {
                    tmpItem = new EquipmentList((int)dataReader[@"id"], (string)dataReader[@"name"], (int)dataReader[@"timeinsec"],
                        Convert.ToDouble((decimal)dataReader[@"afterflowinkg"]), (int)dataReader[@"millspeeddigital"], (int)dataReader[@"millspeedanalog"],
                        (int)dataReader[@"millf"], (int)dataReader[@"milli"], (int)dataReader[@"millp"], (int)dataReader[@"fk_component_id"],
                        (int)dataReader[@"fk_scale_id"], Convert.ToDouble(dataReader["maxafterflowInKg"]));

                }
                dataReader.Close();
                txn.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (txn != null) txn.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (command != null) ((System.ComponentModel.Component)(command)).Dispose();
            }

            return tmpItem;
        }

        /// <summary>
        /// Returns every row of the haveequipment table, keyed by Id. Each entity holds the flagf,
        /// flagi and flagp values plus fk_logicio_id and fk_equipmentlist_id, copied from the row
        /// without checking that the referenced rows exist.
        /// </summary>
        public Hashtable loadAllHaveEquipments()
        {
            HaveEquipment tmpItem = null;
            FbTransaction txn = null;
            FbCommand command = new FbCommand();
            Hashtable allHaveEquipments = new Hashtable();
            FbConnection myConnection = Connection.Instance.MyConnection;
            string selectCommandString = @"SELECT * FROM haveequipment";

            try
            {
                txn = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(selectCommandString, myConnection, txn);
                FbDataReader dataReader = command.ExecuteReader();
                while (dataReader.Read())
                {
                    // All six columns are unboxed as int, so a NULL in any flag or foreign-key
                    // column throws InvalidCastException and fails the whole load.
                    tmpItem = new HaveEquipment((int)dataReader[@"id"], (int)dataReader[@"flagf"], (int)dataReader[@"flagi"],
                        (int)dataReader[@"flagp"], (int)dataReader[@"fk_logicio_id"], (int)dataReader[@"fk_equipmentlist_id"]);

                    allHaveEquipments.Add(tmpItem.Id, tmpItem);
                }
                dataReader.Close();
                txn.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (txn != null) txn.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (command != null) ((System.ComponentModel.Component)(command)).Dispose();
            }

            return allHaveEquipments;
        }

        /// <summary>
        /// Returns the haveequipment row with the given id, or null when none matches. Failures are
        /// handled like the bulk loads, including the connection reset before the rethrow.
        /// </summary>
        public HaveEquipment loadSingleHaveEquipment(int id)
        {
            HaveEquipment tmpItem = null;
            FbTransaction txn = null;
            FbCommand command = new FbCommand();
            FbConnection myConnection = Connection.Instance.MyConnection;
            String selectCommandString = @"SELECT * FROM haveequipment WHERE id = @id";

            try
            {
                txn = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                command = new FbCommand(selectCommandString, myConnection, txn);
                // The id is bound as @id rather than concatenated into the query.
                command.Parameters.AddWithValue("@id", id);
                FbDataReader dataReader = command.ExecuteReader();
                while (dataReader.Read())
                {
                    tmpItem = new HaveEquipment((int)dataReader[@"id"], (int)dataReader[@"flagf"], (int)dataReader[@"flagi"],
                        (int)dataReader[@"flagp"], (int)dataReader[@"fk_logicio_id"], (int)dataReader[@"fk_equipmentlist_id"]);

                }
                dataReader.Close();
                txn.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (txn != null) txn.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (command != null) ((System.ComponentModel.Component)(command)).Dispose();
            }

            // tmpItem stays null if the reader produced no row; with several matching rows it
            // holds the last one read.
            return tmpItem;
        }
    }
}

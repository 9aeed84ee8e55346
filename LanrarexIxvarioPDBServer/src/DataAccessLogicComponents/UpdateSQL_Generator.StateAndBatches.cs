/*
 * Builds parameterized Firebird UPDATE commands for three kinds of record: a program line state
 * row, a batch component link row and a batch row. Each method follows the same path. It assembles
 * the SQL text in a StringBuilder from fragments that each start with a space, assigns that text
 * to a new FbCommand, then adds one typed parameter per placeholder, reading each value from the
 * entity passed in. No connection or transaction is set and nothing is executed, so the caller
 * owns the returned command and must attach it to an open connection before running and disposing
 * it. Any exception raised while building is written to the log file as a stack trace and then
 * rethrown, so callers still see the failure.
 */
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System;
using System.Linq;
using System.Text;

using System.Data.OleDb;
using FirebirdSql.Data.FirebirdClient;
using System.Xml.Serialization;
using System.Data.Common;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public partial class UpdateSQL_Generator
    {
        /// <summary>
        /// Returns an update for the persistentprogramlinestate table that writes every column from
        /// the given object. That covers the status and line type codes, the process, step and
        /// scale numbers, fifteen integer slots, fifteen double slots, five string slots, ten flag
        /// slots, five long slots and the transfer id.
        /// </summary>
        public FbCommand _updatePersistentProgramLineState(PersistentProgramLineState persistentProgramLineState)
        {
            // Any exception in this block, such as a NullReferenceException when
            // persistentProgramLineState is null (raised at the first property read while binding
            // parameters), is caught below, logged and rethrown.
            try
            {
                // The command is created with no connection, transaction or type settings, so it
                // cannot run until the caller supplies a connection.
                FbCommand cmd = new FbCommand();

                // 4000 is only the starting capacity. The builder grows if the text gets longer,
                // so adding columns needs no change here.
                StringBuilder sb_CommandText = new StringBuilder(4000);

                // Every fragment starts with a space so the pieces never run together; without it,
                // SET and TUPLESTATUS would merge into one unknown word and the statement would
                // not parse.
                sb_CommandText.Append(@" UPDATE persistentprogramlinestate SET ");

                // The column TUPLESTATUS takes the @TupleState parameter. The two spellings
                // differ, so both must be kept in step when either is renamed.
                sb_CommandText.Append(@" TUPLESTATUS = @TupleState");

                // Each assignment is separated by its own comma fragment. Removing a column
                // therefore means removing exactly one neighbouring comma as well, or the
                // statement breaks.
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" PROGRAMLINETYPE = @ProgramLineType");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" STATE = @State");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" PROGRAMPROCESSNUMBER = @ProgramProcessNumber");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" STEPNUMBER = @StepNumber");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" SCALEID = @ScaleId");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" INT1 = @Int1");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" INT2 = @Int2");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" INT3 = @Int3");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" INT4 = @Int4");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" INT5 = @Int5");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" INT6 = @Int6");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" INT7 = @Int7");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" INT8 = @Int8");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" INT9 = @Int9");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" INT10 = @Int10");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" INT11 = @Int11");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" INT12 = @Int12");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" INT13 = @Int13");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" INT14 = @Int14");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" INT15 = @Int15");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" DOUBLE1 = @Double1");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" DOUBLE2 = @Double2");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" DOUBLE3 = @Double3");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" DOUBLE4 = @Double4");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" DOUBLE5 = @Double5");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" DOUBLE6 = @Double6");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" DOUBLE7 = @Double7");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" DOUBLE8 = @Double8");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" DOUBLE9 = @Double9");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" DOUBLE10 = @Double10");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" DOUBLE11 = @Double11");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" DOUBLE12 = @Double12");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" DOUBLE13 = @Double13");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" DOUBLE14 = @Double14");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" DOUBLE15 = @Double15");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" STRING1 = @String1");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" STRING2 = @String2");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" STRING3 = @String3");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" STRING4 = @String4");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" STRING5 = @String5");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" BOOL1 = @Bool1");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" BOOL2 = @Bool2");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" BOOL3 = @Bool3");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" BOOL4 = @Bool4");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" BOOL5 = @Bool5");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" BOOL6 = @Bool6");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" BOOL7 = @Bool7");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" BOOL8 = @Bool8");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" BOOL9 = @Bool9");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" BOOL10 = @Bool10");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" LONG1 = @Long1");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" LONG2 = @Long2");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" LONG3 = @Long3");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" LONG4 = @Long4");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" LONG5 = @Long5");
                sb_CommandText.Append(@" , ");
                // TRANSFERID is the last assignment and has no comma after it, so a column added
                // after it needs a comma fragment in front.
                sb_CommandText.Append(@" TRANSFERID = @TransferId");
                // The statement ends here with no WHERE clause, so when executed it writes these
                // values into every row of the table.
                sb_CommandText.Append(@" ");

                // Each @name in this text must have a Parameters.Add call below with exactly the
                // same spelling, or that placeholder is left without a value.
                cmd.CommandText = sb_CommandText.ToString();


                // Convert.ToInt32 turns TupleState and ProgramLineType into their numeric values
                // because the columns are bound as FbDbType.Integer. The number is stored, not a
                // name.
                cmd.Parameters.Add("@TupleState", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = Convert.ToInt32(persistentProgramLineState.TupleState);
                cmd.Parameters.Add("@ProgramLineType", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = Convert.ToInt32(persistentProgramLineState.ProgramLineType);
                // The remaining state numbers are assigned as they are, so they must already be
                // values that fit the 32-bit Integer binding.
                cmd.Parameters.Add("@State", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.State;
                cmd.Parameters.Add("@ProgramProcessNumber", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.ProgramProcessNumber;
                cmd.Parameters.Add("@StepNumber", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.StepNumber;
                cmd.Parameters.Add("@ScaleId", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.ScaleId;
                cmd.Parameters.Add("@Int1", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Int1;
                cmd.Parameters.Add("@Int2", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Int2;
                cmd.Parameters.Add("@Int3", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Int3;
                cmd.Parameters.Add("@Int4", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Int4;
                cmd.Parameters.Add("@Int5", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Int5;
                cmd.Parameters.Add("@Int6", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Int6;
                cmd.Parameters.Add("@Int7", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Int7;
                cmd.Parameters.Add("@Int8", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Int8;
                cmd.Parameters.Add("@Int9", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Int9;
                cmd.Parameters.Add("@Int10", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Int10;
                cmd.Parameters.Add("@Int11", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Int11;
                cmd.Parameters.Add("@Int12", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Int12;
                cmd.Parameters.Add("@Int13", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Int13;
                cmd.Parameters.Add("@Int14", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Int14;
                cmd.Parameters.Add("@Int15", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Int15;
                // The fifteen double slots are bound as FbDbType.Double, a 64-bit floating value
                // with the same range as the C# double.
                cmd.Parameters.Add("@Double1", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = persistentProgramLineState.Double1;
                cmd.Parameters.Add("@Double2", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = persistentProgramLineState.Double2;
                cmd.Parameters.Add("@Double3", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = persistentProgramLineState.Double3;
                cmd.Parameters.Add("@Double4", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = persistentProgramLineState.Double4;
                cmd.Parameters.Add("@Double5", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = persistentProgramLineState.Double5;
                cmd.Parameters.Add("@Double6", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = persistentProgramLineState.Double6;
                cmd.Parameters.Add("@Double7", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = persistentProgramLineState.Double7;
                cmd.Parameters.Add("@Double8", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = persistentProgramLineState.Double8;
                cmd.Parameters.Add("@Double9", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = persistentProgramLineState.Double9;
                cmd.Parameters.Add("@Double10", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = persistentProgramLineState.Double10;
                cmd.Parameters.Add("@Double11", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = persistentProgramLineState.Double11;
                cmd.Parameters.Add("@Double12", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = persistentProgramLineState.Double12;
                cmd.Parameters.Add("@Double13", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = persistentProgramLineState.Double13;
                cmd.Parameters.Add("@Double14", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = persistentProgramLineState.Double14;
                cmd.Parameters.Add("@Double15", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = persistentProgramLineState.Double15;
                // String slots are bound as FbDbType.Text and passed unchanged; this method does
                // no trimming or length checking.
                cmd.Parameters.Add("@String1", FirebirdSql.Data.FirebirdClient.FbDbType.Text).Value = persistentProgramLineState.String1;
                cmd.Parameters.Add("@String2", FirebirdSql.Data.FirebirdClient.FbDbType.Text).Value = persistentProgramLineState.String2;
                cmd.Parameters.Add("@String3", FirebirdSql.Data.FirebirdClient.FbDbType.Text).Value = persistentProgramLineState.String3;
                cmd.Parameters.Add("@String4", FirebirdSql.Data.FirebirdClient.FbDbType.Text).Value = persistentProgramLineState.String4;
                cmd.Parameters.Add("@String5", FirebirdSql.Data.FirebirdClient.FbDbType.Text).Value = persistentProgramLineState.String5;
                // Flags are stored as integers, true as 1 and false as 0, so anything reading
                // these columns must compare against 1 rather than expect a boolean.
                cmd.Parameters.Add("@Bool1", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Bool1 ? 1 : 0;
                cmd.Parameters.Add("@Bool2", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Bool2 ? 1 : 0;
                cmd.Parameters.Add("@Bool3", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Bool3 ? 1 : 0;
                cmd.Parameters.Add("@Bool4", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Bool4 ? 1 : 0;
                cmd.Parameters.Add("@Bool5", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Bool5 ? 1 : 0;
                cmd.Parameters.Add("@Bool6", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Bool6 ? 1 : 0;
                cmd.Parameters.Add("@Bool7", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Bool7 ? 1 : 0;
                cmd.Parameters.Add("@Bool8", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Bool8 ? 1 : 0;
                cmd.Parameters.Add("@Bool9", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Bool9 ? 1 : 0;
                cmd.Parameters.Add("@Bool10", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = persistentProgramLineState.Bool10 ? 1 : 0;
                // The long slots and TransferId use FbDbType.BigInt, the 64-bit integer type, so
                // values above 2,147,483,647 fit here where the Integer binding would not hold
                // them.
                cmd.Parameters.Add("@Long1", FirebirdSql.Data.FirebirdClient.FbDbType.BigInt).Value = persistentProgramLineState.Long1;
                cmd.Parameters.Add("@Long2", FirebirdSql.Data.FirebirdClient.FbDbType.BigInt).Value = persistentProgramLineState.Long2;
                cmd.Parameters.Add("@Long3", FirebirdSql.Data.FirebirdClient.FbDbType.BigInt).Value = persistentProgramLineState.Long3;
                cmd.Parameters.Add("@Long4", FirebirdSql.Data.FirebirdClient.FbDbType.BigInt).Value = persistentProgramLineState.Long4;
                cmd.Parameters.Add("@Long5", FirebirdSql.Data.FirebirdClient.FbDbType.BigInt).Value = persistentProgramLineState.Long5;
                cmd.Parameters.Add("@TransferId", FirebirdSql.Data.FirebirdClient.FbDbType.BigInt).Value = persistentProgramLineState.TransferId;

                // The command is returned unexecuted. The caller attaches a connection, executes
                // the command and disposes it.
                return cmd;
            }
            catch (Exception ex)
            {
                // Only the stack trace text is written; the exception message itself is not logged
                // here.
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                // Rethrowing hands the failure back to the caller, so a partly built command is
                // never returned.
                throw ex;
            }

        }

        /// <summary>
        /// Returns an update for a single batchConsistOf row, chosen by its Id. It rewrites the
        /// component amount, the component, component batch and batch foreign keys, the calculated
        /// amount, the remote PC id and the GUI flag.
        /// </summary>
        public FbCommand _updateBatchConsistOf(BatchConsistOf batchConsistOf)
        {
            try
            {
                // As in the other methods, the command has no connection until the caller sets
                // one.
                FbCommand cmd = new FbCommand();

                StringBuilder sb_CommandText = new StringBuilder(4000);

                // The table name is unquoted, so Firebird matches it without regard to case,
                // treating batchConsistOf as BATCHCONSISTOF.
                sb_CommandText.Append(@" UPDATE batchConsistOf SET ");
                sb_CommandText.Append(@" COMPONENTAMOUNT = @ComponentAmount");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" FK_COMPONENT_ID = @FK_Component_ID");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" FK_COMPONENTBATCH_ID = @FK_ComponentBatch_ID");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" FK_BATCH_ID = @FK_Batch_ID");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" CALCULATEDAMOUNT = @CalculatedAmount");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" REMOTEPCID = @RemotePcId");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" SHOWONGUI = @ShowOnGUI");
                // Unlike the program line state update, this statement ends in a WHERE clause, so
                // it changes only the row whose ID equals the entity's Id. If no row has that Id,
                // executing the update changes nothing and raises no error.
                sb_CommandText.Append(@" WHERE ID = @Id");

                // The text is complete at this point. The parameters below fill its eight
                // placeholders: seven in the SET list and one in the WHERE clause.
                cmd.CommandText = sb_CommandText.ToString();


                // The two amounts are bound as Double and the three foreign keys as Integer, so
                // key values outside the 32-bit range cannot be passed through this command.
                cmd.Parameters.Add("@ComponentAmount", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = batchConsistOf.ComponentAmount;
                cmd.Parameters.Add("@FK_Component_ID", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batchConsistOf.FK_Component_ID;
                cmd.Parameters.Add("@FK_ComponentBatch_ID", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batchConsistOf.FK_ComponentBatch_ID;
                cmd.Parameters.Add("@FK_Batch_ID", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batchConsistOf.FK_Batch_ID;
                cmd.Parameters.Add("@CalculatedAmount", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = batchConsistOf.CalculatedAmount;
                // RemotePcId is written as an ordinary column here, whereas _updateBatch uses the
                // same name as part of its row key.
                cmd.Parameters.Add("@RemotePcId", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batchConsistOf.RemotePcId;
                // ShowOnGUI is written as 1 or 0, the same flag encoding used for the Bool slots
                // above.
                cmd.Parameters.Add("@ShowOnGUI", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batchConsistOf.ShowOnGUI ? 1 : 0;
                // Id is the only value in this method bound as BigInt. It feeds the WHERE clause,
                // not a SET column, so this update never changes the row's own Id.
                cmd.Parameters.Add("@Id", FirebirdSql.Data.FirebirdClient.FbDbType.BigInt).Value = batchConsistOf.Id;

                return cmd;
            }
            catch (Exception ex)
            {
                // The same logging and rethrow pattern as above: the stack trace goes to the log
                // file and the exception reaches the caller.
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                throw ex;
            }

        }

        /// <summary>
        /// Returns an update for the batch rows that match both a batch number and a remote PC id.
        /// It rewrites the delivery date, the supplier name and batch number, price, amount, scale
        /// and silo, twelve analysis values, the fermentation percent, the mix ids and percents,
        /// the remote component id, the silo activity flag and the previous batch number.
        /// </summary>
        public FbCommand _updateBatch(Batch batch)
        {
            try
            {
                // The command is built here and handed back unexecuted, like the commands from the
                // two methods above.
                FbCommand cmd = new FbCommand();

                StringBuilder sb_CommandText = new StringBuilder(4000);

                sb_CommandText.Append(@" UPDATE batch SET ");
                // DELIVERYDATE receives a tick count rather than a date type; the parameter
                // binding below shows how it is produced.
                sb_CommandText.Append(@" DELIVERYDATE = @DeliveryDate");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" SUPPLIERNAME = @SupplierName");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" SUPPLIERBATCHNO = @SupplierBatchNo");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" PRICE = @Price");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" AMOUNT = @Amount");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" SCALEID = @ScaleId");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" SILOID = @SiloId");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" ANA_V_1 = @Ana_v_1");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" ANA_V_2 = @Ana_v_2");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" ANA_V_3 = @Ana_v_3");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" ANA_V_4 = @Ana_v_4");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" ANA_V_5 = @Ana_v_5");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" ANA_V_6 = @Ana_v_6");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" ANA_V_7 = @Ana_v_7");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" ANA_V_8 = @Ana_v_8");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" ANA_V_9 = @Ana_v_9");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" ANA_V_10 = @Ana_v_10");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" ANA_V_11 = @Ana_v_11");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" ANA_V_12 = @Ana_v_12");
                sb_CommandText.Append(@" , ");
                // ACTUALFERMPERCENT, the mix ids and the two percent columns are bound as whole
                // numbers further down.
                sb_CommandText.Append(@" ACTUALFERMPERCENT = @ActualFermPercent");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" FK_IFMIX_ID = @FK_ifMix_ID");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" IFMIXID1 = @IfMixID1");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" IFMIXID2 = @IfMixID2");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" REMOTECOMPONENTID = @RemoteComponentId");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" ACTIVEONSILO = @ActiveOnSilo");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" PERCENTMIX1 = @PercentMix1");
                sb_CommandText.Append(@" , ");
                sb_CommandText.Append(@" PERCENTMIX2 = @PercentMix2");
                sb_CommandText.Append(@" , ");
                // PreviousBatchNo is written in mixed case, but as an unquoted identifier Firebird
                // treats it as PREVIOUSBATCHNO, the same as the upper-case columns.
                sb_CommandText.Append(@" PreviousBatchNo = @PreviousBatchNo");
                // The rows are chosen by BATCHNO and REMOTEPCID together, so the same batch number
                // under a different remote PC id is left alone. Every row matching both values is
                // updated, and none if nothing matches.
                sb_CommandText.Append(@" WHERE BATCHNO = @BatchNo");
                sb_CommandText.Append(@" AND REMOTEPCID = @RemotePcId");

                // The text holds twenty-eight placeholders, twenty-six in the SET list and two in
                // the WHERE clause, and each is bound exactly once below.
                cmd.CommandText = sb_CommandText.ToString();


                // The date is stored as its Ticks value, a 64-bit count of 100-nanosecond units,
                // hence BigInt. For example, one day adds 864,000,000,000 ticks, and code reading
                // the column must rebuild the date from that number.
                cmd.Parameters.Add("@DeliveryDate", FirebirdSql.Data.FirebirdClient.FbDbType.BigInt).Value = batch.DeliveryDate.Ticks;
                // Supplier name and supplier batch number are passed as Text, unchanged.
                cmd.Parameters.Add("@SupplierName", FirebirdSql.Data.FirebirdClient.FbDbType.Text).Value = batch.SupplierName;
                cmd.Parameters.Add("@SupplierBatchNo", FirebirdSql.Data.FirebirdClient.FbDbType.Text).Value = batch.SupplierBatchNo;
                cmd.Parameters.Add("@Price", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = batch.Price;
                cmd.Parameters.Add("@Amount", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = batch.Amount;
                cmd.Parameters.Add("@ScaleId", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batch.ScaleId;
                cmd.Parameters.Add("@SiloId", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batch.SiloId;
                // The twelve analysis values are all bound as Double, in the same order as their
                // columns.
                cmd.Parameters.Add("@Ana_v_1", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = batch.Ana_v_1;
                cmd.Parameters.Add("@Ana_v_2", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = batch.Ana_v_2;
                cmd.Parameters.Add("@Ana_v_3", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = batch.Ana_v_3;
                cmd.Parameters.Add("@Ana_v_4", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = batch.Ana_v_4;
                cmd.Parameters.Add("@Ana_v_5", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = batch.Ana_v_5;
                cmd.Parameters.Add("@Ana_v_6", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = batch.Ana_v_6;
                cmd.Parameters.Add("@Ana_v_7", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = batch.Ana_v_7;
                cmd.Parameters.Add("@Ana_v_8", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = batch.Ana_v_8;
                cmd.Parameters.Add("@Ana_v_9", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = batch.Ana_v_9;
                cmd.Parameters.Add("@Ana_v_10", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = batch.Ana_v_10;
                cmd.Parameters.Add("@Ana_v_11", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = batch.Ana_v_11;
                cmd.Parameters.Add("@Ana_v_12", FirebirdSql.Data.FirebirdClient.FbDbType.Double).Value = batch.Ana_v_12;
                // ActualFermPercent, the mix ids, both percent values and PreviousBatchNo are
                // bound as FbDbType.Integer, a 32-bit whole number.
                cmd.Parameters.Add("@ActualFermPercent", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batch.ActualFermPercent;
                cmd.Parameters.Add("@FK_ifMix_ID", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batch.FK_ifMix_ID;
                cmd.Parameters.Add("@IfMixID1", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batch.IfMixID1;
                cmd.Parameters.Add("@IfMixID2", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batch.IfMixID2;
                cmd.Parameters.Add("@PercentMix1", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batch.PercentMix1;
                cmd.Parameters.Add("@PercentMix2", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batch.PercentMix2;
                // These parameters are added in a different order from the SET list, with
                // PreviousBatchNo before RemoteComponentId. The Firebird client binds them by
                // their @name, so only the names have to match the text.
                cmd.Parameters.Add("@PreviousBatchNo", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batch.PreviousBatchNo;
                cmd.Parameters.Add("@RemoteComponentId", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batch.RemoteComponentId;
                // ActiveOnSilo uses the 1 or 0 flag encoding, so a true flag is stored as 1.
                cmd.Parameters.Add("@ActiveOnSilo", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batch.ActiveOnSilo ? 1 : 0;
                // These last two values are the key of the WHERE clause, not columns being
                // changed; this update never rewrites BatchNo or RemotePcId themselves.
                cmd.Parameters.Add("@BatchNo", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batch.BatchNo;
                cmd.Parameters.Add("@RemotePcId", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = batch.RemotePcId;

                // The finished command still needs a connection from the caller before it can run.
                return cmd;
            }
            catch (Exception ex)
            {
                // The stack trace is logged before the rethrow so the failure is recorded even if
                // the caller handles it silently.
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                throw ex;
            }

        }


    }
}

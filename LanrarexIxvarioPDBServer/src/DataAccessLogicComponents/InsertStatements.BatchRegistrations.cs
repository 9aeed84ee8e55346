using System;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    /// <summary>
    /// The batch registrations of BatchHolder. Each runs as one transaction and returns one
    /// RelatedTable per stored object (or list), under the name the holder dispatches on. Log
    /// batches without a Tid get one from the "logbatch" generator, batch lines a new Id from
    /// "batchconsistof".
    /// </summary>
    public partial class InsertStatements
    {
        #region Command builders
        internal static FbCommand logBatchInsertNumbered(LogBatch l)
        {
            if (l.Tid == 0)
                l.Tid = Connection.Instance.generateIdNo("logbatch");
            return logBatchInsert(l);
        }

        internal static FbCommand batchLineInsert(string table, BatchConsistOf b)
        {
            return StatementHelper.insert(table, "id, componentamount, fk_component_id, fk_batch_id, fk_componentbatch_id, calculatedamount, remotepcid, showongui",
                b.Id, b.ComponentAmount, b.FK_Component_ID, b.FK_Batch_ID, b.FK_ComponentBatch_ID, b.CalculatedAmount, b.RemotePcId, b.ShowOnGUI);
        }

        /// <summary>
        /// The line as a new line of batch batchNo.
        /// </summary>
        internal static FbCommand newBatchLineInsert(BatchConsistOf b, int batchNo)
        {
            b.Id = Connection.Instance.generateIdNo("batchconsistof");
            b.FK_Batch_ID = batchNo;
            return batchLineInsert("batchconsistof", b);
        }

        /// <summary>
        /// A new batch (numbered if it has no number) and its lines as new lines of it; the
        /// batch's line table is rebuilt under the new line ids.
        /// </summary>
        internal static void addBatchWithLines(ArrayList commands, Batch b)
        {
            if (b.BatchNo == 0)
                b.BatchNo = Connection.Instance.generateIdNo("batch");
            commands.Add(batchInsert(b));
            ArrayList lines = new ArrayList(b.BatchConsistOfHT.Values);
            b.BatchConsistOfHT.Clear();
            foreach (BatchConsistOf line in lines)
            {
                commands.Add(newBatchLineInsert(line, b.BatchNo));
                b.BatchConsistOfHT[line.Id] = line;
            }
        }

        internal static void addLogBatches(ArrayList commands, ArrayList result, string name, ArrayList logBatchAL)
        {
            foreach (LogBatch l in logBatchAL)
                commands.Add(logBatchInsertNumbered(l));
            result.Add(new RelatedTable(name, logBatchAL));
        }

        internal static void addDeletedLogBatches(ArrayList commands, ArrayList result, ArrayList logBatchAL)
        {
            if (logBatchAL == null)
                return;
            foreach (LogBatch l in logBatchAL)
                commands.Add(logBatchDelete(l));
            result.Add(new RelatedTable("updateLogBatchAL", logBatchAL));
        }

        /// <summary>
        /// The section row and its per-component totals (rewritten whole).
        /// </summary>
        internal static void addSection(ArrayList commands, ArrayList result, Section s)
        {
            if (s == null)
                return;
            commands.Add(UpdateStatements.sectionUpdate(s));
            FbCommand delete = new FbCommand("DELETE FROM componentpersection WHERE fk_section_id = @fk_section_id");
            delete.Parameters.AddWithValue("@fk_section_id", s.Id);
            commands.Add(delete);
            foreach (ComponentPerSection c in s.ComponentPerSectionHT.Values)
                commands.Add(StatementHelper.insert("componentpersection", "id, amount, fk_component_id, fk_section_id, datotid",
                    c.Id, c.Amount, c.FK_Component_ID, c.FK_Section_ID, c.DatoTid));
            result.Add(new RelatedTable("Section", s));
        }

        internal static void addPen(ArrayList commands, ArrayList result, Pen p)
        {
            if (p == null)
                return;
            commands.Add(UpdateStatements.penUpdate(p));
            result.Add(new RelatedTable("Pen", p));
        }

        internal static void addTransferId(ArrayList commands, ArrayList result, TransferId t)
        {
            if (t == null)
                return;
            commands.Add(transferIdInsert(t));
            result.Add(new RelatedTable("TransferId", t));
        }

        internal static void addLogOrder(ArrayList commands, ArrayList result, LogOrder o)
        {
            if (o == null)
                return;
            commands.Add(UpdateStatements.logOrderUpdate(o));
            result.Add(new RelatedTable("LogOrder", o));
        }
        #endregion

        #region Batches made here
        /// <summary>
        /// A new batch numbered by the caller, its lines, its log batches ("InsertLogBatchAL").
        /// </summary>
        public ArrayList insertMixesBatch(Batch newBatch, ArrayList logBatchAL, LogEvent logEvent, PersistentProgramLineState persistentProgramLineState)
        {
            ArrayList commands = new ArrayList();
            ArrayList result = new ArrayList();
            addBatchWithLines(commands, newBatch);
            result.Add(new RelatedTable("batch", newBatch));
            addLogBatches(commands, result, "InsertLogBatchAL", logBatchAL);
            UpdateStatements.addLogEvent(commands, result, logEvent);
            UpdateStatements.addLineState(commands, result, persistentProgramLineState);
            StatementHelper.run(commands);
            return result;
        }

        /// <summary>
        /// The intake lines as new lines of the batch (with its new amount and percentages), their
        /// log batches, the temporary lines they replace (deleted) and the pipes.
        /// </summary>
        public ArrayList regIntakeOnScale(Batch batch, ArrayList batchConsistOfAL, ArrayList logBatchAL, ArrayList tempLinesAL, ArrayList updatePipesAL,
            LogEvent logEvent, PersistentProgramLineState persistentProgramLineState)
        {
            ArrayList commands = new ArrayList();
            ArrayList result = new ArrayList();
            commands.Add(UpdateSQL_Generator.Instance._updateBatch(batch));
            result.Add(new RelatedTable("batch", batch));
            foreach (BatchConsistOf line in batchConsistOfAL)
                commands.Add(newBatchLineInsert(line, batch.BatchNo));
            result.Add(new RelatedTable("batchConsistOfAL", batchConsistOfAL));
            foreach (BatchConsistOf tempLine in tempLinesAL)
                commands.Add(DeleteSQL_Generator.Instance._deleteTempBatchConsistOf(tempLine));
            addLogBatches(commands, result, "InsertLogBatchAL", logBatchAL);
            if (updatePipesAL != null)
            {
                foreach (Pipe pipe in updatePipesAL)
                    commands.Add(UpdateStatements.pipeUpdate(pipe));
                result.Add(new RelatedTable("updatePipesAL", updatePipesAL));
            }
            UpdateStatements.addLogEvent(commands, result, logEvent);
            UpdateStatements.addLineState(commands, result, persistentProgramLineState);
            StatementHelper.run(commands);
            return result;
        }

        public ArrayList registerFeeding(Pen pen, Section section, ArrayList logBatchAL, LogEvent logEvent, PersistentProgramLineState persistentProgramLineState)
        {
            ArrayList commands = new ArrayList();
            ArrayList result = new ArrayList();
            addPen(commands, result, pen);
            addSection(commands, result, section);
            addLogBatches(commands, result, "InsertLogBatchAL", logBatchAL);
            UpdateStatements.addLogEvent(commands, result, logEvent);
            UpdateStatements.addLineState(commands, result, persistentProgramLineState);
            StatementHelper.run(commands);
            return result;
        }

        /// <summary>
        /// A recirculated batch (numbered by the caller): the batch with its lines (lines of
        /// another batch become new lines of it) and the added lines, the log batches, the log
        /// batches of the mixed batch taken off its scale, and the pipes.
        /// </summary>
        public ArrayList registerRecirculation(Batch recirculationBatch, ArrayList insertLogBatchAL, ArrayList updateLogBatchAL, ArrayList insertBatchConsistOfAL,
            ArrayList updatePipesAL, LogEvent logEvent, PersistentProgramLineState persistentProgramLineState)
        {
            ArrayList commands = new ArrayList();
            ArrayList result = new ArrayList();
            foreach (BatchConsistOf line in insertBatchConsistOfAL)
                recirculationBatch.BatchConsistOfHT[line.Id] = line;
            addBatchWithLines(commands, recirculationBatch);
            result.Add(new RelatedTable("batch", recirculationBatch));
            addLogBatches(commands, result, "insertLogBatchAL", insertLogBatchAL);
            foreach (LogBatch l in updateLogBatchAL)
            {
                l.FK_Scale_ID = 0;
                commands.Add(UpdateStatements.logBatchUpdate(l));
            }
            result.Add(new RelatedTable("updateLogBatchAL", updateLogBatchAL));
            foreach (Pipe pipe in updatePipesAL)
                commands.Add(UpdateStatements.pipeUpdate(pipe));
            result.Add(new RelatedTable("updatePipesAL", updatePipesAL));
            UpdateStatements.addLogEvent(commands, result, logEvent);
            UpdateStatements.addLineState(commands, result, persistentProgramLineState);
            StatementHelper.run(commands);
            return result;
        }

        public ArrayList registerLossOnBatch(LogBatch logBatch, LogEvent logEvent, PersistentProgramLineState persistentProgramLineState)
        {
            ArrayList commands = new ArrayList();
            ArrayList result = new ArrayList();
            commands.Add(logBatchInsertNumbered(logBatch));
            result.Add(new RelatedTable("insertLogBatch", logBatch));
            UpdateStatements.addLogEvent(commands, result, logEvent);
            UpdateStatements.addLineState(commands, result, persistentProgramLineState);
            StatementHelper.run(commands);
            return result;
        }
        #endregion

        #region Draws from silos and subcontainers
        /// <summary>
        /// An intake drawn from a component silo: the temporary line (if any), the new log
        /// batches, the silo and component, the log batches used up (deleted), the log event,
        /// program line state and transfer id.
        /// </summary>
        public ArrayList regIntakeFromSilo(BatchConsistOf tempBatchConsistOf, ArrayList insertLogBatchAL, Silo silo, Component component, ArrayList deleteLogBatchAL,
            LogEvent logEvent, PersistentProgramLineState persistentProgramLineState, TransferId transferId)
        {
            ArrayList commands = new ArrayList();
            ArrayList result = new ArrayList();
            if (tempBatchConsistOf != null)
            {
                if (tempBatchConsistOf.Id == 0)
                    tempBatchConsistOf.Id = Connection.Instance.generateIdNo("batchconsistoftemp");
                commands.Add(batchLineInsert("tempbatchconsistof", tempBatchConsistOf));
            }
            result.Add(new RelatedTable("TempBatchConsistOf", tempBatchConsistOf));
            addLogBatches(commands, result, "insertLogBatchAL", insertLogBatchAL);
            commands.Add(UpdateStatements.siloUpdate(silo));
            result.Add(new RelatedTable("silo", silo));
            commands.Add(UpdateStatements.componentUpdate(component));
            result.Add(new RelatedTable("Component", component));
            addDeletedLogBatches(commands, result, deleteLogBatchAL);
            UpdateStatements.addLogEvent(commands, result, logEvent);
            UpdateStatements.addLineState(commands, result, persistentProgramLineState);
            addTransferId(commands, result, transferId);
            StatementHelper.run(commands);
            return result;
        }

        /// <summary>
        /// Feeding from a scale subcontainer: the scale with the emptied subcontainer, the section
        /// and pen (either may be absent), the log event and log batches and the finished order.
        /// </summary>
        public ArrayList registerFeedingFromSubcontainer(Scale scale, Section section, Pen pen, LogEvent logEvent, ArrayList logBatchAL, LogOrder logOrder)
        {
            ArrayList commands = new ArrayList();
            ArrayList result = new ArrayList();
            addLogBatches(commands, result, "InsertLogBatchAL", logBatchAL);
            UpdateStatements.addLogEvent(commands, result, logEvent);
            addPen(commands, result, pen);
            addSection(commands, result, section);
            commands.Add(UpdateStatements.scaleUpdate(scale));
            result.Add(new RelatedTable("Scale", scale));
            addLogOrder(commands, result, logOrder);
            StatementHelper.run(commands);
            return result;
        }

        /// <summary>
        /// A delivery from a mixsilo to a pen or section: the pen (if any), the log batches, the
        /// mixsilo, the log batches used up (deleted), the log event, transfer id, section and
        /// the finished order (if any).
        /// </summary>
        public ArrayList df_regDeliveryFromMixsilo(Pen pen, ArrayList logBatchAL, MP_Mixsilo mixsilo, ArrayList deleteLogBatchAL, LogEvent logEvent,
            TransferId transferId, Section section, LogOrder logOrder)
        {
            ArrayList commands = new ArrayList();
            ArrayList result = new ArrayList();
            addPen(commands, result, pen);
            addLogBatches(commands, result, "insertLogBatchAL", logBatchAL);
            commands.Add(UpdateStatements.mixsiloUpdate(mixsilo));
            commands.Add(UpdateStatements.siloUpdate(mixsilo));
            result.Add(new RelatedTable("mixsilo", mixsilo));
            addDeletedLogBatches(commands, result, deleteLogBatchAL);
            UpdateStatements.addLogEvent(commands, result, logEvent);
            addTransferId(commands, result, transferId);
            addSection(commands, result, section);
            addLogOrder(commands, result, logOrder);
            StatementHelper.run(commands);
            return result;
        }
        #endregion
    }
}

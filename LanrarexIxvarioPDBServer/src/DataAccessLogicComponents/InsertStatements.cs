/*
 * Builds the Firebird INSERT and DELETE commands for batches, log batches, orders, transfer ids,
 * command processes and steps and active deliveries, and runs the single-entity inserts and the
 * mixsilo registrations. Each public method queues its commands in an ArrayList in a fixed order,
 * passes the whole list to StatementHelper.run once, and assembles its result after that call. The
 * static builders here take every key exactly as set on the entity. In this file only
 * insertSoftAlarm, insertBackGroundRefillParams, insertLogOrder_Batch and
 * insertComponentBatchOnStock draw new numbers themselves, and they overwrite whatever the caller
 * had set.
 */
using System;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    /// <summary>
    /// Writes new entities. Each public operation runs its commands as one transaction
    /// (Connection.updateTransaction_Command) and returns the stored entity, or for combined
    /// operations one RelatedTable per stored object, named as the calling holder dispatches on.
    /// Keys the database hands out come from Connection.generateIdNo (table idgenerator).
    /// </summary>
    public partial class InsertStatements
    {
        #region Command builders

        /// <summary>
        /// Uses BatchNo as given, with 30 columns and 30 values in matching order. The callers
        /// number the batch first: addBatchWithLines does so only when BatchNo is 0, while
        /// insertLogOrder_Batch and insertComponentBatchOnStock always do.
        /// </summary>
        internal static FbCommand batchInsert(Batch b)
        {
            return StatementHelper.insert("batch", "batchno, deliverydate, suppliername, supplierbatchno, price, amount, scaleid, siloid, " +
                "ana_v_1, ana_v_2, ana_v_3, ana_v_4, ana_v_5, ana_v_6, ana_v_7, ana_v_8, ana_v_9, ana_v_10, ana_v_11, ana_v_12, " +
                "actualfermpercent, fk_ifmix_id, ifmixid1, ifmixid2, remotepcid, remotecomponentid, activeonsilo, percentmix1, percentmix2, previousbatchno",
                b.BatchNo, b.DeliveryDate, b.SupplierName, b.SupplierBatchNo, b.Price, b.Amount, b.ScaleId, b.SiloId,
                b.Ana_v_1, b.Ana_v_2, b.Ana_v_3, b.Ana_v_4, b.Ana_v_5, b.Ana_v_6, b.Ana_v_7, b.Ana_v_8, b.Ana_v_9, b.Ana_v_10, b.Ana_v_11, b.Ana_v_12,
                b.ActualFermPercent, b.FK_ifMix_ID, b.IfMixID1, b.IfMixID2, b.RemotePcId, b.RemoteComponentId, b.ActiveOnSilo, b.PercentMix1, b.PercentMix2, b.PreviousBatchNo);
        }

        /// <summary>
        /// Inserts with Tid as given, so a Tid of 0 is written as 0. logBatchInsertNumbered numbers
        /// such a batch first, but the calls in this file do not go through it. The Type property
        /// fills transactiontype and CalcFeedingAmount fills calcfeedamount.
        /// </summary>
        internal static FbCommand logBatchInsert(LogBatch l)
        {
            return StatementHelper.insert("logbatch", "tid, retaf, datotid, transactionno, transactiontype, status, actualamount, description, fk_logorder_tid, " +
                "fk_ifpen_id, fk_ifpen_tid, fk_scale_id, fk_ifsilo_id, fk_batch_id, fk_tobatch_id, calcfeedamount, batchpcid",
                l.Tid, l.RetAf, l.DatoTid, l.TransactionNo, l.Type, l.Status, l.ActualAmount, l.Description, l.FK_LogOrder_tID,
                l.FK_IfPen_ID, l.FK_IfPen_tID, l.FK_Scale_ID, l.FK_IfSilo_ID, l.FK_Batch_ID, l.FK_ToBatch_ID, l.CalcFeedingAmount, l.BatchPcid);
        }

        /// <summary>
        /// Deletes by tid alone, so only Tid needs to be set on the object; its other fields are
        /// ignored.
        /// </summary>
        internal static FbCommand logBatchDelete(LogBatch l)
        {
            FbCommand cmd = new FbCommand("DELETE FROM logbatch WHERE tid = @tid");
            cmd.Parameters.AddWithValue("@tid", l.Tid);
            return cmd;
        }

        /// <summary>
        /// Id is taken as set. insertLogOrder_Batch is the one caller here that assigns it first.
        /// </summary>
        internal static FbCommand logOrderInsert(LogOrder o)
        {
            return StatementHelper.insert("logorder", "id, retaf, datotid, pcidclient, pcid, scaleidclient, scaleid, ifcomponentid, ifmixesid, orderedamount, " +
                "ana_v_1, ana_v_2, ana_v_3, ana_v_4, ana_v_5, ana_v_6, ana_v_7, ana_v_8, ana_v_9, ana_v_10, ana_v_11, ana_v_12, status, siloid, priority, " +
                "mixid, mixname, deliveryplantid, mixtureid, mixsiloid1, mixsiloid2, percentofmixsilo1, percentofmixsilo2, ordertype, receiverid, amount",
                o.Id, o.RetAf, o.DatoTid, o.PcIdClient, o.PcId, o.ScaleIdClient, o.ScaleId, o.IfComponentId, o.IfMixesId, o.OrderedAmount,
                o.Ana_v_1, o.Ana_v_2, o.Ana_v_3, o.Ana_v_4, o.Ana_v_5, o.Ana_v_6, o.Ana_v_7, o.Ana_v_8, o.Ana_v_9, o.Ana_v_10, o.Ana_v_11, o.Ana_v_12,
                o.Status, o.SiloId, o.Priority, o.MixId, o.MixName, o.DeliveryPlantId, o.MixtureId, o.MixSiloId1, o.MixSiloId2,
                o.PercentOfMixSilo1, o.PercentOfMixSilo2, o.OrderType, o.ReceiverId, o.Amount);
        }

        /// <summary>
        /// Both id and time_stamp are taken as given; no generator is used for transfer ids.
        /// </summary>
        internal static FbCommand transferIdInsert(TransferId t)
        {
            return StatementHelper.insert("transferid", "id, time_stamp", t.Id, t.TimeStamp);
        }

        /// <summary>
        /// If TransferAmountKg is fractional, Convert.ToInt32 rounds to the nearest whole number
        /// with halves going to even (12.5 becomes 12, 13.5 becomes 14). A value outside the int
        /// range throws OverflowException before any command runs. CommandProcessStartTime fills
        /// starttime.
        /// </summary>
        internal static FbCommand commandProcessInsert(CommandProcess c)
        {
            return StatementHelper.insert("commandprocess", "commandprocessid, commandprocesstype, commandstate, createdbyprogramprocessid, createdbyprogramprocessstepno, " +
                "restartcommandprocessid, restartcommandstepno, actiontype, scaleid, mixsiloid, starttime, transferamount, mixid, mixid1, mixid2",
                c.CommandProcessId, c.CommandProcessType, c.CommandState, c.CreatedByProgramProcessId, c.CreatedByProgramProcessStepNo,
                c.RestartCommandProcessId, c.RestartCommandStepNo, c.ActionType, c.ScaleId, c.MixsiloId, c.CommandProcessStartTime,
                Convert.ToInt32(c.TransferAmountKg), c.MixId, c.MixId1, c.MixId2);
        }

        /// <summary>
        /// The step keeps the CommandProcessId and CommandStepNo already on it; addCommandProcess
        /// does not copy the parent's id onto its steps.
        /// </summary>
        internal static FbCommand commandStepInsert(CommandStep c)
        {
            return StatementHelper.insert("commandstep", "commandprocessid, commandstepno, commandtype, commandstate, restartcondition, int1, int2, int3, int4, int5, " +
                "executeatcondition, long1, long2, long3, int6, int7, long4",
                c.CommandProcessId, c.CommandStepNo, c.CommandType, c.CommandState, c.RestartCondition, c.Int1, c.Int2, c.Int3, c.Int4, c.Int5,
                c.ExecuteAtCondition, c.Long1, c.Long2, c.Long3, c.Int6, c.Int7, c.Long4);
        }

        /// <summary>
        /// The values of the activedelivery columns (LoadStatements.ACTIVEDELIVERY_COLUMNS); for an
        /// update the receiver id comes once more at the end, as the key.
        /// </summary>
        internal static object[] activeDeliveryValues(DF_ActiveDelivery d, bool keyLast)
        {
            // The order here must match LoadStatements.ACTIVEDELIVERY_COLUMNS position by
            // position: 25 values for an insert, or 26 when the key is appended.
            ArrayList values = new ArrayList(new object[] {
                d.ReceiverId, d.DeliveryPlantId, d.ReceiverType, d.DeliveryPlantDiscCounterValueAtFeedhopperStart, d.DeliveryPlantDiscCounterValueAtFeedhopperStop,
                d.DiscCountFromFeedhopperToOverflowsensor, d.OverflowSensorLogicId, d.FeedhopperId, d.StopCondition,
                d.PrimaryFeedhopperDiscCounterValueAtFeedhopperStart, d.PrimaryFeedhopperDiscCounterValueAtFeedhopperStop,
                d.FeedhopperRunning, d.ReceiverOutletValveOpen, d.MixsiloReturnOutletOpen,
                d.SecondaryFeedhopperDiscCounterValueAtFeedhopperStart, d.SecondaryFeedhopperDiscCounterValueAtFeedhopperStop,
                d.SetpointInKg, d.DeliveryType, d.SecondaryFeedhopperId, d.DistanceInDiscsFromFeedhopperToReceiverOutletValve,
                d.AmountInDeliveryPassageAtDeliveryStartInKg, d.FeedStartPositionInDiscs, d.LogOrderId, d.SectionsiloFeedhopperRunning, d.SectionsiloReturnOutletOpen });
            // With keyLast set, ReceiverId appears both as value 1 and as value 26, where it
            // serves as the key. insertActiveDelivery passes false and so gets only the 25 column
            // values.
            if (keyLast)
                values.Add(d.ReceiverId);
            return values.ToArray();
        }

        #endregion

        /// <summary>
        /// Id is always replaced by a new number from the "softalarm" generator, even when the
        /// caller set one. The AlarmCode property fills the softalarmcode column.
        /// </summary>
        public SoftAlarm insertSoftAlarm(SoftAlarm s)
        {
            s.Id = Connection.Instance.generateIdNo("softalarm");
            StatementHelper.run(StatementHelper.insert("softalarm", "id, scaleid, programprocessno, stepno, programlinetype, softalarmcode, alarmstatus, alarmtime, " +
                "alarmprogramtime, int1, int2, int3, double1, double2, double3, string1, string2, string3",
                s.Id, s.ScaleId, s.ProgramProcessNo, s.StepNo, s.ProgramLineType, s.AlarmCode, s.AlarmStatus, s.AlarmTime,
                s.AlarmProgramTime, s.Int1, s.Int2, s.Int3, s.Double1, s.Double2, s.Double3, s.String1, s.String2, s.String3));
            return s;
        }

        /// <summary>
        /// Id is always drawn fresh from "backgroundrefillparams". The Time property fills the
        /// timeaday column.
        /// </summary>
        public BackgroundRefillParams insertBackGroundRefillParams(BackgroundRefillParams b)
        {
            b.Id = Connection.Instance.generateIdNo("backgroundrefillparams");
            StatementHelper.run(StatementHelper.insert("backgroundrefillparams", "id, timeaday, sectionfrom, sectionto, maxtime, backgroundrefilltype",
                b.Id, b.Time, b.SectionFrom, b.SectionTo, b.MaxTime, b.BackgroundRefillType));
            return b;
        }

        /// <summary>
        /// No key is generated: m.Id and each PhysicIO.Tid must already be set.
        /// </summary>
        public IOModule insertIOModule(IOModule m)
        {
            ArrayList commands = new ArrayList();
            commands.Add(StatementHelper.insert("iomodule", "id, modultype, canbusmodultype, status, fk_canbus_port",
                m.Id, m.ModulType, m.CanBusModulType, m.Status, m.FK_canBus_Port));
            // Each physicio row takes fk_iomodule_id from the PhysicIO object, not from m.Id, so
            // the two have to agree before the call. An empty PhysicIoHT stores the module row
            // alone.
            foreach (PhysicIO p in m.PhysicIoHT.Values)
                commands.Add(StatementHelper.insert("physicio", "tid, physicid, exittype, fk_iomodule_id, isinverted, analoginmode, digitalinmode",
                    p.Tid, p.PhysicId, p.ExitType, p.FK_IOModule_ID, p.IsInverted, p.AnalogInMode, p.DigitalInMode));
            StatementHelper.run(commands);
            return m;
        }

        /// <summary>
        /// Tid is taken as given. TimeStamp and TimeStamp_DateTime are stored in two separate
        /// columns.
        /// </summary>
        public PenLog insertPenLog(PenLog p)
        {
            StatementHelper.run(StatementHelper.insert("penlog", "tid, penid, sowid, noofdead, avgweightofdead, noofmoved, avgweightofmoved, movedtoid, " +
                "movedtonodeid, movedfromnodeid, timestamp_, timestamp_datetime",
                p.Tid, p.PenId, p.SowId, p.NoOfDead, p.AvgWeightOfDead, p.NoOfMoved, p.AvgWeightOfMoved, p.MovedToId,
                p.MovedToNodeId, p.MovedFromNodeId, p.TimeStamp, p.TimeStamp_DateTime));
            return p;
        }

        /// <summary>
        /// No key is generated. The row is identified by the process and step numbers the caller
        /// sets.
        /// </summary>
        public PersistentParallelOutActivated insertPersistentParallelOutActivated(PersistentParallelOutActivated p)
        {
            StatementHelper.run(StatementHelper.insert("persistentparalleloutactivated", "programprocessnumber, stepnumber, activationmode, timeleft, tuplestate, " +
                "logicalout1, logicalout2, logicalout3, logicalout4, logicalout5, logicalout6, logicalout7, logicalout8, logicalout9, logicalout10",
                p.ProgramProcessNumber, p.StepNumber, p.ActivationMode, p.TimeLeft, p.TupleState, p.Logicalout1, p.Logicalout2, p.Logicalout3,
                p.Logicalout4, p.Logicalout5, p.Logicalout6, p.Logicalout7, p.Logicalout8, p.Logicalout9, p.Logicalout10));
            return p;
        }

        /// <summary>
        /// Id and PcId are stored as supplied.
        /// </summary>
        public LogProgramProcess insertLogProgramProcess(LogProgramProcess l)
        {
            StatementHelper.run(StatementHelper.insert("logprogramprocess", "id, pcid, programprocessno, starttime, stoptime, startstep, stopstep, name",
                l.Id, l.PcId, l.ProgramProcessNo, l.StartTime, l.StopTime, l.StartStep, l.StopStep, l.Name));
            return l;
        }

        /// <summary>
        /// The Time property fills the measuretime column.
        /// </summary>
        public SectionValues insertSectionValues(SectionValues v)
        {
            StatementHelper.run(StatementHelper.insert("sectionvalues", "sectionid, measuretime, temperature, waterusage", v.SectionId, v.Time, v.Temperature, v.WaterUsage));
            return v;
        }

        public DF_ActiveDelivery insertActiveDelivery(DF_ActiveDelivery d)
        {
            // keyLast is false, so the 25 values line up one for one with the column list.
            StatementHelper.run(StatementHelper.insert("activedelivery", LoadStatements.ACTIVEDELIVERY_COLUMNS, activeDeliveryValues(d, false)));
            return d;
        }

        /// <summary>
        /// Returns the same object it was given. A null line state only drops the state update; the
        /// process and its steps are still written.
        /// </summary>
        public CommandProcess insertCommandProcess(CommandProcess commandProcess, PersistentProgramLineState persistentProgramLineState)
        {
            ArrayList commands = new ArrayList();
            // The process row is queued before any of its step rows.
            addCommandProcess(commands, commandProcess);
            if (persistentProgramLineState != null)
                commands.Add(UpdateSQL_Generator.Instance._updatePersistentProgramLineState(persistentProgramLineState));
            StatementHelper.run(commands);
            return commandProcess;
        }

        private static void addCommandProcess(ArrayList commands, CommandProcess commandProcess)
        {
            // Queues the process row first and then one row per entry in CommandStepHT. A process
            // with no steps yields a single command.
            commands.Add(commandProcessInsert(commandProcess));
            foreach (CommandStep step in commandProcess.CommandStepHT.Values)
                commands.Add(commandStepInsert(step));
        }

        /// <summary>
        /// Inserts the command processes with their steps and the log events, and updates the log
        /// orders and the program line state, in one transaction.
        /// </summary>
        public ArrayList insertCommandProcessAL(ArrayList commandProcessAL, PersistentProgramLineState persistentProgramLineState,
            ArrayList updatedLogOrdersAL, ArrayList insertLogEventsAL)
        {
            // The command processes, the log-order updates, the log-event inserts and the
            // line-state update all go into one command list, in that order.
            ArrayList commands = new ArrayList();
            foreach (CommandProcess commandProcess in commandProcessAL)
                addCommandProcess(commands, commandProcess);
            // A null list is skipped rather than iterated, so each of the three optional arguments
            // may be null.
            if (updatedLogOrdersAL != null)
                foreach (LogOrder logOrder in updatedLogOrdersAL)
                    commands.Add(UpdateStatements.logOrderUpdate(logOrder));
            if (insertLogEventsAL != null)
                foreach (LogEvent logEvent in insertLogEventsAL)
                    commands.Add(StatementHelper.logEventInsert(logEvent));
            if (persistentProgramLineState != null)
                commands.Add(UpdateSQL_Generator.Instance._updatePersistentProgramLineState(persistentProgramLineState));
            StatementHelper.run(commands);
            // A null order or event list is replaced by an empty ArrayList, so the result carries
            // a list rather than null under "LogOrder" and "LogEvent".
            return StatementHelper.related("CommandProcess", commandProcessAL, "LogOrder", updatedLogOrdersAL == null ? new ArrayList() : updatedLogOrdersAL,
                "LogEvent", insertLogEventsAL == null ? new ArrayList() : insertLogEventsAL);
        }

        /// <summary>
        /// A new order with the mix batch made for it: the order and the batch get their numbers
        /// here, and order, batch, log event and transfer id are stored together.
        /// </summary>
        public ArrayList insertLogOrder_Batch(Batch newBatch, LogOrder newLogOrder, LogEvent logEvent, TransferId transferId)
        {
            // The order is numbered before any command is built, so it carries its new Id whether
            // or not a batch comes with it.
            newLogOrder.Id = Connection.Instance.generateIdNo("logorder");
            ArrayList commands = new ArrayList();
            if (newBatch != null)
            {
                // Unlike addBatchWithLines, this overwrites any BatchNo already on the batch.
                newBatch.BatchNo = Connection.Instance.generateIdNo("batch");
                commands.Add(batchInsert(newBatch));
            }
            // The order row follows the batch row. The batch number is not written onto the order
            // here.
            commands.Add(logOrderInsert(newLogOrder));
            if (logEvent != null)
                commands.Add(StatementHelper.logEventInsert(logEvent));
            if (transferId != null)
                commands.Add(transferIdInsert(transferId));
            StatementHelper.run(commands);
            // "LogOrder" and "TransferId" come first in the result. "batch" and "LogEvent" are
            // appended only when those objects were given.
            ArrayList result = StatementHelper.related("LogOrder", newLogOrder, "TransferId", transferId);
            if (newBatch != null)
                result.Add(new RelatedTable("batch", newBatch));
            if (logEvent != null)
                result.Add(new RelatedTable("LogEvent", logEvent));
            return result;
        }

        /// <summary>
        /// A mix batch put on stock in a mixsilo: the batch (numbered here), its log batches, the
        /// log batches it replaces (deleted), the mixsilo, order, log event and program line state.
        /// </summary>
        public ArrayList insertComponentBatchOnStock(Batch newBatch, LogBatch logBatch, LogBatch lossOrGainLogBatch, MP_Mixsilo mixsilo,
            LogEvent logEvent, LogOrder logOrder, ArrayList deleteLogBatchAL, PersistentProgramLineState persistentProgramLineState)
        {
            ArrayList commands = new ArrayList();
            ArrayList result = new ArrayList();
            // The batch is always given a fresh number, and the log batch below is tied to it.
            newBatch.BatchNo = Connection.Instance.generateIdNo("batch");
            commands.Add(batchInsert(newBatch));
            result.Add(new RelatedTable("batch", newBatch));
            if (logBatch != null)
            {
                // Only logBatch is pointed at the new batch. lossOrGainLogBatch keeps whatever
                // FK_Batch_ID it arrived with.
                logBatch.FK_Batch_ID = newBatch.BatchNo;
                // Both log batches are inserted with their Tid as set by the caller.
                commands.Add(logBatchInsert(logBatch));
                result.Add(new RelatedTable("logbatch", logBatch));
            }
            if (lossOrGainLogBatch != null)
            {
                commands.Add(logBatchInsert(lossOrGainLogBatch));
                result.Add(new RelatedTable("lossOrGain", lossOrGainLogBatch));
            }
            // mixsilo is not null-checked, so it must be supplied. The same object goes through
            // the mixsilo update and then the silo update.
            commands.Add(UpdateStatements.mixsiloUpdate(mixsilo));
            commands.Add(UpdateStatements.siloUpdate(mixsilo));
            result.Add(new RelatedTable("mixsilo", mixsilo));
            if (logEvent != null)
            {
                commands.Add(StatementHelper.logEventInsert(logEvent));
                result.Add(new RelatedTable("LogEvent", logEvent));
            }
            if (deleteLogBatchAL != null)
            {
                foreach (LogBatch l in deleteLogBatchAL)
                    commands.Add(logBatchDelete(l));
                // Deletions are reported here under "deleteLogBatchAL", whereas regIntakeFromSilo
                // reports its deletions under "updateLogBatchAL".
                result.Add(new RelatedTable("deleteLogBatchAL", deleteLogBatchAL));
            }
            if (persistentProgramLineState != null)
            {
                commands.Add(UpdateSQL_Generator.Instance._updatePersistentProgramLineState(persistentProgramLineState));
                result.Add(new RelatedTable("PersistentProgramLineState", persistentProgramLineState));
            }
            if (logOrder != null)
            {
                // The order is updated, not inserted; it must already exist.
                commands.Add(UpdateStatements.logOrderUpdate(logOrder));
                result.Add(new RelatedTable("LogOrder", logOrder));
            }
            StatementHelper.run(commands);
            return result;
        }

        /// <summary>
        /// An intake drawn from a mixsilo: the temporary batch line (if any), new log batches,
        /// the log batches it used up (deleted), the log event, program line state, transfer id,
        /// mixsilo and section.
        /// </summary>
        public ArrayList regIntakeFromSilo(BatchConsistOf tempBatchConsistOf, ArrayList insertLogBatchAL, MP_Mixsilo mixsilo, ArrayList deleteLogBatchAL,
            LogEvent logEvent, PersistentProgramLineState persistentProgramLineState, TransferId transferId, Section section)
        {
            // Every argument of this overload is optional: a null one only drops its commands.
            ArrayList commands = new ArrayList();
            if (tempBatchConsistOf != null)
                commands.Add(batchLineInsert("tempbatchconsistof", tempBatchConsistOf));
            if (insertLogBatchAL != null)
                foreach (LogBatch l in insertLogBatchAL)
                    commands.Add(logBatchInsert(l));
            if (deleteLogBatchAL != null)
                foreach (LogBatch l in deleteLogBatchAL)
                    commands.Add(logBatchDelete(l));
            if (logEvent != null)
                commands.Add(StatementHelper.logEventInsert(logEvent));
            if (persistentProgramLineState != null)
                commands.Add(UpdateSQL_Generator.Instance._updatePersistentProgramLineState(persistentProgramLineState));
            if (transferId != null)
                commands.Add(transferIdInsert(transferId));
            if (mixsilo != null)
            {
                // As elsewhere in this file, the mixsilo is written through both the mixsilo
                // update and the silo update.
                commands.Add(UpdateStatements.mixsiloUpdate(mixsilo));
                commands.Add(UpdateStatements.siloUpdate(mixsilo));
            }
            if (section != null)
                commands.Add(UpdateStatements.sectionUpdate(section));
            StatementHelper.run(commands);
            // Null arguments are passed into the result along with the rest. The deleted log
            // batches appear under "updateLogBatchAL", the same name addDeletedLogBatches uses.
            ArrayList result = StatementHelper.related("TempBatchConsistOf", tempBatchConsistOf, "insertLogBatchAL", insertLogBatchAL,
                "PersistentProgramLineState", persistentProgramLineState, "updateLogBatchAL", deleteLogBatchAL, "TransferId", transferId);
            if (logEvent != null)
                result.Add(new RelatedTable("LogEvent", logEvent));
            if (section != null)
                result.Add(new RelatedTable("Section", section));
            return result;
        }

        /// <summary>
        /// An order sent from a mixsilo: the mixsilo, its log event and the program line state.
        /// </summary>
        public ArrayList regMixsiloOrderSend(MP_Mixsilo mixsilo, LogEvent logEvent, PersistentProgramLineState persistentProgramLineState)
        {
            ArrayList commands = new ArrayList();
            // mixsilo is required here. Only the log event and the line state may be null.
            commands.Add(UpdateStatements.mixsiloUpdate(mixsilo));
            commands.Add(UpdateStatements.siloUpdate(mixsilo));
            if (logEvent != null)
                commands.Add(StatementHelper.logEventInsert(logEvent));
            if (persistentProgramLineState != null)
                commands.Add(UpdateSQL_Generator.Instance._updatePersistentProgramLineState(persistentProgramLineState));
            StatementHelper.run(commands);
            // The result names "logevent" and "persistentprogramlinestate" are lowercase here,
            // unlike "LogEvent" and "PersistentProgramLineState" in the other registrations.
            ArrayList result = StatementHelper.related("mixsilo", mixsilo);
            if (logEvent != null)
                result.Add(new RelatedTable("logevent", logEvent));
            if (persistentProgramLineState != null)
                result.Add(new RelatedTable("persistentprogramlinestate", persistentProgramLineState));
            return result;
        }
    }
}

/*
 * Builds and runs the update commands for logic and physical IO, scales, pipes, components,
 * equipment lists and silos, plus the combined writes that register batches on a pipe. Each
 * internal builder turns one entity into a single FbCommand whose values follow the set columns in
 * order, with the key value last. Public methods collect one or more commands and pass them to
 * StatementHelper.run in a single call. addLogEvent and addLineState append an optional command
 * and, in step, a matching RelatedTable, so the command list and the result list stay aligned.
 * Single-entity methods return the entity they were given; combined ones return the result list.
 */
using System;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    /// <summary>
    /// Writes of the IO, scale, pipe, component, silo and batch holders. Each public operation
    /// runs as one transaction; combined ones return one RelatedTable per stored object.
    /// </summary>
    public partial class UpdateStatements
    {
        #region Command builders
        internal static FbCommand scaleUpdate(Scale s)
        {
            // The column list is SCALE_COLUMNS with its leading "id, " cut off by length: "id,
            // ".Length is 4, so a list beginning "id, name" becomes one beginning "name". This
            // only works while SCALE_COLUMNS starts with exactly that prefix and the values below
            // follow its order, with s.Id last as the key. A new scale column has to be added to
            // both SCALE_COLUMNS and this value list.
            return StatementHelper.update("scale", LoadStatements.SCALE_COLUMNS.Substring("id, ".Length), "id",
                s.Name, s.MaxInTank, s.MinInTank, s.AlarmMin, s.StopAgitator, s.StopAgitatorDuringHardAlarm, s.MinWeighingKg,
                s.MinWeighingSec, s.AfterflowBalancing, s.AlarmAfterflow, s.LogLinePer, s.PumpStartDelay, s.PumpStopDelay, s.ClOffValBfSt, s.FlowBalancing, s.FlowActive,
                s.FlowHysterese, s.ActualMaxKg, s.ActualMaxAd, s.ActualNullAd, s.FK_LogicIO_ID, s.MaxInScale, s.MaxIntake, s.LeakingPipeAlarmLimit, s.MaxIndicationTime,
                s.ScalePreRinseTime, s.ScalePostRinseTime, s.TankPreRinseTime, s.TankPostRinseTime, s.ScalePostTransferPauseTime, s.TankPostTransferPauseTime,
                s.ScaleRinseFlowRateGPerSec, s.TankRinseFlowRateGPerSec, s.ScaleWithLoadCell, s.AnalogChangeFactor, s.ScalePostIntakePauseTime, s.SecondaryScaleId,
                s.ActualPhMax, s.ActualPhMaxAd, s.ActualPhNullAd, s.PHBalancing, s.MillPowerConsumptionMaxAdSignal, s.MillPowerConsumptionZeroAdSignal,
                s.MillPowerConsumptionMaxValue, s.OptimumMillPowerconsumption, s.MillPowerconsumptionHysterese, s.IntakeRateChangeFactor, s.MaxMillPowerconsumption,
                s.OutletId, s.OrderId, s.OrderIdDeliveryPlantOneBufferContainer, s.OrderIdDeliveryPlantTwoBufferContainer, s.SubcontainerOneBatchId, s.SubcontainerTwoBatchId,
                s.Id);
        }

        internal static FbCommand pipeUpdate(Pipe p)
        {
            // Values are paired with the column string by position, with p.Id last as the key.
            // SignForCorrection is passed as its ToString() text, so that column receives the text
            // form.
            return StatementHelper.update("pipe", "name, lastpenid, signforcorrection, correctiononfirstfeedvalvekg, feeddistributionrate, openingpercentage, " +
                "waterperpen, lighttime, alarmlimit, flowvolume, fk_batchflow_id, recirculationvolume, fk_batchrecirkulation_id, pipevolume, fk_batchpipe_id, " +
                "prevpipeid, nextpipeid, isprimarysecondarypipe, secondarypipeid, digitalfeedpumpspeed, analogfeedpumpspeed, pressuretesttimeinsec, " +
                "maxlossbypressuretest, recirdigitalfeedpumpspeed, linkedpipe, changefeedspeedatkgmissing, presafetymargin, postsafetymargin", "id",
                p.Name, p.LastPenId, p.SignForCorrection.ToString(), p.CorrectionOnFirstFeedValveKg, p.FeedDistributionRate, p.OpeningPercentage,
                p.WaterPerPen, p.LightTime, p.AlarmLimit, p.FlowVolume, p.FK_BatchFlow_ID, p.RecirculationVolume, p.FK_BatchRecirkulation_ID, p.PipeVolume, p.FK_BatchPipe_ID,
                p.PrevPipeId, p.NextPipeId, p.IsPrimarySecondaryPipe, p.SecondaryPipeId, p.DigitalFeedPumpSpeed, p.AnalogFeedPumpSpeed, p.PressureTestTimeInSec,
                p.MaxLossByPressureTest, p.RecirculationDigitalFeedPumpSpeed, p.LinkedPipe, p.ChangeFeedSpeedAtKgMissing, p.PreSafetyMargin, p.PostSafetyMargin,
                p.Id);
        }

        internal static FbCommand componentUpdate(Component c)
        {
            // There are eighteen set columns, each paired by position with the property at the
            // same place, and c.Id last as the key. A new column needs an entry in both lists at
            // matching positions.
            return StatementHelper.update("component", "name, preparationtime, pausetime, triviaboundary, color, minratekg, minratesec, intakerate, " +
                "componenttype, extractspeed, replacementcomponent, replacementfactor, fk_scale_id, fk_silo_id, datotid, componentgroup, " +
                "dailyuseofcomponent, expecteddailyuseofcomponent", "id",
                c.Name, c.PreparationTime, c.PauseTime, c.TriviaBoundary, c.Color, c.MinRateKg, c.MinRateSec, c.IntakeRate,
                c.ComponentType, c.ExtractSpeed, c.ReplacementComponent, c.ReplacementFactor, c.FK_Scale_ID, c.FK_Silo_ID, c.DatoTid, c.ComponentGroup,
                c.DailyUseOfComponent, c.ExpectedDailyUseOfComponent, c.Id);
        }

        /// <summary>
        /// The event, given a new Id, when the caller built one; an empty LogEvent (no time set)
        /// stands for none.
        /// </summary>
        internal static bool addLogEvent(ArrayList commands, ArrayList result, LogEvent logEvent)
        {
            // An event whose DatoTid is still DateTime.MinValue has never had its time set and is
            // treated like null: nothing is inserted, nothing is added to result, and false comes
            // back. A combined write therefore carries a "LogEvent" result entry only when the
            // insert is part of its transaction.
            if (logEvent == null || logEvent.DatoTid == DateTime.MinValue)
                return false;
            // The insert is only queued here. It runs later with the rest of the caller's list,
            // inside the same transaction.
            commands.Add(new InsertStatements()._insertLogEvent(logEvent));
            result.Add(new RelatedTable("LogEvent", logEvent));
            return true;
        }

        internal static void addLineState(ArrayList commands, ArrayList result, PersistentProgramLineState persistentProgramLineState)
        {
            // A null state adds neither a command nor a result entry, so the caller's result has
            // no "PersistentProgramLineState" entry.
            if (persistentProgramLineState == null)
                return;
            commands.Add(UpdateSQL_Generator.Instance._updatePersistentProgramLineState(persistentProgramLineState));
            result.Add(new RelatedTable("PersistentProgramLineState", persistentProgramLineState));
        }
        #endregion

        #region IO
        public LogicIO updateLogicIO(LogicIO l)
        {
            // The key is logicid, not an id column. Only the name, the logic state and the link to
            // the physical IO are written.
            StatementHelper.run(StatementHelper.update("logicio", "name, logicstate, fk_physicio_tid", "logicid", l.Name, l.LogicState, l.FK_PhysicIO_tID, l.LogicId));
            return l;
        }

        public PhysicIO updatePhysicIO(PhysicIO p)
        {
            // The key is tid. Only the inversion flag and the two input modes are written.
            StatementHelper.run(StatementHelper.update("physicio", "isinverted, analoginmode, digitalinmode", "tid", p.IsInverted, p.AnalogInMode, p.DigitalInMode, p.Tid));
            return p;
        }
        #endregion

        #region Scales, components, silos
        public Scale updateScale(Scale s)
        {
            StatementHelper.run(scaleUpdate(s));
            return s;
        }

        public Component updateComponent(Component c)
        {
            StatementHelper.run(componentUpdate(c));
            return c;
        }

        public ArrayList updateComponents(ArrayList components)
        {
            // All rows go through one run call, so either every component changes or, if the
            // transaction fails, none do. The list comes back as it was passed.
            ArrayList commands = new ArrayList();
            foreach (Component c in components)
                commands.Add(componentUpdate(c));
            StatementHelper.run(commands);
            return components;
        }

        public EquipmentList updateEquipmentList(EquipmentList e)
        {
            // The key is id. Both the component and the scale link are written together with the
            // mill settings.
            StatementHelper.run(StatementHelper.update("equipmentlist", "name, timeinsec, afterflowinkg, millspeeddigital, millspeedanalog, millf, milli, millp, " +
                "fk_component_id, fk_scale_id, maxafterflowinkg", "id",
                e.Name, e.TimeInSec, e.AfterflowInKg, e.MillSpeedDigital, e.MillSpeedAnalog, e.MillF, e.MillI, e.MillP,
                e.FK_Component_ID, e.FK_Scale_ID, e.MaxAfterflowInKg, e.Id));
            return e;
        }

        public ArrayList updateSilos(ArrayList silos)
        {
            ArrayList commands = new ArrayList();
            // siloUpdate keys each row on the silo's Id, and all rows go in one transaction.
            foreach (Silo s in silos)
                commands.Add(siloUpdate(s));
            StatementHelper.run(commands);
            return silos;
        }
        #endregion

        #region Batches
        /// <summary>
        /// The pipes with their new batches, the new batches with their lines, the shove-out log
        /// batch, and the log batches of an emptied batch (taken out of the log, "UpdateLogbatch").
        /// </summary>
        public ArrayList regNewBatchOnPipe(ArrayList pipeAL, ArrayList newBatchesAL, LogBatch logBatch, LogEvent logEvent,
            PersistentProgramLineState persistentProgramLineState, Hashtable logBatchHT)
        {
            ArrayList commands = new ArrayList();
            ArrayList result = new ArrayList();
            // The command order in the transaction is pipes, new batches with their lines, the
            // shove-out log batch, log batch deletions, the event and then the line state. pipeAL,
            // newBatchesAL and logBatchHT must not be null, because foreach runs over each of
            // them; only logBatch, logEvent and the line state may be null.
            foreach (Pipe pipe in pipeAL)
                commands.Add(pipeUpdate(pipe));
            result.Add(new RelatedTable("PipeAL", pipeAL));
            foreach (Batch batch in newBatchesAL)
                InsertStatements.addBatchWithLines(commands, batch);
            result.Add(new RelatedTable("NewBatchesAL", newBatchesAL));
            // The shove-out log batch is optional. Without it the result has no "Logbatch" entry.
            if (logBatch != null)
            {
                commands.Add(InsertStatements.logBatchInsertNumbered(logBatch));
                result.Add(new RelatedTable("Logbatch", logBatch));
            }
            // Each value of the hashtable is deleted and its keys are not used. The whole table,
            // not its values, goes into the result under "UpdateLogbatch", even when it is empty.
            foreach (LogBatch oldLogBatch in logBatchHT.Values)
                commands.Add(InsertStatements.logBatchDelete(oldLogBatch));
            result.Add(new RelatedTable("UpdateLogbatch", logBatchHT));
            // The event and the line state come last and are each added only when present; see
            // addLogEvent and addLineState.
            addLogEvent(commands, result, logEvent);
            addLineState(commands, result, persistentProgramLineState);
            // Nothing reaches the database before this single run call. The result list is built
            // in advance and returned as it is.
            StatementHelper.run(commands);
            return result;
        }

        public ArrayList updateMixesBatch(Batch newBatch, LogEvent logEvent, PersistentProgramLineState persistentProgramLineState)
        {
            ArrayList commands = new ArrayList();
            ArrayList result = new ArrayList();
            // The batch update always comes first. The event and the line state follow it only
            // when given.
            commands.Add(UpdateSQL_Generator.Instance._updateBatch(newBatch));
            result.Add(new RelatedTable("batch", newBatch));
            addLogEvent(commands, result, logEvent);
            addLineState(commands, result, persistentProgramLineState);
            StatementHelper.run(commands);
            return result;
        }

        public ArrayList updateMixesBatchBCO(BatchConsistOf batchConsistOf)
        {
            // Unlike updateMixesBatch, this method cannot write an event or a line state
            // alongside. The result holds a single entry, named "batchconsistof".
            StatementHelper.run(UpdateSQL_Generator.Instance._updateBatchConsistOf(batchConsistOf));
            ArrayList result = new ArrayList();
            result.Add(new RelatedTable("batchconsistof", batchConsistOf));
            return result;
        }
        #endregion
    }
}

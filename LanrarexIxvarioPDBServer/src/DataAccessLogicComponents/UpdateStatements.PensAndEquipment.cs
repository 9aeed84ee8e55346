/*
 * Writes pens, with or without keeping their history, and the feed hopper, delivery equipment,
 * outlet and task schedule rows. Pen writes go through penWriteCommands. It returns a command list
 * that updatePen and updatePenAndPersistentProgramLineStateWithLog extend with a log event or a
 * line state before running everything as one transaction. The history mode changes the Pen object
 * itself, so the caller gets back the pen carrying its new Tid.
 */
using System;
using System.Collections;

using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public partial class UpdateStatements
    {
        /// <summary>
        /// Without log the pen's row (by Tid) is overwritten. With log the row by Tid is marked
        /// REPLACED and pointed at a new active row with a new Tid from "pen_tid", which the
        /// returned pen carries.
        /// </summary>
        private static ArrayList penWriteCommands(Pen p, bool withLog)
        {
            ArrayList commands = new ArrayList();
            // Without log, penUpdate changes the row in place and the Tid stays the same.
            if (!withLog)
            {
                commands.Add(penUpdate(p));
                return commands;
            }
            // Example: a pen with Tid 17 that draws 42 ends up with Tid 42, PrevtID 17, NexttID 0
            // and status Active. Row 17 is set to REPLACED with nexttid 42, and row 42 is inserted
            // as the new head of the chain.
            int oldTid = p.Tid;
            // The new Tid is drawn and the pen is changed here, before any command runs. The
            // object therefore carries the new Tid, PrevtID and status even if the transaction
            // later fails.
            p.Tid = Connection.Instance.generateIdNo("pen_tid");
            p.PrevtID = oldTid;
            p.NexttID = 0;
            p.RecStatus = (int)RecStatus.Active;
            // The values are recstatus, then nexttid (the new Tid), then the old Tid as the key,
            // so only the old row is touched.
            commands.Add(StatementHelper.update("pen", "recstatus, nexttid", "tid", RecStatus.REPLACED, p.Tid, oldTid));
            // The new row copies every pen column, including OprAf, OprDatoTid, RetAf and
            // RetDatoTid as the pen holds them. The column and value lists must stay in the same
            // order.
            commands.Add(StatementHelper.insert("pen", "tid, recstatus, prevtid, nexttid, opraf, oprdatotid, retaf, retdatotid, id, name, days, weight, " +
                "noofsows, noofpigs, mixture, deviation, deviationdays, deviationpercent, distributionquantitykg, percentofmaxdailyquantity, pendays, " +
                "summation, fixedquantity, valvestatus, fk_feedingvalve_id, fk_section_id, fk_section_tid, fk_group_id, fk_curve_id, multiphasemixture, prevgroupid",
                p.Tid, p.RecStatus, p.PrevtID, p.NexttID, p.OprAf, p.OprDatoTid, p.RetAf, p.RetDatoTid, p.Id, p.Name, p.Days, p.Weight,
                p.NoOfSows, p.NoOfPigs, p.Mixture, p.Deviation, p.DeviationDays, p.DeviationPercent, p.DistributionQuantityKg, p.PercentOfMaxDailyQuantity, p.PenDays,
                p.Summation, p.FixedQuantity, p.ValveStatus, p.FeedingValve_Id, p.Section_Id, p.Section_tID, p.Group_ID, p.Curve_ID, p.MultiphaseMixture, p.PrevGroupId));
            return commands;
        }

        /// <summary>
        /// Writes the pen and, when given, inserts logEvent in the same transaction.
        /// </summary>
        public Pen updatePen(Pen pen, bool withLog, LogEvent logEvent)
        {
            ArrayList commands = penWriteCommands(pen, withLog);
            // Unlike addLogEvent, any non-null event is inserted whatever its DatoTid. It goes
            // after the pen commands in the transaction.
            if (logEvent != null)
                commands.Add(new InsertStatements()._insertLogEvent(logEvent));
            StatementHelper.run(commands);
            return pen;
        }

        public Pen updatePenAndPersistentProgramLineStateWithLog(Pen pen, PersistentProgramLineState persistentProgramLineState)
        {
            ArrayList commands = penWriteCommands(pen, true);
            // The history path is always taken. The state goes to the generator without the null
            // check that addLineState makes.
            commands.Add(UpdateSQL_Generator.Instance._updatePersistentProgramLineState(persistentProgramLineState));
            StatementHelper.run(commands);
            return pen;
        }

        public DF_Feedhopper updateFeedhopper(DF_Feedhopper f)
        {
            // The key is the pair id and deliveryplantid, so the last two values must be f.Id and
            // then f.DeliveryPlantId. A hopper id alone does not pick the row.
            StatementHelper.run(StatementHelper.update("feedhopper", "disccounttozeropoint, isrunning, laststopped, amountinkgprround, startpulsevalue, " +
                "stoppulsevalue, totalpulsecount, taringlowanalogpercent, taringlowanalogamount, taringhighanalogpercent, taringhighanalogamount, amountinkgprmin, " +
                "analogfhspeedinpercent, taringlowanalogamountprmin, taringhighanalogamountprmin, runningas", "id, deliveryplantid",
                f.DiscCountToZeroPoint, f.IsRunning, f.LastStopped, f.AmountInKgPrRound, f.StartPulseValue,
                f.StopPulseValue, f.TotalPulseCount, f.TaringLowAnalogPercent, f.TaringLowAnalogAmount, f.TaringHighAnalogPercent, f.TaringHighAnalogAmount, f.AmountInKgPrMin,
                f.AnalogFeedhopperSpeedInPercent, f.TaringLowAnalogAmountPrMin, f.TaringHighAnalogAmountPrMin, f.RunningAs, f.Id, f.DeliveryPlantId));
            return f;
        }

        public DF_DeliveryEquipment updateDeliveryEquipment(DF_DeliveryEquipment d)
        {
            // Only logicvalue is written. The row is found by logicid and receiverid together, in
            // that order at the end of the values.
            StatementHelper.run(StatementHelper.update("deliveryequipment", "logicvalue", "logicid, receiverid", d.LogicValue, d.LogicId, d.ReceiverId));
            return d;
        }

        public MP_Outlet updateOutlet(MP_Outlet o)
        {
            // The key column id takes o.OutletId.
            StatementHelper.run(StatementHelper.update("outlet", "outletname, emptyingtime, outlettype", "id", o.OutletName, o.EmptyingTime, o.OutletType, o.OutletId));
            return o;
        }

        /// <summary>
        /// The task schedule table holds a single row.
        /// </summary>
        public TaskSchedule updateTaskSchedule(TaskSchedule t)
        {
            // No key column is given, so the value list ends with MixingSpeed and no key value
            // follows it.
            StatementHelper.run(StatementHelper.update("taskschedule", "updateintervalph, updateintervaltemperature, updateintervalwaterusage, mixinginterval, " +
                "mixingtime, mixingtanks, mixingspeed", "", t.UpdateIntervalPh, t.UpdateIntervalTemperature, t.UpdateIntervalWaterUsage, t.MixingInterval,
                t.MixingTime, t.MixingTanks, t.MixingSpeed));
            return t;
        }
    }
}

/*
 * Loads settings, IO modules, persisted program state, program processes, logs and delivery
 * tables. Most loads go through loadAllKeyed, each pairing a column list with a key selector; the
 * column order of the list must match an entity constructor. The three persisted-state loads go
 * through loadSingle and return one entity or null. Some keys are composite strings built from
 * several fields.
 */
using System;
using System.Collections;
using System.Data;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    /// <summary>
    /// The loads the holders call that no other file holds. Each SELECT names its columns in the
    /// order of the entity's database constructor (StatementHelper.create).
    /// </summary>
    public partial class LoadStatements
    {
        /// <summary>
        /// Reads the whole table but builds only its last row, and an empty table gives null, which
        /// the typed callers return unchanged. With no ORDER BY, which row is last when there are
        /// several is left to the database.
        /// </summary>
        private static object loadSingle(Type type, string sql)
        {
            DataTable table = StatementHelper.select(sql);
            return table.Rows.Count == 0 ? null : StatementHelper.create(type, table.Rows[table.Rows.Count - 1]);
        }

        public Hashtable loadAllSystemSettings()
        {
            // A NULL value column arrives as zero, or as an empty string for a string parameter,
            // so a partly filled setting still builds.
            return loadAllKeyed(typeof(SystemSettings), "SELECT id, value1, longvalue, doublevalue FROM systemsettings",
                delegate(object e) { return ((SystemSettings)e).Id; });
        }

        public Hashtable loadAllIOModuls()
        {
            return loadAllKeyed(typeof(IOModule), "SELECT id, modultype, canbusmodultype, status, fk_canbus_port FROM iomodule",
                delegate(object e) { return ((IOModule)e).Id; });
        }

        public PersistentProgramLineState loadPersistentProgramLineState()
        {
            // These 57 columns set the width that picks the PersistentProgramLineState
            // constructor. Adding or removing one needs a constructor with the new count and the
            // same order.
            return (PersistentProgramLineState)loadSingle(typeof(PersistentProgramLineState),
                "SELECT tuplestatus, programlinetype, state, programprocessnumber, stepnumber, scaleid, " +
                "int1, int2, int3, int4, int5, int6, int7, int8, int9, int10, " +
                "double1, double2, double3, double4, double5, double6, double7, double8, double9, double10, " +
                "string1, string2, string3, string4, string5, bool1, bool2, bool3, bool4, bool5, " +
                "long1, long2, long3, long4, long5, int11, int12, int13, int14, int15, " +
                "double11, double12, double13, double14, double15, bool6, bool7, bool8, bool9, bool10, transferid " +
                "FROM persistentprogramlinestate");
        }

        public PersistentProgramInterpreterState loadPersistentProgramInterpreterState()
        {
            // Where the matching constructor parameter is bool, the stored integer becomes true
            // only when it is above zero.
            return (PersistentProgramInterpreterState)loadSingle(typeof(PersistentProgramInterpreterState),
                "SELECT returnprogramprocessnumber, returnprogramprocessstepnumber, state, activeprogramprocessnumber, " +
                "activeprogramlinenumber, programprocessexecutingstopped, returnset, parallelactivatedouts FROM persistentinterpreterstate");
        }

        public PersistentProgramClockState loadPersistentProgramClockState()
        {
            // The result is null when the table holds no row.
            return (PersistentProgramClockState)loadSingle(typeof(PersistentProgramClockState),
                "SELECT programclocktime, lastcheckedminut, runningprogram FROM persistentprogramclockstate");
        }

        /// <summary>
        /// Keyed by "ProgramProcessNumber,StepNumber", as the holder looks them up.
        /// </summary>
        public Hashtable loadPersistentParallelOutActivated()
        {
            // The composite key puts a comma between its parts, so process 4 with step 12 gives
            // "4,12", which stays distinct from process 41 with step 2, "41,2".
            return loadAllKeyed(typeof(PersistentParallelOutActivated), "SELECT programprocessnumber, stepnumber, activationmode, timeleft, tuplestate, " +
                "logicalout1, logicalout2, logicalout3, logicalout4, logicalout5, logicalout6, logicalout7, logicalout8, logicalout9, logicalout10 " +
                "FROM persistentparalleloutactivated",
                delegate(object e)
                {
                    PersistentParallelOutActivated p = (PersistentParallelOutActivated)e;
                    return p.ProgramProcessNumber + "," + p.StepNumber;
                });
        }

        /// <summary>
        /// Keyed as SectionHolder builds the key: "SectionId,D:M:Y,h:m:s".
        /// </summary>
        public Hashtable loadAllSectionValues()
        {
            return loadAllKeyed(typeof(SectionValues), "SELECT sectionid, measuretime, temperature, waterusage FROM sectionvalues",
                delegate(object e)
                {
                    SectionValues v = (SectionValues)e;
                    // The parts have no zero padding, so minute 7 gives "7", and milliseconds are
                    // dropped. Two rows of one section within the same second therefore share a
                    // key, and the later one replaces the earlier.
                    return v.SectionId + "," + v.Time.Day + ":" + v.Time.Month + ":" + v.Time.Year + "," + v.Time.Hour + ":" + v.Time.Minute + ":" + v.Time.Second;
                });
        }

        public Hashtable loadAllProgramProcess()
        {
            return loadAllKeyed(typeof(ProgramProcess), "SELECT programprocessnumber, name, starttime, duration, actualstarttime FROM programprocess",
                delegate(object e) { return ((ProgramProcess)e).ProgramProcessNumber; });
        }

        public Hashtable loadAllLogProgramProcesses()
        {
            return loadAllKeyed(typeof(LogProgramProcess), "SELECT id, pcid, programprocessno, starttime, stoptime, startstep, stopstep, name FROM logprogramprocess",
                delegate(object e) { return ((LogProgramProcess)e).Id; });
        }

        public Hashtable loadAllLogOrders()
        {
            // The constructor parameters are bound by position, not by name, so the twelve ana_v
            // columns must stay consecutive and in number order.
            return loadAllKeyed(typeof(LogOrder), "SELECT id, retaf, datotid, pcidclient, pcid, scaleidclient, scaleid, ifcomponentid, ifmixesid, orderedamount, " +
                "ana_v_1, ana_v_2, ana_v_3, ana_v_4, ana_v_5, ana_v_6, ana_v_7, ana_v_8, ana_v_9, ana_v_10, ana_v_11, ana_v_12, status, siloid, priority, " +
                "mixid, mixname, deliveryplantid, mixtureid, mixsiloid1, mixsiloid2, percentofmixsilo1, percentofmixsilo2, ordertype, receiverid, amount FROM logorder",
                delegate(object e) { return ((LogOrder)e).Id; });
        }

        public Hashtable loadAllLogOnOffs()
        {
            return loadAllKeyed(typeof(LogOnOff), "SELECT tid, userid, logtime, status FROM logonoff",
                delegate(object e) { return ((LogOnOff)e).Tid; });
        }

        public Hashtable loadAllLogBatch()
        {
            return loadAllKeyed(typeof(LogBatch), "SELECT tid, retaf, datotid, transactionno, transactiontype, status, actualamount, description, " +
                "fk_logorder_tid, fk_ifpen_id, fk_ifpen_tid, fk_scale_id, fk_ifsilo_id, fk_batch_id, fk_tobatch_id, calcfeedamount, batchpcid FROM logbatch",
                delegate(object e) { return ((LogBatch)e).Tid; });
        }

        /// <summary>
        /// Every logbatch row, for the retrieval by date (FDB_getLogBatches).
        /// </summary>
        public Hashtable loadRetrievalLogBatch()
        {
            // No date filter is applied here: each call reads and builds the entire logbatch table
            // again, giving the same result as loadAllLogBatch.
            return loadAllLogBatch();
        }

        public Hashtable loadAllDeliveryPlants()
        {
            return loadAllKeyed(typeof(DF_DeliveryPlant), "SELECT id, speedindiscprmin, name, minimumspeedindisc, minimumspeedinsec FROM deliveryplant",
                delegate(object e) { return ((DF_DeliveryPlant)e).Id; });
        }

        public Hashtable loadAllDeliveryPlantOutlet()
        {
            // The key comes from getUniqueKey on the built entity, so it depends on that method
            // and not on a column selected here.
            return loadAllKeyed(typeof(DF_DeliveryPlantOutlet), "SELECT id, deliveryplantid, deliveryplantlevelid, distanceindiscstooutlet, outlettype FROM deliveryplantoutlet",
                delegate(object e) { return ((DF_DeliveryPlantOutlet)e).getUniqueKey(); });
        }

        public Hashtable loadAllActiveDeliveries()
        {
            // Keyed by ReceiverId, so the table holds one active delivery per receiver, with a
            // later row replacing an earlier one.
            return loadAllKeyed(typeof(DF_ActiveDelivery), "SELECT " + ACTIVEDELIVERY_COLUMNS + " FROM activedelivery",
                delegate(object e) { return ((DF_ActiveDelivery)e).ReceiverId; });
        }

        /// <summary>
        /// These 25 names set both the constructor width and the parameter order for
        /// DF_ActiveDelivery. Being internal, the constant can be used across the assembly.
        /// </summary>
        internal const string ACTIVEDELIVERY_COLUMNS = "receiverid, deliveryplantid, receivertype, dp_disccounter_fhstart, dp_disccounter_fhstop, " +
            "disccountfhtooverflowsensor, overflowsensorlogicid, feedhopperid, stopcondition, primary_disccounter_fhstart, primary_disccounter_fhstop, " +
            "feedhopperrunning, receiveroutletvalveopen, mixsiloreturnoutletopen, secondary_disccounter_fhstart, secondary_disccounter_fhstop, " +
            "setpointinkg, deliverytype, secondaryfeedhopperid, discsfhtoreceiveroutletvalve, amountinpassageatstartinkg, feedstartpositionindiscs, " +
            "logorderid, sectionsilofeedhopperrunning, sectionsiloreturnoutletopen";
    }
}

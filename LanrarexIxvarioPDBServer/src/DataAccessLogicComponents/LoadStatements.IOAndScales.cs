/*
 * Loads the IO, scale and related tables through reflection. Each load passes a column list and a
 * key selector to loadAllKeyed. loadAllKeyed selects the rows, resolves once the entity
 * constructor that matches the column count, builds an entity from every row and stores it under
 * the selected key. The scale values are the exception: they are kept in an ArrayList in
 * measurement order instead of being keyed.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    /// <summary>
    /// Loads of the IO, scale and related holders. Each SELECT names its columns in the order of
    /// the entity's database constructor (StatementHelper.create).
    /// </summary>
    public partial class LoadStatements
    {
        /// <summary>
        /// Both the count and the order of these names matter. The count picks the Scale
        /// constructor, and each value goes to the parameter at the same position, converted to
        /// that parameter's type by fromDb.
        /// </summary>
        internal const string SCALE_COLUMNS = "id, name, maxintank, minintank, alarmmin, stopagitator, stopagitatorduringhardalarm, minweighingkg, " +
            "minweighingsec, afterflowbalancing, alarmafterflow, loglineper, pumpstartdelay, pumpstopdelay, cloffvalbfst, flowbalancing, flowactive, " +
            "flowhysterese, actualmaxkg, actualmaxad, actualnullad, fk_logicio_id, maxinscale, maxintake, leakingpipealarmlimit, maxindicationtime, " +
            "scaleprerinsetime, scalepostrinsetime, tankprerinsetime, tankpostrinsetime, scaleposttransferpausetime, tankposttransferpausetime, " +
            "scalerinseflowrategpersec, tankrinseflowrategpersec, scalewithloadcell, analogchangefactor, scalepostintakepausetime, secondaryscaleid, " +
            "actualphmax, actualphmaxad, actualphnullad, phbalancing, millpowerconsumptionmaxadsignal, millpowerconsumptionzeroadsig, " +
            "millpowerconsumptionmaxvalue, optimummillpowerconsumption, millpowerconsumptionhysterese, intakeratechangefactor, maxmillpowerconsumption, " +
            "outletid, orderid, orderiddponebuffercontainer, orderiddptwobuffercontainer, subcontaineronebatchid, subcontainertwobatchid";

        /// <summary>
        /// Every row of the table built through the entity's database constructor, keyed by
        /// keyOf.
        /// </summary>
        private delegate object EntityKey(object entity);

        /// <summary>
        /// The constructor is looked up from the column count before any row is read, so a count
        /// that no constructor takes throws even when the table is empty.
        /// </summary>
        private static Hashtable loadAllKeyed(Type type, string sql, EntityKey keyOf)
        {
            Hashtable result = new Hashtable();
            DataTable table = StatementHelper.select(sql);
            ConstructorInfo constructor = StatementHelper.constructorFor(type, table.Columns.Count);
            foreach (DataRow row in table.Rows)
            {
                object entity = StatementHelper.create(constructor, row);
                // The indexer is used instead of Add, so a repeated key does not throw: a later
                // row replaces an earlier one, and the table keeps one entity per key.
                result[keyOf(entity)] = entity;
            }
            return result;
        }

        public Hashtable loadAllPhysicIO()
        {
            return loadAllKeyed(typeof(PhysicIO), "SELECT tid, physicid, exittype, fk_iomodule_id, isinverted, analoginmode, digitalinmode FROM physicio",
                delegate(object e) { return ((PhysicIO)e).Tid; });
        }

        public Hashtable loadAllLogicIO()
        {
            // Keyed by LogicId and not by fk_physicio_tid, so several logic IOs that point at one
            // physical IO each keep their own entry.
            return loadAllKeyed(typeof(LogicIO), "SELECT logicid, name, logicstate, fk_physicio_tid FROM logicio",
                delegate(object e) { return ((LogicIO)e).LogicId; });
        }

        public Hashtable loadAllIsHeavyThreaded()
        {
            return loadAllKeyed(typeof(IsHeavyThreaded), "SELECT id, physicio_tid, heavythreadphysicio_tid, alloctype FROM isheavythreaded",
                delegate(object e) { return ((IsHeavyThreaded)e).Id; });
        }

        public Hashtable loadAllScales()
        {
            return loadAllKeyed(typeof(Scale), "SELECT " + SCALE_COLUMNS + " FROM scale",
                delegate(object e) { return ((Scale)e).Id; });
        }

        public Hashtable loadAllScaleSettings()
        {
            // Keyed by ScaleId, so at most one settings entity is kept per scale id.
            return loadAllKeyed(typeof(ScaleSettings), "SELECT scaleid, timeconstant, notchfilter, nominalsensitivity, bridgevoltage, " +
                "inputoutputresistance, numberofloadcelles FROM scalesettings",
                delegate(object e) { return ((ScaleSettings)e).ScaleId; });
        }

        /// <summary>
        /// The measurements in time order.
        /// </summary>
        public ArrayList loadAllScaleValues()
        {
            ArrayList result = new ArrayList();
            // ORDER BY keeps the list in measurement order. Unlike the keyed loads, rows with the
            // same scaleid and measuretime are all kept.
            DataTable table = StatementHelper.select("SELECT scaleid, measuretime, phvalue FROM scalevalues ORDER BY measuretime");
            ConstructorInfo constructor = StatementHelper.constructorFor(typeof(ScaleValues), table.Columns.Count);
            foreach (DataRow row in table.Rows)
            {
                result.Add(StatementHelper.create(constructor, row));
            }
            return result;
        }
    }
}

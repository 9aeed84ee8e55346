using System;
using System.Collections;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public partial class LoadStatements
    {
        /// <summary>
        /// Every log event keyed by Id (a later row with the same Id replaces the earlier one);
        /// datotid and long1-5 are tick counts stored as doubles.
        /// </summary>
        public Hashtable loadAllLogEvents()
        {
            Hashtable table = new Hashtable();
            foreach (DataRow r in StatementHelper.select("SELECT * FROM logevent").Rows)
            {
                LogEvent logEvent = new LogEvent((int)r["id"], Convert.ToInt64((double)r["datotid"]), (int)r["logentrytype"],
                    (int)r["retaf"], (int)r["loggroup"], (int)r["scaleno"], (int)r["programprocessno"], (int)r["stepno"],
                    (double)r["scaleactualweight"],
                    (int)r["int1"], (int)r["int2"], (int)r["int3"], (int)r["int4"], (int)r["int5"],
                    (double)r["double1"], (double)r["double2"], (double)r["double3"], (double)r["double4"], (double)r["double5"],
                    (int)r["enum1"], (int)r["enum2"], (int)r["enum3"], (int)r["enum4"], (int)r["enum5"],
                    Convert.ToInt64((double)r["long1"]), Convert.ToInt64((double)r["long2"]), Convert.ToInt64((double)r["long3"]),
                    Convert.ToInt64((double)r["long4"]), Convert.ToInt64((double)r["long5"]),
                    (string)r["smsnumber"], (string)r["string1"], (string)r["string2"]);
                logEvent.Username = (string)r["username"];
                table[logEvent.Id] = logEvent;
            }
            return table;
        }

        /// <summary>
        /// Every feeding valve keyed by Id.
        /// </summary>
        public Hashtable loadAllFeedingValves()
        {
            Hashtable table = new Hashtable();
            foreach (DataRow r in StatementHelper.select("SELECT * FROM feedingvalve").Rows)
            {
                FeedingValve valve = new FeedingValve((int)r["id"], (string)r["name"], (double)r["afterflowinkg"],
                    (double)r["maxafterflow"], (double)r["secondaryafterflowinkg"], (int)r["analogpumpspeedmix1"],
                    (int)r["analogpumpspeedmix2"], (int)r["fk_feedingvalvegroup_id"], (int)r["logicioonesout"],
                    (int)r["logiciotensout"], (int)r["logiciohundredsout"], (int)r["logiciosensorout"],
                    (int)r["logicioonesformix1out"], (int)r["logicioonesformix2out"], (int)r["df_discposition"]);
                table.Add(valve.Id, valve);
            }
            return table;
        }

        /// <summary>
        /// The active sows keyed by Tid.
        /// </summary>
        public Hashtable loadAllSows()
        {
            FbParameter recStatus = new FbParameter("@recstatus", FbDbType.Integer);
            recStatus.Value = Convert.ToInt32(RecStatus.Active);
            Hashtable table = new Hashtable();
            foreach (DataRow r in StatementHelper.select("SELECT * FROM sow WHERE recstatus = @recstatus", recStatus).Rows)
            {
                Sow sow = new Sow((int)r["tid"], (int)r["recstatus"], (int)r["prevtid"], (int)r["nexttid"], (int)r["opraf"],
                    Convert.ToInt64((double)r["oprdatotid"]), (int)r["retaf"], Convert.ToInt64((double)r["retdatotid"]),
                    (int)r["penid"], (string)r["sowid"], ProcessControllerHolder.Instance.ThisMachine.Id);
                table.Add(sow.Tid, sow);
            }
            return table;
        }
    }
}

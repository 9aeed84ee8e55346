/*
 * Loads all feeding valves and the active sows by reading each DataRow by hand, with one explicit
 * cast per column. Each method runs one StatementHelper.select and builds one entity per row. It
 * returns a Hashtable keyed by the entity's identifier.
 */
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
        /// Every feeding valve keyed by Id.
        /// </summary>
        public Hashtable loadAllFeedingValves()
        {
            Hashtable table = new Hashtable();
            foreach (DataRow r in StatementHelper.select("SELECT * FROM feedingvalve").Rows)
            {
                // These unboxing casts need each column to come back as exactly that CLR type, so
                // a NULL (DBNull) in any of these columns throws InvalidCastException.
                FeedingValve valve = new FeedingValve((int)r["id"], (string)r["name"], (double)r["afterflowinkg"],
                    (double)r["maxafterflow"], (double)r["secondaryafterflowinkg"], (int)r["analogpumpspeedmix1"],
                    (int)r["analogpumpspeedmix2"], (int)r["fk_feedingvalvegroup_id"], (int)r["logicioonesout"],
                    (int)r["logiciotensout"], (int)r["logiciohundredsout"], (int)r["logiciosensorout"],
                    (int)r["logicioonesformix1out"], (int)r["logicioonesformix2out"], (int)r["df_discposition"]);
                // Hashtable.Add throws ArgumentException on a repeated Id, so a duplicate id stops
                // the whole load instead of replacing the earlier valve.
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
            // RecStatus is bound as an integer, so the enum is converted first, and only rows
            // whose status equals Active are read.
            recStatus.Value = Convert.ToInt32(RecStatus.Active);
            Hashtable table = new Hashtable();
            foreach (DataRow r in StatementHelper.select("SELECT * FROM sow WHERE recstatus = @recstatus", recStatus).Rows)
            {
                // The two datotid columns arrive as double and Convert.ToInt64 rounds them, so
                // 12.5 becomes 12 and 13.5 becomes 14. Every sow is given this machine's Id.
                Sow sow = new Sow((int)r["tid"], (int)r["recstatus"], (int)r["prevtid"], (int)r["nexttid"], (int)r["opraf"],
                    Convert.ToInt64((double)r["oprdatotid"]), (int)r["retaf"], Convert.ToInt64((double)r["retdatotid"]),
                    (int)r["penid"], (string)r["sowid"], ProcessControllerHolder.Instance.ThisMachine.Id);
                table.Add(sow.Tid, sow);
            }
            return table;
        }
    }
}

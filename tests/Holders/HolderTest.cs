using System;
using System.Collections;
using System.Data;
using Xunit;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace HolderTests
{
    /// <summary>
    /// Rows a test needs go in through Insert (parameterised, through the kernel's Connection) and
    /// are deleted at Dispose, newest first (and before, in case an aborted run left them); the id
    /// generator rows are put back as they were.
    /// </summary>
    public abstract class HolderTest : IDisposable
    {
        private readonly ArrayList cleanups = new ArrayList();
        private readonly DataTable generators;

        protected HolderTest()
        {
            generators = Select("SELECT generatorkey, generatorid FROM idgenerator");
        }

        public virtual void Dispose()
        {
            for (int i = cleanups.Count - 1; i >= 0; i--)
            {
                object[] cleanup = (object[])cleanups[i];
                Exec((string)cleanup[0], cleanup[1]);
            }
            foreach (DataRow row in generators.Rows)
                Exec("UPDATE idgenerator SET generatorid = @p0 WHERE generatorkey = @p1", row[1], row[0]);
        }

        /// <summary>Inserts the row; at Dispose every row of the table with its first column's value goes.</summary>
        protected void Insert(string table, string columns, params object[] values)
        {
            string[] names = columns.Split(',');
            string[] parameters = new string[names.Length];
            for (int i = 0; i < names.Length; i++)
                parameters[i] = "@p" + i;
            DeleteAtDispose(table, names[0].Trim(), values[0]);
            Exec("INSERT INTO " + table + " (" + columns + ") VALUES (" + string.Join(", ", parameters) + ")", values);
        }

        protected void DeleteAtDispose(string table, string column, object value)
        {
            string delete = "DELETE FROM " + table + " WHERE " + column + " = @p0";
            Exec(delete, value);
            cleanups.Add(new object[] { delete, value });
        }

        protected static void Exec(string sql, params object[] values)
        {
            Connection.Instance.updateTransaction_Command(new ArrayList { Command(sql, values) });
        }

        protected static DataTable Select(string sql, params object[] values)
        {
            FbCommand cmd = Command(sql, values);
            cmd.Connection = Connection.Instance.MyConnection;
            using (FbTransaction tx = cmd.Connection.BeginTransaction())
            {
                cmd.Transaction = tx;
                DataTable table = new DataTable();
                new FbDataAdapter(cmd).Fill(table);
                tx.Commit();
                return table;
            }
        }

        /// <summary>The values of the only row the query gives.</summary>
        protected static object[] Single(string sql, params object[] values)
        {
            DataTable table = Select(sql, values);
            Assert.Equal(1, table.Rows.Count);
            return table.Rows[0].ItemArray;
        }

        protected static object Scalar(string sql, params object[] values)
        {
            DataTable table = Select(sql, values);
            return table.Rows.Count == 0 ? null : table.Rows[0][0];
        }

        private static FbCommand Command(string sql, object[] values)
        {
            FbCommand cmd = new FbCommand(sql);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            return cmd;
        }
    }
}

using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    /// <summary>
    /// Shared plumbing of InsertStatements, UpdateStatements and the LoadStatements written
    /// beside them: commands with a parameter per column, one transaction per list of commands,
    /// and rows turned into entities through their database constructor.
    /// Values are stored as the sibling statements store them: enums and bools as integers,
    /// DateTime as its ticks.
    /// </summary>
    internal static class StatementHelper
    {
        internal static object dbValue(object value)
        {
            if (value == null)
                return DBNull.Value;
            if (value is Enum)
                return Convert.ToInt32(value);
            if (value is bool)
                return (bool)value ? 1 : 0;
            if (value is DateTime)
                return ((DateTime)value).Ticks;
            if (value is TimeSpan)
                return ((TimeSpan)value).Ticks;
            if (value is char)
                return value.ToString();
            return value;
        }

        /// <summary>
        /// INSERT INTO table (columns) VALUES (@column, ...), the values in column order.
        /// </summary>
        internal static FbCommand insert(string table, string columns, params object[] values)
        {
            string[] names = columns.Split(',');
            StringBuilder sql = new StringBuilder("INSERT INTO " + table + " (" + columns + ") VALUES (");
            for (int i = 0; i < names.Length; i++)
                sql.Append((i > 0 ? ", @" : "@") + names[i].Trim());
            sql.Append(")");
            return command(sql.ToString(), names, values);
        }

        /// <summary>
        /// UPDATE table SET column = @column, ... WHERE key = @key_key AND ..., the values of the set
        /// columns first, then those of the key columns.
        /// </summary>
        internal static FbCommand update(string table, string columns, string keys, params object[] values)
        {
            string[] names = columns.Split(',');
            string[] keyNames = keys.Length == 0 ? new string[0] : keys.Split(',');
            StringBuilder sql = new StringBuilder("UPDATE " + table + " SET ");
            for (int i = 0; i < names.Length; i++)
                sql.Append((i > 0 ? ", " : "") + names[i].Trim() + " = @" + names[i].Trim());
            if (keys.Length > 0)
                sql.Append(" WHERE ");
            for (int i = 0; i < keyNames.Length; i++)
                sql.Append((i > 0 ? " AND " : "") + keyNames[i].Trim() + " = @key_" + keyNames[i].Trim());
            string[] all = new string[names.Length + keyNames.Length];
            names.CopyTo(all, 0);
            for (int i = 0; i < keyNames.Length; i++)
                all[names.Length + i] = "key_" + keyNames[i].Trim();
            return command(sql.ToString(), all, values);
        }

        private static FbCommand command(string sql, string[] names, object[] values)
        {
            if (names.Length != values.Length)
                throw new ArgumentException("Columns and values differ in number: " + sql);
            FbCommand cmd = new FbCommand(sql);
            for (int i = 0; i < names.Length; i++)
                cmd.Parameters.AddWithValue("@" + names[i].Trim(), dbValue(values[i]));
            return cmd;
        }

        /// <summary>
        /// The insert of a log event that the combined statements write beside their rows.
        /// </summary>
        internal static FbCommand logEventInsert(LogEvent e)
        {
            return insert("logevent", "id, datotid, logentrytype, retaf, username, loggroup, scaleno, programprocessno, stepno, scaleactualweight, " +
                "int1, int2, int3, int4, int5, double1, double2, double3, double4, double5, enum1, enum2, enum3, enum4, enum5, " +
                "long1, long2, long3, long4, long5, smsnumber, string1, string2",
                e.Id, e.DatoTid, e.LogEntryType, e.RetAf, e.Username, e.LogGroup, e.ScaleNo, e.ProgramProcessNo, e.StepNo, e.ScaleActualWeight,
                e.Int1, e.Int2, e.Int3, e.Int4, e.Int5, e.Double1, e.Double2, e.Double3, e.Double4, e.Double5, e.Enum1, e.Enum2, e.Enum3, e.Enum4, e.Enum5,
                e.Long1, e.Long2, e.Long3, e.Long4, e.Long5, e.SMSNumber, e.String1, e.String2);
        }

        /// <summary>
        /// Runs the commands as one transaction.
        /// </summary>
        internal static bool run(params FbCommand[] commands)
        {
            return run(new ArrayList(commands));
        }

        internal static bool run(ArrayList commands)
        {
            try
            {
                return Connection.Instance.updateTransaction_Command(commands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// One RelatedTable per name and object pair, in order.
        /// </summary>
        internal static ArrayList related(params object[] nameObjectPairs)
        {
            ArrayList result = new ArrayList();
            for (int i = 0; i < nameObjectPairs.Length; i += 2)
                result.Add(new RelatedTable((string)nameObjectPairs[i], nameObjectPairs[i + 1]));
            return result;
        }

        /// <summary>
        /// The rows of the query, read in their own transaction; on failure logs, resets the
        /// connection and rethrows.
        /// </summary>
        internal static DataTable select(string sql, FbParameter parameter = null)
        {
            FbConnection myConnection = Connection.Instance.MyConnection;
            FbTransaction myTransaction = null;
            FbCommand myCommand = null;
            DataTable table = new DataTable();
            try
            {
                myTransaction = myConnection.BeginTransaction();
                Connection.incrementTransactionCount();
                myCommand = new FbCommand(sql, myConnection, myTransaction);
                if (parameter != null)
                    myCommand.Parameters.Add(parameter);
                FbDataAdapter adapter = new FbDataAdapter(myCommand);
                adapter.Fill(table);
                adapter.Dispose();
                myTransaction.Commit();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                if (myTransaction != null)
                    myTransaction.Dispose();
                Connection.Instance.closeConnection();
                Connection.Instance.openConnection();
                throw e;
            }
            finally
            {
                if (myCommand != null)
                    myCommand.Dispose();
            }
            return table;
        }

        /// <summary>
        /// Builds an entity from a row through the constructor that takes the row's columns in
        /// order, preferring the one with plain database types (int, long, double, string).
        /// </summary>
        internal static object create(Type type, DataRow row)
        {
            return create(constructorFor(type, row.Table.Columns.Count), row);
        }

        /// <summary>
        /// The constructor of type that create uses for rows of count columns.
        /// </summary>
        internal static ConstructorInfo constructorFor(Type type, int count)
        {
            ConstructorInfo chosen = null;
            foreach (ConstructorInfo ctor in type.GetConstructors())
            {
                ParameterInfo[] ps = ctor.GetParameters();
                if (ps.Length != count)
                    continue;
                bool plain = true;
                foreach (ParameterInfo p in ps)
                    if (p.ParameterType.IsEnum || p.ParameterType == typeof(bool) || p.ParameterType == typeof(DateTime))
                        plain = false;
                if (chosen == null || plain)
                    chosen = ctor;
            }
            if (chosen == null)
                throw new ArgumentException(type.Name + " has no constructor taking " + count + " columns");
            return chosen;
        }

        /// <summary>
        /// Builds an entity from a row through the constructor chosen by constructorFor.
        /// </summary>
        internal static object create(ConstructorInfo chosen, DataRow row)
        {
            int count = row.Table.Columns.Count;
            ParameterInfo[] parameters = chosen.GetParameters();
            object[] args = new object[count];
            for (int i = 0; i < count; i++)
                args[i] = fromDb(row[i], parameters[i].ParameterType);
            return chosen.Invoke(args);
        }

        internal static object fromDb(object value, Type type)
        {
            if (type == typeof(string))
                return value == DBNull.Value ? "" : Convert.ToString(value).TrimEnd();
            if (value == DBNull.Value)
                value = 0;
            if (type.IsEnum)
                return Enum.ToObject(type, Convert.ToInt32(value));
            if (type == typeof(bool))
                return Convert.ToInt32(value) > 0;
            if (type == typeof(DateTime))
                return new DateTime(Convert.ToInt64(value));
            return Convert.ChangeType(value, type);
        }
    }

    /// <summary>
    /// One entry of the list a combined statement returns: the table (or list) name the
    /// holders dispatch on and the object stored for it.
    /// </summary>
    public class RelatedTable
    {
        private string tableName;
        private object returnObject;

        public RelatedTable(string tableName, object returnObject)
        {
            this.tableName = tableName;
            this.returnObject = returnObject;
        }

        public string TableName
        {
            get { return tableName; }
        }

        public object ReturnObject
        {
            get { return returnObject; }
        }
    }
}

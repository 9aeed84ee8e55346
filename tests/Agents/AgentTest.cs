using System;
using System.Data;
using System.Reflection;
using HolderTests;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;

namespace AgentTests
{
    /// <summary>
    /// The hard alarm store holds one row: a finished alarm while a test runs, the rows it had
    /// afterwards; the log events written meanwhile go. A hard alarm a test raises is cleared
    /// from AlarmController and ExecuteIOMsg at Dispose (an AUTO_NOT_RESETABLE one has no reset).
    /// </summary>
    public abstract class AgentTest : HolderTest
    {
        private readonly DataTable hardAlarms = Select("SELECT * FROM hardalarm");
        private readonly object lastLogEvent = Scalar("SELECT COALESCE(MAX(id), 0) FROM logevent");

        protected AgentTest()
        {
            Exec("DELETE FROM hardalarm");
            Exec("INSERT INTO hardalarm (id, alarmstatus, isactive) VALUES (@p0, @p1, @p2)", 0, (int)HARD_ALARM_STATUS.RESET, 1);
            if (!ProcessControllerHolder.Instance.loadProcessControllers() || !AlarmHolder.Instance.loadHardAlarms() || !UserDataHolder.Instance.loadUserData())
                throw new InvalidOperationException("holders not loaded");
        }

        public override void Dispose()
        {
            typeof(AlarmController).GetField("m_hardAlarm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(AlarmController.Instance, null);
            ExecuteIOMsg.Instance.setHardAlarmActive(false);
            ExecuteIOMsg.Instance.UseSim = false;
            lock (DatabaseLock.Instance)
            {
                Exec("DELETE FROM logevent WHERE id > @p0", lastLogEvent);
                Exec("DELETE FROM hardalarm");
                string[] names = new string[hardAlarms.Columns.Count], parameters = new string[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    names[i] = hardAlarms.Columns[i].ColumnName;
                    parameters[i] = "@p" + i;
                }
                string insert = "INSERT INTO hardalarm (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", parameters) + ")";
                foreach (DataRow row in hardAlarms.Rows)
                    Exec(insert, row.ItemArray);
                AlarmHolder.Instance.loadHardAlarms();
                base.Dispose();
            }
        }

        /// <summary>A number read while the kernel's threads may use the shared connection.</summary>
        protected static int Value(string sql, params object[] values)
        {
            lock (DatabaseLock.Instance)
                return Convert.ToInt32(Scalar(sql, values));
        }
    }
}

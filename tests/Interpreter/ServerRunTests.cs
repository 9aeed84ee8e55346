using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Server.Tests;
using Xunit;

namespace Interpreter.Tests
{
    /// <summary>
    /// RunPDBServer on the IO simulation, on a liquid feeding plant made by the database script
    /// with three program processes added: 1 starts at the next minute and runs the lines that need
    /// no equipment (it jumps into 2, which returns); 3 was at its step 2 when the server broke
    /// down (persistent interpreter and line state).
    /// </summary>
    public class ServerRunTests
    {
        [Fact]
        public void TheServerResumesTheBrokenOffProcessAndRunsOneFromItsStartTimeToDone()
        {
            DateTime start = NextMinute();
            using (ServerProcess server = new ServerProcess(3, ServerProcess.Seed("seed-liquidfeeding.sql", Rows(start)), 18730, "-rfnas:true"))
            {
                ServerProcess.WaitFor(() => server.Log(start).Contains("Program process 1 done"), start.AddSeconds(60));

                string text = server.Log(start);
                Assert.True(text.Contains("Program process 1 done at step 5"), server.Output + text);
                Assert.Contains("Program process 3 step 2 resumes after breakdown", text);
                Assert.Contains("Program clock " + start.ToShortTimeString() + " starts program process 1", text);
                Assert.Equal(new string[] { "3:3", "1:1", "1:2", "1:3", "2:1", "2:2", "2:4", "1:5" }, Steps(text));
                Assert.Equal("1:1-5 3:2-3 ", Logged(server.Folder));
                // The midnight calculation ages the pen (a row of history) and saves the section's
                // water usage with its pens; the pen's fractional weight stays as it is.
                Assert.Equal(new string[] { "42.5", "42.5" }, ComponentIntakeTests.Query(server.Folder, "SELECT CAST(weight AS DOUBLE PRECISION) FROM pen ORDER BY tid"));
            }
        }

        private static string Rows(DateTime start)
        {
            StringBuilder sql = new StringBuilder("\n");
            // The plant's own scale 0 (the cleanup logs its weight) and a mix (the midnight
            // calculation fails without one).
            sql.Append("INSERT INTO scale (id, name) VALUES (0, 'Plant');\n");
            sql.Append("INSERT INTO mixes (mixid, name, fk_pc_id, density) VALUES (1, 'Mix', 1, 1);\n");
            sql.Append("INSERT INTO logicio (logicid, name) VALUES (20001, 'In');\n");
            sql.Append("INSERT INTO section (tid, id, name, currentwaterusage) VALUES (1, 1, 'Section', 5);\n");
            sql.Append("INSERT INTO pen (tid, id, name, deviation, weight, fk_section_id, fk_section_tid) VALUES (1, 1, 'Pen', '+', 42.5, 1, 1);\n");
            sql.AppendFormat("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (1, 'Morning', {0});\n", start.TimeOfDay.Ticks);
            sql.Append("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (2, 'Sub', 0);\n");
            sql.Append("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (3, 'Broken off', 0);\n");
            Line(sql, 101, ProgramLineType.DB_CLEANER, 1, 1);
            Line(sql, 102, ProgramLineType.MIDNIGHT_CALCULATION, 1, 2);
            Line(sql, 103, ProgramLineType.ENQUEUETYPE_GOTOANDDO, 1, 3, 2, 1, 0, (int)WhichTime.ALWAYS);
            Line(sql, 105, ProgramLineType.Pause, 1, 5, 0);
            Line(sql, 201, ProgramLineType.WAITFORIN, 2, 1, 20001, 0);
            Line(sql, 202, ProgramLineType.WAITFORCHECKIN, 2, 2, 20001, 0, 4);
            Line(sql, 203, ProgramLineType.Pause, 2, 3, 0);
            Line(sql, 204, ProgramLineType.ENQUEUETYPE_RETURN, 2, 4);
            Line(sql, 302, ProgramLineType.WAITFORIN, 3, 2, 20001, 1);
            Line(sql, 303, ProgramLineType.Pause, 3, 3, 0);
            sql.Append("UPDATE persistentinterpreterstate SET state = 1, activeprogramprocessnumber = 3, activeprogramlinenumber = 2;\n");
            sql.AppendFormat("UPDATE persistentprogramlinestate SET programlinetype = {0}, programprocessnumber = 3, stepnumber = 2;\n", (int)ProgramLineType.WAITFORIN);
            return sql.ToString();
        }

        /// <summary>The start of the next minute, or of the one after when less than 30 seconds are left to it.</summary>
        internal static DateTime NextMinute()
        {
            DateTime now = DateTime.Now;
            return now.Date.AddHours(now.Hour).AddMinutes(now.Minute + (now.Second < 30 ? 1 : 2));
        }

        /// <summary>"process:step" of each line run in the log text, in order.</summary>
        internal static string[] Steps(string log)
        {
            ArrayList steps = new ArrayList();
            foreach (Match m in Regex.Matches(log, @"Program process (\d+) step (\d+): "))
                steps.Add(m.Groups[1].Value + ":" + m.Groups[2].Value);
            return (string[])steps.ToArray(typeof(string));
        }

        internal static void Line(StringBuilder sql, int id, ProgramLineType type, int program, int step, params int[] values)
        {
            string columns = "", list = "";
            for (int i = 0; i < values.Length; i++)
            {
                columns += ", smallint" + (i + 1);
                list += ", " + values[i];
            }
            sql.AppendFormat("INSERT INTO programline (id, programlinetype, stepnumber, fk_programprocess_number{0}) VALUES ({1}, {2}, {3}, {4}{5});\n",
                columns, id, (int)type, step, program, list);
        }

        /// <summary>"process:startstep-stopstep " of each logprogramprocess row, by process.</summary>
        private static string Logged(string folder)
        {
            StringBuilder rows = new StringBuilder();
            using (FbConnection c = new FbConnection("Database=" + Path.Combine(folder, "IXVARIO.GDB") +
                ";User=SYSDBA;Password=CHANGE_ME;Dialect=1;Charset=NONE;Server=localhost;Pooling=false"))
            {
                c.Open();
                using (FbCommand cmd = new FbCommand("SELECT programprocessno, startstep, stopstep FROM logprogramprocess ORDER BY programprocessno", c))
                using (FbDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        rows.Append(r[0] + ":" + r[1] + "-" + r[2] + " ");
            }
            return rows.ToString();
        }
    }
}

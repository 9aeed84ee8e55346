using System;
using System.Text;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Server.Tests;
using Xunit;

namespace Interpreter.Tests
{
    /// <summary>
    /// A farm of two on this machine: a liquid feeding server (PC 1, port 20500) with reference 2
    /// outstanding, and a dry feeding server (PC 2, port 20501) with reference 11 set and 12
    /// outstanding. PC 1's program process has GoToAndDo lines (every day, always) naming these
    /// references: step 1 names reference 2 (no jump), step 2 (Synchronization) sets it, step 3
    /// names it again (jumps over step 4); step 5 names reference 12 of PC 2 (no jump), step 6
    /// reference 11 of PC 2 (jumps over step 7).
    /// </summary>
    public class GoToAndDoRunTests
    {
        [Fact]
        public void AGoToAndDoJumpsOnlyWhenItsReferenceIsSetHereOrOnTheServerNamed()
        {
            string[] ports = { "IXVARIO_PDB_PORT_1=20500", "IXVARIO_PDB_PORT_2=20501" };
            StringBuilder dry = new StringBuilder();
            dry.Append("UPDATE processcontroller SET id = 2 WHERE id = 1;\n");
            dry.Append("INSERT INTO processcontroller (id, name, planttype, fk_farm_id) VALUES (1, 'LiquidFeeding', 3, 1);\n");
            dry.AppendFormat("INSERT INTO reference (referenceno, name, status) VALUES (11, 'Set', {0});\n", (int)REFERENCE_STATUS.RESPONDED);
            dry.AppendFormat("INSERT INTO reference (referenceno, name, status) VALUES (12, 'Not set', {0});\n", (int)REFERENCE_STATUS.OUTSTANDING);
            using (ServerProcess dryFeeding = new ServerProcess(4, ServerProcess.Seed("seed-dryfeed.sql", dry.ToString()), 20501, "-rfnas:true", 0, 2, ports))
            {
                Assert.True(dryFeeding.WaitFor("Press Return to close the server", 120), dryFeeding.Output);
                DateTime start = ServerRunTests.NextMinute();
                StringBuilder sql = new StringBuilder("\n");
                sql.Append("INSERT INTO processcontroller (id, name, planttype, fk_farm_id) VALUES (2, 'DryFeed', 4, 1);\n");
                sql.AppendFormat("INSERT INTO reference (referenceno, name, status) VALUES (2, 'Two', {0});\n", (int)REFERENCE_STATUS.OUTSTANDING);
                sql.AppendFormat("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (1, 'Jumps', {0});\n", start.TimeOfDay.Ticks);
                int always = (int)WhichTime.ALWAYS;
                ServerRunTests.Line(sql, 101, ProgramLineType.ENQUEUETYPE_GOTOANDDO, 1, 1, 1, 4, 0, always, 2, 1);
                ServerRunTests.Line(sql, 102, ProgramLineType.SynchronizationLine, 1, 2, 2, 0, 1);
                ServerRunTests.Line(sql, 103, ProgramLineType.ENQUEUETYPE_GOTOANDDO, 1, 3, 1, 5, 0, always, 2, 1);
                ServerRunTests.Line(sql, 104, ProgramLineType.Pause, 1, 4, 0);
                ServerRunTests.Line(sql, 105, ProgramLineType.ENQUEUETYPE_GOTOANDDO, 1, 5, 1, 7, 0, always, 12, 2);
                ServerRunTests.Line(sql, 106, ProgramLineType.ENQUEUETYPE_GOTOANDDO, 1, 6, 1, 8, 0, always, 11, 2);
                ServerRunTests.Line(sql, 107, ProgramLineType.Pause, 1, 7, 0);
                ServerRunTests.Line(sql, 108, ProgramLineType.Pause, 1, 8, 0);

                using (ServerProcess server = new ServerProcess(3, ServerProcess.Seed("seed-liquidfeeding.sql", sql.ToString()), 20500, "-rfnas:true", 0, 1, ports))
                {
                    ServerProcess.WaitFor(() => server.Log(start).Contains("Program process 1 done"), start.AddSeconds(120));
                    string text = server.Log(start);
                    Assert.True(text.Contains("Program process 1 done at step 8"), server.Output + text);
                    Assert.Equal(new string[] { "1:1", "1:2", "1:3", "1:5", "1:6", "1:8" }, ServerRunTests.Steps(text));
                }
            }
        }
    }
}

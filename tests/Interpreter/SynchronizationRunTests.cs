/*
 * Seeds a liquid feeding database with two outstanding references and two program processes, runs
 * the server, and checks from its log that process 1 finishes while process 2 reaches step 3 and
 * stays there. It reuses ServerRunTests.NextMinute for the start times and ServerRunTests.Line for
 * the programline rows. ServerProcess seeds the database, starts the server and reads its log from
 * the given start time on.
 */
using System;
using System.Text;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Server.Tests;
using Xunit;

namespace Interpreter.Tests
{
    /// <summary>
    /// A liquid feeding server on the IO simulation with references 1 and 2 (outstanding) and two
    /// program processes a minute apart: 1 sets reference 1; 2 waits for reference 1 on this PC,
    /// pauses, then waits for reference 2, which nothing sets.
    /// </summary>
    public class SynchronizationRunTests
    {
        [Fact]
        public void AWaitingLinePassesTheReferenceAnotherProcessSetAndWaitsOnOneNeverSet()
        {
            DateTime start = ServerRunTests.NextMinute();
            StringBuilder sql = new StringBuilder("\n");
            sql.AppendFormat("INSERT INTO reference (referenceno, name, status) VALUES (1, 'One', {0});\n", (int)REFERENCE_STATUS.OUTSTANDING);
            sql.AppendFormat("INSERT INTO reference (referenceno, name, status) VALUES (2, 'Two', {0});\n", (int)REFERENCE_STATUS.OUTSTANDING);
            sql.AppendFormat("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (1, 'Set', {0});\n", start.TimeOfDay.Ticks);
            // Process 2 starts one minute after process 1, so its first line runs after process 1
            // has already run its only step.
            sql.AppendFormat("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (2, 'Wait', {0});\n", start.AddMinutes(1).TimeOfDay.Ticks);
            ServerRunTests.Line(sql, 101, ProgramLineType.SynchronizationLine, 1, 1, 1, 0, 1);
            ServerRunTests.Line(sql, 201, ProgramLineType.SynchronizationLine, 2, 1, 0, 1, 1);
            ServerRunTests.Line(sql, 202, ProgramLineType.Pause, 2, 2, 0);
            ServerRunTests.Line(sql, 203, ProgramLineType.SynchronizationLine, 2, 3, 0, 2, 1);

            using (ServerProcess server = new ServerProcess(3, ServerProcess.Seed("seed-liquidfeeding.sql", sql.ToString()), 18890, "-rfnas:true"))
            {
                // The two-minute limit covers process 2's later start plus its pause; a log line
                // for step 3 means its step 1 has already passed.
                ServerProcess.WaitFor(() => server.Log(start).Contains("Program process 2 step 3"), start.AddSeconds(120));
                string text = server.Log(start);
                Assert.True(text.Contains("Program process 1 done at step 1"), server.Output + text);
                Assert.Contains("Program process 2 step 3", text);
                // The five seconds give step 3 time to pass if it did not block; a fresh read of
                // the log must still have no done line for process 2.
                System.Threading.Thread.Sleep(5000);
                Assert.DoesNotContain("Program process 2 done", server.Log(start));
            }
        }
    }
}

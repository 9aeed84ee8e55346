using System;
using System.Diagnostics;
using System.Text;
using Interpreter.Tests;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Server.Tests;
using Xunit;

namespace AgentTests
{
    /// <summary>
    /// A liquid feeding server started with the real IO agent (no -rfnas) and the CAN IO stand-in:
    /// program process 1, due at the next minute, switches output 19101 (module 92, physic id 1) on
    /// and then waits for input 29101 (module 92, physic id 3), which the stand-in reports.
    /// </summary>
    public class CanServerTests
    {
        [Fact]
        public void AStartedServerSetsAnOutputAndSeesAnInputOverTheCanInterface()
        {
            // The program process is timed to this start, and the log reads and the output
            // deadline below count from it.
            DateTime start = ServerRunTests.NextMinute();
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("INSERT INTO physicio (tid, physicid, exittype, fk_iomodule_id) VALUES (9101, 1, {0}, 92);\n", (int)PHYSICIO_EXIT_TYPE.DIGITAL_OUT);
            sql.AppendFormat("INSERT INTO physicio (tid, physicid, exittype, fk_iomodule_id) VALUES (9102, 3, {0}, 92);\n", (int)PHYSICIO_EXIT_TYPE.DIGITAL_INPUT);
            sql.Append("INSERT INTO logicio (logicid, name, logicstate, fk_physicio_tid) VALUES (19101, 'valve', 0, 9101);\n");
            sql.Append("INSERT INTO logicio (logicid, name, logicstate, fk_physicio_tid) VALUES (29101, 'sensor', 0, 9102);\n");
            // The start is stored as the ticks of its time of day, so only the clock time counts.
            sql.AppendFormat("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (1, 'Morning', {0});\n", start.TimeOfDay.Ticks);
            // The three lines of process 1 are, in order, activating output 19101, waiting for
            // input 29101 to be 1, and a pause; the last assertion expects the process to end at
            // the third.
            ServerRunTests.Line(sql, 101, ProgramLineType.ActivationLine, 1, 1, 600, (int)ACTIVATIONMETHOD.PULL, 19101);
            ServerRunTests.Line(sql, 102, ProgramLineType.WAITFORIN, 1, 2, 29101, 1);
            ServerRunTests.Line(sql, 103, ProgramLineType.Pause, 1, 3, 0);

            using (CanInterface can = new CanInterface(19502))
            using (ServerProcess server = new ServerProcess(3, ServerProcess.Seed("seed-liquidfeeding.sql", sql.ToString()), 18721, "", 19502))
            {
                Assert.True(server.WaitFor("Press Return to close the server", 120), server.Output);
                ServerProcess.WaitFor(() => can.Output.Contains("out 92 1 1 "), start.AddSeconds(60));
                Assert.True(can.Output.Contains("out 92 1 1 "), can.Output + server.Log(start));

                // Reports input physic id 3 on module 92 as 1, which should release the wait on
                // input 29101.
                can.Type("di 92 3 1");
                ServerProcess.WaitFor(() => server.Log(start).Contains("Program process 1 done"), 20);
                Assert.Contains("Program process 1 done at step 3", server.Log(start));
            }
        }

        /// <summary>The CAN IO interface stand-in (bin/CanIoInterface.exe) on a port; its output collected.</summary>
        internal class CanInterface : IDisposable
        {
            private readonly Process process;
            private readonly StringBuilder output = new StringBuilder();

            public CanInterface(int port)
            {
                ProcessStartInfo psi = new ProcessStartInfo("mono", "CanIoInterface.exe " + port);
                psi.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                psi.UseShellExecute = false;
                psi.RedirectStandardInput = true;
                psi.RedirectStandardOutput = true;
                process = Process.Start(psi);
                // Lines arrive on another thread, so appends and reads of the buffer share one
                // lock.
                process.OutputDataReceived += delegate (object s, DataReceivedEventArgs e) { lock (output) output.AppendLine(e.Data); };
                process.BeginOutputReadLine();
                if (!ServerProcess.WaitFor(() => Output.Contains("listening"), 60))
                {
                    process.Kill();
                    throw new InvalidOperationException("CanIoInterface did not start: " + Output);
                }
            }

            public string Output
            {
                get { lock (output) return output.ToString(); }
            }

            public void Type(string line)
            {
                process.StandardInput.WriteLine(line);
                process.StandardInput.Flush();
            }

            public void Dispose()
            {
                process.StandardInput.Close();
                if (!process.WaitForExit(5000))
                    process.Kill();
                process.Dispose();
            }
        }
    }
}

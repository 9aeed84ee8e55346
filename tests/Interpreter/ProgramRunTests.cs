/*
 * Seeds program processes into the shared Firebird database, loads them into ProgramProcessHolder
 * and runs them on the ProgramInterpreter singleton with simulated IO. Each test first inserts
 * rows, then calls Load, and only then starts the process, because Start reads the loaded process
 * from the holder. Results come from the day's log text written since the test began and from
 * logprogramprocess rows. The constructor marks where the log file and the logevent table stand.
 * Dispose deletes everything past those marks and reloads the holders, so the next test in the
 * collection starts from the same state.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.ServiceInterface;
using Server.Tests;
using Xunit;

namespace Interpreter.Tests
{
    /// <summary>
    /// Program processes 91 and 92 (line ids 9101.., input 20901 on channel 9901) put into IXVARIO.GDB, loaded
    /// through ProgramProcessHolder and run by ProgramInterpreter on the IO simulation; the rows
    /// are taken out again after each test.
    /// </summary>
    [Collection("IXVARIO.GDB")]
    public class ProgramRunTests : IDisposable
    {
        /// <summary>
        /// Ids the tests insert and CleanUp deletes by: process numbers P and Q, a pen, logical
        /// input IN, logical output OUT, and the physicio row CHANNEL_TID that ties channel CHANNEL
        /// of module MODULE to IN.
        /// </summary>
        private const int P = 91, Q = 92, PEN = 91, IN = 20901, OUT = 10901, CHANNEL_TID = 9901, MODULE = 99, CHANNEL = 5;
        /// <summary>
        /// Byte length of the day's log file at construction, or 0 if it has no file yet; NewLog
        /// reads only from here on.
        /// </summary>
        private readonly long logStart;
        /// <summary>
        /// Highest logevent id before the test, or 0 on an empty table; Dispose deletes the rows
        /// above it.
        /// </summary>
        private readonly int lastLogEvent;

        public ProgramRunTests()
        {
            // IO goes to the simulation for the whole test; Dispose switches it back off.
            ExecuteIOMsg.Instance.UseSim = true;
            Assert.True(ProcessControllerHolder.Instance.loadProcessControllers());
            Assert.True(PersistentProgramLineStateHolder.Instance.loadPersistentProgramLineState());
            Assert.True(PersistentParallelOutActivatedHolder.Instance.loadPersistentParallelOutActivated());
            Assert.True(PersistentProgramInterpreterStateHolder.Instance.loadPersistentProgramInterpreterState());
            Assert.True(PersistentProgramClockStateHolder.Instance.loadPersistentProgramClockState());
            // Rows left by an earlier failed run are removed before the interpreter is reset.
            CleanUp();
            // A held hard alarm stops lines, as AHardAlarmStopsTheLineAndItsResetResumesIt shows,
            // so a test cannot run meaningfully while one is held.
            Assert.False(AlarmController.Instance.HasHardAlarm(), "a hard alarm is held");
            ProgramInterpreter.Instance.reset();
            lastLogEvent = Convert.ToInt32(Scalar("SELECT COALESCE(MAX(id), 0) FROM logevent"));
            logStart = File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;
        }

        public void Dispose()
        {
            // A hard alarm a test raised has no reset of its status: it is cleared.
            typeof(AlarmController).GetField("m_hardAlarm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(AlarmController.Instance, null);
            // After the alarm field is cleared, the IO side's hard alarm flag is dropped too.
            ExecuteIOMsg.Instance.setHardAlarmActive(false);
            ExecuteIOMsg.Instance.UseSim = false;
            ProgramInterpreter.Instance.reset();
            CleanUp();
            // Removes the log events the test added.
            Sql("DELETE FROM logevent WHERE id > @p0", lastLogEvent);
            // The holders are reloaded from the now-cleaned tables so they no longer hold the
            // test's rows.
            Load();
            LoadIO();
            Assert.True(PenHolder.Instance.loadPens() && AlarmHolder.Instance.loadSoftAlarms());
        }

        [Fact]
        public void AProcessStartsAtItsStartTimeAndRunsItsLinesInOrderToDone()
        {
            // The process is due at 03:17; no Start call is made in this test.
            Program(P, new TimeSpan(3, 17, 0));
            Line(9101, ProgramLineType.Pause, P, 2, 0);
            Line(9102, ProgramLineType.Pause, P, 5, 0);
            Load();

            // The clock is reset and then moved to exactly 03:17, and that update is what starts
            // process 91.
            ProgramClock.Instance.resetProgramClock();
            ProgramClock.Instance.update(new DateTime(2026, 1, 1, 3, 17, 0));

            WaitDone(P);
            // Both pause lines ran, and the single log row spans steps 2 to 5.
            Assert.Equal(new string[] { "91:2", "91:5" }, Steps());
            Assert.Equal(new int[] { 2, 5 }, Logged(P));
        }

        // CheckIn jumps to its step when the input has the line's state, else the next line follows.
        [Theory]
        [InlineData(0, new string[] { "91:1", "91:4" })]
        [InlineData(1, new string[] { "91:1", "91:2", "91:4" })]
        public void CheckInJumpsWhenTheInputHasItsState(int state, string[] steps)
        {
            Input();
            Program(P);
            // smallint1 = IN, smallint2 = the state to compare, smallint3 = 4, the jump step. IN
            // is 0, so state 0 jumps straight to step 4, while state 1 falls through to step 2 and
            // then reaches 4.
            Line(9101, ProgramLineType.WAITFORCHECKIN, P, 1, IN, state, 4);
            Line(9102, ProgramLineType.Pause, P, 2, 0);
            Line(9103, ProgramLineType.Pause, P, 4, 0);
            Load();

            Run(P);

            Assert.Equal(steps, Steps());
            // Both paths log one row from step 1 to step 4.
            Assert.Equal(new int[] { 1, 4 }, Logged(P));
        }

        // GoToAndDo jumps into process 92 when its time condition holds (ALWAYS), not when a
        // period of 0 has passed (PERIOD); 92's Return goes back to the line after the jump.
        [Theory]
        [InlineData(WhichTime.ALWAYS, new string[] { "91:1", "92:2", "92:4", "91:3" })]
        [InlineData(WhichTime.PERIOD, new string[] { "91:1", "91:3" })]
        public void GoToAndDoJumpsAndReturnComesBack(WhichTime whichTime, string[] steps)
        {
            Program(P);
            Program(Q);
            // smallint1 = Q, smallint2 = 2, the step in Q to jump to, smallint4 = the time
            // condition.
            Line(9101, ProgramLineType.ENQUEUETYPE_GOTOANDDO, P, 1, Q, 2, 0, (int)whichTime);
            Line(9102, ProgramLineType.Pause, P, 3, 0);
            Line(9103, ProgramLineType.Pause, Q, 2, 0);
            Line(9104, ProgramLineType.ENQUEUETYPE_RETURN, Q, 4);
            Load();

            Run(P);

            Assert.Equal(steps, Steps());
            // Only P's own row is checked, from step 1 to step 3, whether or not Q ran.
            Assert.Equal(new int[] { 1, 3 }, Logged(P));
        }

        [Fact]
        public void WaitForInWaitsForTheSimulatedInput()
        {
            Input();
            Program(P);
            Line(9101, ProgramLineType.WAITFORIN, P, 1, IN, 1);
            Line(9102, ProgramLineType.Pause, P, 2, 0);
            Load();

            // Started without waiting, so the line can be observed while it waits.
            Start(P);
            Thread.Sleep(500);
            Assert.Equal(1, ProgramInterpreter.Instance.getActiveProgramLineNumber());

            // Module MODULE, channel CHANNEL is the physical input that Input tied to IN.
            new GuiServiceInterface().SimSetDigitalInState(MODULE, CHANNEL, 1);

            WaitDone(P);
            Assert.Equal(new string[] { "91:1", "91:2" }, Steps());
        }

        // A hard alarm stops the waiting line: the input that comes meanwhile does not end it; the
        // alarm's reset resumes it.
        [Fact]
        public void AHardAlarmStopsTheLineAndItsResetResumesIt()
        {
            Input();
            Program(P);
            Line(9101, ProgramLineType.WAITFORIN, P, 1, IN, 1);
            Line(9102, ProgramLineType.Pause, P, 2, 0);
            Load();
            // An auto-reset program interpreter alarm that is raised and reset by hand through the
            // observers below.
            HardAlarm alarm = new HardAlarm(1, HARD_ALARM_TYPE.PROGRAM_INTERPRETER, HARD_ALARM_DESCRIPTION.INNER_PROGRAM_PROBLEM, 0,
                HARD_ALARM_STATUS.AUTO_RESET, DateTime.Now, DateTime.Now, 0, 0, 0, 0, 0, 0, 0);

            Start(P);
            Thread.Sleep(300);
            AlarmHandler.Instance.notifyHardAlarmObservers(alarm);
            Thread.Sleep(300);
            // The input arrives while the alarm holds the line.
            new GuiServiceInterface().SimSetDigitalInState(MODULE, CHANNEL, 1);
            Thread.Sleep(500);
            Assert.Equal(1, ProgramInterpreter.Instance.getActiveProgramLineNumber());

            AlarmHandler.Instance.notifyHardAlarmResetObservers(alarm);

            WaitDone(P);
            Assert.Equal(new string[] { "91:1", "91:2" }, Steps());
        }

        // A Return with no return point raises its alarm and holds the program; the alarm's reset
        // ends the process there.
        [Fact]
        public void AReturnWithoutReturnPointStopsTheProcessUntilTheAlarmIsReset()
        {
            Program(P);
            Line(9101, ProgramLineType.ENQUEUETYPE_RETURN, P, 1);
            Line(9102, ProgramLineType.Pause, P, 2, 0);
            Load();

            Start(P);
            // The Return with no return point raises a hard alarm.
            WaitUntil(delegate { return AlarmController.Instance.HasHardAlarm(); });
            Thread.Sleep(300);
            Assert.Equal(1, ProgramInterpreter.Instance.getActiveProgramLineNumber());

            // An empty HardAlarm is enough for the reset to end the process.
            AlarmHandler.Instance.notifyHardAlarmResetObservers(new HardAlarm());

            WaitDone(P);
            Assert.Equal(new string[] { "91:1" }, Steps());
            Assert.Equal(new int[] { 1, 1 }, Logged(P));
        }

        // The output goes on (simulated), the program goes on at once, and the output goes off
        // after its second.
        [Fact]
        public void ActivationStartStopSwitchesItsOutputOnForItsTime()
        {
            Program(P);
            // smallint1 = 1, the time the output stays on, smallint2 = PULL, smallint3 = OUT.
            Line(9101, ProgramLineType.ActivationLine, P, 1, 1, (int)ACTIVATIONMETHOD.PULL, OUT);
            Line(9102, ProgramLineType.Pause, P, 2, 0);
            Load();

            Run(P);
            // Steps are checked before the output goes off, since the program does not wait for
            // it.
            Assert.Equal(new string[] { "91:1", "91:2" }, Steps());
            // OUT has no physicio row, so its log lines show PhysicalId 0 and Node 0; this waits
            // for the off message.
            WaitUntil(delegate { return NewLog().Contains("LogicalId :" + OUT + "; PhysicalId :0; Node :0; Value : 0"); });
            // The on message was logged earlier in the same text.
            Assert.Contains("LogicalId :" + OUT + "; PhysicalId :0; Node :0; Value : 1", NewLog());
        }

        // A pen with pigs below the line's minimum share of its daily quantity is reported at the
        // pen as a check-distribution alarm.
        [Fact]
        public void CheckDistributionReportsAPenBelowItsShareAtThePen()
        {
            // Pen 91 with 10 pigs at 50 % of its maximum daily quantity.
            Sql("INSERT INTO pen (tid, id, name, deviation, noofpigs, percentofmaxdailyquantity) VALUES (@p0, @p1, 'Pen', '+', 10, 50)", PEN, PEN);
            Assert.True(PenHolder.Instance.loadPens());
            Program(P);
            // smallint1 = 80, the minimum share; smallint2 and smallint3 = the pen range 91 to 91;
            // smallint4 = where the error is shown.
            Line(9101, ProgramLineType.CheckDistributionLine, P, 1, 80, PEN, PEN, (int)CHECK_DISTRIBUTION_ERROR_SHOWN_AT.FeedingPen);
            Load();

            Run(P);

            // Boxing the expected code compares it by Equals with the object Scalar returns.
            Assert.Equal((object)(int)SOFT_ALARM_CODE.CHECKDISTRIBUTION, Scalar("SELECT softalarmcode FROM softalarm WHERE int1 = " + PEN));
        }

        [Fact]
        public void ALineNoWorkflowRunsIsPassedOver()
        {
            Program(P);
            // Recirculation is a line type that, per the logged message below, has no workflow.
            Line(9101, ProgramLineType.Recirculation, P, 1, 0);
            Line(9102, ProgramLineType.Pause, P, 2, 0);
            Load();

            Run(P);

            Assert.Equal(new string[] { "91:1", "91:2" }, Steps());
            // The interpreter logs the skip and still goes on to step 2.
            Assert.Contains("No workflow runs program line type RECIRCULATION; step 1 passed over", NewLog());
        }

        // --- helpers ---

        private static string LogFile
        {
            // Today's log file in a logs folder beside the test binaries; the name depends on the
            // current date.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs", "LOGS" + DateTime.Now.ToString("yyyyMMdd") + ".txt"); }
        }

        private string NewLog()
        {
            // FileShare.ReadWrite lets the file be read while the logger still has it open for
            // writing.
            using (FileStream f = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // Skips everything that was logged before the test began.
                f.Seek(logStart, SeekOrigin.Begin);
                return new StreamReader(f).ReadToEnd();
            }
        }

        /// <summary>"process:step" of each line run since the test began, in order.</summary>
        private string[] Steps()
        {
            // Parsing of the log lines is left to ServerRunTests.Steps.
            return ServerRunTests.Steps(NewLog());
        }

        private static void Start(int program)
        {
            // Takes the ProgramProcess entity from the holder, so Load must have run first.
            ProgramInterpreter.Instance.executeProgramProcess((ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(program).EntityObject);
        }

        private void Run(int program)
        {
            Start(program);
            WaitDone(program);
        }

        private void WaitDone(int program)
        {
            // Done means the interpreter has logged that this process finished.
            WaitUntil(delegate { return NewLog().Contains("Program process " + program + " done"); });
        }

        private void WaitUntil(Func<bool> done)
        {
            // Polls for at most 10 s; on timeout, the message holds the test's log.
            Assert.True(ServerProcess.WaitFor(done, 10), "timed out:\n" + NewLog());
        }

        /// <summary>Start and stop steps of the logprogramprocess rows of the program.</summary>
        private static int[] Logged(int program)
        {
            // Each row adds its start step and then its stop step, so one row yields two numbers
            // and none yields an empty array.
            ArrayList steps = new ArrayList();
            using (FbConnection c = Connect())
            using (FbCommand cmd = new FbCommand("SELECT startstep, stopstep FROM logprogramprocess WHERE programprocessno = @p", c))
            {
                cmd.Parameters.AddWithValue("@p", program);
                using (FbDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                    {
                        steps.Add(Convert.ToInt32(r[0]));
                        steps.Add(Convert.ToInt32(r[1]));
                    }
            }
            return (int[])steps.ToArray(typeof(int));
        }

        private static void Program(int number)
        {
            Program(number, TimeSpan.Zero);
        }

        private static void Program(int number, TimeSpan start)
        {
            // starttime takes the TimeSpan's ticks as a double, while duration and actualstarttime
            // are 0.
            Sql("INSERT INTO programprocess (programprocessnumber, name, starttime, duration, actualstarttime) VALUES (@p0, @p1, @p2, 0, 0)", number, "Test " + number, (double)start.Ticks);
        }

        /// <summary>Digital input IN on channel CHANNEL of IO module MODULE, state 0.</summary>
        private static void Input()
        {
            // Maps channel CHANNEL of module MODULE to physicio tid CHANNEL_TID.
            Sql("INSERT INTO physicio (tid, physicid, exittype, fk_iomodule_id) VALUES (@p0, @p1, @p2, @p3)", CHANNEL_TID, CHANNEL, (int)PHYSICIO_EXIT_TYPE.DIGITAL_INPUT, MODULE);
            // IN starts at state 0 and points at that physicio row.
            Sql("INSERT INTO logicio (logicid, name, logicstate, fk_physicio_tid) VALUES (@p0, 'in', 0, @p1)", IN, CHANNEL_TID);
            // Reloads the mapping so the interpreter and the simulation know IN.
            LoadIO();
        }

        private static void LoadIO()
        {
            Assert.True(LogicalToPhysicalHolder.Instance.loadPhysicIO());
            Assert.True(LogicalToPhysicalHolder.Instance.loadLogicIO());
        }

        /// <summary>A programline row; values go to smallint1, smallint2, ...</summary>
        private static void Line(int id, ProgramLineType type, int program, int step, params int[] values)
        {
            // Lines are inserted with isactive 0.
            string columns = "id, programlinetype, stepnumber, fk_programprocess_number, isactive";
            string parameters = "@p0, @p1, @p2, @p3, 0";
            // The four fixed columns take @p0 to @p3, and the values follow from @p4 on. For
            // example, Line(9101, WAITFORCHECKIN, P, 1, IN, state, 4) fills smallint1 = IN,
            // smallint2 = state and smallint3 = 4.
            object[] all = new object[4 + values.Length];
            all[0] = id; all[1] = (int)type; all[2] = step; all[3] = program;
            for (int i = 0; i < values.Length; i++)
            {
                columns += ", smallint" + (i + 1);
                parameters += ", @p" + (i + 4);
                all[i + 4] = values[i];
            }
            Sql("INSERT INTO programline (" + columns + ") VALUES (" + parameters + ")", all);
        }

        /// <summary>Every kind of line and then the processes, as the start loads them.</summary>
        private static void Load()
        {
            // Calls every public, parameterless, bool-returning load method except
            // loadProgramProcesses, and the assert message names any load method that fails.
            foreach (MethodInfo m in typeof(ProgramProcessHolder).GetMethods())
                if (m.Name.StartsWith("load") && m.Name != "loadProgramProcesses" && m.ReturnType == typeof(bool) && m.GetParameters().Length == 0)
                    Assert.True((bool)m.Invoke(ProgramProcessHolder.Instance, null), m.Name);
            // The processes are loaded last, after all line kinds are in memory.
            Assert.True(ProgramProcessHolder.Instance.loadProgramProcesses());
        }

        private static void CleanUp()
        {
            // Lines go before their processes; each delete touches only the test's own ids.
            Sql("DELETE FROM programline WHERE fk_programprocess_number IN (@p0, @p1)", P, Q);
            Sql("DELETE FROM programprocess WHERE programprocessnumber IN (@p0, @p1)", P, Q);
            Sql("DELETE FROM logprogramprocess WHERE programprocessno IN (@p0, @p1)", P, Q);
            Sql("DELETE FROM logicio WHERE logicid = @p0", IN);
            Sql("DELETE FROM physicio WHERE tid = @p0", CHANNEL_TID);
            Sql("DELETE FROM persistentparalleloutactivated WHERE programprocessnumber IN (@p0, @p1)", P, Q);
            Sql("DELETE FROM pen WHERE id = @p0", PEN);
            Sql("DELETE FROM softalarm WHERE int1 = @p0", PEN);
        }

        private static void Sql(string sql, params object[] values)
        {
            using (FbConnection c = Connect())
            using (FbCommand cmd = new FbCommand(sql, c))
            {
                // Values bind to @p0, @p1 and so on, in the order they are given.
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.ExecuteNonQuery();
            }
        }

        private static object Scalar(string sql)
        {
            using (FbConnection c = Connect())
            using (FbCommand cmd = new FbCommand(sql, c))
                return cmd.ExecuteScalar();
        }

        private static FbConnection Connect()
        {
            // Opens a new connection to the database the server uses; callers dispose of it.
            FbConnection c = new FbConnection(Connection.Instance.getURLToDB());
            c.Open();
            return c;
        }
    }
}

/*
 * Steps through program processes one line at a time on one background thread. Callers on any
 * thread only record a request (run, resume, or resume after breakdown) in a single slot under
 * m_lock and signal an event; the thread's loop takes it and runs or resumes the line. A line with
 * a workflow hands control to it until programLineDone, goTo or returnToPrevProgramProcess is
 * called; Pause and Mixing lines use a one-shot timer instead. A hard alarm sets m_stopped, which
 * parks the next step or freezes the active line until the reset, and the active process, step,
 * stop flag and return point are saved so the constructor can resume after a restart.
 */
using System;
using System.Collections;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Runs the active program process line by line. Each line is handed to the workflow of its
    /// kind on the interpreter's own thread; the workflow reports back with programLineDone or
    /// goTo (from any thread), which only records the next step and wakes the thread. Pause,
    /// Mixing, GoToAndDo and ActivationStartStop lines are run here. A hard alarm stops the active
    /// line, its reset resumes it. The active process and step are kept in
    /// PersistentProgramInterpreterState, so a line that had saved its PersistentProgramLineState
    /// is resumed after a breakdown.
    /// </summary>
    public class ProgramInterpreter : IAlarmObserver
    {
        /// <summary>
        /// Request codes for the single request slot; REQUEST_NONE means the worker thread has
        /// nothing to do when it wakes.
        /// </summary>
        private const int REQUEST_NONE = 0;
        private const int REQUEST_RUN = 1;
        private const int REQUEST_RESUME = 2;
        private const int REQUEST_BREAKDOWN = 3;

        /// <summary>
        /// Lazily created singleton; instanceLock lets only one thread construct it, and
        /// construction itself reads the database and starts the worker thread.
        /// </summary>
        private static ProgramInterpreter instance = null;
        private static object instanceLock = new object();

        /// <summary>
        /// Guards the active process and line, the stop flag, the return point, the deferred step,
        /// the request slot and the timed-line fields; the query methods and the soft-alarm
        /// forwarding read fields without it.
        /// </summary>
        private object m_lock = new object();
        private ProgramProcess m_activeProgramProcess;
        /// <summary>
        /// -1 while no line has been started for the active process.
        /// </summary>
        private int m_activeProgramLineNumber = -1;
        private ProgramLine m_activeProgramLine;
        /// <summary>
        /// Null when the active line is run by the interpreter itself (Pause, Mixing, GoToAndDo,
        /// ActivationStartStop) or when no line is active.
        /// </summary>
        private ProgramLine_BW m_activeWorkflow;
        /// <summary>
        /// Set by a hard alarm and cleared by its reset; while it is true, runLine parks the
        /// requested step in m_deferredStep instead of running it.
        /// </summary>
        private bool m_stopped;
        /// <summary>
        /// Return point for a Return line: the process and step that jumped away. The numbers only
        /// count while m_returnSet is true; the public getters and the saved state report -1
        /// otherwise. Only one level is kept, so a second jump into another process overwrites the
        /// first.
        /// </summary>
        private int m_returnProgramProcessNumber = -1;
        private int m_returnProgramProcessStepNumber = -1;
        private bool m_returnSet;
        /// <summary>
        /// When and at which step the active run began, used for the logprogramprocess entry and
        /// for the PERIOD test of GoToAndDo lines.
        /// </summary>
        private DateTime m_programProcessStartTime;
        private int m_programProcessStartStep;
        // A step reached while a hard alarm stops the program; it runs after the reset.
        private int m_deferredStep = -1;

        /// <summary>
        /// One pending request. setRequest overwrites it, so when two requests arrive before the
        /// thread wakes, only the last one is carried out; the AutoResetEvent likewise folds
        /// several Set calls into one wake-up.
        /// </summary>
        private int m_request = REQUEST_NONE;
        private ProgramProcess m_requestProgramProcess;
        private int m_requestStep;
        private AutoResetEvent m_signal = new AutoResetEvent(false);

        /// <summary>
        /// Parallel outputs (ToBeExecuted_BW) that stay on while the program moves on; this list is
        /// locked on itself, not on m_lock.
        /// </summary>
        private ArrayList m_toBeExecutedList = new ArrayList();
        /// <summary>
        /// Scale id to the ProgramClock time its feed distribution started; only written by
        /// startFeedDistribution and stopFeedDistribution and cleared by reset.
        /// </summary>
        private Hashtable m_feedDistributionScales = new Hashtable();

        // Pause and Mixing lines, which the interpreter times itself.
        private System.Threading.Timer m_lineTimer;
        /// <summary>
        /// The line the running timer belongs to; timedLineElapsed compares its state argument with
        /// this field to drop callbacks of a timer that was replaced or stopped. It is kept through
        /// a hard alarm so resumeTimedLine knows what to restart.
        /// </summary>
        private ProgramLine m_timedLine;
        /// <summary>
        /// Due time on the wall clock (DateTime.Now), not ProgramClock; stopTimedLine turns it into
        /// m_timedLineRemaining.
        /// </summary>
        private DateTime m_timedLineDue;
        private TimeSpan m_timedLineRemaining;

        /// <summary>
        /// Reads the saved interpreter state. The return point is restored whenever the read
        /// succeeds, but a breakdown request is queued only when both saved numbers are above 0 and
        /// the process can still be loaded, so a saved step 0 is not resumed. The active process
        /// itself is set later, by resumeLineAfterBreakdown on the worker thread.
        /// </summary>
        private ProgramInterpreter()
        {
            Result result = PersistentProgramInterpreterStateHolder.Instance.getPersistentProgramInterpreterState();
            if (result.Succeed)
            {
                PersistentProgramInterpreterState state = (PersistentProgramInterpreterState)result.EntityObject;
                m_returnProgramProcessNumber = state.ReturnProgramProcessNumber;
                m_returnProgramProcessStepNumber = state.ReturnProgramProcessStepNumber;
                m_returnSet = state.ReturnSet;
                if (state.ActiveProgramProcessNumber > 0 && state.ActiveProgramLineNumber > 0)
                {
                    Result programProcess = ProgramProcessHolder.Instance.getProgramProcess(state.ActiveProgramProcessNumber);
                    if (programProcess.Succeed)
                    {
                        // Restores a stop that was in force at the breakdown, so the resumed line
                        // and the parallel outputs wait for the hard alarm reset.
                        m_stopped = state.ProgramProcessExecutingStopped;
                        // The event is set before the worker thread exists; an AutoResetEvent
                        // stays signalled until a waiter takes it, so the thread's first WaitOne
                        // returns at once and handles this request.
                        setRequest(REQUEST_BREAKDOWN, (ProgramProcess)programProcess.EntityObject, state.ActiveProgramLineNumber);
                    }
                }
            }
            // Alarm callbacks can arrive from here on, before the worker thread has started or
            // taken the breakdown request.
            AlarmHandler.Instance.subscribeHardAlarm(this);
            AlarmHandler.Instance.subscribeSoftAlarm(this);

            Thread worker = new Thread(new ThreadStart(run));
            worker.Name = "ProgramInterpreter";
            // A background thread does not keep the process alive at shutdown; its loop never ends
            // on its own.
            worker.IsBackground = true;
            worker.Start();
        }

        public static ProgramInterpreter Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new ProgramInterpreter();
                    }
                    return instance;
                }
            }
        }

        #region State queries

        public ProgramProcess getActiveProgramProcess()
        {
            return m_activeProgramProcess;
        }

        public int getActiveProgramProcessNumber()
        {
            // Copied to a local so the null test and the read see the same object while other
            // threads replace the field.
            ProgramProcess programProcess = m_activeProgramProcess;
            return programProcess != null ? programProcess.ProgramProcessNumber : -1;
        }

        public int getActiveProgramLineNumber()
        {
            // Reports -1 whenever no process is active, even if an old line number is still
            // stored.
            return m_activeProgramProcess != null ? m_activeProgramLineNumber : -1;
        }

        /// <summary>
        /// The scale of the active line, 0 when no line is active.
        /// </summary>
        public int getActiveScaleId()
        {
            ProgramLine programLine = m_activeProgramLine;
            return m_activeProgramProcess != null && programLine != null ? programLine.ScaleId : 0;
        }

        public int ReturnProgramProcessNumber
        {
            get { return m_returnSet ? m_returnProgramProcessNumber : -1; }
        }

        public int ReturnProgramProcessStepNumber
        {
            get { return m_returnSet ? m_returnProgramProcessStepNumber : -1; }
        }

        #endregion

        #region Running program processes

        /// <summary>
        /// Starts a program process at its first line. A process still running is interrupted:
        /// its line is stopped and reset, and its parallel outputs are switched off.
        /// </summary>
        public void executeProgramProcess(ProgramProcess programProcess)
        {
            // The old process is interrupted first, outside m_lock: its timer, its workflow and
            // all parallel outputs are stopped, and an entry for it is written to
            // logprogramprocess.
            interruptActiveProgramProcess();
            // -1 when the process has no line other than DefaultProgramLine; runLine then finds
            // nothing either and calls programProcessDone at once.
            int firstStep = findStep(programProcess, 0);
            bool hardAlarmActive = AlarmController.Instance.HasHardAlarm();
            lock (m_lock)
            {
                m_activeProgramProcess = programProcess;
                m_activeProgramLineNumber = -1;
                m_activeProgramLine = null;
                m_activeWorkflow = null;
                // While a hard alarm is active the first line waits for its reset.
                m_stopped = hardAlarmActive;
                m_deferredStep = -1;
                m_returnSet = false;
                m_returnProgramProcessNumber = -1;
                m_returnProgramProcessStepNumber = -1;
                // Start time and step are reset here for the new log entry; goTo keeps them when
                // it jumps within a running program.
                m_programProcessStartTime = ProgramClock.Instance.getTime();
                m_programProcessStartStep = firstStep;
                // Issued under m_lock together with the field changes, so the worker thread never
                // sees the new request paired with the old process.
                setRequest(REQUEST_RUN, programProcess, firstStep);
            }
            LogToFile.Instance.logALineToFile("Program process " + programProcess.ProgramProcessNumber + " (" + programProcess.Name + ") started", true);
        }

        /// <summary>
        /// The active line is done: the next line of the process follows.
        /// </summary>
        public void programLineDone()
        {
            // Only records the request and returns at once, so a workflow may call it from its own
            // thread or from inside execute on the worker thread.
            lock (m_lock)
            {
                if (m_activeProgramProcess == null)
                {
                    return;
                }
                // Requests the step after the active one; runLine passes it through findStep, so
                // gaps and empty steps are skipped. Example: active step 3 with lines at 3 and 5
                // requests 4, and findStep turns 4 into 5.
                setRequest(REQUEST_RUN, m_activeProgramProcess, m_activeProgramLineNumber + 1);
            }
        }

        /// <summary>
        /// Continues at a step of a program process. A jump into another process records the
        /// active step as the return point for a Return line.
        /// </summary>
        public void goTo(int programProcessNumber, int stepNumber)
        {
            // The lookup runs before m_lock is taken; an unknown process raises an
            // INNER_PROGRAM_PROBLEM hard alarm and leaves the active line and the request slot as
            // they are.
            Result result = ProgramProcessHolder.Instance.getProgramProcess(programProcessNumber);
            if (!result.Succeed)
            {
                LogToFile.Instance.logALineToFile("goTo: program process " + programProcessNumber + " not found", true);
                createHardAlarm(HARD_ALARM_DESCRIPTION.INNER_PROGRAM_PROBLEM, getActiveScaleId(), programProcessNumber, stepNumber);
                return;
            }
            lock (m_lock)
            {
                // A jump within the same process keeps any earlier return point; a jump into
                // another process overwrites it with the step of the jumping line.
                if (m_activeProgramProcess != null && m_activeProgramProcess.ProgramProcessNumber != programProcessNumber)
                {
                    m_returnProgramProcessNumber = m_activeProgramProcess.ProgramProcessNumber;
                    m_returnProgramProcessStepNumber = m_activeProgramLineNumber;
                    m_returnSet = true;
                }
                // Without an active process the jump starts a new run, so its start time and step
                // are taken here; otherwise the run's original start is kept.
                if (m_activeProgramProcess == null)
                {
                    m_programProcessStartTime = ProgramClock.Instance.getTime();
                    m_programProcessStartStep = stepNumber;
                }
                // m_activeProgramLineNumber still holds the jumping line until runLine sets the
                // target step.
                m_activeProgramProcess = (ProgramProcess)result.EntityObject;
                setRequest(REQUEST_RUN, m_activeProgramProcess, stepNumber);
            }
        }

        /// <summary>
        /// Goes back to the line after the recorded return point.
        /// </summary>
        public void returnToPrevProgramProcess()
        {
            int programProcessNumber;
            int stepNumber;
            // The return point is read and cleared in one locked block, so a second Return without
            // a new jump finds -1.
            lock (m_lock)
            {
                programProcessNumber = m_returnProgramProcessNumber;
                stepNumber = m_returnProgramProcessStepNumber;
                m_returnSet = false;
                m_returnProgramProcessNumber = -1;
                m_returnProgramProcessStepNumber = -1;
            }
            Result result = ProgramProcessHolder.Instance.getProgramProcess(programProcessNumber);
            if (!result.Succeed)
            {
                // A failed lookup ends the program instead of jumping.
                programProcessDone();
                return;
            }
            lock (m_lock)
            {
                m_activeProgramProcess = (ProgramProcess)result.EntityObject;
                // Continues after the line that jumped. Example: a jump from process 2 step 4 into
                // process 7 returns to process 2 at step 5, or at the next step above 5 that holds
                // a line.
                setRequest(REQUEST_RUN, m_activeProgramProcess, stepNumber + 1);
            }
        }

        /// <summary>
        /// Ends the active program process and logs it in logprogramprocess.
        /// </summary>
        public void programProcessDone()
        {
            ProgramProcess programProcess;
            int stopStep;
            lock (m_lock)
            {
                // Captured and cleared under one lock, so when two calls race, only one logs the
                // process; the other finds null and returns.
                programProcess = m_activeProgramProcess;
                if (programProcess == null)
                {
                    return;
                }
                stopStep = m_activeProgramLineNumber;
                clearActive();
            }
            // The timer and its line are dropped; the workflow of the last line and
            // m_toBeExecutedList are not touched here.
            stopTimedLine(false);
            // Saved after clearActive, so the stored state shows no active process and a restart
            // does not resume it.
            saveInterpreterState();
            logProgramProcess(programProcess, stopStep);
            informGui(programProcess.ProgramProcessNumber, stopStep, ProgramLineType.DEFAULT, 0, PROGRAMLINE_STATUS_MESSAGE.NO_ACTIVITY);
            LogToFile.Instance.logALineToFile("Program process " + programProcess.ProgramProcessNumber + " done at step " + stopStep, true);
        }

        /// <summary>
        /// Drops the active program: its line is stopped and reset, the parallel outputs are
        /// switched off and the state is cleared.
        /// </summary>
        public void reset()
        {
            // The same stop that executeProgramProcess uses, followed by clearing the fields that
            // the interrupt leaves set.
            interruptActiveProgramProcess();
            lock (m_lock)
            {
                clearActive();
            }
            lock (m_feedDistributionScales.SyncRoot)
            {
                // Feed distribution records are dropped only here, not when a process ends.
                m_feedDistributionScales.Clear();
            }
            saveInterpreterState();
            LogToFile.Instance.logALineToFile("Program interpreter reset", true);
        }

        /// <summary>
        /// Saves the line's state together with the interpreter state. A failed write throws
        /// DatabaseErrorException to the line.
        /// </summary>
        public void saveProgramState(PersistentProgramLineState persistentProgramLineState)
        {
            // Interpreter state and line state are written in one call, so the saved step and line
            // state match; resumeLineAfterBreakdown uses the line state only when its process and
            // step equal the saved active ones.
            if (!PersistentProgramInterpreterStateHolder.Instance.updatePersistentProgramInterpreterState_PersistentProgramLineState(
                    createInterpreterState(), persistentProgramLineState))
            {
                LogToFile.Instance.logALineToFile("saveProgramState failed: " + persistentProgramLineState, true);
                // When a line saves from inside execute on the worker thread, executeLine turns
                // this exception into a DATABASE_ERROR hard alarm.
                throw new DatabaseErrorException("saveProgramState failed");
            }
        }

        #endregion

        #region Parallel outputs, lights, agitators, feed distribution

        /// <summary>
        /// reset switches all parallel outputs off and drops them. Outputs whose time has run out
        /// are always switched off and dropped. stop and resume are not read.
        /// </summary>
        public void runThroughToBeExecutedList(bool stop, bool resume, bool reset)
        {
            ArrayList list;
            lock (m_toBeExecutedList)
            {
                // Works on a copy so items can be stopped without holding the list lock while they
                // call out, and so removing items during the loop is allowed.
                list = (ArrayList)m_toBeExecutedList.Clone();
            }
            foreach (ToBeExecuted_BW toBeExecuted in list)
            {
                // Each item has its own try, so one failing output does not keep the others from
                // being stopped.
                try
                {
                    if (reset || toBeExecuted.Finished)
                    {
                        toBeExecuted.stopUpdating();
                        toBeExecuted.stopExecuting();
                        toBeExecuted.reset();
                        lock (m_toBeExecutedList)
                        {
                            m_toBeExecutedList.Remove(toBeExecuted);
                        }
                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                }
            }
            // Saved afterwards so the parallel-outputs flag in the stored state matches the
            // shortened list.
            saveInterpreterState();
        }

        /// <summary>
        /// Switches the pipe's light on for its LightTime (minutes).
        /// </summary>
        public void activateLightOnPipe(Pipe pipe)
        {
            // With no light output configured or no light time, nothing happens.
            if (pipe.LogicIOLightOut <= 0 || pipe.LightTime <= 0)
            {
                return;
            }
            IOMsg msg = createOutputMessage(new int[] { pipe.LogicIOLightOut }, 1);
            if (!ExecuteIOMsg.Instance.executeIOMsg(msg))
            {
                LogToFile.Instance.logALineToFile("Light on pipe " + pipe.Id + " could not be switched on", true);
                return;
            }
            // LightTime is in minutes: LightTime 5 gives new TimeSpan(0, 5, 0), five minutes.
            // Process and step -1 (no active process) are stored as 0.
            addToBeExecuted(new ToBeExecuted_BW(msg, new TimeSpan(0, pipe.LightTime, 0),
                Math.Max(getActiveProgramProcessNumber(), 0), Math.Max(getActiveProgramLineNumber(), 0), getActiveScaleId()));
        }

        /// <summary>
        /// Tells the clients which scales have their agitator running.
        /// </summary>
        public void informGuiAboutAgitator()
        {
            try
            {
                ProgramLine programLine = m_activeProgramLine;
                OperationMessage message = new OperationMessage(Clock.Instance.getTime(),
                    programLine != null ? programLine.Type : ProgramLineType.DEFAULT,
                    PROGRAMLINE_STATUS_MESSAGE.PLANT_ACTIVITY_AGITATOR_CHANGED,
                    Math.Max(getActiveProgramProcessNumber(), 0), Math.Max(getActiveProgramLineNumber(), 0),
                    getActiveScaleId(), AgitatorSpeed.NONE);
                // Scales 1 to 5 are always reported, whatever the active line is; a scale that
                // cannot be loaded counts as not running.
                message.AgitatorScale1Active = isAgitatorRunning(1);
                message.AgitatorScale2Active = isAgitatorRunning(2);
                message.AgitatorScale3Active = isAgitatorRunning(3);
                message.AgitatorScale4Active = isAgitatorRunning(4);
                message.AgitatorScale5Active = isAgitatorRunning(5);
                ClientServiceAgent.Instance.programLineStatus(message);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
            }
        }

        public void startFeedDistribution(int scaleId)
        {
            lock (m_feedDistributionScales.SyncRoot)
            {
                // A second start on the same scale overwrites the earlier start time.
                m_feedDistributionScales[scaleId] = ProgramClock.Instance.getTime();
            }
            LogToFile.Instance.logALineToFile("Feed distribution started on scale " + scaleId, true);
        }

        public void stopFeedDistribution(int scaleId)
        {
            lock (m_feedDistributionScales.SyncRoot)
            {
                // Stopping a scale that is not distributing logs nothing.
                if (!m_feedDistributionScales.ContainsKey(scaleId))
                {
                    return;
                }
                m_feedDistributionScales.Remove(scaleId);
            }
            LogToFile.Instance.logALineToFile("Feed distribution stopped on scale " + scaleId, true);
        }

        #endregion

        #region IAlarmObserver

        public void hardAlarm(HardAlarm hardAlarm)
        {
            ProgramLine_BW workflow;
            lock (m_lock)
            {
                if (m_activeProgramProcess == null)
                {
                    return;
                }
                // Set under m_lock before anything else, so any step requested from now on is
                // parked by runLine instead of run.
                m_stopped = true;
                workflow = m_activeWorkflow;
            }
            // keepLine true keeps the Pause or Mixing line and its time left, for resumeTimedLine
            // on reset.
            stopTimedLine(true);
            // Saved with the stop flag, so a restart during the alarm keeps the line stopped.
            saveInterpreterState();
            if (workflow != null)
            {
                try
                {
                    // The workflow is told first and then stopped; errors are logged so the alarm
                    // handling continues. Parallel outputs in m_toBeExecutedList are not stopped
                    // here.
                    workflow.hardAlarm(hardAlarm);
                    workflow.stopExecuting();
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                }
            }
        }

        public void hardAlarmReset(HardAlarm hardAlarm)
        {
            ProgramLine_BW workflow;
            ProgramProcess programProcess;
            int step;
            bool deferred;
            lock (m_lock)
            {
                // A reset without an earlier stop, or with no active process, is ignored.
                if (m_activeProgramProcess == null || !m_stopped)
                {
                    return;
                }
                m_stopped = false;
                workflow = m_activeWorkflow;
                programProcess = m_activeProgramProcess;
                // A step that arrived during the alarm wins over the active line. Example: step 6
                // finishes during the alarm and programLineDone asks for 7; runLine parks 7 in
                // m_deferredStep, and the reset runs step 7.
                deferred = m_deferredStep >= 0;
                step = deferred ? m_deferredStep : m_activeProgramLineNumber;
                m_deferredStep = -1;
            }
            saveInterpreterState();
            if (deferred)
            {
                setRequest(REQUEST_RUN, programProcess, step);
            }
            else if (workflow != null)
            {
                try
                {
                    workflow.hardAlarmReset(hardAlarm);
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                }
                // Issued as a resume request rather than a direct call, so resumeExecuting runs on
                // the worker thread; resumeLine drops it if the process or the step has changed by
                // then.
                setRequest(REQUEST_RESUME, programProcess, step);
            }
            else
            {
                // Without a workflow, a Pause or Mixing line restarts with its remaining time;
                // with no timed line, nothing happens.
                resumeTimedLine();
            }
        }

        public void softAlarm(SoftAlarm softAlarm)
        {
            // Forwarded without m_lock and without checking m_stopped; the workflow decides what
            // the soft alarm means for its line.
            ProgramLine_BW workflow = m_activeWorkflow;
            if (workflow != null)
            {
                workflow.softAlarm(softAlarm);
            }
        }

        public void softAlarmReset(SoftAlarm softAlarm)
        {
            ProgramLine_BW workflow = m_activeWorkflow;
            if (workflow != null)
            {
                workflow.softAlarmReset(softAlarm);
            }
        }

        #endregion

        #region Interpreter thread

        /// <summary>
        /// Callers may already hold m_lock, since Monitor locks are re-entrant for the same thread;
        /// the event is set only after the lock is released.
        /// </summary>
        private void setRequest(int request, ProgramProcess programProcess, int step)
        {
            lock (m_lock)
            {
                m_request = request;
                m_requestProgramProcess = programProcess;
                m_requestStep = step;
            }
            m_signal.Set();
        }

        private void run()
        {
            // Parallel outputs saved at a breakdown are restarted before any request is handled,
            // so they run before the resumed line.
            resumeParallelOutsAfterBreakdown();
            while (true)
            {
                // Each wake-up handles the one request in the slot; a request set while a line
                // runs sets the event again and is taken on the next pass.
                m_signal.WaitOne();
                int request;
                ProgramProcess programProcess;
                int step;
                lock (m_lock)
                {
                    request = m_request;
                    programProcess = m_requestProgramProcess;
                    step = m_requestStep;
                    // Cleared under the lock as it is taken, so a wake-up with nothing new, such
                    // as after interruptActiveProgramProcess cleared the slot, does nothing.
                    m_request = REQUEST_NONE;
                }
                try
                {
                    switch (request)
                    {
                        case REQUEST_RUN:
                            runLine(programProcess, step);
                            break;
                        case REQUEST_RESUME:
                            resumeLine(programProcess, step);
                            break;
                        case REQUEST_BREAKDOWN:
                            resumeLineAfterBreakdown(programProcess, step);
                            break;
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged and the loop goes on, so one failing line does not end the
                    // thread.
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                }
            }
        }

        /// <summary>
        /// Runs the first line of the process at or after the step; with none left the process
        /// is done.
        /// </summary>
        private void runLine(ProgramProcess programProcess, int step)
        {
            // Searched before m_lock is taken; findStep only reads the process's lines.
            int stepNumber = findStep(programProcess, step);
            ProgramLine programLine;
            ProgramLine_BW workflow;
            lock (m_lock)
            {
                // Drops a request for a process that is no longer active, for example when reset
                // or a new executeProgramProcess replaced it between the request and this check.
                // The test compares references.
                if (m_activeProgramProcess != programProcess)
                {
                    return;
                }
                if (m_stopped)
                {
                    // The raw requested step is parked, not the found one; findStep runs again
                    // when hardAlarmReset issues it.
                    m_deferredStep = step;
                    return;
                }
                // No line is left at or after the step, so the process has ended.
                if (stepNumber < 0)
                {
                    programLine = null;
                    workflow = null;
                }
                else
                {
                    programLine = (ProgramLine)programProcess.ProgramLineHT[stepNumber];
                    workflow = getWorkflow(programLine);
                    m_activeProgramLineNumber = stepNumber;
                    m_activeProgramLine = programLine;
                    m_activeWorkflow = workflow;
                }
            }
            if (programLine == null)
            {
                programProcessDone();
                return;
            }
            // Saved before the line starts, so after a breakdown the constructor resumes at this
            // step.
            saveInterpreterState();
            LogToFile.Instance.logALineToFile("Program process " + programProcess.ProgramProcessNumber + " step " + stepNumber + ": " + programLine.Type, true);
            // Runs on the worker thread. After this returns, the program moves on only when
            // programLineDone, goTo or returnToPrevProgramProcess is called, by the workflow or by
            // the interpreter's own line code.
            executeLine(programLine, workflow);
        }

        private void executeLine(ProgramLine programLine, ProgramLine_BW workflow)
        {
            try
            {
                if (workflow != null)
                {
                    workflow.execute(programLine);
                }
                else if (programLine is Pause)
                {
                    informGui(programLine.FK_ProgramProcess_Number, programLine.StepNumber, programLine.Type, programLine.ScaleId, PROGRAMLINE_STATUS_MESSAGE.PAUSE);
                    // PauseTimeInMinutes 10 gives a ten-minute one-shot timer; timedLineElapsed
                    // then requests the next line.
                    startTimedLine(programLine, new TimeSpan(0, ((Pause)programLine).PauseTimeInMinutes, 0));
                }
                else if (programLine is Mixing)
                {
                    executeMixing((Mixing)programLine);
                }
                else if (programLine is GoToAndDo)
                {
                    executeGoToAndDo((GoToAndDo)programLine);
                }
                else if (programLine is ActivationStartStop)
                {
                    executeActivationStartStop((ActivationStartStop)programLine);
                }
                else
                {
                    // Line types with neither a workflow nor a case here are passed over with a
                    // log entry.
                    LogToFile.Instance.logALineToFile("No workflow runs program line type " + programLine.Type + "; step " + programLine.StepNumber + " passed over", true);
                    programLineDone();
                }
            }
            catch (StopProgramLineException e)
            {
                // Only logged: no next line is requested, so the program stays on this line.
                LogToFile.Instance.logALineToFile("Program line stopped: " + e.Message, true);
            }
            catch (DatabaseErrorException e)
            {
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                // Database failures, for example from saveProgramState or from the log-event
                // insert of a GoToAndDo line, raise DATABASE_ERROR; other errors raise
                // INNER_PROGRAM_PROBLEM. In both cases the line does not move on by itself.
                createHardAlarm(HARD_ALARM_DESCRIPTION.DATABASE_ERROR, programLine.ScaleId, programLine.FK_ProgramProcess_Number, programLine.StepNumber);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                createHardAlarm(HARD_ALARM_DESCRIPTION.INNER_PROGRAM_PROBLEM, programLine.ScaleId, programLine.FK_ProgramProcess_Number, programLine.StepNumber);
            }
        }

        private void resumeLine(ProgramProcess programProcess, int step)
        {
            ProgramLine_BW workflow;
            lock (m_lock)
            {
                // Drops a resume that no longer fits: another process, another step, or a new hard
                // alarm that stopped the program again before the thread got here.
                if (m_activeProgramProcess != programProcess || m_activeProgramLineNumber != step || m_stopped)
                {
                    return;
                }
                workflow = m_activeWorkflow;
            }
            if (workflow != null)
            {
                workflow.resumeExecuting();
            }
        }

        /// <summary>
        /// Rebuilds the line that was active at the breakdown from its saved
        /// PersistentProgramLineState. A line without a saved state of its own starts again.
        /// </summary>
        private void resumeLineAfterBreakdown(ProgramProcess programProcess, int step)
        {
            // Steps are looked up as keys of ProgramLineHT; a missing step gives a null line and
            // so no workflow, which leads to the restart path.
            ProgramLine programLine = (ProgramLine)programProcess.ProgramLineHT[step];
            ProgramLine_BW workflow = programLine != null ? getWorkflow(programLine) : null;
            Result result = PersistentProgramLineStateHolder.Instance.getPersistentProgramLineState();
            PersistentProgramLineState state = result.Succeed ? (PersistentProgramLineState)result.EntityObject : null;
            bool stopped;
            lock (m_lock)
            {
                m_activeProgramProcess = programProcess;
                m_activeProgramLineNumber = step;
                // The original start time is not saved, so the logged run starts at the resume.
                m_programProcessStartTime = ProgramClock.Instance.getTime();
                m_programProcessStartStep = step;
                stopped = m_stopped;
            }
            // The saved line state is used only when a workflow exists and the state belongs to
            // exactly this process and step; otherwise runLine starts the line afresh, or parks it
            // while stopped.
            if (workflow == null || state == null
                || state.ProgramProcessNumber != programProcess.ProgramProcessNumber || state.StepNumber != step)
            {
                LogToFile.Instance.logALineToFile("Program process " + programProcess.ProgramProcessNumber + " step " + step + " restarts after breakdown", true);
                runLine(programProcess, step);
                return;
            }
            lock (m_lock)
            {
                m_activeProgramLine = programLine;
                m_activeWorkflow = workflow;
            }
            LogToFile.Instance.logALineToFile("Program process " + programProcess.ProgramProcessNumber + " step " + step + " resumes after breakdown", true);
            try
            {
                // resumeAfterBreakdown is called even while stopped; resumeExecuting then waits
                // for hardAlarmReset, whose resume request reaches resumeLine.
                workflow.resumeAfterBreakdown(state);
                if (!stopped)
                {
                    workflow.resumeExecuting();
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                // Failures here raise their own hard alarm type and leave the line as the active
                // one.
                createHardAlarm(HARD_ALARM_DESCRIPTION.ERROR_DURING_RESUME_OF_PROGRAM_LINE_AFTER_BREAKDOWN, programLine.ScaleId, programProcess.ProgramProcessNumber, step);
            }
        }

        private void resumeParallelOutsAfterBreakdown()
        {
            try
            {
                Result result = PersistentParallelOutActivatedHolder.Instance.getAllPersistentParallelOutActivated();
                if (!result.Succeed)
                {
                    return;
                }
                // Each saved output is rebuilt and listed, and started only when the constructor
                // restored no stop. m_stopped is read without m_lock here, before any request is
                // handled.
                foreach (PersistentParallelOutActivated state in ((PersistentParallelOutActivatedList)result.EntityObject).List)
                {
                    ToBeExecuted_BW toBeExecuted = new ToBeExecuted_BW();
                    toBeExecuted.resumeAfterBreakDown(state);
                    lock (m_toBeExecutedList)
                    {
                        m_toBeExecutedList.Add(toBeExecuted);
                    }
                    if (!m_stopped)
                    {
                        toBeExecuted.resumeExecuting();
                    }
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
            }
        }

        #endregion

        #region Lines run by the interpreter

        private void executeMixing(Mixing mixing)
        {
            informGui(mixing.FK_ProgramProcess_Number, mixing.StepNumber, mixing.Type, mixing.ScaleId, PROGRAMLINE_STATUS_MESSAGE.PLANT_ACTIVITY_AGITATOR_CHANGED);
            // The agitators start before the timer. With MixingTime 0 or less, the next line
            // follows at once and the agitators are left running, since only timedLineElapsed
            // stops them.
            startMixingAgitators(mixing);
            if (mixing.MixingTime > 0)
            {
                // MixingTime is in minutes: 15 gives a fifteen-minute timer.
                startTimedLine(mixing, new TimeSpan(0, mixing.MixingTime, 0));
            }
            else
            {
                programLineDone();
            }
        }

        private void startMixingAgitators(Mixing mixing)
        {
            AgitatorStartStop_BW.Instance.startAgitator(mixing.ScaleId, mixing.DigitalAgitatorSpeed, mixing.AnalogAgitatorSpeed);
            // The second agitator runs only for DUAL_PIPED mixing with a secondary scale above 0;
            // timedLineElapsed and resumeTimedLine use the same test.
            if (mixing.MixingType == MIXING_TYPE.DUAL_PIPED && mixing.SecondaryScaleId > 0)
            {
                AgitatorStartStop_BW.Instance.startAgitator(mixing.SecondaryScaleId, mixing.DigitalAgitatorSpeed, mixing.AnalogAgitatorSpeed);
            }
        }

        /// <summary>
        /// Jumps when the day, the time, the synchronize reference and the logic state all agree;
        /// otherwise the next line follows.
        /// </summary>
        private void executeGoToAndDo(GoToAndDo goToAndDo)
        {
            DateTime now = ProgramClock.Instance.getTime();
            // Maps DayOfWeek (Sunday 0 to Saturday 6) to Monday 1 through Sunday 7: Monday gives
            // (1+6)%7+1 = 1, Sunday gives (0+6)%7+1 = 7. The WhichDay value is compared with that
            // number.
            bool jump = goToAndDo.WhichDay == WhichDay.EVERYDAY
                || (int)goToAndDo.WhichDay == ((int)now.DayOfWeek + 6) % 7 + 1;
            if (goToAndDo.WhichTime == WhichTime.TIME)
            {
                // TIME: jump only once the time of day has reached TimePeriode; for example,
                // TimePeriode 06:00 jumps at 06:00 and at any later time that day.
                jump = jump && now.TimeOfDay >= goToAndDo.TimePeriode;
            }
            else if (goToAndDo.WhichTime == WhichTime.PERIOD)
            {
                // PERIOD: jump only while the process has run no longer than TimePeriode. Example:
                // started at 08:00 with 30 minutes, at 08:20 the elapsed 20 minutes pass, at 08:40
                // they do not. Any other WhichTime adds no time test.
                jump = jump && now - m_programProcessStartTime <= goToAndDo.TimePeriode;
            }
            // Because of the short-circuit &&, the synchronize reference is asked for only when
            // the day and time tests passed.
            jump = jump && GoToAndDo_BC.Instance.isRefSet(goToAndDo.ProcessControllerId, goToAndDo.SynchronizeRef);
            if (jump && goToAndDo.LogicId > 0)
            {
                // Checked only when LogicId is above 0; a missing LogicIO counts as no jump.
                LogicIO logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(goToAndDo.LogicId).EntityObject;
                jump = logicIO != null && logicIO.LogicState == goToAndDo.LogicalState;
            }
            // No jump: the next line follows.
            if (!jump)
            {
                programLineDone();
                return;
            }
            LogEvent logEvent = new LogEvent(Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.StartGotoLogEvent,
                LOGEVENT_LOG_GROUP.ProgramLineLogGroup, goToAndDo.ScaleId, -1,
                goToAndDo.GoToProgramProcessNumber, goToAndDo.GoToStepNumber);
            logEvent.ProgramProcessNo = goToAndDo.FK_ProgramProcess_Number;
            logEvent.StepNo = goToAndDo.StepNumber;
            // The event is written before the jump; a failed insert throws, executeLine raises
            // DATABASE_ERROR, and no jump happens.
            if (!LogEventHolder.Instance.insertLogEventDB(logEvent).Succeed)
            {
                throw new DatabaseErrorException("insertLogEventDB failed");
            }
            // goTo records this line as the return point when the target is another process.
            goTo(goToAndDo.GoToProgramProcessNumber, goToAndDo.GoToStepNumber);
        }

        /// <summary>
        /// Switches up to ten outputs on (off for RELEASE). Timed outputs go off again after
        /// ActivationTimeInSec; the program goes on at once.
        /// </summary>
        private void executeActivationStartStop(ActivationStartStop activation)
        {
            // RELEASE writes 0 to the outputs; every other method writes 1.
            int value = activation.ActivationMethod == ACTIVATIONMETHOD.RELEASE ? 0 : 1;
            // Slots holding 0 or less are left out of the message by createOutputMessage.
            IOMsg msg = createOutputMessage(new int[] {
                activation.LogicalOut1, activation.LogicalOut2, activation.LogicalOut3, activation.LogicalOut4,
                activation.LogicalOut5, activation.LogicalOut6, activation.LogicalOut7, activation.LogicalOut8,
                activation.LogicalOut9, activation.LogicalOut10 }, value);
            if (!ExecuteIOMsg.Instance.executeIOMsg(msg))
            {
                createHardAlarm(HARD_ALARM_DESCRIPTION.INNER_PROGRAM_PROBLEM, activation.ScaleId, activation.FK_ProgramProcess_Number, activation.StepNumber);
                // The hard alarm is raised here, and this exception keeps executeLine from raising
                // a second one; the program does not move on.
                throw new StopProgramLineException("Activation of the outputs failed");
            }
            // Only switched-on outputs are tracked; their ToBeExecuted_BW gets ActivationTimeInSec
            // as seconds, so 90 gives 1 minute 30 seconds. Released outputs are not tracked.
            if (value == 1)
            {
                addToBeExecuted(new ToBeExecuted_BW(msg, new TimeSpan(0, 0, activation.ActivationTimeInSec),
                    activation.FK_ProgramProcess_Number, activation.StepNumber, activation.ScaleId));
            }
            // The program goes on at once, without waiting for the outputs' time.
            programLineDone();
        }

        private void startTimedLine(ProgramLine programLine, TimeSpan time)
        {
            lock (m_lock)
            {
                // A timer still running for an earlier line is disposed first, so only one timed
                // line exists at a time.
                disposeLineTimer();
                m_timedLine = programLine;
                m_timedLineDue = DateTime.Now + time;
                // A one-shot timer (period Infinite) whose state is the line itself; a zero time
                // fires at once. The callback runs on a thread-pool thread.
                m_lineTimer = new System.Threading.Timer(new TimerCallback(timedLineElapsed), programLine, (long)time.TotalMilliseconds, Timeout.Infinite);
            }
        }

        private void timedLineElapsed(object state)
        {
            lock (m_lock)
            {
                // Ignores a callback whose line was replaced or cleared, and one that fires just
                // after a hard alarm stopped the program; in that case stopTimedLine has already
                // stored the remaining time.
                if (m_timedLine != state || m_stopped)
                {
                    return;
                }
                disposeLineTimer();
                m_timedLine = null;
            }
            try
            {
                Mixing mixing = state as Mixing;
                if (mixing != null)
                {
                    // Mixing agitators are stopped before the next line is requested; a failure to
                    // stop is logged and the program still moves on.
                    AgitatorStartStop_BW.Instance.stopAgitator(mixing.ScaleId);
                    if (mixing.MixingType == MIXING_TYPE.DUAL_PIPED && mixing.SecondaryScaleId > 0)
                    {
                        AgitatorStartStop_BW.Instance.stopAgitator(mixing.SecondaryScaleId);
                    }
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
            }
            programLineDone();
        }

        /// <summary>
        /// Stops the timer of a Pause or Mixing line; keepLine keeps the time left for
        /// resumeTimedLine.
        /// </summary>
        private void stopTimedLine(bool keepLine)
        {
            lock (m_lock)
            {
                if (m_timedLine == null)
                {
                    return;
                }
                // The remaining time is taken only while a timer runs, so a second stop during the
                // same alarm keeps the value from the first. Example: due 10:15:00 and stopped at
                // 10:12:30 leaves 2:30 for resumeTimedLine.
                if (m_lineTimer != null)
                {
                    m_timedLineRemaining = m_timedLineDue > DateTime.Now ? m_timedLineDue - DateTime.Now : TimeSpan.Zero;
                }
                disposeLineTimer();
                // keepLine false drops the line, so a later resumeTimedLine has nothing to
                // restart.
                if (!keepLine)
                {
                    m_timedLine = null;
                }
            }
        }

        private void resumeTimedLine()
        {
            ProgramLine programLine;
            TimeSpan remaining;
            lock (m_lock)
            {
                programLine = m_timedLine;
                remaining = m_timedLineRemaining;
            }
            if (programLine == null)
            {
                return;
            }
            // A resumed Mixing line starts its agitators again before the timer restarts for the
            // time left; a Pause line just restarts its timer.
            if (programLine is Mixing)
            {
                startMixingAgitators((Mixing)programLine);
            }
            startTimedLine(programLine, remaining);
        }

        /// <summary>
        /// Callers hold m_lock. A callback already queued can still run after Dispose;
        /// timedLineElapsed then drops it through its check on m_timedLine and m_stopped.
        /// </summary>
        private void disposeLineTimer()
        {
            if (m_lineTimer != null)
            {
                m_lineTimer.Dispose();
                m_lineTimer = null;
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Checked in this order, and the first match wins; FeedDistribution and WaterDosage share
        /// one workflow. Null means executeLine runs the line itself or passes it over.
        /// </summary>
        private ProgramLine_BW getWorkflow(ProgramLine programLine)
        {
            if (programLine is MixIntake) return MixIntake_BW.Instance;
            if (programLine is MixIntakeMultiphase) return MixIntakeMultiphase_BW.Instance;
            if (programLine is ComponentIntake) return ComponentIntake_BW.Instance;
            if (programLine is FeedDistribution || programLine is WaterDosage) return UniversalDistribution_BW.Instance;
            if (programLine is ResidueFreeFeeding) return ResidueFreeFeeding_BW.Instance;
            if (programLine is Strategy) return Strategy_BW.Instance;
            if (programLine is Return) return Return_BW.Instance;
            if (programLine is CheckDistribution) return CheckDistribution_BW.Instance;
            if (programLine is Synchronization) return Synchronization_BW.Instance;
            if (programLine is SetValveStatus) return SetValveStatus_BW.Instance;
            if (programLine is MidnightCalculation) return MidnightCalculation_BW.Instance;
            if (programLine is DatabaseCleaner) return DatabaseCleanup_BW.Instance;
            if (programLine is CheckOrderQueue) return CheckOrderQueue_BW.Instance;
            if (programLine is WaitForIn) return WaitForIn_BW.Instance;
            if (programLine is CheckIn) return CheckIn_BW.Instance;
            if (programLine is DF_OrderMixture) return DF_OrderMixture_BW.Instance;
            if (programLine is DF_CheckOrderQueue) return DF_CheckOrderQueue_BW.Instance;
            if (programLine is DF_MixDelivery) return DF_MixDelivery_BW.Instance;
            return null;
        }

        /// <summary>
        /// The lowest step number at or above step that holds a line, -1 when there is none. Empty
        /// steps hold a DefaultProgramLine and are passed over.
        /// </summary>
        internal static int findStep(ProgramProcess programProcess, int step)
        {
            // Scans every line rather than relying on Hashtable order. Example: lines at 1, 3 and
            // 6 with a DefaultProgramLine at 4: findStep(p, 4) gives 6, and findStep(p, 7) gives
            // -1.
            int found = -1;
            foreach (ProgramLine programLine in programProcess.ProgramLineHT.Values)
            {
                int stepNumber = programLine.StepNumber;
                if (!(programLine is DefaultProgramLine) && stepNumber >= step && (found < 0 || stepNumber < found))
                {
                    found = stepNumber;
                }
            }
            return found;
        }

        private void interruptActiveProgramProcess()
        {
            ProgramProcess programProcess;
            ProgramLine_BW workflow;
            int stopStep;
            lock (m_lock)
            {
                programProcess = m_activeProgramProcess;
                workflow = m_activeWorkflow;
                stopStep = m_activeProgramLineNumber;
                // Clearing the request keeps a queued step of the old process from running; an
                // event already set then wakes the thread to an empty slot.
                m_request = REQUEST_NONE;
            }
            // The active fields stay set; callers overwrite or clear them afterwards.
            stopTimedLine(false);
            if (workflow != null)
            {
                try
                {
                    workflow.stopExecuting();
                    workflow.reset();
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                }
            }
            // With reset true, every parallel output is switched off and dropped, whatever time it
            // has left.
            runThroughToBeExecutedList(false, false, true);
            if (programProcess != null)
            {
                LogToFile.Instance.logALineToFile("Program process " + programProcess.ProgramProcessNumber + " interrupted at step " + stopStep, true);
                // Logged with the old start time and step, before executeProgramProcess replaces
                // them.
                logProgramProcess(programProcess, stopStep);
            }
        }

        /// <summary>
        /// Callers must hold m_lock. The timer, the parallel outputs, the feed distribution records
        /// and the start time and step are left alone.
        /// </summary>
        private void clearActive()
        {
            m_activeProgramProcess = null;
            m_activeProgramLineNumber = -1;
            m_activeProgramLine = null;
            m_activeWorkflow = null;
            m_stopped = false;
            m_deferredStep = -1;
            m_returnSet = false;
            m_returnProgramProcessNumber = -1;
            m_returnProgramProcessStepNumber = -1;
            m_request = REQUEST_NONE;
        }

        private void addToBeExecuted(ToBeExecuted_BW toBeExecuted)
        {
            lock (m_toBeExecutedList)
            {
                m_toBeExecutedList.Add(toBeExecuted);
            }
            // Saved so the stored parallel-outputs flag is set as soon as the list is not empty.
            saveInterpreterState();
        }

        private IOMsg createOutputMessage(int[] logicalIds, int value)
        {
            // One message with its own unique id carries all outputs, so they are sent in one
            // executeIOMsg call.
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            foreach (int logicalId in logicalIds)
            {
                // Ids of 0 or less are skipped. Example: outputs 12, 0 and 7 give two data
                // messages.
                if (logicalId > 0)
                {
                    IODataMessage dataMsg = new IODataMessage();
                    dataMsg.LogicalId = logicalId;
                    // The logical id is translated to the physical one before the write type and
                    // the value are set.
                    dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                    dataMsg.IoMessageType = IO_MESSAGE_TYPE.MSG_TYPE_WRITE;
                    dataMsg.TheValue = value;
                    msg.addDataMessage(dataMsg);
                }
            }
            return msg;
        }

        private bool isAgitatorRunning(int scaleId)
        {
            Result result = ScaleHolder.Instance.getScale(scaleId);
            if (!result.Succeed || result.EntityObject == null)
            {
                return false;
            }
            Agitator agitator = ((Scale)result.EntityObject).AgitatorObj;
            // Running means a digital speed other than NONE or an analog speed above 0.
            return agitator != null && (agitator.getDigitalSpeed() != AgitatorSpeed.NONE || agitator.getAnalogSpeed() > 0);
        }

        private PersistentProgramInterpreterState createInterpreterState()
        {
            // The list lock is taken inside m_lock here; the rest of this class takes the list
            // lock alone and releases it before saving, so the two locks are always taken in the
            // same order.
            lock (m_lock)
            {
                bool active = m_activeProgramProcess != null;
                bool parallelOuts;
                lock (m_toBeExecutedList)
                {
                    parallelOuts = m_toBeExecutedList.Count > 0;
                }
                // An inactive interpreter stores -1 for process and line, with
                // PROGRAM_UNPROCESSED; the return numbers are -1 unless m_returnSet is true.
                return new PersistentProgramInterpreterState(
                    m_returnSet ? m_returnProgramProcessNumber : -1,
                    m_returnSet ? m_returnProgramProcessStepNumber : -1,
                    (int)(active ? PROGRAMLOG_STATE.PROGRAM_STARTING : PROGRAMLOG_STATE.PROGRAM_UNPROCESSED),
                    active ? m_activeProgramProcess.ProgramProcessNumber : -1,
                    active ? m_activeProgramLineNumber : -1,
                    m_stopped, m_returnSet, parallelOuts);
            }
        }

        private void saveInterpreterState()
        {
            try
            {
                // Failures are only logged, unlike saveProgramState, which throws to the line.
                if (!PersistentProgramInterpreterStateHolder.Instance.updatePersistentProgramInterpreterState(createInterpreterState()).Succeed)
                {
                    LogToFile.Instance.logALineToFile("Saving the program interpreter state failed", true);
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
            }
        }

        private void logProgramProcess(ProgramProcess programProcess, int stopStep)
        {
            try
            {
                // Steps of -1 are logged as 0; the start time and start step are read without
                // m_lock.
                LogProgramProcess log = new LogProgramProcess(UniqueIdCreater.Instance.getUniqueId(),
                    ProcessControllerHolder.Instance.ThisMachine.Id, programProcess.ProgramProcessNumber,
                    m_programProcessStartTime, ProgramClock.Instance.getTime(),
                    Math.Max(m_programProcessStartStep, 0), Math.Max(stopStep, 0),
                    programProcess.StartTime, programProcess.Name);
                if (!LogProgramProcessHolder.Instance.insertLogProgramProcess(new Result(log)).Succeed)
                {
                    LogToFile.Instance.logALineToFile("Logging program process " + programProcess.ProgramProcessNumber + " failed", true);
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
            }
        }

        private void informGui(int programProcessNumber, int stepNumber, ProgramLineType type, int scaleId, PROGRAMLINE_STATUS_MESSAGE status)
        {
            try
            {
                // Process and step numbers below 0 are sent as 0.
                ClientServiceAgent.Instance.programLineStatus(new OperationMessage(Clock.Instance.getTime(), type, status,
                    Math.Max(programProcessNumber, 0), Math.Max(stepNumber, 0), scaleId, AgitatorSpeed.NONE));
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
            }
        }

        private void createHardAlarm(HARD_ALARM_DESCRIPTION description, int scaleId, int programProcessNumber, int stepNumber)
        {
            try
            {
                // Carries both the program clock time and the wall clock time; a failure to raise
                // the alarm is only logged, so callers continue.
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                    HARD_ALARM_TYPE.PROGRAM_INTERPRETER, description, scaleId, HARD_ALARM_STATUS.NOT_MESSAGED,
                    ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0,
                    programProcessNumber, stepNumber, 0, 0, 0, 0));
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
            }
        }

        #endregion
    }
}

/*
 * Runs a program step that waits until a logical input reaches a wanted state, as a single shared
 * workflow object. execute or resumeExecuting enters waitForIn, which saves a persistent state
 * record on first entry, sends a start status to clients, writes a log event, then polls the input
 * every 100 ms until it matches the set point or the step is stopped. On a match the step's state
 * is cleared and the program interpreter is told the line is done. Failures inside the wait are
 * turned into logged hard alarms by the public entry points, while a stop ends the call silently
 * and keeps the saved state for a later resume.
 */
using System;
using System.Threading;

using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;


namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Klass för hanterar int i-radinstruktionerna.
    /// </summary>
    public class WaitForIn_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        //[ CONSTRUCTORS ]////////////////////////////////////////////////////////

        private WaitForIn_BW ()
        {
        }



        //[ ASYNCHRONOUS BUSINESS WORKFLOWS ]//////////////////////////////////////

        private void waitForIn()
        {
            // The persistent state is created and saved only when none exists, so a resume after
            // stopExecuting or after resumeAfterBreakdown keeps the saved record and its original
            // start time instead of writing a new one.
            if (m_persistentProgramLineState == null)
            {
                m_setpoint = m_programLine.LogicalState;

                m_persistentProgramLineState = new PersistentProgramLineState(
                    PERSISTENT_PROGRAMLINE_TUPLE_STATE.OPERATIONAL,
                    m_programLine.Type,
                    0,
                    m_programLine.FK_ProgramProcess_Number,
                    m_programLine.StepNumber,
                    m_programLine.ScaleId);

                // Long1 keeps the clock time, in ticks, at which the wait first began.
                m_persistentProgramLineState.Long1 = Clock.Instance.getTime().Ticks;

                ProgramInterpreter.Instance.saveProgramState(m_persistentProgramLineState);
            }

            // The status and log event are sent on every entry, so each resume reports a start
            // again.
            updateGui();
            createLogEvent();

            //We need to check for running in order to be able to quit in a neat way when it fails inside the hardalarm-object
            LogicIO tempIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(m_programLine.LogicalId).EntityObject;
            // A missing logical IO raises a configuration alarm carrying the LogicalId, then ends
            // the step through StopProgramLineException, which the callers swallow, so no second
            // alarm is raised and programLineDone is not called.
            if (tempIO == null)
            {
                AlarmController.Instance.systemHardAlarm(
                    new HardAlarm(
                        UniqueIdCreater.Instance.getUniqueId(),
                        HARD_ALARM_TYPE.CONFIGURATION,
                        HARD_ALARM_DESCRIPTION.LOGICALID_NOT_AVAILABLE,
                        m_programLine.ScaleId,
                        HARD_ALARM_STATUS.WAITING_FOR_ACKNOWLEDGE,
                        ProgramClock.Instance.getTime(),
                        Clock.Instance.getTime(),
                        0,
                        m_programLine.LogicalId,
                        0, 0, 0, 0, 0));

                throw new StopProgramLineException("Hardalarm created");
            }

            bool keepGoing = true;

            // The set point is read again from the program line here, so a value given to
            // setPointChanged before this point is replaced; later changes are seen because the
            // loop reads m_setpoint on each pass.
            m_setpoint = m_programLine.LogicalState;
            while (keepGoing == true)
            {
                // m_shouldBeRunning is cleared by stopExecuting from another caller; polling it
                // here makes the wait end within about one 100 ms pass.
                if (m_shouldBeRunning == false)
                    throw new StopProgramLineException("ShouldBeRunning == false");

                // A zero FK_PhysicIO_tID also ends the wait, as does a LogicState equal to the set
                // point.
                if (tempIO.FK_PhysicIO_tID == 0 || tempIO.LogicState == m_setpoint)
                {
                    //break loop to finish the program line
                    keepGoing = false;
                }

                // The sleep also runs on the pass that ends the loop, so finishing takes at least
                // one 100 ms pause after the match is seen.
                Thread.Sleep(100);
            }


            // Clearing the state makes the next execute start fresh and save a new persistent
            // record.
            m_persistentProgramLineState = null;
            m_programLine = null;

            //We are finished with the loop so notify the ProgramInterpreter that we are done.
            ProgramInterpreter.Instance.programLineDone();
        }


        /// <summary>
        /// Raises a hard alarm that waits for acknowledgement, stamped with both program and wall
        /// clock time; the int and double slots carry extra data such as a PC id.
        /// </summary>
        private void createHardAlarm(int scaleId, HARD_ALARM_TYPE alarmType, HARD_ALARM_DESCRIPTION alarmDescription, int int1, int int2, int int3, double double1, double double2, double double3)
        {
            //Create hardalarm
            AlarmController.Instance.systemHardAlarm(
                new HardAlarm(
                    UniqueIdCreater.Instance.getUniqueId(),
                    alarmType,
                    alarmDescription,
                    scaleId,
                    HARD_ALARM_STATUS.WAITING_FOR_ACKNOWLEDGE,
                    ProgramClock.Instance.getTime(),
                    Clock.Instance.getTime(),
                    0,
                    int1,
                    int2,
                    int3,
                    double1,
                    double2,
                    double3));
        }

        private void updateGui()
        {
            // Tells clients that this program line has started, using the line's type, process,
            // step, scale and agitator speed.
            OperationMessage opm = new OperationMessage
                (
                    Clock.Instance.getTime(),  //The current clock time                    
                    m_programLine.Type,
                    PROGRAMLINE_STATUS_MESSAGE.PROGRAMLINE_START,
                    m_programLine.FK_ProgramProcess_Number,
                    m_programLine.StepNumber,
                    m_programLine.ScaleId,
                    m_programLine.DigitalAgitatorSpeed,
                    0,
                    0,
                    0

                );

            //We use startvalue to indicate the and-id
            opm.StartValue = m_programLine.LogicalId;
            // SetPoint carries the input state being waited for, taken from the program line and
            // not from m_setpoint.
            opm.SetPoint = m_programLine.LogicalState;

            ClientServiceAgent.Instance.programLineStatus(opm);
        }

        /// <summary>
        /// Records in the database that a wait on a logic input has begun, with the logical id and
        /// wanted value.
        /// </summary>
        private void createLogEvent()
        {
            LogEvent logev = new LogEvent
            (
                Clock.Instance.getTime(),                                                               //Timestamp
                LOGEVENT_ENTRY_TYPE.WAITLOGIC_ON,                                                       //Status
                LOGEVENT_LOG_GROUP.I,                                                                   //Logg group
                m_programLine.ScaleId,                                                                  //Id of scale
                0,                                                                                      //UserID
                m_programLine.LogicalId,                                                                //LogicalID
                m_programLine.LogicalState                                                              //Logical value

            );

            Result res = LogEventHolder.Instance.insertLogEventDB(logev);
            // A failed insert becomes a DatabaseErrorException, which execute or resumeExecuting
            // turns into a DATABASE_ERROR hard alarm.
            if (!res.Succeed)
            {
                throw new DatabaseErrorException("insertLogEventDB failed");
            }
        }




        //[ PUBLIC EXECUTE METHOD ]///////////////////////////////////////////////

        public void execute(ProgramLine programLine)
        {
            // Each error type is written to the log file and mapped to its own technical hard
            // alarm; a stop request is caught and ignored so the call just returns.
            try
            {
                m_programLine = (WaitForIn)programLine;
                m_shouldBeRunning = true;

                waitForIn();
            }
            catch (StopProgramLineException)
            {

            }
            catch (RemotePDBServerOfflineException e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                createHardAlarm(m_programLine.ScaleId, HARD_ALARM_TYPE.TECHNICAL, HARD_ALARM_DESCRIPTION.PDBSERVER_OFFLINE, e.Pcid, 0, 0, 0, 0, 0);
            }
            catch (DatabaseErrorException e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                createHardAlarm(m_programLine.ScaleId, HARD_ALARM_TYPE.TECHNICAL, HARD_ALARM_DESCRIPTION.DATABASE_ERROR, 0, 0, 0, 0, 0, 0);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                createHardAlarm(m_programLine.ScaleId, HARD_ALARM_TYPE.TECHNICAL, HARD_ALARM_DESCRIPTION.UNEXPECTED_EXCEPTION, 0, 0, 0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Only sets the flag; the running wait notices it on its next poll and returns without
        /// marking the line done.
        /// </summary>
        public void stopExecuting()
        {
            m_shouldBeRunning = false;
        }

        /// <summary>
        /// Continues a stopped or recovered step; it relies on m_programLine and the persistent
        /// state already being set, by an earlier execute or by resumeAfterBreakdown.
        /// </summary>
        public void resumeExecuting()
        {
            try
            {
                m_shouldBeRunning = true;
                waitForIn();
            }
            catch (StopProgramLineException)
            {

            }
            catch (RemotePDBServerOfflineException e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                createHardAlarm(m_programLine.ScaleId, HARD_ALARM_TYPE.TECHNICAL, HARD_ALARM_DESCRIPTION.PDBSERVER_OFFLINE, e.Pcid, 0, 0, 0, 0, 0);
            }
            catch (DatabaseErrorException e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                createHardAlarm(m_programLine.ScaleId, HARD_ALARM_TYPE.TECHNICAL, HARD_ALARM_DESCRIPTION.DATABASE_ERROR, 0, 0, 0, 0, 0, 0);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                createHardAlarm(m_programLine.ScaleId, HARD_ALARM_TYPE.TECHNICAL, HARD_ALARM_DESCRIPTION.UNEXPECTED_EXCEPTION, 0, 0, 0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Drops the current line and its saved state, so a later execute begins a new wait.
        /// </summary>
        public void reset()
        {
            m_persistentProgramLineState = null;
            m_programLine = null;
        }

        /// <summary>
        /// Restores the saved state and looks up the program line by process number and step
        /// number, without starting the wait.
        /// </summary>
        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
            try
            {
                //[PERSISTENCE]
                m_persistentProgramLineState = oldstate;

                //[COMPONENT PROPERTIES]
                ProgramProcess process = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(m_persistentProgramLineState.ProgramProcessNumber).EntityObject;
                m_programLine = (WaitForIn)process.ProgramLineHT[m_persistentProgramLineState.StepNumber];
            }
            catch (System.Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                // m_programLine may still be null if the lookup failed, so scale id 0 is used
                // then.
                createHardAlarm(m_programLine != null ? m_programLine.ScaleId : 0, HARD_ALARM_TYPE.TECHNICAL, HARD_ALARM_DESCRIPTION.UNEXPECTED_EXCEPTION, 0, 0, 0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Alarm notifications are accepted but cause no change in the wait.
        /// </summary>
        public void softAlarm(SoftAlarm softAlarm)
        {
        }

        public void hardAlarm(HardAlarm hardAlarm)
        {
        }

        public void hardAlarmReset(HardAlarm hardAlarm)
        {
        }

        public void softAlarmReset(SoftAlarm softAlarm)
        {

        }

        /// <summary>
        /// Sets the value the polling loop compares the input against.
        /// </summary>
        public void setPointChanged(int setPoint)
        {
            m_setpoint = setPoint;
        }

        public int getSetPoint()
        {
            return m_setpoint;
        }



        //[ CLASS ATTRIBUTES ]////////////////////////////////////////////////////

        private static WaitForIn_BW instance;
        

        /// <summary>
        /// Non-null while a wait is in progress or stopped; its presence decides whether waitForIn
        /// saves a new record.
        /// </summary>
        private PersistentProgramLineState m_persistentProgramLineState;


        //[ OBJECT ATTRIBUTES ]///////////////////////////////////////////////////

        private WaitForIn m_programLine;
        /// <summary>
        /// Read by the polling loop; set true by execute and resumeExecuting, false by
        /// stopExecuting.
        /// </summary>
        private bool m_shouldBeRunning;
        private int m_setpoint;


        //[ OBJECT PROPERTIES ]///////////////////////////////////////////////////

        public static WaitForIn_BW Instance
        {
            get
            {
                // The instance is created on first access and reused after, so all callers share
                // the one set of step fields.
                if (instance == null)
                {
                    instance = new WaitForIn_BW();
                }
                return instance;
            }
        }
    }
}

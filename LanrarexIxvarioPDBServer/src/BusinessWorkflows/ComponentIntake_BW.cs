/*
 * Runs one component-intake step of a program process on a scale. It checks that the scale tank
 * has room, hands an intake parameter set to a ComponentIntakeExec_BW, and tells
 * ProgramInterpreter the line is done unless something stopped it first. A single shared instance
 * holds the current line, its executor, its persistent state and a running flag: execute fills
 * these, and the stop, reset, alarm and set-point methods work on the same executor.
 * resumeExecuting reloads the line through the persistent state, so execute or
 * resumeAfterBreakdown must have set that state first, then restarts the intake on a new thread.
 * Intake failures are logged and turned into hard alarms, while the control methods log and
 * rethrow.
 */
using System;
using System.Collections;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Acts as the alarm and set-point observer for the intake that is running, passing each event
    /// on to its executor.
    /// </summary>
    public class ComponentIntake_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        /// <summary>
        /// Created on first access through Instance, without any locking around the check and
        /// assignment.
        /// </summary>
        private static ComponentIntake_BW instance;
        /// <summary>
        /// The line being executed. execute replaces it, and resumeExecuting also replaces it by
        /// reloading it from the program process.
        /// </summary>
        private ComponentIntake m_componentIntake;
        /// <summary>
        /// Executor that performs the intake. execute always creates a new one, while the other
        /// methods create one only if none exists yet.
        /// </summary>
        private ComponentIntakeExec_BW m_componentExec;
        /// <summary>
        /// State record for the active step, passed into the intake parameters. resumeExecuting
        /// reads its process number and step number to find the line again, and
        /// resumeAfterBreakdown replaces it with the saved state.
        /// </summary>
        private PersistentProgramLineState m_persistentProgramLineState;
        /// <summary>
        /// Set by hardAlarmReset to the alarm being reset.
        /// </summary>
        private HardAlarm m_hardAlarm;
        /// <summary>
        /// Set only by execute. createHardAlarmInstance puts it into the alarm, so an overflow
        /// alarm raised from reStartIntake carries the time of the earlier execute.
        /// </summary>
        private DateTime m_started;

        /// <summary>
        /// Returns the single instance, creating it with the private constructor on first use.
        /// </summary>
        public static ComponentIntake_BW Instance
        {
            get
            {
                if (instance != null)
                {
                    return instance;
                }
                return instance = new ComponentIntake_BW();
            }
        }

        /// <summary>
        /// Cleared by stopExecuting, reset, hardAlarm and an overflow, and set back to true by
        /// execute and resumeExecuting. execute and reStartIntake read it after the intake call
        /// returns, so a stop or hard alarm received before then keeps programLineDone from being
        /// called.
        /// </summary>
        private bool m_shouldBeRunning = true;

     
        /// <summary>
        /// Private, so Instance is the only way to obtain an object.
        /// </summary>
        private ComponentIntake_BW()
        {
        }

        #region IProgramLine Members

        /// <summary>
        /// This method is called by ProgramInterpreter to make the the Programline execute.
        /// </summary>
        /// <param name="programLine">The ProgramLine to execute.</param>
        public void execute(ProgramLine programLine) 
        {
            // Set first so that a flag left false by an earlier stop or alarm does not block
            // programLineDone for this new line.
            m_shouldBeRunning = true;
            m_started = DateTime.Now;
            
            // A fresh executor for each line, so no executor state carries over from the previous
            // intake.
            m_componentExec = new ComponentIntakeExec_BW();
            
            // This cast comes before the try, so a line that is not a ComponentIntake throws
            // InvalidCastException to the caller instead of raising an alarm.
            m_componentIntake = (ComponentIntake) programLine;
           
            //Persistent ProgramLine
            m_persistentProgramLineState = new PersistentProgramLineState();
            // Records the process number and step so that resumeExecuting can locate this line
            // again. The state is marked ACTIVE for an intake on this scale, and Int1 starts at 0.
            m_persistentProgramLineState.ProgramProcessNumber = m_componentIntake.FK_ProgramProcess_Number;
            m_persistentProgramLineState.StepNumber = m_componentIntake.StepNumber;
            m_persistentProgramLineState.TupleState = PERSISTENT_PROGRAMLINE_TUPLE_STATE.ACTIVE;
            m_persistentProgramLineState.ProgramLineType = ProgramLineType.IntakeComponent;
            m_persistentProgramLineState.ScaleId = m_componentIntake.ScaleId;
            m_persistentProgramLineState.Int1 = 0;
            
            try
            {
                // The overflow check runs before any intake starts; see isComponentOverFlowing for
                // the arithmetic.
                if (!isComponentOverFlowing(m_componentIntake.IntakeQuantity, m_componentIntake.ScaleId))
                {
                    // The destination scale is the same as the source scale and the path is the
                    // standard program-process path. The substitute, mixing, COA and alarm status
                    // fields all start cleared.
                    IntakeParam newParam = new IntakeParam(
                    m_componentIntake.ScaleId, //IntakeComponentParamObject.ScaleId
                    m_componentIntake.DigitalAgitatorSpeed, //IntakeComponentParamObject.DigitalAgitatorSpeed
                    m_componentIntake.AnalogAgitatorSpeed, //IntakeComponentParamObject.AnalogAgitatorSpeed
                    m_componentIntake.ComponentNo, //IntakeComponentParamObject.ComponentNo
                    m_componentIntake.AlternativeComponent, //IntakeComponentParamObject.AlternativeComponent
                    m_componentIntake.Preparation, //IntakeComponentParamObject.Preparation
                    m_componentIntake.IntakeQuantity, //IntakeComponentParamObject.IntakeQuantity
                    false, //IntakeComponentParamObject.Substitute
                    null, //IntakeComponentParamObject.IOMsg
                    false, //IntakeComponentParamObject.IsMixingSet
                    0, //IntakeComponentParamObject.MixingTimes
                    m_componentIntake.AcceptableIntake, //IntakeComponentParamObject.AcceptableIntake
                    
                    ProcessControllerHolder.Instance.ThisMachine.Id, // calledBy. ProcessController that is calling the Remote PD
                    
                    m_componentIntake.ScaleId, //IntakeComponentParamObject.DestinationScale
                    
                    0, //IngredientCOA_status
                    0, //AlarmStatus
                    m_persistentProgramLineState,
                    INTAKE_COMPONENT_CALLED_BY.ProgramProcessUsingStandardPath,

                    m_componentIntake.FK_ProgramProcess_Number, //IntakeComponentParamObject.ProgramProcessNumber
                    m_componentIntake.StepNumber,  //IntakeComponentParamObject.StepNumber
                    0);

                    // Waits for the executor to return. An exception from it goes to the catch
                    // blocks below, and the line is then not reported done.
                    m_componentExec.execute(newParam);
                    
                }
                else
                {
                    // Stops the line without calling programLineDone, so the program does not
                    // advance past this step.
                    m_shouldBeRunning = false;
                    AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.DO, HARD_ALARM_DESCRIPTION.COMPONENT_TOO_MUCH, m_componentIntake.ScaleId)); 
                
                }
                if (m_shouldBeRunning )
                {
                    // Tells the interpreter to move on to the next program line.
                    ProgramInterpreter.Instance.programLineDone();
                }
              
                
         

            }
            catch (CurvePointFailureException cpfe)
            {
                // Each catch below logs the failure and raises a matching DO hard alarm for this
                // scale instead of rethrowing. A curve point failure maps to
                // DESTINATION_SILO_INVALID.
                LogToFile.Instance.logALineToFile("Exception during intake component: " + cpfe.Message + ", " + cpfe.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.DESTINATION_SILO_INVALID, HARD_ALARM_TYPE.DO, m_componentIntake.ScaleId, "", HARD_ALARM_DESCRIPTION_ENUM.None)); 
            }
            catch (MoreThanOnePipeSegmentExeption m)
            {
                LogToFile.Instance.logALineToFile("Exception during intake component: " + m.Message + ", " + m.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ALREADY_ANOTHER_INGREDIENT_IN_PIPE, HARD_ALARM_TYPE.DO, m_componentIntake.ScaleId, "", HARD_ALARM_DESCRIPTION_ENUM.None)); 
            }
            catch (StopProgramLineException sple)
            {
                // A requested stop is only logged; no alarm is raised.
                LogToFile.Instance.logALineToFile(
                    "Execution stopped: " + sple.Message, true);
            }
            catch (RemotePDBServerOfflineException rpe)
            {

                LogToFile.Instance.logALineToFile("Exception during intake component: " + rpe.Message + ", " + rpe.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.REMOTE_PD_OFFLINE, HARD_ALARM_TYPE.DO, m_componentIntake.ScaleId, "", HARD_ALARM_DESCRIPTION_ENUM.None)); 
            }
            catch (DataValidatingException dve)
            {
                LogToFile.Instance.logALineToFile("Exception during intake component: " + dve.Message + ", " + dve.StackTrace, true);
                // The exception's ValidationSender goes into the alarm's String1, so the alarm
                // shows where validation failed.
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.OTHER, HARD_ALARM_TYPE.DO, m_componentIntake.ScaleId, dve.ValidationSender, HARD_ALARM_DESCRIPTION_ENUM.None)); 
            }
            catch (NoRemoteScaleException)
            {
                //Used in case of Non configured third party scales
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.NO_LINK_TO_THIRD_PARTY_SCALE, HARD_ALARM_TYPE.DO, m_componentIntake.ScaleId, "", HARD_ALARM_DESCRIPTION_ENUM.InvalidScaleConfiguration));
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("Exception during intake component: " + e.Message + ", " + e.StackTrace, true);
                // Any exception not matched above becomes an UNKNOWN hard alarm.
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.UNKNOWN, HARD_ALARM_TYPE.DO, m_componentIntake.ScaleId, "", HARD_ALARM_DESCRIPTION_ENUM.None)); 
            }
        }

        /// <summary>
        /// Follows the same flow as execute, but runs on its own thread started by resumeExecuting
        /// and calls resumeExecuting on the executor. It keeps the existing executor and persistent
        /// state instead of building new ones and leaves m_started unchanged.
        /// </summary>
        private void reStartIntake()
        {
            try
            {
                if (!isComponentOverFlowing(m_componentIntake.IntakeQuantity, m_componentIntake.ScaleId))
                {
                    // Keeps the executor from the interrupted run so it can resume; a new one is
                    // created only if none exists.
                    m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
                    m_componentExec.resumeExecuting(
                        new IntakeParam(
                    m_componentIntake.ScaleId, //IntakeComponentParamObject.ScaleId
                    m_componentIntake.DigitalAgitatorSpeed, //IntakeComponentParamObject.DigitalAgitatorSpeed
                    m_componentIntake.AnalogAgitatorSpeed, //IntakeComponentParamObject.AnalogAgitatorSpeed
                    m_componentIntake.ComponentNo, //IntakeComponentParamObject.ComponentNo
                    m_componentIntake.AlternativeComponent, //IntakeComponentParamObject.AlternativeComponent
                    m_componentIntake.Preparation, //IntakeComponentParamObject.Preparation
                    m_componentIntake.IntakeQuantity, //IntakeComponentParamObject.IntakeQuantity
                    false, //IntakeComponentParamObject.Substitute
                    null, //IntakeComponentParamObject.IOMsg
                    false, //IntakeComponentParamObject.IsMixingSet
                    0, //IntakeComponentParamObject.MixingTimes
                    m_componentIntake.AcceptableIntake, //IntakeComponentParamObject.AcceptableIntake
                    
                    ProcessControllerHolder.Instance.ThisMachine.Id, // calledBy. ProcessController that is calling the Remote PD
                    
                    m_componentIntake.ScaleId, //IntakeComponentParamObject.DestinationScale
                    
                    0, //IngredientCOA_status
                    0, //AlarmStatus
                    m_persistentProgramLineState,
                    INTAKE_COMPONENT_CALLED_BY.ProgramProcessUsingStandardPath,

                    m_componentIntake.FK_ProgramProcess_Number, //IntakeComponentParamObject.ProgramProcessNumber
                    m_componentIntake.StepNumber,  //IntakeComponentParamObject.StepNumber
                    0));
                }
                else
                {
                    // The overflow check runs again on resume against the scale's current content,
                    // and it raises the same alarm as in execute.
                    m_shouldBeRunning = false;
                    AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.DO, HARD_ALARM_DESCRIPTION.COMPONENT_TOO_MUCH, m_componentIntake.ScaleId)); 
              
                }
                if (m_shouldBeRunning)
                {
                    ProgramInterpreter.Instance.programLineDone();
                }
         

            }
            catch (CurvePointFailureException cpfe)
            {
                // Uses the same exception-to-alarm mapping as execute and rethrows nothing. This
                // matters here because an exception escaping a thread started with ThreadStart
                // would end the process.
                LogToFile.Instance.logALineToFile("Exception during intake component: " + cpfe.Message + ", " + cpfe.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.DESTINATION_SILO_INVALID, HARD_ALARM_TYPE.DO, m_componentIntake.ScaleId, "", HARD_ALARM_DESCRIPTION_ENUM.None)); 
            }
            catch (MoreThanOnePipeSegmentExeption e)
            {
                LogToFile.Instance.logALineToFile("Exception during intake component: " + e.Message + ", " + e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ALREADY_ANOTHER_INGREDIENT_IN_PIPE, HARD_ALARM_TYPE.DO, m_componentIntake.ScaleId, "", HARD_ALARM_DESCRIPTION_ENUM.None)); 
            }
            catch (StopProgramLineException sple)
            {
                LogToFile.Instance.logALineToFile(
                    "Execution stopped: " + sple.Message, true);
            }
            catch (RemotePDBServerOfflineException rpe)
            {

                LogToFile.Instance.logALineToFile("Exception during intake component: " + rpe.Message + ", " + rpe.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.REMOTE_PD_OFFLINE, HARD_ALARM_TYPE.DO, m_componentIntake.ScaleId, "", HARD_ALARM_DESCRIPTION_ENUM.None)); 
            }
            catch (DataValidatingException dve)
            {
                LogToFile.Instance.logALineToFile("Exception during intake component: " + dve.Message + ", " + dve.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.OTHER, HARD_ALARM_TYPE.DO, m_componentIntake.ScaleId, dve.ValidationSender, HARD_ALARM_DESCRIPTION_ENUM.None)); 
            }
            catch (NoRemoteScaleException)
            {
                //Used in case of Non configured third party scales
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.NO_LINK_TO_THIRD_PARTY_SCALE, HARD_ALARM_TYPE.DO, m_componentIntake.ScaleId, "", HARD_ALARM_DESCRIPTION_ENUM.InvalidScaleConfiguration));
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("Exception during intake component: " + e.Message + ", " + e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.UNKNOWN, HARD_ALARM_TYPE.DO, m_componentIntake.ScaleId, "", HARD_ALARM_DESCRIPTION_ENUM.None)); 
            }
        }
        /// <summary>
        /// Returns true when the free room, MaxInTank minus ActualContentKg truncated to a whole
        /// number, is less than the requested quantity. Example: MaxInTank 1000 and content 850.7
        /// give 1000 - 850 = 150, so a quantity of 150 passes and 150.5 overflows. The cast drops
        /// the fractional part of the content, so the room can read up to one kilogram larger than
        /// it is.
        /// </summary>
        private bool isComponentOverFlowing(double intakeQuantity, int scaleId)
        {

            Scale tempS = (Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject;
            return tempS.MaxInTank - (int)tempS.ActualContentKg < intakeQuantity;
        }


        #endregion


        /// <summary>
        /// Stop
        /// </summary>
        public void stopExecuting()
        {
            try
            {

                // Creates an executor if a stop arrives before any execute, so the stop call does
                // not hit a null executor.
                m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
                // Cleared before delegating so that an intake call returning after the stop does
                // not report the line done.
                m_shouldBeRunning = false;
                m_componentExec.stopExecuting(); 


            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(
                    "Failed to stop executing" + e.Message + e.StackTrace, false);
              
                // Rethrows after logging so the caller sees the failure; the other control methods
                // below do the same.
                throw;
            }
            
        }

        /// <summary>
        /// Resume
        /// </summary>
        public void resumeExecuting()
        {
            try
            {
                // Reloads the line from the program process named in the persistent state, using
                // the step number as the ProgramLineHT key. This needs
                // m_persistentProgramLineState from an earlier execute or resumeAfterBreakdown;
                // otherwise the resulting null reference is logged and rethrown.
                ProgramProcess currentProgramProcess = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(m_persistentProgramLineState.ProgramProcessNumber).EntityObject;
                m_componentIntake = (ComponentIntake) currentProgramProcess.ProgramLineHT[m_persistentProgramLineState.StepNumber];
                
                m_shouldBeRunning = true;

                // Returns at once. reStartIntake runs on a new thread and reports its own failures
                // as alarms, so they never reach this caller.
                new Thread(new ThreadStart(reStartIntake)).Start();

            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(
                    "Failed to resume executing" + e.Message + e.StackTrace, false);
                
                throw;
            }
        }

        /// <summary>
        /// Reset
        /// </summary>
        public void reset()
        {
            try
            {
                // Like stopExecuting, this clears the flag so that a pending intake does not
                // report done, then lets the executor reset.
                m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
                m_shouldBeRunning = false;
                m_componentExec.reset();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(
                    "Failed to reset executing" + e.Message + e.StackTrace, false);
                
                throw;
            }
        }

        /// <summary>
        /// Restores the persistent state saved before a breakdown so that a later resumeExecuting
        /// finds the right process and step, then lets the executor recover from it.
        /// m_componentIntake is not reloaded here.
        /// </summary>
        public void resumeAfterBreakdown( PersistentProgramLineState oldstate)
        {
            try
            {
                m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
                m_persistentProgramLineState = oldstate; 
                m_componentExec.resumeAfterBreakdown(oldstate);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(
                    "Failed to resume after breakdown" + e.Message + e.StackTrace, false);

                throw;
            }
        }



        


        /// <summary>
        /// Builds an ACTIVE hard alarm stamped with both the wall-clock time and the program-clock
        /// time. String1 and Enum1 carry extra detail, such as the validation sender or the
        /// invalid-scale-configuration marker. No id is set here, unlike createHardAlarmInstance.
        /// </summary>
        private HardAlarm createHardAlarmObject(
            HARD_ALARM_DESCRIPTION hardAlarmDescription,
            HARD_ALARM_TYPE hardAlarmType,
            int scaleId, string string1, HARD_ALARM_DESCRIPTION_ENUM enum1)
        {
            return new HardAlarm()
            {
                ActualTime = DateTime.Now,
                AlarmDescription = hardAlarmDescription,
                AlarmStatus = HARD_ALARM_STATUS.ACTIVE,
                AlarmType = hardAlarmType,
                ProgramTime = ProgramClock.Instance.getTime(),
                ScaleId = scaleId,
                String1 = string1,
                Enum1 = enum1
            };
        }

        /// <summary>
        /// Clears the running flag so the line is not reported done, then passes the alarm to the
        /// executor. The log lines ending in 1 and -1 bracket the call for delta timing, and the -1
        /// line is also written on failure so that each start has a matching end.
        /// </summary>
        public void hardAlarm(HardAlarm hardAlarm)
        {
            try
            {
                LogToFile.Instance.logALineToFile("del;AO_ha;bwComIn;1", false, EXTENDED_LOGGING.DELTA_TIMING);
                m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
                m_shouldBeRunning = false;
                m_componentExec.hardAlarm(hardAlarm);
                LogToFile.Instance.logALineToFile("del;AO_ha;bwComIn;-1", false, EXTENDED_LOGGING.DELTA_TIMING);
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("hardAlarm: " + ex.Message + ex.StackTrace, false);
                LogToFile.Instance.logALineToFile("del;AO_ha;bwComIn;-1", false, EXTENDED_LOGGING.DELTA_TIMING);
                throw;
            }
        }
        /// <summary>
        /// Passes a soft alarm on with the same timing brackets but leaves the running flag alone,
        /// so a soft alarm does not stop the line from being reported done.
        /// </summary>
        public void softAlarm(SoftAlarm softAlarm)
        {
            try
            {
                 LogToFile.Instance.logALineToFile("del;AO_sa;bwComIn;1", false, EXTENDED_LOGGING.DELTA_TIMING);
                m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
                m_componentExec.softAlarm(softAlarm);
                LogToFile.Instance.logALineToFile("del;AO_sa;bwComIn;-1", false, EXTENDED_LOGGING.DELTA_TIMING);
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("SoftAlarm: " + ex.Message + ex.StackTrace, false);
                LogToFile.Instance.logALineToFile("del;AO_sa;bwComIn;-1", false, EXTENDED_LOGGING.DELTA_TIMING);
                throw;
            }
        }
        /// <summary>
        /// Keeps the alarm being reset in m_hardAlarm and forwards it. The running flag is not set
        /// back here; that happens in resumeExecuting.
        /// </summary>
        public void hardAlarmReset(HardAlarm hardAlarm)
        {
                
            try
            {
                 
                LogToFile.Instance.logALineToFile("del;AO_hr;bwComIn;1", false, EXTENDED_LOGGING.DELTA_TIMING);
                m_hardAlarm = hardAlarm;
                m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
                m_componentExec.hardAlarmReset(hardAlarm);
                LogToFile.Instance.logALineToFile("del;AO_hr;bwComIn;-1", false, EXTENDED_LOGGING.DELTA_TIMING);
            }
            catch (Exception ex)
            {

                LogToFile.Instance.logALineToFile("hardAlarmReset: " + ex.Message + ex.StackTrace, false);
                LogToFile.Instance.logALineToFile("del;AO_hr;bwComIn;-1", false, EXTENDED_LOGGING.DELTA_TIMING);
                throw;
            }
        }
        /// <summary>
        /// Forwards a soft-alarm reset with the same timing brackets, logging and rethrowing on
        /// failure.
        /// </summary>
        public void softAlarmReset(SoftAlarm softAlarm)
        {
            try
            {
                LogToFile.Instance.logALineToFile("del;AO_sr;bwComIn;1", false, EXTENDED_LOGGING.DELTA_TIMING); 
                m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
                m_componentExec.softAlarmReset(softAlarm);
                LogToFile.Instance.logALineToFile("del;AO_sr;bwComIn;-1", false, EXTENDED_LOGGING.DELTA_TIMING);
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("softAlarmReset: " + ex.Message + ex.StackTrace, false);
                LogToFile.Instance.logALineToFile("del;AO_sr;bwComIn;-1", false, EXTENDED_LOGGING.DELTA_TIMING);
                    throw;
            }
        }
        #region ISetPointObserver Members

        /// <summary>
        /// Forwards the new set point to the executor. Unlike the alarm methods, it does not create
        /// an executor, so one must exist from an earlier call.
        /// </summary>
        public void setPointChanged(int setPoint)
        {
            m_componentExec.setPointChanged(setPoint);
        }

        #endregion

        #region ISetPointObserver Members

        /// <summary>
        /// Reads the set point from the executor, with the same precondition as setPointChanged.
        /// </summary>
        public int getSetPoint()
        {
            return m_componentExec.getSetPoint();
        }

        #endregion

        /// <summary>
        /// Builds an ACTIVE alarm with a fresh unique id, using m_started and the current time as
        /// its two times and zero for the trailing numeric arguments. The overflow path uses this
        /// method, while the catch blocks use createHardAlarmObject.
        /// </summary>
        private HardAlarm createHardAlarmInstance(HARD_ALARM_TYPE hardAlarmType,
           HARD_ALARM_DESCRIPTION hardAlarmDescription, int scaleId)
        {
            HardAlarm hardAlarm = null;
            hardAlarm = new HardAlarm(
                UniqueIdCreater.Instance.getUniqueId(),
                hardAlarmType, hardAlarmDescription,
                scaleId, HARD_ALARM_STATUS.ACTIVE, m_started, DateTime.Now, 0, 0, 0, 0, 0, 0, 0);
          
            return hardAlarm; 
        }

        /// <summary>
        /// Used only in intake.
        /// Builds a hashtable of batches keyed by the process controller of the component's silo,
        /// each batch holding the component to take in.
        /// </summary>
        /// <param name="componentId"></param>
        /// <returns></returns>
        private Hashtable CreateSynchronizeHT(int componentId)
        {
            Hashtable synchronizeHT = new Hashtable();
            Batch tempBatch = null;
            BatchConsistOf tempBatchConsist = null;


            Component comp = (Component)ComponentHolder.Instance.getComponent(componentId).EntityObject;

            Silo tempSilo = null; 

            // The silo is looked up only when the component has one. A silo id of 0 means no silo,
            // and the table is then returned empty.
            if (comp.FK_Silo_ID != 0)
            {
                tempSilo = (Silo)SiloHolder.Instance.getSilo(comp.FK_Silo_ID).EntityObject;
            }

            if (comp.FK_Silo_ID != 0)
            {
                // Because && binds tighter than ||, the last clause reads as (PcId non-zero and
                // not this machine). A component of any listed type therefore qualifies even when
                // its silo is on this controller or has PcId 0, and that value then becomes the
                // key.
                if (comp.ComponentType == COMPONENT_TYPE.INTAKE
                  || comp.ComponentType == COMPONENT_TYPE.DOSING
                  || comp.ComponentType == COMPONENT_TYPE.BOTH
                  || comp.ComponentType == COMPONENT_TYPE.EXTRAINTAKE1
                  || comp.ComponentType == COMPONENT_TYPE.EXTRADOSING1
                  || comp.ComponentType == COMPONENT_TYPE.EXTRABOTH1
                  /*54057 */ || comp.ComponentType == COMPONENT_TYPE.EXTRAINTAKE2
                  || comp.ComponentType == COMPONENT_TYPE.EXTRADOSING2
                  || comp.ComponentType == COMPONENT_TYPE.EXTRABOTH2
                  /*54057 ends*/ || comp.ComponentType == COMPONENT_TYPE.MANUAL
                  ||
                  tempSilo.PcId != 0 && tempSilo.PcId != ProcessControllerHolder.Instance.ThisMachine.Id)
                {
                    // The table is keyed by the silo's PcId. A component for a controller already
                    // in the table joins that batch; otherwise a new batch is started with this
                    // component.
                    if (synchronizeHT.ContainsKey(tempSilo.PcId))
                    {
                        Console.WriteLine("Component in: " + comp.Id);
                        tempBatch = (Batch)synchronizeHT[tempSilo.PcId];
                        tempBatchConsist = new BatchConsistOf();
                        tempBatchConsist.FK_Component_ID = comp.Id;
                        tempBatch.BatchConsistOfHT.Add(comp.Id, tempBatchConsist);
                    }
                    else
                    {
                        Console.WriteLine("Component in: " + comp.Id);
                        tempBatch = new Batch();
                        tempBatchConsist = new BatchConsistOf();
                        tempBatchConsist.FK_Component_ID = comp.Id;
                        tempBatch.BatchConsistOfHT.Add(comp.Id, tempBatchConsist);
                        synchronizeHT.Add(tempSilo.PcId, tempBatch);
                    }

                }

            }

            // Holds at most one entry, for the single component passed in.
            return synchronizeHT;
        }
    }
}

/*
 * Runs one program line that sets the feeding valve status across an inclusive range of pens.
 * execute stores the line and its start time, picks per-pen logging from the scale's LogLinePer
 * setting, saves persistent state, and then walks the pens. A pen is changed only if its valve is
 * not OPENING and it holds animals; the change goes through a cloned pen written back via
 * PenHolder. When the loop finishes, the interpreter is told the line is done; an exception raises
 * a hard alarm instead. execute or resumeAfterBreakdown must set m_setValveStatus before
 * resumeExecuting or any helper reads it.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
	public class SetValveStatus_BW : ProgramLine_BW, IAlarmObserver,ISetPointObserver
	{
        /// <summary>
        /// One shared instance, created lazily by Instance; the private constructor keeps other
        /// code from creating more.
        /// </summary>
        private static SetValveStatus_BW instance;
        /// <summary>
        /// The line being run, cast from the ProgramLine given to execute or looked up again after
        /// a breakdown; it supplies the pen range, scale id, process number and step number to
        /// every helper.
        /// </summary>
        private SetValveStatus m_setValveStatus;
        /// <summary>
        /// True when the scale logs per pen, so each changed pen writes its own VALVE_STATUS_LINE
        /// event.
        /// </summary>
        private bool m_logPerPen = false;
        /// <summary>
        /// Start time of the current run, sent to the GUI in the operation message.
        /// </summary>
        private DateTime m_started;

		private SetValveStatus_BW() {}

        public static SetValveStatus_BW Instance
        {
            get
            {
                if (instance == null)
                    instance = new SetValveStatus_BW();

                return instance;
            }
        }

        /// <summary>
        /// Visits FromPenNo to ToPenNo inclusive; for example 3 to 5 visits pens 3, 4 and 5. If
        /// FromPenNo is above ToPenNo, no pen is visited but programLineDone is still called.
        /// </summary>
        private void setValveStatus()
        {
            int count = m_setValveStatus.FromPenNo;
			FEEDINGVALVE_STATUS oldValveStatus;
			Pen pen = null;
            
            try
            {
                // The GUI gets one message with the target status before any pen is touched.
                informgui(m_setValveStatus.ValveStatus);

                for (; count <= m_setValveStatus.ToPenNo; count++)
                {
                    pen = (Pen)PenHolder.Instance.getPen(count).EntityObject;
				    if (pen != null)
				    {
					    // Pens with a valve that is OPENING are skipped, and so are empty pens: 0
					    // sows and 2 pigs gives 2 and is changed, while 0 and 0 is skipped.
					    if (pen.ValveStatus != FEEDINGVALVE_STATUS.OPENING && ((pen.NoOfSows + pen.NoOfPigs) > 0) )
					    {
						    // The old status is kept before the update so the log event can hold
						    // both old and new values.
						    oldValveStatus = pen.ValveStatus;
						    setValveStatus(pen, m_setValveStatus.ValveStatus);
                         
                            if (m_logPerPen)
                            {
                                logEvent(LOGEVENT_ENTRY_TYPE.VALVE_STATUS_LINE, pen.Id, oldValveStatus, m_setValveStatus.ValveStatus);
                            }
					    }
				    }
				    else
				    {
                        // A pen number with no pen entity is only written to the file log, and the
                        // loop moves on to the next number.
                        LogToFile.Instance.logALineToFile("SetValveStatus,setValveStatus : PenNo " + count, true);
				    }
                }

                // Reached only when the whole range finished without an exception escaping the
                // loop.
                ProgramInterpreter.Instance.programLineDone();
            }
            catch (Exception e)
            {
                // An exception here stops the loop, so the remaining pens are left unchanged,
                // raises an OPERATION_STOPPED hard alarm and skips programLineDone.
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.SCALE_DISABLED, HARD_ALARM_TYPE.OPERATION_STOPPED, m_setValveStatus.ScaleId));

                LogToFile.Instance.logALineToFile("SetValveStatus,setValveStatus Exception : " + e.Message + e.StackTrace, true);
            }
        }

		/// <summary>
		/// Leaves the pen alone when it already has the target status. Otherwise it sets the status
		/// on a clone and hands that to updatePenWithOutLog. A false result becomes an exception
		/// that is caught here, logged and alarmed, so it never reaches the range loop and the
		/// following pens are still processed.
		/// </summary>
		private void setValveStatus(Pen pen, FEEDINGVALVE_STATUS valveStatus)
		{
			

            try
            {
                if (pen.ValveStatus != valveStatus)
                {
                    Pen newPen = pen.clone();
                    newPen.ValveStatus = valveStatus;

                    if (!PenHolder.Instance.updatePenWithOutLog(newPen))
                        throw new Exception("Failed to update Pen: " + pen.Id);
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("CheckDistribution_BW,setValveStatus(Pen pen) : " + e.Message, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.SCALE_DISABLED, HARD_ALARM_TYPE.OPERATION_STOPPED, m_setValveStatus.ScaleId));
            }
		}

        #region implemented abstract members of ProgramLine_BW

        public void execute(ProgramLine programLine)
        {
            // The cast requires the line passed in to be a SetValveStatus.
            m_setValveStatus = (SetValveStatus)programLine;
            m_started = DateTime.Now;

            Scale scale = (Scale)ScaleHolder.Instance.getScale(m_setValveStatus.ScaleId).EntityObject;

            if (scale.LogLinePer == (int)SCALE_LOG_LINE_PER.PEN)
            {
                m_logPerPen = true;
            }
            else
            {
                m_logPerPen = false;
            }

            // State is saved before any valve changes, so resumeAfterBreakdown can find this line
            // again by process number and step number.
            ProgramInterpreter.Instance.saveProgramState(createPersistentProgramLineState());

            setValveStatus();
        }

        public void stopExecuting()
        {
        
        }

        /// <summary>
        /// Recomputes the logging flag the same way execute does, then runs the whole range again.
        /// Pens already at the target status are passed over by the equality check in the per-pen
        /// method.
        /// </summary>
        public void resumeExecuting()
        {
            Scale scale = (Scale)ScaleHolder.Instance.getScale(m_setValveStatus.ScaleId).EntityObject;

            if (scale.LogLinePer == (int)SCALE_LOG_LINE_PER.PEN) 
            {
                m_logPerPen = true;
            }
            else
            {
                m_logPerPen = false;
            }

            setValveStatus();
        }

        public void reset()
        {
        
        }

        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
            // Restores only the line, taken from ProgramLineHT by step number, and the start time.
            // It runs no pens, and m_logPerPen keeps whatever value it had before.
            ProgramProcess process = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(oldstate.ProgramProcessNumber).EntityObject;
			m_setValveStatus = (SetValveStatus)process.ProgramLineHT[oldstate.StepNumber];
			m_started = DateTime.Now;

        }

        #endregion

        #region implemented abstract members of IAlarmObserver
        public void hardAlarm(HardAlarm hardAlarm)
        {
            //Nothing to do
        }

        public void hardAlarmReset(HardAlarm hardAlarm)
        {
            //Nothing to do
        }

        public void softAlarm(SoftAlarm softAlarm)
        {
            //Nothing to do
        }

        public void softAlarmReset(SoftAlarm softAlarm)
        {
            //Nothing to do
        }

        #endregion

        #region implemented abstract members of ISetPointObserver
        public void setPointChanged(int setPoint) 
        {
            //Nothing to do
        }

        /// <summary>
        /// Always returns 0.
        /// </summary>
        public int getSetPoint()
        {
            //Nothing to do
            return 0;
        }
        #endregion

        /// <summary>
        /// Builds the status message from the current line and the start time, and adds the pen
        /// range and the target status before sending it to the client agent.
        /// </summary>
        private void informgui(FEEDINGVALVE_STATUS valveStatus)
        {
            OperationMessage operationMessage = null;
				
            operationMessage = new OperationMessage(
                            m_started,
                            ProgramLineType.SET_VALVE_STATUS,
                            PROGRAMLINE_STATUS_MESSAGE.VALVE_STATUS_SETTING,
                            m_setValveStatus.FK_ProgramProcess_Number,
                            m_setValveStatus.StepNumber, 
                            m_setValveStatus.ScaleId,
                            (AgitatorSpeed)m_setValveStatus.AnalogAgitatorSpeed,
                            0, 0, 0);

            operationMessage.FromPen = m_setValveStatus.FromPenNo;
            operationMessage.ToPen = m_setValveStatus.ToPenNo;
            operationMessage.FeedingValveStatus = valveStatus;

            ClientServiceAgent.Instance.programLineStatus(operationMessage);
        }

        /// <summary>
        /// Writes one RECIPE_LINES event. Int1 holds the pen number, and Int2 and Int3 hold the old
        /// and new statuses as ints. The scale weight is read at the moment of logging.
        /// </summary>
        private void logEvent(LOGEVENT_ENTRY_TYPE message, int penNo, FEEDINGVALVE_STATUS oldValveStatus, FEEDINGVALVE_STATUS newValveStatus)
        {
            LogEvent logEvent = new LogEvent();
            logEvent.DatoTid = DateTime.Now;
            logEvent.LogGroup = LOGEVENT_LOG_GROUP.RECIPE_LINES;
            logEvent.ProgramProcessNo = (m_setValveStatus.FK_ProgramProcess_Number);

            Scale scale = (Scale)ScaleHolder.Instance.getScale(m_setValveStatus.ScaleId).EntityObject;

            logEvent.ScaleActualWeight = (scale.ActualContentKg);
            logEvent.ScaleNo = m_setValveStatus.ScaleId;
            logEvent.StepNo = (m_setValveStatus.StepNumber);
            logEvent.Int1 = penNo;
            logEvent.Int2 = (int)oldValveStatus;
            logEvent.Int3 = (int)newValveStatus;
            logEvent.LogEntryType = message; 

            LogEventHolder.Instance.insertLogEventDB(logEvent);
        }

        /// <summary>
        /// Builds an ACTIVE soft alarm tagged with SET_VALVE_STATUS, the current process and step,
        /// and the pen number in Int1.
        /// </summary>
        private SoftAlarm createSoftAlarmObject(SOFT_ALARM_CODE softAlarmCode, int penNo)
        {
            SoftAlarm softAlarm = new SoftAlarm();

            softAlarm.AlarmCode = softAlarmCode;
            softAlarm.AlarmProgramTime = ProgramClock.Instance.getTime();
            softAlarm.AlarmStatus = SOFT_ALARM_STATUS.ACTIVE;
            softAlarm.AlarmTime = DateTime.Now;
            softAlarm.ProgramLineType = ProgramLineType.SET_VALVE_STATUS;
            softAlarm.ProgramProcessNo = m_setValveStatus.FK_ProgramProcess_Number;
            softAlarm.ScaleId = m_setValveStatus.Id;
            softAlarm.StepNo = m_setValveStatus.StepNumber;
            softAlarm.Int1 = penNo;

            return softAlarm;
        }

        /// <summary>
        /// Builds an ACTIVE hard alarm stamped with both wall-clock time and program clock time for
        /// the given scale.
        /// </summary>
        private HardAlarm createHardAlarmObject(HARD_ALARM_DESCRIPTION hardAlarmDescription, HARD_ALARM_TYPE hardAlarmType, int scaleId)
        {
            HardAlarm hardAlarm = new HardAlarm();

            hardAlarm.ActualTime = DateTime.Now;
            hardAlarm.AlarmDescription = hardAlarmDescription;
            hardAlarm.AlarmStatus = HARD_ALARM_STATUS.ACTIVE;
            hardAlarm.AlarmType = hardAlarmType;
            hardAlarm.ProgramTime = ProgramClock.Instance.getTime();
            hardAlarm.ScaleId = scaleId;

            return hardAlarm;
        }

        /// <summary>
        /// Packs the process number, step number and scale id that resumeAfterBreakdown later uses
        /// to look this line up again.
        /// </summary>
        private PersistentProgramLineState createPersistentProgramLineState()
        {
            //One Scale circuit at a time in this program line.
            return new PersistentProgramLineState(PERSISTENT_PROGRAMLINE_TUPLE_STATE.CIRCUIT_STATE, ProgramLineType.CHECK_DISTRIBUTION, 0, m_setValveStatus.FK_ProgramProcess_Number, m_setValveStatus.StepNumber, m_setValveStatus.ScaleId);
        }
    }
}

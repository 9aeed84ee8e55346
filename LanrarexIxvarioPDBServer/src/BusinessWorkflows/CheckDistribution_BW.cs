/*
 * Runs a distribution check over a range of pens and reports each occupied pen whose percentage of
 * its maximum daily quantity is below a configured minimum. execute stores the program line and
 * start time, saves a persistent state, then calls checkDistribution. checkDistribution informs
 * the GUI, walks the pens, and either hands a low pen to reportError or, in ErrorListMonitor mode,
 * sets a passing pen's valve status. A single shared instance keeps the current program line
 * between execute, resumeExecuting and resumeAfterBreakdown.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
	public class CheckDistribution_BW:ProgramLine_BW, IAlarmObserver, ISetPointObserver
	{
		/// <summary>
		/// Created on first access to Instance and then reused for every program line.
		/// </summary>
		private static CheckDistribution_BW instance;
		/// <summary>
		/// Set by execute or resumeAfterBreakdown; informgui, the pen loop and every alarm and log
		/// builder read it, so it must be set before checkDistribution runs.
		/// </summary>
		private CheckDistribution m_checkDistribution;
		/// <summary>
		/// Sent to the GUI as the start time; execute and resumeAfterBreakdown reset it,
		/// resumeExecuting keeps it.
		/// </summary>
		private DateTime m_started;

		private CheckDistribution_BW()
		{
		}
		#region init methods
		public static CheckDistribution_BW Instance
		{
			get
			{
				if (instance == null)
					instance = new CheckDistribution_BW();
				return instance;
			}
		}
		#endregion

		#region business methods
		private void checkDistribution()
		{
			Pen pen=null;
			try
			{
				informgui();
				// Both ends are inclusive: FromPen 3 and ToPen 5 check pens 3, 4 and 5. If FromPen
				// is greater than ToPen, no pen is checked, but programLineDone is still called.
				for(int i=m_checkDistribution.FromPen; i <= m_checkDistribution.ToPen; i++)
				{
					pen = (Pen)PenHolder.Instance.getPen(i).EntityObject;
					if (pen != null)
					{
						// Pens already in CheckDistribution valve status, and pens with no pigs
						// and no sows, are skipped.
						if (pen.ValveStatus != FEEDINGVALVE_STATUS.CheckDistribution && pen.NoOfPigs+pen.NoOfSows > 0)
						{
							// With a minimum of 80, a pen at 75 is reported, while a pen at
							// exactly 80 is not below the minimum and takes the else branch.
							if (pen.PercentOfMaxDailyQuantity < m_checkDistribution.MinimumPercentOfDailyQuantity)
							{
								reportError(pen);
							}
							else
							{
								// In this mode a passing pen gets CloseFullFromUserCall, whereas
								// reportError gives a failing pen CaliDividingCup.
								if(m_checkDistribution.ErrorReportType ==  CHECK_DISTRIBUTION_ERROR_SHOWN_AT.ErrorListMonitor)
								{
									setValveStatus (pen, FEEDINGVALVE_STATUS.CloseFullFromUserCall);
								}
							}
						}
					}
					else
					{
						LogToFile.Instance.logALineToFile("CheckDistribution,checkDistribution : Pen " + i + " = null", true);
					}
				 }
				// Reached only when the whole loop finishes without an exception.
				ProgramInterpreter.Instance.programLineDone();
			}
			catch(Exception exp)
			{
				AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ProgramLineError, HARD_ALARM_TYPE.Error, m_checkDistribution.ScaleId));
				LogToFile.Instance.logALineToFile("CheckDistribution_BW,checkDistribution() : " + exp.Message, true);
			}

		}

		/// <summary>
		/// Changes a clone of the pen and hands it to PenHolder. Nothing is written if the status
		/// already matches. A failed update is caught here and raised as a hard alarm, so the
		/// caller's pen loop continues.
		/// </summary>
		private void setValveStatus(Pen pen, FEEDINGVALVE_STATUS valveStatus)
		{
			try
			{
				if(pen.ValveStatus != valveStatus)
				{
					Pen newPen = pen.clone() ;
					newPen.ValveStatus = valveStatus;

					if(	PenHolder.Instance.updatePenWithOutLog(newPen) == false)
						throw new Exception("Failed to update Pen: " + pen.Id);
				}
			}
			catch(Exception exp)
			{
				AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ProgramLineError, HARD_ALARM_TYPE.Error, m_checkDistribution.ScaleId));
				LogToFile.Instance.logALineToFile("CheckDistribution_BW,setValveStatus(Pen pen) : " + exp.Message, true);
			}
		}

		/// <summary>
		/// The report depends on ErrorReportType: a valve status change, a soft alarm, or an event
		/// log entry. Any other value reports nothing.
		/// </summary>
		private void reportError(Pen pen)
		{
			switch (m_checkDistribution.ErrorReportType)
			{
				case CHECK_DISTRIBUTION_ERROR_SHOWN_AT.ErrorListMonitor:
					setValveStatus (pen, FEEDINGVALVE_STATUS.CaliDividingCup);
					break;
				case CHECK_DISTRIBUTION_ERROR_SHOWN_AT.FeedingPen:
					AlarmController.Instance.systemSoftAlarm(createSoftAlarmObject(SOFT_ALARM_CODE.CHECKDISTRIBUTION, pen));
					break;
				case CHECK_DISTRIBUTION_ERROR_SHOWN_AT.EventLog:
					logEvent(LOGEVENT_ENTRY_TYPE.FeedingDistribution, pen);
					break;
				default:
					break;
			}


		}

		/// <summary>
		/// Int1 holds the pen id and Int2 the percentage cast to int, so a fractional 74.9 is
		/// stored as 74. It also reads the scale's current content.
		/// </summary>
		private void logEvent(LOGEVENT_ENTRY_TYPE message, Pen pen)
		{
			LogEvent le = new LogEvent();
			le.DatoTid = DateTime.Now;
			le.LogGroup = LOGEVENT_LOG_GROUP.Scale;
			le.ProgramProcessNo = m_checkDistribution.FK_ProgramProcess_Number;
			le.ScaleActualWeight = ((Scale)ScaleHolder.Instance.getScale(m_checkDistribution.ScaleId).EntityObject).ActualContentKg;
			le.ScaleNo = m_checkDistribution.ScaleId;
			le.StepNo = m_checkDistribution.StepNumber;
			le.Int1 = pen.Id;
			le.Int2 = (int)pen.PercentOfMaxDailyQuantity;
			le.LogEntryType = message;

			LogEventHolder.Instance.insertLogEventDB(le);
		}

		private SoftAlarm createSoftAlarmObject(SOFT_ALARM_CODE softAlarmCode, Pen pen)
		{
			SoftAlarm sa = new SoftAlarm();
			sa.AlarmCode = softAlarmCode;
			sa.AlarmTime = DateTime.Now;
			sa.AlarmProgramTime = ProgramClock.Instance.getTime();
			sa.AlarmStatus = SOFT_ALARM_STATUS.Unserved;
			sa.AlarmTime = System.DateTime.Now;
			// Tagged ChangCon, the same type used for the persistent state.
			sa.ProgramLineType = ProgramLineType.ChangCon;
			sa.ProgramProcessNo = m_checkDistribution.FK_ProgramProcess_Number;
			sa.ScaleId = m_checkDistribution.ScaleId ;
			sa.StepNo = m_checkDistribution.StepNumber;
			sa.Int1 = pen.Id;
			sa.Int2 = (int)pen.PercentOfMaxDailyQuantity;

			return sa;
		}

		private HardAlarm createHardAlarmObject(HARD_ALARM_DESCRIPTION hardAlarmDescription, HARD_ALARM_TYPE hardAlarmType, int scaleId)
		{
			HardAlarm ha = new HardAlarm();
			ha.ActualTime = DateTime.Now;
			ha.ProgramTime = ProgramClock.Instance.getTime();
			ha.AlarmDescription = hardAlarmDescription;
			ha.AlarmStatus = HARD_ALARM_STATUS.Unserved;
			ha.AlarmType = hardAlarmType;
			ha.ProgramTime = ProgramClock.Instance.getTime();
			ha.ScaleId = scaleId;

			return ha;
		}

		private void informgui()
		{
			//Fortæl guien hvad der aktuelt sker.
			OperationMessage om = null;
			om = new OperationMessage(m_started, ProgramLineType.CheckDistribution, PROGRAMLINE_STATUS_MESSAGE.CALIBRATE_DOSING_UNIT,
				this.m_checkDistribution.FK_ProgramProcess_Number, this.m_checkDistribution.StepNumber, this.m_checkDistribution.ScaleId, (AgitatorSpeed)this.m_checkDistribution.AnalogAgitatorSpeed, 0, 0, 0);
			om.FromPen = m_checkDistribution.FromPen;
			om.ToPen = m_checkDistribution.ToPen;

			ClientServiceAgent.Instance.programLineStatus(om);
		}

		private PersistentProgramLineState createPersistentProgramLineState()
		{
			// resumeAfterBreakdown uses the process number and step number stored here to find
			// this program line again.
			return new PersistentProgramLineState(PERSISTENT_PROGRAMLINE_TUPLE_STATE.OnLine, ProgramLineType.ChangCon, 0, this.m_checkDistribution.FK_ProgramProcess_Number, this.m_checkDistribution.StepNumber, this.m_checkDistribution.ScaleId);
		}

		#endregion

		#region implementation of ProgramLine_BW
		public void execute(ProgramLine programLine)
		{

			try
			{
				m_checkDistribution = (CheckDistribution) programLine;
				m_started = DateTime.Now;
				ProgramInterpreter.Instance.saveProgramState(createPersistentProgramLineState());

				checkDistribution();
			}

			catch(Exception exp)
			{
				LogToFile.Instance.logALineToFile("Failed to execute" + exp.Message + exp.StackTrace, false);
			}
		}

		public void stopExecuting()
		{
			//no stop Exec..
		}


		/// <summary>
		/// Reruns the whole pen range with the stored program line.
		/// </summary>
		public void resumeExecuting()
		{
			try
			{
				this.checkDistribution();
			}
			catch (Exception exp)
			{
				LogToFile.Instance.logALineToFile("Failed to resume executing" + exp.Message + exp.StackTrace, false);
			}
		}

		public void reset()
		{
			//no Reset..
		}

		public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
		{
			try
			{
				ProgramProcess p = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(oldstate.ProgramProcessNumber).EntityObject;
				// The program process's line table is looked up by step number. If the entry is
				// not a CheckDistribution, the cast throws and the failure is only logged.
				this.m_checkDistribution = (CheckDistribution)p.ProgramLineHT[oldstate.StepNumber];
				this.m_started = DateTime.Now;
			}
			catch (Exception exp)
			{
				LogToFile.Instance.logALineToFile("Failed to resume after breakdown" + exp.Message + exp.StackTrace, false);
			}
		}
		#endregion

		#region implementation of IAlarmObserver
		public void hardAlarm(HardAlarm hardAlarm)
		{
			//nothing
		}

		public void softAlarm(SoftAlarm softAlarm)
		{
			//Nothing
		}

		public void hardAlarmReset(HardAlarm hardAlarm)
		{
			//nothing
		}

		public void softAlarmReset(SoftAlarm softAlarm)
		{
			//Nothing
		}
		#endregion

		#region implementation of ISetPointObserver
		public void setPointChanged (int setPoint)
		{ }

		public int getSetPoint()
		{
			// Always 0, and setPointChanged ignores its argument.
			return 0;
		}
		#endregion
	}
}

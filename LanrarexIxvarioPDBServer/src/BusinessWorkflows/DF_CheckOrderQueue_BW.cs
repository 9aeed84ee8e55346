/*
 * Runs one program-line step that checks the dryfeed order queue and sends the program interpreter
 * to one of two program lines, depending on whether an order with the configured status is found.
 * The step is one shared instance, so the current program line and the persistent state are held
 * in fields that every caller of Instance shares. execute saves a new persistent state and then
 * runs the check. resumeExecuting and resumeAfterBreakdown look the program line up again from the
 * process and step numbers in that state, so they need it to be set first. The alarm and set-point
 * observer members do nothing.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
	public class DF_CheckOrderQueue_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
	{		
		/// <summary>
		/// Created lazily by Instance and then reused, so every program line of this type runs
		/// through the same fields.
		/// </summary>
		private static DF_CheckOrderQueue_BW instance = null;	
		private static object instanceLock = new object();
		private DF_CheckOrderQueue m_df_checkOrderQueue;				
		private PersistentProgramLineState m_persistentState = null;
		private DateTime m_started;
		
		private PersistentProgramLineState PersistentProgramLineStateObject
		{
			get {return this.m_persistentState;}
			set {this.m_persistentState = value;}
		}
				
		/// <summary>
		/// Reads through m_persistentState, so it throws NullReferenceException until execute or
		/// resumeAfterBreakdown has assigned a state.
		/// </summary>
		private int PersistentProgramProcessNumber
		{
			get {return this.m_persistentState.ProgramProcessNumber;}
			set {this.m_persistentState.ProgramProcessNumber = value;}
		}
		
		private int PersistentStepNumber
		{
			get {return this.m_persistentState.StepNumber;}
			set {this.m_persistentState.StepNumber = value;}
		}
		
		private PERSISTENT_PROGRAMLINE_TUPLE_STATE PersistentTupleState
		{
			get {return this.m_persistentState.TupleState;}
			set {this.m_persistentState.TupleState = value;}
		}
		
		/// <summary>
		/// Unlike PersistentProgramLineStateObject, assigning through this setter also writes the
		/// new state to PersistentProgramLineStateHolder.
		/// </summary>
		private PersistentProgramLineState PersistentProgramLineStateObject_update
		{
			get {return this.m_persistentState;}
			set 
			{
				this.m_persistentState = value;
				PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(this.m_persistentState);			
			}
		}

		/// <summary>
		/// Private, so the only way to get an object is Instance.
		/// </summary>
		private DF_CheckOrderQueue_BW()
		{
		}

		public static DF_CheckOrderQueue_BW Instance 
		{ 
			get 
			{
				// The lock makes sure that two threads asking at the same time get one instance.
				lock (instanceLock) 
				{
					if (instance == null) 
					{
						instance = new DF_CheckOrderQueue_BW();
					}					 
				}					
				return instance;
			}			
		}

		public void execute(ProgramLine programLine)
		{
			try
			{
				// A line of another type throws InvalidCastException here, which the catch below
				// turns into a log entry and a hard alarm.
				this.m_df_checkOrderQueue = (DF_CheckOrderQueue) programLine;				
				// Must come before checkOrderQueue, because goTo there takes the process number
				// from the persistent state set here.
				this.initPersistentState();
				this.checkOrderQueue();				
			}
			catch (Exception e)
			{
				LogToFile.Instance.logALineToFile("Error during executing of programline DF_CheckOrderQueue_BW: "+e.Message+e.StackTrace, true);
				AlarmController.Instance.systemHardAlarm(
					this.createHardAlarmInstance(
						HARD_ALARM_DESCRIPTION.SET_ALARM_DF_CHECKORDERQUEUE_BW_EXCEPTION, 
						HARD_ALARM_TYPE.ALARM_TYPE_NOT_SPECIFIED,
						0,
						0,
						0,
						""));
			}
		}        

		public void stopExecuting()
		{
		}
        
		public void resumeExecuting()
		{
			try
			{
				// Uses the persistent state kept from an earlier execute or resumeAfterBreakdown
				// and does not create a new one.
				ProgramProcess programProcess = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(this.PersistentProgramProcessNumber).EntityObject;
				this.m_df_checkOrderQueue =	(DF_CheckOrderQueue) programProcess.ProgramLineHT[this.PersistentStepNumber];
				this.m_started = DateTime.Now;
				this.checkOrderQueue();
			}	
			catch(Exception e)
			{
				LogToFile.Instance.logALineToFile("Error during executing of programline DF_CheckOrderQueue_BW: "+e.Message+e.StackTrace, true);
				AlarmController.Instance.systemHardAlarm(
					this.createHardAlarmInstance(
						HARD_ALARM_DESCRIPTION.SET_ALARM_DF_CHECKORDERQUEUE_BW_EXCEPTION,
						HARD_ALARM_TYPE.ALARM_TYPE_NOT_SPECIFIED,
						0,
						0,
						0,
						""));
			}
		}
        
		public void reset()
		{
		}        

		/// <summary>
		/// Only restores the state and finds the program line again; it does not run the check. It
		/// has no try block, so a failed lookup or cast reaches the caller.
		/// </summary>
		public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
		{
			this.PersistentProgramLineStateObject = oldstate;
			ProgramProcess programProcess = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(this.PersistentProgramProcessNumber).EntityObject;
			this.m_df_checkOrderQueue =	(DF_CheckOrderQueue) programProcess.ProgramLineHT[this.PersistentStepNumber];
		}
        
		private void checkOrderQueue()
		{
			bool order = false;

			this.informgui(PROGRAMLINE_STATUS_MESSAGE.STATUS_DF_CHECKORDERQUEUE_STARTED);

			// The target is SCALE when ScaleId is above zero and VALVE otherwise; for example,
			// ScaleId 3 gives SCALE and ScaleId 0 gives VALVE.
			Result result = LogOrderHolder.Instance.getDryfeedOrdersForExecution(
				this.m_df_checkOrderQueue.CheckOrderFor, 
				this.m_df_checkOrderQueue.DeliveryPlantId ,
				this.m_df_checkOrderQueue.ScaleId > 0 ? DF_ORDER_FOR.SCALE : DF_ORDER_FOR.VALVE ,
				this.m_df_checkOrderQueue.CheckFrom,
				this.m_df_checkOrderQueue.CheckTo);

			if(result.Succeed)
			{
				ArrayList logDryfeedOrders = (ArrayList)result.EntityObject;
				// Stops at the first order whose status matches CheckForOrderStatus, with
				// TERMINATED, COMPLETED and ERROR each matched only to itself. An empty list, or
				// any other CheckForOrderStatus value, leaves order false and takes the no-order
				// branch.
				foreach(LogOrder logDryfeedOrder in logDryfeedOrders)
				{
					if((m_df_checkOrderQueue.CheckForOrderStatus == DF_ORDER_FOR.CHECK_FOR_ORDER_STATUS_TERMINATED)  && (logDryfeedOrder.Status == LOG_ORDER_STATUS.STATUS_TERMINATED))
					{
						order = true;
						break;
					}
					if((m_df_checkOrderQueue.CheckForOrderStatus == DF_ORDER_FOR.CHECK_FOR_ORDER_STATUS_COMPLETED) && (logDryfeedOrder.Status == LOG_ORDER_STATUS.STATUS_COMPLETED))
					{
						order = true;
						break;
					}
					if((m_df_checkOrderQueue.CheckForOrderStatus == DF_ORDER_FOR.CHECK_FOR_ORDER_STATUS_ERROR) && (logDryfeedOrder.Status == LOG_ORDER_STATUS.STATUS_ERROR))
					{
						order = true;
						break;
					}
				}
				if(order)
				{				
					// The target step is logged before the jump and ends up in the event's Int1.
					this.logEvent(LOGEVENT_ENTRY_TYPE.ORDER_EXISTS_IN_QUEUE, this.m_df_checkOrderQueue.GotoProgramlineForOrder);
					ProgramInterpreter.Instance.goTo(this.PersistentProgramProcessNumber, this.m_df_checkOrderQueue.GotoProgramlineForOrder);
				}
				else // no order
				{
					this.logEvent(LOGEVENT_ENTRY_TYPE.ORDER_DOES_NOT_EXISTS_IN_QUEUE, this.m_df_checkOrderQueue.GotoProgramlineForNoOrder);
					ProgramInterpreter.Instance.goTo(this.PersistentProgramProcessNumber, this.m_df_checkOrderQueue.GotoProgramlineForNoOrder);
				}				
			}
			else
			{
				// A failed queue lookup raises an alarm but calls no goTo, so neither branch line
				// is chosen.
				AlarmController.Instance.systemHardAlarm(
					this.createHardAlarmInstance(
					HARD_ALARM_DESCRIPTION.SET_ALARM_DF_CHECKORDERQUEUE_BW_EXCEPTION,
					HARD_ALARM_TYPE.ALARM_TYPE_NOT_SPECIFIED,
					0,
					0,
					0,
					""));
			}
		}
		/// <summary>
		/// Builds an ACTIVE alarm stamped with both wall-clock time and program-clock time; ScaleId
		/// is always 0 whatever the line's scale.
		/// </summary>
		private HardAlarm createHardAlarmInstance(HARD_ALARM_DESCRIPTION hardAlarmDescription, HARD_ALARM_TYPE hardAlarmType, int int1, int int2, int int3, string string1)
		{
			HardAlarm hardAlarm = new HardAlarm();
			hardAlarm.ActualTime       = DateTime.Now;
			hardAlarm.AlarmDescription = hardAlarmDescription;
			hardAlarm.AlarmStatus      = HARD_ALARM_STATUS.ACTIVE;
			hardAlarm.AlarmType        = hardAlarmType;
			hardAlarm.ProgramTime      = ProgramClock.Instance.getTime();
			hardAlarm.ScaleId          = 0;
			hardAlarm.Int1             = int1;
			hardAlarm.Int2             = int2;
			hardAlarm.Int3             = int3;
			hardAlarm.String1          = string1;
			return hardAlarm;
		}

		/// <summary>
		/// StepNo is this line's own step, while the stepNumber argument, the jump target, goes
		/// into Int1.
		/// </summary>
		private void logEvent(LOGEVENT_ENTRY_TYPE entryType, int stepNumber)
		{
			LogEvent logEvent = new LogEvent();
			logEvent.DatoTid        = System.DateTime.Now;            
			logEvent.LogGroup       = LOGEVENT_LOG_GROUP.BATCH_OPERATION;
			logEvent.ProgramProcessNo = this.m_df_checkOrderQueue.FK_ProgramProcess_Number;
			logEvent.StepNo          = this.m_df_checkOrderQueue.StepNumber;   
			logEvent.Int1            = stepNumber;
			logEvent.LogEntryType   = entryType;
			LogEventHolder.Instance.insertLogEventDB(logEvent); 
		}
		/// <summary>
		/// Sends the line's process number, step number and scale id with the given status; the
		/// four trailing numeric fields are always 0.
		/// </summary>
		private void informgui(PROGRAMLINE_STATUS_MESSAGE message)
		{
			OperationMessage statusMessage = null;
			statusMessage = new OperationMessage (DateTime.Now ,
				ProgramLineType.PRL_TYPE_DF_CHECKORDERQUEUE,   
				message ,
				this.m_df_checkOrderQueue.FK_ProgramProcess_Number ,
				this.m_df_checkOrderQueue.StepNumber ,
				this.m_df_checkOrderQueue.ScaleId ,
				0 ,
				0 ,
				0 ,
				0 );
			ClientServiceAgent.Instance.programLineStatus(statusMessage);
		}

		/// <summary>
		/// Replaces any earlier state with a new one marked STARTED for this line's process and
		/// step. It is passed both to the holder and to the interpreter's saveProgramState.
		/// </summary>
		private void initPersistentState()
		{
			this.PersistentProgramLineStateObject = new PersistentProgramLineState();
			this.PersistentTupleState = PERSISTENT_PROGRAMLINE_TUPLE_STATE.STARTED;
			this.PersistentProgramProcessNumber = this.m_df_checkOrderQueue.FK_ProgramProcess_Number;
			this.PersistentStepNumber = this.m_df_checkOrderQueue.StepNumber;
			this.m_started = DateTime.Now;
			PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(this.PersistentProgramLineStateObject);			
			ProgramInterpreter.Instance.saveProgramState(this.PersistentProgramLineStateObject);
		}
		#region IAlarmObserver implementation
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
		#endregion

		#region ISetPointObserver implementation
		public void setPointChanged(int setPoint)
		{
		}

		/// <summary>
		/// Always returns 0; this step has no set point.
		/// </summary>
		public int getSetPoint()
		{
			return 0;
		}
		#endregion
	}
}

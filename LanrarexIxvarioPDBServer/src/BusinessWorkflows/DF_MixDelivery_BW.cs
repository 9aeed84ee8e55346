/*
 * Plans and runs the dry-feed mix delivery step of a program from one shared workflow object.
 * execute creates and saves a fresh persistent state, then asks getDeliveryReceiverOrder for the
 * pending log orders, numbered in delivery order. It waits until allocAllNeededEquipment succeeds,
 * builds the command chain, starts its first command and finishes with programLineDone.
 * resumeAfterBreakdown reloads a saved state and program line, and resumeExecuting then continues
 * from the saved DF_MIX_DELIVERY_STATE. Another thread can call stopExecuting to clear
 * m_shouldBeRunning; every wait loop and IO call checks this flag and throws
 * StopProgramLineException, which ends the run quietly.
 */
using System;
using System.Collections;
using System.Threading;
using System.Data.OleDb;
using System.Collections.Generic;

using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
	public partial class DF_MixDelivery_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
	{
		//Constanster:
		private const int DELIVERY_PLANT_ONE = 1; //The Plant id for deliveryplant no 1
		private const int DELIVERY_PLANT_TWO = 2; //The Plant id for deliveryplant no 2

		//structures from the plc:
		private const int SENSOR_EMPTY_AT_LOGICSTATE	= 1;	
		private const int FULL_SENSOR_FULL_AT_LOGICSTATE = 1;

		private const int ACTIVATE = 1;
		private const int DEACTIVATE = 0;

		/// <summary>
		/// Program line being executed; set by execute or resumeAfterBreakdown and read by almost
		/// every other member.
		/// </summary>
		private DF_MixDelivery m_programline;

		/// <summary>
		/// Saved state of this run; the Persistent* properties below are typed views onto its
		/// fields.
		/// </summary>
		private PersistentProgramLineState m_persistentState;
		/// <summary>
		/// Start time of this run; stored as ticks in Long1 so that it survives a breakdown.
		/// </summary>
		private DateTime m_started;

		/// <summary>
		/// Cleared by stopExecuting and checked in the waits, so that a stop request ends a run
		/// that is blocked waiting for equipment.
		/// </summary>
		private bool m_shouldBeRunning = true;

		private DF_MixDelivery_BW()
		{
		}

		/// <summary>
		/// Lazily created singleton; the lock makes sure that two threads asking for it at the same
		/// moment still get the same instance.
		/// </summary>
		public static DF_MixDelivery_BW Instance
		{
			get
			{
				lock(instanceLock)
				{
					if (instance == null)
					{
						instance = new DF_MixDelivery_BW();
					}
					return instance;
				}
			}
		}

		/// <summary>
		/// Full run of a freshly started program line. StopProgramLineException ends it silently,
		/// without programLineDone; any other exception is logged and raises a hard alarm.
		/// </summary>
		public void execute(ProgramLine programLine)
		{
			try
			{
				// A programLine that is not a DF_MixDelivery fails this cast and ends up in the
				// generic catch as a hard alarm.
				m_programline = (DF_MixDelivery)programLine;
				// Clears any stop request left over from an earlier run, so that the new run does
				// not abort at once.
				m_shouldBeRunning = true;
				
				//init persistent
				initPersistentState();
			
				//Make ClientServerAgent call for start method		
				OperationMessage opMsg = null;					
				// Sent after initPersistentState, so the GUI is told about the start only once the
				// state has been saved.
				opMsg = new OperationMessage(Clock.Instance.getTime(),
					ProgramLineType.DF_MixDelivery, PROGRAMLINE_STATUS_MESSAGE.START,
					m_programline.FK_ProgramProcess_Number, m_programline.StepNumber,
                    1,
					0, 0, 0, 0);
				opMsg.FromPen = m_programline.DeliveryFromUnitId;
                opMsg.ToPen = m_programline.DeliveryToUnitId;
				ClientServiceAgent.Instance.programLineStatus(opMsg);

				// Keys 1..n give the delivery order; null means that no orders are left, and the
				// step is then simply finished.
				Hashtable hashtableReceiversOrder = getDeliveryReceiverOrder();

				//hashtableReceiversOrder == null if there's not Logorders left out
				//The programline is then done
				if(hashtableReceiversOrder == null)
				{
					programLineDone();
				}
				else
				{
					//Send informationMessage to the gui that mixing and doses are done
					//and that the delivery phase begins					
					opMsg = new OperationMessage(Clock.Instance.getTime(),
						ProgramLineType.DF_MixDelivery, PROGRAMLINE_STATUS_MESSAGE.DELIVERY,
						m_programline.FK_ProgramProcess_Number, m_programline.StepNumber,
                        1,
						0, 0, 0, 0);
					ClientServiceAgent.Instance.programLineStatus(opMsg);


					bool equipmentAllocated = false;
					// Retries allocation once a second until it succeeds. Equipment is allocated
					// for the whole receiver order before any command is created.
					while(!equipmentAllocated)
					{
						if(!m_shouldBeRunning)
							throw new StopProgramLineException("ShouldBeRunning == false");
							
						equipmentAllocated = allocAllNeededEquipment(hashtableReceiversOrder);
                        
						if(!equipmentAllocated)
						{		
							//sleep 1sek + live stop control.
							DateTime sleepNow = DateTime.Now;
							// Sleeps in 50 ms slices so that a stop request is noticed within
							// about 50 ms instead of after the full second.
							while(DateTime.Now.Subtract(sleepNow).TotalSeconds < 1)
							{
								if(!m_shouldBeRunning)
									throw new StopProgramLineException("ShouldBeRunning == false");
								Thread.Sleep(50);
							}
						}
					}
		
					// Commands are only created and started while the saved state is not DONE;
					// programLineDone follows in both cases.
					if (PersistentProgramLineState != (int)DF_MIX_DELIVERY_STATE.DONE) 
					{
						CommandProcess firstCommand = null;

						// A mix silo source passes no receiver order to createCommandProcesses, a
						// storage silo source passes the sorted table; any other source leaves
						// firstCommand null, so nothing starts.
						if(m_programline.DeliveryFromType == DF_DELIVER_FROM.MIXSILO)
						{
							firstCommand = createCommandProcesses(null);
						}
						else if(m_programline.DeliveryFromType == DF_DELIVER_FROM.STORAGESILO)
						{
							firstCommand = createCommandProcesses(hashtableReceiversOrder);
						}


                        opMsg = new OperationMessage(Clock.Instance.getTime(),
                            ProgramLineType.DF_MixDelivery, PROGRAMLINE_STATUS_MESSAGE.PUMPDELIVER,
                            m_programline.FK_ProgramProcess_Number, m_programline.StepNumber,
                            1,
                            0, 0, 0, 0);
						ClientServiceAgent.Instance.programLineStatus(opMsg);

						if(firstCommand != null)
						{
							startCommandProcess(firstCommand);
						}
					}				
					
					// Runs once startCommandProcess returns with the delivery done, and also when
					// no command was started.
					programLineDone();
				}
			}				
			catch (StopProgramLineException)
			{
			}
			catch(Exception e)
			{
				// Non-stop failures land here: the error is logged with its stack trace and a unit
				// hard alarm is raised, but programLineDone is not called.
				LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
				createHardAlarm(HARD_ALARM_TYPE.UNIT_HARDALARM, HARD_ALARM_DESCRIPTION.PROGRAMLINE_EXECUTE,
					0, HARD_ALARM_DESCRIPTION_ENUM.NOT_SPECIFIED);
			}
		}

		/// <summary>
		/// stopExecupting tells the programline to stop executing
		/// </summary>
		public void stopExecuting()
		{
			//Tell the running programLine-method to stop running
			this.m_shouldBeRunning = false;
		}

		/// <summary>
		/// Continues a run restored by resumeAfterBreakdown, which must be called first because
		/// this method reads m_persistentState and m_programline. Unlike execute, it sends no
		/// status messages to the GUI.
		/// </summary>
		public void resumeExecuting()
		{
			try
			{
				m_shouldBeRunning = true;

				Hashtable hashtableReceiversOrder;
				bool equipmentAllocated;
				DateTime sleepNow;
				CommandProcess firstCommand;

				// NOT_STARTED repeats the planning path, CLEANING restarts the saved first
				// command, DONE and ERROR only finish, and any other state returns without
				// finishing.
				switch((DF_MIX_DELIVERY_STATE)this.PersistentProgramLineState) 
				{ 
					// Nothing had run yet, so the receiver order and the equipment allocation are
					// recomputed from the current orders.
					case DF_MIX_DELIVERY_STATE.NOT_STARTED:
						hashtableReceiversOrder = getDeliveryReceiverOrder();
						if(hashtableReceiversOrder == null)
						{
							programLineDone();
							return;
						}
						else
						{
							equipmentAllocated = false;
							while(!equipmentAllocated)
							{
								if(!m_shouldBeRunning)
									throw new StopProgramLineException("ShouldBeRunning == false");
							
								equipmentAllocated = allocAllNeededEquipment(hashtableReceiversOrder);
                        
								if(!equipmentAllocated)
								{		
									//sleep 1sek + live stop control.
									sleepNow = DateTime.Now;
									while(DateTime.Now.Subtract(sleepNow).TotalSeconds < 1)
									{
										if(!m_shouldBeRunning)
											throw new StopProgramLineException("ShouldBeRunning == false");

										Thread.Sleep(50);
									}
								}
							}
							if (PersistentProgramLineState != (int)DF_MIX_DELIVERY_STATE.DONE)
							{
								firstCommand = null;

								if(m_programline.DeliveryFromType == DF_DELIVER_FROM.MIXSILO)
								{
									firstCommand = createCommandProcesses(null);
								}
								else if(m_programline.DeliveryFromType == DF_DELIVER_FROM.STORAGESILO)
								{
									firstCommand = createCommandProcesses(hashtableReceiversOrder);
								}
					
								if(firstCommand != null)
								{
									startCommandProcess(firstCommand);
								}
							}
						}
                        break;
					// The command chain already exists; its head is looked up again by the id
					// saved in Int1.
					case DF_MIX_DELIVERY_STATE.CLEANING:
						//get first command
						firstCommand = CommandProcessHolder.Instance.getCommandProcess(this.FirstCommandProcessId);

						if(firstCommand != null)
						{
							startCommandProcess(firstCommand);
						}								
                        break;
                        //if all commands are done when stateDone is met , 
                        //then one can go to programLineDone() below....
					case DF_MIX_DELIVERY_STATE.DONE:					
					case DF_MIX_DELIVERY_STATE.ERROR:					
						break;
					// Any unlisted state leaves the program line unfinished: programLineDone is
					// not called.
					default:
						return;
				}

                // Reached from NOT_STARTED (with orders), CLEANING, DONE and ERROR.
                programLineDone();
			}				
			catch (StopProgramLineException)
			{
			}
			catch(Exception e)
			{
				LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
				createHardAlarm(HARD_ALARM_TYPE.UNIT_HARDALARM, HARD_ALARM_DESCRIPTION.PROGRAMLINE_EXECUTE,
					0, HARD_ALARM_DESCRIPTION_ENUM.NOT_SPECIFIED);
			}
		}

		public void reset()
		{
		}

		/// <summary>
		/// Rebuilds the in-memory run from a saved state, without starting anything. Example: Long1
		/// = 630000000000000000 gives back the same DateTime ticks that initPersistentState stored.
		/// </summary>
		public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
		{
			m_persistentState = oldstate;
			m_started = new DateTime(m_persistentState.Long1);
			// The program line is found through its process number and then by its step number in
			// the process's ProgramLineHT.
			m_programline = (DF_MixDelivery)((ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(m_persistentState.ProgramProcessNumber).EntityObject).ProgramLineHT[m_persistentState.StepNumber];
		}

		/// <summary>
		/// Swaps the state object without writing it to PersistentProgramLineStateHolder; compare
		/// PersistentProgramLineStateObject_update.
		/// </summary>
		private PersistentProgramLineState PersistentProgramLineStateObject
		{
			get
			{
				return this.m_persistentState;
			}
			set
			{
				this.m_persistentState = value;
			}
		}
		/// <summary>
		/// Stores a DF_MIX_DELIVERY_STATE value as an int.
		/// </summary>
		private int PersistentProgramLineState
		{
			get
			{
				return m_persistentState.State;
			}
			set
			{
				m_persistentState.State = value;
			}
		}
		private int PersistentProgramProcessNumber
		{
			get
			{
				return m_persistentState.ProgramProcessNumber;
			}
			set
			{
				m_persistentState.ProgramProcessNumber = value;
			}
		}
		private int PersistentStepNumber
		{
			get
			{
				return m_persistentState.StepNumber;
			}
			set
			{
				m_persistentState.StepNumber = value;
			}
		}
		private PERSISTENT_PROGRAMLINE_TUPLE_STATE PersistentTupleState
		{
			get
			{
				return m_persistentState.TupleState;
			}
			set
			{
				m_persistentState.TupleState = value;
			}
		}
		/// <summary>
		/// Unlike PersistentProgramLineStateObject, setting this also pushes the object to
		/// PersistentProgramLineStateHolder.
		/// </summary>
		private PersistentProgramLineState PersistentProgramLineStateObject_update
		{
			get
			{
				return m_persistentState;
			}
			set
			{
				m_persistentState = value;
				PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(m_persistentState);
			}
		}
		/// <summary>
		/// Id of the head command of the chain, held in the generic Int1 slot; the CLEANING resume
		/// path reads it.
		/// </summary>
		private int FirstCommandProcessId
		{
			get
			{
				return m_persistentState.Int1;
			}
			set
			{
				m_persistentState.Int1 = value;
			}
		}
		/// <summary>
		/// Must run before any Persistent* property is used, because those properties dereference
		/// m_persistentState.
		/// </summary>
		private void initPersistentState()
		{
			// Replaces any earlier state object, so every execute call starts from NOT_STARTED.
			PersistentProgramLineStateObject = new PersistentProgramLineState();
			PersistentTupleState = PERSISTENT_PROGRAMLINE_TUPLE_STATE.LOADED;
			PersistentProgramProcessNumber = m_programline.FK_ProgramProcess_Number;
			PersistentStepNumber = m_programline.StepNumber;
			PersistentProgramLineState = (int)DF_MIX_DELIVERY_STATE.NOT_STARTED;

			m_started = DateTime.Now;
			// Saved as ticks so that resumeAfterBreakdown can rebuild m_started exactly.
			m_persistentState.Long1 = m_started.Ticks;
		
			// Assigning the object to itself through the _update setter registers it with
			// PersistentProgramLineStateHolder before it is saved to the database.
			PersistentProgramLineStateObject_update = PersistentProgramLineStateObject;

			//save the state in the db with sqlstatement 
			ProgramInterpreter.Instance.saveProgramState(PersistentProgramLineStateObject);

			//log this in the logevent
			LogEvent logEvent = new LogEvent(Clock.Instance.getTime(),
				LOGEVENT_ENTRY_TYPE.FORKLIFT_DELIVERED,
				LOGEVENT_LOG_GROUP.FORKLIFT,
				1, 0, 0, 0);
			logEvent.Int1 = m_programline.DeliveryFromUnitId;
			logEvent.Int2 = m_programline.DeliveryToUnitId;
			logEvent.Int3 = m_programline.DeliveryPlantId;
			// Receiver units outside these three cases leave Enum1 at its default.
			switch(m_programline.ReceiverUnit)
			{
				case DF_DELIVERY_FOR.PEN:
					logEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.PEN_SHORT;
					break;
				case DF_DELIVERY_FOR.SECTION:
					logEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.SECTION_SHORT;
					break;
				case DF_DELIVERY_FOR.SECTIONSILO:
					logEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.DF_SECTIONSILO_SHORT;
					break;
			}



			Result actRes = LogEventHolder.Instance.insertLogEventDB(logEvent);
			// A failed log insert only raises an alarm; the run carries on.
			if(!actRes.Succeed)
			{
				createHardAlarm(HARD_ALARM_TYPE.UNIT_HARDALARM, HARD_ALARM_DESCRIPTION.NOT_INSERTING_OBJECT,
					0, HARD_ALARM_DESCRIPTION_ENUM.NOT_SPECIFIED);
			}
		}

		/// <summary>
		/// Reports progress to the GUI. The message is time-stamped with the run's start time and
		/// carries the scale and agitator speed of the program line.
		/// </summary>
		private void informgui(PROGRAMLINE_STATUS_MESSAGE programlineStatusMsg, int actual, int setPoint, int sectionId)
		{
			OperationMessage opMsg = null;
			opMsg = new OperationMessage(m_started, ProgramLineType.DF, programlineStatusMsg,
                m_programline.FK_ProgramProcess_Number, m_programline.StepNumber, m_programline.ScaleId,
				(AgitatorSpeed)m_programline.AnalogAgitatorSpeed, 0, 0, 0);

			opMsg.Actual = actual;
			opMsg.SetPoint = setPoint;
			opMsg.SectionId = sectionId;
			ClientServiceAgent.Instance.programLineStatus(opMsg);
		}
		
		/// <summary>
		/// Sends an IO message only while the run is active; otherwise it throws
		/// StopProgramLineException, which execute and resumeExecuting catch quietly.
		/// </summary>
		private void executeThisIOMsg(IOMsg msg)
		{
			if(m_shouldBeRunning)
			{
				ExecuteIOMsg.Instance.executeIOMsg(msg);
			}
			else
				throw new StopProgramLineException("System stopped or failure");
		}
		
		/// <summary>
		/// Only builds an active hard alarm and does not raise it. ActualTime is the wall clock,
		/// ProgramTime the program clock, and ScaleId is always 0.
		/// </summary>
		private HardAlarm createHardAlarmInstance(HARD_ALARM_DESCRIPTION hardAlarmDescription, HARD_ALARM_TYPE hardAlarmType,
			int int1, int int2, int int3, string string1)
		{
			HardAlarm hardAlarm = new HardAlarm();

			hardAlarm.ActualTime = System.DateTime.Now;
			hardAlarm.AlarmDescription = hardAlarmDescription;
			hardAlarm.AlarmStatus = HARD_ALARM_STATUS.ACTIVATE;
			hardAlarm.AlarmType = hardAlarmType;
			hardAlarm.ProgramTime = ProgramClock.Instance.getTime();
			hardAlarm.ScaleId = 0;
			hardAlarm.Int1 = int1;
			hardAlarm.Int2 = int2;
			hardAlarm.Int3 = int3;
			hardAlarm.String1 = string1;
			return hardAlarm;
		}

		
		//Alarm Observer methods.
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

		//SetPointObserver methods

		public void setPointChanged(int setPoint)
		{
			
		}
		public int getSetPoint()
		{
			return 0;
		}
		
		/// <summary>
		/// This method get all possible delivery for this programline
		/// The Logorders are sorted so that the delivery order is correct
		/// Schematicly, if Receiver is pen, the order is:
		/// First Logorder are picked for all pens where valveId is lowest.
		/// Then for all pens with second lowest valveId etc., until the hashtable is complete.
		/// If receiver is section, the logorders is sorted:
		/// First orders are picked for all sections where outletId is lowest, etc.
		/// If receiver is sectionsilo, the logorders is sorted with lowest outletId first.
		/// </summary>
		/// <returns></returns>
		private Hashtable getDeliveryReceiverOrder()
		{
			// Orders are moved one at a time from this list into the table until the list is
			// empty.
			ArrayList logOrdersAL = new ArrayList();
            // Table keys start at 1 and increase by one per placed order, so they give the
            // delivery sequence.
            int logOrderCounter = 1;
			Hashtable logOrdersHT = new Hashtable();
			try
			{				
				logOrdersAL = (ArrayList)LogOrderHolder.Instance.getDryfeedOrdersForDelivery(
					m_programline.DeliveryPlantId, m_programline.DeliveryFromUnitId,
					m_programline.DeliveryToUnitId).EntityObject;

				//logOrdersAL.Count == 0 mean there's no more Logorders left
				if(logOrdersAL.Count == 0)
				{
					// Null is the "nothing to deliver" signal; any receiver unit other than the
					// three handled below yields an empty, non-null table.
					return null; 
				}
				else
				{		
					if(m_programline.ReceiverUnit == DF_DELIVERY_FOR.PEN)
					{	
						LogOrder logOrderWithLowestValveId = null; 

						// Selection sort: each pass finds the order with the lowest pen valve id.
						// Example: valves 3, 1, 2 become keys 1→valve 1, 2→valve 2, 3→valve 3.
						while(logOrdersAL.Count > 0)
						{
							logOrderWithLowestValveId = getLogOrderWithLowestReceiverValveId(logOrdersAL);
							logOrdersAL.Remove(logOrderWithLowestValveId);
							logOrdersHT.Add(logOrderCounter, logOrderWithLowestValveId);
							logOrderCounter++;
						}
					}
					else if(m_programline.ReceiverUnit == DF_DELIVERY_FOR.SECTIONSILO)
					{
						LogOrder logOrderWithLowestOutletId = null; 

						while(logOrdersAL.Count > 0)
						{
							logOrderWithLowestOutletId = getLogOrderWithLowestReceiverOutletId(logOrdersAL, DF_DELIVERY_FOR.SECTIONSILO);

							logOrdersAL.Remove(logOrderWithLowestOutletId);
							logOrdersHT.Add(logOrderCounter, logOrderWithLowestOutletId);
							logOrderCounter++;
						}
					}
					else if(m_programline.ReceiverUnit == DF_DELIVERY_FOR.SECTION)
					{					
						//First determin if it's a is delivery from mixture or storage silo  
						//Cubic or SectionDynamic
						bool sortViaMixsilo = false;
						// Set if any order names both mix silos; the per-silo grouping below then
						// does not run.
						foreach(LogOrder lOrder in logOrdersAL)
						{
							if(lOrder.MixSiloId1 > 0 && lOrder.MixSiloId2 > 0)
							{
								sortViaMixsilo = true;
								break;
							}
						}
					
						LogOrder logOrderWithLowestOutletId = null;
						ArrayList listOfLogordersToMixsilo = null;
						
						int receiverDeliveryplantlevelId = 0;
						int thisReceiverDeliveryplantlevelId = 0;

						while(logOrdersAL.Count > 0)
						{
							logOrderWithLowestOutletId = getLogOrderWithLowestReceiverOutletId(logOrdersAL, DF_DELIVERY_FOR.SECTION); 
							
							// Plant level of the receiver just picked; after it, only same-silo
							// orders at this level are taken.
							receiverDeliveryplantlevelId = PipeHolder.Instance.getReceiverDeliveryplantlevelId(
								m_programline.DeliveryPlantId, logOrderWithLowestOutletId.ReceiverId, m_programline.ReceiverUnit);

							logOrdersAL.Remove(logOrderWithLowestOutletId);
							logOrdersHT.Add(logOrderCounter, logOrderWithLowestOutletId);
							logOrderCounter++;

							// Example: A(outlet 1, silo 5, level 10), B(2, 5, 20), C(3, 5, 10),
							// D(4, 6, 10) are ordered A, C, B, D. B stays behind because its level
							// differs from A's.
							if(!sortViaMixsilo)
							{
								listOfLogordersToMixsilo = getAllLogOrdersToMixsilo(logOrdersAL, logOrderWithLowestOutletId.MixSiloId1);

								while(listOfLogordersToMixsilo.Count > 0)
								{
									logOrderWithLowestOutletId = getLogOrderWithLowestReceiverOutletId(listOfLogordersToMixsilo, DF_DELIVERY_FOR.SECTION);
									
									thisReceiverDeliveryplantlevelId = PipeHolder.Instance.getReceiverDeliveryplantlevelId(
										m_programline.DeliveryPlantId, logOrderWithLowestOutletId.ReceiverId, m_programline.ReceiverUnit);

									if(receiverDeliveryplantlevelId == thisReceiverDeliveryplantlevelId)
									{
										listOfLogordersToMixsilo.Remove(logOrderWithLowestOutletId);

										logOrdersAL.Remove(logOrderWithLowestOutletId);
										logOrdersHT.Add(logOrderCounter, logOrderWithLowestOutletId);
										logOrderCounter++;
									}
									else
									{
										// A skipped order is removed only from the temporary list;
										// it stays in logOrdersAL and is placed in a later pass.
										listOfLogordersToMixsilo.Remove(logOrderWithLowestOutletId);
									}
								}
							}
						}
					}
					return logOrdersHT;
				}
			}
			catch(SetupErrorException se)
			{
				// Setup errors raise a setup alarm that carries their error type; both catches
				// then throw StopProgramLineException, which execute catches quietly.
				createHardAlarm(HARD_ALARM_TYPE.UNIT_SETUPERROR, HARD_ALARM_DESCRIPTION.NOT_SUCCESSFUL_READING,
					0, se.SetupErrorType);
				throw new StopProgramLineException("Hardalarm created");
			}
			catch(Exception e)
			{
				LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
				createHardAlarm(HARD_ALARM_TYPE.UNIT_HARDALARM, HARD_ALARM_DESCRIPTION.PROGRAMLINE_EXECUTE,
					0, HARD_ALARM_DESCRIPTION_ENUM.NOT_SPECIFIED);
				throw new StopProgramLineException("Hardalarm created");
			}
		}

		/// <summary>
		/// Linear scan; with equal valve ids the earlier order in the list wins, because the test
		/// is strict. An empty list returns null.
		/// </summary>
		private LogOrder getLogOrderWithLowestReceiverValveId(ArrayList logOrdersAL)
		{
			LogOrder logOrderWithLowestValveId = null;
			Pen receiverWithLowestValveId = null;
			Pen thisReceiver = null;

			foreach(LogOrder lOrder in logOrdersAL)
			{
				thisReceiver = (Pen)PenHolder.Instance.getPen(lOrder.ReceiverId).EntityObject;
				
				if(receiverWithLowestValveId == null || 
					thisReceiver.FeedingValve_Id < receiverWithLowestValveId.FeedingValve_Id)
				{
					receiverWithLowestValveId = thisReceiver;

					logOrderWithLowestValveId = lOrder;
				}
			}
			return logOrderWithLowestValveId;
		}

		/// <summary>
		/// Same strict-minimum scan over section or section silo outlet ids; any other receiver
		/// type returns null.
		/// </summary>
		private LogOrder getLogOrderWithLowestReceiverOutletId(ArrayList logOrdersAL, DF_DELIVERY_FOR receiverType)
		{
			LogOrder logOrderWithLowestOutletId = null;
			Section receiverWithLowestOutletId = null;
			Section thisSection = null;
			DF_SectionSilo sectionSiloWithLowestOutletId = null;
			DF_SectionSilo thisSectionSilo = null;

			if(receiverType == DF_DELIVERY_FOR.SECTION)
			{
				foreach(LogOrder lOrder in logOrdersAL)
				{
					thisSection = (Section)SectionHolder.Instance.getSection(lOrder.ReceiverId).EntityObject;
				
					if(receiverWithLowestOutletId == null || thisSection.OutletId < receiverWithLowestOutletId.OutletId)
					{
						receiverWithLowestOutletId = thisSection;

						logOrderWithLowestOutletId = lOrder;
					}
				}
			}
			else if(receiverType == DF_DELIVERY_FOR.SECTIONSILO)
			{
				foreach(LogOrder lOrder in logOrdersAL)
				{
					thisSectionSilo = (DF_SectionSilo)DF_SectionSiloHolder.Instance.getSectionSilo(lOrder.ReceiverId).EntityObject;
				
					if(sectionSiloWithLowestOutletId == null || thisSectionSilo.OutletId < sectionSiloWithLowestOutletId.OutletId)
					{
						sectionSiloWithLowestOutletId = thisSectionSilo;

						logOrderWithLowestOutletId = lOrder;
					}
				}
			}		
			return logOrderWithLowestOutletId;
		}

		/// <summary>
		/// returns all logorders with same mixsilo as parameter mixsiloId from parameter allLogOrdersAL.
		/// </summary>
		/// <param name="allLogOrdersAL"></param>
		/// <param name="mixsiloId"></param>
		/// <returns></returns>
		private ArrayList getAllLogOrdersToMixsilo(ArrayList allLogOrdersAL, int mixsiloId)
		{
			// Matches on MixSiloId1 only; the returned list is new, so removing from it leaves
			// allLogOrdersAL unchanged.
			ArrayList logOrdersToMixsilo = new ArrayList();
			foreach(LogOrder lOrder in allLogOrdersAL)
			{
				if(lOrder.MixSiloId1 == mixsiloId)
				{
					logOrdersToMixsilo.Add(lOrder);
				}
			}
			return logOrdersToMixsilo;
		}
	}
}

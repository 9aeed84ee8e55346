/*
 * Carries out a plant operation reset and is reached through a lazily created singleton. A reset
 * is accepted only when the cached operation mode is manual operation. Under a lock it checks the
 * alarms, notes the active program position, clears the program, clock and references, and then
 * does cleanup that depends on the plant type. It then sends the reset soft alarm on its own
 * thread, writes a log event and releases allocations. operationModeChanged keeps the cached mode
 * current through the OperationModeHandler subscription, and every failure is turned into a failed
 * Result.
 */
using System;
using System.Collections;
using System.Threading;

using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

using Belikov.GenuineChannels;
using Belikov.GenuineChannels.Messaging;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
	/// <summary>
	/// ResetController is a workflow. This class takes care of all aspects
	/// of a plant reset (including generating soft alarms and logging
	/// the reset event).
	/// </summary>
	public class ResetController: IOperationModeObserver
	{
		#region Static Fields
		private static ResetController instance = null;
		/// <summary>
		/// Guards creation of the singleton in Instance so that concurrent first calls build only
		/// one controller.
		/// </summary>
		private static object instanceLock = new object();
		#endregion

		#region Member Variables
		/// <summary>
		/// Local copy of the operation mode, read by operationReset. It is set at construction and
		/// then updated only through operationModeChanged.
		/// </summary>
		private OperationMode m_operationMode;
		/// <summary>
		/// Filled in by operationReset and read by the sendSoftAlarm thread, which sets it to null
		/// after a successful send.
		/// </summary>
		private SoftAlarm m_operationResetSoftAlarm = null;
		/// <summary>
		/// Serialises the body of operationReset, so that two resets never interleave their
		/// clearing and order updates.
		/// </summary>
		private Object m_resetLock = new Object();
		#endregion


		
		#region Singleton
		/// <summary>
		/// Singleton pattern.  
		/// </summary>
		private ResetController()
		{
			// Subscribing before reading the current mode keeps a mode change between the two
			// steps from being lost.
			OperationModeHandler.Instance.subscribeOperationMode(this);
			m_operationMode = OperationModeHandler.Instance.OperationMode;
		}

		/// <summary>
		/// Singleton pattern.  
		/// </summary>
		public static ResetController Instance
		{
			get
			{
				lock (instanceLock) 
				{
					if (instance == null)
					{
						instance = new ResetController();
					}
					return instance;
				}
			}
		}
		#endregion


		#region Public Functions
        /// <summary>
        /// Resets the system, but only of OperationMode is MANUAL OPERATION and SoftAlarms are clear.
        /// </summary>
        /// <returns>Result containing result status and error code if any.</returns>
        public Result operationReset()
        {
            try
            {
                 // The mode check sits outside the lock, so a rejected request never waits on a
                 // reset already in progress.
                 if (m_operationMode == OperationMode.MANUAL_OPERATION)
                {
                    lock (m_resetLock)
                    {
                        HardAlarm hardAlarm = (HardAlarm)AlarmHolder.Instance.getHardAlarm().EntityObject;

						// By precedence this reads as (a hard alarm exists with IsActive equal to
						// 0) or (any soft alarm is held). Either case returns a failed Result with
						// no error code, before anything has been changed.
						if(hardAlarm != null && hardAlarm.IsActive == 0 ||
                            ((System.Collections.Hashtable)AlarmHolder.Instance.getAllSoftAlarms().EntityObject).Count > 0)
						{
                            return new Result(false);
                        }

                        // The login comes from the GenuineChannels session of the calling client.
                        // Its UserId is used later for the log event.
                        ClientLogin loginUser = (ClientLogin)GenuineUtility.CurrentSession["login"];

                        // The program position must be read before ProgramInterpreter.reset clears
                        // it, because these values go into the reset soft alarm.
                        int ppNo = ProgramInterpreter.Instance.getActiveProgramProcessNumber();
                        int stepNo = ProgramInterpreter.Instance.getActiveProgramLineNumber();

                        // delete current program
                        ProgramInterpreter.Instance.reset();
                        ProgramClock.Instance.resetProgramClock();

                        //reset all references
                        ReferenceHolder.Instance.clearAllReferences();

                        // CP plants clear the liquid, feed and weigh tank contents and the
                        // delivery view. They then gather orders for scales 1, 2 and 3 in any of
                        // the three ADD_I states, each query taking range arguments 1 and 99.
                        if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.PLANT_CP)
                        {
                            //delete current liquid/feed delivery and load cell tables
                            
                            // Delete the Tank Contents  - there shouldn't have to, but a reset does this.
                            BatchHolder.Instance.clearTankContents((int)TANK_INDEX.LIQUID);
                            BatchHolder.Instance.clearTankContents((int)TANK_INDEX.FEED);
                            BatchHolder.Instance.clearTankContents((int)TANK_INDEX.WEIGH);


                            CommandInterpreter_BW.Instance.clearViewDeliveryAL();

                            // Keyed by order Id. Hashtable.Add throws on a duplicate Id, and that
                            // exception reaches the outer catch, which returns false after the
                            // earlier reset steps have already run.
                            Hashtable ht = new Hashtable();
                            // Orders in ADD_I processing that will be turned to Pending
                            foreach (LogOrder logOrder in LogOrderHolder.Instance.getLogOrdersForScale(1, LOG_ORDER_STATUS.ADD_I_PROCESSING, 1, 99).Values)
                            {
                                ht.Add(logOrder.Id, logOrder);
                            }
                            foreach (LogOrder logOrder in LogOrderHolder.Instance.getLogOrdersForScale(1, LOG_ORDER_STATUS.ADD_I_EXECUTE_AUTO, 1, 99).Values)
                            {
                                ht.Add(logOrder.Id, logOrder);
                            }
                            foreach (LogOrder logOrder in LogOrderHolder.Instance.getLogOrdersForScale(1, LOG_ORDER_STATUS.ADD_I_EXECUTE_MANU, 1, 99).Values)
                            {
                                ht.Add(logOrder.Id, logOrder);
                            }
                            foreach (LogOrder logOrder in LogOrderHolder.Instance.getLogOrdersForScale(2, LOG_ORDER_STATUS.ADD_I_PROCESSING, 1, 99).Values)
                            {
                                ht.Add(logOrder.Id, logOrder);
                            }
                            foreach (LogOrder logOrder in LogOrderHolder.Instance.getLogOrdersForScale(2, LOG_ORDER_STATUS.ADD_I_EXECUTE_AUTO, 1, 99).Values)
                            {
                                ht.Add(logOrder.Id, logOrder);
                            }
                            foreach (LogOrder logOrder in LogOrderHolder.Instance.getLogOrdersForScale(2, LOG_ORDER_STATUS.ADD_I_EXECUTE_MANU, 1, 99).Values)
                            {
                                ht.Add(logOrder.Id, logOrder);
                            }
                            foreach (LogOrder logOrder in LogOrderHolder.Instance.getLogOrdersForScale(3, LOG_ORDER_STATUS.ADD_I_PROCESSING, 1, 99).Values)
                            {
                                ht.Add(logOrder.Id, logOrder);
                            }
                            foreach (LogOrder logOrder in LogOrderHolder.Instance.getLogOrdersForScale(3, LOG_ORDER_STATUS.ADD_I_EXECUTE_AUTO, 1, 99).Values)
                            {
                                ht.Add(logOrder.Id, logOrder);
                            }
                            foreach (LogOrder logOrder in LogOrderHolder.Instance.getLogOrdersForScale(3, LOG_ORDER_STATUS.ADD_I_EXECUTE_MANU, 1, 99).Values)
                            {
                                ht.Add(logOrder.Id, logOrder);
                            }

                            // Each gathered order is cloned, set to AWAITING_AUTHORIZATION and
                            // written back through updateLogOrder. A failed update raises a
                            // FuellingError hard alarm on that order's scale. The per-order catch
                            // swallows exceptions so the remaining orders are still processed.
                            LogOrder lo=null;
                            foreach (LogOrder logOrder in ht.Values)
                            {
                                try
                                {
                                    lo = logOrder.clone();
                                    lo.Status = LOG_ORDER_STATUS.AWAITING_AUTHORIZATION;

                                    if (!LogOrderHolder.Instance.updateLogOrder(new Result(lo)).Succeed)
                                    {
                                        AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.FuellingError_HA, HARD_ALARM_DESCRIPTION.ORDER_NOT_RESET, lo.ScaleId, HARD_ALARM_STATUS.NACK_PENDING, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                                    }
                                }
                                catch (Exception exc) { }
                            }
                        }

                        // DF plants notify their equipment, active delivery and feed hopper
                        // holders of the reset. Orders in CANCEL_REQUEST, EXECUTING or EXEC_MANUAL
                        // are moved back to AWAITING_AUTHORIZATION by Id.
                        if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.PLANT_DF)
                        {
                            DF_DeliveryEquipmentHolder.Instance.resetPerformed();
                            DF_ActiveDeliveryHolder.Instance.resetPerformed();
                            DF_FeedhopperHolder.Instance.resetPerformed();

							foreach(LogOrder lo in LogOrderHolder.Instance.getAllLogOrdersWithStatus(LOG_ORDER_STATUS.CANCEL_REQUEST))
							{
								LogOrderHolder.Instance.setOrderStatus(lo.Id,LOG_ORDER_STATUS.AWAITING_AUTHORIZATION);
							}
							foreach(LogOrder lo in LogOrderHolder.Instance.getAllLogOrdersWithStatus(LOG_ORDER_STATUS.EXECUTING))
							{
								LogOrderHolder.Instance.setOrderStatus(lo.Id,LOG_ORDER_STATUS.AWAITING_AUTHORIZATION);
							}
							foreach(LogOrder lo in LogOrderHolder.Instance.getAllLogOrdersWithStatus(LOG_ORDER_STATUS.EXEC_MANUAL))
							{
								LogOrderHolder.Instance.setOrderStatus(lo.Id,LOG_ORDER_STATUS.AWAITING_AUTHORIZATION);
							}
                        }

                        // The soft alarm is built with id 0 and stamped with both clock times. It
                        // carries the program process and step captured before the interpreter was
                        // reset.
                        m_operationResetSoftAlarm = new SoftAlarm(0, SOFT_ALARM_CODE.OPRESET, SOFT_ALARM_STATUS.INITIAL, Clock.Instance.getTime(), ProgramClock.Instance.getTime());
                        m_operationResetSoftAlarm.ProgramProcessNo = ppNo;
                        m_operationResetSoftAlarm.StepNo = stepNo;

                        // Sending happens on a separate thread and operationReset does not wait
                        // for it. The thread reads m_operationResetSoftAlarm, so this field must
                        // be set before Start.
                        Thread convSoftAlarmThread = new Thread(new ThreadStart(sendSoftAlarm));
                        convSoftAlarmThread.Start();

                        // A failed insert throws DatabaseErrorException. The catch below then
                        // raises a database hard alarm and returns false, even though the reset
                        // itself and the soft alarm send have already happened.
                        if (!LogEventHolder.Instance.insertLogEventDB(new LogEvent(Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.OPERATIONRESET, LOGEVENT_LOG_GROUP.FILL_LOG, 0, loginUser.UserId, 0, 0)).Succeed)
                        {
                            throw new DatabaseErrorException("insertLogEventDB failed");
                        }
                        // Releases every allocation held by a process controller for this
                        // machine's Id.
                        AllocationHelper r = new AllocationHelper();
                        r.deallocateAll(ALLOCATED_BY.PROCESSCONTROLLER, ProcessControllerHolder.Instance.ThisMachine.Id);
                        Result result = new Result();
                        // A successful reset returns true with an empty object as its payload.
                        result.setResult(true, new Object());
                        return result;
                    }
                }
                else
                {
                    // Any mode other than manual operation is rejected with OPMODE_MANUAL_ONLY,
                    // and no lock is taken.
                    return new Result(false) { ErrorCode = ERROR_CODE.OPMODE_MANUAL_ONLY };
                }
            }
            catch (DatabaseErrorException dbEcxc)
            {
                Console.WriteLine(dbEcxc.Message);
                Console.WriteLine(dbEcxc.StackTrace);
				// Only database failures raise a hard alarm. The other exception types are just
				// written to the console.
				AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),HARD_ALARM_TYPE.SystemError,HARD_ALARM_DESCRIPTION.DATABASEINTERACTION,0,HARD_ALARM_STATUS.NACK_PENDING,ProgramClock.Instance.getTime(),Clock.Instance.getTime(),0,0,0,0,0,0,0));
                return new Result(false);
            }
			catch (OperationException opExcc) 
			{
				Console.WriteLine(opExcc.Message);
				Console.WriteLine(opExcc.StackTrace);
				return new Result(false);
			}
            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
                Console.WriteLine(exc.StackTrace);
                return new Result(false);
            }
        }

		/// <summary>
		/// Sends the OPERATION RESET soft alarm to batch server.
		/// </summary>
        /// <remarks>
        /// This method was midified to run in a seperate thread, a time-outed CENTER COM call was delaying the operation reset
        /// procedure.  It was going to be too time consuming to put a time-out on all CENTER COM calls so I made sending the soft alarm
        /// run on its own thread.  For the reset operation no one needs to wait for a return on the soft alarm call.
        /// </remarks>
		private void sendSoftAlarm()
		{
		    try
			{
				// If systemSoftAlarm throws, the field is not cleared and the error is only
				// written to the console.
				AlarmController.Instance.systemSoftAlarm(m_operationResetSoftAlarm);
				m_operationResetSoftAlarm = null;
			}
            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
                Console.WriteLine(exc.StackTrace);
            }
		}
		#endregion

		#region Public Event Handlers
		/// <summary>
		/// Called when OperationModeHandler OperationMode changes; updates 
		/// member variable that is used in performing checks.
		/// </summary>
		/// <param name="operationMode"></param>
		public void operationModeChanged(OperationMode operationMode)
		{
			// Two DeviceControl extended log lines bracket the assignment of the new mode, which
			// the next operationReset call then checks.
			LogToFile.Instance.logALineToFile("del;OM_MC;bwReset;1", false, EXTENDED_LOGGING.DeviceControl);
			m_operationMode = operationMode;
			LogToFile.Instance.logALineToFile("del;OM_MC;bwReset;-1", false, EXTENDED_LOGGING.DeviceControl);
		}
		#endregion

	}
}

/*
 * Routes CAN I/O traffic between the hardware layer and the rest of the server through one shared
 * instance. Each reply to an I/O message goes to the one observer registered for that message id,
 * and that registration is dropped as soon as the reply arrives. Numbered CAN events 1 to 10 reach
 * any number of handlers, which are cleared after each success, while one observer per event id
 * also hears of failures. Logical-unit changes update the entities under a lock and pass
 * alarm-output states on to the manual controller. Module and CAN-interface errors are sorted by
 * code into soft or hard alarms, and some codes re-initialise CAN first.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
	using System;
	using Lanrarex.Ixvario.PDBServer.BusinessComponents;
	using Lanrarex.Ixvario.PDBServer.BusinessEntities;
	using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
	using System.Collections;
	//singleton
	public class IOMessageHandler : IIOMessageHandler, IIOMessageObserver
	{
		public delegate void CANEventHandler(object source, CANEventArgs eventArgs);

		private static IOMessageHandler instance;
        /// <summary>
        /// Maps an I/O message id to one observer, which is removed when the success or failure for
        /// that id arrives.
        /// </summary>
        private Hashtable observers = new Hashtable();
        private Hashtable thresholdObservers = new Hashtable();
		/// <summary>
		/// Ten events, addressed by event id 1 to 10 in the switches below, each cleared after it
		/// is raised.
		/// </summary>
		public event CANEventHandler CanEvent1;
		public event CANEventHandler CanEvent2;
		public event CANEventHandler CanEvent3;
		public event CANEventHandler CanEvent4;
		public event CANEventHandler CanEvent5;
		public event CANEventHandler CanEvent6;
		public event CANEventHandler CanEvent7;
		public event CANEventHandler CanEvent8;
		public event CANEventHandler CanEvent9;
		public event CANEventHandler CanEvent10;
        /// <summary>
        /// Multicast delegate built by subscribeLogicalUnitChanged and invoked one target at a
        /// time, asynchronously, by notifyLogicalUnitChangedObservers.
        /// </summary>
        private LogicalUnitChanged logicalUnitObservers;
		/// <summary>
		/// Holds one observer per event id, the last one subscribed, and eventOnCANFailed tells
		/// only that observer.
		/// </summary>
		private Hashtable eventSubscribers = new Hashtable();
		private Queue hardAlarmQueue = new Queue();
		
		/// <summary>
		/// Makes EntityUpdater updates from concurrent logicalUnitChanged calls run one at a time.
		/// </summary>
		private object updateEntitiesLock = new object();
		/// <summary>
		/// Set only while AlarmController.initCAN runs, so that a CAN error 97 or 98 reported
		/// during that call does not start a second re-initialisation.
		/// </summary>
		bool initingCAN = false;

		private IOMessageHandler()
		{
		}

		/// <summary>
		/// The constructor is private, so this getter creates the single instance on first access
		/// and returns it afterwards.
		/// </summary>
		public static IOMessageHandler Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new IOMessageHandler();
				}

				return instance;
			}
		}

        /// <summary>
        /// Hashtable.Add throws on a duplicate key, and the exception is only written to the
        /// console, so the first observer keeps the id and a second one for the same id is ignored.
        /// </summary>
        public void subscribeIOMessage(IIOMessageObserver observer, int iomsgId)
        {

            try
            {
                observers.Add(iomsgId, observer);

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        private void unsubscribeIOMessage(int iomsgId)
        {
            observers.Remove(iomsgId);
        }

		public void subscribeLogicalUnitChanged(IIOMessageObserver observer)
		{
			logicalUnitObservers += new LogicalUnitChanged(observer.logicalUnitChanged);
		}

		public void unSubscribeLogicalUnitChanged(IIOMessageObserver observer)
		{
			// Removal works with a fresh delegate because delegates compare equal by target and
			// method.
			logicalUnitObservers -= new LogicalUnitChanged(observer.logicalUnitChanged);
		}

        public void logicalUnitChanged(IOMsg msg)
        {
			LogToFile.Instance.logALineToFile("del;IO_UC;bwIOMHa;1", false, EXTENDED_LOGGING.DELEGATES);
			
			// The time is taken before and after acquiring the lock to measure the wait: a 35 ms
			// wait is logged and a 5 ms wait is not.
			DateTime now = DateTime.Now;
			lock(updateEntitiesLock)
			{
				DateTime now2 = DateTime.Now;
				TimeSpan ts = now2.Subtract(now);
				if(ts.TotalMilliseconds > 20)
				{
					LogToFile.Instance.logALineToFile("Waited in IOMessageHandler.logicalUnitChanged for : " + now2.Subtract(now).TotalMilliseconds + " ms", true);
				}
				
				EntityUpdater.Instance.updateLogicPhysic(msg);
			}

			// The loop runs after the lock is released. Each alarm output owns four consecutive
			// ids, and the hundreds digit plus one gives the output number. For example, 13213
			// falls in 13211 to 13214 and is reported as output 3 with its id and value. Other ids
			// are ignored here.
			foreach(IODataMessage iodMsg in msg.MessagesAL)
			{
				if (iodMsg.LogicalId == 13011 ||
					iodMsg.LogicalId == 13012 ||
					iodMsg.LogicalId == 13013 ||
					iodMsg.LogicalId == 13014)
				{
					//alarm out 1
					ManualController.Instance.statusChangedOnAlarmOut(1, iodMsg.LogicalId, iodMsg.TheValue);
				}
				else if (iodMsg.LogicalId == 13111 ||
						 iodMsg.LogicalId == 13112 ||
						 iodMsg.LogicalId == 13113 ||
						 iodMsg.LogicalId == 13114)
				{
					//alarm out 2
					ManualController.Instance.statusChangedOnAlarmOut(2, iodMsg.LogicalId, iodMsg.TheValue);
				}
				else if (iodMsg.LogicalId == 13211 ||
						 iodMsg.LogicalId == 13212 ||
						 iodMsg.LogicalId == 13213 ||
						 iodMsg.LogicalId == 13214)
				{
					//alarm out 3
					ManualController.Instance.statusChangedOnAlarmOut(3, iodMsg.LogicalId, iodMsg.TheValue);
				}
				else if (iodMsg.LogicalId == 13311 ||
						 iodMsg.LogicalId == 13312 ||
						 iodMsg.LogicalId == 13313 ||
						 iodMsg.LogicalId == 13314)
				{
					//alarm out 4
					ManualController.Instance.statusChangedOnAlarmOut(4, iodMsg.LogicalId, iodMsg.TheValue);
				}
				else if (iodMsg.LogicalId == 13411 ||
						 iodMsg.LogicalId == 13412 ||
						 iodMsg.LogicalId == 13413 ||
						 iodMsg.LogicalId == 13414)
				{	
					//alarm out 5
					ManualController.Instance.statusChangedOnAlarmOut(5, iodMsg.LogicalId, iodMsg.TheValue);
				}
			}
			
			LogToFile.Instance.logALineToFile("del;IO_UC;bwIOMHa;-1", false, EXTENDED_LOGGING.DELEGATES);
        }

		private void notifyLogicalUnitChangedObservers(IOMsg msg)
		{
			if(logicalUnitObservers != null)
			{
				// Each target is invoked separately because BeginInvoke is allowed only on a
				// delegate with a single target. Each one runs asynchronously and does not block
				// the caller.
				Delegate[] alDelegates = logicalUnitObservers.GetInvocationList();
				foreach(Delegate d in alDelegates)
				{
					LogicalUnitChanged delegateToUse = (LogicalUnitChanged)d;
					//to make it asynchronous in 4.0 framework
					delegateToUse.BeginInvoke(msg,
											new AsyncCallback(cleanUpLogicalUnitChanged),
											delegateToUse);
				}
			}

		}

		/// <summary>
		/// The delegate passed as state is used to call EndInvoke, which completes the asynchronous
		/// call and rethrows here any exception the handler raised.
		/// </summary>
		public void cleanUpLogicalUnitChanged(IAsyncResult res)
		{
			LogicalUnitChanged delegateUsed = (LogicalUnitChanged)res.AsyncState;
			delegateUsed.EndInvoke(res);
		}

		public void IOActionPerformed(IOMsg msg)
		{
			LogToFile.Instance.logALineToFile("del;IO_AP;bwIOMHa;1", false, EXTENDED_LOGGING.DELEGATES);
            // The Hashtable indexer returns null for an unknown key, so a reply that no observer
            // registered for is skipped.
            IIOMessageObserver observer = (IIOMessageObserver)observers[msg.Id];

            if (observer != null)
            {
                // The entry is removed before the observer is called, which makes the registration
                // one-shot and lets the observer subscribe again for the same id from inside its
                // callback without a duplicate-key failure.
                unsubscribeIOMessage(msg.Id);
				observer.IOActionPerformed(msg);
            }
			LogToFile.Instance.logALineToFile("del;IO_AP;bwIOMHa;-1", false, EXTENDED_LOGGING.DELEGATES);
		}

		public void IOActionFailed(IOMsg msg)
		{
			LogToFile.Instance.logALineToFile("del;IO_AF;bwIOMHa;1", false, EXTENDED_LOGGING.DELEGATES);
			// Uses the same one-shot lookup and removal as IOActionPerformed.
			IIOMessageObserver observer = (IIOMessageObserver)observers[msg.Id];
			
			if (observer != null)
			{
				unsubscribeIOMessage(msg.Id);
				observer.IOActionFailed(msg);
			}
			LogToFile.Instance.logALineToFile("del;IO_AF;bwIOMHa;-1", false, EXTENDED_LOGGING.DELEGATES);
		}

        public void subscribeEvent(IIOMessageObserver observer, int eventId)
        {
			// The same monitor guards unsubscribeEvent and raiseEvent, so the handler lists cannot
			// change while an event is being raised.
			lock(this)
			{
				// The observer is also told if the event fails.
				eventSubscribers[eventId] = observer;
				// += adds to the event, so every observer subscribed to an id is told of a
				// success, but only the latest one, kept in the table above, is told of a failure.
				switch (eventId)
				{
					case 1:
						CanEvent1 += observer.CanEvent;
						break;

					case 2:
						CanEvent2 += observer.CanEvent;
						break;

					case 3:
						CanEvent3 += observer.CanEvent;
						break;

					case 4:
						CanEvent4 += observer.CanEvent;
						break;

					case 5:
						CanEvent5 += observer.CanEvent;
						break;

					case 6:
						CanEvent6 += observer.CanEvent;
						break;

					case 7:
						CanEvent7 += observer.CanEvent;
						break;

					case 8:
						CanEvent8 += observer.CanEvent;
						break;

					case 9:
						CanEvent9 += observer.CanEvent;
						break;

					case 10:
						CanEvent10 += observer.CanEvent;
						break;

					// An id outside 1 to 10 is logged and reported as an internal-program hard
					// alarm, and nothing is subscribed.
					default:
						LogToFile.Instance.logALineToFile("Error : Event " + eventId + " cant be subscribed", true);
						AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
						HARD_ALARM_TYPE.MODULE, HARD_ALARM_DESCRIPTION.INNER_PROGRAM_PROBLEM, 0, HARD_ALARM_STATUS.AUTO_NOT_RESETABLE,
						ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
						break;
				} 
				

			}
           
        }

        public void unsubscribeEvent(IIOMessageObserver observer, int eventId)
        {
			lock(this)
			{
				// Hashtable returns object, so this is a reference comparison. The failure entry
				// is removed only if it still belongs to this observer, so unsubscribing an older
				// observer leaves a newer one registered.
				if (eventSubscribers[eventId] == observer)
					eventSubscribers.Remove(eventId);
				switch (eventId)
				{
					case 1:
						CanEvent1 -= observer.CanEvent;
						break;

					case 2:
						CanEvent2 -= observer.CanEvent;
						break;

					case 3:
						CanEvent3 -= observer.CanEvent;
						break;

					case 4:
						CanEvent4 -= observer.CanEvent;
						break;

					case 5:
						CanEvent5 -= observer.CanEvent;
						break;

					case 6:
						CanEvent6 -= observer.CanEvent;
						break;

					case 7:
						CanEvent7 -= observer.CanEvent;
						break;

					case 8:
						CanEvent8 -= observer.CanEvent;
						break;

					case 9:
						CanEvent9 -= observer.CanEvent;
						break;

					case 10:
						CanEvent10 -= observer.CanEvent;
						break;

					default:
						LogToFile.Instance.logALineToFile("Error : Event " + eventId + " cant be subscribed", true);
						AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
						HARD_ALARM_TYPE.MODULE, HARD_ALARM_DESCRIPTION.INNER_PROGRAM_PROBLEM, 0, HARD_ALARM_STATUS.AUTO_NOT_RESETABLE,
						ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
						break;
				}
			}
        }
		
		/// <summary>
		/// Local handlers run before ExecuteIOMsg is told of the success.
		/// </summary>
		public void eventOnCANSucceeded(int eventId)
		{
			LogToFile.Instance.logALineToFile("IOMessageHandler.eventOnCANSucceeded : eventId = " + eventId, false);
			LogToFile.Instance.logALineToFile("del;IO_eS;bwIOMHa;1", false, EXTENDED_LOGGING.DELEGATES);
			raiseEvent(eventId);
			ExecuteIOMsg.Instance.eventOnCANSucceeded(eventId);
			LogToFile.Instance.logALineToFile("del;IO_eS;bwIOMHa;-1", false, EXTENDED_LOGGING.DELEGATES);
		}
		
		private void raiseEvent(int eventId)
		{
			LogToFile.Instance.logALineToFile("raiseEvent : " + eventId, true);
			// Handlers run synchronously while the lock is held, and each event field is then set
			// to null, so a subscription fires at most once. Because the monitor is re-entrant, a
			// handler that subscribes again for the same id does not block, but that new
			// subscription is cleared by the reset that follows.
			lock(this)
			{
				switch (eventId)
				{
					case 1:
						if (CanEvent1 != null) CanEvent1(this, new CANEventArgs(eventId));
						CanEvent1 = null;
						break;

					case 2:
						if (CanEvent2 != null) CanEvent2(this, new CANEventArgs(eventId));
						CanEvent2 = null;
						break;

					case 3:
						if (CanEvent3 != null) CanEvent3(this, new CANEventArgs(eventId));
						CanEvent3 = null;
						break;

					case 4:
						if (CanEvent4 != null) CanEvent4(this, new CANEventArgs(eventId));
						CanEvent4 = null;
						break;

					case 5:
						if (CanEvent5 != null) CanEvent5(this, new CANEventArgs(eventId));
						CanEvent5 = null;
						break;

					case 6:
						if (CanEvent6 != null) CanEvent6(this, new CANEventArgs(eventId));
						CanEvent6 = null;
						break;

					case 7:
						if (CanEvent7 != null) CanEvent7(this, new CANEventArgs(eventId));
						CanEvent7 = null;
						break;

					case 8:
						if (CanEvent8 != null) CanEvent8(this, new CANEventArgs(eventId));
						CanEvent8 = null;
						break;

					case 9:
						if (CanEvent9 != null) CanEvent9(this, new CANEventArgs(eventId));
						CanEvent9 = null;
						break;

					case 10:
						if (CanEvent10 != null) CanEvent10(this, new CANEventArgs(eventId));
						CanEvent10 = null;
						break;
						
					default:
						LogToFile.Instance.logALineToFile("Error : eventOnCANSucceeded " + eventId, true);
						AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
						HARD_ALARM_TYPE.MODULE, HARD_ALARM_DESCRIPTION.INNER_PROGRAM_PROBLEM, 0, HARD_ALARM_STATUS.AUTO_NOT_RESETABLE,
						ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
						break;
				}


			}
		}

		public void eventOnCANFailed(int eventId)
		{
			LogToFile.Instance.logALineToFile("del;IO_eF;bwIOMHa;1", false, EXTENDED_LOGGING.DELEGATES);
			// No error code is passed to this alarm, so it is always 0.
			int errorCode = 0;
            AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
				HARD_ALARM_TYPE.MODULE, HARD_ALARM_DESCRIPTION.CAN_EVENT_FAILED, 0, HARD_ALARM_STATUS.AUTO_NOT_RESETABLE,
				ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, errorCode, 0, 0, 0, 0, 0));

			// On failure the observer entry stays in the table and the event handlers are not
			// cleared, so they remain attached until a later success raises the event.
			IIOMessageObserver observer = (IIOMessageObserver)eventSubscribers[eventId];

			if (observer != null)
			{
				observer.eventOnCANFailed(eventId);
			}
			// ExecuteIOMsg is told last, after the hard alarm and the registered observer.
			ExecuteIOMsg.Instance.eventOnCANFailed(eventId);
			LogToFile.Instance.logALineToFile("del;IO_eF;bwIOMHa;-1", false, EXTENDED_LOGGING.DELEGATES);
		}

        public void errorOnModule(int moduleId, int errorCode, string subCode)
        {
			// The two conditions are exact complements, so each code takes one branch. Codes 10,
			// 11, 21, 22 and 23 give a resettable soft alarm carrying the module id and code, and
			// any other code gives a hard alarm.
			if (errorCode != 10 && errorCode != 11 && errorCode != 21 && errorCode != 22 && errorCode != 23)
			{
				// Only code 13 also re-initialises the module, and it does so before the hard
				// alarm is raised. For example, code 13 on module 4 calls initModule(4) and then
				// reports the failure.
				if (errorCode == 13)
				{
					AlarmController.Instance.initModule(moduleId);
				}
				AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
					HARD_ALARM_TYPE.MODULE, HARD_ALARM_DESCRIPTION.MODULE_FAILED, 0, HARD_ALARM_STATUS.AUTO_NOT_RESETABLE,
					ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, moduleId, errorCode, 0, 0, 0, 0));
			}
			else if (errorCode == 10 || errorCode == 11 || errorCode == 21 || errorCode == 22 || errorCode == 23)
			{
				SoftAlarm sa = new SoftAlarm(0, SOFT_ALARM_CODE.MODULE_ERROR, SOFT_ALARM_STATUS.AUTO_AND_MANUAL_RESETABLE, Clock.Instance.getTime(), ProgramClock.Instance.getTime());
				sa.Int1 = moduleId;
				sa.Int2 = errorCode;
				AlarmController.Instance.systemSoftAlarm(sa);

			}
        }

        public void errorOnCANInterface(int CANInterfaceId, int errorCode)
        {
			// Codes 11, 33, 34 and 35 give a soft alarm, 97 and 98 re-initialise CAN and then
			// raise a hard alarm, and every other code raises the hard alarm straight away.
			if (errorCode != 11 && errorCode != 33 && errorCode != 34 && errorCode != 35 && errorCode != 98 && errorCode != 97)
			{
				AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
					HARD_ALARM_TYPE.MODULE, HARD_ALARM_DESCRIPTION.CAN_INTERFACE_FAILED, 0, HARD_ALARM_STATUS.AUTO_NOT_RESETABLE,
					ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, errorCode, 0, 0, 0, 0, 0));
			}
			else if (errorCode == 11 || errorCode == 33 || errorCode == 34 || errorCode == 35)
			{
				SoftAlarm sa = new SoftAlarm(0, SOFT_ALARM_CODE.CAN_INTERFACE_ERROR, SOFT_ALARM_STATUS.AUTO_AND_MANUAL_RESETABLE, Clock.Instance.getTime(), ProgramClock.Instance.getTime());
				sa.Int1 = CANInterfaceId;
				sa.Int2 = errorCode;
				AlarmController.Instance.systemSoftAlarm(sa);

			}
			else if (errorCode == 98 || errorCode == 97)
			{
				//special treatment
				//reinit CAN
				if (!initingCAN)
				{
					// initCAN is called synchronously between setting and clearing the flag. A 97
					// or 98 that arrives while it is running finds the flag set and is dropped
					// without an alarm.
					initingCAN = true;
					AlarmController.Instance.initCAN();
					initingCAN = false;
					AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
					HARD_ALARM_TYPE.MODULE, HARD_ALARM_DESCRIPTION.CAN_INTERFACE_FAILED, 0, HARD_ALARM_STATUS.AUTO_NOT_RESETABLE,
					ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, errorCode, 0, 0, 0, 0, 0));
				}
			}
        }
        
        /// <summary>
        /// This is an empty implementation of the observer callback, so anything delivered to it
        /// here has no effect.
        /// </summary>
        public void CanEvent(object sender, CANEventArgs args)
        {
           
        }
	}
}

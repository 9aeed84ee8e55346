/*
 * Acts as the process-wide entry point: a lazily created singleton that opens the serial port,
 * starts the command handler thread, queues periodic modem checks from two timers and relays
 * results to subscribers through events. Other classes report outcomes by calling the Set methods,
 * which raise the matching event only when it has subscribers.
 */
namespace SMSGateway
{
	using System;
	using System.Collections;
	using System.Threading;
	using System.Timers;
	

	/// <summary>
	/// the main is the interface between the client and the sms modem.
	/// </summary>
	public class Main : IDisposable
	{
		public delegate void CommandObjectDelegate(int id,bool status, ERROR_CODE error);
		
		public delegate void NewSmsDelegate(ArrayList Messages);
		
		public delegate void IlligalPinDelegate();
		
		public delegate void LostNetworkDelegate();
		
		public event CommandObjectDelegate CommandSendEvent;
		
		public event NewSmsDelegate NewSmsEvent;
		
		public event IlligalPinDelegate IlligalPin;
		
		public event LostNetworkDelegate LostNetwork;
		
		private static Main instance;
		
		/// <summary>
		/// Fires every 60 seconds and starts in the private constructor, so the first access to
		/// Instance begins polling.
		/// </summary>
		private System.Timers.Timer pinTimer=new System.Timers.Timer(60000);
		
		/// <summary>
		/// 21,600,000 ms is six hours between scheduled modem resets.
		/// </summary>
		private System.Timers.Timer resetTimer=new System.Timers.Timer(21600000);
		
		private string pin_code="";
		
		private bool read_and_delete_new_sms=true;
		
		private Main()
		{
			this.pinTimer.SynchronizingObject=null;
			this.pinTimer.Elapsed+=new ElapsedEventHandler(pinTimer_Elapsed);
			this.pinTimer.AutoReset=true;
			this.pinTimer.Start();
			
			this.resetTimer.SynchronizingObject=null;
			this.resetTimer.Elapsed+=new ElapsedEventHandler(resetTimer_Elapsed);
			this.resetTimer.AutoReset=true;
			this.resetTimer.Start();
		}
		
		public void InitCommunication(string port,string pin_code)
		{
			this.pin_code=pin_code;
			ObjectHolder.Instance.Port=port;
			ObjectHolder.Instance.IsConnected();
			this.startNewCommandHander();
			System.Threading.Thread.Sleep(1000);
			
			
			
			// Each call adds another pair of handler subscriptions, so calling this twice makes
			// each internal handler run twice per event.
			this.NewSmsEvent+=new NewSmsDelegate(Instance_NewSmsEvent);
			
			this.CommandSendEvent+=new CommandObjectDelegate(Instance_SendEvent);
			if (ObjectHolder.Instance.IsConnected())
			{
 				CommandObject.SendPinStatus();	
			}
		}
		
		public void closeCommunication()
		{
			SerialCom.Instance.Close();
		}
		
		public string PinCode
		{
			get
			{
				return pin_code;
			}
			set
			{
				pin_code=value;
				/* this is automatic in the command handler, but if a wrong pincode was entered it is not picked up!*/
				if (ch==null)	startNewCommandHander();
			}
		}
		
		public bool ReadAndDeleteNewSms
		{
			get
			{
				return read_and_delete_new_sms;
			}
			set
			{
				read_and_delete_new_sms=value;
			}
		}
		
		public static Main Instance
		{
			get
			{                                                                         
				if (instance == null)                             
				{                             
					instance = new Main();                             
				}                             

				return instance;             
			}                         
		}
		
		CommandHandler ch;
		
		public void SetSendEvent(int id,bool status, ERROR_CODE error)
		{
			if (this.CommandSendEvent!=null)
				this.CommandSendEvent(id,status,error);
		}

		public void SetSMSEvent(ArrayList sms_list)
		{
			if (this.NewSmsEvent!=null)
				this.NewSmsEvent(sms_list);
		}
		
		
		public void SetIlligalPin()
		{
			// Stops the current handler loop after its present sleep and drops it, so setting
			// PinCode afterwards starts a new handler thread.
			if (ch!=null) {ch.Run=false;ch=null;}

			if (this.IlligalPin!=null)
				this.IlligalPin();
		}
		
		
		public void setLostNetwork()
		{
			if (this.LostNetwork!=null)
				this.LostNetwork();
		}
		
		private void startNewCommandHander()
		{
			Thread t=new Thread(new ThreadStart(this.StartCommandThread));
			// A background thread does not keep the process alive once the foreground threads end.
			t.IsBackground = true;
			t.Start();
		}
		
		public void StartCommandThread()
		{
			// ch is assigned on the new thread, so it can still be null just after
			// startNewCommandHander returns.
			ch = new CommandHandler();
			ch.start();
			
			
		}

		private void Instance_NewSmsEvent(ArrayList messages)
		{
			Console.WriteLine("Found SMS's: " + messages.Count);
		}
		
		private void Instance_SendEvent(int id, bool status,ERROR_CODE error)
		{
			// Any send event raised while a PIN or PIN_STATUS command is current sets PinCodeOk to
			// that event's status.
			if (ObjectHolder.Instance.CurrentCommandObject.CommandType==COMMANDTYPE.PIN_STATUS ||
				ObjectHolder.Instance.CurrentCommandObject.CommandType==COMMANDTYPE.PIN)
			{
				ObjectHolder.Instance.PinCodeOk=status;
			}
		}
		
		
		
		public void Dispose()
		{
			SerialCom.Instance.Close();
		}

		private void pinTimer_Elapsed(object sender,ElapsedEventArgs e)
		{
			// Exceptions are caught and discarded, so a failed tick raises nothing on the timer
			// thread.
			try 
			{
				CommandObject.SendPinStatus();
				
				// Tick how long a sms has been in queue
				ObjectHolder.Instance.IncreaseTimeoutCountUp();

				CommandObject.SendNetworkStatus();
				
			} 
			catch(Exception ee) 
			{
				String msg=ee.Message;
			}
		}
		private void resetTimer_Elapsed(object sender,ElapsedEventArgs e)
		{
			Console.WriteLine("Scheduled reset SMS modem");
			CommandObject.SendModemReset ();
			// Queued after the reset so that the +CPIN reply drives PIN entry and the later setup
			// commands again.
			CommandObject.SendPinStatus();
		}
	}
}

namespace SMSGateway
{
	using System.Collections;

	/// <summary>
	/// Wrapper class used as messageobject in commandArray.
	/// </summary>
	public class CommandObject
	{
		/// <summary>
		/// -1111 marks an object that was never added to the queue. AddCommand replaces it with a
		/// positive id.
		/// </summary>
		private int commandId=-1111;
		
		private string[] commands;
		
		private COMMANDTYPE commandType;
		
		/// <summary>
		/// A failed command is re-queued at most three times after its first send.
		/// </summary>
		private int retries=3;
		
		private int event_time_to_live;
		
		private string sms_index="";
		
		
		public CommandObject(string[] commands,COMMANDTYPE type)
		{
			System.Console.WriteLine("CommandType added : " + type.ToString());
			this.commands=commands;
			this.commandType = type;
			// Time to live is counted in pinTimer ticks of 60 s each.
			event_time_to_live=event_time_to_live_initial=5;
		}
		
		public ArrayList CommandList
		{
			// Returns a new copy each call, so changing the list does not change the stored
			// commands.
			get 
			{ return new ArrayList(this.commands); }
		}
		
		public COMMANDTYPE CommandType
		{
			get
			{ return this.commandType; }
		}
		
		public int ObjectId
		{
			set
			{
				this.commandId=value;
			}
			get
			{
				return this.commandId;
			}
		}
		
		public int Retries
		{
			set
			{
				this.retries=value;
			}
			get
			{
				return this.retries;
			}
		}
		
		public string SmsIndex
		{
			set
			{
				this.sms_index=value;
			}
			get
			{
				return this.sms_index;
			}
		}

		private int event_time_to_live_initial;				
		public int TimeLeftToLive
		{
			set
			{
				this.event_time_to_live=value;
			}
			get
			{
				return this.event_time_to_live;
			}
		}
		
		
		#region Static methods - return CommandObject
		/// <summary>
		/// The PIN_STATUS type gives this the top priority and lets it run during init.
		/// </summary>
		public static CommandObject SendNetworkStatus()
		{
			// needed to get answer of network connection is lost!
			
			return new CommandObject(new string[]{"AT+CREG?",
								"AT+CSQ"},					//signal quality report
								COMMANDTYPE.PIN_STATUS);		// HIGH priority
		}
		
		/// <summary>
		/// Sets command object storage for incomming messages to  stored in memory
		/// </summary>
		/// <returns></returns>
		public static void SendPreferedSmsStorage(string storage_number)
		{
			const string pre="AT+CPMS=\"";
			// For example, storage "SM" gives AT+CPMS="SM","ME","ME".
			const string pos="\",\"ME\",\"ME\"";
			
			ObjectHolder.Instance.AddCommand(new CommandObject(new string[]{pre+storage_number+pos},COMMANDTYPE.SETTINGS));
		}

		public static void SendPinStatus()
		{
			// The event fires at once with the id from AddCommand (-1 if a PIN status query is
			// already queued) and the stored PinCodeOk, not the modem's answer.
			Main.Instance.SetSendEvent(
				ObjectHolder.Instance.AddCommand(
					new CommandObject(new string[]{"AT+CPIN?"},COMMANDTYPE.PIN_STATUS)),
					ObjectHolder.Instance.PinCodeOk,
					ERROR_CODE.NO_ERROR
				);
		}

		/// <summary>
		/// Resets the SMS modem
		/// 
		/// This is method is called every 6th hour, in order to keep the modem fresh
		/// 
		/// Turned off because there seems to be a py memory leak that might be the reason for the restarts!!!
		/// </summary>
		public static void SendModemReset()
		{
		}
		
		public static void SendPin(string pin_code)
		{
			ObjectHolder.Instance.AddCommand(new CommandObject(new string[] {"AT+CPIN=\"" + pin_code + "\""},COMMANDTYPE.PIN));
		}
		
		public static void SendRecieveNewSmsInfoFromModem()
		{
			ObjectHolder.Instance.AddCommand(new CommandObject(new string[] {"AT+CNMI=2,1"},COMMANDTYPE.RECIEVE_SMS_INFO));
		}
		
		public static CommandObject SendDeleteSmsMsg(string sms_index)
		{
			return new CommandObject (new string[]{"AT+CMGD=" + sms_index},COMMANDTYPE.NONE);
		}		

		#endregion
		#region Static methods - used internaly
		internal static void SendReadSmsFromIndex(string sms_index)
		{
			// Each of the three commands is its own list entry. For example,
			// index 17 gives "AT+CSDH=1", "AT+CMGF=1" and "AT+CMGR=17".
			ObjectHolder.Instance.AddCommand(new CommandObject (new string[]{"AT+CSDH=1", "AT+CMGF=1", "AT+CMGR=" + sms_index},COMMANDTYPE.SMS_IN));
		}
	}
	#endregion
}

/*
 * Builds queued modem tasks: each static Send method creates a CommandObject, fills its list with
 * the AT command strings the task needs, and enqueues it through ObjectHolder.AddCommand. It
 * returns the id assigned there, or -1 when nothing was queued. The object then carries the task's
 * type, retry count and remaining lifetime while the command handler sends it and the serial reply
 * handler judges the answer.
 */
using System;
using System.Collections;

namespace SMSGateway
{
	public class CommandObject
	{
		/// <summary>
		/// is a value that is used for adding the CommandObject to the ObjectHolderobject
		/// </summary>
		private int objectId;
		
		/// <summary>
		/// is used for determine what type the CommandObject have
		/// </summary>
		private COMMANDTYPE co_type;

		/// <summary>
		/// is a list that contains all individual AT-commands which is needed for  one full task.
		/// </summary>
		private ArrayList command_list;
		
		/// <summary>
		/// index is needed for knowing what sms is being deleted. When a Delete Sms message has recieved an Ok response from the modem this variable is used to know what smsmessage that is to be deleted.
		/// </summary>
		private string sms_index;

		/// <summary>
		/// is only needed during the SMS-OUT task.
		/// </summary>
		private int retries = 5;

		/// <summary>
		/// Decremented once per pin-timer tick while the command waits in the queue; a command
		/// still queued when this is 0 is dropped with SEND_TIMEOUT, so the default of 1 lasts two
		/// ticks.
		/// </summary>
		private int timeLeftToLive = 1;

        public CommandObject()
		{
			// Stays -1 until AddCommand assigns a queue id.
			objectId = -1;
			co_type = COMMANDTYPE.NONE;
			command_list = new ArrayList();
			sms_index = "";
 		}

		#region Properties
		public int ObjectId
		{
			get
			{
				return objectId;
			}
			set
			{
				objectId = value;
			}
		}

		public COMMANDTYPE CommandType
		{
			get
			{
				return co_type;
			}
			set
			{
				co_type = value;
			}
		}

		public ArrayList CommandList
		{
			get
			{
				return command_list;	
			}
		}

		public string SmsIndex
		{
			get
			{
				return sms_index;
			}
			set
			{
				sms_index = value;
			}
		}

		public int Retries
		{
			get
			{
				return retries;
			}
			set
			{
				retries = value;
			}
		}

		public int TimeLeftToLive
		{
			get
			{
				return timeLeftToLive;
			}
			set
			{
				timeLeftToLive = value;
			}
		}
		#endregion

		#region Static methods
		/// <summary>
		/// Throws ArgumentException on any control character, such as '\r', or on ';' in a value
		/// spliced into an AT command; null returns without being checked.
		/// </summary>
		private static void CheckCommandArgument(string value, string name)
		{
			if(value == null)
			{
				return;
			}
			foreach(char c in value)
			{
				if(char.IsControl(c) || c == ';')
				{
					throw new ArgumentException("Invalid character in AT command parameter.", name);
				}
			}
		}

		public static int SendPin(string pin)
		{
			CheckCommandArgument(pin, "pin");
			CommandObject command_Object = new CommandObject();
			command_Object.CommandType = COMMANDTYPE.PIN;
			command_Object.CommandList.Add("AT+CPIN=" + pin + "\r");
			
			return ObjectHolder.Instance.AddCommand(command_Object);
		}

		public static int SendPinStatus()
		{			
			CommandObject command_Object = new CommandObject();
			command_Object.CommandType = COMMANDTYPE.PIN_STATUS;
			command_Object.CommandList.Add("at+cpin?\r");
			
			// Yields -1 when a PIN_STATUS object is already waiting in the queue, because
			// AddCommand keeps only one of them.
			return ObjectHolder.Instance.AddCommand(command_Object);
		}

		public static int SendNetworkStatus()
		{
			CommandObject command_Object = new CommandObject();
			command_Object.CommandType = COMMANDTYPE.NETWORK_STATUS;
			command_Object.CommandList.Add("at+creg?\r");
			
			return ObjectHolder.Instance.AddCommand(command_Object);
		}

		public static int SendModemReset()
		{
			CommandObject command_Object = new CommandObject();
			command_Object.CommandType = COMMANDTYPE.MODEM_RESET;
			command_Object.CommandList.Add("at+cfun=0,1\r");
			
			return ObjectHolder.Instance.AddCommand(command_Object);
		}

		public static int SendSmsAsPDU(string recieve_no, string msg)
		{
			CheckCommandArgument(recieve_no, "recieve_no");
			CommandObject command_Object = new CommandObject();
			command_Object.CommandType = COMMANDTYPE.SMS_OUT;
			command_Object.CommandList.Add("AT+CMGF=0\r");
			SmsMessageOut sms = new SmsMessageOut(msg,recieve_no);
			string PDU = sms.getPDU();
			
			// The PDU is hex text with two characters per octet; for a 40-character PDU the octet
			// count is 20 and the command becomes AT+CMGS=19.
			int pduLength = PDU.Length;
		
			pduLength = pduLength / 2;
			
			// Use the minus char because we have added something extra at the beginning
			command_Object.CommandList.Add("AT+CMGS="+ (pduLength-1) +"\r");
			command_Object.CommandList.Add(PDU);
			// Character 26 (Ctrl-Z) ends the message body that follows AT+CMGS.
			command_Object.CommandList.Add(((char)26).ToString());
			int id = ObjectHolder.Instance.AddCommand(command_Object);
			if(id == -1)
			{
				Console.WriteLine("Fy---------------------------------------");
			}
			return id;
		}

        public static int SendSmsAsText(string recieve_no, string msg)
        {
            CheckCommandArgument(recieve_no, "recieve_no");
            CommandObject command_Object = new CommandObject();
            command_Object.CommandType = COMMANDTYPE.SMS_OUT;
            // Text mode is selected here, while SendSmsAsPDU selects PDU mode with AT+CMGF=0, so
            // each SMS object sets the mode it needs before sending.
            command_Object.CommandList.Add("AT+CMGF=1\r");
            command_Object.CommandList.Add("at+cmgs=\"" + recieve_no + "\"\r");
            command_Object.CommandList.Add(msg);
            command_Object.CommandList.Add(((char)26).ToString());
            return ObjectHolder.Instance.AddCommand(command_Object);
        }

		public static int SendRecieveNewSmsInfoFromModem()
		{
			CommandObject command_Object = new CommandObject();
			command_Object.CommandType = COMMANDTYPE.RECIEVE_SMS_INFO;
			command_Object.CommandList.Add("at+cnmi=1,1,0,0,1\r");
			
			return ObjectHolder.Instance.AddCommand(command_Object);
		}

		public static int SendPreferedSmsStorage(string storage)
		{
			CheckCommandArgument(storage, "storage");
			CommandObject command_Object = new CommandObject();
			command_Object.CommandType = COMMANDTYPE.STORAGE;
			command_Object.CommandList.Add("AT+CPMS=\"" + storage + "\"\r");
			
			return ObjectHolder.Instance.AddCommand(command_Object);
		}

		public static int SendReadSmsFromIndex(string index)
		{
			CheckCommandArgument(index, "index");
			CommandObject command_Object = new CommandObject();
			// Kept on the object so that, after an OK reply, the serial handler can parse it into
			// the decoded message and queue the matching delete.
			command_Object.SmsIndex = index;
			command_Object.CommandType = COMMANDTYPE.SMS_IN;
			command_Object.CommandList.Add("AT+CMGR=" + index+ "\r");
			
			return ObjectHolder.Instance.AddCommand(command_Object);
		}

		public static int SendDeleteSmsMsg(string index)
		{
			CheckCommandArgument(index, "index");
			CommandObject command_Object = new CommandObject();
			command_Object.CommandType = COMMANDTYPE.DELETE_SMS;
			command_Object.CommandList.Add("AT+CMGD="+ index + "\r");
			
			return ObjectHolder.Instance.AddCommand(command_Object);
		}

		#endregion
	}
}

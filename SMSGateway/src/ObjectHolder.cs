namespace SMSGateway
{
	using System;
	using System.Collections;
	
	/// <summary>
	///  The ObjectHolder contains the commandlist and the modem status
	/// </summary>
	public class ObjectHolder
	{
		
		/// <summary>
		/// Created on the first access of Instance.
		/// </summary>
		private static ObjectHolder instance;
		
		/// <summary>
		/// Process data has no connection with status of the modem
		/// This only feedbacks for commandhandler.
		/// </summary>
		private bool processing_data;
		
		/// <summary>
		/// Starts true. Until the AT+CNMI command gets OK, GetNextCommandObject hands out only
		/// types up to SMS_IN.
		/// </summary>
		private bool init_state = true;
		
		private bool pin_code_ok;
		
		private bool isProcessingCommandArray;
		
		private INIT_STATE_PROGRESS initStateProgess;
		
		private CommandObject current_command_object;
		
		/// <summary>
		/// Vector containing commands to send
		/// </summary>	
		private ArrayList commandList = new ArrayList();
		
		private int messageId;
		
		private string sms_index="";
		
		private string port="COM1";
		
		private ObjectHolder()
		{
			this.messageId=0;
		}

		public bool PinCodeOk
		{
			get
			{
				return pin_code_ok;
			}
			set
			{
				this.pin_code_ok=value;
			}
		}
		
		public bool InitState
		{
			get
			{
				return init_state;
			}
			set
			{
				this.init_state=value;
			}
		}
		
		public CommandObject CurrentCommandObject
		{
			get
			{ return current_command_object;}
			set
			{ this.current_command_object=value;	}
		}
		
		public bool IsProcessingCommandArray
		{
			get
			{ return isProcessingCommandArray; }
			set
			{ this.isProcessingCommandArray=value;  }
		}
		
		public bool IsProcessingCommand
		{
			get
			{ return processing_data; }
			set
			{ this.processing_data = value; }
		}

		public int CommandListCount 
		{ 	
			get
			{ return this.commandList.Count; 	}
		}
		
		
		public string Port
		{
			set
			{
				this.port=value;
			}
			get
			{
				return this.port;
			}
		}
		
		/// <summary>
		/// Add new command object to the current command list
		/// </summary>
		/// <param name="co"></param>
		/// <returns>Returns the command object id on added commands, 
		///  Returns -1 on a pin status Commandobject, if "Get pin status request" allready exist in current commandlist</returns>
		public int AddCommand(CommandObject co)
		{
			// Returns -1 when a PIN_STATUS command is already queued. Ids start at 1 and grow by
			// one per added command, so a re-queued retry gets a new id.
			int ret_value=-1;
			lock(this.commandList)		
			{
				// Only add ( Get pin status request commands - only once at a time
				if (co.CommandType==COMMANDTYPE.PIN_STATUS) 
				{
					foreach (CommandObject c in this.commandList)
					{
						if (c.CommandType==COMMANDTYPE.PIN_STATUS)
						{
							return -1;
						}
					}
				}

				this.messageId++;
				co.ObjectId=this.messageId;
				this.commandList.Add(co);
				ret_value=messageId;
			}
			return ret_value;	
		}
		
		/// <summary>
		/// If the command list contains commands to send, 
		/// the highest priority is chosen.
		/// 
		/// The chosen command will be removed from the commandList!
		/// </summary>
		/// <returns>the next command to send</returns>
		public CommandObject GetNextCommandObject()
		{
			lock(this.commandList)
			{
				CommandObject ret_value=null;
				if (this.commandList.Count>0)
				{
					
					// A lower COMMANDTYPE value means higher priority. On a tie the earliest
					// queued command wins, because only a strictly lower value replaces the pick.
					int priority=99;
					
					foreach(CommandObject e in this.commandList)
					{
						if ((int)e.CommandType<priority)
						{
							priority=(int)e.CommandType; // new priority
							ret_value=e;
						}
					} 
				
					// During init the picked command stays in the list, because Remove(null)
					// removes nothing.
					if (this.init_state && ((int)ret_value.CommandType>(int)COMMANDTYPE.SMS_IN))
					{
						// The comm port must be initialized before other commands are send!
						ret_value=null;
					}
					
					this.commandList.Remove(ret_value);
				}
				return ret_value;
			}
		}
		
		
		/// <summary>
		/// If the port is offline, it is reconfigured at 19200 baud with no handshake (code 2)
		/// before opening. Returns false when the open fails or throws.
		/// </summary>
		public bool IsConnected()
		{
			try
			{	
				
				bool reconnect=false;
				if (!SerialCom.Instance.Online)
				{
					SerialCom.Instance.initPort(this.port, 19200, 2);
					reconnect=true;
				}
				
				if (SerialCom.Instance.Online || 
					SerialCom.Instance.Open() )
				{
					Console.WriteLine("COM port connection OK");
					return true;
				}
				Console.WriteLine("COM port connection Error");
				return false;
			}
			catch (Exception e)
			{
				Console.WriteLine("Error connection to the phone");
				return false;
			}
		}
		
		
		public static ObjectHolder Instance
		{
			get
			{                                                                         
				if (instance == null)                             
				{                             
					instance = new ObjectHolder();                             
				}                             

				return instance;             
			}                         
		}
		
		/// <summary>
		/// Check response text 
		/// </summary>
		/// <param name="inText"></param>
		/// <returns>Return status of text (true/false)<bool>true-> Text is not ok!, need handling</bool></returns>
		public bool onInATText(string inText)
		{
				// An OK while the AT+CNMI command is current ends initialisation, and from then on
				// every command type is released.
				if (current_command_object.CommandType==COMMANDTYPE.RECIEVE_SMS_INFO && inText.IndexOf("OK")>-1)
				{					
					initStateProgess=INIT_STATE_PROGRESS.READY;
					init_state=false;		
				}
				
			
			// If error on a get pin request and pin has not been entered
			if (initStateProgess==INIT_STATE_PROGRESS.PENDING_PIN_STATUS && inText.IndexOf("ERROR")!=-1)
			{
				initStateProgess=INIT_STATE_PROGRESS.PIN_NOT_ENTERED;
				Main.Instance.SetIlligalPin();
				return true;
			}
			
			if (Main.Instance.ReadAndDeleteNewSms && inText.StartsWith("+CMTI:"))
			{
				Console.WriteLine("New SMS in phone");
				string[] fields=null;
				// "+CMTI: \"SM\",17";
				fields=inText.Split(new char[]{','});
				// "+CMTI: \"SM\",17" split on ',' gives the index "17".
				sms_index=fields[1].Trim();
				
				// "+CMTI: \"SM\",17" -> "SM"
				string memory="";
				try
				{
					memory=inText.Substring(inText.IndexOf("\"")+1,2);
				}
				catch (Exception e)
				{
				}
				
				// If the storage name could not be cut out, memory stays empty and no read is set
				// up.
				if (sms_index!="" && memory!="")
				{					
					CommandObject.SendPreferedSmsStorage(memory);

					CommandObject.SendReadSmsFromIndex(sms_index);
					Console.WriteLine("sms_index " + sms_index + ", Mem: " + memory);
				}
				
				return true; // notification
			}
			else if (inText.StartsWith("+CREG:"))
			{
				string[] fields=null;
				fields=inText.Split(new char[]{','});
				// A status of 1 or 5 (home network or roaming) counts as registered. For example,
				// "+CREG: 0,1" gives fields[1] = "1". Anything else falls through to the reset path
				// below and the method returns false.
				if (fields.Length>1)
				{	
					if (fields[1].IndexOf("1")!=-1 || fields[1].IndexOf("5")!=-1)
					{ return true;}
				}
				Console.WriteLine("resetting GSM...");
				Main.Instance.setLostNetwork();
				CommandObject.SendModemReset();
				
				CommandObject.SendPinStatus();
				
				// Losing the network drops back into init, so only high-priority types leave the
				// queue until the next OK to AT+CNMI.
				pin_code_ok=false;
				init_state=true;
				initStateProgess=INIT_STATE_PROGRESS.PIN_NOT_ENTERED;
			}
			else if (inText.StartsWith("+CPIN:"))
			{
				Console.WriteLine("PIN Status");
				string[] t_pin_ok=null;
				t_pin_ok=inText.Split(new char[]{' '});
				// "+CPIN: SIM PIN" means the SIM is waiting for its PIN.
				if (inText.IndexOf("SIM PIN")!=-1)
				{
					init_state=true;
					
					initStateProgess=INIT_STATE_PROGRESS.PENDING_PIN_STATUS;
					
					
					CommandObject.SendPin(Main.Instance.PinCode);
					CommandObject.SendPinStatus();
				}
				else if (inText.IndexOf("READY")!=-1)
				{
					// READY advances the state only before init has finished. Once the state is
					// READY, a periodic "+CPIN: READY" changes nothing.
					if (initStateProgess==INIT_STATE_PROGRESS.PENDING_PIN_STATUS ||
						initStateProgess==INIT_STATE_PROGRESS.PIN_NOT_ENTERED ||
						initStateProgess==INIT_STATE_PROGRESS.PIN_OK)
					{
						init_state=true;
						initStateProgess=INIT_STATE_PROGRESS.PIN_OK;
						Console.WriteLine("SMS modem: Pin Code OK - Allow communication");
	
						CommandObject.SendRecieveNewSmsInfoFromModem();
					}
				}
				return true;
			}
			
			return false;
		}
		
		
		public bool errorHandling(ERROR_CODE error)
		{
			// Returns true when the caller should report the failure: retries are used up, or the
			// command is PIN_STATUS or PIN, which are never retried. Returns false when the
			// command is re-queued, when there is no current command, or for other error codes.
			// With Retries at 3, a command goes out at most four times.
			if (error==ERROR_CODE.COMMAND_SEND_ERROR || error==ERROR_CODE.SEND_TIMEOUT)
			{
				if (error==ERROR_CODE.SEND_TIMEOUT)
				{
					CommandObject.SendPinStatus();
				}
				CommandObject current=Instance.CurrentCommandObject;
				if (current!=null)
				{
					if (current.Retries>0 && current.CommandType!=COMMANDTYPE.PIN_STATUS && current.CommandType!=COMMANDTYPE.PIN)
					{
						current.Retries-=1;
						Instance.AddCommand(current);
					}
					else
					{
						return true;
					}
				}
			}
			return false; // no error
		}
		
		public void decodeSms(string inText,CommandObject co)
		{
			// Find the text 
			string[] lines=null;
			// Both the echoed AT+CMGR line and a bare "OK" piece must be present, or nothing is
			// decoded.
			lines=inText.Split(new char[]{'\r'});
			
			bool hasOk=false, hasPDUHeader=false;
			
			foreach(string line in lines)
			{
				if(line=="OK") hasOk=true;
				
				if(line.IndexOf("AT+CMGR")!=-1) hasPDUHeader=true;
				
				if (hasOk) 
					if(hasPDUHeader) break;
			}
			
			if (!hasOk || !hasPDUHeader)
			{
				return;
			}
			

			try
			{	
				// The PDU is taken from the fourth CR-separated piece. Any index or parse
				// exception is logged and no event is raised.
				string text=lines[3].Trim();
				
				ArrayList retList=new ArrayList();
				
				if (isIncomingMessage(text))
				{
					SmsMessageIn sms=new SmsMessageIn(text,int.Parse(co.SmsIndex));
					retList.Add(sms);
					
					Main.Instance.SetSMSEvent(retList);
				}
			}
			catch(Exception e)
			{
				Console.WriteLine (e.Message + "\r\n" + e.StackTrace);
			}
		}
		
		/// <summary>
		/// The first octet gives the SMSC length in octets. For example, "07" gives an offset of
		/// (7+1)*2 = 16 hex digits, which is where the first TPDU octet starts. The message counts
		/// as incoming only when bits 0, 1 and 3 of that octet are all clear.
		/// </summary>
		private bool isIncomingMessage(string pdu)
		{
			string hexPDU = pdu;

			string oneByte = hexPDU.Substring(0,2);
			int smscLen = System.Convert.ToInt32(oneByte, 16);
			
			//jump to next semi-octet, which is the next two bytes
			int offset = (smscLen + 1) * 2;
			oneByte = hexPDU.Substring(offset, 2);
			
			//get the type of PDU (whether it is SMS-DELIVER or SMS-SUBMIT)
			int pduType = System.Convert.ToInt32(oneByte, 16);
			
			// this is an incoming message
			if ((pduType & (1+2+8)) == 0) return true;
			
			return false;
		}
		
		/// <summary>
		/// Helper method, counts down the time to live of queued commands and removes expired ones
		/// </summary>
		public void IncreaseTimeoutCountUp()
		{
			ArrayList removeList=new ArrayList();
			foreach(CommandObject co in this.commandList)
			{
				if (co.TimeLeftToLive==0)
				{
					removeList.Add(co);
					Main.Instance.SetSendEvent(co.ObjectId,false,ERROR_CODE.SEND_TIMEOUT);
				}
				else
					co.TimeLeftToLive-=1;
			}
			foreach (Object o in removeList)
			{
				commandList.Remove(o);
			}
		}
	}
}

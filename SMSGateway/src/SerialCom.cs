/*
 * Wraps the serial port as a singleton built on CommBase: sendAndReturn writes a command and arms
 * a 10-second timer, incoming bytes are assembled into lines, and each line is first offered to
 * ObjectHolder.onInATText as a possible notification. Lines that are not notifications and arrive
 * while the timer runs are collected until an OK or ERROR line ends the reply. That ending line,
 * or the timer firing, clears IsProcessingCommand so the command handler can fetch the next
 * object.
 */
namespace SMSGateway
{
	using System;
	using JH.CommBase;
	using System.Timers;

	public class SerialCom : CommBase
	{
		public class MyCommSettings: CommBaseSettings
		{
			public MyCommSettings()
			{
			}
		}

		private MyCommSettings settings;

		private string currentString="";
		private string recievingString="";
		
		private System.Timers.Timer timeOutTimer=new System.Timers.Timer();
		private int timeOutTime = 10000; // 10 sek
		private static readonly SerialCom instance = new SerialCom(); 
		private static object syncRoot = new Object();
		
		private SerialCom()
		{
			settings = new MyCommSettings();
			timeOutTimer.Elapsed+=new ElapsedEventHandler(timeOutTimer_Tick);
		}
		public static SerialCom Instance
		{
			get 
			{
				return instance; 
			}
		}
		
		public void initPort(string comPort,int baud,int handshake)
		{
			// Handshake values 0 to 3 select CTS/RTS, DSR/DTR, none and XON/XOFF; any other value
			// leaves the settings unchanged.
			switch (handshake)
			{
				case 0:
					settings.SetStandard(comPort, baud, CommBase.Handshake.CtsRts);
					break;
				case 1:
					settings.SetStandard(comPort, baud, CommBase.Handshake.DsrDtr);
					break;
				case 2:
					settings.SetStandard(comPort, baud, CommBase.Handshake.none);
					break;
				case 3:
					settings.SetStandard(comPort, baud, CommBase.Handshake.XonXoff);
					break;
				default:
					break;
			}
		}
		
		public void sendString(string s)
		{

			Console.WriteLine("SMS Modem Send: " + s);
			byte[] bytes;
			
			bytes = new byte[s.Length];
			for (int i=0;i<s.Length;i++)
			{
				// Each char is cast to a byte, which keeps only its low 8 bits, so characters
				// above 0xFF are not sent as written.
				bytes[i] = (byte)s[i];
			}
			base.Send(bytes);
		}
		public void printRecieved()
		{
		
		}
		
		protected override void OnRxException(Exception e)
		{
			Console.WriteLine("Serious error on GSM client : " + e.Message);
		}

		protected override void OnTxDone()
		{
		}
		
		/// <summary>
		/// Sends a string and start timeout watchdog
		/// </summary>
		/// <param name="s"></param>
		public void sendAndReturn(string s)
		{
			// Clears the collected reply, so only lines received after the latest command reach
			// decodeSms.
			recievingString="";
			timeOutTimer.Interval=timeOutTime;
			timeOutTimer.Enabled=true;
			this.sendString(s);
		}
		
		protected override void OnRxChar(byte ch)
		{
			
			// Lines end at a line feed (10); a carriage return stays in the line text, and
			// decodeSms later splits the collected reply on it.
			if (ch == 10)
			{
				string t = currentString;
				currentString = "";
				Console.WriteLine("SMS Modem receive: " + t);
				this.OnRxLine(t);
				return;
			}
			this.currentString += (char)ch;
		}

		protected void OnRxLine(string s)
		{			
			bool replyFinished=false;
			try
			{
			
				bool is_NotificationOnly=ObjectHolder.Instance.onInATText(s);
				if (timeOutTimer.Enabled && !is_NotificationOnly)
				{
				
					if (s.StartsWith("OK") || s.StartsWith("ERROR") || s.StartsWith("\nOK") || s.StartsWith("\nERROR")) 
					{
						timeOutTimer.Enabled=false;
						replyFinished=true;

						bool status=false;
						if (s.StartsWith("OK") || s.StartsWith("\nOK"))
							status=true;
					
						// Ignorer beskeder!
						if (status && ObjectHolder.Instance.IsProcessingCommandArray)
						{
							// IGNORER!
							return;
						}
						
						// An OK reports success at once; an ERROR raises the event only when
						// errorHandling returns true, which means the object was not re-queued for
						// another try.
						if (status)			
							Main.Instance.SetSendEvent(ObjectHolder.Instance.CurrentCommandObject.ObjectId, status, ERROR_CODE.NO_ERROR);
						else
						{							
							ERROR_CODE error= ERROR_CODE.COMMAND_SEND_ERROR;
							bool retry_error= ObjectHolder.Instance.errorHandling(error);
							if (retry_error)
								Main.Instance.SetSendEvent(ObjectHolder.Instance.CurrentCommandObject.ObjectId, status, error);
						}
						
						if (ObjectHolder.Instance.CurrentCommandObject.CommandType == COMMANDTYPE.SMS_IN ) 
						{
							if (status)
							{
								// The final OK line is appended because decodeSms parses only when
								// it finds an "OK" line.
								ObjectHolder.Instance.decodeSms(recievingString + s, ObjectHolder.Instance.CurrentCommandObject);							
								if (Main.Instance.ReadAndDeleteNewSms)			
									CommandObject.SendDeleteSmsMsg(ObjectHolder.Instance.CurrentCommandObject.SmsIndex);
							}
						}
						ObjectHolder.Instance.IsProcessingCommand=false; // finish commandlist!
					}
					else
					{
						// Any other line extends the reply and restarts the full 10-second wait.
						recievingString+=s;
						// reset timeout
						timeOutTimer.Enabled=false;
						timeOutTimer.Interval=timeOutTime;
						timeOutTimer.Enabled=true;
					}
				}
			
		}
		catch(Exception e)
		{
			Console.WriteLine(e.StackTrace);
			if (replyFinished)
				ObjectHolder.Instance.IsProcessingCommand=false;
		}
	}

		protected override CommBaseSettings CommSettings()
		{
			return settings;
		}


		private void timeOutTimer_Tick(object sender,ElapsedEventArgs e)
		{
			// Disabled first because the timer repeats by default; errorHandling then either
			// re-queues the object or returns true, and only a true result raises a SEND_TIMEOUT
			// event.
			timeOutTimer.Enabled=false;
			ObjectHolder.Instance.IsProcessingCommand=false;
			
			bool retry_error=ObjectHolder.Instance.errorHandling(ERROR_CODE.SEND_TIMEOUT);
			if (retry_error)
				Main.Instance.SetSendEvent(ObjectHolder.Instance.CurrentCommandObject.ObjectId, false, ERROR_CODE.SEND_TIMEOUT);
			
		}
	}
}

/*
 * Runs a polling loop that takes one queued command object at a time from the shared ObjectHolder
 * and writes its AT commands to the serial port. The IsProcessingCommand flag set here blocks the
 * next fetch until the serial reply handler or its timeout clears it, and Main stops the loop by
 * setting Run to false.
 */
namespace SMSGateway
{
	using System;
	using System.Collections;
	using System.Threading;
	using System.Timers;
	
	public class CommandHandler
	{
		private COMMANDTYPE current_command_type;
		public CommandHandler()
		{
			this.current_command_type=COMMANDTYPE.NONE;
		}
		
		private bool run=true;
		
		/// <summary>
		/// The startmethod
		/// </summary>
		public void start()
		{
			// Checks the queue every 2.5 seconds; any exception is logged and the loop keeps
			// running.
			while (run) {
				Thread.Sleep(2500);
				try {
					
					if (!ObjectHolder.Instance.IsProcessingCommand) {
						
						CommandObject co=null;
						
						co = ObjectHolder.Instance.GetNextCommandObject();
						if (co!=null) {
							this.current_command_type=co.CommandType;
						
							ObjectHolder.Instance.IsProcessingCommand=true;
							ObjectHolder.Instance.CurrentCommandObject=co;
							this.SendCommandList(co.CommandList);
							
							if (co.CommandType==COMMANDTYPE.PIN_STATUS)
								System.Threading.Thread.Sleep(5000);
						}
					}
				} catch (Exception e) {
				
					Console.WriteLine("Error : " + e.Message + "\n" + e.StackTrace);
				}
			}
		}

		protected void OnTimer(Object source,ElapsedEventArgs e)
		{
		}
		
		public bool Run
		{
			get
			{
				return this.run;
			}
			set
			{
				this.run=value;
			}
		}
		
		/// <summary>
		/// Sends the commands of a command list
		/// </summary>
		/// <param name="al"></param>
		protected void SendCommandList(ArrayList al)
		{
			if (!ObjectHolder.Instance.IsConnected())
			{
				Main.Instance.SetSendEvent(ObjectHolder.Instance.CurrentCommandObject.ObjectId,
				                           false,
				                           ERROR_CODE.COMMAND_SEND_ERROR);
			}
			
			int listLength=al.Count;
			
			
			int p=0;

			// While this flag is set, the serial reply handler ignores OK replies to the
			// individual commands, so only a reply that arrives after the whole list has been
			// written finishes the command object.
			ObjectHolder.Instance.IsProcessingCommandArray=true;
			foreach (string s in al)
			{	
				p++;
				System.Threading.Thread.Sleep(300);
				try
				{
					SerialCom.Instance.sendAndReturn(s);
				}
				catch (Exception e)
				{
					Console.WriteLine("Error in sms modem :" + e.Message + "\n" + e.StackTrace);
				}
			}
			
			ObjectHolder.Instance.IsProcessingCommandArray=false;
		}
	}
}

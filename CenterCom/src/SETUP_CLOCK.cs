/*
 * Holds a single 16-bit clock value and converts it to and from bytes through Parser for
 * SerialCom's fetch and store calls. Its command number 10 is also TemperatureCurve's 0x0A. Only
 * the version byte, 0 here and 1 there, differs in the request header.
 */
using System;


namespace CenterCom
{
	public struct SET_CLOCK
	{
		private short  time;
		
		public short Time
		{
			get { return time; }
			set { time = value; }
		}
	}//struct SET_CLOCK

	/// <summary>
	/// Structure that handles clock data
	/// </summary>
	public class SetClockTable : DataStruct
	{
		private SET_CLOCK  setClock = new SET_CLOCK();
		private int   	   dataSize;
		private byte       version;
		private byte       command;
		
		public SetClockTable(string commVersion) 
		{
			// 2 is the size of the one short field in SET_CLOCK.
			dataSize = 2;
			version = 0;	// Both version 0 and 1 was used
			command = 10;
		}
		
		public SetClockTable()
		{
			dataSize = 2;
			version = 0;	// Used if not used 
			command = 10;
		}
		
		public SET_CLOCK SetClock
		{
			get { return setClock; }
			set { setClock = value; }
		}
		
		public int Fill(byte[] data)
		{
			try
			{
				Parser parser = new Parser();
				int s = 0;
				// setClock is only replaced after the Parser call returns. On any exception it
				// keeps its old value and Fill returns -1.
				setClock = (SET_CLOCK)parser.bytesToObject(setClock, data, ref s);
				return 0;
			}
			catch(Exception)
			{
				return -1;
			}
		}

		public byte[] GetBytes()
		{
			try
			{
				Parser parser = new Parser();
				return parser.objectToBytes(setClock);
			}
			catch
			{
				return null;
			}
		}
		
		
		
		public int DataSize
		{
			get { return dataSize;}
		}
		public byte Version
		{
			get { return version; }
		}
		
		public byte Command
		{
			get { return command; }
		}
		
	} // Class SetClockTable
	

}//CenterCom

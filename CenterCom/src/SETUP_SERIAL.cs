using System;


namespace CenterCom
{
	/// <summary>
	/// Structure for serial port setup
	/// </summary>
	public struct SETUP_SERIAL
	{
		private byte   unit;
		private byte   baudRate;
		
		public byte Unit
		{
			get { return unit; }
			set { unit = value; }
		}
		
		public byte BaudRate
		{
			get { return baudRate; }
			set { baudRate = value; }
		}
	}// Structure Serial setup

	/// <summary>
	/// Structure that handles serial port setup data
	/// </summary>
	public class SetupSerial : DataStruct
	{
		private 		SETUP_SERIAL  setup = new SETUP_SERIAL();
		private int     dataSize;
		private byte    version;
		private byte    command;
		
		/// <summary>
		/// Constructor creating correct byte values for read/write
		/// to Serial setup table
		/// </summary>
		public SetupSerial(string commVersion)
		{
			dataSize = 2;
			version = 1;	// Both version 0 and 1 was used
			command = 9;
		}
		
		public SetupSerial() 
		{
			dataSize = 2;
			version = 1;	// Used if not used 
			command = 9;
		}
		
		public SETUP_SERIAL SETUP
		{
			get { return setup; }
			set { setup = value; }
		}
		
		/// <summary>
		/// Returns 0 on success, -1 on a parse error.
		/// </summary>
		public int Fill(byte[] data)
		{
			try
			{
				Parser parser = new Parser();
				int s = 0;
				setup = (SETUP_SERIAL)parser.bytesToObject(setup, data, ref s);
				return 0;
			}
			catch(Exception)
			{
				return -1;
			}
		}
		
		/// <summary>
		/// Returns null if serialization throws.
		/// </summary>
		public byte[] GetBytes()
		{
			try
			{
				Parser parser = new Parser();
				return parser.objectToBytes(setup);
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
		
	} //class Setup
}

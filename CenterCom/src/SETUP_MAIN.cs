/*
 * Holds four one-byte settings and converts them to and from bytes through Parser. SerialCom sizes
 * its receive buffer from DataSize and sends Version 1 and Command 11 in the header. It calls Fill
 * only when the answer is OK, and StoreData sends GetBytes before reading the record back.
 */
using System;


namespace CenterCom
{
	/// <summary>
	/// Structure for main setup
	/// </summary>
	public struct SETUP_MAIN
	{
		private byte   language;
		private byte   tempUnit;
		private byte   pressUnit;
		private byte   wSpeedUnit;
		
		public byte Language
		{
			get { return language; }
			set { language = value; }
		}
		
		public byte TempUnit
		{
			get { return tempUnit; }
			set { tempUnit = value; }
		}
		
		public byte PressUnit
		{
			get { return pressUnit; }
			set { pressUnit = value; }
		}
		
		public byte WSpeedUnit
		{
			get { return wSpeedUnit; }
			set { wSpeedUnit = value; }
		}
	}//struct Setup for COM
	
	/// <summary>
	/// Structure that handles main setup data
	/// </summary>
	public class SetupMain : DataStruct
	{
		/// <summary>
		/// SETUP_MAIN is a struct, so the SETUP getter returns a copy. Changes must be made on a
		/// local copy and assigned back through the setter before GetBytes sees them.
		/// </summary>
		private SETUP_MAIN  setup = new SETUP_MAIN();
		private int   	    dataSize;
		private byte        version;
		private byte        command;
		
		public SetupMain(string commVersion) 
		{
			// 4 equals the four one-byte fields of SETUP_MAIN.
			dataSize = 4;
			version = 1;	// Both version 0 and 1 was used
			command = 11;
		}
		
		public SetupMain()
		{
			dataSize = 4;
			version = 1;	// Used if not used 
			command = 11;
		}
		
		public SETUP_MAIN SETUP
		{
			get { return setup; }
			set { setup = value; }
		}
		
		public int Fill(byte[] data)
		{
			try
			{
				Parser parser = new Parser();
				int s = 0;
				setup = (SETUP_MAIN)parser.bytesToObject(setup, data, ref s);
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
				// Returns null instead of throwing if conversion fails. StoreData passes this
				// result straight on to Transmit.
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
		
	} // Class Setup
	

}//CenterCom

/*
 * Holds a three-byte setup record and converts it to and from the bytes that SerialCom exchanges.
 * SerialCom.FetchData allocates DataSize bytes and puts Version and Command in the request header.
 * On an OK answer it hands the bytes to Fill, while StoreData sends GetBytes and then reads the
 * record back. SerialCom.PortOk also uses a fresh SetupCenter as its probe read.
 */
using System;


namespace CenterCom
{
	/// <summary>
	/// Structure for center setup
	/// </summary>
	public struct SETUP_CENTER
	{
		private byte   rooms;
		private byte   outside;
		private byte   exhaust;
		
		public byte Rooms
		{
			get { return rooms; }
			set { rooms = value; }
		}
		
		public byte Outside
		{
			get { return outside; }
			set { outside = value; }
		}
		
		public byte Exhaust
		{
			get { return exhaust; }
			set { exhaust = value; }
		}
	}//struct Setup for COM
	
	/// <summary>
	/// Structure that handles setup center data
	/// </summary>
	public class SetupCenter : DataStruct
	{
		/// <summary>
		/// Starts as all zeros until Fill or the SETUP setter replaces it. SETUP_CENTER is a
		/// struct, so the SETUP getter returns a copy: change a local copy and assign it back.
		/// </summary>
		private SETUP_CENTER  setup = new SETUP_CENTER();
		private int   	   dataSize;
		private byte       version;
		private byte       command;
		
		public SetupCenter(string commVersion) 
		{
			// 3 matches the three one-byte fields of SETUP_CENTER.
			dataSize = 3;
			version = 2;	// Both version 0 and 1 was used
			command = 12;
		}
		
		public SetupCenter()
		{
			dataSize = 3;
			version = 2;	// Used if not used 
			command = 12;
		}
		
		public SETUP_CENTER SETUP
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
				// setup is only replaced after the Parser call returns. On any exception it keeps
				// its old value and Fill returns -1 instead of 0.
				setup = (SETUP_CENTER)parser.bytesToObject(setup, data, ref s);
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

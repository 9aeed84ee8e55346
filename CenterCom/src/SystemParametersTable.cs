/*
 * Holds one block of control parameters and converts it to and from an 18-byte buffer through
 * Parser. Fill and GetBytes both loop over dataArray, placing record i at offset i * dataSize.
 * With the single element created by the constructors, that offset is always 0. SerialCom requests
 * the block with command 0x2E and version 3.
 */
using System;
using System.Collections;

namespace CenterCom
{
	public struct SYSTEM_PARAMETERS
	{
		/// <summary>
		/// Field sizes sum to 18 bytes: ten one-byte fields plus three ushorts and one short at 2
		/// bytes each. This is the dataSize the table declares.
		/// </summary>
		private byte  pid_XP;
		private byte  pid_I;
		private byte  pid_D;
		private ushort pid_I_Time;
		private byte  humidity_Max_Heat;
		private byte  humidity_Max_Vent;
		private byte  heat_Offset;
		private ushort heat_Min_Operation;
		private ushort heat_Cycle;
		private byte  outTempLimit_XP;
		private byte  outTempLimit_Set;
		private byte  outTempLimit_Max;
		private byte  hysteresis;
		private short cool_Day;
		
		public byte Pid_XP
			{
			get { return pid_XP; }
			set { pid_XP = value; }
			}
		
		public byte Pid_I
		{
			get { return pid_I; }
			set { pid_I = value; }
		}
		
		public byte Pid_D
		{
			get { return pid_D; }
			set { pid_D = value; }
		}
		
		public ushort Pid_I_Time
		{
			get { return pid_I_Time; }
			set { pid_I_Time = value; }
		}
		
		public byte Humidity_Max_Heat
		{
			get { return humidity_Max_Heat; }
			set { humidity_Max_Heat = value; }
		}
		
		public byte Humidity_Max_Vent
		{
			get { return humidity_Max_Vent; }
			set { humidity_Max_Vent = value; }
		}
		
		public byte Heat_Offset
		{
			get { return heat_Offset; }
			set { heat_Offset = value; }
		}
		
		public ushort Heat_Min_Operation
		{
			get { return heat_Min_Operation; }
			set { heat_Min_Operation = value; }
		}
		
		public ushort Heat_Cycle
		{
			get { return heat_Cycle; }
			set { heat_Cycle = value; }
		}
		
		public byte OutTempLimit_XP
		{
			get { return outTempLimit_XP; }
			set { outTempLimit_XP = value; }
		}
		
		public byte OutTempLimit_Set
		{
			get { return outTempLimit_Set; }
			set { outTempLimit_Set = value; }
		}
		
		public byte OutTempLimit_Max
		{
			get { return outTempLimit_Max; }
			set { outTempLimit_Max = value; }
		}
		
		public byte Hysteresis
		{
			get { return hysteresis; }
			set { hysteresis = value; }
		}
		
		public short Cool_Day
		{
			get { return cool_Day; }
			set { cool_Day = value; }
		}
	}// Structure
	/// <summary>
	/// Description of SystemParametersTable.
	/// </summary>
	public class SystemParametersTable : DataStruct 
	{
		private SYSTEM_PARAMETERS[]  dataArray;
		private int   				dataSize;
		private byte       		version;
		private byte       		command;
		
		#region class DataStruct member methods
		public SystemParametersTable(string commVersion) 
		{
			// dataSize serves both as the total buffer length SerialCom reads and as the
			// per-record stride in Fill. The two agree only because the array holds one record.
			dataArray  = new SYSTEM_PARAMETERS[1];
			dataSize = 18;
			version = 3;	// Both version 0 and 1 was used
			command = 0x2E;
		}
		
		public SystemParametersTable()
		{
			dataArray  = new SYSTEM_PARAMETERS[1];
			dataSize = 18;
			version = 3;	// Used if not used 
			command = 0x2E;
		}
		
		public SYSTEM_PARAMETERS[] DataArray
		{
			get { return dataArray; }
		}
		
		public int Fill(byte[] data)
		{
			try
			{
				Parser parser = new Parser();
				int s = 0;
				for (int i = 0; i < dataArray.Length; i++)
				{
					// s is recomputed on each pass rather than carried over from the previous
					// parse. Record 0 starts at 0, and a second record would start at 18.
					s = i * dataSize;
					// Each element is assigned only after its parse returns. An exception leaves
					// that record unchanged and makes Fill return -1.
					dataArray[i] = (SYSTEM_PARAMETERS)parser.bytesToObject(dataArray[i], data, ref s);
				}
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
				// Each record's bytes are appended in array order. ToArray(typeof(byte)) turns the
				// collected boxed bytes back into one byte[].
				ArrayList list = new ArrayList();
				for (int i = 0; i < dataArray.Length; i++)
					list.AddRange(parser.objectToBytes(dataArray[i]));
				
				return (byte[])list.ToArray(typeof(byte));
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
		#endregion
	}
}

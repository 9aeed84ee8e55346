/*
 * Holds a ten-point temperature curve of 8-byte records and copies them to and from an 80-byte
 * buffer byte by byte. The explicit layout lets Fill and GetBytes work through the b0–b7 aliases,
 * while callers read low, high, day and target as typed values. The byte order of day and target
 * is reversed relative to the buffer.
 */
using System;


namespace CenterCom
{
	/// <summary>
	/// Structure for temperature points
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
	public struct TEMPERATURE
	{
		[System.Runtime.InteropServices.FieldOffset(0)]		public byte low;
		[System.Runtime.InteropServices.FieldOffset(1)]		public byte high;
		/// <summary>
		/// day overlays offsets 2–3 and target overlays offsets 4–7, the same memory that b2–b7
		/// address.
		/// </summary>
		[System.Runtime.InteropServices.FieldOffset(2)]		public short day;
		[System.Runtime.InteropServices.FieldOffset(4)]		public float target;
		
		[System.Runtime.InteropServices.FieldOffset(0)]		public byte b0;
		[System.Runtime.InteropServices.FieldOffset(1)]		public byte b1;
		
		/// <summary>
		/// b2 sits at offset 3 and b3 at offset 2, so buffer byte 2 becomes the high-order byte of
		/// day on a little-endian host. For example, buffer bytes 0x01, 0x2C give day = 0x012C =
		/// 300.
		/// </summary>
		[System.Runtime.InteropServices.FieldOffset(3)]		public byte b2;
		[System.Runtime.InteropServices.FieldOffset(2)]		public byte b3;
		
		/// <summary>
		/// b4–b7 map to offsets 7 down to 4, reversing the float. For example, buffer bytes 0x41,
		/// 0xA0, 0x00, 0x00 give target = 20.0 on a little-endian host.
		/// </summary>
		[System.Runtime.InteropServices.FieldOffset(7)]		public byte b4;
		[System.Runtime.InteropServices.FieldOffset(6)]		public byte b5;
		[System.Runtime.InteropServices.FieldOffset(5)]		public byte b6;
		[System.Runtime.InteropServices.FieldOffset(4)]		public byte b7;
		
		public byte Low
		{
			get { return low; }
			set { low = value; }
		}
		
		public byte High
		{
			get { return high; }
			set { high = value; }
		}
		
		public short Day
		{
			get { return day; }
			set { day = value; }
		}
		
		public float Target
		{
			get { return target; }
			set { target = value; }
		}
	}//TEMPERATURE
	
	/// <summary>
	/// Description of TemperatureCurve.
	/// </summary>
	public class TemperatureCurve : DataStruct
	{
		private TEMPERATURE[]  dataArray;
		private int   				dataSize;
		private byte       		version;
		private byte       		command;
		
		public TemperatureCurve(string commVersion)
		{
			dataArray  = new TEMPERATURE[10];
			// 10 records × 8 bytes = 80.
			dataSize = 80;
			version = 1;	// Used if not used 
			command = 0x0A;
		}
		
		public TemperatureCurve()
		{
			dataArray  = new TEMPERATURE[10];
			dataSize = 80;
			version = 1;	// Used if not used 
			command = 0x0A;
		}
		
		public TEMPERATURE[] DataArray
		{
			get { return dataArray; }
		}
		
		public int Fill(byte[] data)
		{
			try
			{
				int t = 0;
				// A buffer shorter than 80 bytes makes the indexing throw partway through. Records
				// already copied keep their new values and -1 is returned.
				for (int i = 0; i < 10; i++)
				{
					// Record i starts at i * 8, so record 9 spans bytes 72 to 79, the last index
					// of the buffer.
					t = i * 8;
					
					dataArray[i].b0 = data[t];
					dataArray[i].b1 = data[t + 1];
					dataArray[i].b2 = data[t + 2];
					dataArray[i].b3 = data[t + 3];
					dataArray[i].b4 = data[t + 4];
					dataArray[i].b5 = data[t + 5];
					dataArray[i].b6 = data[t + 6];
					dataArray[i].b7 = data[t + 7];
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
			    byte[] data = new byte[dataSize];
				int t = 0;
				for (int i = 0; i < 10; i++)
				{
					t = i * 8;
					
					data[t]		= dataArray[i].b0 ;
					data[t + 1] = dataArray[i].b1 ;
					data[t + 2] = dataArray[i].b2 ;
					data[t + 3] = dataArray[i].b3 ;
					data[t + 4] = dataArray[i].b4 ;
					data[t + 5] = dataArray[i].b5 ;
					data[t + 6] = dataArray[i].b6 ;
					data[t + 7] = dataArray[i].b7 ;
				}

				return data;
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
	}//class
}//namespace

/*
 * Stores four 11-byte records and copies them field by field between the records and a flat
 * 44-byte buffer, without using Parser. Record i occupies bytes i*11 through i*11+10, and Fill and
 * GetBytes use the same mapping in opposite directions.
 */
using System;


namespace CenterCom
{
	/// <summary>
	/// Description of SprinklerTable.
	/// </summary>
	public class SprinklerTable : DataStruct
	{
		private SPRINKLER[]  dataArray;
		private int   				dataSize;
		private byte       		version;
		private byte       		command;
		
		public SprinklerTable()
		{
			// Elements start at default values until Fill overwrites them. DataArray hands out
			// this same array, so callers can edit records in place before GetBytes reads them.
			dataArray  = new SPRINKLER[4];
			dataSize = 44;
			version = 2;	// Used if not used 
			command = 13;
		}
		
		public int Fill(byte[] data)
		{
			try
			{
				int t = 0;
				// If data is shorter than 44 bytes, the indexing throws partway through. Records
				// already copied keep their new values and -1 is returned.
				for (int i = 0; i < 4; i++)
				{
					// Record offset: for example, record 2 spans bytes 22 to 32. 4 × 11 = 44,
					// which is dataSize.
					t = i * 11;
					
					dataArray[i].b0 = data[t];
					dataArray[i].b1 = data[t + 1];
					dataArray[i].b2 = data[t + 2];
					dataArray[i].b3 = data[t + 3];
					dataArray[i].b4 = data[t + 4];
					dataArray[i].b5 = data[t + 5];
					dataArray[i].b6 = data[t + 6];
					dataArray[i].b7 = data[t + 7];
					dataArray[i].b8 = data[t + 8];
					dataArray[i].b9 = data[t + 9];
					dataArray[i].b10 = data[t + 10];
				}//end for
				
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
				for (int i = 0; i < 4; i++)
				{
					t = i * 11;
					
					data[t]		= dataArray[i].b0 ;
					data[t + 1] = dataArray[i].b1 ;
					data[t + 2] = dataArray[i].b2 ;
					data[t + 3] = dataArray[i].b3 ;
					data[t + 4] = dataArray[i].b4 ;
					data[t + 5] = dataArray[i].b5 ;
					data[t + 6] = dataArray[i].b6 ;
					data[t + 7] = dataArray[i].b7 ;
					data[t + 8] = dataArray[i].b8 ;
					data[t + 9] = dataArray[i].b9 ;
					data[t + 10] = dataArray[i].b10 ;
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
		
		public SPRINKLER[] DataArray
		{
			get { return dataArray; }
		}
	}
}

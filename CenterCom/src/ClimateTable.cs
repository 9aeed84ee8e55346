/*
 * Holds one climate record of three shorts and a byte, and converts it to and from bytes through
 * Parser. Fill hands each record and the buffer to Parser.bytesToObject and stores the returned
 * object back in the slot. GetBytes concatenates the Parser.objectToBytes output for every record.
 */
using System;
using System.Collections;

namespace CenterCom
{
	/// <summary>
	/// The three 2-byte shorts and the 1-byte field add up to the 7 bytes given as dataSize.
	/// </summary>
	public struct CLIMATE
	{
		short temperatureStart;
		short temperatureEnd;
		short day;
        byte hysterese;

        public short TemperatureStart
        {
            get { return temperatureStart; }
            set { temperatureStart = value; }
        }
        public short TemperatureEnd
        {
            get { return temperatureEnd; }
            set { temperatureEnd = value; }
        }
        public short Day
        {
            get { return day; }
            set { day = value; }
        }
        public byte Hysterese
        {
            get { return hysterese; }
            set { hysterese = value; }
        }
	}

	public class ClimateTable : DataStruct
	{
		private CLIMATE[] dataArray;
		private int dataSize;
        private byte version;
        private byte command;

		public ClimateTable(string commVersion)
		{
            dataArray = new CLIMATE[1];
            dataSize = 7;
            version = 1;
            command = 17;
		}

		public ClimateTable()
		{
            dataArray = new CLIMATE[1];
            dataSize = 7;
            version = 1;
            command = 17;
		}	

		public CLIMATE[] DataArray
		{
            get { return dataArray; }
        }

		public int Fill(byte[] data)
		{
			try
			{
				Parser parser = new Parser();
				
                int k = 0;
                for (int i = 0; i < dataArray.Length; i++)
                {
                    // k is reset from i on every pass and passed by ref, so each record starts at
                    // i * 7 regardless of what the call leaves in k.
                    k = i * 7;
                    // Any exception, including a failed cast back to CLIMATE, makes Fill return
                    // -1.
                    dataArray[i] = (CLIMATE)parser.bytesToObject(dataArray[i], data, ref k);
                }
                return 0;
			}
			catch (Exception ex)
			{
				return -1;
			}
		}

		public byte[] GetBytes()
		{
			try
			{
				Parser parser = new Parser();
				ArrayList list = new ArrayList();
				for ( int i = 0; i < dataArray.Length; i++ )
					list.AddRange( parser.objectToBytes( dataArray[i] ) );

				// The result length comes from what the parser produced, not from dataSize.
				// ToArray throws if any element is not a byte, and that exception also yields
				// null.
				return (byte[])list.ToArray( typeof( byte ) );
				
			}
			catch
			{
				return null;
			}
		}
	
        public int DataSize
        {
            get { return dataSize; }
        }

        public byte Version
        {
            get { return version; }
        }

        public byte Command
        {
            get { return command; }
        }
    }
}

/*
 * Holds five two-byte D2A records and converts them through Parser, the same way as the climate
 * table. Fill passes each record with a per-record offset to Parser.bytesToObject, and GetBytes
 * joins the Parser.objectToBytes output.
 */
using System;
using System.Collections;

namespace CenterCom
{
    public struct D2A
    {
        byte low;
        byte high;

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
    }

	public class D2ATable : DataStruct
	{
		private D2A[] dataArray;
		private int dataSize;
        private byte version;
        private byte command;

        public D2ATable(string commVersion)
		{
            dataArray = new D2A[5];
            // Five records of two bytes, low and high, give dataSize 10.
            dataSize = 10;
            version = 1;
            command = 39;
        }

        public D2ATable()
		{
            dataArray = new D2A[5];
            dataSize = 10;
            version = 1;
            command = 39;
        }	

		public D2A[] DataArray
		{
            get { return dataArray; }
			set { dataArray = value; }
		}
		
		public int Fill(byte[] data)
		{
			try
			{
				Parser parser = new Parser();
				
                int k = 0;
                for (int i = 0; i < dataArray.Length; i++)
                {
                    // Record i starts at i * 2, so record 3 begins at byte 6. Because k is reset
                    // each pass, whatever the parser leaves in k does not carry over.
                    k = i * 2;
                    dataArray[i] = (D2A)parser.bytesToObject(dataArray[i], data, ref k);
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

				// The length follows the parser output, not dataSize; any exception returns null.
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

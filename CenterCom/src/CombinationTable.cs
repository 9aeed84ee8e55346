/*
 * Converts a table of 20 three-byte combination records to and from a 60-byte buffer. COMBINATION
 * places b0, b1 and b2 on minSpeed, fan and total in the same order, so there is no byte swapping;
 * Fill and GetBytes copy bytes at a stride of 3.
 */
using System;
using System.Runtime.InteropServices;

namespace CenterCom
{
        
    /// <summary>
    /// Each field is one byte, so offsets 0 to 2 give a 3-byte record, and 20 records fill dataSize
    /// 60.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct COMBINATION
    {
        [FieldOffset(0)]
        public byte minSpeed;
        [FieldOffset(1)]
        public byte fan;
        [FieldOffset(2)]
        public byte total;

        public byte MinSpeed
        {
            get { return minSpeed; }
            set { minSpeed = value; }
        }
        public byte Fan
        {
            get { return fan; }
            set { fan = value; }
        }
        public byte Total
        {
            get { return total; }
            set { total = value; }
        }

        [FieldOffset(0)]
        public byte b0;
        [FieldOffset(1)]
        public byte b1;
        [FieldOffset(2)]
        public byte b2;
    }


    public class CombinationTable : DataStruct
    {
        private COMBINATION[] dataArray;
        private int dataSize;
        private byte version;
        private byte command;

        public CombinationTable(string commVersion)
        {
            dataArray = new COMBINATION[20];
            dataSize = 60;
            version = 1;
            command = 44;
        }

        public CombinationTable()
        {
            dataArray = new COMBINATION[20];
            dataSize = 60;
            version = 1;
            command = 44;
        }

        public COMBINATION[] DataArray
        {
            get { return dataArray; }
        }

        /// <summary>
        /// Returns 0 once all 60 bytes are copied, or -1 if any copy throws, as with a null buffer
        /// or one under 60 bytes. Records before the failing index keep their new values.
        /// </summary>
        public int Fill(byte[] data)
        {
            try
            {
                int k = 0;
                for (int i = 0; i < 20; i++)
                {
                    // Record i starts at i * 3, so record 4 reads buffer bytes 12, 13 and 14, and
                    // record 19 ends at byte 59.
                    k = i * 3;
                    dataArray[i].b0 = data[k + 0];
                    dataArray[i].b1 = data[k + 1];
                    dataArray[i].b2 = data[k + 2];
                }
            }
            catch (Exception ex)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Builds a fresh 60-byte array in the same stride-3 order Fill uses, so its output can be
        /// fed straight back to Fill.
        /// </summary>
        public byte[] GetBytes()
        {
            try
            {
                byte[] data = new byte[dataSize];
                int k = 0;
                for (int i = 0; i < 20; i++)
                {
                    k = i * 3;
                    data[k + 0] = dataArray[i].b0;
                    data[k + 1] = dataArray[i].b1;
                    data[k + 2] = dataArray[i].b2;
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

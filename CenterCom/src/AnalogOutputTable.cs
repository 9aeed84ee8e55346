/*
 * Holds five one-byte analog output values and converts them to and from a five-byte buffer, one
 * byte per record in index order. The b0 alias shares offset 0 with analogOut, so writing either
 * one changes both.
 */
using System;
using System.Runtime.InteropServices;

namespace CenterCom
{
    [StructLayout(LayoutKind.Explicit)]
    public struct ANALOG_OUTPUT
    {
        [FieldOffset(0)]
        public byte analogOut;
        
        public byte AnalogOut
        {
            get { return analogOut; }
            set { analogOut = value; }
        }
        [FieldOffset(0)]
        public byte b0;
    }
    public class AnalogOutputTable : DataStruct
    {
        private ANALOG_OUTPUT[] dataArray;
        private int dataSize;
        private byte version;
        private byte command;

        /// <summary>
        /// The commVersion argument has no effect; this table is fixed at version 1 and five bytes.
        /// </summary>
        public AnalogOutputTable(string commVersion)
        {
            dataArray = new ANALOG_OUTPUT[5];
            dataSize = 5;
            version = 1;
            command = 41;
        }

        public AnalogOutputTable()
        {
            dataArray = new ANALOG_OUTPUT[5];
            dataSize = 5;
            version = 1;
            command = 41;
        }

        public ANALOG_OUTPUT[] DataArray
        {
            get { return dataArray; }
            set { dataArray = value; }
        }

        /// <summary>
        /// Buffer byte i becomes record i for i from 0 to 4. A null or short buffer makes it return
        /// -1, with the earlier records already changed.
        /// </summary>
        public int Fill(byte[] data)
        {
            try
            {
                int k = 0;
                for (int i = 0; i < 5; i++)
                {
                    k = i;
                    dataArray[i].b0 = data[k + 0];
                }
            }
            catch (Exception ex)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Yields a new five-byte array. If DataArray was set to null or to fewer than five entries
        /// it returns null, and entries past the fifth are ignored.
        /// </summary>
        public byte[] GetBytes()
        {
            try
            {
                byte[] data = new byte[dataSize];
                int k = 0;
                for (int i = 0; i < 5; i++)
                {
                    k = i;
                    data[k + 0] = dataArray[i].b0;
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

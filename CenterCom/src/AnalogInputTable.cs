/*
 * Holds five one-byte analog input values and moves them to and from a five-byte buffer.
 * ANALOG_INPUT puts b0 on analogIn at offset 0, so Fill writes buffer byte i into record i and
 * GetBytes reads them back in the same order.
 */
using System;
using System.Runtime.InteropServices;

namespace CenterCom
{
    [StructLayout(LayoutKind.Explicit)]
    public struct ANALOG_INPUT
    {
        [FieldOffset(0)]
        public byte analogIn;
        
        public byte AnalogIn
        {
            get { return analogIn; }
            set { analogIn = value; }
        }
        [FieldOffset(0)]
        public byte b0;
    }
    public class AnalogInputTable : DataStruct
    {
        private ANALOG_INPUT[] dataArray;
        private int dataSize;
        private byte version;
        private byte command;

        /// <summary>
        /// commVersion is ignored; five records of one byte give dataSize 5.
        /// </summary>
        public AnalogInputTable(string commVersion)
        {
            dataArray = new ANALOG_INPUT[5];
            dataSize = 5;
            version = 2;
            command = 42;
        }

        public AnalogInputTable()
        {
            dataArray = new ANALOG_INPUT[5];
            dataSize = 5;
            version = 2;
            command = 42;
        }

        public ANALOG_INPUT[] DataArray
        {
            get { return dataArray; }
            set { dataArray = value; }
        }

        /// <summary>
        /// Returns -1 if any copy throws, as with a null buffer or one under five bytes, leaving
        /// earlier records already written; otherwise returns 0.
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
        /// Returns null when DataArray was replaced by null or by an array shorter than five; only
        /// the first five entries are written.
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

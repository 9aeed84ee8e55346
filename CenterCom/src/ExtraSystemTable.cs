/*
 * Maps an 80-byte block to and from ten EXTRA_SYSTEM entries of 8 bytes each, tagged with command
 * 16 and version 1. Fill and GetBytes walk the entries in the same order and use the same offset
 * for each entry and field.
 */
using System;

namespace CenterCom
{
    public class ExtraSystemTable : DataStruct
    {
        private int dataSize = 0;
        private byte version = 0;
        private byte command = 0;
        private EXTRA_SYSTEM[] dataArray = null;

        public ExtraSystemTable() : base()
        {
            dataArray = new EXTRA_SYSTEM[10];
            dataSize = 80;
            version = (byte)1;
            command = (byte)16;
        }
        /// <summary>
        /// Entry i reads bytes i*8 to i*8+7, so entry 3 reads bytes 24 to 31. Returns 0, or -1 on
        /// any exception such as data shorter than 80 bytes. Entries before the failing one are
        /// already overwritten.
        /// </summary>
        public int Fill(byte[] data)
        {
            try
            {
                int b;
                for (int i = 0; i < 10; i++)
                {
                    b = i * 8;

                    dataArray[i].b0 = data[b];
                    dataArray[i].b1 = data[b + 1];
                    dataArray[i].b2 = data[b + 2];
                    dataArray[i].b3 = data[b + 3];
                    dataArray[i].b4 = data[b + 4];
                    dataArray[i].b5 = data[b + 5];
                    dataArray[i].b6 = data[b + 6];
                    dataArray[i].b7 = data[b + 7];
                }

                return 0;
            }
            catch (System.Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Builds a new array of DataSize bytes using the same offsets as Fill, and returns null if
        /// any exception occurs.
        /// </summary>
        public byte[] GetBytes()
        {
            try
            {
                byte[] bytes = new byte[dataSize];
                int b;
                for (int i = 0; i < 10; i++)
                {
                    b = i * 8;

                    bytes[b] = dataArray[i].b0;
                    bytes[b + 1] = dataArray[i].b1;
                    bytes[b + 2] = dataArray[i].b2;
                    bytes[b + 3] = dataArray[i].b3;
                    bytes[b + 4] = dataArray[i].b4;
                    bytes[b + 5] = dataArray[i].b5;
                    bytes[b + 6] = dataArray[i].b6;
                    bytes[b + 7] = dataArray[i].b7;
                }

                return bytes;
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
        /// <summary>
        /// Returns the live array, so changes to its elements appear in the next GetBytes.
        /// </summary>
        public EXTRA_SYSTEM[] DataArray
        {
            get { return dataArray; }
        }
    }
}

/*
 * Maps a three-byte block to and from three DIGITAL_INPUT entries, one byte per entry held in
 * field b0, tagged with command 43 and version 1. Fill copies bytes in, GetBytes copies them back
 * out in the same order, and DataSize, Version and Command describe the block.
 */
using System;

namespace CenterCom
{
    public class DigitalInputTable : DataStruct
    {
        private int dataSize = 0;
        private byte version = 0;
        private byte command = 0;
        private DIGITAL_INPUT[] dataArray = null;
        
        /// <summary>
        /// The commVersion argument is not read, so this constructor sets the same values as the
        /// parameterless one.
        /// </summary>
        public DigitalInputTable(string commVersion)
            :base()
        {
            dataArray = new DIGITAL_INPUT[3];
            dataSize = 3;
            version = (byte)1;
            command = (byte)43;
        }

        public DigitalInputTable()
            : base()
        {
            dataArray = new DIGITAL_INPUT[3];
            dataSize = 3;
            version = (byte)1;
            command = (byte)43;
        }

        /// <summary>
        /// The setter accepts an array of any length, but Fill and GetBytes still index entries 0
        /// to 2. With a shorter array they hit an exception and return -1 or null.
        /// </summary>
        public DIGITAL_INPUT[] DataArray
        {
            get { return dataArray; }
            set { dataArray = value; }
        }

        /// <summary>
        /// Returns 0 on success and -1 on any exception, for example when data is null or shorter
        /// than 3 bytes. Entries copied before the failure keep their new values, and bytes past
        /// index 2 are ignored.
        /// </summary>
        public int Fill(byte[] data)
        {
            try
            {
                int b;
                for (int i = 0; i < 3; i++)
                {
                    b = i;
                    dataArray[i].b0 = data[b];
                }

                return 0;
            }
            catch (System.Exception)
            {
                return -1;
            }
        }

        public byte[] GetBytes()
        {
            try
            {
                byte[] bytes = new byte[dataSize];
                int b;
                for (int i = 0; i < 3; i++)
                {
                    b = i;
                    bytes[b] = dataArray[i].b0;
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
    }
}

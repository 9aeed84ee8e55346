/*
 * Maps a 30-byte block to and from ten HUMIDITY entries of three bytes each, tagged with command
 * 11 and version 1. Fill and GetBytes use the same offsets.
 */
using System;

namespace CenterCom
{
    public class HumidityCurve : DataStruct
    {
        private int dataSize = 0;
        private byte version = 0;
        private byte command = 0;
        private HUMIDITY[] dataArray = null;
        
        public HumidityCurve()
            : base()
        {
            dataArray = new HUMIDITY[10];
            dataSize = 30;
            version = (byte)1;
            command = (byte)11;
        }

        public HUMIDITY[] DataArray
        {
            get { return dataArray; }
        }

        /// <summary>
        /// Entry i reads bytes i*3 to i*3+2, so entry 9 ends at byte 29. Returns 0, or -1 on any
        /// exception such as data shorter than 30 bytes. Earlier entries keep their new values.
        /// </summary>
        public int Fill(byte[] data)
        {
            try
            {
                int b;
                for (int i = 0; i < 10; i++)
                {
                    b = i * 3;
                    dataArray[i].b0 = data[b];
                    dataArray[i].b1 = data[b + 1];
                    dataArray[i].b2 = data[b + 2];
                }

                return 0;
            }
            catch (System.Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns a new 30-byte array in the same layout, or null on any exception.
        /// </summary>
        public byte[] GetBytes()
        {
            try
            {
                byte[] bytes = new byte[dataSize];
                int b;
                for (int i = 0; i < 10; i++)
                {
                    b = i * 3;
                    bytes[b] = dataArray[i].b0;
                    bytes[b + 1] = dataArray[i].b1;
                    bytes[b + 2] = dataArray[i].b2;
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

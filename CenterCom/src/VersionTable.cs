/*
 * Requests a two-byte VERSION record, using the VERSION_TYPE value as the command byte and 0x00 as
 * the version byte. Fill and GetBytes move bytes to and from the record through its b0 and b1
 * overlays, two bytes per array element.
 */
using System;


namespace CenterCom
{
    public class VersionTable : DataStruct 
    {
        /// <summary>
        /// One element, so a DataSize of 2 matches the two bytes per element that Fill and GetBytes
        /// use.
        /// </summary>
        private VERSION[] dataArray;
        int dataSize;
        byte version;
        byte command;

        public VersionTable(string commVersion, VERSION_TYPE type)
        {
            dataArray = new VERSION[1];
            dataSize = 2;
            version = 0x00;
            // COMMUNICATION gives command 1 and SOFTWARE gives command 2, so the simulated link
            // keeps each type under its own key.
            command = (byte)type;
        }
        public VersionTable(VERSION_TYPE type)
        {
            dataArray = new VERSION[1];
            dataSize = 2;
            version = 0x00;
            command = (byte)type;

        }
        public VERSION[]  DataArray
        {
            get { return this.dataArray; }
        }
        #region DataStruct Members

        /// <summary>
        /// Element i reads data[2i] and data[2i+1]; with one element, data[0] becomes Val1 and
        /// data[1] becomes Val2. Returns 0, or -1 when data is null or too short.
        /// </summary>
        public int Fill(byte[] data)
        {
            try
            {
                int li_index = 0;
                for (int i = 0; i < dataArray.Length; i++)
                {
                    li_index = i * 2;

                    dataArray[i].b0 = data[li_index + 0];
                    dataArray[i].b1 = data[li_index + 1];
                }
                return 0;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }

        /// <summary>
        /// Writes each element's byte pair back at the same offsets into a new dataSize-byte array,
        /// and returns null if an element would fall outside that array.
        /// </summary>
        public byte[] GetBytes()
        {
            try
            {
                byte[] binaryData = new byte[dataSize];
                int li_index = 0;
                for (int i = 0; i < dataArray.Length; i++)
                {
                    li_index = i * 2;

                    binaryData[li_index + 0] = dataArray[i].b0;
                    binaryData[li_index + 1] = dataArray[i].b1;
                }
                return binaryData;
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

        #endregion
    }
}

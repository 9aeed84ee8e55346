/*
 * Wraps a single VARIABLE_SPEED record as a two-byte block with version 0x02 and command 0x22. Its
 * bytes move through the record's b0 and b1 fields in both directions.
 */
using System;



namespace CenterCom
{
    public class VariableSpeedTable : DataStruct 
    {
        /// <summary>
        /// Holds exactly one record; Fill and GetBytes loop over a fixed count of one rather than
        /// over the array's length.
        /// </summary>
        private VARIABLE_SPEED[] dataArray;
        int dataSize;
        byte version;
        byte command;

        public VariableSpeedTable(string commVersion)
        {
            dataArray = new VARIABLE_SPEED[1];
            dataSize = 2;
            version = 0x02;
            command = 0x22;
        }
        public VariableSpeedTable()
        {
            dataArray = new VARIABLE_SPEED[1];
            dataSize = 2;
            version = 0x02;
            command = 0x22;
        }
        public VARIABLE_SPEED[] DataArray
        {
            get { return this.dataArray; }
        }
        #region DataStruct Members

        /// <summary>
        /// Copies data[0] and data[1] into the record; the loop runs only for i = 0, so the i * 8
        /// offset is always 0. Returns 0, or -1 if data is null or shorter than two bytes.
        /// </summary>
        public int Fill(byte[] data)
        {
            try
            {
                int li_index = 0;
                for (int i = 0; i < 1; i++)
                {
                    li_index = i * 8;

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
        /// Builds a new dataSize-byte array from the record's b0 and b1 on every call, and returns
        /// null if anything throws.
        /// </summary>
        public byte[] GetBytes()
        {
            try
            {
                byte[] binaryData = new byte[dataSize];
                int li_index = 0;
                for (int i = 0; i < 1; i++)
                {
                    li_index = i * 8;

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

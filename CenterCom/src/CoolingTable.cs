/*
 * Copies a table of ten 13-byte cooling records between a 130-byte buffer and the byte members b0
 * to b12 of each COOLING entry. Fill reads at a stride of 13 and GetBytes writes at the same
 * stride, so each undoes the other.
 */
using System;

namespace CenterCom
{
    public class CoolingTable : DataStruct
    {
        private COOLING[] dataArray;
        private int dataSize;
        private byte version;
        private byte command;

        /// <summary>
        /// Ten records of 13 bytes give dataSize 130; the array is read-only through DataArray.
        /// </summary>
        public CoolingTable()
        {
            dataArray = new COOLING[10];
            dataSize = 130;
            version = 1;
            command = 14;
        }

        /// <summary>
        /// Returns 0 when all 130 bytes are copied, or -1 if any copy throws, as with a null buffer
        /// or one shorter than 130 bytes, with earlier records already changed.
        /// </summary>
        public int Fill(byte[] data)
        {
            try
            {
                int k = 0;
                for (int i = 0; i < 10; i++)
                {
                    // Record i covers buffer bytes i * 13 to i * 13 + 12, so record 9 reads bytes
                    // 117 to 129.
                    k = i * 13;
                    dataArray[i].b0 = data[k + 0];
                    dataArray[i].b1 = data[k + 1];
                    dataArray[i].b2 = data[k + 2];
                    dataArray[i].b3 = data[k + 3];
                    dataArray[i].b4 = data[k + 4];
                    dataArray[i].b5 = data[k + 5];
                    dataArray[i].b6 = data[k + 6];
                    dataArray[i].b7 = data[k + 7];
                    dataArray[i].b8 = data[k + 8];
                    dataArray[i].b9 = data[k + 9];
                    dataArray[i].b10 = data[k + 10];
                    dataArray[i].b11 = data[k + 11];
                    dataArray[i].b12 = data[k + 12];
                }
            }
            catch (Exception ex)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Writes b0 to b12 of each record back at the same offsets Fill read; any exception
        /// returns null instead of a partial array.
        /// </summary>
        public byte[] GetBytes()
        {
            try
            {
                byte[] data = new byte[dataSize];
                int k = 0;
                for (int i = 0; i < 10; i++)
                {
                    k = i * 13;
                    data[k + 0] = dataArray[i].b0;
                    data[k + 1] = dataArray[i].b1;
                    data[k + 2] = dataArray[i].b2;
                    data[k + 3] = dataArray[i].b3;
                    data[k + 4] = dataArray[i].b4;
                    data[k + 5] = dataArray[i].b5;
                    data[k + 6] = dataArray[i].b6;
                    data[k + 7] = dataArray[i].b7;
                    data[k + 8] = dataArray[i].b8;
                    data[k + 9] = dataArray[i].b9;
                    data[k + 10] = dataArray[i].b10;
                    data[k + 11] = dataArray[i].b11;
                    data[k + 12] = dataArray[i].b12;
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

        public COOLING[] DataArray
        {
            get { return dataArray; }
        }
    }
}

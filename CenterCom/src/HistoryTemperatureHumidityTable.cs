/*
 * Holds temperature or humidity history for a number of rooms and exchanges it with a byte block
 * through Parser. Each room is a TemperatureHumidity with a Day value and 100
 * TemperatureHumidityValue records created up front. Command 20 marks temperature and 21 any other
 * type, both with version 0. Fill parses each room from a fixed offset, and GetBytes joins the
 * parser output for all rooms.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CenterCom
{
    public class TemperatureHumidity
    {
        private ushort day = 0;
        private TemperatureHumidityValue[] values = new TemperatureHumidityValue[100];

        public TemperatureHumidity()
        {
            for (int i = 0; i < values.Length; i++)
                values[i] = new TemperatureHumidityValue();
        }

        public ushort Day
        {
            get { return day; }
            set { day = value; }
        }

        public TemperatureHumidityValue[] Values
        {
            get { return values; }
            set { values = value; }
        }
    }

    /// <summary>
    /// Min, Average and Max start at -1, so a record the parser has not written reads -1 rather
    /// than 0.
    /// </summary>
    public class TemperatureHumidityValue
    {
        private short min = -1;
        private short average = -1;
        private short max = -1;

        public short Min
        {
            get { return min; }
            set { min = value; }
        }

        public short Average
        {
            get { return average; }
            set { average = value; }
        }

        public short Max
        {
            get { return max; }
            set { max = value; }
        }
    }

    public class HistoryTemperatureHumidityTable : DataStruct
    {
        private int dataSize = 0;
        private byte version = 0;
        private byte command = 0;

        private TemperatureHumidity[] dataArray = null;
        
        /// <summary>
        /// commVersion is not read. The 602 bytes per room match a 2-byte Day plus 100 records of
        /// three 2-byte shorts, so 3 rooms give 1806 bytes.
        /// </summary>
        public HistoryTemperatureHumidityTable(string commVersion, HISTORY_TEMPERATURE_HUMIDITY_TYPE type, byte roomCount)
            : base()
        {
            dataArray = new TemperatureHumidity[roomCount];
            dataSize = 602 * roomCount;
            version = 0;
            command = (type == HISTORY_TEMPERATURE_HUMIDITY_TYPE.TEMPERATURE) ? (byte)20 : (byte)21;
            for(int i = 0; i < dataArray.Length; i++)
                dataArray[i] = new TemperatureHumidity();
        }

        /// <summary>
        /// Fixed at 10 rooms and 6020 bytes.
        /// </summary>
        public HistoryTemperatureHumidityTable(HISTORY_TEMPERATURE_HUMIDITY_TYPE type)
            : base()
        {
            dataArray = new TemperatureHumidity[10];
            dataSize = 6020;
            version = 0;
            command = (type == HISTORY_TEMPERATURE_HUMIDITY_TYPE.TEMPERATURE) ? (byte)20 : (byte)21;
            for(int i = 0; i < dataArray.Length; i++)
                dataArray[i] = new TemperatureHumidity();
        }

        public TemperatureHumidity[] DataArray
        {
            get { return dataArray; }
        }

        /// <summary>
        /// Room i starts at i × 602 regardless of the offset the parser leaves in b. Returns 0, or
        /// -1 on any exception, including a parser result that is not a TemperatureHumidity.
        /// Earlier rooms stay replaced.
        /// </summary>
        public int Fill(byte[] data)
        {
            try
            {
                Parser parser = new Parser();

                int b = 0;

                for (int i = 0; i < dataArray.Length; i++)
                {
                    b = i * 602;

                    dataArray[i] = (TemperatureHumidity)parser.bytesToObject(dataArray[i], data, ref b);
                }

                return 0;
            }
            catch (System.Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Concatenates each room's parser output in room order, so the result length comes from
        /// that output, not from DataSize. Returns null on any exception.
        /// </summary>
        public byte[] GetBytes()
        {
            try
            {
                Parser parser = new Parser();

                ArrayList list = new ArrayList();

                for (int i = 0; i < dataArray.Length; i++)
                    list.AddRange(parser.objectToBytes(dataArray[i]));

                return (byte[])list.ToArray(typeof(Byte));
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

/*
 * Holds alarm or event history for a number of rooms and exchanges it with a byte block through
 * Parser. Each room is an AlarmEvent with a List value and 100 AlarmEventValue records created up
 * front, so no record is null after construction. Fill hands each room and its fixed starting
 * offset to Parser.bytesToObject. GetBytes concatenates the Parser.objectToBytes output for every
 * room.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CenterCom
{
    public class AlarmEvent
    {
        private ushort list = 0;
        /// <summary>
        /// The constructor fills every slot, but the Values setter can replace the array with one
        /// of any length.
        /// </summary>
        private AlarmEventValue[] values = new AlarmEventValue[100];

        public AlarmEvent()
        {
            for (int i = 0; i < values.Length; i++)
                values[i] = new AlarmEventValue();
        }

        public ushort List
        {
            get { return list; }
            set { list = value; }
        }

        public AlarmEventValue[] Values
        {
            get { return values; }
            set { values = value; }
        }
    }

    public class AlarmEventValue
    {
        private byte code = 0;
        private byte attribute = 0;
        private ushort day = 0;
        private ushort time = 0;

        public byte Code
        {
            get { return code; }
            set { code = value; }
        }

        public byte Attribute
        {
            get { return attribute; }
            set { attribute = value; }
        }

        public ushort Day
        {
            get { return day; }
            set { day = value; }
        }

        public ushort Time
        {
            get { return time; }
            set { time = value; }
        }
    }

    /// <summary>
    /// Command 25 for ALARM and 26 for any other type, version 0. Each room takes 602 bytes: 2 for
    /// List plus 100 entries of 6 bytes.
    /// </summary>
    public class HistoryAlarmEventTable : DataStruct
    {
        private int dataSize = 0;
        private byte version = 0;
        private byte command = 0;

        private AlarmEvent[] dataArray = null;

        /// <summary>
        /// commVersion is not read. DataSize grows with roomCount, so 4 rooms give 602 × 4 = 2408
        /// bytes. The byte parameter caps it at 255 rooms, or 153510 bytes.
        /// </summary>
        public HistoryAlarmEventTable(string commVersion, HISTORY_ALARM_EVENT_TYPE type, byte roomCount)
            : base()
        {
            dataArray = new AlarmEvent[roomCount];
            dataSize = 602 * roomCount;
            version = 0;
            command = (type == HISTORY_ALARM_EVENT_TYPE.ALARM) ? (byte)25 : (byte)26;
            for (int i = 0; i < dataArray.Length; i++)
                dataArray[i] = new AlarmEvent();
        }

        /// <summary>
        /// Fixed at 10 rooms; 6020 equals 602 × 10.
        /// </summary>
        public HistoryAlarmEventTable(HISTORY_ALARM_EVENT_TYPE type)
            : base()
        {
            dataArray = new AlarmEvent[10];
            dataSize = 6020;
            version = 0;
            command = (type == HISTORY_ALARM_EVENT_TYPE.ALARM) ? (byte)25 : (byte)26;
             for (int i = 0; i < dataArray.Length; i++)
                dataArray[i] = new AlarmEvent();
        }

        public AlarmEvent[] DataArray
        {
            get { return dataArray; }
        }

        /// <summary>
        /// Room i starts at i × 602 whatever offset the parser leaves in b, so room 3 starts at
        /// byte 1806. The parser's result is cast back to AlarmEvent, so a result of another type
        /// raises an exception. Returns 0, or -1 on any exception, with earlier rooms already
        /// replaced.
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

                    dataArray[i] = (AlarmEvent)parser.bytesToObject(dataArray[i], data, ref b);
                }

                return 0;
            }
            catch (System.Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Appends each room's bytes in room order. ArrayList.ToArray with typeof(Byte) needs every
        /// boxed element to be a byte. The result length comes from the parser output, not from
        /// DataSize. Returns null on any exception.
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

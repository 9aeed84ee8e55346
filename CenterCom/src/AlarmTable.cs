/*
 * Maps one 16-byte alarm settings record between a raw byte buffer and typed fields. ALARM puts
 * the named fields and sixteen byte aliases on the same memory using explicit offsets, so writing
 * b0 to b15 sets the typed values without any conversion code. AlarmTable holds a single ALARM.
 * Fill copies an incoming buffer into the aliases and GetBytes copies them back out in the same
 * order, so each undoes the other. Size, version and command are fixed in the constructors and
 * exposed read-only.
 */
using System;
using System.Runtime.InteropServices;

namespace CenterCom
{
    /// <summary>
    /// Explicit layout makes each bN alias overlap one byte of a typed field; the layout totals 16
    /// bytes, ending with highTemp at offsets 12 to 15.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct ALARM
    {
        [FieldOffset(0)]
        public byte aux;
        [FieldOffset(1)]
        public byte vSpeed;
        [FieldOffset(2)]
        public Int16 delay;
        [FieldOffset(4)]
        public short water;
        [FieldOffset(6)]
        public short feed;
        [FieldOffset(8)]
        public float compensation;
        [FieldOffset(12)]
        public float highTemp;

        public byte Aux
        {
            get { return aux; }
            set { aux = value; }
        }
        public byte VSpeed
        {
            get { return vSpeed; }
            set { vSpeed = value; }
        }
        public Int16 Delay
        {
            get { return delay; }
            set { delay = value; }
        }
        public short Water
        {
            get { return water; }
            set { water = value; }
        }
        public short Feed
        {
            get { return feed; }
            set { feed = value; }
        }
        public float Compensation
        {
            get { return compensation; }
            set { compensation = value; }
        }
        public float HighTemp
        {
            get { return highTemp; }
            set { highTemp = value; }
        }
        /// <summary>
        /// Aliases follow buffer order, but within each multi-byte field they run from the high
        /// offset down: b2 sits at offset 3 and b3 at offset 2. On a little-endian host the buffer
        /// therefore carries each value with its most significant byte first, so buffer bytes 2 and
        /// 3 of 0x01, 0x2C give Delay 0x012C, which is 300.
        /// </summary>
        [FieldOffset(0)]
        public byte b0;
        [FieldOffset(1)]
        public byte b1;
        [FieldOffset(3)]
        public byte b2;
        [FieldOffset(2)]
        public byte b3;
        [FieldOffset(5)]
        public byte b4;
        [FieldOffset(4)]
        public byte b5;
        [FieldOffset(7)]
        public byte b6;
        [FieldOffset(6)]
        public byte b7;
        /// <summary>
        /// Both floats are reversed over all four bytes, with b8 at offset 11 and b11 at offset 8.
        /// </summary>
        [FieldOffset(11)]
        public byte b8;
        [FieldOffset(10)]
        public byte b9;
        [FieldOffset(9)]
        public byte b10;
        [FieldOffset(8)]
        public byte b11;
        [FieldOffset(15)]
        public byte b12;
        [FieldOffset(14)]
        public byte b13;
        [FieldOffset(13)]
        public byte b14;
        [FieldOffset(12)]
        public byte b15;
    }
    public class AlarmTable : DataStruct
    {
        private ALARM[] dataArray;
        private int dataSize;
        private byte version;
        private byte command;

        /// <summary>
        /// commVersion is not read; both constructors set the same size, version and command.
        /// </summary>
        public AlarmTable(string commVersion)
        {
            dataArray = new ALARM[1];
            dataSize = 16;
            version = 2;
            command = 22;
        }

        public AlarmTable()
        {
            dataArray = new ALARM[1];
            dataSize = 16;
            version = 2;
            command = 22;
        }

        public ALARM[] DataArray
        {
            get { return dataArray; }
            set { dataArray = value; }
        }

        /// <summary>
        /// Returns 0 after copying buffer bytes 0 to 15, or -1 if any copy throws, as with a null
        /// buffer or one shorter than 16 bytes. In the short case, the bytes copied before the
        /// failing index stay in the record.
        /// </summary>
        public int Fill(byte[] data)
        {
            try
            {
                int k = 0;
                // The loop runs once, so k is always 0.
                for (int i = 0; i < 1; i++)
                {
                    k = i * 8;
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
                    dataArray[i].b13 = data[k + 13];
                    dataArray[i].b14 = data[k + 14];
                    dataArray[i].b15 = data[k + 15];
                }
            }
            catch (Exception ex)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Writes the aliases back in the order Fill read them, so a buffer passed to Fill comes
        /// out with the same first 16 bytes. Returns null if the array was replaced by null or by
        /// an empty array.
        /// </summary>
        public byte[] GetBytes()
        {
            try
            {
                byte[] data = new byte[dataSize];
                int k = 0;
                for (int i = 0; i < 1; i++)
                {
                    k = i * 8;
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
                    data[k + 13] = dataArray[i].b13;
                    data[k + 14] = dataArray[i].b14;
                    data[k + 15] = dataArray[i].b15;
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

/*
 * Maps a seven-byte block to and from a single GROUP entry, tagged with command 21 and version 1.
 * GROUP overlays its named fields with single-byte fields b0 to b6 through explicit offsets. Fill
 * and GetBytes move bytes only through b0 to b6, so the order of those offsets sets the byte order
 * of the block.
 */
using System;
using System.Runtime.InteropServices;

namespace CenterCom
{
    /// <summary>
    /// Explicit layout overlays the byte fields on newGroup, day and number. Within each multi-byte
    /// field the b fields take offsets in reverse, so on a little-endian machine the block carries
    /// day and number high byte first. For example, block bytes 00 05 at positions 1 and 2 go to b1
    /// (offset 2, the high byte) and b2 (offset 1, the low byte), giving day 5.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct GROUP
    {
        [FieldOffset(0)]
        public byte newGroup;
        [FieldOffset(1)]
        public short day;
        [FieldOffset(3)]
        public int number;

        [FieldOffset(0)]
        public byte b0;
        [FieldOffset(2)]
        public byte b1;
        [FieldOffset(1)]
        public byte b2;
        [FieldOffset(6)]
        public byte b3;
        [FieldOffset(5)]
        public byte b4;
        [FieldOffset(4)]
        public byte b5;
        [FieldOffset(3)]
        public byte b6;

        public byte NewGroup
        {
            get { return newGroup; }
            set { newGroup = value; }
        }

        public short Day
        {
            get { return day; }
            set { day = value; }
        }

        public int Number
        {
            get { return number; }
            set { number = value; }
        }
    }

    public class GroupTable : DataStruct
    {
        private int dataSize = 0;
        private byte version = 0;
        private byte command = 0;
        private GROUP[] dataArray = null;
        
        /// <summary>
        /// commVersion is not read; this constructor sets the same values as the parameterless one.
        /// </summary>
        public GroupTable(string commVersion)
            : base()
        {
            dataArray = new GROUP[1];
            dataSize = 7;
            version = (byte)1;
            command = (byte)21;
        }

        public GroupTable()
            : base()
        {
            dataArray = new GROUP[1];
            dataSize = 7;
            version = (byte)1;
            command = (byte)21;
        }

        public GROUP[] DataArray
        {
            get { return dataArray; }
        }

        /// <summary>
        /// With a single entry, b is always 0, so the entry reads bytes 0 to 6. Returns 0, or -1 on
        /// any exception such as data shorter than 7 bytes.
        /// </summary>
        public int Fill(byte[] data)
        {
            try
            {
                int b;
                for (int i = 0; i < 1; i++)
                {
                    b = i * 8;
                    dataArray[i].b0 = data[b];
                    dataArray[i].b1 = data[b + 1];
                    dataArray[i].b2 = data[b + 2];
                    dataArray[i].b3 = data[b + 3];
                    dataArray[i].b4 = data[b + 4];
                    dataArray[i].b5 = data[b + 5];
                    dataArray[i].b6 = data[b + 6];
                }

                return 0;
            }
            catch (System.Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Writes b0 to b6 in the same order Fill reads them, so day and number go out high byte
        /// first. Returns null on any exception.
        /// </summary>
        public byte[] GetBytes()
        {
            try
            {
                byte[] bytes = new byte[dataSize];
                int b;
                for (int i = 0; i < 1; i++)
                {
                    b = i * 8;
                    bytes[b] = dataArray[i].b0;
                    bytes[b + 1] = dataArray[i].b1;
                    bytes[b + 2] = dataArray[i].b2;
                    bytes[b + 3] = dataArray[i].b3;
                    bytes[b + 4] = dataArray[i].b4;
                    bytes[b + 5] = dataArray[i].b5;
                    bytes[b + 6] = dataArray[i].b6;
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

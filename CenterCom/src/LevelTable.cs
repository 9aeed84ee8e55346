/*
 * Maps a 110-byte block to and from eleven LEVEL entries of ten bytes each, tagged with command 45
 * and version 1. LEVEL lays its ten named byte fields over b0 to b9 one to one. Fill and GetBytes
 * therefore move the named values by copying only the b fields.
 */
using System;
using System.Runtime.InteropServices;

namespace CenterCom
{
    /// <summary>
    /// Each named field shares an offset with one b field: b0 is output, b3 is winch and b9 is
    /// recirculation. Writing either name changes both, and the fields span offsets 0 to 9.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct LEVEL
    {
        [FieldOffset(0)]
        public byte output;
        [FieldOffset(1)]
        public byte outlet;
        [FieldOffset(2)]
        public byte inlet;
        [FieldOffset(3)]
        public byte winch;
        [FieldOffset(4)]
        public byte function1;
        [FieldOffset(5)]
        public byte function2;
        [FieldOffset(6)]
        public byte function3;
        [FieldOffset(7)]
        public byte function4;
        [FieldOffset(8)]
        public byte function5;
        [FieldOffset(9)]
        public byte recirculation;

        [FieldOffset(0)]
        public byte b0;
        [FieldOffset(1)]
        public byte b1;
        [FieldOffset(2)]
        public byte b2;
        [FieldOffset(3)]
        public byte b3;
        [FieldOffset(4)]
        public byte b4;
        [FieldOffset(5)]
        public byte b5;
        [FieldOffset(6)]
        public byte b6;
        [FieldOffset(7)]
        public byte b7;
        [FieldOffset(8)]
        public byte b8;
        [FieldOffset(9)]
        public byte b9;

        /// <summary>
        /// The named properties read and write the same storage as the matching b fields.
        /// </summary>
        public byte Output
        {
            get { return output; }
            set { output = value; }
        }

        public byte Outlet
        {
            get { return outlet; }
            set { outlet = value; }
        }

        public byte Inlet
        {
            get { return inlet; }
            set { inlet = value; }
        }

        public byte Winch
        {
            get { return winch; }
            set { winch = value; }
        }

        public byte Function1
        {
            get { return function1; }
            set { function1 = value; }
        }

        public byte Function2
        {
            get { return function2; }
            set { function2 = value; }
        }

        public byte Function3
        {
            get { return function3; }
            set { function3 = value; }
        }

        public byte Function4
        {
            get { return function4; }
            set { function4 = value; }
        }

        public byte Function5
        {
            get { return function5; }
            set { function5 = value; }
        }

        public byte Recirculation
        {
            get { return recirculation; }
            set { recirculation = value; }
        }
    }

    public class LevelTable : DataStruct
    {
        private int dataSize = 0;
        private byte version = 0;
        private byte command = 0;
        private LEVEL[] dataArray = null;

        /// <summary>
        /// commVersion is not read; this constructor sets the same values as the parameterless one.
        /// </summary>
        public LevelTable(string commVersion)
            : base()
        {
            // Eleven entries of ten bytes give the 110-byte DataSize.
            dataArray = new LEVEL[11];
            dataSize = 110;
            version = (byte)1;
            command = (byte)45;
        }
        public LevelTable()
            : base()
        {
            dataArray = new LEVEL[11];
            dataSize = 110;
            version = (byte)1;
            command = (byte)45;
        }
        /// <summary>
        /// LEVEL is a struct, so a caller must change an entry through the array element, such as
        /// DataArray[2].winch, and not through a copied local. Changes made that way appear in the
        /// next GetBytes.
        /// </summary>
        public LEVEL[] DataArray
        {
            get { return dataArray; }
        }

        /// <summary>
        /// Entry i reads bytes i*10 to i*10+9, so entry 10, the last, uses bytes 100 to 109.
        /// Returns 0, or -1 on any exception such as data shorter than 110 bytes, with earlier
        /// entries already overwritten.
        /// </summary>
        public int Fill(byte[] data)
        {
            try
            {
                int b;
                for (int i = 0; i < 11; i++)
                {
                    b = i * 10;
                    dataArray[i].b0 = data[b];
                    dataArray[i].b1 = data[b + 1];
                    dataArray[i].b2 = data[b + 2];
                    dataArray[i].b3 = data[b + 3];
                    dataArray[i].b4 = data[b + 4];
                    dataArray[i].b5 = data[b + 5];
                    dataArray[i].b6 = data[b + 6];
                    dataArray[i].b7 = data[b + 7];
                    dataArray[i].b8 = data[b + 8];
                    dataArray[i].b9 = data[b + 9];
                }

                return 0;
            }
            catch (System.Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Writes each entry back at the same offsets Fill reads from. Returns null on any
        /// exception.
        /// </summary>
        public byte[] GetBytes()
        {
            try
            {
                byte[] bytes = new byte[dataSize];
                int b;
                for (int i = 0; i < 11; i++)
                {
                    b = i * 10;
                    bytes[b] = dataArray[i].b0;
                    bytes[b + 1] = dataArray[i].b1;
                    bytes[b + 2] = dataArray[i].b2;
                    bytes[b + 3] = dataArray[i].b3;
                    bytes[b + 4] = dataArray[i].b4;
                    bytes[b + 5] = dataArray[i].b5;
                    bytes[b + 6] = dataArray[i].b6;
                    bytes[b + 7] = dataArray[i].b7;
                    bytes[b + 8] = dataArray[i].b8;
                    bytes[b + 9] = dataArray[i].b9;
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

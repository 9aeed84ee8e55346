/*
 * Converts a 20-byte calibration record of five floats between a buffer and typed fields.
 * CALIBRATION places twenty byte aliases on the floats with each four-byte group reversed, so Fill
 * and GetBytes copy bytes straight through while the layout handles the byte-order change.
 * CalibrationTable holds one record and takes its command from a CALIBRATION_TYPE value, which
 * also picks the version.
 */
using System;
using System.Runtime.InteropServices;

namespace CenterCom
{
    
    /// <summary>
    /// Alias b0 is at offset 3 and b3 at offset 0, and each later group of four follows the same
    /// reversal, so on a little-endian host a float arrives most significant byte first. Buffer
    /// bytes 0x41, 0x20, 0x00, 0x00 land at offsets 3, 2, 1 and 0, giving Temp1 0x41200000, which
    /// is 10.0.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct CALIBRATION
    {
        [FieldOffset(3)]
        public byte b0;
        [FieldOffset(2)]
        public byte b1;
        [FieldOffset(1)]
        public byte b2;
        [FieldOffset(0)]
        public byte b3;
        [FieldOffset(7)]
        public byte b4;
        [FieldOffset(6)]
        public byte b5;
        [FieldOffset(5)]
        public byte b6;
        [FieldOffset(4)]
        public byte b7;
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
        [FieldOffset(19)]
        public byte b16;
        [FieldOffset(18)]
        public byte b17;
        [FieldOffset(17)]
        public byte b18;
        [FieldOffset(16)]
        public byte b19;

        /// <summary>
        /// Declaration order does not matter under explicit layout; temp1 through water occupy
        /// offsets 0, 4, 8, 12 and 16, four bytes each, for the 20-byte size.
        /// </summary>
        [FieldOffset(0)]
        public float temp1;
        [FieldOffset(4)]
        public float temp2;
        [FieldOffset(8)]
        public float humid;
        [FieldOffset(12)]
        public float feed;
        [FieldOffset(16)]
        public float water;

        public float Temp1
        {
            get { return temp1; }
            set { temp1 = value; }
        }
        public float Temp2
        {
            get { return temp2; }
            set { temp2 = value; }
        }
        public float Humid
        {
            get { return humid; }
            set { humid = value; }
        }
        public float Feed
        {
            get { return feed; }
            set { feed = value; }
        }
        public float Water
        {
            get { return water; }
            set { water = value; }
        }
    }

    public class CalibrationTable : DataStruct
    {
        private CALIBRATION[] dataArray;
        private int dataSize;
        private byte version;
        private byte command;

        /// <summary>
        /// commVersion is not read; this constructor does the same as the other one.
        /// </summary>
        public CalibrationTable(string commVersion, CALIBRATION_TYPE calType)
        {
            dataArray = new CALIBRATION[1];
            dataSize = 20;
            version = 3;
            // The enum value is cast to int and then to byte, so the command is its low eight
            // bits.
            command = (byte)(int)calType;
            // Version defaults to 3 and drops to 2 only for commands 30, 31 and 35. For example, a
            // type whose value is 31 gives command 31 and version 2, while 32 keeps version 3.
            switch (command)
            {
                case 30:
                    version = 2;
                    break;
                case 31:
                    version = 2;
                    break;
                case 35:
                    version = 2;
                    break;
                default:
                    break;
            }
        }

        public CalibrationTable(CALIBRATION_TYPE calType)
        {
            dataArray = new CALIBRATION[1];
            dataSize = 20;
            version = 3;
            command = (byte)(int)calType;
            switch (command)
            {
                case 30:
                    version = 2;
                    break;
                case 31:
                    version = 2;
                    break;
                case 35:
                    version = 2;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Read-only reference to the single-element array; edit values through DataArray[0], since
        /// the elements are structs.
        /// </summary>
        public CALIBRATION[] DataArray
        {
            get { return dataArray; }
        }

        /// <summary>
        /// Copies buffer bytes 0 to 19 into the aliases and returns 0. If any copy throws, as with
        /// a null buffer or one under 20 bytes, it returns -1 after writing whatever came before
        /// the failing index.
        /// </summary>
        public int Fill(byte[] data)
        {
            try
            {
                int k = 0;
                // The loop runs only once, so k stays 0 and the offsets are 0 to 19.
                for (int i = 0; i < 1; i++)
                {
                    k = i * 8;
                    dataArray[i].b0  = data[k + 0];
                    dataArray[i].b1  = data[k + 1];
                    dataArray[i].b2  = data[k + 2];
                    dataArray[i].b3  = data[k + 3];
                    dataArray[i].b4  = data[k + 4];
                    dataArray[i].b5  = data[k + 5];
                    dataArray[i].b6  = data[k + 6];
                    dataArray[i].b7  = data[k + 7];
                    dataArray[i].b8  = data[k + 8];
                    dataArray[i].b9  = data[k + 9];
                    dataArray[i].b10 = data[k + 10];
                    dataArray[i].b11 = data[k + 11];
                    dataArray[i].b12 = data[k + 12];
                    dataArray[i].b13 = data[k + 13];
                    dataArray[i].b14 = data[k + 14];
                    dataArray[i].b15 = data[k + 15];
                    dataArray[i].b16 = data[k + 16];
                    dataArray[i].b17 = data[k + 17];
                    dataArray[i].b18 = data[k + 18];
                    dataArray[i].b19 = data[k + 19];
                }
            }
            catch (Exception ex)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Writes b0 to b19 in order into a new 20-byte array, restoring the buffer layout Fill
        /// read, so a Temp1 of 10.0 comes out as 0x41, 0x20, 0x00, 0x00 on a little-endian host.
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
                    data[k + 0]  = dataArray[i].b0;
                    data[k + 1]  = dataArray[i].b1;
                    data[k + 2]  = dataArray[i].b2;
                    data[k + 3]  = dataArray[i].b3;
                    data[k + 4]  = dataArray[i].b4;
                    data[k + 5]  = dataArray[i].b5;
                    data[k + 6]  = dataArray[i].b6;
                    data[k + 7]  = dataArray[i].b7;
                    data[k + 8]  = dataArray[i].b8;
                    data[k + 9]  = dataArray[i].b9;
                    data[k + 10] = dataArray[i].b10;
                    data[k + 11] = dataArray[i].b11;
                    data[k + 12] = dataArray[i].b12;
                    data[k + 13] = dataArray[i].b13;
                    data[k + 14] = dataArray[i].b14;
                    data[k + 15] = dataArray[i].b15;
                    data[k + 16] = dataArray[i].b16;
                    data[k + 17] = dataArray[i].b17;
                    data[k + 18] = dataArray[i].b18;
                    data[k + 19] = dataArray[i].b19;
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

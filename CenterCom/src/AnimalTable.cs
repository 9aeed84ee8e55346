/*
 * Converts a single six-byte animal count record between a buffer and three 16-bit fields. ANIMAL
 * places byte aliases on placed, add and total with each byte pair swapped, so Fill and GetBytes
 * only copy bytes in order while the layout handles the byte-order change. AnimalTable keeps one
 * record, with fixed size, version and command.
 */
using System;
using System.Runtime.InteropServices;

namespace CenterCom
{
    [StructLayout(LayoutKind.Explicit)]
    public struct ANIMAL
    {
        [FieldOffset(0)]
        public UInt16 placed;
        [FieldOffset(2)]
        public Int16 add;
        [FieldOffset(4)]
        public UInt16 total;

        public UInt16 Placed
        {
            get { return placed; }
            set { placed = value; }
        }
        public Int16 Add
        {
            get { return add; }
            set { add = value; }
        }
        public UInt16 Total
        {
            get { return total; }
            set { total = value; }
        }
        /// <summary>
        /// b0 sits at offset 1 and b1 at offset 0, and the other pairs follow the same pattern. On
        /// a little-endian host, buffer bytes 0x00, 0x64 give Placed 100, with the high byte first.
        /// </summary>
        [FieldOffset(1)]
        public byte b0;
        [FieldOffset(0)]
        public byte b1;
        [FieldOffset(3)]
        public byte b2;
        [FieldOffset(2)]
        public byte b3;
        [FieldOffset(5)]
        public byte b4;
        [FieldOffset(4)]
        public byte b5;
    }
    public class AnimalTable : DataStruct
    {
        private ANIMAL[] dataArray;
        private int dataSize;
        private byte version;
        private byte command;

        public AnimalTable(string commVersion)
        {
            dataArray = new ANIMAL[1];
            dataSize = 6;
            version = 1;
            command = 20;
        }

        public AnimalTable()
        {
            dataArray = new ANIMAL[1];
            dataSize = 6;
            version = 1;
            command = 20;
        }

        /// <summary>
        /// There is no setter, but the array holds structs, so DataArray[0].Placed = 5 changes the
        /// stored record in place.
        /// </summary>
        public ANIMAL[] DataArray
        {
            get { return dataArray; }
        }

        /// <summary>
        /// Copies buffer bytes 0 to 5 and returns 0. If any copy throws, as with a null buffer or
        /// one shorter than six bytes, it returns -1, with the bytes before the failing index
        /// already copied.
        /// </summary>
        public int Fill(byte[] data)
        {
            try
            {
                int k = 0;
                for (int i = 0; i < 1; i++)
                {
                    k = i * 8;
                    dataArray[i].b0 = data[k + 0];
                    dataArray[i].b1 = data[k + 1];
                    dataArray[i].b2 = data[k + 2];
                    dataArray[i].b3 = data[k + 3];
                    dataArray[i].b4 = data[k + 4];
                    dataArray[i].b5 = data[k + 5];
                }
            }
            catch (Exception ex)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Emits the six aliases in the same order Fill used, giving the same high-byte-first
        /// layout.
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

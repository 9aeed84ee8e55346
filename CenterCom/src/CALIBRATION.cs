/*
 * Defines calibration kinds and five fixed-layout parameter records whose named fields share
 * memory with numbered byte fields, so a record can be loaded or dumped one byte at a time. Within
 * each multibyte field the numbered bytes run from the highest offset down to the lowest. On a
 * little-endian host, the sequence b0, b1, … therefore gives each value most significant byte
 * first. Writing a numbered byte changes the named field it overlaps, and the other way round.
 */
using System.Runtime.InteropServices;

namespace CenterCom
{
    public enum CALIBRATION_TYPE
    {
        TEMPERATURE = 30,
        HUMIDITY = 31,
        FEED_WATER = 35
    };

    /// <summary>
    /// Thirteen bytes in all: rh at offset 0, four shorts packed at offsets 1 to 8 with no padding,
    /// and a four-byte float at offsets 9 to 12.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct COOLING
    {
        [FieldOffset(0)]
        public byte rh;
        [FieldOffset(1)]
        public short stopTime;
        [FieldOffset(3)]
        public short startTime;
        [FieldOffset(5)]
        public short on;
        [FieldOffset(7)]
        public short off;
        [FieldOffset(9)]
        public float diff;

        //for export and import
        [FieldOffset(0)]
        public byte b0;
        /// <summary>
        /// Example: stopTime = 0x0102 is stored as 0x02 at offset 1 and 0x01 at offset 2 on a
        /// little-endian host, so b1 reads 0x01 and b2 reads 0x02.
        /// </summary>
        [FieldOffset(2)]
        public byte b1;
        [FieldOffset(1)]
        public byte b2;
        [FieldOffset(4)]
        public byte b3;
        [FieldOffset(3)]
        public byte b4;
        [FieldOffset(6)]
        public byte b5;
        [FieldOffset(5)]
        public byte b6;
        [FieldOffset(8)]
        public byte b7;
        [FieldOffset(7)]
        public byte b8;
        /// <summary>
        /// b9 to b12 walk the float from offset 12 down to offset 9, giving its bytes high to low
        /// on a little-endian host.
        /// </summary>
        [FieldOffset(12)]
        public byte b9;
        [FieldOffset(11)]
        public byte b10;
        [FieldOffset(10)]
        public byte b11;
        [FieldOffset(9)]
        public byte b12;
    };

    /// <summary>
    /// Three bytes: target is b0, then day is split into b1 (its high byte) and b2 (its low byte)
    /// on a little-endian host.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct HUMIDITY
    {
        [FieldOffset(0)]
        public byte target;
        [FieldOffset(1)]
        public short day;

        //for export and import
        [FieldOffset(0)]
        public byte b0;
        [FieldOffset(2)]
        public byte b1;
        [FieldOffset(1)]
        public byte b2;
    };

    /// <summary>
    /// The single bytes output and max map straight to b0 and b1, while the three shorts from
    /// offset 2 onward are split into swapped pairs b2 to b7.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct MINIMUM_VENT
    {
        [FieldOffset(0)]
        public byte output;
        [FieldOffset(1)]
        public byte max;
        [FieldOffset(2)]
        public short day;
        [FieldOffset(4)]
        public short on;
        [FieldOffset(6)]
        public short off;

        //for export and import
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
    };

    /// <summary>
    /// Only shorts here, so even b0 is swapped: b0 overlays offset 1 and b1 overlays offset 0,
    /// which makes b0 the high byte of stopTime on a little-endian host.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct EXTRA_SYSTEM
    {
        [FieldOffset(0)]
        public short stopTime;
        [FieldOffset(2)]
        public short startTime;
        [FieldOffset(4)]
        public short on;
        [FieldOffset(6)]
        public short off;

        //for export and import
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
        [FieldOffset(7)]
        public byte b6;
        [FieldOffset(6)]
        public byte b7;
    };

    /// <summary>
    /// Eleven bytes: set at offset 0, followed by five shorts, each exported as a swapped pair and
    /// ending with b9 and b10 for min.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct SPRINKLER
    {
        [FieldOffset(0)]
        public byte set;

        [FieldOffset(1)]
        public short stopTime;

        [FieldOffset(3)]
        public short startTime;

        [FieldOffset(5)]
        public short on;

        [FieldOffset(7)]
        public short max;

        [FieldOffset(9)]
        public short min;

        //for export and import
        [FieldOffset(0)]
        public byte b0;
        [FieldOffset(2)]
        public byte b1;
        [FieldOffset(1)]
        public byte b2;
        [FieldOffset(4)]
        public byte b3;
        [FieldOffset(3)]
        public byte b4;
        [FieldOffset(6)]
        public byte b5;
        [FieldOffset(5)]
        public byte b6;
        [FieldOffset(8)]
        public byte b7;
        [FieldOffset(7)]
        public byte b8;
        [FieldOffset(10)]
        public byte b9;
        [FieldOffset(9)]
        public byte b10;
    };
}

/*
 * Two-byte version record whose b0 and b1 overlay Val1 and Val2 directly, with no swapping, so
 * VersionTable's byte 0 becomes Val1 and byte 1 becomes Val2.
 */
using System.Runtime.InteropServices;

namespace CenterCom
{
    [StructLayout(LayoutKind.Explicit)]
    public struct VERSION
    {
        [FieldOffset(0)]
        private byte val1;
        public byte Val1
        {
            get { return val1; }
            set { val1 = value; }
        }

        [FieldOffset(1)]
        private byte val2;
        public byte Val2
        {
            get { return val2; }
            set { val2 = value; }
        }

        //for export and import
        [FieldOffset(0)]
        public byte b0;
        
        [FieldOffset(1)]
        public byte b1;
    };

}

/*
 * Defines a one-byte digital input record whose b0 alias shares offset 0 with digitalIn.
 */
using System.Runtime.InteropServices;

namespace CenterCom
{
    [StructLayout(LayoutKind.Explicit)]
    public struct DIGITAL_INPUT
    {
        [FieldOffset(0)]
        public byte digitalIn;
        
        public byte DigitalIn
        {
            get { return digitalIn; }
            set { digitalIn = value; }
        }
        [FieldOffset(0)]
        public byte b0;
    }
}

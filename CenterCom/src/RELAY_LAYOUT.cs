/*
 * Describes one relay's function and mode as two bytes. Explicit offsets overlay b0 on function
 * and b1 on mode, so code can work with either the named fields or the raw bytes.
 */
using System.Runtime.InteropServices;

namespace CenterCom
{
    /// <summary>
    /// Relay Function
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct RELAY_LAYOUT
    {
        [FieldOffset(0)]
        public byte function;
       
        [FieldOffset(1)]
        public byte mode;
        
        /// <summary>
        /// Shares offset 0 with function, so setting b0 changes Function as well.
        /// </summary>
        [FieldOffset(0)]
        public byte b0;
        
        /// <summary>
        /// Shares offset 1 with mode, so setting b1 changes Mode as well.
        /// </summary>
        [FieldOffset(1)]
        public byte b1;

        public byte Function
        {
            get
            {
                return function;
            }
            set
            {
                function = value;
            }
        }
        public byte Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
            }
        }
        
    }
}

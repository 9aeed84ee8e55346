using System; 
using System.Runtime.InteropServices; 

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities 
{ 
    /// <summary>
    /// Turns a drive-letter path on a mapped network drive into its UNC share path through the
    /// Windows networking API.
    /// </summary>
    public class PathConversions 
    { 
        // Define Errors 
        protected const int NO_ERROR = 0; 
        /// <summary>
        /// These are the error codes WNetGetUniversalName returns, and the level constant asks for
        /// the UNIVERSAL_NAME_INFO layout.
        /// </summary>
        protected const int ERROR_MORE_DATA = 234; 
        protected const int ERROR_NOT_CONNECTED = 2250; 
        protected const int UNIVERSAL_NAME_INFO_LEVEL = 1; 

        /// <summary> 
        /// The WNetGetUniversalName function takes a drive-based path for a network resource  
        /// and returns an information structure that contains a more universal form of the name.  
        /// </summary> 
        /// <remarks> 
        /// http://msdn2.microsoft.com/en-us/library/aa385466.aspx 
        /// </remarks> 
        /// <returns></returns> 
        [DllImport("mpr.dll", CharSet = CharSet.Auto)] 
        private static extern int WNetGetUniversalName( 
        string lpLocalPath,         // local drive and path used to make the connection 
        int dwInfoLevel,         // requested information level 
        ref UNIVERSAL_NAME_INFO lpBuffer, // buffer that receives structure with information 
        ref int lpBufferSize );        // on input, buffer size in bytes, on output, number bytes received 


        /// <summary>
        /// This buffer overload is used for the second call, where the size reported by the first
        /// call is allocated by hand.
        /// </summary>
        [DllImport("mpr", CharSet = CharSet.Auto)] 
        protected static extern int WNetGetUniversalName( 
            string lpLocalPath,    // pointer to a local device name or a UNC path 
            int dwInfoLevel,   // type of structure to return 
            IntPtr lpBuffer,   // out, pointer to buffer 
            ref int lpBufferSize    // size of receiving buffer in bytes 
        ); 


        /// <summary> 
        /// This following structure is marshaled to remote form and contains a single pointer in the structure. 
        /// </summary> 
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)] 
        private struct UNIVERSAL_NAME_INFO 
        { 
            [MarshalAs(UnmanagedType.LPTStr)] 
            public string lpUniversalName; 
        } 

        public static string GetUNCPath(string mappedDrive) 
        { 
            UNIVERSAL_NAME_INFO unvInfoRemote = new UNIVERSAL_NAME_INFO(); 
            int bufferSize = Marshal.SizeOf(unvInfoRemote); 

            // 
            // Make first call to see if there has been a redirection related to this drive.  
            // The bufferSize value is changed by this first call so make another call using the  
            // new values. 
            // 
            int retVal = WNetGetUniversalName(mappedDrive, UNIVERSAL_NAME_INFO_LEVEL, ref unvInfoRemote, ref bufferSize); 
            // The struct holds only a pointer, so it is too small for the name. When the first
            // call reports ERROR_MORE_DATA, bufferSize then holds the size it needs.
            if (ERROR_MORE_DATA == retVal) 
            { 
                IntPtr lpBuffer = Marshal.AllocHGlobal(bufferSize); 
                try 
                { 
                    retVal = WNetGetUniversalName(mappedDrive, UNIVERSAL_NAME_INFO_LEVEL, lpBuffer, ref bufferSize); 
                    if (retVal == NO_ERROR) 
                    { 
                        // Copies the name into a managed string, which must happen before the
                        // finally block frees the buffer.
                        unvInfoRemote = (UNIVERSAL_NAME_INFO)Marshal.PtrToStructure(lpBuffer, typeof(UNIVERSAL_NAME_INFO)); 
                    } 
                } 
                finally 
                { 
                    Marshal.FreeHGlobal(lpBuffer); 
                } 
            } 

            // Every failure yields an empty string, whether the share is not connected or any
            // other error, so callers cannot tell the causes apart. Only the not-connected case is
            // written to the console.
            switch (retVal) 
            { 
                case NO_ERROR: 
                    return unvInfoRemote.lpUniversalName; 
                case ERROR_NOT_CONNECTED: 
                    System.Console.WriteLine("Share is not connected"); 
                    return string.Empty; 
                default: 
                    return string.Empty; 
            } 
        } 
    } 
} 

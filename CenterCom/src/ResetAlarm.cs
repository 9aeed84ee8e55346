using System;

namespace CenterCom
{
	
	/// <summary>
	/// Alarm Reset
	/// </summary>
	public class ResetAlarm : DataStruct
	{
		int dataSize;
		byte version;
		byte command;
        byte reset;
	
		/// <summary>
		/// The argument does not change the message; both constructors set the same size, version
		/// and command.
		/// </summary>
		public ResetAlarm(string commVersion)
		{
			// The size of the table
			dataSize = 1;
			
			// The version of this data message
			version = 0;

			// Command id for this data respresentation
			command = 23;
		}

        public ResetAlarm()
        {
            // The size of the table
            dataSize = 1;

            // The version of this data message
            version = 0;

            // Command id for this data respresentation
            command = 23;
        }

        public byte Reset
        {
            get
            {
                return reset;
            }
            set
            {
                reset = value;
            }
        }

		/// <summary>
		/// Only the first byte is read. An empty array throws inside the try and returns -1.
		/// </summary>
		public int Fill(byte[] data)
		{
            try
            {
                reset = data[0];
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
		}

		/// <summary>
		/// The body is always the single reset byte, matching dataSize 1.
		/// </summary>
		public byte[] GetBytes()
		{
            try
            {
                byte[] data = new byte[1];
                data[0] = reset;
                return data;
            }
            catch
            {
                return null;
            }
		}

		public int DataSize
		{
			get
			{
				return dataSize;
			}
		}
		
		public byte Version
		{
			get
			{
				return version;
			}
		}
		
		public byte Command
		{
			get
			{
				return command;
			}
		}
	}
}

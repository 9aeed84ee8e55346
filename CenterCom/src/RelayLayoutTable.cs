using System;

namespace CenterCom
{
	
	/// <summary>
	/// Relay Layout Table
	/// </summary>
	public class RelayLayoutTable : DataStruct
	{
		RELAY_LAYOUT[] dataArray;
		int dataSize;
		byte version;
		byte command;
	
		/// <summary>
		/// The relay count of six and the 12-byte size are fixed regardless of the argument.
		/// </summary>
		public RelayLayoutTable(string commVersion)
		{
			// Get actual the relays
			dataArray = new RELAY_LAYOUT[6];
			
			// The size of the relay table (2 bytes per relay)
			dataSize = 12;
			
			// The version of this data message
			version = 2;

			// Command id for this data respresentation
			command = 40;
		}

		public RELAY_LAYOUT[] DataArray
		{
			get
			{
				return dataArray;
			}

			// Fill and GetBytes always index six elements. A shorter array makes them return -1 or
			// null, and extra elements are ignored.
			set
			{
				dataArray = value;
			}
		}
		
        public RelayLayoutTable()
        {
            dataArray = new RELAY_LAYOUT[6];

            // The size of the relay table (2 bytes per relay)
            dataSize = 12;

            // The version of this data message
            version = 2;

            // Command id for this data respresentation
            command = 40;
        }


		/// <summary>
		/// Copies two raw bytes per relay (function, then mode) without going through the Parser.
		/// Returns -1 if data has fewer than 12 bytes.
		/// </summary>
		public int Fill(byte[] data)
		{
            try
            {
                int offSet = 0;
                
                for (int i = 0; i < 6; i++)
                {
                    offSet = i*2;
                    // Writing b0 and b1 sets function and mode through the overlapping layout.
                    dataArray[i].b0 = data[offSet];
                    dataArray[i].b1 = data[offSet + 1];
                }

                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
		}

		/// <summary>
		/// Emits exactly 12 bytes, relay by relay, with function before mode.
		/// </summary>
		public byte[] GetBytes()
		{
			try
			{
				byte[] data = new byte[dataSize];
				int offSet = 0;

				for (int i = 0; i < 6; i++)
				{
					offSet = i*2;  // 2 bytes per struct
					data[offSet] = dataArray[i].b0;
					data[offSet + 1] = dataArray[i].b1;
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

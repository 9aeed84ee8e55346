/*
 * Holds the pressure reset parameters as a single PRESSURE_RPS entry and converts it to and from a
 * 4-byte message through Parser. Fill decodes a received buffer into the entry; GetBytes
 * serialises it. Command, Version and DataSize describe the message.
 */
using System;
using System.Collections;

namespace CenterCom
{
	/// <summary>
	/// Pressure Reset Parameters
	/// </summary>
	public struct PRESSURE_RPS
	{
        /// <summary>
        /// The byte order on the wire comes from the Parser table entry, not from the order of
        /// these fields.
        /// </summary>
        byte request;
        byte zero;
        /// <summary>
        /// Declared as short, which is the same type as the Int16 property, so Parser handles it
        /// through its "System.Int16" case.
        /// </summary>
        short atd;

        public byte Request
        {
            get
            {
                return request;
            }
            set
            {
                request = value;
            }
        }
        public byte Zero
        {
            get
            {
                return zero;
            }
            set
            {
                zero = value;
            }
        }
        public Int16 Atd
        {
            get
            {
                return atd;
            }
            set
            {
                atd = value;
            }
        }
	}
	
	/// <summary>
	/// Main Pressure Reset Parameters
	/// </summary>
	public class PressureRPSTable : DataStruct
	{
		/// <summary>
		/// A struct array, so DataArray[0].Request = x changes the stored entry directly.
		/// </summary>
		PRESSURE_RPS[] dataArray;
		int dataSize;
		byte version;
		byte command;
	
		public PressureRPSTable()
		{
			// There is only one set of pressure data
			dataArray = new PRESSURE_RPS[1];
			
			// The size of the pressure data (1+1+2)
			dataSize = 4;
			
			// The version of this data message
			version = 3;

			// Command id for this data respresentation
			command = 32;
		}

		public int Fill(byte[] data)
		{
            try
            {
                // Creating a Parser also makes sure the shared property table is filled.
                Parser p = new Parser();

                int offSet = 0;

                for (int i = 0; i < dataArray.Length; i++)
                {
                    // Each entry starts at a multiple of dataSize; with one entry this is always
                    // 0.
                    offSet = i * dataSize;
                    // The struct is boxed going in; the cast unboxes the filled box, which holds
                    // the decoded values.
                    dataArray[i] = (PRESSURE_RPS)p.bytesToObject(dataArray[i], data, ref offSet);
                }

                return 0;
            }
            catch (Exception)
            {
                // Any failure, such as a buffer shorter than 4 bytes, gives -1; entries decoded
                // before the failure keep their new values.
                return -1;
            }
		}
		
		public byte[] GetBytes()
		{
            try
            {
                Parser p = new Parser();

                ArrayList byteArray = new ArrayList();

                for (int i = 0; i < dataArray.Length; i++)
                    byteArray.AddRange(p.objectToBytes(dataArray[i]));

                // Concatenates every entry's bytes; the result is 4 bytes per entry unless Parser
                // skipped a property.
                return (byte[])byteArray.ToArray(typeof(byte));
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
                
		public PRESSURE_RPS[] DataArray
		{
			get
			{
				return dataArray;
			}
		}
	}
}

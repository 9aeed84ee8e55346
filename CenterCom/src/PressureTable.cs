/*
 * Holds the main pressure settings as one PRESSURE entry and converts it to and from a 23-byte
 * message through Parser. The order of properties on the wire comes from the PRESSURE entry in
 * Parser's table. Each Int16 and Single value is big-endian on the wire, byte-reversed by Parser.
 * Fill decodes a received buffer into the entry and GetBytes serialises it back, while Command,
 * Version and DataSize describe the message.
 */
using System;
using System.Collections;

namespace CenterCom
{
	/// <summary>
	/// Pressure structure
	/// </summary>
	public struct PRESSURE
	{
        byte pid;
        byte wind;
        byte minVent;
        /// <summary>
        /// Declared as short while the other two-byte fields use Int16; both are the same type, so
        /// Parser treats them alike.
        /// </summary>
        short inlet;
        Int16 alarmLow;
        Int16 alarmHigh;
        Int16 targetWarm;
        Int16 targetCold;
        Int16 band;
        /// <summary>
        /// Single values occupy 4 bytes each and are byte-reversed like the integers.
        /// </summary>
        Single tempWarm;
        Single tempCold;

        public byte Pid
        {
            get
            {
                return pid;
            }
            set
            {
                pid = value;
            }
        }
        public byte Wind
        {
            get
            {
                return wind;
            }
            set
            {
                wind = value;
            }
        }
        public byte MinVent
        {
            get
            {
                return minVent;
            }
            set
            {
                minVent = value;
            }
        }
        public Int16 Inlet
        {
            get
            {
                return inlet;
            }
            set
            {
                inlet = value;
            }
        }
        public Int16 AlarmLow
        {
            get
            {
                return alarmLow;
            }
            set
            {
                alarmLow = value;
            }
        }
        public Int16 AlarmHigh
        {
            get
            {
                return alarmHigh;
            }
            set
            {
                alarmHigh = value;
            }
        }
        public Int16 TargetWarm
        {
            get
            {
                return targetWarm;
            }
            set
            {
                targetWarm = value;
            }
        }
        public Int16 TargetCold
        {
            get
            {
                return targetCold;
            }
            set
            {
                targetCold = value;
            }
        }
        public Int16 Band
        {
            get
            {
                return band;
            }
            set
            {
                band = value;
            }
        }
        public Single TempWarm
        {
            get
            {
                return tempWarm;
            }
            set
            {
                tempWarm = value;
            }
        }
        public Single TempCold
        {
            get
            {
                return tempCold;
            }
            set
            {
                tempCold = value;
            }
        }
	}
	
	/// <summary>
	/// Main Pressure Table
	/// </summary>
	public class PressureTable : DataStruct
	{
		/// <summary>
		/// The array holds structs, so code that changes DataArray[0] through the indexer updates
		/// the stored entry rather than a copy.
		/// </summary>
		PRESSURE[] dataArray;
		int dataSize;
		byte version;
		byte command;
	
		public PressureTable()
		{
			// There is only one set of pressure data
			dataArray = new PRESSURE[1];
			
			// The size of the pressure table (1+1+1+2+2+2+2+2+2+4+4)
			dataSize = 23;
			
			// The version of this data message
			version = 2;

			// Command id for this data respresentation
			command = 15;
		}

		public int Fill(byte[] data)
		{
            try
            {
                // Creating a Parser makes sure the shared table, including the PRESSURE entry, is
                // filled before decoding.
                Parser p = new Parser();

                int offSet = 0;

                for (int i = 0; i < dataArray.Length; i++)
                {
                    // Entries are laid out back to back, dataSize bytes apart; with a single entry
                    // the offset is 0.
                    offSet = i * dataSize;
                    // bytesToObject receives the struct boxed and fills that box, so the unboxing
                    // cast is what carries the decoded values back into the array.
                    dataArray[i] = (PRESSURE)p.bytesToObject(dataArray[i], data, ref offSet);
                }

                return 0;
            }
            catch (Exception)
            {
                // A buffer shorter than 23 bytes makes Parser read past its end; the exception is
                // turned into -1, and fields decoded before it stay set.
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

                // ToArray with typeof(byte) unboxes the collected values into a byte[]; for one
                // entry this gives 23 bytes.
                return (byte[])byteArray.ToArray(typeof(byte));
            }
            catch
            {
                // Any exception during serialisation gives null rather than a partial array.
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
                
		/// <summary>
		/// Returns the internal array itself, so callers can change entries before calling
		/// GetBytes.
		/// </summary>
		public PRESSURE[] DataArray
		{
			get
			{
				return dataArray;
			}
		}
	}
}

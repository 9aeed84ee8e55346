/*
 * Defines control-mode settings and two tables that move them to and from bytes through Parser.
 * ControlMode groups four Mode objects of eight byte fields each, giving the 32 bytes
 * ControlModeTable declares; Sys_Mode carries the single byte of the one-byte Sys_ModeTable. Both
 * tables keep arrays of class instances that start as null. Fill creates any missing instance
 * before handing it to Parser.bytesToObject and stores the result back, and GetBytes concatenates
 * the Parser.objectToBytes output for each entry.
 */
using System;
using System.Collections;

namespace CenterCom
{
	public class ControlMode
	{
		/// <summary>
		/// Each Mode is created here, so a new ControlMode never has null sub-modes.
		/// </summary>
		Mode preWashing = new Mode();
		Mode washing = new Mode();
		Mode empty = new Mode();
		Mode heating = new Mode();

        public Mode PreWashing
        {
            get { return preWashing; }
            set { preWashing = value; }
        }
        public Mode Washing
        {
            get { return washing; }
            set { washing = value; }
        }
        public Mode Empty
        {
            get { return empty; }
            set { empty = value; }
        }
        public Mode Heating
        {
            get { return heating; }
            set { heating = value; }
        }
	}

	public class Mode
	{
		byte output;
		byte vSpeed;
		byte heat;
		byte alarmLow;
		byte alarmHigh;
		byte washOn;
		byte washOff;
		byte alarm;

        public byte Output
        {
            get { return output; }
            set { output = value; }
        }
        public byte VSpeed
        {
            get { return vSpeed; }
            set { vSpeed = value; }
        }
        public byte Heat
        {
            get { return heat; }
            set { heat = value; }
        }
        public byte AlarmLow
        {
            get { return alarmLow; }
            set { alarmLow = value; }
        }
        public byte AlarmHigh
        {
            get { return alarmHigh; }
            set { alarmHigh = value; }
        }
        public byte WashOn
        {
            get { return washOn; }
            set { washOn = value; }
        }
        public byte WashOff
        {
            get { return washOff; }
            set { washOff = value; }
        }
        public byte Alarm
        {
            get { return alarm; }
            set { alarm = value; }
        }
	}

    public class Sys_Mode
    {
        byte activeMode;

        public byte ActiveMode
        {
            get { return activeMode; }
            set { activeMode = value; }
        }
    }

    public class Sys_ModeTable : DataStruct
    {
        private Sys_Mode[] dataArray;
        private int dataSize;
        private byte version;
        private byte command;

        /// <summary>
        /// Only a parameterless constructor exists here, unlike the other tables; the size is one
        /// byte and the version is 1.
        /// </summary>
        public Sys_ModeTable()
        {
            dataArray = new Sys_Mode[1];
            dataSize = 1;
            version = 1;
            command = 24;
        }

        /// <summary>
        /// Gets the data array
        /// </summary>
        public Sys_Mode[] DataArray
        {
            get { return dataArray; }
            set { dataArray = value; }
        }

        /// <summary>
        /// Fill array with data
        /// </summary>
        public int Fill(byte[] data)
        {
            try
            {
                Parser parser = new Parser();

                int k = 0;
                for (int i = 0; i < dataArray.Length; i++)
                {
                    k = i;
                    // new Sys_Mode[1] holds null, so an instance is created on the first Fill;
                    // later calls pass the existing one, and entry i reads from buffer byte i.
                    if (dataArray[i] == null)
                        dataArray[i] = new Sys_Mode();
                    dataArray[i] = (Sys_Mode)parser.bytesToObject(dataArray[i], data, ref k);
                }
                return 0;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }

        public byte[] GetBytes()
        {
            try
            {
                Parser parser = new Parser();
                ArrayList list = new ArrayList();
                for (int i = 0; i < dataArray.Length; i++)
                    list.AddRange(parser.objectToBytes(dataArray[i]));

                // Returns null if an element is not a byte or the parser throws; the length
                // follows the parser output, not dataSize.
                return (byte[])list.ToArray(typeof(byte));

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



	public class ControlModeTable : DataStruct
	{
		private ControlMode[] dataArray;
        private int dataSize;
        private byte version;
        private byte command;

        public ControlModeTable(string commVersion)
		{
            // The single slot starts null and is filled on the first Fill or by assigning
            // DataArray.
            dataArray = new ControlMode[1];
            dataSize = 32;
            version = 1;
            command = 18;
        }

        public ControlModeTable()
		{
            dataArray = new ControlMode[1];
            dataSize = 32;
            version = 1;
            command = 18;
        }

        /// <summary>
		/// Gets the data array
		/// </summary>
		public ControlMode[] DataArray
		{
			get { return dataArray; }
            set { dataArray = value; }
        }

		/// <summary>
		/// Fill array with data
		/// </summary>
		public int Fill(byte[] data)
		{
			try
			{
				Parser parser = new Parser();
				
				int k = 0;
				for (int i = 0; i < dataArray.Length; i++)
				{
					// Records are 32 bytes apart, and with one record k is 0. Resetting k here
					// keeps each record's start independent of what the parser leaves in it.
					k = i * 32;
                    if(dataArray[i] == null)
                        dataArray[i] = new ControlMode();
					// Any exception in the parser or the cast returns -1; entries already
					// processed keep their new values.
					dataArray[i] = (ControlMode) parser.bytesToObject(dataArray[i], data, ref k);
				}
				return 0;
			}
			catch(Exception ex)
			{
				return -1;
			}
		}

		public byte[] GetBytes()
		{
			try
			{
				Parser parser = new Parser();				
				ArrayList list = new ArrayList();
				for ( int i = 0; i < dataArray.Length; i++ )
					list.AddRange( parser.objectToBytes( dataArray[i] ) );

				// A non-byte element in the list or an exception anywhere in the loop gives null.
				return (byte[])list.ToArray( typeof( byte ) );
				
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

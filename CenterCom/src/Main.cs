/*
 * Holds per-room state and converts a block of rooms to and from bytes through Parser. Main groups
 * scalar values, fixed-length arrays and six nested value objects, all created when a Main is
 * built, so none of these references is null unless a setter stores null. MainTable keeps one Main
 * per room and creates missing rooms in Fill. It lets the parser fill each room from a fixed
 * offset, and in GetBytes it joins the parser output for every room in order.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace CenterCom
{
    /// <summary>
    /// A plain container of public get/set properties over private fields, with no logic of its
    /// own. Its values are set directly or through the parser in MainTable.Fill.
    /// </summary>
    public class Main
    {
        private byte vent; 
        private byte heat; 
        private byte triac; 
        private byte winch; 
        private byte sysMode; 

         /// <summary>
         /// Fixed lengths of 11 alarm bytes, 11 output bytes and 17 relay bytes, though the setters
         /// accept arrays of any length.
         /// </summary>
         private byte[] alarm = new byte[11];

         private byte[] output = new byte[11];

         private byte[] relay = new byte[17];

         private short extra1;
         private short extra2;
         private short extra3;
         private short extra4;

         /// <summary>
         /// Day and Clock are unsigned 16-bit values ranging from 0 to 65535, unlike the signed
         /// short values elsewhere in Main.
         /// </summary>
         private ushort day;
         private ushort clock;



         /// <summary>
         /// The nested objects are created with each Main, so Cycle, Temp, Humid, Water, Feed and
         /// Press need no null check unless a setter assigns null.
         /// </summary>
         private MainCycle cycle = new MainCycle();

         /// <summary>
         /// Returns the live array, so writing Alarm[i] changes this Main directly; the setter
         /// replaces the reference. Output and Relay behave the same way.
         /// </summary>
         public byte[] Alarm
         {
             get { return alarm; }
             set { alarm = value; }
         }

         public byte Vent
        {
            get { return vent; }
            set { vent = value; }
        }

        public byte Heat
        {
            get { return heat; }
            set { heat = value; }
        }

        public byte Triac
        {
            get { return triac; }
            set { triac = value; }
        }

        public byte[] Output
        {
            get { return output; }
            set { output = value; }
        }

        public byte Winch
        {
            get { return winch; }
            set { winch = value; }
        }

        public byte[] Relay
        {
            get { return relay; }
            set { relay = value; }
        }

        public ushort Day
        {
            get { return day; }
            set { day = value; }
        }

        public ushort Clock
        {
            get { return clock; }
            set { clock = value; }
        }

        public byte SysMode
        {
            get { return sysMode; }
            set { sysMode = value; }
        }

        public short Extra1
        {
            get { return extra1; }
            set { extra1 = value; }
        }

        public short Extra2
        {
            get { return extra2; }
            set { extra2 = value; }
        }

        public short Extra3
        {
            get { return extra3; }
            set { extra3 = value; }
        }

        public short Extra4
        {
            get { return extra4; }
            set { extra4 = value; }
        }

        public MainCycle Cycle
        {
            get { return cycle; }
            set { cycle = value; }
        }

        private MainTemp temp = new MainTemp();

        public MainTemp Temp
        {
            get { return temp; }
            set { temp = value; }
        }

        private MainHumid humid = new MainHumid();

        public MainHumid Humid
        {
            get { return humid; }
            set { humid = value; }
        }
       

        private MainWater water = new MainWater();

         public MainWater Water
        {
            get { return water; }
            set { water = value; }
        }

         private MainFeed feed = new MainFeed();

        public MainFeed Feed
        {
            get { return feed; }
            set { feed = value; }
        }


        private MainPress press = new MainPress();

        public MainPress Press
        {
            get { return press; }
            set { press = value; }
        }




        /// <summary>
        /// Holds five signed 16-bit values, created with each Main and reached through Cycle.
        /// </summary>
        public class MainCycle
        {
            private short sprinkler;
            /// <summary>
            /// 살수시간
            /// </summary>
            public short Sprinkler
            {
                get { return sprinkler; }
                set { sprinkler = value; }
            }

            private short heat;
            /// <summary>
            /// 난방시간
            /// </summary>
            public short Heat
            {
                get { return heat; }
                set { heat = value; }
            }

            private short fan;
            /// <summary>
            /// 송풍시간
            /// </summary>
            public short Fan
            {
                get { return fan; }
                set { fan = value; }
            }

            private short cool;
            /// <summary>
            /// 냉방시간
            /// </summary>
            public short Cool
            {
                get { return cool; }
                set { cool = value; }
            }

            private short extraSys;

            public short ExtraSys
            {
                get { return extraSys; }
                set { extraSys = value; }
            }
        }

        /// <summary>
        /// Holds six signed 16-bit values: the four with summaries plus two sensor readings,
        /// Sensor1 and Sensor2.
        /// </summary>
        public class MainTemp
        {
            private short average;
            /// <summary>
            /// 현재, 평균온도
            /// </summary>
            public short Average
            {
                get { return average; }
                set { average = value; }
            }

            private short target;
            /// <summary>
            /// 목표실내온도
            /// </summary>
            public short Target
            {
                get { return target; }
                set { target = value; }
            }

            private short outTemp;
            /// <summary>
            /// 외부기온
            /// </summary>
            public short OutTemp
            {
                get { return outTemp; }
                set { outTemp = value; }
            }

            private short climate;
            /// <summary>
            /// 냉방/난방온도(기후)
            /// </summary>
            public short Climate
            {
                get { return climate; }
                set { climate = value; }
            }

            private short sensor1;

            public short Sensor1
            {
                get { return sensor1; }
                set { sensor1 = value; }
            }

            private short sensor2;

            public short Sensor2
            {
                get { return sensor2; }
                set { sensor2 = value; }
            }
        }

        public class MainHumid
        {
            private short present;
            /// <summary>
            /// 현재, 평균습도 (RH)
            /// </summary>
            public short Present
            {
                get { return present; }
                set { present = value; }
            }

            private short target;
            /// <summary>
            /// 목표실내습도
            /// </summary>
            public short Target
            {
                get { return target; }
                set { target = value; }
            }
        }

        /// <summary>
        /// Signed 16-bit, so Daily, Change and Total each range from -32768 to 32767; MainFeed uses
        /// the same types.
        /// </summary>
        public class MainWater
        {
            private short daily;
            /// <summary>
            /// 일간급수량 (WD).
            /// </summary>
            public short Daily
            {
                get { return daily; }
                set { daily = value; }
            }

            private short change;
            /// <summary>
            /// 변화급수량 (WC).
            /// </summary>
            public short Change
            {
                get { return change; }
                set { change = value; }
            }

            private short total;
            /// <summary>
            /// 누적급수량 (WT)
            /// </summary>
            public short Total
            {
                get { return total; }
                set { total = value; }
            }
        }

        public class MainFeed
        {
            private short daily;
            /// <summary>
            /// 일간 소비량 (FD).
            /// </summary>
            public short Daily
            {
                get { return daily; }
                set { daily = value; }
            }

            private short change;
            /// <summary>
            /// 변화 소비량 (FC).
            /// </summary>
            public short Change
            {
                get { return change; }
                set { change = value; }
            }

            private short total;
            /// <summary>
            /// 누적소비량 (FT)
            /// </summary>
            public short Total
            {
                get { return total; }
                set { total = value; }
            }
        }

        /// <summary>
        /// Present and Target are the only float fields in Main; every other numeric value is a
        /// byte, short or ushort.
        /// </summary>
        public class MainPress
        {
            private float present;

            public float Present
            {
                get { return present; }
                set { present = value; }
            }

            private float target;

            public float Target
            {
                get { return target; }
                set { target = value; }
            }
        }
    }

    /// <summary>
    /// Table for command 3, version 4. Fill gives each room 102 bytes, and the size of 1020 equals 10
    /// × 102.
    /// </summary>
    public class MainTable : DataStruct
    {
        private int dataSize = 0;
        private byte version = 0;
        private byte command = 0;
        /// <summary>
        /// Entries are Main objects, so DataArray hands out references, and changing a room's
        /// properties changes what GetBytes emits next.
        /// </summary>
        private Main[] dataArray = null;

        /// <summary>
        /// The array length follows roomCount, but DataSize stays 1020 for any count. Entries stay
        /// null until Fill creates them.
        /// </summary>
        public MainTable(string commVersion, int roomCount)
            : base()
        {
            dataArray = new Main[roomCount];
            dataSize = 1020;
            version = (byte)4;
            command = (byte)3;
        }

        /// <summary>
        /// Ten rooms, each entry null until Fill runs; commVersion is not read.
        /// </summary>
        public MainTable(string commVersion)
            : base()
        {
            dataArray = new Main[10];
            dataSize = 1020;
            version = (byte)4;
            command = (byte)3;
        }

        /// <summary>
        /// Leaves the table in the same state as the string constructor.
        /// </summary>
        public MainTable()
            : base()
        {
            dataArray = new Main[10];
            dataSize = 1020;
            version = (byte)4;
            command = (byte)3;
        }

        public Main[] DataArray
        {
            get { return dataArray; }
        }

        /// <summary>
        /// Returns 0 when every room parses and -1 on any exception, such as data too short for the
        /// parser. Rooms before the failing one keep their new contents.
        /// </summary>
        public int Fill(byte[] data)
        {
            try
            {
                Parser parser = new Parser();

                int b;
                for (int i = 0; i < dataArray.Length; i++)
                {
                    // Each room restarts at a fixed 102-byte boundary regardless of how far the
                    // parser moved b, so room 4 starts at byte 408.
                    b = i * 102;

                    // Missing rooms are created here so the parser always receives an object. An
                    // existing room object is passed in as it is and then replaced by what the
                    // parser returns.
                    if (dataArray[i] == null)
                        dataArray[i] = new Main();

                     // The cast raises an exception if the parser returns another type, which
                     // makes Fill return -1.
                     dataArray[i] = (Main)parser.bytesToObject(dataArray[i], data, ref b);
                }

               

                return 0;
            }
            catch (System.Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Entries are passed as they are, including any still null because Fill has not run. The
        /// byte count comes from the parser output, not from DataSize. ArrayList boxes each byte,
        /// and ToArray with typeof(Byte) unboxes them into a byte[]. Any exception returns null.
        /// </summary>
        public byte[] GetBytes()
        {
            try
            {
                Parser parser = new Parser();

                ArrayList list = new ArrayList();

                for (int i = 0; i < dataArray.Length; i++)
                    list.AddRange( parser.objectToBytes(dataArray[i]));

                return (byte[])list.ToArray(typeof(Byte));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Fixed at 1020 for every constructor, even when the array length is not 10.
        /// </summary>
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

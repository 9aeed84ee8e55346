/*
 * Emulates the controller link in memory, keeping every block as a byte array in a hashtable keyed
 * by its command, version, room and center bytes. FetchData fills the caller's block from the
 * stored array, creating a zero-filled one of DataSize bytes on first access. StoreData replaces
 * that array with the block's serialized bytes. Port settings are fixed, and the port always
 * reports ready.
 */
using System;
using System.Collections;

namespace CenterCom
{
    public class VentilationCommunicationSimulated : VentilationCommunication
    {
        /// <summary>
        /// Maps each packed int key to the byte array last stored or created for that block.
        /// </summary>
        private Hashtable tables;
        #region VentilationCommunication Members

        public VentilationCommunicationSimulated()
        {
            // tables store
            tables = new Hashtable();
        }

        /// <summary>
        /// Baud rate and port number both read as 1 and discard assignments, since no port is ever
        /// opened here.
        /// </summary>
        public int BaudRate
        {
            get
            {
                return 1;
            }
            set
            {
            }
        }

        public int ComPort
        {
            get
            {
                return 1;
            }
            set
            {
            }
        }

        public bool PortOk
        {
            get
            {
                return true;
            }
        }

        public RECEIVE_ANSWERS FetchData( DataStruct dataStruct,
                                          byte MasterRoom, byte Center)
        {
            return FetchData(dataStruct, MasterRoom, Center, (ushort)0);
        }

        public RECEIVE_ANSWERS FetchData( DataStruct dataStruct,
                                          byte MasterRoom, byte Center, ushort add)
        {
            // Packs the four identifying bytes into one int; on a little-endian host Command is
            // the low byte, so command 0x22, version 0x02, room 1 and center 3 give 0x03010222.
            byte[] index = new byte[4];
            index[0] = dataStruct.Command;
            index[1] = dataStruct.Version;
            index[2] = MasterRoom;
            index[3] = Center;

            int key = BitConverter.ToInt32(index, 0);
            if (tables.ContainsKey(key))
                dataStruct.Fill((byte[])tables[key]);
            else
            {
                byte[] data;
                // A first fetch stores zeros and fills the block with them, so later fetches of
                // the same key see those zeros until a store replaces them.
                data = new byte[dataStruct.DataSize];
                for (int i = 0; i < data.Length; i++)
                    data[i] = (byte)0;
                tables.Add(key, data);
                dataStruct.Fill(data);
            }
            return RECEIVE_ANSWERS.OK;
        }

        public RECEIVE_ANSWERS StoreData( DataStruct dataStruct,
                                          byte MasterRoom, byte Center)
        {
            byte[] index = new byte[4];
            index[0] = dataStruct.Command;
            index[1] = dataStruct.Version;
            index[2] = MasterRoom;
            index[3] = Center;

            int key = BitConverter.ToInt32(index, 0);
            if (tables.ContainsKey(key))
            {
                // Saves the result of GetBytes, then fills the block back from the saved array, so
                // the block ends up holding exactly what was stored.
                tables[key] = dataStruct.GetBytes();
                dataStruct.Fill((byte[])tables[key]);
            }
            else
            {
                tables.Add(key, dataStruct.GetBytes());
                dataStruct.Fill((byte[])tables[key]);
            }
            return RECEIVE_ANSWERS.DONE;
        }

        #endregion
    }
}

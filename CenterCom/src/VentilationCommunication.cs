/*
 * Interface for exchanging DataStruct blocks with a controller addressed by MasterRoom and Center.
 * FetchData fills the block and StoreData sends its bytes, each reporting a RECEIVE_ANSWERS code,
 * while BaudRate, ComPort and PortOk describe the link.
 */
namespace CenterCom
{
    public interface VentilationCommunication
    {
        RECEIVE_ANSWERS FetchData( DataStruct dataStruct, 
                                   byte MasterRoom, byte Center);

        RECEIVE_ANSWERS StoreData( DataStruct dataStruct,
                                   byte MasterRoom, byte Center);

        RECEIVE_ANSWERS FetchData( DataStruct dataStruct, 
                                   byte MasterRoom, byte Center, ushort add);

        int BaudRate
        {
            get;
            set;
        }

        int ComPort
        {
            get;
            set;
        }

        bool PortOk
        {
            get;
        }
    }
}

/*
 * Result codes for controller exchanges, each fitting in one byte; the simulated link returns OK
 * from every fetch and DONE from every store. ERR_UNKNOWN is zero, so a default-initialized value
 * reads as unknown.
 */
namespace CenterCom
{
    public enum RECEIVE_ANSWERS
    {
        OK                  = 0x81,
        DONE                = 0x82,
        ERR_TIMEOUT         = 0xF7,
        ERR_BOF             = 0xF6,
        ERR_RANGE           = 0xF5,
        BUSY                = 0xFF,
        ERR_HEADER          = 0xFE,
        ERR_BLOCK           = 0xFD,
        ERR_VERSION         = 0xFC,
        ERR_PASSWORD        = 0xFB,
        ERR_ACCESS          = 0xFA,
        ERR_HARDWARE        = 0xF9,
        ERR_EXH             = 0xF8,
        ERR_CRC             = 0x80,
        ERR_PORT_IN_USE     = 0x90,
        ERR_UNKNOWN         = 0x00,
        ERR_NO_COMMUNICATION = 0x91

	}
}

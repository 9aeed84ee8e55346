using System;
using CenterCom;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;

namespace Lanrarex.Ixvario.PDBServer.ServiceAgents
{
    /// <summary>
    /// Link to the ventilation controllers (pig centers) through CenterCom: the serial link, or
    /// CenterCom's in-memory simulation when ExecuteIOMsg.UseSim is set when the agent is first used.
    /// A table is read or written for a center and its (master) room; the answer is given as a Result,
    /// with the controller's answer code as the V_ error code.
    /// </summary>
    public class PigCenterAgent
    {
        private static PigCenterAgent instance;
        private static object instanceLock = new object();
        private VentilationCommunication communication;

        private PigCenterAgent()
        {
            if (ExecuteIOMsg.Instance.UseSim)
            {
                communication = new VentilationCommunicationSimulated();
            }
            else
            {
                communication = new SerialCom();
            }
        }

        public static PigCenterAgent Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new PigCenterAgent();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// The link may refuse a port; reading back gives the port it uses.
        /// </summary>
        public int ComPort
        {
            get { return communication.ComPort; }
            set { communication.ComPort = value; }
        }

        public int BaudRate
        {
            get { return communication.BaudRate; }
            set { communication.BaudRate = value; }
        }

        /// <summary>
        /// Reads the table from the controller into table; the Result holds the table on success.
        /// </summary>
        public Result fetchData(DataStruct table, byte center, byte room)
        {
            return toResult(communication.FetchData(table, room, center), RECEIVE_ANSWERS.OK, table);
        }

        /// <summary>
        /// Writes the table to the controller (which reads it back into table).
        /// </summary>
        public Result storeData(DataStruct table, byte center, byte room)
        {
            return toResult(communication.StoreData(table, room, center), RECEIVE_ANSWERS.DONE, table);
        }

        private Result toResult(RECEIVE_ANSWERS answer, RECEIVE_ANSWERS success, DataStruct table)
        {
            Result result = new Result();
            if (answer == success)
            {
                result.setResult(true, table);
                return result;
            }
            LogToFile.Instance.logALineToFile("PigCenterAgent: controller answered " + answer, false);
            result.setResult(false, null);
            switch (answer)
            {
                case RECEIVE_ANSWERS.BUSY: result.ErrorCode = ERROR_CODE.V_BUSY; break;
                case RECEIVE_ANSWERS.ERR_HEADER: result.ErrorCode = ERROR_CODE.V_ERROR_HEADER; break;
                case RECEIVE_ANSWERS.ERR_BLOCK: result.ErrorCode = ERROR_CODE.V_ERROR_BLOCK; break;
                case RECEIVE_ANSWERS.ERR_VERSION: result.ErrorCode = ERROR_CODE.V_ERROR_VERSION; break;
                case RECEIVE_ANSWERS.ERR_PASSWORD: result.ErrorCode = ERROR_CODE.V_ERROR_PASSWORD; break;
                case RECEIVE_ANSWERS.ERR_ACCESS: result.ErrorCode = ERROR_CODE.V_ERROR_ACCESS; break;
                case RECEIVE_ANSWERS.ERR_HARDWARE: result.ErrorCode = ERROR_CODE.V_ERROR_HARDWARE; break;
                case RECEIVE_ANSWERS.ERR_EXH: result.ErrorCode = ERROR_CODE.V_ERROR_EXH; break;
                case RECEIVE_ANSWERS.ERR_CRC: result.ErrorCode = ERROR_CODE.V_ERROR_CRC; break;
                case RECEIVE_ANSWERS.ERR_PORT_IN_USE: result.ErrorCode = ERROR_CODE.COM_PORT_NOT_AVAILABLE; break;
                case RECEIVE_ANSWERS.ERR_TIMEOUT:
                case RECEIVE_ANSWERS.ERR_NO_COMMUNICATION: result.ErrorCode = ERROR_CODE.V_ERROR_NO_COMMUNICATION; break;
                default: result.ErrorCode = ERROR_CODE.V_ERROR_UNKNOWN; break;
            }
            return result;
        }
    }
}

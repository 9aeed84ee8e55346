using System;
using System.Collections;
using System.Data;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    /// <summary>
    /// Builds IO messages for the flow and recirculation valves of a pipe. A pipe's valves are its
    /// rows in pipecomponents (description = PIPE_INPUT_OUTPUT, as scalecomponents is for a
    /// scale), read once on first use. Central, LowerValve and INLET name the central valve;
    /// DECENTRAL, UpperValve and OUTLET the decentral one. MIX2 (and its other names B,
    /// SECOND_PIPE, Feedingpipe2) names the mix 2 valves, every other PIPE_MIX_NUMBER those of mix 1.
    /// </summary>
    public class PipeEquipment_BC
    {
        #region Singleton

        private static PipeEquipment_BC instance;
        private PipeEquipment_BC()
        {
        }

        public static PipeEquipment_BC Instance
        {
            get
            {
                if (instance == null)
                    instance = new PipeEquipment_BC();
                return instance;
            }
        }
        #endregion Singleton

        // "pipeId,description" -> logic IO id
        private Hashtable pipeComponentsHT;

        private Hashtable getPipeComponents()
        {
            lock (DatabaseLock.Instance)
            {
                if (pipeComponentsHT == null)
                {
                    try
                    {
                        pipeComponentsHT = loadPipeComponents();
                    }
                    catch (Exception)
                    {
                        // Logged by the load; the pipes then have no valves to set.
                        pipeComponentsHT = new Hashtable();
                    }
                }
                return pipeComponentsHT;
            }
        }

        private Hashtable loadPipeComponents()
        {
            Hashtable result = new Hashtable();
            foreach (DataRow row in StatementHelper.select("SELECT pipe_id, description, logicio_id FROM pipecomponents").Rows)
            {
                result[(int)row["pipe_id"] + "," + (int)row["description"]] = (int)row["logicio_id"];
            }
            return result;
        }

        private static PIPE_INPUT_OUTPUT getValve(PIPE_VALVE_TYPE type, PIPE_VALVE_POSITION position, PIPE_MIX_NUMBER mixNumber)
        {
            bool central = position == PIPE_VALVE_POSITION.CENTRAL || position == PIPE_VALVE_POSITION.LowerValve
                || position == PIPE_VALVE_POSITION.INLET;
            bool recirculation = type == PIPE_VALVE_TYPE.RECIRCULATION;
            if (mixNumber == PIPE_MIX_NUMBER.MIX2)
            {
                if (recirculation)
                    return central ? PIPE_INPUT_OUTPUT.CENTRAL_RECIRCULATION_MIX2_OUT : PIPE_INPUT_OUTPUT.DECENTRAL_RECIRCULATION_MIX2_OUT;
                return central ? PIPE_INPUT_OUTPUT.CENTRAL_FLOW_MIX2_OUT : PIPE_INPUT_OUTPUT.DECENTRAL_FLOW_MIX2_OUT;
            }
            if (recirculation)
                return central ? PIPE_INPUT_OUTPUT.CENTRAL_RECIRCULATION_MIX1_OUT : PIPE_INPUT_OUTPUT.DECENTRAL_RECIRCULATION_MIX1_OUT;
            return central ? PIPE_INPUT_OUTPUT.CENTRAL_FLOW_MIX1_OUT : PIPE_INPUT_OUTPUT.DECENTRAL_FLOW_MIX1_OUT;
        }

        private IOMsg addValve(int pipeId, PIPE_INPUT_OUTPUT valve, bool opened, IOMsg msg)
        {
            object logicId = getPipeComponents()[pipeId + "," + (int)valve];
            if (logicId == null || (int)logicId == 0)
            {
                return msg;
            }
            IODataMessage data = new IODataMessage();
            data.LogicalId = (int)logicId;
            data = LogicalToPhysicalHolder.Instance.getPhysicalId(data);
            data.IoMessageType = IO_MESSAGE_TYPE.DIGITAL_OUT;
            data.TheValue = opened ? 1 : 0;
            msg.addDataMessage(data);
            return msg;
        }

        public IOMsg addPipeValve(int pipeId, PIPE_VALVE_TYPE type, PIPE_VALVE_POSITION position, PIPE_MIX_NUMBER mixNumber, bool opened, IOMsg msg)
        {
            try
            {
                return addValve(pipeId, getValve(type, position, mixNumber), opened, msg);
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("PipeEquipment_BC.addPipeValve(" + pipeId + ", " + type + ", " + position + ", " + mixNumber + ") : Error " + ex.Message, false);
                return msg;
            }
        }

        /// <summary>
        /// Sets every recirculation valve of the pipe, central and decentral of both mixes.
        /// </summary>
        public IOMsg addRecirculationValve(int pipeId, bool opened, IOMsg msg)
        {
            try
            {
                msg = addValve(pipeId, PIPE_INPUT_OUTPUT.CENTRAL_RECIRCULATION_MIX1_OUT, opened, msg);
                msg = addValve(pipeId, PIPE_INPUT_OUTPUT.DECENTRAL_RECIRCULATION_MIX1_OUT, opened, msg);
                msg = addValve(pipeId, PIPE_INPUT_OUTPUT.CENTRAL_RECIRCULATION_MIX2_OUT, opened, msg);
                return addValve(pipeId, PIPE_INPUT_OUTPUT.DECENTRAL_RECIRCULATION_MIX2_OUT, opened, msg);
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("PipeEquipment_BC.addRecirculationValve(" + pipeId + ") : Error " + ex.Message, false);
                return msg;
            }
        }
    }
}

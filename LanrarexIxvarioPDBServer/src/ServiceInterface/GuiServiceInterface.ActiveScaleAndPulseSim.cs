/*
 * Reports to the GUI which scale is active, read from the program interpreter or the manual
 * controller depending on the operation mode, and simulates a pulse count by writing it to a
 * logical IO point.
 */
using System;
using ComInterfaces;

namespace Lanrarex.Ixvario.PDBServer.ServiceInterface
{
    public partial class GuiServiceInterface : MarshalByRefObject, IGuiServiceInterface
    {

        public int getActiveScaleId()
        {
            // PROGRAM and AUTOMATIC modes both read the scale from the program interpreter; any
            // other mode uses the manual controller's scale number.
            if ( BusinessWorkflows.OperationModeHandler.Instance.OperationMode == BusinessEntities.OperationMode.PROGRAM ||
                BusinessWorkflows.OperationModeHandler.Instance.OperationMode == BusinessEntities.OperationMode.AUTOMATIC)
                
            {
                return BusinessWorkflows.ProgramInterpreter.Instance.getActiveScaleId();
            }
            else
                return BusinessWorkflows.ManualController.Instance.ScaleNo;

        }

        public void SimPulseCount(int logicalId,int pulseCount)
        {
            // The pulse count is wrapped as a write request for the given logical id and handed to
            // the logical-to-physical holder.
            BusinessEntities.IODataMessage io = new BusinessEntities.IODataMessage();
            io.IoMessageType = BusinessEntities.IO_MESSAGE_TYPE.WRITE_REQUEST;
            io.LogicalId = logicalId;
            io.TheValue = pulseCount;
           BusinessEntities.LogicalToPhysicalHolder.Instance.setLogicIOState(io);
 
        }
    }
}

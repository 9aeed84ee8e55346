/*
 * Adds two simulation-only GUI operations and a naming helper to the GUI service class. When the
 * IO executor is in simulation mode, SimScaleAdValue follows a scale's ADC input through its
 * logical IO to a physical IO. It then wraps the new AD value in a one-entry IO message addressed
 * to that physical IO's module and passes it to the IO service interface.
 * GetAllUsedViewLogicPhysicIO probes a fixed range of logical IO ids, keeps those whose physical
 * IO has a nonzero id, and builds one view row per kept IO, including three allocation slots.
 * Outside simulation mode the first method does nothing and the second returns an empty list
 * marked as successful.
 */
using System;
using ComInterfaces;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
using Lanrarex.Ixvario.PDBServer.ServiceInterface;

namespace Lanrarex.Ixvario.PDBServer.ServiceInterface
{
    /// <summary>
    /// The actual GUI Service Interface class
    /// </summary>
    public partial class GuiServiceInterface : MarshalByRefObject, IGuiServiceInterface
    {

        #region Sim scale's AD input [SIM_SCALE_AD_INPUT]

        /// <summary>
        /// A GUI wrapper for sim scale AD value
        /// </summary>
        /// <param name="scaleId"></param>
        /// <param name="newADValue"></param>
        public void SimScaleAdValue(int scaleId, int newADValue)
        {
            // The value is applied only in simulation mode; otherwise the call returns without any
            // effect.
            if (ExecuteIOMsg.Instance.UseSim)
            {
                // The lookup chain runs scale, then the scale's ADC_IN component's logical IO id,
                // then that logical IO's physical IO tid, then the physical IO.
                Scale scale = (Scale)(ScaleHolder.Instance.getScale(scaleId).EntityObject);
                LogicIO logicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(
                    ((ScaleComponents)scale.ScaleComponentsHT[SCALE_DESCRIPTION.ADC_IN]).FK_LogicIO_ID).EntityObject);
                PhysicIO physicIO =
                    (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject);

                IOMsg iomsg = new IOMsg();
                // Each message gets a fresh id from the unique-id singleton.
                iomsg.Id = UniqueIdCreater.Instance.getUniqueId();

                IODataMessage dataEntry = new IODataMessage();
                dataEntry.IoMessageType = Lanrarex.Ixvario.PDBServer.BusinessEntities.IO_MESSAGE_TYPE.SIM_SCALE_AD_INPUT;
                // The node is the physical IO's IO module id, not its physical id, so the message
                // is addressed to a module.
                dataEntry.Node = physicIO.FK_IOModule_ID;
                dataEntry.TheValue = newADValue;

                iomsg.addDataMessage(dataEntry);
                IOServiceInterface.Instance.logicalUnitChanged(iomsg);
            }
        }

        #endregion

        /// <summary>
        /// Returns a sorted collection of all logical IOs that are attached to a physical IO
        /// Logical IOs that are not actually connected to a physical IO are not included 
        /// </summary>
        /// <returns></returns>
        public Result GetAllUsedViewLogicPhysicIO()
        {
            // The list is created before the simulation check, so a non-simulation call still
            // returns a valid, empty list.
            ViewLogicPhysicIOsList_Adv ViewLogicPhysicIOsList = new ViewLogicPhysicIOsList_Adv();

            if (ExecuteIOMsg.Instance.UseSim)
            {
                Result result = null;
                LogicIO logicIO = null;
                PhysicIO physicIO = null;
                ViewLogicPhysicIOs viewLogicPhysicIOs = null;
                PhysicIO physicIO_allocated = null;

                // Ids 10000 through 49999 are each probed, which is 40000 lookups per call. Ids
                // that fail are skipped, and rows are added in ascending logical id order.
                for (int logicIOId = 10000; logicIOId < 50000; logicIOId++)
                {
                    result = LogicalToPhysicalHolder.Instance.getLogicIO(logicIOId);

                    if (result.Succeed)
                    {
                        logicIO = (LogicIO)result.EntityObject;
                        physicIO = (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject);

                        // A physical id of 0 marks a logical IO with no connected physical IO, and
                        // such entries are left out.
                        if (physicIO.PhysicId != 0)
                        {
                            viewLogicPhysicIOs = new ViewLogicPhysicIOs();
                            viewLogicPhysicIOs.LogicIOId = logicIO.LogicId;
                            viewLogicPhysicIOs.PhysicIOId = physicIO.PhysicId;
                            // The Old fields start as copies of the current physical id and module
                            // number.
                            viewLogicPhysicIOs.OldPhysicIOId = physicIO.PhysicId;
                            viewLogicPhysicIOs.PhysicState = physicIO.PhysicState;
                            viewLogicPhysicIOs.IoModuleNo = physicIO.FK_IOModule_ID;
                            viewLogicPhysicIOs.OldIoModuleNo = physicIO.FK_IOModule_ID;
                            viewLogicPhysicIOs.IsAllocated = physicIO.IsAllocated;
                            viewLogicPhysicIOs.IsAllocatedByPCId = physicIO.IsAllocatedByPc;
                            viewLogicPhysicIOs.ExitType = LogicalToPhysicalHolder.Instance.findPhysicIO_ExitType(logicIO.LogicId);

                            // The allocation slots are resolved only when the heavy-threaded table
                            // holds exactly 3 entries. Otherwise every slot reports node 0 and
                            // physic id 0. Each slot stores a tid that resolves to another
                            // physical IO.
                            physicIO_allocated = physicIO.HeavyThreadedHT.Count == 3 ? (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(((IsHeavyThreaded)physicIO.HeavyThreadedHT[HARDWIRE_ALLOCATION_TYPE.SOMETIMES_DEALLOCATED]).HeavyThreadPhysicIO_TId).EntityObject) : null;
                            viewLogicPhysicIOs.AllocatedExitType = PHYSICIO_EXIT_TYPE.ORIGINAL;
                            viewLogicPhysicIOs.AllocatedNodeId = physicIO_allocated != null ? physicIO_allocated.FK_IOModule_ID : 0;
                            viewLogicPhysicIOs.AllocatedPhysicId = physicIO_allocated != null ? physicIO_allocated.PhysicId : 0;

                            // The same lookup is done for the HARDWIRED slot, reusing the same
                            // variable.
                            physicIO_allocated = physicIO.HeavyThreadedHT.Count == 3 ? (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(((IsHeavyThreaded)physicIO.HeavyThreadedHT[HARDWIRE_ALLOCATION_TYPE.HARDWIRED]).HeavyThreadPhysicIO_TId).EntityObject) : null;
                            viewLogicPhysicIOs.IsAllocatedExitType = PHYSICIO_EXIT_TYPE.ORIGINAL;
                            viewLogicPhysicIOs.IsAllocatedNodeId = physicIO_allocated != null ? physicIO_allocated.FK_IOModule_ID : 0;
                            viewLogicPhysicIOs.IsAllocatedPhysicId = physicIO_allocated != null ? physicIO_allocated.PhysicId : 0;

                            // The third slot is ALWAYS_DEALLOCATED and is reported with exit type
                            // S1.
                            physicIO_allocated = physicIO.HeavyThreadedHT.Count == 3 ? (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(((IsHeavyThreaded)physicIO.HeavyThreadedHT[HARDWIRE_ALLOCATION_TYPE.ALWAYS_DEALLOCATED]).HeavyThreadPhysicIO_TId).EntityObject) : null;
                            viewLogicPhysicIOs.MyAllocatedExitType = PHYSICIO_EXIT_TYPE.S1;
                            viewLogicPhysicIOs.MyAllocatedNodeId = physicIO_allocated != null ? physicIO_allocated.FK_IOModule_ID : 0;
                            viewLogicPhysicIOs.MyAllocatedPhysicId = physicIO_allocated != null ? physicIO_allocated.PhysicId : 0;

                            // At this point the variable holds the ALWAYS_DEALLOCATED slot's IO.
                            // The row is marked hardwired only when that IO exists and its module
                            // id is positive.
                            viewLogicPhysicIOs.IsHardwired = (physicIO_allocated != null && physicIO_allocated.FK_IOModule_ID > 0);

                            viewLogicPhysicIOs.IsInverted = physicIO.IsInverted;
                            viewLogicPhysicIOs.AnalogInMode = physicIO.AnalogInMode;
                            viewLogicPhysicIOs.DigitalInMode = physicIO.DigitalInMode;
                            // The display name comes from the helper below.
                            viewLogicPhysicIOs.Name = GetViewLogicPhysicIOName(viewLogicPhysicIOs, logicIO);

                            ViewLogicPhysicIOsList.Add(viewLogicPhysicIOs);
                        }//if (physicIO.PhysicId != 0)
                    }
                }
            }//if (ExecuteIOMsg.Instance.UseSim)
            // The result is always marked successful, even when no rows were found.
            Result returnResult = new Result();
            returnResult.setResult(true, ViewLogicPhysicIOsList);

            return returnResult;
        }

        /// <summary>
        /// Returns the logical IO's own name as the display name.
        /// </summary>
        private string GetViewLogicPhysicIOName(ViewLogicPhysicIOs view, LogicIO logicIO)
        {
            return logicIO.Name;
        }
    }
}

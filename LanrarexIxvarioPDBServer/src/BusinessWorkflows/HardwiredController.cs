/*
 * Allocates and releases a hardwired module by writing an allocation-request output and reading
 * status inputs back through the I/O layer. Both public methods resolve the logical I/O named in
 * the incoming message to its physical I/O. They then scan that physical I/O's heavy-threaded
 * table for role entries and map each entry found to its own physical I/O. Allocation writes 1 to
 * the request output only when the is-allocated input reads OFF, waits half a second, checks the
 * allocated input, and writes 0 back if it stayed OFF. Deallocation just writes 0 to the request
 * output, and any exception is logged and reported as false.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Holds no state apart from the shared instance, so every call works only from the lookups in
    /// LogicalToPhysicalHolder.
    /// </summary>
    public class HardwiredController
    {
        private static HardwiredController instance;


        #region Public Properties
        public static HardwiredController Instance
        {
            get
            {
                // The instance is created on first access and reused by every later caller.
                if (instance == null)
                {
                    instance = new HardwiredController();
                }
                return instance;
            }
        }
        #endregion Public Properties

        /// <summary>
        /// Private so that callers can obtain the object only through Instance.
        /// </summary>
        private HardwiredController()
        {
        }

        #region Public Methods

        /// <summary>
        /// Requests allocation of the hardwired module
        /// </summary>
        /// <param name="allocData"></param>
        /// <returns></returns>
        public bool requestAlloc(IODataMessage allocData)
        {
            LogToFile.Instance.logALineToFile("Hardwired alloc starter...",true);

            LogicIO theLogicalIO = null;
            PhysicIO thePhysicIO = null;
            PhysicIO myAllocationPhysicIO = null;

            PhysicIO isAllocatedPhysicIO = null;
            PhysicIO allocatedPhysicIO = null;

            IODataMessage msg = null;
            IDictionaryEnumerator IDicEnum = null;

            IsHeavyThreaded isAllocatedHT = null;
            IsHeavyThreaded myAllocationHT = null;
            IsHeavyThreaded allocatedHT = null;

            
            IsHeavyThreaded heavyThreaded = null;
            IOMsg aMsg = new IOMsg();
            
            try
            {
                // This lookup chain runs from the logical id to the logical I/O, and from its
                // FK_PhysicIO_tID to the physical I/O. If any step returns null, the cast or
                // member access throws, which is caught below and turns into false.
                theLogicalIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(allocData.LogicalId).EntityObject;
                thePhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(theLogicalIO.FK_PhysicIO_tID).EntityObject;

                IDicEnum = thePhysicIO.HeavyThreadedHT.GetEnumerator();

                while (IDicEnum.MoveNext())
                {
                    heavyThreaded = (IsHeavyThreaded)IDicEnum.Value;

                    // The role is picked by AllocType and entries of other types are ignored. If
                    // several entries share a type, the one enumerated last is kept.
                    if (heavyThreaded.AllocType == HARDWIRE_ALLOCATION_TYPE.Is_Allocated_Variable)
                    {
                        isAllocatedHT = heavyThreaded;
                        LogToFile.Instance.logALineToFile("isAllocated SET...",true);
                    }
                   
                    else if (heavyThreaded.AllocType == HARDWIRE_ALLOCATION_TYPE.Allocation_Request_Variable) 
                    {
                        myAllocationHT = heavyThreaded;
                        LogToFile.Instance.logALineToFile("myAllocation SET...",true);
                    }
                    else if (heavyThreaded.AllocType == HARDWIRE_ALLOCATION_TYPE.Allocated_Variable) 
                    {
                        allocatedHT = heavyThreaded;
                        LogToFile.Instance.logALineToFile("allocated SET...",true);
                    }


                }

                // Each role found is resolved by its tid to its own physical I/O. A role with no
                // table entry leaves its physical I/O null.
                isAllocatedPhysicIO = isAllocatedHT != null ? (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(isAllocatedHT.HeavyThreadPhysicIO_TId).EntityObject : null;
                myAllocationPhysicIO = myAllocationHT != null ? (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(myAllocationHT.HeavyThreadPhysicIO_TId).EntityObject : null;
                allocatedPhysicIO = allocatedHT != null ? (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(allocatedHT.HeavyThreadPhysicIO_TId).EntityObject : null;
                

                // A missing is-allocated entry also lands in the else branch, which logs "already
                // allocated" and returns false.
                if (isAllocatedPhysicIO != null && isAllocatedPhysicIO.PhysicState == (long)PhysicalState.OFF) //not allocated
                {
                    LogToFile.Instance.logALineToFile("Is not allocated", true);

                    if (myAllocationPhysicIO != null)
                    {
                        // Builds a change message that targets the request output on the module
                        // node given by FK_IOModule_ID.
                        msg = new IODataMessage();
                        msg.PhysicalId = myAllocationPhysicIO.PhysicId;
                        msg.Node = myAllocationPhysicIO.FK_IOModule_ID;
                        msg.IoMessageType = IO_MESSAGE_TYPE.IO_ChangeMessage;
                        msg.TheValue = 1; //set allocate bit on true
                        LogToFile.Instance.logALineToFile("myAllocationPhysicIO.PhysicId:" + myAllocationPhysicIO.PhysicId, true);
                        LogToFile.Instance.logALineToFile("myAllocationPhysicIO.FK_IOModule_ID:" + myAllocationPhysicIO.FK_IOModule_ID, true);

                        // Each send gets a fresh id from UniqueIdCreater.
                        aMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                        aMsg.addDataMessage(msg);

                        ExecuteIOMsg.Instance.executeIOMsg(aMsg);

                        LogToFile.Instance.logALineToFile("Allocating", true);
                        LogToFile.Instance.logALineToFile("Waiting...", true);
                        // Blocks the calling thread for 500 ms so the allocated input has time to
                        // reflect the request before it is read.
                        System.Threading.Thread.Sleep(500);
                        
                        if (allocatedPhysicIO.PhysicState == (long)PhysicalState.OFF) //was allocated by other
                        {
                            LogToFile.Instance.logALineToFile("Was allocated by other", true);
                            // Changes msg, which aMsg already holds, then sends aMsg again under a
                            // new id instead of building a second message.
                            msg.TheValue = 0; //set allocate bit back on false
                            aMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                            ExecuteIOMsg.Instance.executeIOMsg(aMsg);
                            return false;
                        }
                        else
                        {
                            LogToFile.Instance.logALineToFile("Allocated", true);
                            // True is returned only when the allocated input is no longer OFF
                            // after the wait.
                            return true;
                        }

                    }
                    else
                    {
                        LogToFile.Instance.logALineToFile("PhysicIO was null", true);
                        return false;
                    }
                }
                else
                {
                    LogToFile.Instance.logALineToFile("It was already allocated..", true);
                    return false;
                }
            }
            catch (Exception err)
            {

                // Uses false as the second argument, unlike the progress lines, which pass true.
                LogToFile.Instance.logALineToFile("Unable to allocate the Hardwired module:" + err.Message + err.StackTrace, false);
                return false;

            }
            
        }

        /// <summary>
        /// Releases the allocation of the hardwired module
        /// </summary>
        /// <param name="allocData"></param>
        /// <returns></returns>
        public bool requestDeAlloc(IODataMessage allocData)
        {
            LogToFile.Instance.logALineToFile("Hardwired dealloc starter...", true);

            LogicIO theLogicalIO = null;
            PhysicIO thePhysicIO = null;
            PhysicIO myAllocationPhysicIO = null;


            IODataMessage msg = null;
            IDictionaryEnumerator IDicEnum = null;

            IsHeavyThreaded myAllocationHT = null;

            IsHeavyThreaded heavyThreaded = null;
            IOMsg aMsg = new IOMsg();

            #region Remove Allocation Process

            try
            {
                // Uses the same logical-to-physical lookup as requestAlloc; a failed step throws
                // and yields false.
                theLogicalIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(allocData.LogicalId).EntityObject;
                thePhysicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(theLogicalIO.FK_PhysicIO_tID).EntityObject;

                IDicEnum = thePhysicIO.HeavyThreadedHT.GetEnumerator();

                while (IDicEnum.MoveNext())
                {
                    heavyThreaded = (IsHeavyThreaded)IDicEnum.Value;

                    // Only the allocation-request entry matters here, because releasing just
                    // clears the request output and reads no status input.
                    if (heavyThreaded.AllocType == HARDWIRE_ALLOCATION_TYPE.Allocation_Request_Variable)
                    {
                        myAllocationHT = heavyThreaded;
                        LogToFile.Instance.logALineToFile("myAllocation SET...", true);
                    }

                }

                myAllocationPhysicIO = myAllocationHT != null ? (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(myAllocationHT.HeavyThreadPhysicIO_TId).EntityObject : null;


                
                    #endregion Remove Allocation Process

                // Without a request entry there is nothing to clear, so the method reports failure
                // and sends nothing.
                if (myAllocationPhysicIO != null)
                {
                    msg = new IODataMessage();
                    msg.PhysicalId = myAllocationPhysicIO.PhysicId;
                    msg.Node = myAllocationPhysicIO.FK_IOModule_ID;
                    msg.IoMessageType = IO_MESSAGE_TYPE.IO_ChangeMessage;
                    msg.TheValue = 0; //set allocate bit 0

                    aMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                    aMsg.addDataMessage(msg);
                    LogToFile.Instance.logALineToFile("Deallocating...", true);
                    ExecuteIOMsg.Instance.executeIOMsg(aMsg);
                    LogToFile.Instance.logALineToFile("Waiting...", true);
                    // The same 500 ms pause as in allocation. True follows once the send and the
                    // wait finish, without confirming the new state.
                    System.Threading.Thread.Sleep(500);
                    LogToFile.Instance.logALineToFile("Done", true);
                    return true;
                }
                else
                {
                    LogToFile.Instance.logALineToFile("PhysicIO for deallocating was null", true);
                    return false;
                }
            }
            catch (Exception err)
            {
                // Any exception from the lookups or the send ends here, so callers see false
                // rather than an exception.
                LogToFile.Instance.logALineToFile("Unable to deallocate the Hardwired module:" + err.Message + err.StackTrace, false);
                return false;

            }
            
        }
        #endregion Public Methods
    }
}

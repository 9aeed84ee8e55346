/*
 * Allocation state for each output is kept in two places: the PhysicIO's own IsAllocated and
 * IsAllocatedByPc flags, and the static tables keyed by its Tid. Each IODataMessage's LogicalId is
 * resolved through LogicalToPhysicalHolder to a LogicIO and then to that PhysicIO. allocateUnits
 * records each new claim in a local list so that release can undo all of them. deallocateUnits and
 * deallocateAll first collect the matching claims and then hand them to the same release. Every
 * public method runs under s_syncRoot, so calls made through any instance are serialized.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Allocates the physical outputs of an IO message to one owner (ALLOCATED_BY) on this
    /// server, so two owners never drive the same output. An output allocated by another server
    /// or another owner is refused; a hard-wired (heavy threaded) output is claimed through
    /// HardwiredController as well. The owners are shared by all instances.
    /// </summary>
    public class AllocationHelper
    {
        // physic IO tid -> ALLOCATED_BY, and the data message it was allocated with
        private static Hashtable s_owners = new Hashtable();
        /// <summary>
        /// The stored message lets release pass HardwiredController the same message that claimed
        /// the output, even in deallocateAll, which receives no message.
        /// </summary>
        private static Hashtable s_allocatedData = new Hashtable();
        /// <summary>
        /// Guards both tables and the PhysicIO flags; it is separate from DatabaseLock.
        /// </summary>
        private static object s_syncRoot = new Object();

        /// <summary>
        /// Two lookups: LogicalId to LogicIO, then FK_PhysicIO_tID to PhysicIO. Null from either
        /// step means the output is unknown here.
        /// </summary>
        private PhysicIO getPhysicIO(IODataMessage data)
        {
            Result r = LogicalToPhysicalHolder.Instance.getLogicIO(data.LogicalId);
            if (!r.Succeed || r.EntityObject == null)
            {
                return null;
            }
            r = LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(((LogicIO)r.EntityObject).FK_PhysicIO_tID);
            return r.Succeed ? (PhysicIO)r.EntityObject : null;
        }

        /// <summary>
        /// All or nothing: when one output cannot be allocated, those allocated by this call are
        /// released again and false is returned. Outputs not known here (remote ones) are skipped.
        /// </summary>
        public bool allocateUnits(IOMsg msg, ALLOCATED_BY allocatedBy)
        {
            int thisPc = ProcessControllerHolder.Instance.ThisMachine.Id;
            ArrayList done = new ArrayList();
            lock (s_syncRoot)
            {
                try
                {
                    foreach (IODataMessage data in msg.MessagesAL)
                    {
                        PhysicIO physicIO = getPhysicIO(data);
                        if (physicIO == null)
                        {
                            continue;
                        }
                        if (physicIO.IsAllocated)
                        {
                            object owner = s_owners[physicIO.Tid];
                            // Re-allocating an output this server already holds for the same owner
                            // counts as success. It is not added to done, so a later rollback in
                            // this call leaves it allocated.
                            if (physicIO.IsAllocatedByPc == thisPc && owner != null && (ALLOCATED_BY)owner == allocatedBy)
                            {
                                continue;
                            }
                            LogToFile.Instance.logALineToFile("AllocationHelper: logic IO " + data.LogicalId + " is allocated by pc " +
                                physicIO.IsAllocatedByPc + (owner != null ? " (" + owner + ")" : ""), false);
                            // Only outputs claimed earlier in this call are undone. Outputs
                            // skipped as already owned keep their allocation.
                            release(done);
                            return false;
                        }
                        // HardwiredController is asked before anything is recorded. If it refuses,
                        // this output has no entry to undo.
                        if (physicIO.IsHeavyThreaded && !HardwiredController.Instance.requestAlloc(data))
                        {
                            release(done);
                            return false;
                        }
                        physicIO.IsAllocated = true;
                        physicIO.IsAllocatedByPc = thisPc;
                        s_owners[physicIO.Tid] = allocatedBy;
                        s_allocatedData[physicIO.Tid] = data;
                        // Each entry pairs the PhysicIO (element 0) with its message (element 1),
                        // the shape release reads.
                        done.Add(new object[] { physicIO, data });
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    LogToFile.Instance.logALineToFile("AllocationHelper.allocateUnits : Error " + ex.Message, false);
                    release(done);
                    return false;
                }
            }
        }

        /// <summary>
        /// Every entry is cleared even when requestDeAlloc refuses. In that case the flags and
        /// tables are still reset, but false is returned.
        /// </summary>
        private bool release(ArrayList allocations)
        {
            bool ok = true;
            foreach (object[] allocation in allocations)
            {
                PhysicIO physicIO = (PhysicIO)allocation[0];
                if (physicIO.IsHeavyThreaded && !HardwiredController.Instance.requestDeAlloc((IODataMessage)allocation[1]))
                {
                    ok = false;
                }
                physicIO.IsAllocated = false;
                physicIO.IsAllocatedByPc = 0;
                s_owners.Remove(physicIO.Tid);
                s_allocatedData.Remove(physicIO.Tid);
            }
            return ok;
        }

        /// <summary>
        /// Releases the outputs of msg that allocatedBy holds on this server; others are left.
        /// </summary>
        public bool deallocateUnits(IOMsg msg, ALLOCATED_BY allocatedBy)
        {
            int thisPc = ProcessControllerHolder.Instance.ThisMachine.Id;
            ArrayList owned = new ArrayList();
            lock (s_syncRoot)
            {
                try
                {
                    foreach (IODataMessage data in msg.MessagesAL)
                    {
                        PhysicIO physicIO = getPhysicIO(data);
                        // The owner must match as well as the pc. An output this server holds for
                        // a different owner stays allocated.
                        if (physicIO != null && physicIO.IsAllocated && physicIO.IsAllocatedByPc == thisPc
                            && s_owners[physicIO.Tid] != null && (ALLOCATED_BY)s_owners[physicIO.Tid] == allocatedBy)
                        {
                            owned.Add(new object[] { physicIO, data });
                        }
                    }
                    // Example: of three outputs, two are held by allocatedBy and one by another
                    // owner. release gets the two and returns true unless a hard-wired release is
                    // refused.
                    return release(owned);
                }
                catch (Exception ex)
                {
                    LogToFile.Instance.logALineToFile("AllocationHelper.deallocateUnits : Error " + ex.Message, false);
                    return false;
                }
            }
        }

        /// <summary>
        /// Releases every output allocatedBy holds for server pcId.
        /// </summary>
        public bool deallocateAll(ALLOCATED_BY allocatedBy, int pcId)
        {
            ArrayList owned = new ArrayList();
            lock (s_syncRoot)
            {
                try
                {
                    // release removes keys from s_owners, which would break this enumeration.
                    // Matches are therefore collected first and released after the loop.
                    foreach (DictionaryEntry entry in s_owners)
                    {
                        if ((ALLOCATED_BY)entry.Value != allocatedBy)
                        {
                            continue;
                        }
                        // An entry whose Tid no longer resolves is skipped and stays in both
                        // tables.
                        Result r = LogicalToPhysicalHolder.Instance.getPhysicIOWithTid((int)entry.Key);
                        if (r.Succeed && ((PhysicIO)r.EntityObject).IsAllocatedByPc == pcId)
                        {
                            // The message comes from s_allocatedData, because this method has no
                            // IO message of its own.
                            owned.Add(new object[] { r.EntityObject, s_allocatedData[entry.Key] });
                        }
                    }
                    return release(owned);
                }
                catch (Exception ex)
                {
                    LogToFile.Instance.logALineToFile("AllocationHelper.deallocateAll : Error " + ex.Message, false);
                    return false;
                }
            }
        }
    }
}

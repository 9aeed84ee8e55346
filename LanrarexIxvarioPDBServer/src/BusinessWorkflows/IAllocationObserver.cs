using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Allocation and deallocation report success or failure through separate callbacks, each keyed
    /// by its id.
    /// </summary>
    public interface IAllocationObserver
    {
        /// <summary>
        /// This method is called when the allocation is done.
        /// </summary>
        /// <param name="allocationId">The allocation which is done.</param>
        void allocationDone(Int32 allocationId);

        /// <summary>
        /// This method is called when the allocation fails.
        /// </summary>
        /// <param name="allocationId">The allocation wich fails.</param>
        void allocationFailed(Int32 allocationId);

        /// <summary>
        /// This method is called when the deallocation is done.
        /// </summary>
        /// <param name="deallocationId">The deallocation which is done.</param>
        void deallocationDone(Int32 deallocationId);

        /// <summary>
        /// This method is called when the deallocation fails.
        /// </summary>
        /// <param name="allocationId">The deallocation which fails.</param>
        void deallocationFailed(Int32 allocationId);
    }
}

/*
 * Lists the states an order can be in, each with an explicit number; 0 to 34 are all distinct, and
 * the last two members are aliases that reuse existing values.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// NOT_ACTIVE is 0 and ACTIVE is 1, the reverse of LOG_BATCH_STATUS.
    /// </summary>
    public enum LOG_ORDER_STATUS
    {
        NOT_ACTIVE = 0,
        ACTIVE = 1,
        DONE = 2,
        CANCELED = 3,
        READY_FOR_INTAKE = 4,
        READY_FOR_TRANSFER = 5,
        DELIVERY_RUNNING = 6,
        READY_FOR_DELIVERY = 7,
        INCLUDED_IN_DELIVERY = 8,
        COMPLETED = 9,
        Executing = 10,
        PICKING_SILOS = 11,
        PICKED_DEMAND = 12,
        TRANSFER = 13,
        WAITING_TILL_DELIVERY_SPECIFIED_AMOUNT = 14,
        LOG_ORDER_DOCKED = 15,
        STATUS_TERMINATED = 16,
        /// <summary>
        /// STATUS_COMPLETED (17), COMPLETED (9) and DONE_SUCCESS (33) are three different numbers,
        /// so a check for one finished state does not catch the others.
        /// </summary>
        STATUS_COMPLETED = 17,
        STATUS_ERROR = 18,
        ADD_I_PROCESSING = 19,
        ADD_I_EXECUTE_AUTO = 20,
        ADD_I_EXECUTE_MANU = 21,
        AWAITING_AUTHORIZATION = 22,
        CANCEL_REQUEST = 23,
        EXEC_MANUAL = 24,
        WAITING_FOR_MIXTURE_OR_IN_MIXING = 25,
        WAITING_FOR_TRANSFER = 26,
        TRANSFERING = 27,
        WAITING_FOR_DELIVERY = 28,
        AWAITING_MIXING = 29,
        FINISHED = 30,
        UNFINISHED = 31,
        WAITING = 32,
        DONE_SUCCESS = 33,
        DEACTIVATED = 34,
        // Other names the server uses for members above; each has that member's value.
        Completed = COMPLETED,
        /// <summary>
        /// As an alias this adds no value of its own; both names parse to 10, and formatting 10 as
        /// text may give either name.
        /// </summary>
        EXECUTING = Executing
    }
}

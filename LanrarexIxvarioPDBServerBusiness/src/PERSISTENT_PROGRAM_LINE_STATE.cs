namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Values of the int State of a persistent program line state.
    /// </summary>
    public static class PERSISTENT_PROGRAM_LINE_STATE
    {
        /// <summary>
        /// The line has not started: its state machine stands at its first state, 0.
        /// </summary>
        public const int NOT_RUNNING = 0;
    }
}

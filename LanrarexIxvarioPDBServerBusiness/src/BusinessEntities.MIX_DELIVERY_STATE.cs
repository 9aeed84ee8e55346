namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The values are stored as they are, so keep the numbers fixed. STARTUP_COMMANDPROCESS_STARTED
    /// is 5, although it sits apart from the flow of states 0 to 4.
    /// </summary>
    public enum MIX_DELIVERY_STATE
    {
        INIT = 0,
        COMMANDPROCESS_CREATED = 1, //This ProgramLine is intended to be created
        STARTUP_COMMANDPROCESS_CREATED = 2, //This ProgramLine is intended to validate and initiate intake, transfer and removeBatches
        MIX_TRANSFER_REGISTERED = 3, //This ProgramLine is intended to registerTransfer on batches in the state BS_PRESENTATION
        TANK_EMPTIED = 4, //This ProgramLine is intended to switch to next state when mixingTank is empty
        STARTUP_COMMANDPROCESS_STARTED = 5 //Used by the "old" way of making a mix....
    }

}

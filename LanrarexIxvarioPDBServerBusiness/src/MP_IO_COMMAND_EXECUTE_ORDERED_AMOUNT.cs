namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// How an order was placed, as stored in LogOrder.OrderedAmount (a LOGORDER_ORDERED_AS code):
    /// a specified amount of one mixture, or multiple mixtures (multiphase, two mix silos).
    /// </summary>
    public static class MP_IO_COMMAND_EXECUTE_ORDERED_AMOUNT
    {
        public const int SPECIFIED_AMOUNT = (int)LOGORDER_ORDERED_AS.FIXED_MIXTURE;
        public const int MULTIPLE_MIXTURES = (int)LOGORDER_ORDERED_AS.MULTIPHASE;
    }
}

/*
 * This enum has three values: Startup is 0, FullSpeed is 1 and FeedingSpeed is 2, by declaration
 * order.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    enum SpeedRegulatingState
    {
        Startup,
        FullSpeed,
        FeedingSpeed
    }
}

/*
 * EVERYDAY is 0 and MONDAY to SUNDAY are 1 to 7, unlike System.DayOfWeek, so plain casts between
 * them mismatch.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum WhichDay
    {
        EVERYDAY,
        MONDAY,
        TUESDAY,
        WEDNESDAY,
        THURSDAY,
        FRIDAY,
        SATURDAY,
        SUNDAY
    }
}

/*
 * Test is 0, and the four ALARM_GROUP kinds that follow are numbered 1 to 4.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SmsText {
        Test,
        ALARM_GROUP_FEEDING_USAGE,
        ALARM_GROUP_WATER_USAGE,
        ALARM_GROUP_TEMPERATURE,
        ALARM_GROUP_DEAD
    }
}

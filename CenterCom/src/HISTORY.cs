/*
 * Selectors for history queries: temperature or humidity, and alarm or event.
 */
namespace CenterCom
{
    public enum HISTORY_TEMPERATURE_HUMIDITY_TYPE
    {
        TEMPERATURE = 0,
        HUMIDITY = 1
    };

    public enum HISTORY_ALARM_EVENT_TYPE
    {
        ALARM = 0,
        EVENT = 1
    };
    
}

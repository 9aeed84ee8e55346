/*
 * Selects which version VersionTable requests; the chosen value becomes its command byte.
 */
namespace CenterCom
{
    public enum VERSION_TYPE
    {
        COMMUNICATION = 1,
        SOFTWARE = 2
    };
}

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Bit mask of open throttle valves: ONE, TWO and THREE are bits 1, 2 and 4, so combinations
    /// add up, for example ONE_AND_THREE is 5 and all three is 7.
    /// </summary>
    public enum THROTTLE_VALVE
    { 
        ZERO = 0,
        ONE = 1, 
        TWO = 2,
        ONE_AND_TWO = ONE | TWO,
        THREE = 4,
        ONE_AND_THREE = ONE | THREE,
        TWO_AND_THREE = TWO | THREE,
        ONE_AND_TWO_AND_THREE = ONE | TWO | THREE,
        // Other names the server uses for members above; each has that member's value.
        CLOSE = ZERO, // no throttle valve bit set
        NONE = ZERO // no throttle valve bit set
    }
}

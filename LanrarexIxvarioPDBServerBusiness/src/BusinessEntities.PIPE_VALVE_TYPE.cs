namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// FLOW is 0, so it is the default valve type.
    /// </summary>
    public enum PIPE_VALVE_TYPE
    {
        FLOW = 0,
        RECIRCULATION = 1,
        // Other names the server uses for members above; each has that member's value.
        RecirculationValve = RECIRCULATION,
        FlowValve = FLOW,
        FLOWVALVE = FLOW,
        RECIRCVALVE = RECIRCULATION
    }
}

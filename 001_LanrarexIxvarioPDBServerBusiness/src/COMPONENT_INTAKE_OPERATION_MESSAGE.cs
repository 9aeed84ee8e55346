namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Values are implicit and 0-based; PREPERATION is 0 and the default.
    /// </summary>
    public enum COMPONENT_INTAKE_OPERATION_MESSAGE {PREPERATION, WAIT_FOR_EQUIPMENT, INTAKE_IN_PROGRESS, TIMED_INTAKE, STOP, WAITING_FOR_MILL, CHECKING_INTAKE_VÁLVES, WAITING_FOR_VALVES, PAUSE};
}

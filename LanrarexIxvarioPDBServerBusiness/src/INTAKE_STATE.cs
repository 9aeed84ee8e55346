namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Bound on the saved component intake state (a COMPONENTINTAKE value): below DONE the intake
    /// of the component was still running and is resumed.
    /// </summary>
    public enum INTAKE_STATE
    {
        DONE = (int)COMPONENTINTAKE.INTAKE_FINISHED
    }
}

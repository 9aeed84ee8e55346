namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Freeze states a component intake writes to the int State of its persistent program line
    /// state. The State field also holds COMPONENTINTAKE values, so each is the COMPONENTINTAKE
    /// value of the same name.
    /// </summary>
    public static class COMPONINTAKE
    {
        public const int INSERT_BATCH = (int)COMPONENTINTAKE.INSERT_BATCH;
        public const int REGISTER_MIXBATCH_ONSCALE = (int)COMPONENTINTAKE.REGISTER_MIXBATCH_ONSCALE;
        public const int INTAKE_COMPLETED = (int)COMPONENTINTAKE.INTAKE_COMPLETED;
        public const int UPDATE_INTAKE = (int)COMPONENTINTAKE.UPDATE_INTAKE;
    }
}

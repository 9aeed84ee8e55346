namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// States from INIT at 0 to SYNCHRONIZATION_DONE at 5, in the order shown.
    /// </summary>
    public enum SYNCHRONIZATION_STATE { INIT, WAITING_FOR_REFERENCE, WAITING_FOR_REFERENCE_DONE, SETTING_REFERENCE, SETTING_REFERENCE_DONE, SYNCHRONIZATION_DONE }
}

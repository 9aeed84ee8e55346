namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Intake progresses through these states in roughly declared order, local states first and
    /// remote ones after. Values are implicit, so inserting a state shifts the numbers of all later
    /// ones. NOT_STARTED is 0 and the default.
    /// </summary>
    public enum COMPONENTINTAKE { NOT_STARTED, START_INTAKE, TURNING_ON_PREPARATION_EQUIPMENT, PREPARATION_EQUIPMENT_ON, TURNING_ON_INTAKE_EQUIPMENT, INTAKE_EQUIPMENT_ON,
                                              TURNING_ON_INTAKE_EQUIPMENT_WITH_THRESHOLD, INTAKE_EQUIPMENT_ON_WITH_THRESHOLD, TURNING_ON_PAUSE_EQUIPMENT, PAUSE_EQUIPMENT_ON, NOT_ENOUGH_OF_COMPONENT,
                                              INTAKE_FINISHED, MIX_INSERTED, MIX_TO_BE_INSERTED, INTAKE_TO_BE_REGISTERED, INTAKE_TO_BE_FINAL_REGISTERED, INTAKE_REGISTERED, INTAKE_FINAL_REGISTERED,
                                              IS_REMOTE_INTAKE_READY, REMOTE_INTAKE_IS_READY, LOCALE_READY_FOR_REMOTE_TRANSFER, IS_REMOTE_INTAKE_DONE, REMOTE_INTAKE_IS_DONE, REMOTE_MIXES_BATCH_INSERTED,
                                              REMOTE_INTAKE_IS_REGISTRED, REMOTE_INTAKE_UPDATED, REMOTE_INTAKE_FINISHED }
}

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// States follow the distribution flow; INIT is 0 and the default. Values are implicit, so
    /// inserting a state renumbers the ones after it.
    /// </summary>
    public enum DISTRIBUTION_STATE { INIT, PREPARING_PIPE_FOR_DISTRIBUTION, FEEDING_PEN, RUNNING_COMPONENT_INTAKE, COMPONENT_INTAKE_DONE, RUNNING_ADDITIVE_COMPONENT_INTAKE, ADDITIVE_COMPONENT_INTAKE_DONE, DISTRIBUTION_DONE, CHANGING_BATCH_ON_PIPES, REGISTER_TRANSFER_TO_RECEIVER_SCALE_DONE, REGISTER_NEW_PIPE_CONTENTS_DONE }
}

/*
 * Lists the states of a feed distribution as a single int enum with 44 members running from 0 to
 * 43. None of them is an alias, so every name has a value of its own.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// States follow the distribution flow; INIT is 0 and the default. Values are implicit, so
    /// inserting a state renumbers the ones after it.
    /// </summary>
    public enum DISTRIBUTION_STATE { INIT, PREPARING_PIPE_FOR_DISTRIBUTION, FEEDING_PEN, RUNNING_COMPONENT_INTAKE, COMPONENT_INTAKE_DONE, RUNNING_ADDITIVE_COMPONENT_INTAKE, ADDITIVE_COMPONENT_INTAKE_DONE, DISTRIBUTION_DONE, CHANGING_BATCH_ON_PIPES, REGISTER_TRANSFER_TO_RECEIVER_SCALE_DONE, REGISTER_NEW_PIPE_CONTENTS_DONE,
        /// <summary>
        /// RUNNING continues the count at 11, right after REGISTER_NEW_PIPE_CONTENTS_DONE at 10, so
        /// a stored 11 reads back as RUNNING.
        /// </summary>
        RUNNING,
        DISTRIBUTION_INITIALIZING,
        FEEDING,
        CHANGEBATCHREGONLINKEDPIPE,
        REGISTERCHANGEBATCHONPIPE,
        CHANGING_PIPE,
        CalculatingTargetWeight,
        DeterminingStartingState,
        StartingScaleAndPipeEquipment,
        MeasuringAfterflow,
        FeedingSelectedPen,
        ChangingScaleBatch,
        OPENMIXVALVE,
        INTAKES_COMPONENT,
        DISTRIBUTES,
        CUTS_THE_OPEN_BATCH,
        FEEDS_AFTER_DISTRIBUTION,
        CLOSE_SHOVE_FEED,
        FEEDING_ON_PIPE_IN_OP,
        WAIT,
        CHANGE_BATCH_ON_PIPE_EQUIPMENT_RUNNING,
        COMPONENT_INTAKE,
        ADDITIVE_INTAKE,
        NOT_INITIATED,
        INITIATING,
        OPTIMIZE_SCALE_AND_PIPE,
        CHANGE_BATCH_ON_PIPE,
        CHANGE_BATCH_ON_PIPE_COMPLETED,
        UPDATE_FORM,
        WAITING_FOR_OTHER_EQUIPMENT,
        PIPES_CHANGE_BATCH_ON_PIPE,
        REGENERATING_INFORMATION,
        /// <summary>
        /// PIPES_READY_FOR_FEEDING is the last and highest value, 43, and a state appended after it
        /// would take 44 without shifting any other.
        /// </summary>
        PIPES_READY_FOR_FEEDING
    }
}

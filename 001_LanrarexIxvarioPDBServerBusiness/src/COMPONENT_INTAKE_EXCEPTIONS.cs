namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// NO_EXCEPTION is 0 and is the default. Names are used exactly as spelled, so renaming any of
    /// them breaks code that matches them by name.
    /// </summary>
    public enum COMPONENT_INTAKE_EXCEPTIONS { NO_EXCEPTION, EXCEPTION, CURVE_POINT_FAILURE_EXCEPTION, MORE_THAN_ONE_PIPE_SEGMENT_EXCEPTION, STOP_PROGRAMLINE_EXCEPTION, REMOTE_PDB_SERVER_OFFLINE_EXCEOTION, DATAVALIDATING_EXCEPTION, WASIT_FOR_INTAKE_TO_FINISH_EXCEOPTION, NO_REMOTE_SCALE_EXCETION };
}

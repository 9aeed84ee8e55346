using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// The flow watch of a change of batch on the pipes: the same check as FlowRateMonitor, the
    /// alarm being a FLOW_FAILURE of the scale.
    /// </summary>
    public class ChangeBatchFlowRateMonitor : FlowRateMonitor
    {
        public ChangeBatchFlowRateMonitor(Scale scale, int penId, int programProcessNumber, int stepNumber, ProgramLineType programLineType)
            : base(scale, penId, programProcessNumber, stepNumber, programLineType)
        {
        }

        protected override SOFT_ALARM_CODE AlarmCode
        {
            get { return SOFT_ALARM_CODE.FLOW_FAILURE; }
        }
    }
}

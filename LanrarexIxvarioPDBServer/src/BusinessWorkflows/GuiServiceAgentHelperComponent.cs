/*
 * Exposes one shared object that accepts alarm and operation-mode notifications and ignores them,
 * as every handler body is empty.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public class GuiServiceAgentHelperComponent : IAlarmObserver, IOperationModeObserver
    {
        /// <summary>
        /// Stays null until Instance is first read.
        /// </summary>
        private static GuiServiceAgentHelperComponent instance = null;

        /// <summary>
        /// Private, so the object is reachable only through Instance.
        /// </summary>
        private GuiServiceAgentHelperComponent()
        { }

        public static GuiServiceAgentHelperComponent Instance
        {
            get
            {
                // Created on first read; later reads return the same object.
                if (instance == null)
                {
                    instance = new GuiServiceAgentHelperComponent();
                }
                return instance;
            }
        }

        public void softAlarm(SoftAlarm softAlarm)
        {     }
        public void hardAlarm(HardAlarm hardAlarm)
        {     }
        public void hardAlarmReset(HardAlarm hardAlarm)
        {     }
        public void softAlarmReset(SoftAlarm softAlarm)
        {     }
        public void operationModeChanged(OperationMode operationMode)
        {     }
    }
}

using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    /// <summary>
    /// Activation and deactivation follow the same steps. Whether an output goes on or off
    /// therefore depends only on the values carried in the IOMsg.
    /// </summary>
    public class ActivationStartStop_BC
    {
        /// <summary>
        /// this is the static instance object which holds the instance of the class
        /// </summary>
        private static ActivationStartStop_BC instance;
        /// <summary>
        /// This property is the singleton access point
        /// </summary>
        public static ActivationStartStop_BC Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ActivationStartStop_BC();
                }
                return instance;
            }
        }

        /// <summary>
        /// This is a private constructor to support the singleton pattern
        /// </summary>
        private ActivationStartStop_BC()
        {
        }

        /// <summary>
        /// This is used to deactivate the logical term
        /// </summary>
        /// <param name="msg">The IO message for the logical term</param>
        public void deActivateLogicalOut(IOMsg msg)
        {            
            //get the physical targets
            msg = LogicalToPhysicalHolder.Instance.getPhysicalIds(msg);
            //set the values to the targets
            IOServiceAgent.Instance.sendIOMessage(msg);
        }

        /// <summary>
        /// This is used to activate the logical term
        /// </summary>
        /// <param name="msg">The IO message for the logical term</param>
        public void activateLogicalOut(IOMsg msg)
        {
            //get the physical targets
            msg = LogicalToPhysicalHolder.Instance.getPhysicalIds(msg);
            //set the values to the targets
            IOServiceAgent.Instance.sendIOMessage(msg);
        }
    }
}

using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    /// <summary>
    /// One shared instance per process; the private constructor blocks other creation.
    /// </summary>
    public class GoToAndDo_BC
    {
        private static GoToAndDo_BC instance;
        private GoToAndDo_BC()
        {
        }

        public static GoToAndDo_BC Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GoToAndDo_BC();
                }
                return instance;
            }
        }

        /// <summary>
        /// Answers whether the reference is set, on this server or on the one named, as
        /// Synchronization_BW checks it; a line naming no reference (0) counts it as set.
        /// </summary>
        public bool isRefSet(int processController, int synchronizeRef)
        {
            if (synchronizeRef == 0)
            {
                return true;
            }
            if (processController != ProcessControllerHolder.Instance.ThisMachine.Id)
            {
                return PDBServiceAgent.Instance.checkRemoteReference(processController, synchronizeRef);
            }
            return ReferenceHolder.Instance.checkReference(synchronizeRef).IsSet;
        }

    }
}

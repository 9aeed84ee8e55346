/*
 * Provides one lazily created shared instance whose reference check reports the reference as set
 * for any controller and reference passed, without consulting any server or holder.
 */
using Lanrarex.Ixvario.PDBServer.DataComponents;
using Lanrarex.Ixvario.PDBServer.Common;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.HardwareEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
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
                // Created on first access to Instance and reused afterwards.
                if (instance == null)
                {
                    instance = new GoToAndDo_BC();
                }
                return instance;
            }
        }

        public bool isRefSet(int processController, int synchronizeRef)
        {
            return true;
        }
    }
}

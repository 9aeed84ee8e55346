using System;
using System.Collections;
using FarmAgentInterface;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.ServiceAgents
{
    /// <summary>
    /// What the farm agent calls back in this server (StartClientServiceInterface subscribes with it
    /// before it connects): the farm name the farm agent's user gives the farm, saved into
    /// ProcessController.xml; the node list and the ghost notice are logged.
    /// </summary>
    public class FarmAgentCallback : MarshalByRefObject, IFarmAgentPdbListCallback
    {
        public void updatedPdbList(Hashtable nodeList)
        {
            LogToFile.Instance.logALineToFile("The farm agent lists " + nodeList.Count + " nodes");
        }

        public void setFarmName(string farmName)
        {
            LogToFile.Instance.logALineToFile("Farm name from the farm agent: " + farmName, true);
            ProcessControllerHolder.Instance.saveFarmName(farmName);
        }

        public void setToGhost()
        {
            LogToFile.Instance.logALineToFile("The farm agent made this server a ghost (another server has its PC id)", true);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}

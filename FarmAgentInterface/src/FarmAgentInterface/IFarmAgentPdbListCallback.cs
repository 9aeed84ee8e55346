using System.Collections;

namespace FarmAgentInterface
{
    /// <summary>
    /// Interface listing the functions the GUI itself require when accessing the FarmAgent over the network.
    /// </summary>
    public interface IFarmAgentPdbListCallback
    {
        /// <summary>
        /// This function is used by the Remote FarmAgent(C++) to notify the GUI about updates in the Node-list.
        /// </summary>
        /// <param name="nodeList">Node List.</param>
        void updatedPdbList( Hashtable nodeList );

        /// <summary>
        /// Called to tell the GUI which farm it belongs to; this overload passes no farm id.
        /// </summary>
        void setFarmName( string farmName);

        /// <summary>
        /// Tells the GUI that its node should now be treated as a ghost.
        /// </summary>
        void setToGhost();
    }
}

namespace FarmAgentInterface
{
	/// <summary>
	/// Summary description for IFarmAgentMulticast.
	/// </summary>
	public interface IFarmAgentMulticast
	{
		/// <summary>
		/// Used by the FarmAgentMulticaster to distribute the list of PDB-nodes in the net..
		/// </summary>
		void synchronizeNodeList(System.Collections.Hashtable nodeList);
		/// <summary>
		/// Used by the FarmAgentMulticaster to inform the node of what Farm it is connected to
		/// </summary>
		/// <param name="farmName">Name of the Farm.</param>
        /// <param name="farmId">Unik IntId på anläggningen.</param>
		void setFarmName(string farmName, int farmId);

	}
}

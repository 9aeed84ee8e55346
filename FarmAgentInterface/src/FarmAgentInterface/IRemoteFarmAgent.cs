namespace FarmAgentInterface
{
	/// <summary>
	/// Interface to the remote farmagent.
	/// </summary>
	public interface IRemoteFarmAgent
	{
		/// <summary>
		/// Attach a GUI to the farm agent for updates.
		/// </summary>
		void attach(IRemoteFarmAgent callback);
		/// <summary>
		/// Detach the GUI from the farm agent.
		/// </summary>
		void detach();
		/// <summary>
		/// Used by the FarmAgent to update the node list in the GUI.
		/// </summary>
		void updatedPdbList(System.Collections.Hashtable nodeList);
	}
}

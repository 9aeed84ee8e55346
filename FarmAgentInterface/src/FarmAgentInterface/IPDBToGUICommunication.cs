namespace FarmAgentInterface
{
	/// <summary>
	/// Interface for communication from PDB to GUI.
	/// </summary>
	public interface IPDBToGUICommunication
	{
      /// <summary>
      /// This function notifies the GUI of a new node, giving GUI a chance to eksclude some PDB connections
      /// </summary>
		bool login(string login, object callback);
		/// <summary>
		/// The C++ PDB uses this function to find out the username it used to identify in the first place.
		/// </summary>
		/// <returns></returns>
		string getMyLogin();
		/// <summary>
		/// Function for testing the connection to the GUI-
		/// </summary>
		void connectionCheck();
	}
}

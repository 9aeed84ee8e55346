using System;
using System.Collections;

namespace FarmAgentInterface
{
    /// <summary>
	/// Intefrace listing the functions of the FarmAgent class, used when accessing the FarmAgent over the internal network.
	/// 
	/// </summary>
	public interface IFarmAgent
	{
		/// <summary>
		/// Function to connect to a running PDB or Farmdatabase server.
		/// </summary>
		/// <param name="type">hashtable with parameters, should contain the same elements as sendt as a parameter in the pdb server function updatedPdbList ( sIpKey, sPortKey, !!sHostnameKey!!, sFarmNameKey, sServerTypeKey</param>
		/// <param name="port">Port number of the PDB server.</param>
		/// <param name="id">Node Id of the PDB server</param>
		/// <param name="farmName">Name of the Farm the PDB server is will monitor.</param>
		/// <returns> true if the function succeed </returns>
		bool connect(object type, int port, int id, string farmName, bool hasSmsGateway, int farmId, string pcName);

        /// <summary>
        /// Function to connect to a running Import/Export server or a Overview Database or a
        /// Query Database server.
        /// </summary>
        /// <param name="type">Type of the PDB server, hostname for example.</param>
        /// <param name="port">Port number of the PDB server.</param>
        /// <param name="farmName">Name of the Farm the PDB server is will monitor.</param>
        /// <returns> true if the function succeed </returns>
        /// <param name="serverType">Anger vilken typ av (not) server detta är</param>
        bool connectOtherServerType(object type, int port, string farmName, SERVER_TYPE serverType, int farmId, System.Collections.ArrayList farmIds);

		/// <summary>closes the connection to the PDB server
		/// 
		/// </summary>
		void disconnect();

        /// <summary>
        /// Funktion för att registrera ett callbackobjekt som tar ett meddelande med
        /// nuvarande status för alla pdbnoder
        /// </summary>
        /// <param name="iGuiCallback"></param>
        /// <returns>Hastabellen som sänds över.</returns>
        System.Collections.Hashtable subscribeOnPdbChanges( IFarmAgentPdbListCallback iGuiCallback );


        /// <summary>
        /// Används av PDB endast, meddelar om alarmstatus för den egna pdb-noden
        /// </summary>
        /// <param name="alarmStatus"></param>
        void setAlarmStatus( FarmAgent.PDB_ALARM_STATUS alarmStatus );

        /// <summary>
        /// Funktion för att testa kommunikationslänken med FarmAgenten. Sänds av GUIt och en kontakt finns, returneras true, annars returneras fel (dvs inget alls).
        /// </summary>
        /// <returns></returns>
        bool testConnection();


    }
}

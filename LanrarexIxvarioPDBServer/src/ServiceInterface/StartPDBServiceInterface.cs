using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Remoting;								 					
using System.Runtime.Remoting.Channels;					 						
using System.Runtime.Remoting.Channels.Tcp;					 						
using Belikov.GenuineChannels;
using Belikov.GenuineChannels.Connection;
using Belikov.GenuineChannels.DotNetRemotingLayer;
using Belikov.GenuineChannels.Parameters;
using Belikov.GenuineChannels.Security;
using Belikov.GenuineChannels.GenuineTcp;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.ServiceInterface
{
    /// <summary>
    /// Sets up the remoting channels of the PDB server.
    /// </summary>
    public class StartPDBServiceInterface
    {


		#region . Singleton Implementation .		
		/// <summary>
		/// Prevents a default instance of the <see cref="StartPDBServiceInterface"/> class from being created.
		/// </summary>
		private StartPDBServiceInterface()
        {   
            
        }
		/// <summary>
		/// Creates the single instance lazily and registers its client channel on first access;
		/// later accesses return that instance without registering again.
		/// </summary>
		public static StartPDBServiceInterface Instance
		{
			get
			{
                if (instance == null)
                {
                    instance = new StartPDBServiceInterface();
                    // The field is already set, so reading Instance here returns the new object
                    // instead of recursing.
                    Instance.setupNetworkConnections();
                }
				return instance; 
            }	        
		}

		#endregion Singleton			

        // Singleton instance
        private static StartPDBServiceInterface instance;


        public void setupNetworkConnections()
        {
            // create client channels
            createPdbClientChannel();
        }


        #region Create Comm Connections


        private void createPdbClientChannel()
        {
            try
            {           
                // Set the channel propertyname
                IDictionary dictionaryForChannelCreation = new Hashtable();

                // Remoting refuses a second channel under a name already registered, so a repeated
                // registration ends in the catch below.
                dictionaryForChannelCreation["name"] = "GTCPPdbToPDB";	
				// When several registered channels can serve a URL, remoting uses the one with the
				// highest priority.
				dictionaryForChannelCreation["priority"] = 100.ToString();

                dictionaryForChannelCreation["Compression"] = "false";
				//	The channel will automatically qulify all calls as one-way, if the output
				//	queue length exceeds the specified value.
				dictionaryForChannelCreation["MaxQueuedItems"] = 1000000.ToString();

				//	Since we use one-way messaging during recovery operations,
				//	we have to turn off such checking.
				dictionaryForChannelCreation["NoSizeChecking"] = "true";
								
				//	Let the invocation (of synchronous) methods last no more than NN milliseconds.
				dictionaryForChannelCreation["InvocationTimeout"]	= "10000";

				//	If we can't connect during NN ms, we generate RemotingException
				dictionaryForChannelCreation["ConnectTimeout"]		= "10000";

				//	Time that the channel keeps the persistent connection
				//	alive after establishing it
				dictionaryForChannelCreation["ClosePersistentConnectionAfterInactivity"] = "100000000";

				//	Find another connection to the same host, if current one was closed.
				dictionaryForChannelCreation["MaxTimeSpanToReconnect"]  = "10000";


                // The values above are in milliseconds: 10000 is 10 s, and 100000000 keeps an idle
                // persistent connection for about 27.8 hours.
                GenuineTcpChannel clientGenuineChannel = new GenuineTcpChannel(
	                dictionaryForChannelCreation,
	                null,
	                null);


                // channel registration for remoting
                ChannelServices.RegisterChannel(clientGenuineChannel);
            }
            catch (Exception eX)
            {
                // Failures are only logged, so the getter still hands out the instance when no
                // channel was registered.
                System.Console.WriteLine(eX.Message + "\r\n" + eX.StackTrace);
            }




        }
		
		#endregion Create Comm Connections

    }
}

/*
 * Remoting endpoint through which servers on this machine register with the farm agent and report
 * their state. Each connect call resolves the machine's own IP and host name, retires stale local
 * entries at that IP and port, and builds a PDBServer record. It stores that record in the
 * caller's client session under "PDBobject" and hands it to the shared FarmAgentObjectHolder.
 * Later calls on the same session, such as disconnect and setAlarmStatus, read the stored record
 * back, so they depend on an earlier connect. GUI clients subscribe to receive the node list and
 * change callbacks.
 */
namespace FarmAgentEngine
{
	using System;
	using System.Collections;
	using System.Runtime.Remoting.Messaging;
	using FarmAgentInterface;
	using System.Net;
	


	public class FarmAgent: MarshalByRefObject, IFarmAgent
	{
		/// <summary>
		/// Used in this class only as a lock around scans of the holder's NodeList.
		/// </summary>
		private ArrayList nodeList = new ArrayList();
		private object syncObject = new object();

		public FarmAgent()
		{
		}

		public void disconnect()
		{
			// The session entry is set by connect or connectOtherServerType; if neither ran,
			// nothing is reported.
			object obj = FarmAgentObjectHolder.FetchClientSession(null)["PDBobject"];
			if (obj != null)
				FarmAgentObjectHolder.Instance.disconnectedFromPdb((global::FarmAgent.PDBServer)obj);
		}

		public Boolean connect(object type, Int32 port, int id, string farmName, Boolean hasSmsGateway, Int32 farmId, string pcName)
		{
			LogToFile.Instance.logToFile("Connected: " + type.ToString() + ", port: " + port + ", id: " + id + ", farmName: " + farmName + ", SMS: " + hasSmsGateway + ", Pc name: " + pcName);
			lock(syncObject)
			{
				IPHostEntry localHost = Dns.GetHostByName(Dns.GetHostName());
                    
				if (localHost.AddressList.Length > 0)
				{
					string localIp = "";
					// With several addresses the second one is taken, otherwise the only one; e.g.
					// addresses [a, b] give b.
					if(localHost.AddressList.Length > 1)
						localIp = "" +localHost.AddressList[1];
					else
						localIp = "" +localHost.AddressList[0];

					string localHostname = "";
					// A failed reverse lookup leaves the host name empty instead of aborting the
					// connect.
					try
					{
						localHostname = Dns.GetHostByAddress(localIp).HostName;
					}
					catch(Exception)
					{
					}
					lock(nodeList)
					{
						foreach (global::FarmAgent.PDBServer pdb in FarmAgentObjectHolder.Instance.NodeList.Values)
						{
							// An active local entry with the same id at this IP and port is an
							// earlier registration of this caller: it is marked disconnected with
							// the current tick and the scan goes on.
							if (pdb.Id == id && pdb.LocalPdb && !pdb.Disconnected)
							{
								if (pdb.Ip == localIp && pdb.Port == port)
								{
									pdb.Disconnected = true;
									pdb.DisconnectedAtTime = FarmAgentObjectHolder.Instance.TotalTickCountWithRollover;
									continue;
								}
								else
								{
									// The same id at another address means the id is taken, so the
									// caller is registered as a ghost with id -1 and false is
									// returned.
									global::FarmAgent.PDBServer ghostPdb = new global::FarmAgent.PDBServer(localIp, port, type, localHostname, farmName, -1, FarmAgentObjectHolder.Instance.TotalTickCountWithRollover, FarmAgentInterface.SERVER_TYPE.PDB);
									ghostPdb.Ghost = true;
									ghostPdb.HasSmsGateway = hasSmsGateway;
									ghostPdb.FarmId = farmId;
									ghostPdb.PcName = pcName;
									FarmAgentObjectHolder.FetchClientSession(null)["PDBobject"] = ghostPdb;
									FarmAgentObjectHolder.Instance.connectedPdb(ghostPdb);
									return false;
								}
							}
						}
					}
					// No conflicting entry found, so the server is registered under its own id and
					// true is returned.
					global::FarmAgent.PDBServer pdbObject = new global::FarmAgent.PDBServer(localIp, port, type, localHostname, farmName, id, FarmAgentObjectHolder.Instance.TotalTickCountWithRollover, FarmAgentInterface.SERVER_TYPE.PDB);
					pdbObject.HasSmsGateway = hasSmsGateway;
					pdbObject.FarmId = farmId;
					pdbObject.PcName = pcName;
					FarmAgentObjectHolder.FetchClientSession(null)["PDBobject"] = pdbObject;
					FarmAgentObjectHolder.Instance.connectedPdb(pdbObject);
					return true;
				}
			}


			// Reached only when the host reports no addresses.
			return false;
		}

		public Boolean connectOtherServerType(object type, Int32 port, string farmName, FarmAgentInterface.SERVER_TYPE serverType, Int32 farmId, ArrayList farmIds)
		{
			LogToFile.Instance.logToFile("Connected: " + type.ToString() + ", port: " + port + ", farmName: " + farmName + ", Server type: " + serverType);
			lock(syncObject)
			{
				IPHostEntry localHost = Dns.GetHostByName(Dns.GetHostName());
				if (localHost.AddressList.Length > 0)
				{
					string localIp = "";
					if(localHost.AddressList.Length > 1)
						localIp = "" +localHost.AddressList[1];
					else
						localIp = "" +localHost.AddressList[0];

					string localHostname = "";
					try
					{
						localHostname = Dns.GetHostByAddress(localIp).HostName;
					}
					catch(Exception)
					{
					}
					lock(nodeList)
					{
						foreach (global::FarmAgent.PDBServer pdb in FarmAgentObjectHolder.Instance.NodeList.Values)
						{
							// Unlike connect, ids are not compared: any active local entry at this
							// IP and port is retired, and the new server gets id -1 and is not
							// marked as a ghost.
							if (pdb.LocalPdb && !pdb.Disconnected)
							{
								if (pdb.Ip == localIp && pdb.Port == port)
								{
									pdb.Disconnected = true;
									pdb.DisconnectedAtTime = FarmAgentObjectHolder.Instance.TotalTickCountWithRollover;
									continue;
								}
							}
						}
					}
					global::FarmAgent.PDBServer pdbObject = new global::FarmAgent.PDBServer(localIp, port, type, localHostname, farmName, -1, FarmAgentObjectHolder.Instance.TotalTickCountWithRollover, serverType);
					pdbObject.FarmId = farmId;
					pdbObject.FarmIds = farmIds;
					FarmAgentObjectHolder.FetchClientSession(null)["PDBobject"] = pdbObject;
					FarmAgentObjectHolder.Instance.connectedPdb(pdbObject);
					return true;
				}
			}


			return false;
		}

		public Hashtable subscribeOnPdbChanges(IFarmAgentPdbListCallback iGuiCallback)
		{
			// A null callback returns the current node list without subscribing.
			if(null == iGuiCallback)
				return FarmAgentObjectHolder.Instance.NodeList;
			else
			{
				FarmAgentObjectHolder.Instance.addGuiCallback(iGuiCallback);
				// Kept in the client session alongside the PDB record.
				FarmAgentObjectHolder.FetchClientSession(null)["Callback"] = iGuiCallback;
				return FarmAgentObjectHolder.Instance.NodeList;
			}
		}
		
		public void setAlarmStatus(global::FarmAgent.PDB_ALARM_STATUS alarmStatus)
		{
			try
			{
				
				LogToFile.Instance.logToFile(DateTime.Now.ToString() + " - Alarm status recieved: " + alarmStatus);
			
				// If this session never connected, the cast yields null and the assignment throws;
				// the catch logs that instead of failing the remote call.
				global::FarmAgent.PDBServer pdbServer = ((global::FarmAgent.PDBServer)FarmAgentObjectHolder.FetchClientSession(null)["PDBobject"]);
				pdbServer.AlarmStatus = alarmStatus;
				LogToFile.Instance.logToFile(DateTime.Now.ToString() + " - Alarm status: " + alarmStatus + " set on: " + pdbServer.Hostname + " - " + pdbServer.Id);
				
				// Registrations are pushed and change listeners notified so the new alarm status
				// reaches them.
				FarmAgentObjectHolder.Instance.sendCurrentRegistered();
				FarmAgentObjectHolder.Instance.callConnectedPDBsChanged();
			}
			catch(Exception e)
			{
				LogToFile.Instance.logToFile(DateTime.Now.ToString() + " - !!Failed to set alarmstatus: " + alarmStatus + " - " + e.Message + " - "+ e.StackTrace);
			}
		}
		
		public Boolean testConnection()
		{
			return true;
		}

		/// <summary>
		/// Returning null gives the remoted object an unlimited lease, so it is not released while
		/// clients hold references.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}

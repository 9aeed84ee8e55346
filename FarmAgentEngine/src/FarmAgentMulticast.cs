/*
 * Receives multicast calls from other farm agents and passes them to the shared
 * FarmAgentObjectHolder, either a node list to merge or a farm name and id to apply to local PDBs.
 */
namespace FarmAgentEngine
{
	using System;
	using System.Collections;
	using Belikov.GenuineChannels;
	using FarmAgentInterface;
	
	public class FarmAgentMulticast : MarshalByRefObject, IFarmAgentMulticast
	{
		public FarmAgentMulticast()
		{		
		}

		#region IFarmAgentMulticast Members

		public void synchronizeNodeList(Hashtable nodeList)
		{
			Console.WriteLine(GenuineUtility.CurrentRemoteHost.PhysicalAddress.ToString());
			FarmAgentObjectHolder.Instance.synchronizeNodeList(nodeList);
		}

		public void setFarmName(String farmName, int farmId)
		{
			FarmAgentObjectHolder.Instance.setFarmNameToLocalPdbs(farmName, farmId);
		}

		#endregion
	
	}
}

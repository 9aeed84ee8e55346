/*
 * Serializable container for one untyped ArrayList, read and replaced through List.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[System.Serializable]
	public class SMSGateWayList
	{
		public SMSGateWayList()
		{
		}
		ArrayList  list = new ArrayList();
		public System.Collections.ArrayList List
		{
			get{ return list; }
			// No check is made, so null may be stored here.
			set{ list = value; }
		}


	}
}

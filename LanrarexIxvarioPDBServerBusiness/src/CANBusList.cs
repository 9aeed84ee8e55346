/*
 * Serializable holder for one untyped ArrayList; the setter replaces the whole list reference.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class CANBusList :System.Object
	{
		private ArrayList list = new ArrayList();
		public CANBusList()
		{

		}

		public ArrayList List
		{
			get{return list;}
			set{list = value;}
		}
	}
}

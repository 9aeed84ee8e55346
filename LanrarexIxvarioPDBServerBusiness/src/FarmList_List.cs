/*
 * Serializable wrapper around one ArrayList, which starts empty and can be read or replaced whole
 * through List.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for FarmList.
	/// </summary>
	[Serializable()]

	public class FarmList_List
	{
        private ArrayList list = new ArrayList();
		public FarmList_List()
		{
		}

		public ArrayList List
		{
			// Stores whatever is given, null included, in place of the current list.
			set {list = value;}
			get {return list;}
		}
	}

}

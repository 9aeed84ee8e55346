using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class ComponentList
	{
		public ComponentList()
		{

		}

		// Serializable classes that contains all the Component list
		private ArrayList list = new ArrayList();
		/// <summary>
		/// The setter replaces the whole list, so callers holding the old ArrayList no longer see
		/// changes.
		/// </summary>
		public ArrayList List
		{
			get	{ return list; }
			set	{ list = value; }
		}
	}
}

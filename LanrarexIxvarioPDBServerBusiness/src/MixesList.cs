/*
 * Serializable holder whose only state is an ArrayList; List returns it or replaces it wholesale.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class MixesList
	{
		private ArrayList list = new ArrayList();

		public MixesList()
		{
		}

		public ArrayList List
		{
			get { return list; }
			set { list = value; }
		}
	}
}

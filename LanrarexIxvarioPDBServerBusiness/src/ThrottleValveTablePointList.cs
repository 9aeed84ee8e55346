/*
 * Holds its entries in an ArrayList that is empty at construction. It is exposed for direct
 * modification or for wholesale replacement through the List setter.
 */
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for ThrottleValveTablePointList.
	/// </summary>
	[System.Serializable]
	public class ThrottleValveTablePointList
	{
		private ArrayList list = new ArrayList();

		public ThrottleValveTablePointList()
		{
		}

		public ArrayList List
		{
			get { return list; }
			set { list = value; }
		}
	}
}

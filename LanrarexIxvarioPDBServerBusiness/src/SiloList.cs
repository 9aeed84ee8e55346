/*
 * Wraps one ArrayList, created empty with the instance, that callers read and fill directly. The
 * setter swaps in another list.
 */
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for SiloList.
	/// </summary>
	[System.Serializable]
	public class SiloList
	{
		private ArrayList list = new ArrayList();

		public SiloList()
		{
		}

		public ArrayList List
		{
			get { return list; }
			set { list = value; }
		}
	}
}

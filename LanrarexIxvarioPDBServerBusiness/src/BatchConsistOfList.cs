using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// ArrayList med alla BatchConsisOf objekt som skall höra
	/// till en process
	/// </summary>
	[Serializable]
	public class BatchConsistOfList
	{	
		/// <summary>
		/// Untyped list, so any object can be added. The setter accepts any list, null included.
		/// </summary>
		private ArrayList list = new ArrayList();

		public BatchConsistOfList()
		{
		}

		/// <summary>
		/// ArrayList med alla BatchConsisOf objekt som skall höra
		/// till en process
		/// </summary>
		public ArrayList List
		{
			get { return list; }
			set { list = value; }
		}
	}
}

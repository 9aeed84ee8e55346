using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// List of PersistentParallelOutActivated objects as the holder hands them out.
	/// </summary>
	[Serializable()]
	public class PersistentParallelOutActivatedList
	{
		private ArrayList list = new ArrayList();

		public PersistentParallelOutActivatedList()
		{
		}

		public ArrayList List
		{
			get { return list; }
			set { list = value; }
		}
	}
}

using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// List of ProgramProcess objects as the holder hands them out.
	/// </summary>
	[Serializable()]
	public class ProgramProcessList
	{
		private ArrayList list = new ArrayList();

		public ProgramProcessList()
		{
		}

		public ArrayList List
		{
			get { return list; }
			set { list = value; }
		}
	}
}

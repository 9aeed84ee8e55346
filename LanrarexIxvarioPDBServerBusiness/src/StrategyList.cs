/*
 * Serializable container exposing a single untyped ArrayList. Nothing checks element types, and
 * setting List replaces the whole instance.
 */
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for StrategyList.
	/// </summary>
	[System.Serializable]
	public class StrategyList
	{
		private ArrayList list = new ArrayList();

		public StrategyList()
		{
		}

		public ArrayList List
		{
			get { return list; }
			set { list = value; }
		}
	}
}

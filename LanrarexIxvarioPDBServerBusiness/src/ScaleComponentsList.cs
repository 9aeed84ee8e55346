/*
 * Serializable holder for an untyped ArrayList that starts empty. The setter replaces it outright,
 * null included.
 */
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for ScaleComponentsList.
	/// </summary>
	[System.Serializable]
	public class ScaleComponentsList
	{
		private ArrayList list = new ArrayList();

		public ScaleComponentsList()
		{
		}

		public ArrayList List
		{
			get { return list; }
			set { list = value; }
		}
	}
}

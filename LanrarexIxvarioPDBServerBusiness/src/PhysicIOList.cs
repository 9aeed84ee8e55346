using System;
using System.Collections;
using System.Xml.Serialization;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// A container list for Physical IO (M5Controller items).
	/// </summary>
	[Serializable]
	public class PhysicIOList
	{
		public PhysicIOList()
		{
		}

		/// <summary>
		/// Starts empty, and items are untyped, so each one must be cast. The setter also accepts
		/// null.
		/// </summary>
		private ArrayList list = new ArrayList();

		/// <summary>
		/// ArrayList of M5Controllers.
		/// </summary>
		public ArrayList List
		{
			get {
				return list;
			}
			set {
                list = value;
			}
		}
	}
}

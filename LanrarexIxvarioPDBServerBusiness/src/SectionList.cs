using System;
using System.Collections;
using System.Xml.Serialization;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// A containerlist for sections.
	/// </summary>
	[Serializable]
	public class SectionList
	{
		public SectionList()
		{
		}
	
		/// <summary>
		/// Starts empty, and items are untyped, so each one must be cast. The setter also accepts
		/// null.
		/// </summary>
		private ArrayList list = new ArrayList();

		/// <summary>
		/// ArrayList of Sections.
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

using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Container List for HaveEquipments (equipments being installed).
	/// </summary>
	[Serializable]
	public class HaveEquipmentList
	{
		public HaveEquipmentList()
		{
		}
	
		/// <summary>
		/// Starts empty, and items are untyped, so callers cast each element. The setter also
		/// accepts null.
		/// </summary>
		private ArrayList list = new ArrayList();

		/// <summary>
		/// ArrayList of HaveEquipments.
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

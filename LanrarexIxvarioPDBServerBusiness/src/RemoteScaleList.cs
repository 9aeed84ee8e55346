/*
 * Wraps one untyped ArrayList so it can be serialized and passed around as a single object.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// GF_remotescale
	/// </summary>
	[Serializable]
	public class RemoteScaleList
	{
		private ArrayList list = new ArrayList();

		#region Constructors
		public RemoteScaleList(){}
		#endregion

		#region Properties
		public ArrayList List
		{
			get{return list;}
			// Replacing the list swaps in the object that was passed; references obtained earlier
			// still point at the old list.
			set{list = value;}
		}
		#endregion
	}
}

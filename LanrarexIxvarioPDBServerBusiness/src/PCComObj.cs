using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Base of the objects a PDB server returns to a remote call: Type tells the caller what it holds.
	/// </summary>
	[Serializable]
	public class PCComObj
	{
		private REMOTE_RETURN_TYPE type;

		public REMOTE_RETURN_TYPE Type
		{
			get { return type; }
			set { type = value; }
		}

		public PCComObj()
		{
		}
	}
}

using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Base of the parameter objects one PDB server sends to another (remote calls): Type tells
	/// the receiver which call it is.
	/// </summary>
	[Serializable]
	public class PCParam
	{
		private REMOTE_PARAM type;

		public REMOTE_PARAM Type
		{
			get { return type; }
			set { type = value; }
		}

		public PCParam()
		{
		}
	}
}

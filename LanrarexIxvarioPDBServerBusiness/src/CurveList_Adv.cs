using System;
using System.Xml.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for CurveList_Adv.
	/// </summary>
	[Serializable]
	public class CurveList_Adv
	{
		public CurveList_Adv()
		{
		}
	}
}

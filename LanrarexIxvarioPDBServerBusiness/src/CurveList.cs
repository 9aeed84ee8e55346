/*
 * Holds one ArrayList that callers read or replace whole through the List property, with no type
 * checks and no change events.
 */
using System;
using System.Collections;
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for CurveList.
	/// </summary>
	[Serializable]
	public class CurveList
	{
		private ArrayList list = new ArrayList();
		public CurveList()
		{
		}

		public ArrayList List
		{
			get
			{
				return list;
			}
			set
			{
				list = value;
			}
		}

	}
}

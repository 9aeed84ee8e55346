/*
 * Exposes one initially empty ArrayList through List, which both returns the current instance and
 * lets callers substitute another.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for UserList.
	/// </summary>
	[Serializable]
	public class UserList
	{
	
		System.Collections.ArrayList list = new System.Collections.ArrayList();
      

		public UserList()
		{
			
		}

    public System.Collections.ArrayList List
    {
      get { return list; }
      set { list = value; }
    }

	}
}

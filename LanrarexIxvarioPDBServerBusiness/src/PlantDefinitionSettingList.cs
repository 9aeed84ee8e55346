/*
 * Serializable holder for one ArrayList that starts empty; callers reach it, or replace it
 * outright, only through List.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for PlantDefinitionSetting.
	/// </summary>
	[Serializable]
	public class PlantDefinitionSettingList
	{
	
		System.Collections.ArrayList list = new System.Collections.ArrayList();
      

		public PlantDefinitionSettingList()
		{
			
		}

    public System.Collections.ArrayList List
    {
      get { return list; }
      set { list = value; }
    }

	}
}

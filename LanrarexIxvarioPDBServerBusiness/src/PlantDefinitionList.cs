using System;
using System.Collections;
using System.Collections.Generic;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Represents a typed ArrayList of PlantDefinition Items.
    /// </summary>
    [Serializable]
    public class PlantDefinitionList
    {       

        /// <summary>
        /// Untyped, so any object can be added. The setter may replace it with another list or with
        /// null.
        /// </summary>
        ArrayList list = new ArrayList();

        /// <summary>
        /// Constructor, "empty" PlantDefinitionList.
        /// </summary>
        public PlantDefinitionList()
        {
        }

        /// <summary>
        /// Gets or sets the ArrayList list itself.
        /// </summary>
        public ArrayList List
        {
            get { return list; }
            set { list = value; }
        }

    }
}

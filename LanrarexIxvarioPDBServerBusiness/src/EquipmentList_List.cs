using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// business entity collection class
    /// </summary>
    [Serializable]
    public class EquipmentList_List
    {
        /// <summary>
        /// adapter to database table
        /// </summary>
        private ArrayList list = new ArrayList();

        /// <summary>
        /// property to get or set array
        /// </summary>
        public ArrayList List
        {
            // The same ArrayList instance is handed out and taken in, so callers share it with
            // this object. A set may replace it with null.
            get { return list; }
            set { list = value; }
        }

    }
}

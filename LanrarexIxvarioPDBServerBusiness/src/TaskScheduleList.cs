using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable()]
    public class TaskScheduleList
    {
        /// <summary>
        /// A plain untyped list with no change notification.
        /// </summary>
        ArrayList list = new ArrayList();

        public TaskScheduleList()
        { }

        public ArrayList List
        {
            get { return list; }
            // The setter replaces the whole list, so earlier references to the old one stop seeing
            // changes.
            set { list = value; }
        }

    }
}

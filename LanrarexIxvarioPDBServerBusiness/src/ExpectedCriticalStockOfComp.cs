/*
 * Holds a component id, a component name, a date and an id, and reports each change to an owning
 * list. Every setter stores its value first and then, only when m_list is set, raises an
 * ItemChanged event carrying the item's current index in that list. InvokeListChanged forwards the
 * event by casting m_list to ExpectedCriticalStockOfCompList_Adv and calling its
 * InvokeOnListChanged. Serialization passes the whole object to SerializationHelper in both
 * directions.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable()]
    public class ExpectedCriticalStockOfComp : ISerializable
    {
        /// <summary>
        /// Back-reference to the list that holds this item. When set, it must be an
        /// ExpectedCriticalStockOfCompList_Adv, or the cast in InvokeListChanged throws
        /// InvalidCastException on the first property change. It is marked NonSerialized.
        /// </summary>
        [NonSerialized()]
        public System.Collections.IList m_list;

        /// <summary>
        /// Fields start at -1, an empty string and DateTime.MinValue, so an instance that has never
        /// been assigned is distinguishable from one holding 0.
        /// </summary>
        private int id = -1;

        private int componentId = -1;

        private string componentName = "";

        private DateTime date = DateTime.MinValue;

        public ExpectedCriticalStockOfComp() 
        {
        }

        public int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
                // The value is stored before the event is raised, so a listener that reads the
                // item back sees the new value.
                if (m_list != null)
                {
                    // IndexOf(this) is looked up on every change. If the item is not actually in
                    // m_list, a standard IList returns -1, and that index goes out in the event.
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        public int ComponentId
        {
            get
            {
                return this.componentId;
            }
            set
            {
                this.componentId = value;
                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        public string ComponentName
        {
            get
            {
                return this.componentName;
            }
            set
            {
                this.componentName = value;
                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
                if (m_list != null)
                {
                    InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
                }
            }
        }

        /// <summary>
        /// Checks m_list itself, so callers other than the setters need not. Because it is virtual,
        /// a subclass can change how notifications are delivered.
        /// </summary>
        public virtual void InvokeListChanged(ListChangedEventArgs e)
        {
            if (m_list != null)
            {
                ((ExpectedCriticalStockOfCompList_Adv)m_list).InvokeOnListChanged(e);
            }
        }

        /// <summary>
        /// Deserialization constructor: SerializationHelper fills this instance from info. m_list
        /// is not assigned here.
        /// </summary>
        public ExpectedCriticalStockOfComp(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Counterpart of the constructor above: what SerializationHelper writes here is what it
        /// reads back there.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
    }
}

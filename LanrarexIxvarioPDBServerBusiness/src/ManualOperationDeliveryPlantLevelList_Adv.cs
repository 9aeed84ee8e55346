using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    ///  Represents a typed CollectionBase of ManualOperationDeliveryPlantLevel Items.
    /// </summary>
    [Serializable]
    public class ManualOperationDeliveryPlantLevelList_Adv : System.Collections.CollectionBase, IBindingList, IList, ICollection, IEnumerable, ISupportInitialize
    {

        /// <summary>
        /// Nesting depth of BeginInit calls. It is serialized while the handler below is not, so a
        /// deserialized list has no subscribers but keeps its batch state.
        /// </summary>
        int m_initCounter;
        [NonSerialized]
        ListChangedEventHandler m_listChangedHandler;

        /// <summary>
        /// Constructor
        /// </summary>
        public ManualOperationDeliveryPlantLevelList_Adv()
        {
        }

        #region Add a ManualOperationDeliveryPlantLevel Item
        /// <summary>
        /// Adds a ManualOperationDeliveryPlantLevel Item to this List.
        /// </summary>
        /// <param name="manualOperationDeliveryPlantLevel">The ManualOperationDeliveryPlantLevel instance to be added.</param>
        public void Add(ManualOperationDeliveryPlantLevel manualOperationDeliveryPlantLevel)
        {
            // Going through List rather than InnerList runs OnValidate and OnInsertComplete, which
            // set the item's back-reference and raise ItemAdded.
            List.Add(manualOperationDeliveryPlantLevel);
        }
        #endregion


        #region Indexers
        /// <summary>
        /// Gets or sets the ManualOperationDeliveryPlantLevel at the specified index.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ManualOperationDeliveryPlantLevel this[int index]
        {
            get
            {
                return (ManualOperationDeliveryPlantLevel)List[index];
            }
            set
            {
                // Goes through List as well, so validation runs first and OnSetComplete then swaps
                // the back-references.
                List[index] = value;
            }
        }
        #endregion

        #region IBindingList Members

        /// <summary>
        /// OnValidate
        /// </summary>
        /// <param name="value"></param>
        protected override void OnValidate(Object value)
        {
            // The base check throws ArgumentNullException for null, so null never reaches the type
            // test.
            base.OnValidate(value);
            if (!(value is ManualOperationDeliveryPlantLevel))
            {
                throw new ArgumentException("Only ManualOperationDeliveryPlantLevel objects can be added to the collection!");
            }
        }

        /// <summary>
        /// New Item Workflow
        /// </summary>
        /// <returns></returns>
        public object AddNew()
        {
            ManualOperationDeliveryPlantLevel manualOperationDeliveryPlantLevel = new ManualOperationDeliveryPlantLevel();
            // Added through Add so a new item gets the same validation, back-reference and
            // ItemAdded event as any other.
            Add(manualOperationDeliveryPlantLevel);
            return manualOperationDeliveryPlantLevel;
        }

        /// <summary>
        /// AllowNew
        /// </summary>
        public bool AllowNew
        {
            get { return true; }
        }

        /// <summary>
        /// AllowRemove
        /// </summary>
        public bool AllowRemove
        {
            get { return true; }
        }

        /// <summary>
        /// AllowEdit
        /// </summary>
        public bool AllowEdit
        {
            get { return true; }
        }

        /// <summary>
        /// SupportsSorting
        /// </summary>
        public bool SupportsSorting
        {
            // Sorting and searching are reported as unsupported. The members below throw
            // NotSupportedException when called.
            get { return false; }
        }

        /// <summary>
        /// Support Searching
        /// </summary>
        public bool SupportsSearching
        {
            get { return false; }
        }

        /// <summary>
        /// Support Notification
        /// </summary>
        public bool SupportsChangeNotification
        {
            get { return true; }
        }


        /// <summary>
        /// Not supported yet, do not use
        /// </summary>
        /// <param name="property"></param>
        public void AddIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported yet, do not use.
        /// </summary>
        /// <param name="property"></param>
        /// <param name="direction"></param>
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported yet, do not use.
        /// </summary>
        /// <param name="property"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public int Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported yet, do not use.
        /// </summary>
        public void RemoveSort()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported yet, do not use.
        /// </summary>
        /// <param name="property"></param>
        public void RemoveIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported yet, do not use.
        /// </summary>
        public PropertyDescriptor SortProperty
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Not supported yet, do not use.
        /// </summary>
        public bool IsSorted
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Not supported yet, do not use.
        /// </summary>
        public ListSortDirection SortDirection
        {
            get { throw new NotSupportedException(); }
        }

        #endregion

        #region IBindingList Events
        /// <summary>
        /// OnListChanged event
        /// </summary>
        public event ListChangedEventHandler ListChanged
        {
            add { m_listChangedHandler += value; }
            remove { m_listChangedHandler -= value; }
        }

        /// <summary>
        /// OnListChanged event for an OnListChangedEventArgs instance.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            // Raises to every subscriber regardless of batch state. InvokeOnListChanged is the
            // path that respects BeginInit.
            if (m_listChangedHandler != null)
            {
                m_listChangedHandler(this, e);
            }
        }

        #endregion

        #region IList Functions

        /// <summary>
        /// OnRemoveComplete
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected override void OnRemoveComplete(int index, object value)
        {
            ((ManualOperationDeliveryPlantLevel)value).m_list = null;
            // The item's back-reference is cleared before the event, so handlers already see it
            // detached. The index is the position it had.
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }
        /// <summary>
        /// OnInsertComplete
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected override void OnInsertComplete(int index, object value)
        {
            ((ManualOperationDeliveryPlantLevel)value).m_list = this;
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        /// <summary>
        /// OnClearComplete
        /// </summary>
        protected override void OnClearComplete()
        {
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
        }

        /// <summary>
        /// OnClear
        /// </summary>
        protected override void OnClear()
        {
            // Runs before the items are removed, while they can still be enumerated. Clearing
            // raises no per-item events, only one Reset afterwards.
            foreach (ManualOperationDeliveryPlantLevel manualOperationDeliveryPlantLevel in this)
            {
                manualOperationDeliveryPlantLevel.m_list = null;
            }
        }

        /// <summary>
        /// OnSetComplete
        /// </summary>
        /// <param name="index"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected override void OnSetComplete(int index, object oldValue, Object newValue)
        {
            // Assigning the same instance to its own slot changes no back-reference and raises no
            // event.
            if (oldValue == newValue)
            {
                return;
            }

            ((ManualOperationDeliveryPlantLevel)oldValue).m_list = null;
            ((ManualOperationDeliveryPlantLevel)newValue).m_list = this;
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }
        #endregion

        #region ISupportInitialize Members

        /// <summary>
        /// Are we in batch initialization? 
        /// </summary>
        public bool InBatchInitialization
        {
            get { return m_initCounter > 0; }
        }

        /// <summary>
        /// Begin Init
        /// </summary>
        public void BeginInit()
        {
            // Calls may nest. Events stay suppressed until the same number of EndInit calls has
            // been made.
            m_initCounter++;
        }

        /// <summary>
        /// End Init
        /// </summary>
        public void EndInit()
        {
            // EndInit calls beyond the number of BeginInit calls are ignored, so the counter never
            // goes negative.
            if (m_initCounter > 0)
            {
                m_initCounter--;
                if (m_initCounter == 0)
                {
                    // Changes made during the batch were not reported one by one, so a single
                    // Reset tells bound controls to reload everything.
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
                }
            }
        }

        /// <summary>
        /// Only for internal library use.
        /// </summary>
        /// <param name="e"></param>
        internal void InvokeOnListChanged(ListChangedEventArgs e)
        {
            // During a batch the event is dropped, not queued. Only the Reset raised by the final
            // EndInit reports those changes.
            if (!this.InBatchInitialization)
            {
                OnListChanged(e);
            }
        }
        #endregion ISupportInitialize Members
    }
}

/*
 * Keeps an ordered, typed collection of DF_SectionSilo items for data-binding clients that edit it
 * and listen for changes. Inserts, removals, replacements and clears all run through the
 * CollectionBase hooks. These hooks point each item's m_list at this list or clear it, then report
 * the change through InvokeOnListChanged. BeginInit and EndInit bracket a batch: while the counter
 * is above zero, per-item events are swallowed, and closing the outermost batch raises one Reset.
 * Sorting, searching and indexing are unavailable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class DF_SectionSiloList_Adv : System.Collections.CollectionBase, System.ComponentModel.IBindingList,
     System.Collections.IList,
 System.Collections.ICollection, System.Collections.IEnumerable, System.ComponentModel.ISupportInitialize
    {
		/// <summary>
		/// Nesting depth of BeginInit calls; zero means events are delivered at once. It is
		/// serialized, unlike the handler.
		/// </summary>
		private Int32 m_initCounter;

        /// <summary>
        /// NonSerialized, so a deserialized list has no ListChanged subscribers until they attach
        /// again.
        /// </summary>
        [NonSerialized]
        private ListChangedEventHandler m_listChangedHandler;

        		public DF_SectionSiloList_Adv()
		{
        }

        /// <summary>
        /// CollectionBase runs OnValidate first; OnInsertComplete then links the item and reports
        /// ItemAdded at the new last index.
        /// </summary>
        public void Add(DF_SectionSilo df_SectionSilo)
		{
			List.Add(df_SectionSilo);
        }

        public DF_SectionSilo this[int index]
        {
            get { return(DF_SectionSilo)List[index]; }
            // Goes through OnValidate and OnSetComplete, so a replacement unlinks the old item,
            // links the new one and raises ItemChanged.
            set { List[index] = value; }
        }

        /// <summary>
        /// The base call rejects null with ArgumentNullException. The type test catches objects
        /// added through the untyped IList interface, which bypasses the typed Add.
        /// </summary>
        protected override void OnValidate(object value)
        {
            base.OnValidate(value);

            if (!(value is DF_SectionSilo))
            {
                throw new ArgumentException("Only DF_SectionSilo objects can be added to the collection!");
            }
        }

        /// <summary>
        /// IBindingList entry point: builds a default item, appends it so ItemAdded fires, and
        /// returns it to the caller for editing.
        /// </summary>
        public object AddNew()
        {
            DF_SectionSilo obj = new DF_SectionSilo();
            this.Add(obj);
            return obj;
        }

        public bool AllowNew
        {
            get { return true; }
        }

        public bool AllowRemove
        {
            get { return true; }
        }

        public bool AllowEdit
        {
            get { return true; }
        }

        public bool SupportsSorting
        {
            get { return false; }
        }

        public bool SupportsSearching
        {
            get { return false; }
        }

        public bool SupportsChangeNotification
        {
            get { return true; }
        }

        /// <summary>
        /// This member, like the other sort, search and index members here, throws
        /// NotSupportedException, matching SupportsSorting and SupportsSearching returning false.
        /// </summary>
        public void AddIndex(PropertyDescriptor property)
        {
            throw new System.NotSupportedException();
        }

        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new System.NotSupportedException();
        }

        public int Find(PropertyDescriptor property, object key)
        {
            throw new System.NotSupportedException();
        }

        public void RemoveSort()
        {
            throw new System.NotSupportedException();
        }

        public void RemoveIndex(PropertyDescriptor property)
        {
            throw new System.NotSupportedException();
        }
        public PropertyDescriptor SortProperty
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        public bool IsSorted
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        public ListSortDirection SortDirection
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Handlers are combined: add appends a delegate and remove detaches only the given one.
        /// </summary>
        public event ListChangedEventHandler ListChanged
        {
            add { m_listChangedHandler += value; }
            remove { m_listChangedHandler -= value; }
        }

        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            if (m_listChangedHandler != null)
            {
                m_listChangedHandler(this, e);
            }
        }

        /// <summary>
        /// The index is where the item sat before removal: taking out the first of two items
        /// reports ItemDeleted at 0.
        /// </summary>
        protected override void OnRemoveComplete(Int32 index, object value)
        {
            ((DF_SectionSilo)value).m_list = null;
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        protected override void OnInsertComplete(Int32 index, object value)
        {
            ((DF_SectionSilo)value).m_list = this;
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        /// <summary>
        /// Reset uses -1 because the whole list changed rather than one position.
        /// </summary>
        protected override void OnClearComplete()
        {
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
        }

        /// <summary>
        /// The inner list still holds the items at this point, so their back-references can be
        /// dropped here before CollectionBase empties it.
        /// </summary>
        protected override void OnClear()
        {
            foreach (DF_SectionSilo obj in this) 
            {
                obj.m_list = null;
            }
        }

        protected override void OnSetComplete(Int32 index, object oldValue, object newValue)
        {
            // Reference equality: writing the same object back to its own slot keeps its link and
            // raises nothing.
            if (oldValue == newValue)
            {
                return;
            }

            ((DF_SectionSilo)oldValue).m_list = null;
            ((DF_SectionSilo)newValue).m_list = this;
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }

        public Boolean InBatchInitialization
        {
            get { return m_initCounter > 0; }
        }

        public void BeginInit()
        {
            m_initCounter++;
        }

        /// <summary>
        /// Ignored while the counter is already zero. With three BeginInit calls, only the third
        /// EndInit brings the counter to 0 and raises Reset.
        /// </summary>
        public void EndInit()
        {
            if (m_initCounter > 0)
            {
                m_initCounter--;
            
                if (m_initCounter == 0)
                {
                    // Raised directly, not through InvokeOnListChanged. It stands in for every
                    // item event dropped during the batch.
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
                }
            }
        }

        /// <summary>
        /// Per-item changes pass this gate, which drops them while a batch is open.
        /// </summary>
        internal void InvokeOnListChanged(ListChangedEventArgs e)
        {
            if (!InBatchInitialization)
            {
                OnListChanged(e);
            }
        }
	}
}

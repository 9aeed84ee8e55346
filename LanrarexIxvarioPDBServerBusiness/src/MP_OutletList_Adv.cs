/*
 * Keeps an ordered, typed collection of MP_Outlet items for binding clients that edit it and watch
 * for changes. All inserts, removals, replacements and clears pass through the CollectionBase
 * hooks. These hooks link or unlink each item's m_list to this list and then report through
 * InvokeOnListChanged. BeginInit and EndInit bracket a batch: while the counter is above zero,
 * per-item reports are dropped, and closing the outermost batch raises one Reset. Sorting,
 * searching and indexing are not offered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class MP_OutletList_Adv : System.Collections.CollectionBase, IBindingList, 
     System.Collections.IList,
 System.Collections.ICollection, System.Collections.IEnumerable, System.ComponentModel.ISupportInitialize
    {
		/// <summary>
		/// Depth of nested BeginInit calls; zero means events go out immediately. This field is
		/// serialized.
		/// </summary>
		private Int32 m_initCounter;

        /// <summary>
        /// NonSerialized: listeners are not carried across serialization and must subscribe again
        /// on the copy.
        /// </summary>
        [NonSerialized]
        private ListChangedEventHandler m_listChangedHandler;

        		public MP_OutletList_Adv()
		{
        }

        /// <summary>
        /// CollectionBase validates the item, stores it, then links it and raises ItemAdded at the
        /// new last index.
        /// </summary>
        public void Add(MP_Outlet mp_outlet)
		{
			List.Add(mp_outlet);
        }

        public MP_Outlet this[int index]
        {
            get { return(MP_Outlet)List[index]; }
            // Passes through OnValidate and OnSetComplete, so replacing an item moves the
            // back-reference and raises ItemChanged.
            set { List[index] = value; }
        }

        /// <summary>
        /// The base call throws ArgumentNullException for null. The type test stops foreign objects
        /// inserted through the untyped IList interface.
        /// </summary>
        protected override void OnValidate(object value)
        {
            base.OnValidate(value);

            if (!(value is MP_Outlet))
            {
                throw new ArgumentException("Only MP_Outlet objects can be added to the collection!");
            }
        }

        /// <summary>
        /// IBindingList hook for adding a row: a default item is appended, ItemAdded fires, and the
        /// new item is returned.
        /// </summary>
        public object AddNew()
        {
            MP_Outlet obj = new MP_Outlet();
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
        /// Throws NotSupportedException, like every sort, search and index member here, consistent
        /// with SupportsSorting and SupportsSearching being false.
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
        /// Keeps every subscriber; remove detaches only the delegate that is given.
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
        /// The index is the item's former position: removing the first item reports ItemDeleted at
        /// 0.
        /// </summary>
        protected override void OnRemoveComplete(Int32 index, object value)
        {
            ((MP_Outlet)value).m_list = null;
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        protected override void OnInsertComplete(Int32 index, object value)
        {
            ((MP_Outlet)value).m_list = this;
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        /// <summary>
        /// Reset with -1 tells listeners the whole list changed.
        /// </summary>
        protected override void OnClearComplete()
        {
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
        }

        /// <summary>
        /// Called before the items are removed, so they can still be enumerated to clear their
        /// back-references.
        /// </summary>
        protected override void OnClear()
        {
            foreach (MP_Outlet obj in this) 
            {
                obj.m_list = null;
            }
        }

        protected override void OnSetComplete(Int32 index, object oldValue, object newValue)
        {
            // Compares references: putting the same object back in its slot raises nothing.
            if (oldValue == newValue)
            {
                return;
            }

            ((MP_Outlet)oldValue).m_list = null;
            ((MP_Outlet)newValue).m_list = this;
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
        /// Does nothing at zero, so unmatched calls are harmless. Two nested batches need two
        /// EndInit calls before the single Reset is raised.
        /// </summary>
        public void EndInit()
        {
            if (m_initCounter > 0)
            {
                m_initCounter--;
            
                if (m_initCounter == 0)
                {
                    // Raised directly rather than through InvokeOnListChanged. It replaces the
                    // item events dropped while the batch was open.
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
                }
            }
        }

        /// <summary>
        /// Drops item-level events while InBatchInitialization is true.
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

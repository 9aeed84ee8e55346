/*
 * Keeps an ordered, typed collection of DF_ActiveDelivery items that data-binding clients can edit
 * and observe. Every insert, remove, replace and clear passes through the CollectionBase hooks.
 * These hooks set or clear each item's m_list back-reference to this list and then report the
 * change through InvokeOnListChanged. BeginInit and EndInit bracket a batch: while the counter is
 * above zero, per-item notifications are dropped, and closing the outermost batch raises a single
 * Reset instead. Sorting, searching and indexing are not offered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class DF_ActiveDelivery_Adv : System.Collections.CollectionBase, System.ComponentModel.IBindingList,
     System.Collections.IList,
 System.Collections.ICollection, System.Collections.IEnumerable, System.ComponentModel.ISupportInitialize
    {
		/// <summary>
		/// Depth of nested BeginInit calls; at zero, notifications go out immediately. Unlike the
		/// handler field, it is serialized with the list.
		/// </summary>
		private Int32 m_initCounter;

        /// <summary>
        /// Marked NonSerialized, so a deserialized copy starts with no ListChanged subscribers.
        /// </summary>
        [NonSerialized]
        private ListChangedEventHandler m_listChangedHandler;

        		public DF_ActiveDelivery_Adv()
		{
        }

        /// <summary>
        /// Goes through CollectionBase, so OnValidate runs first and OnInsertComplete then links
        /// the item and raises ItemAdded at the new last index.
        /// </summary>
        public void Add(DF_ActiveDelivery df_ActiveDelivery)
		{
			List.Add(df_ActiveDelivery);
        }

        public DF_ActiveDelivery this[int index]
        {
            get { return(DF_ActiveDelivery)List[index]; }
            // Assigning through List runs OnValidate and then OnSetComplete, so a replacement
            // relinks both items and raises ItemChanged.
            set { List[index] = value; }
        }

        /// <summary>
        /// The base call throws ArgumentNullException for null. The type check matters for callers
        /// of the untyped IList.Add, which skips the typed Add.
        /// </summary>
        protected override void OnValidate(object value)
        {
            base.OnValidate(value);

            if (!(value is DF_ActiveDelivery))
            {
                throw new ArgumentException("Only DF_ActiveDelivery objects can be added to the collection!");
            }
        }

        /// <summary>
        /// Required by IBindingList: creates a default item, appends it so listeners see ItemAdded,
        /// and returns it for editing.
        /// </summary>
        public object AddNew()
        {
            DF_ActiveDelivery obj = new DF_ActiveDelivery();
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
        /// This method and the other sort, search and index members throw NotSupportedException, in
        /// line with SupportsSorting and SupportsSearching returning false.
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
        /// Combines handlers: each add appends one, and each remove detaches only that one.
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
        /// Runs after the item has left the inner list. The index is the position it held: removing
        /// the second of three items reports ItemDeleted at 1.
        /// </summary>
        protected override void OnRemoveComplete(Int32 index, object value)
        {
            ((DF_ActiveDelivery)value).m_list = null;
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        protected override void OnInsertComplete(Int32 index, object value)
        {
            ((DF_ActiveDelivery)value).m_list = this;
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        /// <summary>
        /// Reset carries -1 because no single position applies.
        /// </summary>
        protected override void OnClearComplete()
        {
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
        }

        /// <summary>
        /// Runs before the inner list is emptied, which is why the items can still be enumerated
        /// here to drop their back-references.
        /// </summary>
        protected override void OnClear()
        {
            foreach (DF_ActiveDelivery obj in this) 
            {
                obj.m_list = null;
            }
        }

        protected override void OnSetComplete(Int32 index, object oldValue, object newValue)
        {
            // This is a reference comparison: storing the same object again at its own index
            // changes nothing and raises no event.
            if (oldValue == newValue)
            {
                return;
            }

            ((DF_ActiveDelivery)oldValue).m_list = null;
            ((DF_ActiveDelivery)newValue).m_list = this;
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
        /// Decrements only while above zero, so extra EndInit calls are ignored. For example, two
        /// BeginInit calls followed by one EndInit leave the counter at 1 and raise nothing; the
        /// second EndInit reaches 0 and raises Reset.
        /// </summary>
        public void EndInit()
        {
            if (m_initCounter > 0)
            {
                m_initCounter--;
            
                if (m_initCounter == 0)
                {
                    // Calls OnListChanged directly because the counter is already zero. The Reset
                    // tells binders to reload after the suppressed per-item events.
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
                }
            }
        }

        /// <summary>
        /// Single gate for per-item notifications; EndInit bypasses it.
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

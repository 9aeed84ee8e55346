/*
 * Keeps an ordered, typed collection of MP_Mixsilo items that binding clients can edit and
 * observe. Each insert, remove, replace and clear flows through the CollectionBase hooks, which
 * set or clear the item's m_list reference to this list and then notify through
 * InvokeOnListChanged. BeginInit and EndInit bracket a batch: while the counter exceeds zero,
 * per-item notifications are dropped, and ending the outermost batch raises one Reset. Sorting,
 * searching and indexing are not supported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class MP_MixsiloList_Adv : System.Collections.CollectionBase, System.ComponentModel.IBindingList,
     System.Collections.IList,
 System.Collections.ICollection, System.Collections.IEnumerable, System.ComponentModel.ISupportInitialize
    {
		/// <summary>
		/// Counts open BeginInit calls; zero means changes are reported immediately. It is
		/// serialized along with the items.
		/// </summary>
		private Int32 m_initCounter;

        /// <summary>
        /// Excluded from serialization, so a deserialized copy has no ListChanged subscribers.
        /// </summary>
        [NonSerialized]
        private ListChangedEventHandler m_listChangedHandler;

        		public MP_MixsiloList_Adv()
		{
        }

        /// <summary>
        /// Routed through CollectionBase, so the item is validated, then linked and announced as
        /// ItemAdded at the new last index.
        /// </summary>
        public void Add(MP_Mixsilo mp_Mixsilo)
		{
			List.Add(mp_Mixsilo);
        }

        public MP_Mixsilo this[int index]
        {
            get { return(MP_Mixsilo)List[index]; }
            // Triggers OnValidate and then OnSetComplete, which swaps the back-references and
            // raises ItemChanged.
            set { List[index] = value; }
        }

        /// <summary>
        /// The base call throws ArgumentNullException on null. The type check guards the untyped
        /// IList path, where any object could otherwise be inserted.
        /// </summary>
        protected override void OnValidate(object value)
        {
            base.OnValidate(value);

            if (!(value is MP_Mixsilo))
            {
                throw new ArgumentException("Only MP_Mixsilo objects can be added to the collection!");
            }
        }

        /// <summary>
        /// Used by binding clients to add a row: creates a default item, appends it so ItemAdded
        /// fires, and returns it.
        /// </summary>
        public object AddNew()
        {
            MP_Mixsilo obj = new MP_Mixsilo();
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
        /// This member and the other sort, search and index members throw NotSupportedException, as
        /// SupportsSorting and SupportsSearching report false.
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
        /// Multicast event: add combines the handler with the stored ones and remove detaches only
        /// the given handler.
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
        /// Reported with the index the item held before removal: removing the last of four items
        /// reports ItemDeleted at 3.
        /// </summary>
        protected override void OnRemoveComplete(Int32 index, object value)
        {
            ((MP_Mixsilo)value).m_list = null;
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        protected override void OnInsertComplete(Int32 index, object value)
        {
            ((MP_Mixsilo)value).m_list = this;
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        /// <summary>
        /// Index -1 signals that no single row is meant.
        /// </summary>
        protected override void OnClearComplete()
        {
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
        }

        /// <summary>
        /// Runs while the items are still present, so each one can drop its back-reference before
        /// the inner list is emptied.
        /// </summary>
        protected override void OnClear()
        {
            foreach (MP_Mixsilo obj in this) 
            {
                obj.m_list = null;
            }
        }

        protected override void OnSetComplete(Int32 index, object oldValue, object newValue)
        {
            // Same reference stored again: no relinking and no event.
            if (oldValue == newValue)
            {
                return;
            }

            ((MP_Mixsilo)oldValue).m_list = null;
            ((MP_Mixsilo)newValue).m_list = this;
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
        /// Extra EndInit calls at zero do nothing. For example, BeginInit, BeginInit, EndInit
        /// leaves the counter at 1 with no event; one more EndInit raises Reset.
        /// </summary>
        public void EndInit()
        {
            if (m_initCounter > 0)
            {
                m_initCounter--;
            
                if (m_initCounter == 0)
                {
                    // Goes straight to OnListChanged, replacing all item events swallowed during
                    // the batch with one reload signal.
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
                }
            }
        }

        /// <summary>
        /// Filters per-item notifications while a batch is open; Reset from EndInit skips this
        /// check.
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

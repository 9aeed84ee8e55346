/*
 * Keeps an ordered, typed collection of V_Alarm items that binding clients can edit and observe.
 * Every insert, remove, replace and clear passes through the CollectionBase hooks. These hooks set
 * or clear the item's m_list back-reference to this list and then notify via InvokeOnListChanged.
 * BeginInit and EndInit bracket a batch: while the counter is above zero, per-item notifications
 * are dropped, and the outermost EndInit raises one Reset. Sorting, searching and indexing are not
 * offered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class V_AlarmList_Adv : System.Collections.CollectionBase, IBindingList, 
     System.Collections.IList,
 System.Collections.ICollection, System.Collections.IEnumerable, System.ComponentModel.ISupportInitialize
    {
		/// <summary>
		/// Number of open BeginInit calls; zero means notifications are immediate. It is serialized
		/// with the list.
		/// </summary>
		private Int32 m_initCounter;

        /// <summary>
        /// NonSerialized, so subscribers do not survive serialization and the copy starts with
        /// none.
        /// </summary>
        [NonSerialized]
        private ListChangedEventHandler m_listChangedHandler;

        		public V_AlarmList_Adv()
		{
        }

        /// <summary>
        /// Validated by OnValidate, then linked and announced as ItemAdded at the new last index by
        /// OnInsertComplete.
        /// </summary>
        public void Add(V_Alarm v_Alarm)
		{
			List.Add(v_Alarm);
        }

        public V_Alarm this[int index]
        {
            get { return(V_Alarm)List[index]; }
            // Runs OnValidate and OnSetComplete, so a replacement relinks both items and raises
            // ItemChanged.
            set { List[index] = value; }
        }

        /// <summary>
        /// The base call throws ArgumentNullException for null. The type check guards inserts made
        /// through the untyped IList interface.
        /// </summary>
        protected override void OnValidate(object value)
        {
            base.OnValidate(value);

            if (!(value is V_Alarm))
            {
                throw new ArgumentException("Only V_Alarm objects can be added to the collection!");
            }
        }

        /// <summary>
        /// Lets a binding client add a row: a default item is appended, raising ItemAdded, and
        /// returned for editing.
        /// </summary>
        public object AddNew()
        {
            V_Alarm obj = new V_Alarm();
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
        /// This member and the other sort, search and index members throw NotSupportedException,
        /// matching SupportsSorting and SupportsSearching returning false.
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
        /// Several handlers may subscribe; remove detaches only the given handler.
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
        /// The index is where the item was: removing the third item reports ItemDeleted at 2.
        /// </summary>
        protected override void OnRemoveComplete(Int32 index, object value)
        {
            ((V_Alarm)value).m_list = null;
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        protected override void OnInsertComplete(Int32 index, object value)
        {
            ((V_Alarm)value).m_list = this;
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        /// <summary>
        /// -1 because a clear affects every position at once.
        /// </summary>
        protected override void OnClearComplete()
        {
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
        }

        /// <summary>
        /// The items are still in the inner list here, which allows each back-reference to be
        /// cleared before CollectionBase empties it.
        /// </summary>
        protected override void OnClear()
        {
            foreach (V_Alarm obj in this) 
            {
                obj.m_list = null;
            }
        }

        protected override void OnSetComplete(Int32 index, object oldValue, object newValue)
        {
            // Reference check: re-storing the same object keeps its link and raises no event.
            if (oldValue == newValue)
            {
                return;
            }

            ((V_Alarm)oldValue).m_list = null;
            ((V_Alarm)newValue).m_list = this;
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
        /// Calls at zero are ignored. After three BeginInit calls, only the third EndInit drops the
        /// counter to 0 and raises Reset.
        /// </summary>
        public void EndInit()
        {
            if (m_initCounter > 0)
            {
                m_initCounter--;
            
                if (m_initCounter == 0)
                {
                    // Called directly, since the gate would pass anyway at zero; the Reset covers
                    // every item event dropped during the batch.
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
                }
            }
        }

        /// <summary>
        /// Drops item-level notifications while a batch is open.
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

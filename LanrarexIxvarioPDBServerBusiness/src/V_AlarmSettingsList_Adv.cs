/*
 * Keeps an ordered, typed collection of V_AlarmSettings items that binding clients can edit and
 * observe. Each insert, remove, replace and clear runs through the CollectionBase hooks. These
 * hooks point the item's m_list at this list or clear it, then notify through InvokeOnListChanged.
 * BeginInit and EndInit bracket a batch: while the counter is above zero, per-item events are
 * suppressed, and ending the outermost batch raises one Reset. Sorting, searching and indexing are
 * not supported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class V_AlarmSettingsList_Adv : System.Collections.CollectionBase, IBindingList, 
     System.Collections.IList,
 System.Collections.ICollection, System.Collections.IEnumerable, System.ComponentModel.ISupportInitialize
    {
		/// <summary>
		/// Depth of nested BeginInit calls; at zero, changes are reported immediately. This field
		/// is serialized.
		/// </summary>
		private Int32 m_initCounter;

        /// <summary>
        /// Not serialized, so a deserialized list has no ListChanged subscribers until they attach
        /// again.
        /// </summary>
        [NonSerialized]
        private ListChangedEventHandler m_listChangedHandler;

        		public V_AlarmSettingsList_Adv()
		{
        }

        /// <summary>
        /// Passes through CollectionBase: OnValidate checks the item, then OnInsertComplete links
        /// it and raises ItemAdded at the new last index.
        /// </summary>
        public void Add(V_AlarmSettings v_AlarmSettings)
		{
			List.Add(v_AlarmSettings);
        }

        public V_AlarmSettings this[int index]
        {
            get { return(V_AlarmSettings)List[index]; }
            // Triggers OnValidate and OnSetComplete, which move the back-reference to the new item
            // and raise ItemChanged.
            set { List[index] = value; }
        }

        /// <summary>
        /// The base call throws ArgumentNullException on null. The type check blocks other objects
        /// added through the untyped IList interface.
        /// </summary>
        protected override void OnValidate(object value)
        {
            base.OnValidate(value);

            if (!(value is V_AlarmSettings))
            {
                throw new ArgumentException("Only V_AlarmSettings objects can be added to the collection!");
            }
        }

        /// <summary>
        /// IBindingList hook: creates a default item, appends it so ItemAdded is raised, and
        /// returns it for editing.
        /// </summary>
        public object AddNew()
        {
            V_AlarmSettings obj = new V_AlarmSettings();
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
        /// Throws NotSupportedException, as do the other sort, search and index members, consistent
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
        /// Keeps every subscriber; a remove drops only the delegate that is passed.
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
        /// The index is the removed item's old position: removing the only item reports ItemDeleted
        /// at 0.
        /// </summary>
        protected override void OnRemoveComplete(Int32 index, object value)
        {
            ((V_AlarmSettings)value).m_list = null;
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        protected override void OnInsertComplete(Int32 index, object value)
        {
            ((V_AlarmSettings)value).m_list = this;
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        /// <summary>
        /// Reset carries -1 because no single row applies.
        /// </summary>
        protected override void OnClearComplete()
        {
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
        }

        /// <summary>
        /// Runs before the inner list is emptied, so every item can still be reached to clear its
        /// back-reference.
        /// </summary>
        protected override void OnClear()
        {
            foreach (V_AlarmSettings obj in this) 
            {
                obj.m_list = null;
            }
        }

        protected override void OnSetComplete(Int32 index, object oldValue, object newValue)
        {
            // Same reference written back: nothing is relinked and no event is raised.
            if (oldValue == newValue)
            {
                return;
            }

            ((V_AlarmSettings)oldValue).m_list = null;
            ((V_AlarmSettings)newValue).m_list = this;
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
        /// Ignored at zero, so unmatched calls have no effect. Two BeginInit calls need two EndInit
        /// calls; only the second raises Reset.
        /// </summary>
        public void EndInit()
        {
            if (m_initCounter > 0)
            {
                m_initCounter--;
            
                if (m_initCounter == 0)
                {
                    // Reported directly to listeners as one reload in place of the item events
                    // dropped during the batch.
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
                }
            }
        }

        /// <summary>
        /// Per-item notifications stop here while a batch is open.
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

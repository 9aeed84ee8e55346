/*
 * Binding list of MixesConsistOf items built on CollectionBase and IBindingList. Inserting,
 * replacing, removing or clearing items adjusts each item's m_list back-reference and raises
 * ListChanged. The items' own setters reach InvokeOnListChanged through that back-reference, so
 * edits to a member also reach bound views. A BeginInit/EndInit counter silences all of these
 * while it is above zero and ends the batch with a single Reset. Sorting, searching and indexes
 * are unsupported.
 */
using System; 
using System.Collections.Generic; 
using System.Collections; 
using System.ComponentModel; 
using System.Windows.Forms; 

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities 
{ 
    /// <summary> 
    /// Version 3.1.2.0 -> Iteration 2 
    /// </summary> 
    [Serializable()] 
    public class MixesConsistOfList_Adv : CollectionBase, IBindingList, ISupportInitialize{ 


        /// <summary>
        /// Nesting depth of BeginInit; while it is above zero, events from the list hooks and from
        /// item edits are discarded.
        /// </summary>
        private int m_initCounter = 0; 


        /// <summary> 
        /// Initialize a new instance of MixesConsistOfList 
        /// </summary> 
        public MixesConsistOfList_Adv() 
            : base() { } 



        /// <summary> 
        /// Add a MixesConsistOf with specified values 
        /// </summary> 
        /// <param name="mixesConsistOf"></param> 
        public void Add(MixesConsistOf mixesConsistOf) { 
            // List.Add runs OnValidate, stores the item, then OnInsertComplete links it and raises
            // ItemAdded.
            this.List.Add(mixesConsistOf); 
        } 
        /// <summary> 
        /// Indexer 
        /// </summary> 
        public MixesConsistOf this[int index] { 
            get { 
                // Every element stored through List passed OnValidate, so this cast holds for
                // them.
                return (MixesConsistOf)this.List[index]; 
            } 
            set { 
                this.List[index] = value; 
            } 
        } 

        protected override void OnValidate(object value) { 
            // Base validation throws ArgumentNullException for null before the type check.
            base.OnValidate(value); 
            if (!(value is MixesConsistOf)) 
                throw new ArgumentException("Only MixesConsistOf objects can be added to the collection!"); 
        } 
        public object AddNew() { 
            // The new item has default field values and is linked to this list by the Add, which
            // also raises ItemAdded.
            MixesConsistOf mixesConsistOf = new MixesConsistOf(); 
            this.Add (mixesConsistOf); 
            return mixesConsistOf; 
        } 

        public bool AllowNew { 
            get { return true; } 
        } 

        public bool AllowRemove { 
            get { return true; } 
        } 

        public bool AllowEdit { 
            get{ return true; } 
        } 

        public bool SupportsSorting { 
            get { return false; } 
        } 

        public bool SupportsSearching { 
            get { return false; } 
        } 

        public bool SupportsChangeNotification { 
            get { return true; } 
        } 

        /// <summary>
        /// These members throw NotSupportedException, in line with SupportsSorting and
        /// SupportsSearching being false.
        /// </summary>
        public void AddIndex(PropertyDescriptor property) { 
            throw new System.NotSupportedException(); 
        } 
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction) { 
            throw new System.NotSupportedException(); 
        } 
        public int Find(PropertyDescriptor property, object key) { 
            throw new System.NotSupportedException(); 
        } 
        public void RemoveSort() { 
            throw new System.NotSupportedException(); 
        } 
        public void RemoveIndex(PropertyDescriptor property) { 
            throw new System.NotSupportedException(); 
        } 
        public PropertyDescriptor SortProperty { 
            get { 
                throw new System.NotSupportedException(); 
            } 
        } 
        public bool IsSorted { 
            get { 
                throw new System.NotSupportedException(); 
            } 
        } 
        public ListSortDirection SortDirection { 
            get { 
                throw new System.NotSupportedException(); 
            } 
        } 

        //** 
        //** 
        //** 
        //**  Events/Delegates 
        //** 
        //** 
        //** 

        [NonSerialized()] 
        private ListChangedEventHandler m_listChangedHandler; 

        /// <summary>
        /// Every added subscriber is kept, and a remove detaches only the given one.
        /// The field is NonSerialized, so no handler is attached after deserialization.
        /// </summary>
        public event ListChangedEventHandler ListChanged { 
            add { 
                m_listChangedHandler += value; 
            } 
            remove { 
                m_listChangedHandler -= value; 
            } 
        } 

        /// <summary>
        /// EndInit calls this directly; every other path goes through InvokeOnListChanged.
        /// </summary>
        protected virtual void OnListChanged(ListChangedEventArgs e) { 
            if (m_listChangedHandler != null) 
                m_listChangedHandler(this, e); 
        } 


        //** 
        //** 
        //** 
        //**  ListManagement 
        //** 
        //** 
        //** 

        protected override void OnRemoveComplete(int index, object value) { 
            ((MixesConsistOf)value).m_list = null; 
            this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index)); 
        } 

        /// <summary>
        /// Once linked, the item's own property setters raise ItemChanged through this list.
        /// </summary>
        protected override void OnInsertComplete(int index, object value) { 
            ((MixesConsistOf)value).m_list = this; 
            this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index)); 
        } 

        protected override void OnClearComplete() { 
            this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1)); 
        } 

        /// <summary>
        /// Runs before the items are dropped, so each one can still be enumerated and unlinked; no
        /// per-item ItemDeleted follows, only the Reset from OnClearComplete.
        /// </summary>
        protected override void OnClear() { 
            foreach (MixesConsistOf mixesConsistOf in this) { 
                mixesConsistOf.m_list = null; 
            } 
        } 

        protected override void OnSetComplete(int index, object oldValue, object newValue) { 
            // Reassigning the same item keeps it linked and raises no event.
            if (oldValue == newValue) { 
                return; 
            } 
            ((MixesConsistOf)oldValue).m_list = null; 
            ((MixesConsistOf)newValue).m_list = this; 
            // Example: putting B at index 1 in place of A unlinks A, links B and reports
            // ItemChanged at 1; later edits to A raise nothing here.
            this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index)); 
        } 


        //** 
        //** 
        //** 
        //**  Functions to handle list initialization and batch invocation of OnListChanged events 
        //** 
        //** 
        //** 


        public bool InBatchInitialization { 
            get{ 
                return m_initCounter > 0; 
            } 
        } 

        /// <summary>
        /// Nested calls stack, and each one must be matched by an EndInit.
        /// </summary>
        public void BeginInit() { 
            m_initCounter++; 
        } 

        public void EndInit() { 
            // Unmatched EndInit calls are ignored, so the counter stays at zero or above.
            if (m_initCounter > 0) { 
                m_initCounter--; 
                if (m_initCounter == 0) { 
                    // Events from the batch were discarded, so one Reset asks binders to reload
                    // everything. Example: BeginInit, five item edits, then EndInit yields one
                    // Reset.
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1)); 
                } 
            } 
        } 


        /// <summary>
        /// Entry point for both the list hooks and MixesConsistOf.InvokeListChanged; during batch
        /// initialization the event is dropped.
        /// </summary>
        internal void InvokeOnListChanged(ListChangedEventArgs e) { 
            if (!this.InBatchInitialization) { 
                this.OnListChanged(e); 
            } 
        } 


    } 


} 

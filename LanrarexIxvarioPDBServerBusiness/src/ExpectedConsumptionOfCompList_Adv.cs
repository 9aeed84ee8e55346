/*
 * Keeps ExpectedConsumptionOfComp items in a CollectionBase and exposes them to data binding
 * through IBindingList, raising ListChanged when items are inserted, removed, replaced or cleared.
 * The CollectionBase hooks point each item's m_list at this list while it is a member and set it
 * to null once it leaves. They send every notification through InvokeOnListChanged. BeginInit and
 * EndInit nest a counter; while it is above zero those notifications are dropped, and the
 * outermost EndInit raises a single Reset. Sorting, searching and indexes are not supported.
 */
using System; 
using System.Collections.Generic; 
using System.Collections; 
using System.ComponentModel; 
using System.Windows.Forms; 

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities 
{ 
    [Serializable()] 
    public class ExpectedConsumptionOfCompList_Adv : CollectionBase, IBindingList, ISupportInitialize{ 


        /// <summary>
        /// Depth of open BeginInit calls; any value above zero makes InvokeOnListChanged discard
        /// events.
        /// </summary>
        private int m_initCounter = 0; 

        /// <summary> 
        /// Initialize a new instance of ExpectedConsumptionOfCompList 
        /// </summary> 
        public ExpectedConsumptionOfCompList_Adv() 
            : base() { } 



        /// <summary> 
        /// Add a ExpectedConsumptionOfComp with specified values 
        /// </summary> 
        /// <param name="expectedConsumptionOfComp"></param> 
        public void Add(ExpectedConsumptionOfComp expectedConsumptionOfComp) { 
            // Goes through the CollectionBase List wrapper, so OnValidate runs first and
            // OnInsertComplete then links the item and raises ItemAdded.
            this.List.Add(expectedConsumptionOfComp); 
        } 
        /// <summary> 
        /// Indexer 
        /// </summary> 
        public ExpectedConsumptionOfComp this[int index] { 
            get { 
                // The cast holds for items stored through List, since OnValidate rejects every
                // other type.
                return (ExpectedConsumptionOfComp)this.List[index]; 
            } 
            set { 
                // Setting through List validates the value and then calls OnSetComplete with the
                // old and new items.
                this.List[index] = value; 
            } 
        } 

        protected override void OnValidate(object value) { 
            // The base check throws ArgumentNullException for null, so null never reaches the type
            // test.
            base.OnValidate(value); 
            if (!(value is ExpectedConsumptionOfComp)) 
                throw new ArgumentException("Only ExpectedConsumptionOfComp objects can be added to the collection!"); 
        } 
        public object AddNew() { 
            // Built with the parameterless constructor and added at once, so a bound view gets
            // ItemAdded for the new row before the object is returned.
            ExpectedConsumptionOfComp expectedConsumptionOfComp = new ExpectedConsumptionOfComp(); 
            this.Add (expectedConsumptionOfComp); 
            return expectedConsumptionOfComp; 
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
        /// SupportsSearching returning false.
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
        /// Handlers are combined, and removing takes out only the handler passed. The handlers are
        /// not serialized, so a deserialized list starts with none.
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
        /// EndInit calls this directly; every other path goes through InvokeOnListChanged, so batch
        /// suppression applies to them.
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
            ((ExpectedConsumptionOfComp)value).m_list = null; 
            // The index reported is the position the item held before removal.
            this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index)); 
        } 

        /// <summary>
        /// Runs after the item is stored at index; setting m_list marks it as a member of this
        /// list.
        /// </summary>
        protected override void OnInsertComplete(int index, object value) { 
            ((ExpectedConsumptionOfComp)value).m_list = this; 
            this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index)); 
        } 

        protected override void OnClearComplete() { 
            // Reset with index -1 tells binders to re-read the whole list rather than one row.
            this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1)); 
        } 

        /// <summary>
        /// Runs before the items are removed, while they can still be enumerated, so each one loses
        /// its back-reference; OnClearComplete then raises one Reset instead of an event per item.
        /// </summary>
        protected override void OnClear() { 
            foreach (ExpectedConsumptionOfComp expectedConsumptionOfComp in this) { 
                expectedConsumptionOfComp.m_list = null; 
            } 
        } 

        protected override void OnSetComplete(int index, object oldValue, object newValue) { 
            // Assigning the same reference to a slot keeps its back-reference and raises nothing.
            if (oldValue == newValue) { 
                return; 
            } 
            ((ExpectedConsumptionOfComp)oldValue).m_list = null; 
            ((ExpectedConsumptionOfComp)newValue).m_list = this; 
            // Example: replacing item A at index 2 with B sets A's m_list to null, points B's at
            // this list and reports ItemChanged for index 2.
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
        /// Calls may nest: two BeginInit calls need two EndInit calls before notifications resume.
        /// </summary>
        public void BeginInit() { 
            m_initCounter++; 
        } 

        public void EndInit() { 
            // An EndInit without a matching BeginInit is ignored, so the counter never goes
            // negative.
            if (m_initCounter > 0) { 
                m_initCounter--; 
                if (m_initCounter == 0) { 
                    // Changes made during the batch were dropped, not queued, so one Reset stands
                    // in for all of them. Example: BeginInit, three Adds, then EndInit gives no
                    // ItemAdded and one Reset.
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1)); 
                } 
            } 
        } 


        /// <summary>
        /// Single gate for change notifications from the list hooks; being internal, other code in
        /// the assembly can call it as well.
        /// </summary>
        internal void InvokeOnListChanged(ListChangedEventArgs e) { 
            if (!this.InBatchInitialization) { 
                this.OnListChanged(e); 
            } 
        } 
    } 
} 

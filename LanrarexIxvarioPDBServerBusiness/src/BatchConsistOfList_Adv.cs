using System;
using System.ComponentModel;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Bindable list of BatchConsistOf items. Contained items carry a back-reference to this list,
    /// and notifications stay off from BeginInit until the matching EndInit.
    /// </summary>
    [Serializable()]
    public class BatchConsistOfList_Adv : System.Collections.CollectionBase, IBindingList, ISupportInitialize
    {
        #region ISupportInitialize implementation

        /// <summary>
        /// An index counter that tracks the number of Init() calls is maintained for batch initializtion
        /// </summary>
        int m_initCounter = 0;
        /// <summary>
        /// If this counter is greater than zero it means that the batch init was set on this object, thus, if any item is added the ListChanged event must be fired.
        /// </summary>
        public bool InBatchInitialization
        {
            // True while at least one BeginInit is open. Item notifications passed to
            // InvokeOnListChanged are dropped then.
            get { return m_initCounter > 0; }
        }

        /// <summary>
        /// Calls nest. Each BeginInit must be paired with an EndInit before notifications resume.
        /// </summary>
        public void BeginInit()
        {
            m_initCounter++;
        }

        public void EndInit()
        {
            // An unmatched EndInit does nothing, so the counter never turns negative.
            if (m_initCounter > 0)
            {
                m_initCounter--;

                // Only the outermost EndInit raises the event. Example: BeginInit twice and
                // EndInit once gives a counter of 1 and no event. A second EndInit gives 0 and one
                // Reset for all changes made meanwhile.
                if (m_initCounter == 0)
                {
                    //object was previously in batch initialization and lots of changes were done since then
                    //it means we must now fire the ListChanged event
                    this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
                }
            }
        }

        #endregion
        #region Additional List/Add methods

        public void Add(BatchConsistOf batchConsistOf)
        {
            List.Add(batchConsistOf); //the proper handling, e.g. containment, is done after the OnInsertComplete method below.
        }

        public BatchConsistOf this[int index]
        {
            get
            {
                // The cast is safe because OnValidate admits only BatchConsistOf.
                return (BatchConsistOf)List[index];
            }
            set
            {
                // OnValidate rejects null before the old entry is replaced.
                List[index] = value; //the proper handling, e.g. containment, is done after the OnSetComplete method below.
            }
        }
        #endregion

        #region CollectionBase overrides

        protected override void OnValidate(object value)
        {
            // The base check rejects null before the type test, so the list holds no null entries.
            base.OnValidate(value);

            //Ensure only BatchConsistOf can be added to this collection
            if (!(value is BatchConsistOf))
                throw new ArgumentException("Only BatchConsistOf objects can be added to the collection!");
        }

        /// <summary>
        /// Creates an item with its parameterless constructor and appends it. Outside batch
        /// loading, ItemAdded is raised at the last index.
        /// </summary>
        public object AddNew()
        {
            BatchConsistOf batchConsistOf = new BatchConsistOf();
            Add(batchConsistOf);
            return batchConsistOf;
        }
        #endregion

        #region IBindingList implementation
        //Here are the implementations for IBindingList that we didn't implement in the CollectionBase with derived APIs above

        //saves an editor the trouble to check AllowNew every time
        #region AllowNew property

        /// <summary>
        /// Allow user to add new.
        /// </summary>
        public bool AllowNew
        {
            get { return true; }
        }

        #endregion

        #region AllowRemove property

        /// <summary>
        /// Allow user to delete or remove from list.
        /// </summary>
        public bool AllowRemove
        {
            get { return true; }
        }

        #endregion

        #region AllowEdit property

        /// <summary>
        /// Allow user to edit.
        /// </summary>
        public bool AllowEdit
        {
            get { return true; }
        }

        #endregion

        #region SupportsSorting property

        /// <summary>
        /// Indicates whether list supports sorting. Currently false.
        /// </summary>
        public bool SupportsSorting
        {
            get { return false; }
        }

        #endregion
        #region SupporsSearching property

        /// <summary>
        /// Supports search method to locate list items. Currently false.
        /// </summary>
        public bool SupportsSearching
        {
            get { return false; }
        }

        #endregion

        #region SupportsChangeNotification property

        /// <summary>
        /// Indicates whether or not the list fires change events. Currently true.
        /// </summary>
        public bool SupportsChangeNotification
        {
            get { return true; }
        }
        #endregion

        #region SupportsBinding methods

        /// <summary>
        /// Collection does not support data binding sorting.
        /// </summary>
        public void RemoveSort()
        {
            throw new NotSupportedException();
        }

        public PropertyDescriptor SortProperty
        {
            get
            {
                throw new NotSupportedException();
            }
        }
        #endregion


        #region not implemented IBindingList functions

        /// <summary>
        /// Adds property descriptor. Not implemented.
        /// </summary>
        /// <param name="property"></param>
        public void AddIndex(PropertyDescriptor property) { throw new NotSupportedException(); }

        /// <summary>
        /// Can sort items in list. Not implemented.
        /// </summary>
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction) { throw new NotSupportedException(); }

        /// <summary>
        /// Search method to locate list item. Not implemented.
        /// </summary>
        public int Find(PropertyDescriptor property, object key) { throw new NotSupportedException(); }

        /// <summary>
        /// Remove a property descriptor. Not implemented.
        /// </summary>
        /// <param name="property"></param>
        public void RemoveIndex(PropertyDescriptor property) { throw new NotSupportedException(); }

        /// <summary>
        /// Indicates whether list sorted. Not implemented.
        /// </summary>
        public bool IsSorted { get { throw new NotSupportedException(); } }
        /// <summary>
        /// Returns sort order. Not implemented.
        /// </summary>
        public ListSortDirection SortDirection { get { throw new NotSupportedException(); } }
        #endregion
        #endregion

        #region ListChanged event

        //We need to implement this event
        //To handle situations where items are added or removed from the list

        //In this API we need to expose an event handler that will allow users to subscribe for ListChangedEvent
        [field: NonSerialized()]
        private ListChangedEventHandler m_listChangedHandler;

        public event ListChangedEventHandler ListChanged
        {
            add
            {
                m_listChangedHandler += value;
            }
            remove
            {
                m_listChangedHandler -= value;
            }
        }

        /// <summary>
        /// Raises without checking the batch state. InvokeOnListChanged is the gated path for item
        /// and list changes.
        /// </summary>
        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            //If there are subscribers
            if (m_listChangedHandler != null)
            {
                m_listChangedHandler(this, e);
            }
        }
        #endregion

        #region Invoke events

        //This order follows the Set, Remove, Insert Clear Order
        //One could event generate one's own event args with the correct listchangedtype
        protected override void OnRemoveComplete(int index, object value)
        {
            //Detach from the child when it is removed from the list.
            ((BatchConsistOf)value).m_list = null;

            //Need to add the event here
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }
        protected override void OnInsertComplete(int index, object value)
        {
            //Insert the parent into the child object.
            ((BatchConsistOf)value).m_list = this;

            //Need to notify that list item was created
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }
        protected override void OnClearComplete()
        {
            //Need to notify that list was cleared
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
        }
        /// <summary>
        /// CollectionBase.Clear runs this before emptying and runs no per-item remove hook, so this
        /// loop alone clears the items' back-references.
        /// </summary>
        protected override void OnClear()
        {
            //detach all elements before (silently) clearing the entire collection
            foreach (BatchConsistOf item in this)
                item.m_list = null;
        }
        /// <summary>
        /// Runs after the replacement. The test is by reference, so assigning the same instance
        /// again raises nothing.
        /// </summary>
        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            //it's the same, thus no change
            if (oldValue == newValue)
                return;

            //Detach the old child
            ((BatchConsistOf)oldValue).m_list = null;

            //Insert the new child
            ((BatchConsistOf)newValue).m_list = this;

            // ItemChanged, since the slot keeps its position.
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }

        //We don't want to send the ListChanged event if we are performing a batch
        //initialization, like when mappping in values from hydration
        internal void InvokeOnListChanged(ListChangedEventArgs e)
        {
            // Changes during batch initialization are discarded, not queued. The Reset from
            // EndInit covers them.
            if (!InBatchInitialization)
                OnListChanged(e);
        }
        #endregion
    }
}

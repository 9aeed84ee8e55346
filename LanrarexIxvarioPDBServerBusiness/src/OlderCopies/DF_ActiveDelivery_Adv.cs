using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// A bindable list of DF_ActiveDelivery that keeps each item's m_list pointing at the list and
    /// raises ListChanged, except while a batch load is in progress.
    /// </summary>
    [Serializable]
    public class DF_ActiveDelivery_Adv : CollectionBase, IBindingList, IEnumerable, ISupportInitialize
    {
        #region Members

        /// <summary>
        /// Nesting depth of BeginInit/EndInit calls. Notifications are raised only while it is 0.
        /// </summary>
        private int m_initCounter = 0;
        /// <summary>
        /// Event delegates are not serialized, so a deserialized list starts with no subscriber.
        /// </summary>
        [NonSerialized]
        private ListChangedEventHandler m_listChangedHandler = null;

        #endregion

        #region Constructors, Destructor

        public DF_ActiveDelivery_Adv() 
        {
        }

        #endregion

        #region Methods

        public void Add(DF_ActiveDelivery df_ActiveDelivery)
        {
            List.Add(df_ActiveDelivery);
        }

        public DF_ActiveDelivery this[int index]
        {
            get { return (DF_ActiveDelivery)List[index]; }
            set { List[index] = value; }
        }

        protected override void OnValidate(object value)
        {
            base.OnValidate(value);
            // Runs for Add, Insert and the indexer setter, so the casts in the completion hooks
            // can rely on the element type.
            if (!(value is DF_ActiveDelivery))
                throw new ArgumentException("Only DF_ActiveDelivery objects can be added to the collection!");
        }

        #endregion

        #region IBindingList Members

        public object AddNew()
        {
            // Added through Add, so OnInsertComplete sets the owner and raises ItemAdded, unless a
            // batch load is in progress.
            DF_ActiveDelivery temp = new DF_ActiveDelivery();
            Add(temp);
            return temp;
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
        /// Sorting and searching are not supported, as the Supports flags state; these members
        /// always throw.
        /// </summary>
        public void AddIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotSupportedException();
        }

        public int Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        public void RemoveSort()
        {
            throw new NotSupportedException();
        }

        public void RemoveIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        public PropertyDescriptor SortProperty
        {
            get { throw new NotSupportedException(); }
        }

        public bool IsSorted
        {
            get { throw new NotSupportedException(); }
        }

        public ListSortDirection SortDirection
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Holds any number of handlers: each add appends one, and a remove detaches only the
        /// handler that is passed.
        /// </summary>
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

        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            if (m_listChangedHandler != null)
            {
                m_listChangedHandler(this, e);
            }
        }

        /// <summary>
        /// Clears the removed item's back-reference so it stops forwarding changes to this list.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            ((DF_ActiveDelivery)value).m_list = null;

            // fire the event, but don't do it if initializing the 
            // collection from persistent store
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((DF_ActiveDelivery)value).m_list = this;

            // fire the event, but don't do it if initializing the 
            // collection from persistent store
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        /// <summary>
        /// The Reset arguments carry no index, so the -1 values mark that there is none.
        /// </summary>
        protected override void OnClearComplete()
        {
            // fire the event, but don't do it if initializing the 
            // collection from persistent store
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
        }

        /// <summary>
        /// Runs before the clear while the items are still enumerable; OnClearComplete has no
        /// access to them.
        /// </summary>
        protected override void OnClear()
        {
            foreach (DF_ActiveDelivery df_activeDelivery in this)
            {
                df_activeDelivery.m_list = null;
            }
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            // Assigning the same instance again changes nothing and raises no ItemChanged.
            if (oldValue == newValue)
                return;
            ((DF_ActiveDelivery)oldValue).m_list = null;
            ((DF_ActiveDelivery)newValue).m_list = this;
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }

        #endregion

        #region ISupportInitialize

        /// <summary>
        /// Has nothing to do with IDataApapter.BeginInit. Just sets
        /// the initializing flag to true so data acces can tell the
        /// event not to be fired--to improve performance.
        /// </summary>
        public bool InBatchInitialization
        {
            get { return (m_initCounter > 0); }
        }

        /// <summary>
        /// Increments m_InitCounter indicating that we're in large
        /// initializing the collection.
        /// </summary>
        public void BeginInit()
        {
            m_initCounter++;
        }

        /// <summary>
        /// Decrements m_InitCounter and fires the binding list's
        /// list changed event when we're done initializing.
        /// </summary>
        public void EndInit()
        {
            // An EndInit without a matching BeginInit is ignored, so the counter never drops below
            // 0.
            if (m_initCounter > 0)
            {
                m_initCounter--;
                // A single Reset replaces all the item events that were held back during the
                // batch.
                if (m_initCounter == 0)
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Actually fires the list changed event.
        /// </summary>
        /// <param name="e"></param>
        internal void InvokeOnListChanged(ListChangedEventArgs e)
        {
            // Called by both the collection hooks and the items, so suppression during batch
            // loading applies to every change source.
            if (!InBatchInitialization)
                OnListChanged(e);
        }

        #endregion
    }
}

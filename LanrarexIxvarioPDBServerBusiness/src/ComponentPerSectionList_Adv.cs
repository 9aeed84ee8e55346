using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// business entity collection class
    /// </summary>
    [Serializable]
    public class ComponentPerSectionList_Adv : System.Collections.CollectionBase, IBindingList, System.ComponentModel.ISupportInitialize
    {
        /// <summary>
        /// Initializes a new instance of the ComponentPerSectionList class.
        /// </summary>
        public ComponentPerSectionList_Adv()
        {

        }

        /// <summary>
        /// Adds the specified ComponentPerSection to the
        /// ComponentPerSectionList.
        /// </summary>
        /// <param name="componentPerSection">The ComponentPerSection to add to
        /// the ComponentPerSectionList.</param>
        public void Add(ComponentPerSection componentPerSection)
        {
            // Goes through CollectionBase, so OnValidate and OnInsertComplete run for every add.
            this.List.Add(componentPerSection);
        }

        /// <summary>
        /// Gets or sets the ComponentPerSection at the specified index.
        /// </summary>
        /// <value>The ComponentPerSection with the specified index.</value>
        public ComponentPerSection this[int index]
        {
            // The cast cannot fail for stored items, because OnValidate lets only
            // ComponentPerSection objects in.
            get { return (ComponentPerSection)this.List[index]; }
            set { this.List[index] = value; }
        }

        #region Protected CollectionBase Methods

        /// <summary>
        /// Performs additional custom processes before validating the specified
        /// value.
        /// </summary>
        /// <param name="value">The object to validate.</param>
        protected override void OnValidate(Object value)
        {
            // Call the base class's method
            base.OnValidate(value);

            // Before removing an ComponentPerSection, make sure it is the right type
            if (!(value is ComponentPerSection))
            {
                // OnValidate runs on insert, set and remove, so a wrong type is rejected before
                // the list changes.
                throw new ArgumentException(
                    "Only ComponentPerSection objects can be added to the collection!");
            }
        }

		/// <summary>
		/// Binding sources call this to create a row. The new item is appended at the end and gets
		/// this list as its owner.
		/// </summary>
		public object AddNew() 
		{
			ComponentPerSection componentPerSection = new ComponentPerSection();
			this.Add(componentPerSection);
			return componentPerSection;	
            
		}
		public bool AllowNew
		{
			get{return true;}
		}
		public bool AllowRemove
		{
			get{return true;}
		}
		public bool AllowEdit
		{
			get{return true;}
		}
		/// <summary>
		/// Sorting and searching are reported as unsupported, so the members below throw
		/// NotSupportedException.
		/// </summary>
		public bool SupportsSorting
		{
			get{return false;}
		}
		public bool SupportsSearching
		{
			get{return false;}
		}
		public bool SupportsChangeNotification
		{
			get{return true;}
		}

		public void AddIndex(PropertyDescriptor property)
		{
			throw new System.NotSupportedException(); 
		}
		
		public void ApplySort(PropertyDescriptor property,ListSortDirection direction)
		{
			throw new System.NotSupportedException(); 
		}

		public int Find(PropertyDescriptor property,object key)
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
			get{throw new System.NotSupportedException();}
		}

		public bool IsSorted
		{
			get{throw new System.NotSupportedException();}
		}
		public ListSortDirection SortDirection
		{
			get{throw new System.NotSupportedException();}
		}

		/// <summary>
		/// The handler is not serialized, so a deserialized list starts with no subscriber.
		/// </summary>
		[NonSerialized]
		private ListChangedEventHandler m_listChangedHandler;
		/// <summary>
		/// Handlers are combined. Adding one keeps the earlier ones, and removing one removes only
		/// that handler.
		/// </summary>
		public event ListChangedEventHandler ListChanged
		{
			add
			{
				m_listChangedHandler+=value;
			}
			remove
			{
				m_listChangedHandler-=value;
			}
		}

		protected virtual void OnListChanged(ListChangedEventArgs e)
		{
			// With no subscriber, change notifications are dropped.
			if(m_listChangedHandler!=null)
			{
				m_listChangedHandler(this,e);
			}
		}

		/// <summary>
		/// Clears the owner link of the removed item before notifying, so the item no longer
		/// reports to this list.
		/// </summary>
		protected override void OnRemoveComplete(int index,object value)
		{
			((ComponentPerSection)value).m_list=null;
			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted,index));
		}

		/// <summary>
		/// Sets the owner link so the item knows which list holds it, then reports the added index.
		/// </summary>
		protected override void OnInsertComplete(int index,object value)
		{
			((ComponentPerSection)value).m_list=this;
			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded,index));
		}
		
		/// <summary>
		/// Reset with index -1 tells bound views to reload everything after a clear.
		/// </summary>
		protected override void OnClearComplete()
		{
			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset,-1,-1));
		}

		/// <summary>
		/// Runs before the items are removed, while they can still be enumerated, so their owner
		/// links are cleared here.
		/// </summary>
		protected override void OnClear()
		{
			foreach(ComponentPerSection o in this)
			{
				o.m_list=null;
			}
		}

		protected override void OnSetComplete(int index,object oldValue,object newValue)
		{
			// Setting the same instance again changes nothing, so no links are touched and no
			// event is sent.
			if(oldValue==newValue)
			{
				return;
			}
			((ComponentPerSection)oldValue).m_list=null;
			((ComponentPerSection)newValue).m_list=this;
			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,index));
		}

		#endregion

		#region batch support (ISupportInitialize)

		/// <summary>
		/// Counts nested BeginInit calls. Notifications are sent only when this is 0.
		/// </summary>
		int m_initCounter=0;

		/// <summary>
		/// true if inside a BeginInit()-EndInit() block
		/// </summary>
		public bool InBatchInitialization
		{
			get{return m_initCounter>0;}
		}

		/// <summary>
		/// enter batch mode: collection changed notifications are 'stored' but not sent
		/// </summary>
		public void BeginInit()
		{
			++m_initCounter;
		}

		/// <summary>
		/// leave batch mode, send notification of all changes since BeginInit() if this
		/// ends the outermost BeginInit()-EndInit() pair
		/// </summary>
		public void EndInit()
		{
			// An EndInit without a matching BeginInit is ignored, so the counter never goes below
			// 0.
			if(m_initCounter>0)
			{
				--m_initCounter;
				// Only the outermost EndInit sends a Reset. For example, after two BeginInit
				// calls, the first EndInit leaves the counter at 1 and sends nothing.
				if(m_initCounter==0)
				{
					//at this point we might actually have produced changes to the collection.
					//since we don't keep track of what happened during batch mode but only
					//recorded then we do the safest thing possible and pretend that anything might have caused
					//changes
					this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset,-1,-1));
				}
			}
		}

		/// <summary>
		/// Calls OnListChanged() unless still in batch mode (BeginInit() and EndInit())
		/// </summary>
		/// <remarks>
		/// If you write derived collections and need to change the logic under which notifications
		/// are sent be sure to upgrate this method since all other mechanisms detecting changes
		/// use this method.
		/// </remarks>
		/// <param name="e">arguments to pass to OnListChanged if not in batch mode</param>
		internal void InvokeOnListChanged(ListChangedEventArgs e)
		{
			// While batching, the event is dropped, not queued. The final Reset in EndInit covers
			// everything that was dropped.
			if(!this.InBatchInitialization)
			{
				this.OnListChanged(e);
			}
		}

		#endregion
	}
}

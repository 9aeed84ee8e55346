using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Bindable list that accepts only V_Level items and keeps each item's m_list pointing at the
	/// list holding it. Change events are held back while BeginInit calls outnumber EndInit calls.
	/// </summary>
	[Serializable()]	
	public class V_LevelList_Adv : System.Collections.CollectionBase, IBindingList, IList, ICollection, IEnumerable, ISupportInitialize
	{
		/// <summary>
		/// Makes it possible to initialize all levels in a group of golvlevel objekts
		/// </summary>
		private int m_initCounter;

		/// <summary>
		/// stores what Levels that is selected for observation in a tippview.
		/// is null if governing mode.
		/// </summary>
		bool[] showLevels;
		public bool[] ShowLevels
		{
			get
			{
				return this.showLevels;
			}
			set
			{
				this.showLevels = value;
			}
		}
		/// <summary>
		/// Creates a new collection
		/// </summary>
		public V_LevelList_Adv()
            : base()
		{
		}

		/// <summary>
		/// Add an V_Level to the collection
		/// </summary>
		/// <param name="v_Level">V_Level to add to the collection</param>
		public void Add(V_Level v_Level)
		{
			// Goes through CollectionBase, so OnValidate rejects null and non-V_Level values, and
			// OnInsertComplete sets the item's m_list and raises ItemAdded.
			this.List.Add(v_Level); 
		}

		/// <summary>
		/// Gets or sets the V_Level at a given index
		/// </summary>
		public V_Level this[int index] 
		{
			get 
			{
				return (V_Level)this.List[index]; 
			}
			set
			{
				this.List[index] = value;
			}
		}

		/// <summary>
		/// This method is called when an item is changing (setting, inserting, removing, clearing).
		/// </summary>
		protected override void OnValidate(object value) 
		{
			// Let base class do anything he must do
			base.OnValidate(value);

			// Check if the provided argument is correct 
			if (!(value is V_Level))
				throw new ArgumentException("Only V_Level objects can be added to the collection!");
		}

		/// <summary>
		/// Add a new V_Level in the collection.
		/// </summary>
		/// <returns>The new added item</returns>
		public object AddNew() 
		{
			// Grids call this for a new row. Adding through Add gives the item its back-reference
			// and raises ItemAdded like any other insert.
			V_Level newItem = new V_Level();
			this.Add(newItem);
			return newItem;
		}

		/// <summary>
		/// Gets whether you can add items to the list using AddNew
		/// </summary>
		public bool AllowNew 
		{
			get { return true; }        
		}

		/// <summary>
		/// Gets whether you can remove items from the list, using Remove or RemoveAt
		/// </summary>
		public bool AllowRemove 
		{
			get { return true; }
		}

		/// <summary>
		/// Gets whether the items in the list are editable
		/// </summary>
		public bool AllowEdit 
		{
			get { return true; }
		}

		/// <summary>
		/// Gets whether the list supports sorting
		/// </summary>
		public bool SupportsSorting 
		{
			get { return false; }        
		}

		/// <summary>
		/// Gets whether the list supports searching
		/// </summary>
		public bool SupportsSearching 
		{
			get { return false; }
		}

		/// <summary>
		/// Gets whether the list supports change-notification
		/// </summary>
		public bool SupportsChangeNotification 
		{
			get { return true; }
		}

		/// <summary>
		/// This method is only here to satisfy the IBindingList interface.
		/// It is not supported.
		/// </summary>
		public void AddIndex(PropertyDescriptor property)
		{
			// SupportsSorting and SupportsSearching are false, so callers must check them before
			// using the sort, index and find members; all of these throw.
			throw new NotSupportedException();
		}    

		/// <summary>
		/// This method is only here to satisfy the IBindingList interface.
		/// It is not supported.
		/// </summary>
		public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotSupportedException();
		}    

		/// <summary>
		/// This method is only here to satisfy the IBindingList interface.
		/// It is not supported.
		/// </summary>
		public int Find(PropertyDescriptor property, object key)
		{
			throw new NotSupportedException();
		}    

		/// <summary>
		/// This method is only here to satisfy the IBindingList interface.
		/// It is not supported.
		/// </summary>
		public void RemoveSort()
		{
			throw new NotSupportedException();
		}    

		/// <summary>
		/// This method is only here to satisfy the IBindingList interface.
		/// It is not supported.
		/// </summary>
		public void RemoveIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}    

		/// <summary>
		/// This method is only here to satisfy the IBindingList interface.
		/// It is not supported.
		/// </summary>
		public PropertyDescriptor SortProperty 
		{
			get { throw new NotSupportedException();  }
		}

		/// <summary>
		/// This method is only here to satisfy the IBindingList interface.
		/// It is not supported.
		/// </summary>
		public bool IsSorted 
		{
			get { throw new NotSupportedException(); }
		}

		/// <summary>
		/// This method is only here to satisfy the IBindingList interface.
		/// It is not supported.
		/// </summary>
		public ListSortDirection SortDirection 
		{
			get { throw new NotSupportedException();  }
		}

		/// <summary>
		/// Occers when the list changes or an item in the list changes.
		/// whitch one can be seen in the e argument in ListChangedEventHandler.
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
		/// <summary>
		/// Subscribers are usually screen objects, so they stay out of serialization. A
		/// deserialized list raises nothing until someone subscribes again.
		/// </summary>
		[NonSerialized]		
		private ListChangedEventHandler m_listChangedHandler;

		/// <summary>
		/// Raises the ListChanged event
		/// </summary>
		protected virtual void OnListChanged(ListChangedEventArgs e) 
		{
			if (m_listChangedHandler != null) 
				m_listChangedHandler(this, e);
		}

		/// <summary>
		/// Called when a v_Level is removed from the list.
		/// The item is detached from the list.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value) 
		{
			((V_Level)value).m_list = null;
			// The back-reference is cleared before the event, so handlers already see the item
			// detached.
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		/// <summary>
		/// Called when an item is inserted
		/// </summary>
		protected override void OnInsertComplete(int index, object value) 
		{
			((V_Level)value).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		/// <summary>
		/// Called when the list has been cleared
		/// </summary>
		protected override void OnClearComplete() 
		{
			// Both indexes are -1 because a Reset concerns the whole list, not one item.
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
		}

		/// <summary>
		/// Called before the list is cleared
		/// </summary>
		protected override void OnClear() 
		{
			// Runs before the items are dropped, while they can still be enumerated. Clearing then
			// raises one Reset instead of a removal per item.
			foreach (V_Level x in this)
				x.m_list = null;
		}

		/// <summary>
		/// Called when an item has been set
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue) 
		{
			// Assigning the same instance leaves m_list as it is and raises no event.
			if (oldValue == newValue)
				return ;

			((V_Level)oldValue).m_list = null;
			((V_Level)newValue).m_list = this;

			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}

		/// <summary>
		/// Gets whether the list is initializing
		/// </summary>
		public bool InBatchInitialization 
		{ 
			get 
			{ 
				// Counts nesting, so two BeginInit calls need two EndInit calls before events flow
				// again.
				return (m_initCounter > 0); 
			} 
		}

		/// <summary>
		/// ISupportInitialize.BeginInit method
		/// </summary>
		public void BeginInit()
		{
			m_initCounter++;
		}

		/// <summary>
		/// ISupportInitialize.EndInit method
		/// </summary>
		public void EndInit()
		{
			// An EndInit without a matching BeginInit is ignored, so the counter never drops below
			// zero.
			if (m_initCounter > 0)
			{
				m_initCounter--;
				// Only the outermost EndInit raises one Reset, since nothing was raised in
				// between. It calls OnListChanged directly because the counter is already zero.
				if (m_initCounter == 0)
					OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
			}
		}

		/// <summary>
		/// Called internally to raise ListChanged, but only if
		/// we are not currently initializing
		/// </summary>
		internal void InvokeOnListChanged(ListChangedEventArgs e)
		{
			// Every notification passes here, so changes made during batch initialization are
			// dropped, not queued.
			if (!InBatchInitialization)
				OnListChanged(e);
		}
	}
}

using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	///   Holds a collection of DF_DeliveryEquipment objects
	/// </summary>
	[Serializable()]	
	public class DF_DeliveryEquipment_Adv : System.Collections.CollectionBase, IBindingList, IList, ICollection, IEnumerable, ISupportInitialize
	{
		/// <summary>
		/// Makes it possible to initialize all levels in a group of golvlevel objekts
		/// </summary>
		private int m_initCounter;

		/// <summary>
		/// Creates a new collection
		/// </summary>
		public DF_DeliveryEquipment_Adv()
		{
		}

		/// <summary>
		/// Add an DF_DeliveryEquipment to the collection
		/// </summary>
		/// <param name="df_DeliveryEquipment">DF_DeliveryEquipment to add to the collection</param>
		public void Add(DF_DeliveryEquipment df_DeliveryEquipment)
		{
			// Rejects null and anything not a DF_DeliveryEquipment through OnValidate; on success
			// the item's m_list points here and ItemAdded is raised.
			this.List.Add(df_DeliveryEquipment); 
		}

		/// <summary>
		/// Gets or sets the DF_DeliveryEquipment at a given index
		/// </summary>
		public DF_DeliveryEquipment this[int index] 
		{
			get 
			{
				return (DF_DeliveryEquipment)this.List[index]; 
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
			if (!(value is DF_DeliveryEquipment))
				throw new ArgumentException("Only DF_DeliveryEquipment objects can be added to the collection!");
		}

		/// <summary>
		/// Add a new DF_DeliveryEquipment in the collection.
		/// </summary>
		/// <returns>The new added item</returns>
		public object AddNew() 
		{
			// Bound grids call this for a new row. It goes through Add so the row gets its
			// back-reference and an ItemAdded event.
			DF_DeliveryEquipment newItem = new DF_DeliveryEquipment();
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
			// Callers must check SupportsSorting and SupportsSearching, both false, before using
			// these; every sort, index and find member throws.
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
		/// Occures when the list changes or an item in the list changes.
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
		/// Handlers are kept out of serialization, so a deserialized list raises no events until a
		/// new subscription is made.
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
		/// Called when a DF_DeliveryEquipment is removed from the list.
		/// The item is detached from the list.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value) 
		{
			((DF_DeliveryEquipment)value).m_list = null;
			// The item is detached before handlers run.
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		/// <summary>
		/// Called when an item is inserted
		/// </summary>
		protected override void OnInsertComplete(int index, object value) 
		{
			((DF_DeliveryEquipment)value).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		/// <summary>
		/// Called when the list has been cleared
		/// </summary>
		protected override void OnClearComplete() 
		{
			// -1 for both indexes marks a change to the whole list.
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
		}

		/// <summary>
		/// Called before the list is cleared
		/// </summary>
		protected override void OnClear() 
		{
			// Runs while the items are still present so each can be detached. Clearing then raises
			// one Reset, not one event per item.
			foreach (DF_DeliveryEquipment x in this)
				x.m_list = null;
		}

		/// <summary>
		/// Called when an item has been set
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue) 
		{
			// Setting the same instance again changes nothing and raises no event.
			if (oldValue == newValue)
				return ;

			((DF_DeliveryEquipment)oldValue).m_list = null;
			((DF_DeliveryEquipment)newValue).m_list = this;

			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}

		/// <summary>
		/// Gets whether the list is initializing
		/// </summary>
		public bool InBatchInitialization 
		{ 
			get 
			{ 
				// Counter, not a flag: nested BeginInit calls need the same number of EndInit
				// calls.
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
			// Extra EndInit calls are ignored, so the counter stays at zero or above.
			if (m_initCounter > 0)
			{
				m_initCounter--;
				// Only the outermost EndInit raises a single Reset covering every change made
				// during initialization. It bypasses InvokeOnListChanged, which is not needed once
				// the counter is zero.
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
			// All change events pass this check. During initialization they are discarded, not
			// kept for later.
			if (!InBatchInitialization)
				OnListChanged(e);
		}
	}
}

using System;
using System.Collections;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Typed collection of DF_Feedhopper (and container of same) to support the Advanced Binding interface.
	/// Fully implements the IBindingList interface to enable sorting and finding
	/// by properties and firing change notification events.
	/// </summary>
	[Serializable]
	public class DF_FeedhopperList_Adv : CollectionBase, IBindingList, IList, ICollection, IEnumerable, ISupportInitialize
	{

		#region Constructors

		public DF_FeedhopperList_Adv()
		{
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Enables adding new DF_Feedhopper items to the collection.
		/// </summary>
		public void Add(DF_Feedhopper df_Feedhopper)
		{
			this.List.Add(df_Feedhopper);
		}

		/// <summary>
		/// Indexer of the collection.
		/// </summary>
		public DF_Feedhopper this[int index] 
		{
			get 
			{
				return ((DF_Feedhopper)List[index]);
			}
			set 
			{
				List[index] = value;
			}
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Enables validation logic for the new Component.
		/// Overriding the OnValidate method enables the validation,
		/// only throw exception if the method is called by the add methods.
		/// </summary>
		protected override void OnValidate(Object value) 
		{
			base.OnValidate(value);
			if (!(value is DF_Feedhopper))
				throw new ArgumentException("Only DF_Feedhopper objects can be added to the collection!");
		}

		/// <summary>
		/// Support for the AddNew method that can add new items through the IBindingList interface.
		/// </summary>
		public object AddNew()
		{
			DF_Feedhopper df_Feedhopper = new DF_Feedhopper();
			this.Add(df_Feedhopper);
			return (df_Feedhopper);
		}

		#endregion

		#region IBindingList Members

		/// <summary>
		/// New items can be added through AddNew.
		/// </summary>
		public bool AllowNew
		{
			get
			{
				return (true);
			}
		}

		/// <summary>
		/// Items may be removed from the collection.
		/// </summary>
		public bool AllowRemove
		{
			get
			{
				return (true);
			}
		}

		/// <summary>
		/// Items in the list may be changed.
		/// </summary>
		public bool AllowEdit
		{
			get
			{
				return (true);
			}
		}

		/// <summary>
		/// This list doesn't support sorting.
		/// </summary>
		public bool SupportsSorting
		{
			get
			{
				return (false);
			}
		}

		/// <summary>
		/// This list doesn't support searching.
		/// </summary>
		public bool SupportsSearching
		{
			get
			{
				return (false);
			}
		}

		/// <summary>
		/// This list fires change notification events.
		/// </summary>
		public bool SupportsChangeNotification
		{
			get
			{
				return (true);
			}
		}

		/// <summary>
		/// This method is not supported.
		/// </summary>
		public void AddIndex(PropertyDescriptor property)
		{
			throw (new NotSupportedException());
		}

		/// <summary>
		/// This method is not supported.
		/// </summary>
		public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw (new NotSupportedException());
		}

		/// <summary>
		/// This method is not supported.
		/// </summary>
		public int Find(PropertyDescriptor property, object key)
		{
			throw (new NotSupportedException());
		}

		/// <summary>
		/// This method is not supported.
		/// </summary>
		public void RemoveSort()
		{
			throw (new NotSupportedException());
		}

		/// <summary>
		/// This method is not supported.
		/// </summary>
		public void RemoveIndex(PropertyDescriptor property)
		{
			throw(new NotSupportedException());
		}

		/// <summary>
		/// This list is not sorted so the SortProperty method is not supported.
		/// </summary>
		public PropertyDescriptor SortProperty
		{
			get
			{
				throw (new NotSupportedException());
			}
		}

		/// <summary>
		/// This list is not sorted so the IsSorted method is not supported.
		/// </summary>
		public bool IsSorted
		{
			get
			{
				throw (new NotSupportedException());
			}
		}

		/// <summary>
		/// This list is not sorted so the SortDirection method is not supported.
		/// </summary>
		public ListSortDirection SortDirection
		{
			get
			{
				throw (new NotSupportedException());
			}
		}

		/// <summary>
		/// This event is raised when the list changes or an item in the list changes.
		/// </summary>
		[NonSerialized()] ListChangedEventHandler m_listChangedHandler;
		public event ListChangedEventHandler ListChanged
		{
			add 
			{
				this.m_listChangedHandler += value;
			}
			remove
			{
				this.m_listChangedHandler -= value;
			}
		}

		/// <summary>
		/// Raise the ListChanged event.
		/// </summary>
		virtual protected void OnListChanged(ListChangedEventArgs e)
		{
			if (m_listChangedHandler != null)
				m_listChangedHandler(this, e);
		}

		#endregion

		#region Events

		/// <summary>
		/// This method is run after the Component is removed from the collection.
		/// </summary>
		protected override void OnRemoveComplete(int index, Object value) 
		{
			((DF_Feedhopper)value).m_list = null;
			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}


		/// <summary>
		/// This method is run after the Component is added to the collection.
		/// </summary>
		protected override void OnInsertComplete(int index, Object value) 
		{
			((DF_Feedhopper)value).m_list = this;
			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		/// <summary>
		/// This method is run after the collection is cleared of Components.
		/// </summary>
		protected override void OnClearComplete()
		{
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
		}

		/// <summary>
		/// This method is run when the collection is cleared of Components.
		/// </summary>
		protected override void OnClear()
		{
			foreach(DF_Feedhopper df_Feedhopper in this)
				df_Feedhopper.m_list = null;
		}

		/// <summary>
		/// This method is run after a Component in the collection is changed.
		/// </summary>
		protected override void OnSetComplete(int index, Object oldValue, Object newValue)
		{
			if (oldValue == newValue)
				return;

			// Switch the list of the Components
			((DF_Feedhopper)oldValue).m_list = null;
			((DF_Feedhopper)newValue).m_list = this;
			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}
		#endregion

		#region ISupportInitialize implementation
		int m_initCounter = 0;

		/// <summary>
		/// Gets a value indicating whether the list is in InBatchInitialization mode
		/// for synchronizing with a cache (Save) or retrieving from a cache of rows (Fill).
		/// Supports the ISupportInitialize interface.
		/// </summary>
		/// <remarks>
		/// When the value is BeginInit and we are calling Save or Fill,
		/// the InvokeOnListChanged events aren't actually fired,
		/// but then the Save or Fill methods throw a ListChanged event when done updating all the rows.
		/// When the BeginInit and EndInit counter reaches zero,
		/// it acts as InBatchInitialization is true.
		/// </remarks>
		public bool InBatchInitialization
		{
			get { return this.m_initCounter > 0; }
		}

		/// <summary>
		/// Indicates that we are beginning initialization for synchronizing with a cache via the Fill or Save method.
		/// Supports the ISupportInitialize interface.
		/// </summary>
		public void BeginInit()
		{
			this.m_initCounter ++;
		}

		/// <summary>
		/// Indicates that we are done with initialization for synchronizing with a cache via the Fill or Save method.
		/// Supports the ISupportInitialize interface.
		/// </summary>
		public void EndInit()
		{
			// We aren't interested in reseting the collection for each time
			// we are doing nested initializations, only when we are done with all nested initialization.
			if (this.m_initCounter > 0)
			{
				this.m_initCounter--;
				if (this.m_initCounter == 0)
					// Signal that we are done with all initialization, so re-evaluate everything.
					this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
			}
		}

		#endregion

		#region Internal methods
        
		/// <summary>
		/// Raises the ListChanged event unless we are doing notification blocking
		/// via IsInitialized because of a call to Fill or Save.
		/// Lets the Receipt items trigger this event.
		/// </summary>
		internal void InvokeOnListChanged(ListChangedEventArgs e)
		{
			if (!this.InBatchInitialization)
				OnListChanged(e);
		}
		#endregion
	}
}

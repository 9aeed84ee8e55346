using System;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	#region V_CombinationList_Adv Class

	/// <summary>
	/// Represents a strongly typed list of V_Combination business entities.
	/// </summary>
	[Serializable]
	public class V_CombinationList_Adv : System.Collections.CollectionBase, IBindingList, ISupportInitialize
	{
		/// <summary>
		/// Starts as a one-element array of false; the setter accepts any array, including null.
		/// </summary>
		private bool[] showRelays = new bool[1];

		public bool[] ShowRelays
		{
			get 
			{ 
				return showRelays; 
			}
			set 
			{ 
				showRelays = value; 
			}
		}

		public V_CombinationList_Adv()
		{
		}

		#region Standard Collection Methods
		

		public void Add(V_Combination v_Combination)
		{
			List.Add(v_Combination);
		}


		/// <summary>
		/// Gets or sets V_Combination at the specified index.
		/// </summary>
		/// <value>V_Combination Value.</value>
		public V_Combination this[int index]
		{
			get { return (V_Combination) List[index]; }
			set { List[index] = value; }
		}


		/// <summary>
		/// Performs additional custom processes before setting a value.
		/// </summary>
		/// <param name="value">The value to validate.</param>
		protected override void OnValidate(System.Object value)
		{
			base.OnValidate(value);

			if (!(value is V_Combination))
			{
				throw new ArgumentException("Only V_Combination objects can be added to the collection!");
			}
		}
		#endregion
		#region IBindingList Members

		public object AddNew()
		{
			V_Combination entity = new V_Combination();
			Add(entity);
			return entity;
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
			get
			{
				throw new NotSupportedException();
			}
		}

		public bool IsSorted
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public ListSortDirection SortDirection
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// The handler is not serialized, so a deserialized list raises no change events until a
		/// handler is added again.
		/// </summary>
		[NonSerialized]
		private ListChangedEventHandler m_listChangedHandler;

		/// <summary>
		/// Occurs when the list changes or an item in the list changes.
		/// </summary>
		public event ListChangedEventHandler ListChanged
		{
			// Adding a handler combines it with any handler already attached, so every subscriber
			// is notified.
			add { m_listChangedHandler += value; }
			// Removing a handler detaches only the delegate that is passed.
			remove { m_listChangedHandler -= value; }
		}

		/// <summary>
		/// This method is called by the set accessor of all V_Combination properties. 
		/// </summary>
		/// <param name="e">A ListChangedEventArgs that contains the event data.</param>
		protected virtual void OnListChanged(ListChangedEventArgs e)
		{
			if (m_listChangedHandler != null)
			{
				m_listChangedHandler(this, e);
			}
		}

		/// <summary>
		/// Performs additional custom processes after removing an element from the Collection.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			((V_Combination)value).m_list = null;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		/// <summary>
		/// Performs additional custom processes after inserting a new element into the Collection.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			((V_Combination)value).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		/// <summary>
		/// Performs additional custom processes after clearing the contents of the Collection.
		/// </summary>
		protected override void OnClearComplete()
		{
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
		}

		/// <summary>
		/// Performs additional custom processes when clearing the contents of the Collection.
		/// </summary>
		protected override void OnClear()
		{
			// Runs before the items are removed, while they can still be enumerated, so each one
			// drops its back-reference to this list.
			foreach(V_Combination v_Combination in this)
			{
				v_Combination.m_list = null;
			}
		}

		/// <summary>
		/// Performs additional custom processes after setting a value in the Collection.
		/// </summary>
		/// <param name="index">The zero-based index at which oldValue can be found.</param>
		/// <param name="oldValue">The value to replace with newValue.</param>
		/// <param name="newValue">The new value of the element at index.</param>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			// Assigning the same instance to its own slot raises no event and keeps its list
			// reference.
			if (oldValue == newValue)
				return;

			((V_Combination)oldValue).m_list = null;
			((V_Combination)newValue).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}

		#endregion

		#region Batch Processing
		private int m_initCounter = 0;

		/// <summary>
		/// Returns a value that determines whether the list is currently batch processing.
		/// </summary>
		public bool InBatchInitialization
		{
			get {
				return (m_initCounter > 0);
			}
		}

		/// <summary>
		/// Begins batch updating.
		/// </summary>
		public void BeginInit()
		{
			// Calls may nest; notifications stay suppressed until every BeginInit has a matching
			// EndInit.
			m_initCounter += 1;
		}

		/// <summary>
		/// Ends batch updating.
		/// </summary>
		public void EndInit()
		{
			// An EndInit without a matching BeginInit is ignored, so the counter never goes below
			// zero.
			if (m_initCounter > 0)
			{
				m_initCounter -= 1;
				if (m_initCounter == 0)
				{
					// One Reset replaces all the item events suppressed during the batch, so a
					// grid rebinds once.
					OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
				}
			}
		}
		internal void InvokeOnListChanged(ListChangedEventArgs e)
		{
			// While a batch is open, item events are dropped, not queued; only the Reset from
			// EndInit reports them.
			if (!InBatchInitialization)
			{
				OnListChanged(e);
			}
		}
		#endregion
	}

	#endregion
}

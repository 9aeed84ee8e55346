/*
 * Typed, serializable collection of V_HumidityCurve objects built on CollectionBase and exposed to
 * data binding through IBindingList. CollectionBase runs the protected hooks on every insert, set,
 * remove and clear. Those hooks keep each item's m_list back-reference pointing at this list while
 * it is a member, and they report the change through InvokeOnListChanged. Notifications are
 * dropped while BeginInit/EndInit calls are open, and the last EndInit raises a single Reset.
 * Sorting, indexing and searching members throw NotSupportedException.
 */
using System;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// V_HumidityCurve
	/// </summary>
	[Serializable]
	public class V_HumidityCurveList_Adv : System.Collections.CollectionBase, IBindingList, System.ComponentModel.ISupportInitialize
	{
		/// <summary>
		/// Depth of nested BeginInit calls; any value above zero suppresses ListChanged.
		/// </summary>
		int m_initCounter = 0;
		/// <summary>
		/// Delegates are excluded from serialization, so a deserialized list starts with no
		/// subscribers.
		/// </summary>
		[NonSerialized]
		private ListChangedEventHandler m_listChangedHandler;

		#region Constructors
		public V_HumidityCurveList_Adv() { }
		#endregion


		#region Public Methods
		#region void Add(V_HumidityCurveAdv)
		/// <summary>
		/// Add a V_HumidityCurveAdv.
		/// </summary>
		public void Add(V_HumidityCurve v_HumidityCurve)
		{
			// Goes through CollectionBase, so OnValidate runs first, and then OnInsertComplete
			// sets the back-reference and raises ItemAdded.
			List.Add(v_HumidityCurve);
		}
		#endregion

		#region V_HumidityCurveAdv indexer
		/// <summary>
		/// Get a V_HumidityCurveAdv.
		/// </summary>
		public V_HumidityCurve this[int index]
		{
			get { return ((V_HumidityCurve)(List[index]));	}
			set { List[index] = value; }
		}
		#endregion

		#region OnValidate
		protected override void OnValidate(System.Object value)
		{
			// The base check rejects null with ArgumentNullException before the type test is
			// reached.
			base.OnValidate (value);
			if (! (value is V_HumidityCurve)) 
			{
				throw new System.ArgumentException("Only V_HumidityCurve objects can be added to the collection!");
			}
		}
		#endregion
		#endregion


		#region Implementation of 'IBindingList'
		#region AddNew
		public object AddNew() 
		{
			// A default-constructed curve is appended and returned so a binding control can fill
			// in its values.
			V_HumidityCurve i = new V_HumidityCurve();
			Add(i); 
			return i;
		}
		#endregion

		#region AllowNew
		public bool AllowNew 
		{
			get { return true; }
		}
		#endregion

		#region AllowRemove
		public bool AllowRemove 
		{
			get { return true; }
		}
		#endregion

		#region AllowEdit
		public bool AllowEdit 
		{
			get { return true; }
		}
		#endregion

		#region SupportsSorting
		public bool SupportsSorting 
		{
			get { return false; }
		}
		#endregion
		#region SupportsSearching
		public bool SupportsSearching 
		{
			get { return false; }
		}
		#endregion
		#region SupportsChangeNotification
		public bool SupportsChangeNotification 
		{
			// True because the CollectionBase hooks below raise ListChanged for each change.
			get { return true; }
		}
		#endregion

		#region AddIndex
		public void AddIndex (PropertyDescriptor property) 
		{
			throw new NotSupportedException();
		}
		#endregion

		#region ApplySort
		public void ApplySort( PropertyDescriptor property, ListSortDirection direction) 
		{
			throw new NotSupportedException();		
		}
		#endregion
		#region Find
		public int Find (PropertyDescriptor property, object key)
		{
			throw new NotSupportedException();
		}
		#endregion		
		#region RemoveSort
		public void RemoveSort()
		{
			throw new NotSupportedException();
		}
		#endregion

		#region RemoveIndex
		public void RemoveIndex (PropertyDescriptor property) 
		{
			throw new NotSupportedException();
		}		
		#endregion

		#region SortProperty
		public PropertyDescriptor SortProperty 
		{
			// Binding code has to check SupportsSorting before it reads this or the two members
			// below.
			get { throw new NotSupportedException(); }
		}
		#endregion
		
		#region IsSorted
		public bool IsSorted 
		{
			get { throw(new NotSupportedException()); }
		}
		#endregion		

		#region SortDirection
		public ListSortDirection SortDirection 
		{
			get { throw(new NotSupportedException()); }
		}
		#endregion

		#region ListChanged
		public event ListChangedEventHandler ListChanged 
		{
			// Every subscriber is kept, and a remove detaches only the handler that is passed.
			add { m_listChangedHandler += value; }
			remove { m_listChangedHandler -= value; }
		}

		// This event can be used to raise the event directly if necessary.
		protected virtual void OnListChanged(ListChangedEventArgs e) 
		{
			if (m_listChangedHandler != null) 
			{
				m_listChangedHandler(this, e);
			}
		}

		// The next subs capture some basic list events and invoke the ListChanged event when necessary.
		protected override void OnRemoveComplete(int index, object value) 
		{
			((V_HumidityCurve)value).m_list = null;        
			// The item's back-reference has already been cleared, and the event carries the index
			// the item had before it was removed.
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index)); 
		}


		protected override void OnInsertComplete(int index, object value) 
		{
			((V_HumidityCurve)value).m_list = this;        
			// Every inserted item is tied to this list before subscribers are told about it.
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index)); 
		}

		protected override void OnClearComplete()
		{
			// Reset uses -1 indices because the change affects no single position.
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
		}

		protected override void OnClear()
		{
			// OnClear runs before the items are removed, so enumerating here still reaches each
			// item to detach it.
			foreach (V_HumidityCurve item in this)
			{
				item.m_list = null;
			}
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			// Compares references, so assigning an item to its own slot, as in list[0] = list[0],
			// changes no back-reference and raises no event.
			if(oldValue == newValue) return;
			
			((V_HumidityCurve)oldValue).m_list = null;
			((V_HumidityCurve)newValue).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}
		#endregion


		#region Detail Binding
		public bool InBatchInitialization
		{
			get { return this.m_initCounter > 0; }
		}
		public void BeginInit()
		{
			this.m_initCounter++;
		}

		public void EndInit()
		{
			// An EndInit without a matching BeginInit does nothing, which keeps the counter from
			// going negative.
			if (this.m_initCounter > 0)
			{
				this.m_initCounter--;
				if (this.m_initCounter == 0)
				{
					// For example, two BeginInit calls followed by one EndInit leave the counter
					// at 1 and raise nothing, and the second EndInit reaches 0 and raises Reset so
					// bound controls reload everything they missed.
					this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1,-1));
				}
			}
		}

		internal void InvokeOnListChanged(ListChangedEventArgs e)
		{
			// Changes made during a batch are dropped, not queued, so only the Reset from EndInit
			// reports them.
			if (!this.InBatchInitialization)
			{
				this.OnListChanged(e);
			}
		}
		#endregion
		#endregion
	}
}

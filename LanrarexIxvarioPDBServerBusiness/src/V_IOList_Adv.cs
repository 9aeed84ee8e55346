/*
 * Keeps V_IO items in a list built on CollectionBase and exposed through IBindingList, with
 * ISupportInitialize batching. Add, AddNew and indexer writes go through OnValidate and the
 * completion hooks, which set or clear each item's m_list and report ItemAdded, ItemDeleted,
 * ItemChanged or Reset. Reports pass through InvokeOnListChanged, which discards them while any
 * BeginInit is unmatched. The closing EndInit then sends one Reset so listeners reload everything.
 * The sort, index and search members of IBindingList all throw NotSupportedException.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary> 
	/// V_IOList_Adv is an Auto generated Collection class for the V_IO Business Entity.
	/// It is a strongly typed collection of V_IO objects that can be bound to list bound controls, i.e Windows ListControl
	/// It provides notifications as items get added, removed, or changed. 
	/// </summary>

	[Serializable]
	public class V_IOList_Adv : CollectionBase, IBindingList, ISupportInitialize
	{
		#region Private Variables
			/// <summary>
			/// Backs the ListChanged event; excluded from serialization, so a deserialized list has
			/// no listeners.
			/// </summary>
			[NonSerialized] ListChangedEventHandler m_listChangedHandler;
			/// <summary>
			/// Number of BeginInit calls not yet matched by EndInit.
			/// </summary>
			private int m_initCounter;
		#endregion

		#region Constructors

		public V_IOList_Adv()
		{
			// No-op
		}

		#endregion 
	
		#region Standard Collection Methods

		public void Add (V_IO v_IO)
		{
			this.List.Add(v_IO);
		}	
	
		public V_IO this[int index] 
		{
			get 
			{ 
				return (V_IO) List[index]; 
			} 
			set 
			{ 
				// Goes through List, so an out-of-range index throws before any hook, and
				// OnValidate and OnSetComplete run for a valid one.
				List[index] = value; 
			} 
		}

		protected override void OnValidate(Object value)
		{
			base.OnValidate (value);
			// Reached only for non-null values, since base.OnValidate throws ArgumentNullException
			// first.
			if (! (value is V_IO) )
			{
				throw new ArgumentException("Only V_IO objects can be added to the collection!");
			}
		}


		#endregion

		#region IBindingList Members

		public object AddNew()
		{
			V_IO newV_IO = new V_IO();
			// Added through Add, so the new item gets its m_list link and, outside a batch, an
			// ItemAdded event at index Count - 1.
			this.Add(newV_IO);
			return newV_IO;
		}

		public bool AllowNew
		{
			get {return true;}
		}

		public bool AllowRemove
		{
			get {return true;}
		}

		public bool AllowEdit
		{
			get {return true;}
		}

		public bool SupportsSorting
		{
			get {return false;}
		}

		public bool SupportsSearching
		{
			get {return false;}
		}

		public bool SupportsChangeNotification
		{
			get {return true;}
		}

		#region Unsupported IBindingList Methods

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
			get {throw new NotSupportedException();}
		}

		public bool IsSorted
		{
			get {throw new NotSupportedException();}
		}

		public ListSortDirection SortDirection
		{
			get {throw new NotSupportedException();}
		}

		#endregion

		/// <summary>
		/// Several listeners may subscribe; adding appends a handler and removing drops only
		/// the handler passed.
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
				m_listChangedHandler(this, e);
		}

		protected override void OnRemoveComplete(Int32 index, Object value)
		{
			((V_IO) value).m_list = null;
			// The item has already left the list, so index refers to its former position.
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted,index));
		}

		protected override void OnInsertComplete(Int32 index, Object value)
		{
			((V_IO) value).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded,index));
		}

		protected override void OnClearComplete()
		{
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset,-1,-1));
		}
	
		protected override void OnClear()
		{
			// Clear does not call OnRemoveComplete per item, so the links are undone here while
			// the items are still in InnerList.
			foreach (V_IO item in InnerList)
			{
				item.m_list = null;
			}
		}

		protected override void OnSetComplete(Int32 index, Object oldValue, Object newValue)
		{
			// The same instance written back is skipped, which avoids detaching and reattaching it
			// and sending a redundant ItemChanged.
			if (oldValue == newValue)
				return;

			((V_IO) oldValue).m_list = null;
			((V_IO) newValue).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,index));
		}

		#endregion

		#region ISupportInitialize Members

		public bool InBatchInitialization
		{
			get
			{
				return m_initCounter>0;
			}
		}
		public void BeginInit()
		{
			++m_initCounter;
		}

		public void EndInit()
		{
			if (m_initCounter>0)
			{
				// Only the transition from 1 to 0 raises Reset; inner EndInit calls just lower the
				// depth, and calls at zero change nothing.
				--m_initCounter;
				if (m_initCounter==0)
				{
					OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
				}
			}
		}

		#endregion

		internal void InvokeOnListChanged(ListChangedEventArgs e)
		{
			// All hook events pass this check, so changes inside a batch are reported only through
			// the final Reset.
			if (!InBatchInitialization)
				OnListChanged(e);
		}

	}

}

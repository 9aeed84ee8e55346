/*
 * Keeps LogEvent items in a bindable list layered on CollectionBase, so Add, AddNew and indexer
 * writes all go through validation and the insert, remove, set and clear hooks. Those hooks attach
 * or detach each item's m_list reference to this list and report the change as a ListChanged event
 * via InvokeOnListChanged. Between BeginInit and the matching EndInit those events are withheld,
 * and closing the outermost batch raises one Reset in their place. Sorting, indexing and searching
 * are declared unsupported.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// This class is an Auto generated Collection class for the LogEvent Business Entity.
	/// It provides notifications as items get added, removed, or changed. 
	/// </summary>

	[Serializable]
	public class LogEventList_Adv : CollectionBase, IBindingList, ISupportInitialize
	{
        public int _noOfItems = -1;

		#region Private Variables
			/// <summary>
			/// Marked NonSerialized, so subscribers never travel with a serialized list and must
			/// subscribe again after deserialization.
			/// </summary>
			[NonSerialized] ListChangedEventHandler m_listChangedHandler;
			/// <summary>
			/// Counts open BeginInit calls; any value above zero means a batch is in progress.
			/// </summary>
			private int m_initCounter;
		#endregion

		#region Constructors

		public LogEventList_Adv()
		{
			// No-op
		}

		#endregion 
	
		#region Standard Collection Methods

		public void Add (LogEvent logEvent)
		{
			this.List.Add(logEvent);
		}	
	
		public LogEvent this[int index] 
		{
			get 
			{ 
				return (LogEvent) List[index]; 
			} 
			set 
			{ 
				List[index] = value; 
			} 
		}

		protected override void OnValidate(Object value)
		{
			base.OnValidate (value);
			// Null is already rejected by base.OnValidate with ArgumentNullException; this check
			// rejects any other non-LogEvent object.
			if (! (value is LogEvent) )
			{
				throw new ArgumentException("Only LogEvent objects can be added to the collection!");
			}
		}


		#endregion

		#region IBindingList Members

		public object AddNew()
		{
			// Created with the parameterless constructor and added at the end, so its index is the
			// previous Count.
			LogEvent newLogEvent = new LogEvent();
			this.Add(newLogEvent);
			return newLogEvent;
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
		/// Holds any number of handlers; removal takes out only the handler passed.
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
			((LogEvent) value).m_list = null;
			// Runs after the item is gone, so index is the position it held before removal.
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted,index));
		}

		protected override void OnInsertComplete(Int32 index, Object value)
		{
			((LogEvent) value).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded,index));
		}

		protected override void OnClearComplete()
		{
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset,-1,-1));
		}
	
		/// <summary>
		/// Clear skips the per-item remove hooks, so each item's m_list is reset here while
		/// InnerList still holds them.
		/// </summary>
		protected override void OnClear()
		{
			foreach (LogEvent item in InnerList)
			{
				item.m_list = null;
			}
		}

		protected override void OnSetComplete(Int32 index, Object oldValue, Object newValue)
		{
			// Same-instance writes return early, so neither m_list changes nor an ItemChanged
			// event is sent.
			if (oldValue == newValue)
				return;

			((LogEvent) oldValue).m_list = null;
			((LogEvent) newValue).m_list = this;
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
			// Unmatched EndInit calls at zero do nothing. With two nested BeginInit calls, only
			// the second EndInit (1 → 0) raises the Reset.
			if (m_initCounter>0)
			{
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
			// Every hook routes through here, so changes made inside a batch produce no individual
			// events, only the closing Reset.
			if (!InBatchInitialization)
				OnListChanged(e);
		}

	}

}

/*
 * A typed, data-bindable list of V_Service objects built on CollectionBase. OnValidate rejects any
 * other type. The insert, remove, set and clear hooks keep each item's m_list pointing at this
 * list while the item is a member, and set it to null once the item leaves. Each change is
 * reported as a ListChanged event unless a BeginInit/EndInit batch is open; closing the outermost
 * batch raises one Reset instead. The sort, search and index members throw NotSupportedException.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
    /// V_Service list with advanced functionality
    /// </summary>
    [Serializable]
	public class V_ServiceList_Adv : System.Collections.CollectionBase, IBindingList, System.ComponentModel.ISupportInitialize
    {

		/// <summary>
		/// Holds how many BeginInit calls are still open. While it is above 0, InvokeOnListChanged
		/// drops events. Example: BeginInit twice, add 3 items, then EndInit twice gives no
		/// ItemAdded events and one Reset when the count reaches 0.
		/// </summary>
		int m_initCounter;


		public V_ServiceList_Adv()
		{
		}


		public void Add(V_Service v_Service)
		{	
			List.Add(v_Service);
		}


		public V_Service this[int index]
		{
			get{ return (V_Service)List[index]; }
			set{ List[index] = value; }
		}


		protected override void OnValidate(Object value)
		{
			base.OnValidate(value);
			// CollectionBase calls this before each insert and set, so both Add and the indexer
			// setter are checked. The base call rejects null with ArgumentNullException before
			// this type test runs.
			if(!(value is V_Service))
				throw new ArgumentException("Only V_Service objects can be added to the collection!");
		}


		#region IBindingList Members

		public object AddNew()
		{
			// The new item goes through Add, so it is validated, linked through m_list and
			// announced like any other insert.
			V_Service v_Service = new V_Service();
			Add(v_Service);
			return v_Service;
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

		/// <summary>
		/// This matches SupportsSorting and SupportsSearching returning false, because every sort,
		/// search and index member throws.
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
			get{throw new NotSupportedException();}
		}

		public bool IsSorted
		{
			get{throw new NotSupportedException();}
		}

		public ListSortDirection SortDirection
		{
			get{throw new NotSupportedException();}
		}

		/// <summary>
		/// This field is not serialized, so a deserialized list starts with no subscribers, and
		/// OnListChanged checks it for null before raising.
		/// </summary>
		[NonSerialized] private ListChangedEventHandler m_listChangedHandler;
		/// <summary>
		/// Holds any number of handlers: add appends the given one, and remove detaches only
		/// the given one.
		/// </summary>
		public event ListChangedEventHandler ListChanged
		{
			add {m_listChangedHandler += value;}
			remove {m_listChangedHandler -= value;}
		}

		protected virtual void OnListChanged(ListChangedEventArgs e)
		{
			if (m_listChangedHandler != null)
			{
				m_listChangedHandler(this, e);
			}
		}

		protected override void OnRemoveComplete(int index, Object value)
		{
			// The cast holds because OnValidate admitted only V_Service values. Setting m_list to
			// null detaches the removed item from this list.
			V_Service v_Service = (V_Service)value;
			v_Service.m_list = null;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}


		protected override void OnInsertComplete(int index, Object value)
		{
			V_Service v_Service = (V_Service)value;
			v_Service.m_list  = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		protected override void OnClearComplete()
		{
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
		}

		/// <summary>
		/// This runs before CollectionBase empties its inner list, while the items can still be
		/// enumerated. Clear does not call OnRemoveComplete, so OnClearComplete then raises a
		/// single Reset instead of one ItemDeleted per item.
		/// </summary>
		protected override void OnClear()
		{
			foreach (V_Service v_Service in this)
			{
				v_Service.m_list = null;
			}

		}

		protected override void OnSetComplete(int index, Object oldValue, Object newValue)
		{

			// This is a reference comparison: putting the same object back in its slot leaves
			// m_list unchanged and raises no ItemChanged.
			if ( oldValue == newValue )
				return;

			V_Service v_ServiceOld = (V_Service)oldValue;
			V_Service v_ServiceNew = (V_Service)newValue;

			v_ServiceOld.m_list = null;
			v_ServiceNew.m_list  = this;
			
			InvokeOnListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, index )  );
		}


		// ISupportInitialize interface methods

		/// <summary>
		/// Gets a value indicating whether the list is initializing.
		/// </summary>
		public bool InBatchInitialization
		{
			get{return (m_initCounter > 0);}
		}

		/// <summary>
		/// Signals the list to begin initialization.
		/// </summary>
		public void BeginInit()
		{
			m_initCounter++;
		}

		/// <summary>
		/// Signals the list it has completed initialization.
		/// </summary>
		public void EndInit()
		{
			// An unmatched EndInit is ignored, so the counter never drops below 0.
			if (m_initCounter > 0)
			{
				m_initCounter--;
				// Only the outermost EndInit raises Reset, which covers every event that was
				// dropped during the batch.
				if (m_initCounter == 0)
					OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
			}
		}

		internal void InvokeOnListChanged(ListChangedEventArgs e)
		{
			// Every change hook goes through here, and during a batch its events are dropped
			// rather than queued.
			if (!this.InBatchInitialization)
				OnListChanged(e);
		}

		#endregion
	}
}

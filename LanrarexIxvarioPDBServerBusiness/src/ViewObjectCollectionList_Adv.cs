/*
 * A typed, data-bindable list of ViewObjectCollection objects built on CollectionBase. OnValidate
 * admits only ViewObjectCollection. The insert, remove, set and clear hooks keep each item's
 * m_list pointing at this list while it is a member and set it to null once it leaves. Changes are
 * raised as ListChanged events except inside a BeginInit/EndInit batch, which ends with one Reset.
 * The sort, search and index members throw NotSupportedException.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
    /// ViewObjectCollection list with advanced functionality
    /// </summary>
    [Serializable]
	public class ViewObjectCollectionList_Adv : System.Collections.CollectionBase, IBindingList, System.ComponentModel.ISupportInitialize
    {

		/// <summary>
		/// Holds how many BeginInit calls are still open, and events are dropped while it is above
		/// 0. Example: BeginInit, then a set at index 1, then EndInit gives no ItemChanged event,
		/// only one Reset.
		/// </summary>
		int m_initCounter;


		public ViewObjectCollectionList_Adv()
		{
		}


		public void Add(ViewObjectCollection viewObjectCollection)
		{	
			List.Add(viewObjectCollection);
		}


		public ViewObjectCollection this[int index]
		{
			get{ return (ViewObjectCollection)List[index]; }
			set{ List[index] = value; }
		}


		protected override void OnValidate(Object value)
		{
			base.OnValidate(value);
			// CollectionBase runs this before each insert and set, so Add and the indexer setter
			// share the check. Null is already rejected by the base call with
			// ArgumentNullException.
			if(!(value is ViewObjectCollection))
				throw new ArgumentException("Only ViewObjectCollection objects can be added to the collection!");
		}


		#region IBindingList Members

		public object AddNew()
		{
			// Adding through Add gives the new item validation, its m_list link and an ItemAdded
			// event unless a batch is open.
			ViewObjectCollection viewObjectCollection = new ViewObjectCollection();
			Add(viewObjectCollection);
			return viewObjectCollection;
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
		/// This field is not serialized, so a deserialized list has no subscribers, and
		/// OnListChanged checks it for null before raising.
		/// </summary>
		[NonSerialized] private ListChangedEventHandler m_listChangedHandler;

		public event ListChangedEventHandler ListChanged
		{
			// Every subscriber is kept: adding combines it with the current ones, and removing
			// detaches only the handler passed.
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
			// The cast holds because OnValidate admitted only ViewObjectCollection values. Setting
			// m_list to null detaches the removed item.
			ViewObjectCollection viewObjectCollection = (ViewObjectCollection)value;
			viewObjectCollection.m_list = null;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}


		protected override void OnInsertComplete(int index, Object value)
		{
			ViewObjectCollection viewObjectCollection = (ViewObjectCollection)value;
			// Points the inserted item's m_list at this list.
			viewObjectCollection.m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		protected override void OnClearComplete()
		{
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
		}

		/// <summary>
		/// This runs before the inner list is emptied, while the items can still be enumerated.
		/// Clear does not call OnRemoveComplete, so only OnClearComplete's Reset is raised.
		/// </summary>
		protected override void OnClear()
		{
			foreach (ViewObjectCollection viewObjectCollection in this)
			{
				viewObjectCollection.m_list = null;
			}
		}

		protected override void OnSetComplete(int index, Object oldValue, Object newValue)
		{

			// Reference equality: putting the same object back in its slot leaves the links as
			// they are and raises no event.
			if ( oldValue == newValue )
				return;

			ViewObjectCollection viewObjectCollectionOld = (ViewObjectCollection)oldValue;
			ViewObjectCollection viewObjectCollectionNew = (ViewObjectCollection)newValue;
			viewObjectCollectionOld.m_list = null;
			viewObjectCollectionNew.m_list  = this;
			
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
				// Only the outermost EndInit raises Reset, covering every event that was dropped
				// during the batch.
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

/*
 * Maintains an ordered list limited to ExpectedCriticalStockOfComp items and exposes it to data
 * binding as an IBindingList that allows adding, removing and editing but not sorting or
 * searching. Each CollectionBase mutation first passes OnValidate. A completion hook then updates
 * the item's m_list back-reference and announces the change through InvokeOnListChanged. The
 * BeginInit/EndInit counter mutes those announcements, and closing the outermost level raises one
 * Reset.
 */
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{


	// added BindingList capabilities
	[System.Serializable]
	public class ExpectedCriticalStockOfCompList_Adv : CollectionBase, IBindingList, ISupportInitialize
	{
		/// <summary>
		/// Counts open BeginInit calls; any value above zero mutes the collection hooks' events. It
		/// is saved along with the list when serialized.
		/// </summary>
		private int m_initCounter;

		/// <summary>
		/// Kept out of serialization, so a deserialized copy has no listeners until handlers are
		/// attached again.
		/// </summary>
		[System.NonSerialized()]
		private ListChangedEventHandler m_listChangedHandler;

		public ExpectedCriticalStockOfCompList_Adv()
		{
		}

		//--------------------------------------------------
		//---- handle ICollection
		//--------------------------------------------------
		//******* from CollectionBase

		public void Add(ExpectedCriticalStockOfComp expectedCriticalStockOfComp)
		{
			List.Add(expectedCriticalStockOfComp);
		}

		public ExpectedCriticalStockOfComp this[int index]
		{
			get { return (ExpectedCriticalStockOfComp) List[index]; }
			set { List[index] = value; }
		}

		protected override void OnValidate(object value)
		{
			// Call the base class OnValidate and throw an
			// exception if value is of the wrong type.
			base.OnValidate(value); // Throws exception if value is null.
			// CollectionBase calls this before insert, set and remove, so the check also guards
			// objects passed through the untyped IList members.
			if (! (value is ExpectedCriticalStockOfComp))
			{
				throw new System.ArgumentException("Only ExpectedCriticalStockOfComp objects can be added to the collection!");
			}
		}

		//--------------------------------------------------
		//---- handle IBindingList
		//--------------------------------------------------
		public object AddNew()
		{
			//	Implement IBindingList.AddNew.		
			ExpectedCriticalStockOfComp expectedCriticalStockOfComp = new ExpectedCriticalStockOfComp();

			// Raises ItemAdded unless initialization is in progress. The new item is returned so
			// the binding consumer can edit it in place.
			Add(expectedCriticalStockOfComp);

			return expectedCriticalStockOfComp;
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

		/// <summary>
		/// Because sorting and searching report false, binding consumers should not call the sort,
		/// find and index members below, each of which throws NotSupportedException.
		/// </summary>
		public bool SupportsSorting
		{
			get { return false;	}
		}

		public bool SupportsSearching
		{
			get { return false;	}
		}

		public bool SupportsChangeNotification
		{
			get { return true;	}
		}

		public void AddIndex(PropertyDescriptor property)
		{
			// Implement IBindingList.AddIndex, which is not
			// supported in this scenario.
			throw new System.NotSupportedException();
		}

		public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			// Implement IBindingList.ApplySort, which is not
			// supported in this scenario.
			throw new System.NotSupportedException();
		}

		public int Find(PropertyDescriptor property, object key)
		{
			// Implement IBindingList.Find, which is not
			// supported in this scenario.
			throw new System.NotSupportedException();
		}

		public void RemoveSort()	
		{
			//	Implement IBindingList. 
			throw new System.NotSupportedException();
		}

		public void RemoveIndex(PropertyDescriptor property)
		{
			throw new System.NotSupportedException();
		}

		public PropertyDescriptor SortProperty
		{ 
			get	{ throw new System.NotSupportedException(); }
		}

		public bool IsSorted
		{ 
			get	{ throw new System.NotSupportedException(); }
		}

		public ListSortDirection SortDirection
		{ 
			get	{ throw new System.NotSupportedException(); }
		}

		public event System.ComponentModel.ListChangedEventHandler ListChanged
		{
			// Every added handler is kept, and removing a handler detaches only that handler.
			add		{ m_listChangedHandler += value; }
			remove	{ m_listChangedHandler -= value; }
		}

		protected virtual void OnListChanged(
			ListChangedEventArgs e)
		{
			if (m_listChangedHandler != null)
			{
				m_listChangedHandler(this, e);
			}
		}

		//--------------------------------------------------
		//---- get ListChangedEvents from sub objects
		//--------------------------------------------------
		protected override void OnRemoveComplete(int index, object value)
		{
			((ExpectedCriticalStockOfComp)value).m_list = null;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((ExpectedCriticalStockOfComp)value).m_list = this;
			// The index is where the item landed. Add appends, so adding to a list of three items
			// reports index 3.
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		protected override void OnClearComplete()
		{
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
		}

		/// <summary>
		/// Runs before the items are removed, so every item still in the list has its
		/// back-reference cleared; this happens even while events are muted.
		/// </summary>
		protected override void OnClear()
		{
			foreach (ExpectedCriticalStockOfComp o in this)
			{
				o.m_list = null;
			}
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			// Same-instance check by reference: putting an item back into its own slot leaves
			// m_list as it is and sends no ItemChanged.
			if (oldValue == newValue)
				return;

			((ExpectedCriticalStockOfComp)oldValue).m_list = null;
			((ExpectedCriticalStockOfComp)newValue).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}

		//--------------------------------------------------
		//---- handle ISupportInitializie
		//--------------------------------------------------
		public bool InBatchInitialization
		{
			get {return m_initCounter > 0;}
		}

		public void BeginInit()
		{
			++m_initCounter;
		}

		public void EndInit()
		{
			// Guards against unbalanced calls, so the counter never drops below zero. Example:
			// after BeginInit twice the counter is 2; EndInit gives 1 with no event, and the next
			// EndInit gives 0 and raises Reset so bound views reload.
			if (m_initCounter > 0)
			{
				--m_initCounter;
				if (m_initCounter == 0)
				{
					OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
				}
			}
		}

		internal void InvokeOnListChanged(ListChangedEventArgs e)
		{
			if (!InBatchInitialization)
			{
				OnListChanged(e);
			}
		}
	}
}

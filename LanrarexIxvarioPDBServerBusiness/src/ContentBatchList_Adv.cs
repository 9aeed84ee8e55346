/*
 * Keeps an ordered collection that accepts only ContentBatch objects and exposes it to data
 * binding through IBindingList. Every change made through Add, the indexer, RemoveAt or Clear
 * passes through CollectionBase's hooks. OnValidate rejects null and other types, and the
 * completion hooks keep each item's m_list pointing at the list that holds it and then raise
 * ListChanged through InvokeOnListChanged. BeginInit and EndInit nest a counter: while it is above
 * zero those notifications are dropped, and the outermost EndInit raises a single Reset instead.
 */
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for ContentBatchList.
	/// </summary>

	// added BindingList capabilities
	[System.Serializable]
	public class ContentBatchList_Adv : CollectionBase, IBindingList, ISupportInitialize
	{
		/// <summary>
		/// Depth of nested BeginInit calls. It is serialized with the list, so a list saved between
		/// BeginInit and EndInit is restored still suppressing notifications.
		/// </summary>
		private int m_initCounter;

		/// <summary>
		/// Non-serialized, so subscribers are not written out with the list. A deserialized list
		/// starts with no handlers and raises nothing until someone subscribes again.
		/// </summary>
		[System.NonSerialized()]
		private ListChangedEventHandler m_listChangedHandler;

		public ContentBatchList_Adv()
		{
		}

		//--------------------------------------------------
		//---- handle ICollection
		//--------------------------------------------------
		//******* from CollectionBase

		public void Add(ContentBatch contentBatch)
		{
			// Goes through List, not InnerList, so OnValidate and OnInsertComplete run. A null
			// argument throws before anything is stored.
			List.Add(contentBatch);
		}

		/// <summary>
		/// Both accessors use List, so an index outside 0 to Count-1 throws
		/// ArgumentOutOfRangeException. A set is validated first and then handled by OnSetComplete.
		/// </summary>
		public ContentBatch this[int index]
		{
			get { return (ContentBatch) List[index]; }
			set { List[index] = value; }
		}

		protected override void OnValidate(object value)
		{
			// Call the base class OnValidate and throw an
			// exception if value is of the wrong type.
			base.OnValidate(value); // Throws exception if value is null.
			if (! (value is ContentBatch))
			{
				throw new System.ArgumentException("Only ContentBatch objects can be added to the collection!");
			}
		}

		//--------------------------------------------------
		//---- handle IBindingList
		//--------------------------------------------------
		public object AddNew()
		{
			//	Implement IBindingList.AddNew.		
			ContentBatch contentBatch = new ContentBatch();

			Add(contentBatch);

			return contentBatch;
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
			// Handlers are combined. Adding one keeps the previous handlers, and removing one
			// removes only that handler.
			add		{ m_listChangedHandler += value; }
			remove	{ m_listChangedHandler -= value; }
		}

		/// <summary>
		/// Invokes the handlers synchronously with this list as sender, and does nothing when none
		/// is attached. It does not look at the initialization counter; that check lives in
		/// InvokeOnListChanged.
		/// </summary>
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
			((ContentBatch)value).m_list = null;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((ContentBatch)value).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		protected override void OnClearComplete()
		{
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
		}

		/// <summary>
		/// Called before the items are removed, while enumeration still sees them, so each item's
		/// back-reference is cleared even when notifications are suppressed.
		/// </summary>
		protected override void OnClear()
		{
			foreach (ContentBatch o in this)
			{
				o.m_list = null;
			}
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			// Reference comparison: storing the same instance again at its index changes no
			// back-reference and raises no ItemChanged.
			if (oldValue == newValue)
				return;

			((ContentBatch)oldValue).m_list = null;
			((ContentBatch)newValue).m_list = this;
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
			// An EndInit without a matching BeginInit is ignored, so the counter stays at zero or
			// above. Example: two BeginInit calls give 2; the first EndInit leaves 1 and stays
			// silent, and the second reaches 0 and raises one Reset.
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

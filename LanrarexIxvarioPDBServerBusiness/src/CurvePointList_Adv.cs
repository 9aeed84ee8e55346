/*
 * Keeps CurvePoint items in a list that controls can bind to, built on CollectionBase, so Add,
 * AddNew and indexer writes all pass through OnValidate and the completion hooks. Those hooks
 * point each item's m_list back at this list while it belongs here and clear it when it leaves.
 * Each change is turned into a ListChanged event through InvokeOnListChanged, which holds events
 * back while a BeginInit/EndInit batch is open. Closing the outermost batch raises a single Reset
 * instead. IBindingList sorting and searching throw, and sort() orders items with
 * CurvePointIComparer instead.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// This class is an Auto generated Collection class for the CurvePoint Business Entity.
	/// It provides notifications as items get added, removed, or changed. 
	/// </summary>

	[Serializable]
	public class CurvePointList_Adv : CollectionBase, IBindingList, ISupportInitialize
	{
		#region Private Variables
			/// <summary>
			/// Not serialized, so a deserialized list starts with no subscribers even though
			/// m_initCounter is restored.
			/// </summary>
			[NonSerialized] ListChangedEventHandler m_listChangedHandler;
			/// <summary>
			/// Depth of nested BeginInit calls; events are held back while it is above zero.
			/// </summary>
			private int m_initCounter;
		#endregion

		#region Constructors

		public CurvePointList_Adv()
		{
			// No-op
		}

		#endregion 
	
		#region Standard Collection Methods

		public void Add (CurvePoint curvePoint)
		{
			this.List.Add(curvePoint);
		}	
	
		public CurvePoint this[int index] 
		{
			get 
			{ 
				return (CurvePoint) List[index]; 
			} 
			set 
			{ 
				List[index] = value; 
			} 
		}

		protected override void OnValidate(Object value)
		{
			base.OnValidate (value);
			// base.OnValidate already throws ArgumentNullException for null, so the casts in the
			// hooks below never receive null.
			if (! (value is CurvePoint) )
			{
				throw new ArgumentException("Only CurvePoint objects can be added to the collection!");
			}
		}


		#endregion

		#region IBindingList Members

		public object AddNew()
		{
			CurvePoint newCurvePoint = new CurvePoint();
			// Goes through Add, so validation, the m_list link and the ItemAdded event happen
			// exactly as for any other insert.
			this.Add(newCurvePoint);
			return newCurvePoint;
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
		/// Handlers are combined: add appends the given handler and remove takes out only that handler.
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
			((CurvePoint) value).m_list = null;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted,index));
		}

		protected override void OnInsertComplete(Int32 index, Object value)
		{
			((CurvePoint) value).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded,index));
		}

		protected override void OnClearComplete()
		{
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset,-1,-1));
		}
	
		/// <summary>
		/// CollectionBase.Clear does not call OnRemoveComplete per item, so the back-references are
		/// cleared here before the items are dropped.
		/// </summary>
		protected override void OnClear()
		{
			foreach (CurvePoint item in InnerList)
			{
				item.m_list = null;
			}
		}

		protected override void OnSetComplete(Int32 index, Object oldValue, Object newValue)
		{
			// Reference comparison: writing the same instance back to its slot changes nothing and
			// raises no event.
			if (oldValue == newValue)
				return;

			((CurvePoint) oldValue).m_list = null;
			((CurvePoint) newValue).m_list = this;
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
			// Extra EndInit calls at zero are ignored. Example: BeginInit twice, add three items
			// (no events), the first EndInit leaves 1, and the second reaches 0 and raises one
			// Reset.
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
			if (!InBatchInitialization)
				OnListChanged(e);
		}

      
        public void sort()
        {
            try
            {
                // Sorts InnerList directly, so no hooks run and no ListChanged event is raised; an
                // exception from the comparer is printed to the console and not rethrown.
                InnerList.Sort(new CurvePointIComparer());
            }
            catch(Exception e)
            {
                Console.WriteLine(e.ToString()); 
            }
        }
	}
}

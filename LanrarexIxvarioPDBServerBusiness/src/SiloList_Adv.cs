/*
 * Holds Silo objects in a list built on CollectionBase and exposed through IBindingList. Inserts,
 * removals, replacements and clears run through its hooks, which keep each Silo's m_list set to
 * the owning list and turn the change into a ListChanged event. While BeginInit calls are
 * outstanding, InvokeOnListChanged drops those events, and EndInit at depth zero raises a single
 * Reset. Sorting and searching members throw NotSupportedException, and the Supports properties
 * report false for both.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// This class is an Auto generated Collection class for the Silo Business Entity.
	/// It provides notifications as items get added, removed, or changed. 
	/// </summary>

	[Serializable]
	public class SiloList_Adv : CollectionBase, IBindingList, ISupportInitialize
	{
		#region Private Variables
			/// <summary>
			/// Delegate chain behind the ListChanged event; NonSerialized, so it is null again
			/// after deserialization.
			/// </summary>
			[NonSerialized] ListChangedEventHandler m_listChangedHandler;
			/// <summary>
			/// Open-batch depth incremented by BeginInit and decremented by EndInit, never below
			/// zero.
			/// </summary>
			private int m_initCounter;
		#endregion

		#region Constructors

		public SiloList_Adv()
		{
			// No-op
		}

		#endregion 
	
		#region Standard Collection Methods

		public void Add (Silo silo)
		{
			this.List.Add(silo);
		}	
	
		public Silo this[int index] 
		{
			get 
			{ 
				return (Silo) List[index]; 
			} 
			set 
			{ 
				// Writing through List means a bad index throws ArgumentOutOfRangeException before
				// OnValidate, and a valid write runs OnSetComplete.
				List[index] = value; 
			} 
		}

		protected override void OnValidate(Object value)
		{
			base.OnValidate (value);
			// Anything that is not a Silo, such as another entity type, is refused with
			// ArgumentException before it reaches the list.
			if (! (value is Silo) )
			{
				throw new ArgumentException("Only Silo objects can be added to the collection!");
			}
		}

		#endregion

		#region IBindingList Members

		public object AddNew()
		{
			Silo newSilo = new Silo();
			// Uses Add rather than InnerList so the new Silo is linked to this list and an
			// ItemAdded event is raised outside a batch.
			this.Add(newSilo);
			return newSilo;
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
		/// Multi-listener event: each subscriber is added and removal drops only that subscriber.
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
			((Silo) value).m_list = null;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted,index));
		}

		protected override void OnInsertComplete(Int32 index, Object value)
		{
			((Silo) value).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded,index));
		}

		protected override void OnClearComplete()
		{
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset,-1,-1));
		}
	
		/// <summary>
		/// Called before the items are removed; Clear raises no per-item remove hook, so the links
		/// are dropped here.
		/// </summary>
		protected override void OnClear()
		{
			foreach (Silo item in InnerList)
			{
				item.m_list = null;
			}
		}

		protected override void OnSetComplete(Int32 index, Object oldValue, Object newValue)
		{
			// Object reference equality, so assigning the Silo already at that index is a no-op.
			if (oldValue == newValue)
				return;

			((Silo) oldValue).m_list = null;
			((Silo) newValue).m_list = this;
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
			// Guards against unmatched EndInit calls. Example: BeginInit, BeginInit, EndInit gives
			// depth 1 with no event, and the next EndInit gives 0 and one Reset.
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
			// Gate for every hook-raised event; OnListChanged itself does not check the batch
			// depth.
			if (!InBatchInitialization)
				OnListChanged(e);
		}

	}

}

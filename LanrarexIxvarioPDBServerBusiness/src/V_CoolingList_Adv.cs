/*
 * Keeps an ordered collection of V_Cooling items that a data-binding control can edit and watch
 * through IBindingList. CollectionBase hooks reject any other type, keep each item's m_list
 * pointing at this list while it belongs here, and raise ListChanged for add, remove, replace and
 * clear. BeginInit and EndInit nest a counter that holds those events back and sends one Reset at
 * the end. Sorting, indexing and searching are not supported and throw NotSupportedException.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable()] 
	public class V_CoolingList_Adv : System.Collections.CollectionBase, IBindingList, IList, ICollection, IEnumerable, ISupportInitialize
	{
		/// <summary>
		/// Counts nested BeginInit calls; while it is above zero, item events are dropped instead
		/// of queued.
		/// </summary>
		private int m_initCounter = 0;
		/// <summary>
		/// Subscribers are not serialized, so a deserialized list starts with no handlers, while
		/// the init counter is serialized.
		/// </summary>
		[NonSerialized()] private ListChangedEventHandler m_listChangedHandler;

		public V_CoolingList_Adv() { }

		public void Add(V_Cooling v_Cooling) {List.Add(v_Cooling);}

		public V_Cooling this[int index]
		{
			get { return (V_Cooling) List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// The base check throws ArgumentNullException for null, so this test only has to reject
		/// non-V_Cooling objects.
		/// </summary>
		protected override void OnValidate(object value)
		{
			base.OnValidate (value);
			if (!(value is V_Cooling))
				throw new ArgumentException("Only V_Cooling objects can be added to the collection!");
		}

		/// <summary>
		/// The new item is added at once, so ItemAdded is raised before the caller gets it back.
		/// </summary>
		public object AddNew()
		{
			V_Cooling v_Cooling = new V_Cooling();
			this.Add(v_Cooling);
			return v_Cooling;
		}

		public bool AllowNew {get{return true;}}
		public bool AllowRemove {get{return true;}}
		public bool AllowEdit {get{return true;}}
		public bool SupportsSorting {get{return false;}}
		public bool SupportsSearching {get{return false;}}
		public bool SupportsChangeNotification {get{return true;}}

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
			get { throw new NotSupportedException(); }
		}

		public bool IsSorted
		{
			get { throw new NotSupportedException(); }
		}

		public ListSortDirection SortDirection
		{
			get { throw new NotSupportedException(); }
		}

		public event ListChangedEventHandler ListChanged
		{
			// Handlers are combined, so each subscriber is kept until it removes itself.
			add { m_listChangedHandler += value; }
			remove { m_listChangedHandler -= value; }
		}

		protected virtual void OnListChanged(ListChangedEventArgs e)
		{
			if (this.m_listChangedHandler != null) m_listChangedHandler(this, e); 
		}

		/// <summary>
		/// Clears the back-reference on the removed item before telling listeners which index was
		/// deleted.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			((V_Cooling) value).m_list = null;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		/// <summary>
		/// Points the item back at this list before ItemAdded is raised, so handlers see it already
		/// attached.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			((V_Cooling) value).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		protected override void OnClearComplete()
		{
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
		}

		/// <summary>
		/// Runs before the items are removed, because afterwards there is nothing left to detach;
		/// OnClearComplete then raises one Reset.
		/// </summary>
		protected override void OnClear()
		{
			foreach (V_Cooling v_Cooling in this) v_Cooling.m_list = null;
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			// Replacing an item with the same reference changes nothing, so no back-reference is
			// reset and no event is raised.
			if (oldValue == newValue) return;
			((V_Cooling) oldValue).m_list = null;
			((V_Cooling) newValue).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}

		// ISupportInitialize

		public bool InBatchInitialization {get{return m_initCounter > 0;}}

		public void BeginInit() {m_initCounter++;}
		/// <summary>
		/// A surplus EndInit at zero is ignored. When the last nested EndInit brings the counter to
		/// 0, one Reset is sent straight to OnListChanged, because item events during the batch
		/// were dropped.
		/// </summary>
		public void EndInit() 
		{
			if (m_initCounter > 0)
			{
				m_initCounter--;
				if (m_initCounter == 0) OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
			}
		}

		/// <summary>
		/// All collection hooks send their events through here, so every item event raised during a
		/// batch is dropped.
		/// </summary>
		internal void InvokeOnListChanged(ListChangedEventArgs e) {if (!InBatchInitialization) OnListChanged(e);}
	}
}

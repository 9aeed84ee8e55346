/*
 * Keeps an ordered collection of Reference objects that a data-bound view can watch.
 * CollectionBase hooks link each inserted Reference back to this list and unlink removed or
 * replaced ones, and each such change raises ListChanged. The Reference setters use the same link
 * to report edits. Between BeginInit and the matching EndInit these events are held back, and one
 * Reset is raised when the last EndInit runs.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for ReferenceList_Adv.
	/// </summary>
	[Serializable]
	public class ReferenceList_Adv : CollectionBase, IBindingList, ISupportInitialize
	{
		/// <summary>
		/// Nesting depth of BeginInit calls; events are suppressed while it is above zero.
		/// </summary>
		private int m_initCounter = 0;
		/// <summary>
		/// Not serialized, so subscribers are dropped when the list is deserialized.
		/// </summary>
		[NonSerialized] private ListChangedEventHandler m_listChangedHandler = null;
 
		public ReferenceList_Adv() : base()
		{
		}

		public void Add(Reference reference)
		{
			this.List.Add(reference);
		}

		public Reference this[int index]
		{
			get { return (Reference)this.List[index]; }
			set { this.List[index] = value; }
		}

		/// <summary>
		/// Runs before any insert or set, so a non-Reference is rejected before the list changes,
		/// and the hooks below can cast without checking.
		/// </summary>
		protected override void OnValidate(object value)
		{
			base.OnValidate (value);
			if(!(value is Reference))
				throw new ArgumentException("Only Reference objects can be added to the collection!");
		}

		#region IBindingList Members

		public object AddNew()
		{
			// The new Reference has default values and goes through Add, so it is linked and
			// reported as ItemAdded like any other insert.
			Reference reference = new Reference();
			this.Add(reference);
			return reference;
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
			get { return false; }
		}

		public bool SupportsSearching
		{
			get { return false; }
		}

		public bool SupportsChangeNotification
		{
			get { return true; }
		}

		/// <summary>
		/// Each member here that throws NotSupportedException goes with SupportsSorting and
		/// SupportsSearching returning false.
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
			get { throw new NotSupportedException(); } 
		}

		public bool IsSorted
		{ 
			get { throw new NotSupportedException(); } 
		}

		public ListSortDirection SortDirection
		{
			get{throw new NotSupportedException();}
		}

		/// <summary>
		/// Holds any number of subscribers: an add appends the handler, and a remove detaches
		/// only the handler that is passed.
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
			if( m_listChangedHandler != null )
				m_listChangedHandler(this, e);
		}

		#endregion

		#region Event Callbacks
		/// <summary>
		/// Unlinking stops the removed Reference from raising events into this list later.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			((Reference)value).m_list = null;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((Reference)value).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		protected override void OnClearComplete()
		{
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
		}

		/// <summary>
		/// Runs while the items can still be enumerated, so each Reference is unlinked first.
		/// OnClearComplete then raises one Reset instead of one delete per item.
		/// </summary>
		protected override void OnClear()
		{
			foreach(Reference reference in this)
				reference.m_list = null;
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			// Compares by reference: storing the same object again sends nothing. A different
			// object takes over the link and is reported as ItemChanged.
			if (oldValue == newValue)
				return;
			((Reference)oldValue).m_list = null;
			((Reference)newValue).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}

		#endregion

		#region ISupportInitialize Members

		public bool InBatchInitialization
		{
			get {return (m_initCounter > 0);}
		}

		public void BeginInit()
		{
			++m_initCounter;
		}

		public void EndInit()
		{
			// An EndInit without a matching BeginInit is ignored, so the counter never goes
			// negative. Calling BeginInit twice and then EndInit once leaves 1 and raises nothing;
			// the second EndInit reaches 0 and raises Reset.
			if (m_initCounter > 0)
			{
				--m_initCounter;
				if(m_initCounter == 0)
					OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
			}
		}

		/// <summary>
		/// Both the collection hooks and Reference.InvokeListChanged send notifications through
		/// here, which is where batch suppression is applied.
		/// </summary>
		internal void InvokeOnListChanged(ListChangedEventArgs e) 
		{ 
			if (!InBatchInitialization) 
				OnListChanged(e); 
		}
		#endregion
	}
}

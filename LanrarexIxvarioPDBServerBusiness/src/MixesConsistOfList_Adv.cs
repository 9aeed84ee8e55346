using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	#region MixesConsistOfList_Adv
	/// <summary>
	/// Avanced self reflecting and sortable list of MixesConsistOf biz objects
	/// </summary>
	[Serializable()]
	public class MixesConsistOfList_Adv : CollectionBase, IBindingList, ISupportInitialize
	{
		#region Constructor
		/// <summary>
		/// Instantiates an empty list
		/// </summary>
		public MixesConsistOfList_Adv() { }
		#endregion

		#region Custom Methods
		/// <summary>
		/// Add a biz object to the list
		/// </summary>
		/// <param name="mixesConsistOf">The biz object to add</param>
		public void Add( MixesConsistOf mixesConsistOf ) {
			// Goes through CollectionBase.List, so OnValidate, OnInsertComplete and the
			// ListChanged notification all run for this add.
			List.Add( mixesConsistOf );
		}

		/// <summary>
		/// Retrieves / Sets a MixesConsistOf object at a given index value
		/// </summary>
		public MixesConsistOf this[int index] {
			get { return (MixesConsistOf)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Validates that objects being added to the list are valid.
		/// </summary>
		/// <param name="value">The new value to be added</param>
		protected override void OnValidate(Object value) {
			base.OnValidate( value );

			// CollectionBase already rejects null in base.OnValidate, so only a wrong type reaches
			// this check.
			if( !(value is MixesConsistOf) ) {
				throw new ArgumentException( "Only MixesConsistOf objects can be added to the collection!" );
			}
		}

		#endregion

		#region IBindingList Members
		/// <summary>
		/// The new item is added at once, so it gets its back-reference and an ItemAdded notice
		/// before being returned.
		/// </summary>
		public object AddNew() {
			MixesConsistOf o = new MixesConsistOf();
			Add(o);
			return o;
		}

		public bool AllowNew {
			get { return true; }
		}

		public bool AllowRemove {
			get { return true; }
		}

		public bool AllowEdit {
			get { return true; }
		}

		/// <summary>
		/// Stays false although sort() exists, since sort() is not reached through IBindingList.
		/// </summary>
		public bool SupportsSorting {
			get { return false; }
		}

		public bool SupportsSearching {
			get { return false; }
		}

		public bool SupportsChangeNotification {
			get { return true; }
		}

		public void AddIndex(PropertyDescriptor property) {
			throw new NotSupportedException();
		}

		public void ApplySort(PropertyDescriptor property, ListSortDirection direction) {
			throw new NotSupportedException();
		}

		public int Find(PropertyDescriptor property, object key) {
			throw new NotSupportedException();
		}

		public void RemoveSort() {
			throw new NotSupportedException();
		}

		public void RemoveIndex(PropertyDescriptor property) {
			throw new NotSupportedException();
		}

		public PropertyDescriptor SortProperty {
			get { throw new NotSupportedException(); }
		}

		public bool IsSorted {
			get { throw new NotSupportedException(); }
		}

		public ListSortDirection SortDirection {
			get { throw new NotSupportedException(); }
		}

		[NonSerialized]
		private ListChangedEventHandler m_listChangedHandler;
		public event ListChangedEventHandler ListChanged {
			add { 
				// Each subscriber is kept alongside the earlier ones.
				m_listChangedHandler += value;
			}
			remove { 
				// Only the delegate passed is removed; other subscribers stay.
				m_listChangedHandler -= value;
			}
		}

		protected virtual void OnListChanged(ListChangedEventArgs e) {
			if (m_listChangedHandler != null)
				m_listChangedHandler(this,e);
		}        
        
		protected override void OnRemoveComplete( int index, object value ) {
			( ( MixesConsistOf )value ).m_list = null;
			// The back-reference is cleared before the notice, so a listener already sees the item
			// as detached.
			InvokeOnListChanged( new ListChangedEventArgs( ListChangedType.ItemDeleted, index ) );
		}

		protected override void OnInsertComplete( int index, object value ) {
			( ( MixesConsistOf )value ).m_list = this;
			InvokeOnListChanged( new ListChangedEventArgs( ListChangedType.ItemAdded, index ) );
		}

		protected override void OnClearComplete() {
			InvokeOnListChanged( new ListChangedEventArgs(ListChangedType.Reset , -1 , -1) );
		}

		/// <summary>
		/// Runs before the items are gone; after Clear there is nothing left to detach.
		/// </summary>
		protected override void OnClear() {
			foreach( MixesConsistOf mixesConsistOf in this ) {
				mixesConsistOf.m_list = null;
			}
		}

		protected override void OnSetComplete( int index, object oldValue, object newValue ) {

			// Putting the same instance back at its index changes neither back-reference nor
			// listeners.
			if( oldValue == newValue ) {
				return;
			}

			( ( MixesConsistOf )oldValue ).m_list = null;
			( ( MixesConsistOf )newValue ).m_list = this;
			InvokeOnListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, index ) );
		}

		#endregion

		#region ISupportInitialize Members
		/// <summary>
		/// Nesting depth of BeginInit calls; the list counts as initializing while this is above
		/// zero.
		/// </summary>
		private int m_initCounter;

		/// <summary>
		/// Is set to true when Items of the list are initializing
		/// </summary>
		public bool InBatchInitialization { get { return m_initCounter > 0; } }
		
		/// <summary>
		/// Call this method at the beginning of batch initialization 
		/// </summary>
		public void BeginInit() {
			++m_initCounter;
		}
		
		/// <summary>
		/// Call this method at the end of batch initialization 
		/// </summary>
		public void EndInit() {
			// An unmatched EndInit is ignored, so the counter never goes negative.
			if (m_initCounter > 0) {
				--m_initCounter;
				// Only the outermost EndInit raises one Reset, standing in for every change held
				// back during the batch.
				if (m_initCounter == 0) 
					OnListChanged(new ListChangedEventArgs(ListChangedType.Reset,-1,-1));
			}
		}

		/// <summary>
		/// All change notices go through here so they are held back while a batch is open.
		/// </summary>
		internal void InvokeOnListChanged(ListChangedEventArgs e) {
			if(!InBatchInitialization)
				OnListChanged(e);
		}

		#endregion

		/// <summary>
		/// Orders the items in place with MixesConsistIComparer.
		/// </summary>
		public void sort()
		{
            
            try
            {
				// Sorts InnerList directly, so no OnSet hooks and no ListChanged notice run; bound
				// views are not told of the new order.
				InnerList.Sort( new MixesConsistIComparer() );
			}
			catch( System.Exception e )
			{
				// A comparer failure is only written to the console, and the list may then be in a
				// partly sorted order.
				Console.WriteLine( e.ToString() );
			}

		}
        
	}
	#endregion MixesConsistOfList_Adv
}

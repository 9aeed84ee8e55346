/*
 * Typed, bindable list of V_TemperatureCurve items built on CollectionBase. It raises IBindingList
 * ListChanged events when items are added, removed, replaced or cleared. The CollectionBase hooks
 * set each member's m_list back-link to this list while it belongs here, and reset it to null once
 * it leaves. Every notification goes through InvokeOnListChanged, which drops events while a
 * BeginInit/EndInit batch is open. The outermost EndInit then sends a single Reset. Sorting,
 * searching and indexing are not supported.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for V_TemperatureCurveList.
	/// </summary>
	[Serializable()]
	public class V_TemperatureCurveList_Adv : CollectionBase, IBindingList, ISupportInitialize
	{
		/// <summary>
		/// Counts how deeply BeginInit calls are nested; events are suppressed while it is above
		/// zero.
		/// </summary>
		private int m_initCounter = 0;
		/// <summary>
		/// Handlers are combined. Adding keeps the earlier ones, and removing takes out only the
		/// handler passed.
		/// </summary>
		[NonSerialized()]
		private ListChangedEventHandler m_listChangedHandler = null;

		public V_TemperatureCurveList_Adv()
		{
		}

		public void Add(V_TemperatureCurve v_TemperatureCurve)
		{
			List.Add (v_TemperatureCurve);
		}


		public V_TemperatureCurve this[int index]
		{
			get { return (V_TemperatureCurve)List[index]; }
			set	{ List[index] = value; }
		}
    

		/// <summary>
		/// CollectionBase calls this before both insert and set, so Add and the indexer setter both
		/// reject foreign types. A null value is rejected by the base call before the type check
		/// runs.
		/// </summary>
		protected override void OnValidate(object value)
		{
			base.OnValidate (value);

			if (! (value is V_TemperatureCurve))
				throw new ArgumentException("Only V_TemperatureCurve objects can be added to the collection!");
		} 



		#region IBindingList Members

		/// <summary>
		/// Goes through Add, so the insert hooks set the new curve's back-link and raise ItemAdded
		/// before the curve is returned.
		/// </summary>
		public object AddNew()
		{
			V_TemperatureCurve newObj = new V_TemperatureCurve();
			this.Add(newObj);
			return newObj;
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


		// Non-implemented members
		public void AddIndex(PropertyDescriptor property)
		{
			// These throw NotSupportedException; SupportsSorting and SupportsSearching report
			// false, which tells binding consumers not to use them.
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
		#endregion

		#region ListChanged events implementation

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
			// If no handler is attached, the event is simply not raised.
			if (m_listChangedHandler != null) 
				m_listChangedHandler(this, e);
		}
               
		/// <summary>
		/// Unlinks the removed item before announcing ItemDeleted at the position it used to hold.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			((V_TemperatureCurve) value).m_list = null;
			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));        
		}

		/// <summary>
		/// Links the item to this list so its own changes can be reported here, then announces
		/// ItemAdded.
		/// </summary>
		protected override void OnInsertComplete(int index, object value) 
		{
			((V_TemperatureCurve) value).m_list = this;
			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));

		}

		/// <summary>
		/// Sends one Reset with both indexes at -1, since OnClear has already unlinked every item
		/// and no single position applies.
		/// </summary>
		protected override void OnClearComplete() 
		{
			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
		}

		protected override void OnClear() 
		{
			// On bulk list clearance, the OnRemoveComplete events are NOT called.
			// Therefore, set the list aggregation link to null for all
			// once and for all here. This is much more efficient.
			foreach (V_TemperatureCurve item in this)
				item.m_list = null;
		}


		protected override void OnSetComplete(int index, object oldValue, object newValue) 
		{
			// Putting the same instance back into its own slot is a no-op: no link changes and no
			// ItemChanged.
			if (oldValue == newValue)
				return;

			((V_TemperatureCurve) oldValue).m_list = null;
			((V_TemperatureCurve) newValue).m_list = this;
			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));        
		}

		# endregion

		#region ISupportInitialization

		public bool InBatchInitialization
		{
			get { return m_initCounter > 0; }
		}

		public void BeginInit()
		{
			m_initCounter++;
		}

		public void EndInit()
		{
			// An EndInit with no open batch is ignored. With two BeginInit calls, the first
			// EndInit only brings the counter down to 1, and the second brings it to 0 and sends
			// Reset. Reset goes straight to OnListChanged.
			if (m_initCounter > 0) 
			{
				m_initCounter--;
				if (m_initCounter == 0) 
				{
					OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
				}
			}
		}


		/// <summary>
		/// Internal so other classes in this assembly can route notifications through it; events
		/// raised during a batch are discarded, not queued.
		/// </summary>
		internal void InvokeOnListChanged(ListChangedEventArgs e) 
		{
			if (! InBatchInitialization) 
				OnListChanged(e);
		}

		#endregion
	}
}

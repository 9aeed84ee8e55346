/*
 * A typed, data-bindable list of V_ViewControlMode objects built on CollectionBase, which also
 * holds a ShowLevels flag array. OnValidate admits only V_ViewControlMode. The insert, remove, set
 * and clear hooks set each item's m_list to this list while the item is a member, and to null
 * after it leaves. Changes are raised as ListChanged events except inside a BeginInit/EndInit
 * batch, which ends with one Reset. The sort, search and index members throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
    /// V_ViewControlMode list with advanced functionality
    /// </summary>
    [Serializable]
	public class V_ViewControlModeList_Adv : System.Collections.CollectionBase, IBindingList, System.ComponentModel.ISupportInitialize
    {

		/// <summary>
		/// Holds how many BeginInit calls are still open. Events are dropped while it is above 0.
		/// Example: one BeginInit, 2 removals and one EndInit give no ItemDeleted events, only one
		/// Reset.
		/// </summary>
		int m_initCounter;

		/// <summary>
		/// A flag array kept beside the items. No member of this list reads or changes it, and it
		/// is null until assigned.
		/// </summary>
		bool[] showLevels = null;
		public bool[] ShowLevels
		{
			get { return showLevels; }
			set { showLevels = value; }
		}

		public V_ViewControlModeList_Adv()
		{
		}


		public void Add (V_ViewControlMode v_ViewControlMode)
		{	
			List.Add(v_ViewControlMode);
		}


		public V_ViewControlMode this[int index]
		{
			get{ return (V_ViewControlMode)List[index]; }
			set{ List[index] = value; }
		}


		protected override void OnValidate(Object value)
		{
			base.OnValidate(value);
			// Reached before each insert and set through Add or the indexer. A null value has
			// already been rejected by the base call with ArgumentNullException.
			if(!(value is V_ViewControlMode))
				throw new ArgumentException("Only V_ViewControlMode objects can be added to the collection!");
		}


		#region IBindingList Members

		public object AddNew()
		{
			// The new item is added through Add, so it is validated, gets its m_list link and
			// raises ItemAdded unless a batch is open.
			V_ViewControlMode v_ViewControlMode = new V_ViewControlMode();
			Add(v_ViewControlMode);
			return v_ViewControlMode;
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
		/// This matches SupportsSorting and SupportsSearching being false, because every sort,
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
		/// This field is not serialized, so subscribers are not carried across serialization, and
		/// OnListChanged checks it for null before raising.
		/// </summary>
		[NonSerialized] private ListChangedEventHandler m_listChangedHandler;

		public event ListChangedEventHandler ListChanged
		{
			// Handlers are combined: adding keeps the earlier ones, and removing detaches only the
			// handler passed.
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
			// The cast holds because only V_ViewControlMode values pass OnValidate. Setting m_list
			// to null detaches the removed item.
			V_ViewControlMode v_ViewControlMode = (V_ViewControlMode)value;
			v_ViewControlMode.m_list = null;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}


		protected override void OnInsertComplete(int index, Object value)
		{
			V_ViewControlMode v_ViewControlMode = (V_ViewControlMode)value;
			// Links the inserted item back to this list through m_list.
			v_ViewControlMode.m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		protected override void OnClearComplete()
		{
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
		}

		/// <summary>
		/// This runs before the inner list is emptied, while the items can still be enumerated.
		/// Clear does not call OnRemoveComplete, so only the Reset from OnClearComplete follows.
		/// </summary>
		protected override void OnClear()
		{
			foreach (V_ViewControlMode v_ViewControlMode in this)
			{
				v_ViewControlMode.m_list = null;
			}

		}

		protected override void OnSetComplete(int index, Object oldValue, Object newValue)
		{

			// Reference equality: putting the same object back in its slot changes nothing and
			// raises no event.
			if ( oldValue == newValue )
				return;

			V_ViewControlMode v_ViewControlModeOld = (V_ViewControlMode)oldValue;
			V_ViewControlMode v_ViewControlModeNew = (V_ViewControlMode)newValue;

			v_ViewControlModeOld.m_list = null;
			v_ViewControlModeNew.m_list  = this;
			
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

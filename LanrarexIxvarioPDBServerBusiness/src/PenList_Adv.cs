/*
 * A typed list of Pen built on CollectionBase. The CollectionBase hooks keep each Pen's m_list
 * pointing at the list that holds it, and turn each insert, remove, set and clear into one
 * ListChanged event for the handlers added through the ListChanged accessor.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// List of Pen objects handed to the GUI client. Each item's m_list points to the list while
	/// the item is in it, so the item's setters raise ItemChanged through InvokeOnListChanged.
	/// </summary>
	[Serializable()]
	public class PenList_Adv : CollectionBase
	{
		/// <summary>
		/// Not serialized, so a deserialized list has no subscribers until handlers are added
		/// again.
		/// </summary>
		[NonSerialized()]
		private ListChangedEventHandler m_listChangedHandler;

		public PenList_Adv()
		{
		}

		public void Add(Pen item)
		{
			List.Add(item);
		}

		public Pen this[int index]
		{
			get { return (Pen)List[index]; }
			set { List[index] = value; }
		}

		public event ListChangedEventHandler ListChanged
		{
			add { m_listChangedHandler += value; }
			remove { m_listChangedHandler -= value; }
		}

		protected override void OnValidate(object value)
		{
			base.OnValidate(value);
			// CollectionBase calls OnValidate before every insert and set, so a wrong type throws
			// before the list changes; the base call already rejects null.
			if (!(value is Pen))
				throw new ArgumentException("Only Pen objects can be added to the collection!");
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((Pen)value).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			((Pen)value).m_list = null;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			// Putting the same Pen back at its index raises nothing.
			if (oldValue == newValue) return;
			((Pen)oldValue).m_list = null;
			((Pen)newValue).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}

		protected override void OnClear()
		{
			// Runs before the items are dropped, so they can still be walked; OnClearComplete then
			// raises one Reset with index -1 rather than one ItemDeleted per item.
			foreach (Pen item in this) item.m_list = null;
		}

		protected override void OnClearComplete()
		{
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		internal void InvokeOnListChanged(ListChangedEventArgs e)
		{
			if (m_listChangedHandler != null) m_listChangedHandler(this, e);
		}
	}
}

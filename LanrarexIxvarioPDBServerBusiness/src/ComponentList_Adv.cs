/*
 * Typed, change-notifying list of Component objects. OnValidate rejects anything that is not a
 * Component. The insert, remove, set and clear hooks keep each item's m_list pointing at the list
 * that holds it and raise ListChanged with the matching ListChangedType.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// List of Component objects handed to the GUI client. Each item's m_list points to the list while
	/// the item is in it, so the item's setters raise ItemChanged through InvokeOnListChanged.
	/// </summary>
	[Serializable()]
	public class ComponentList_Adv : CollectionBase
	{
		/// <summary>
		/// Not serialized, so a deserialized list has no subscribers until handlers are added
		/// again.
		/// </summary>
		[NonSerialized()]
		private ListChangedEventHandler m_listChangedHandler;

		public ComponentList_Adv()
		{
		}

		public void Add(Component item)
		{
			List.Add(item);
		}

		public Component this[int index]
		{
			get { return (Component)List[index]; }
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
			// Runs for both Add and the indexer setter, so a wrong type throws before the list
			// changes.
			if (!(value is Component))
				throw new ArgumentException("Only Component objects can be added to the collection!");
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((Component)value).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			((Component)value).m_list = null;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			// Setting a slot to the item already in it changes nothing and raises no event.
			if (oldValue == newValue) return;
			((Component)oldValue).m_list = null;
			((Component)newValue).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}

		protected override void OnClear()
		{
			// Runs before the items are gone, while they can still be enumerated; the single Reset
			// event follows in OnClearComplete.
			foreach (Component item in this) item.m_list = null;
		}

		protected override void OnClearComplete()
		{
			// The index -1 marks a whole-list reset rather than one position.
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		internal void InvokeOnListChanged(ListChangedEventArgs e)
		{
			if (m_listChangedHandler != null) m_listChangedHandler(this, e);
		}
	}
}

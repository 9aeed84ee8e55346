/*
 * Keeps a typed list of IO rows and reports each insert, removal, replacement and clear to
 * ListChanged subscribers. Each row's m_list is set to this list on entry and to null on exit.
 * CollectionBase calls the On* hooks around each change of its inner list. The handler is not
 * serialized, so a deserialized list has no subscribers.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// List of ViewLogicPhysicIOs objects handed to the GUI client. Each item's m_list points to the list
	/// while the item is in it.
	/// </summary>
	[Serializable()]
	public class ViewLogicPhysicIOsList_Adv : CollectionBase
	{
		[NonSerialized()]
		private ListChangedEventHandler m_listChangedHandler;

		public ViewLogicPhysicIOsList_Adv()
		{
		}

		public void Add(ViewLogicPhysicIOs item)
		{
			List.Add(item);
		}

		public ViewLogicPhysicIOs this[int index]
		{
			get { return (ViewLogicPhysicIOs)List[index]; }
			set { List[index] = value; }
		}

		public event ListChangedEventHandler ListChanged
		{
			add { m_listChangedHandler += value; }
			remove { m_listChangedHandler -= value; }
		}

		protected override void OnValidate(object value)
		{
			// base.OnValidate already rejects null, so the type test only sees non-null values.
			base.OnValidate(value);
			if (!(value is ViewLogicPhysicIOs))
				throw new ArgumentException("Only ViewLogicPhysicIOs objects can be added to the collection!");
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((ViewLogicPhysicIOs)value).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			((ViewLogicPhysicIOs)value).m_list = null;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			// Putting the same row back at its own index raises no event and keeps its m_list.
			if (oldValue == newValue) return;
			((ViewLogicPhysicIOs)oldValue).m_list = null;
			((ViewLogicPhysicIOs)newValue).m_list = this;
			InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}

		protected override void OnClear()
		{
			// OnClear runs before the inner list empties, so the rows can still be enumerated to
			// unlink them. OnClearComplete then sends one Reset with index -1 rather than a
			// removal per row.
			foreach (ViewLogicPhysicIOs item in this) item.m_list = null;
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

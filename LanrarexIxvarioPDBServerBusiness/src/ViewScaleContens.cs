/*
 * Holds one scale's id, name, actual kilograms and calculated kilograms as a serializable entity.
 * While the item sits in a list, each property setter reports the change to that list as an
 * ItemChanged event at the item's current index. Serialization in both directions goes through
 * SerializationHelper.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable()]
	public class ViewScaleContens : ISerializable
	{
		private int id;

		
		private string name = "";
		
		private double actualKg;

		
		private double calculatedKg;


		public int Id
		{
			get {return id;}
			set 
			{
				id = value;
			
				// The index is looked up on every change, so it stays correct after the list is
				// reordered.
				if(m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public string Name
		{
			get {return name;}
			set 
			{
				// Single quotes are stripped before storing, so "a'b" becomes "ab"; a null value
				// throws here and nothing is stored.
				value = value.Replace("'", "");
				name = value;
			
				if(m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
		

		public double ActualKg
		{
			get {return actualKg;}
			set 
			{
				actualKg = value;
			
				if(m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}


		public double CalculatedKg
		{
			get {return calculatedKg;}
			set 
			{
				calculatedKg = value;
			
				if(m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Back-reference to the owning list; while it is null, setters raise no events.
		/// </summary>
		[NonSerialized]
		internal System.Collections.IList m_list;
		
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			// The cast requires the owning list to be a ViewScaleContensList_Adv.
			if (m_list != null)
			{
				((ViewScaleContensList_Adv) m_list).InvokeOnListChanged(e);
			}
		}

		public ViewScaleContens()
		{
		}

		public ViewScaleContens (SerializationInfo info, StreamingContext context) 
		{		
			SerializationHelper.deserializeObject(info , this); 
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{			
			SerializationHelper.serializeObject(info, this); 
		}			
	}
}

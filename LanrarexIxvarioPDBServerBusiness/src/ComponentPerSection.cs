/*
 * Holds one component amount per section, with properties that check their ranges on both set and
 * get and throw DataValidatingException when a value is out of range. Once m_list is assigned,
 * each checked setter raises ItemChanged at the item's IndexOf position through InvokeListChanged,
 * which forwards to the owning ComponentPerSectionList_Adv. The constructors and clone go through
 * the same setters, and serialization copies public properties by name through
 * SerializationHelper.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	#region ComponentPerSection
	
	/// <summary>
	/// Data container for ComponentPerSections items.
	/// </summary>
	[Serializable]
	public class ComponentPerSection : ISerializable
	{
		private int id;
		private double amount;
		private int fK_Component_ID;
		private int fK_Section_ID;
		/// <summary>
		/// Starts at tick zero, which is DateTime.MinValue at midnight; the tick-count constructor
		/// builds on this value.
		/// </summary>
		private DateTime datoTid = new DateTime();
		
		/// <summary>
		/// The owning list, or null when the item is in no list. It is not serialized, so
		/// deserialized and cloned items start detached. InvokeListChanged casts it to
		/// ComponentPerSectionList_Adv, so if any other IList is assigned here, the next checked
		/// property set throws InvalidCastException.
		/// </summary>
		[NonSerialized]
		public IList m_list;

		/// <summary>
		/// Contains information about the Component (name).
		/// </summary>
		private string componentName = "";

		#region Constructors
		/// <summary>
		/// Treats dbDatoTid as ticks counted from DateTime.MinValue: 864000000000 ticks, one day,
		/// gives 0001-01-02 00:00. A negative or overflowing count makes AddTicks throw
		/// ArgumentOutOfRangeException, and every other argument must pass its property's range
		/// check.
		/// </summary>
		public ComponentPerSection(int dbId, double dbAmount, int dbFK_Component_ID, int dbFK_Section_ID, long dbDatoTid) 
		{
			this.Id = dbId;
			this.Amount = dbAmount;
			this.FK_Component_ID = dbFK_Component_ID;
			this.FK_Section_ID = dbFK_Section_ID;
			// Resets the field to tick zero so that the next line's AddTicks counts from
			// DateTime.MinValue.
			this.DatoTid = new DateTime();
			this.DatoTid = this.datoTid.AddTicks(dbDatoTid);
		}

		/// <summary>
		/// Dec. 20 2004
		/// </summary>
		/// <param name="dbId"></param>
		/// <param name="dbAmount"></param>
		/// <param name="dbFK_Component_ID"></param>
		/// <param name="dbFK_Section_ID"></param>
		/// <param name="dbDatoTid"></param>
		public ComponentPerSection(int dbId, double dbAmount, int dbFK_Component_ID, int dbFK_Section_ID, DateTime dbDatoTid) 
		{
			this.Id = dbId;
			this.Amount = dbAmount;
			this.FK_Component_ID = dbFK_Component_ID;
			this.FK_Section_ID = dbFK_Section_ID;
			this.DatoTid = dbDatoTid;
		}

		/// <summary>
		/// serialization etc.
		/// </summary>
		public ComponentPerSection()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// The ID of this item <INT>
		/// </summary>
		public int Id
		{
			get {
				// The bounds are inclusive: 0 and 10000 pass, while -1 or 10001 throw, on read as
				// well as on write.
				if ( 0 > this.id || this.id > 10000 ) 
					throw new DataValidatingException("\nId property not between 0 and 10.000.", "ComponentPerSection_Id");
				return id; 
			}
			set  { 
				if ( 0 > value || value > 10000 ) 
					throw new DataValidatingException("\nId set value not between 0 and 10.000. Value was "+value+".", "ComponentPerSection_Id");
                            
				this.id = value;
				if ( m_list != null )
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this) ));			
			}
		}

		/// <summary>
		///  <DOUBLE> The actual amount of this component.
		/// </summary>
		public double Amount
		{
			get { 
				if ( 0 > this.amount || this.amount > 99999999.999 ) 
					throw new DataValidatingException("\nAmount property not between 0 and 99.999.999,999.", "ComponentPerSection_Amount");
				return amount; 
			}
			set 
			{ 
				// The range is inclusive: 99999999.999 is accepted, 100000000 throws, and any
				// negative amount throws.
				if ( 0 > value || value > 99999999.999 ) 
					throw new DataValidatingException("\nAmount set value not between 0 and 99.999.999,999. Value was "+value+".", "ComponentPerSection_Amount");

				this.amount = value;
				if ( m_list != null )
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this) ));			
			}
		}

		/// <summary>
		/// <INT> the ID of the Component.
		/// </summary>
		public int FK_Component_ID
		{
			get { 
				if ( 0 > this.fK_Component_ID || this.fK_Component_ID > 99 ) 
					throw new DataValidatingException("\nFK_Component_ID property not between 0 and 99.", "ComponentPerSection_FK_Component_ID");
				return fK_Component_ID; 
			}
			set { 
				// Both foreign keys accept only 0 through 99, inclusive.
				if ( 0 > value || value > 99 ) 
					throw new DataValidatingException("\nFK_Component_ID set value not between 0 and 99. Value was "+value+".", "ComponentPerSection_FK_Component_ID");
				
				this.fK_Component_ID = value;
				if ( m_list != null )
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this) ));			
			}
		}

		/// <summary>
		/// <STRING> Name of the component.
		/// </summary>
		public string ComponentName
		{
			// Unlike the checked properties, ComponentName has no range check and raises no
			// ListChanged event.
			get { return componentName; }
			set { componentName = value; }
		}

		/// <summary>
		/// <INT> The ID of the Section.
		/// </summary>
		public int FK_Section_ID
		{
			get { 
				if ( 0 > this.fK_Section_ID || this.fK_Section_ID > 99 ) 
					throw new DataValidatingException("\nFK_Section_ID property not between 0 and 99.", "ComponentPerSection_FK_Section_ID");
				return fK_Section_ID; 
			}
			set { 
				if ( 0 > value || value > 99 ) 
					throw new DataValidatingException("\nFK_Section_ID set value not between 0 and 99. Value was "+value+".", "ComponentPerSection_FK_Section_ID");
				
				this.fK_Section_ID = value;
				if ( m_list != null )
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this) ));			
			}
		}

		/// <summary>
		/// <DATETIME> When was this component changed.
		/// </summary>
		public DateTime DatoTid
		{
			get { 
				if ( 0 > this.datoTid.Hour || this.datoTid.Hour > 23 || 0 > this.datoTid.Minute || this.datoTid.Minute > 59 ) 
					throw new DataValidatingException("\nDatoTid property not a valid DateTime objekt.", "ComponentPerSection_DatoTid");
				return datoTid; 
			}
			set 
			{ 
				if ( 0 > value.Hour || value.Hour > 23 || 0 > value.Minute  || value.Minute > 59 ) 
					throw new DataValidatingException("\nDatoTid set value not a valid DateTime objekt.", "ComponentPerSection_DatoTid");
				this.datoTid = value; 
				if ( m_list != null )
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this) ));			
			}
		}

		/// <summary>
		///  <BOOL> If component is more than 0 this section is in use.
		/// </summary>
		public bool IsActive
		{
			get 
			{
				// Derived from Amount, so it throws if the stored amount is out of range; the
				// empty setter lets binding and SerializationHelper write this property with no
				// effect.
				return this.Amount > 0;
			}
			set {}
		}

		#endregion
		
		/// <summary>
		/// Create a copy of this component.
		/// </summary>
		/// <returns></returns>
		public ComponentPerSection clone() 
		{
			// Copies through the checked getters and setters, so an out-of-range field throws
			// here; the copy has no m_list and raises no events until a list assigns one.
			ComponentPerSection copy = new ComponentPerSection(Id, Amount, FK_Component_ID, FK_Section_ID, DatoTid);
			copy.ComponentName = ComponentName;
			return copy;
		}

		public virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			// An item outside any list skips notification entirely.
			if (m_list != null)
				((ComponentPerSectionList_Adv)m_list).InvokeOnListChanged(e);
		}

		#region serialization methods

		/// <summary>
		/// Values arrive through the checked setters, so an out-of-range stored value throws; the
		/// stored IsActive entry is accepted and ignored.
		/// </summary>
		public ComponentPerSection(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion 
	}
	#endregion
}

/*
 * Holds an expected consumption record for one component: an id, a weight in kg, a component
 * number and name, and a start and end date. When m_list refers to a list, each setter stores the
 * new value and then raises an ItemChanged notification through that list, so bound views see the
 * update. Serialization is delegated to SerializationHelper.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	/// <summary>
	/// ExpectedConsumptionOfComp
	/// </summary>
	[Serializable()]
	public class ExpectedConsumptionOfComp : ISerializable {
		#region members
		/// <summary>
		/// A new instance starts with -1 for id, kg and componentNo, an empty name and
		/// DateTime.MinValue for both dates.
		/// </summary>
		private int id = -1;
		private int kg = -1;
		private int componentNo = -1;
		private string componentName = "";
		private DateTime startDate = new DateTime();
		private DateTime endDate = new DateTime();
		/// <summary>
		/// List this record reports changes to; only while it is non-null are change notifications
		/// raised.
		/// </summary>
		[NonSerialized()]
		public IList m_list;
		#endregion

		#region constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="ExpectedConsumptionOfComp"/> class.
		/// </summary>
		public ExpectedConsumptionOfComp() {}
		#endregion

		#region properties
		public int Id {
			get{ return id;}
			set{
				// The field is assigned before notifying, so listeners read the new value. The
				// notification fires even when the value did not change, and IndexOf gives -1 if
				// this item is not in m_list.
				id = value;
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
		public string ComponentName {
			get{ return componentName;}
			set{
				componentName = value;
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
		public int Kg {
			get{ return kg;}
			set{
				kg = value;
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
		public int ComponentNo {
			get{ return componentNo;}
			set{
				componentNo = value;
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
		public DateTime StartDate {
			get{ return startDate;}
			set{
				startDate = value;
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
		public DateTime EndDate {
			get{ return endDate;}
			set{
				endDate = value;
				if(this.m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
		#endregion

		#region public methods
		/// <summary>
		/// m_list is cast to ExpectedConsumptionOfCompList_Adv, so any other IList implementation
		/// assigned to m_list makes this throw InvalidCastException.
		/// </summary>
		public virtual void InvokeListChanged(ListChangedEventArgs e){
			if(m_list != null)
				((ExpectedConsumptionOfCompList_Adv)m_list).InvokeOnListChanged(e);
		}
		#endregion

		#region Serialization / ISerializable
		/// Constructor for deserializing this instance.
		public ExpectedConsumptionOfComp(SerializationInfo info, StreamingContext context) {
			SerializationHelper.deserializeObject(info , this);}

		/// Method for serializing this instance.
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			SerializationHelper.serializeObject(info , this);}
		#endregion
	}
}

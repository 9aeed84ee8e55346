/*
 * Holds one numbered reference with a name and a status, and tells the ReferenceList_Adv that
 * contains it when one of those values changes. The list sets m_list on insert and clears it on
 * remove. Each setter uses m_list to raise an ItemChanged notification at this object's index.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for Reference.
	/// </summary>
	[Serializable]
	public class Reference : ISerializable
	{
		private int referenceNo = 0;
		private string name = "";
		private REFERENCE_STATUS status;
		
		/// <summary>
		/// Link back to the owning list, maintained by ReferenceList_Adv. It is not serialized, so
		/// a deserialized instance raises no change notifications until it is added to a list
		/// again.
		/// </summary>
		[NonSerialized] public IList m_list = null;


		public Reference(int dbReferenceNo, string dbName, int dbStatus)
		{
			this.ReferenceNo = dbReferenceNo;
			this.Name = dbName;
			this.Status = (REFERENCE_STATUS)dbStatus;
		}

		public Reference(int dbReferenceNo, string dbName, REFERENCE_STATUS dbStatus)
		{
			this.ReferenceNo = dbReferenceNo;
			this.Name = dbName;
			this.Status = dbStatus;
		}

		public Reference()
		{}

		#region Properties
		public int ReferenceNo
		{
			get
			{
				if (0 > this.referenceNo || this.referenceNo > 299)
					throw new DataValidatingException("\nReferenceNo property not between 0 and 299.", "Reference_ReferenceNo");
				return this.referenceNo;
			}

			set
			{
				// Accepts 0..299. A rejected value throws before the field changes, so no
				// notification is sent.
				if (0 > value || value > 299)
					throw new DataValidatingException("\nReferenceNo set value not between 0 and 299. Value was " + value + ".", "Reference_ReferenceNo");
				this.referenceNo = value;
				// IndexOf(this) gives the row to refresh. While the link is set, a notification
				// follows every assignment, even one that stores the same value.
				if(m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public string Name
		{
			get{return this.name;}
			set
			{
				// Single quotes are stripped as in ProgramProcess.Name; a null name throws
				// NullReferenceException.
				value = value.Replace("'","");
				this.name = value;
				if(m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public REFERENCE_STATUS Status
		{
			get
			{
				if (!Enum.IsDefined(typeof(REFERENCE_STATUS), this.status))
					throw new DataValidatingException("\nStatus property not a valid enum. ", "Reference_Status");
				return this.status;
			}

			set
			{
				if (!Enum.IsDefined(typeof(REFERENCE_STATUS), value))
					throw new DataValidatingException("\nStatus set value not a valid enum. Value was " + value + ".", "Reference_Status"); 
				this.status = value;
				if(m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
		#endregion

		public Reference clone()
		{
			// The copy is built through the validating constructor and belongs to no list, so its
			// changes notify nobody.
			Reference dest = new Reference(this.ReferenceNo, this.Name, this.Status);
			return dest;
		}

		public virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			// The cast requires m_list to be a ReferenceList_Adv. That list then drops the event
			// while it is in batch initialization.
			if (m_list != null)
				((ReferenceList_Adv)m_list).InvokeOnListChanged(e);
		}

		#region Serialization
		public Reference(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}

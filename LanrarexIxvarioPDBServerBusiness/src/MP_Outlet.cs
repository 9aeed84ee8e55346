using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Lanrarex.Ixvario.PDBServer;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Beschreibung für Outlet.
	/// </summary>
	[Serializable()]
	public class MP_Outlet : ISerializable
	{
		private int outletId = 0;
		private string outletName = "";
		private int emptyingTime = 0;
		private OUTLET_TYPE outletType;
		private int outletDigitalOutLogicId = 0;
		private int outletOpenDigitalInLogicId = 0;
		private int outletClosedDigitalInLogicId = 0;

		// This keeps track of the list this object is a member of,
		// and provides a hookup to fire the ListChanged event.
		[NonSerialized()] public IList m_list = null;
			

		/// <summary>
		/// With id 0 the logic ids come out as the bare offsets: 14100, 24200 and 24100.
		/// </summary>
		public MP_Outlet()
		{
			OutletId = 0;
			// These offsets are instance field initializers and have already run when the
			// constructor body executes, so they are not zero here.
			OutletDigitalOutLogicId = outletDigitalOutOffset;
			OutletOpenDigitalInLogicId = outletOpenDigitalInOffset;
			OutletClosedDigitalInLogicId = outletClosedDigitalInOffset;
		}

		public MP_Outlet(int outletId)
		{
			OutletId = outletId;
			// Each logic id is the outlet id plus a fixed offset. For outlet 3 they are 14103 for
			// the digital output, 24203 for open and 24103 for closed.
			OutletDigitalOutLogicId = outletId + outletDigitalOutOffset;
			OutletOpenDigitalInLogicId = outletId + outletOpenDigitalInOffset;
			OutletClosedDigitalInLogicId = outletId + outletClosedDigitalInOffset;
		}

		public MP_Outlet(int dbOutletId, string dbOutletName, int dbEmptyingTime, int dbOutletType)
		{
			OutletId = dbOutletId;
			OutletName = dbOutletName;
			OutletType = (OUTLET_TYPE)dbOutletType;
			EmptyingTime = dbEmptyingTime;
			// This reads the field outletId, which was set by the OutletId setter at the start of
			// this constructor.
			OutletDigitalOutLogicId = outletId + outletDigitalOutOffset;
			OutletOpenDigitalInLogicId = outletId + outletOpenDigitalInOffset;
			OutletClosedDigitalInLogicId = outletId + outletClosedDigitalInOffset;
		}
		// According to DB interface OutletId is not nullable;
		public int OutletId
		{
			get
			{
				// Validation of int has to be done by methods who set it
				return outletId;
			}
			set
			{
				// Validation of int has to be done by methods who set it
				outletId = value;
			}
		}
		// According to DB interface OutletName is nullable;
		public string OutletName
		{
			get
			{
				// Validation of string has to be done by methods who set it
				return outletName;
			}
			set
			{
				// Validation of string has to be done by methods who set it
				outletName = value;
			}
		}
		// According to DB interface EmptyingTime is not nullable;
		public int EmptyingTime
		{
			get
			{
				// Validation of int has to be done by methods who set it
				return emptyingTime;
			}
			set
			{
				// Validation of int has to be done by methods who set it
				emptyingTime = value;
			}
		}
		// According to DB interface OutletType is not nullable;
		public OUTLET_TYPE OutletType
		{
			get
			{
				// Validation of enum has to be done by methods who set it
				return outletType;
			}
			set
			{				
				// Validation of enum has to be done by methods who set it
				outletType = value;
			}
		}
		// According to DB interface OutletDigitalOutLogicId is not nullable;
		public int OutletDigitalOutLogicId
		{
			get
			{
				// Validation of int has to be done by methods who set it
				return outletDigitalOutLogicId;
			}
			set
			{
				// Validation of int has to be done by methods who set it
				outletDigitalOutLogicId = value;
			}
		}
		// According to DB interface OutletOpenDigitalInLogicId is not nullable;
		public int OutletOpenDigitalInLogicId
		{
			get
			{
				// Validation of int has to be done by methods who set it
				return outletOpenDigitalInLogicId;
			}
			set
			{
				// Validation of int has to be done by methods who set it
				outletOpenDigitalInLogicId = value;
			}
		}
		// According to DB interface OutletClosedDigitalInLogicId is not nullable;
		public int OutletClosedDigitalInLogicId
		{
			get
			{
				// Validation of int has to be done by methods who set it
				return outletClosedDigitalInLogicId;
			}
			set
			{
				// Validation of int has to be done by methods who set it
				outletClosedDigitalInLogicId = value;
			}
		}

		/// <summary>
		/// Shares its storage with EmptyingTime, so setting one also changes the other.
		/// </summary>
		public int DF_DiscPosition
		{
			get
			{
				return emptyingTime;
			}
			set
			{
				emptyingTime = value;
			}
		}
		#region utilty methods
		/// <summary>
		/// These offsets also set the logic ids produced by clone, because clone goes through the
		/// four-argument constructor.
		/// </summary>
		private int outletDigitalOutOffset		= 14100;
		private int outletOpenDigitalInOffset	 	= 24200;
		private int outletClosedDigitalInOffset 	= 24100;

        public virtual void InvokeListChanged(ListChangedEventArgs e)
        {
            // Casts to SiloList_Adv, so m_list must be of that type.
            if (m_list != null) ((SiloList_Adv)m_list).InvokeOnListChanged(e);
        }
		
		public MP_Outlet clone()
		{
			// Logic ids are worked out again from the id and are not copied, so any logic id
			// assigned afterwards is lost in the clone.
			return new MP_Outlet(OutletId, OutletName, EmptyingTime, (int)OutletType);
		}
		#endregion
		#region serialization methods

		public MP_Outlet(SerializationInfo info, StreamingContext context) 
			: this()
		{
			// The parameterless constructor runs first and sets the offset-based logic ids, which
			// the stored values then overwrite.
			SerializationHelper.deserializeObject(info, this);
		}
		
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}	
				#endregion
	}
}

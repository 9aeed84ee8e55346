using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using Lanrarex.Ixvario.PDBServer.Front;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities 
{
  	/// <summary>
  	/// Class <c>Sow</c> encapsulates the fields of a table/viewer Sow. 
	/// </summary>
	[Serializable]
	public class Sow : 
		ISerializable
	{
		/// <summary>
		/// Kept out of serialization; when set, property setters use it to find this item's index
		/// and raise ItemChanged through the list, which must then be a PenList_Adv.
		/// </summary>
		[NonSerialized]
		internal System.Collections.IList m_list;
		private int tid;
		private int recStatus;
		private int prevtID;
		private int nexttID;
		private int oprAf;
		private DateTime oprDatoTid;
		private int retAf;
		private DateTime retDatoTid;
		private int penId;
		/// <summary>
		/// Starts as an empty string so the SowId getter can read Length on a fresh object without
		/// a null check.
		/// </summary>
		private string sowId = "";
		private int pcid;

		/// <summary>
		/// Constructor for an empty Sow object.
		/// </summary>
		public Sow()
		{}

		/// <summary>
		/// Constructor for an Sow object.
		/// </summary>
		/// <param name="tid"> int to represent status  </param>
		/// <param name="recStatus"> int to represent status  </param>
		/// <param name="prevtID"> may be 0  </param>
		/// <param name="nexttID"> may be 0  </param>
		/// <param name="oprAf">May be 0 or a Operator number between 1 and 999 </param>
		/// <param name="oprDatoTid"> DateTime objekt showing when the data was recorded.  </param>
		/// <param name="retAf"> May be 0 or a Record number between 1 and 999  </param>
		/// <param name="retDatoTid"> DateTime objekt showing when the data was recorded.  </param>
		/// <param name="dbPenId"> pen number between 0 and 999  </param>
		/// <param name="dbSowId"> may be "." characters are not allowed.  </param>
		/// <param name="pcid">Serverplant number between 0 and 999  </param>
		public Sow(
			int tid , 
			int recStatus , 
			int prevtID , 
			int nexttID , 
			int oprAf ,
			DateTime oprDatoTid , 
			int retAf , 
			DateTime retDatoTid ,
			int dbPenId , 
			string dbSowId,
			int pcid)
		{
			// Each assignment goes through its property setter, so an out-of-range argument throws
			// DataValidatingException here and leaves the object partly filled.
			Tid				= tid;
			RecStatus		= recStatus;
			PrevtID			= prevtID;
			NexttID			= nexttID;
			OprAf			= oprAf;
			OprDatoTid		= oprDatoTid;
			RetAf			= retAf;
			RetDatoTid		= retDatoTid;
			// SowId is set before PenId and PcId, so a bad id throws before those two are
			// assigned.
			SowId			= dbSowId;
			PenId			= dbPenId;
			PcId			= pcid;
		}


		/// <summary>
		/// Constructor for an Sow object.
		/// </summary>
		/// <param name="tid"> int to represent status  </param>
		/// <param name="recStatus"> int to represent status  </param>
		/// <param name="prevtID"> may be 0  </param>
		/// <param name="nexttID"> may be 0  </param>
		/// <param name="oprAf">May be 0 or a Operator number between 1 and 999 </param>
		/// <param name="dbOprDatoTid"> Ticks showing when the data was recorded.  </param>
		/// <param name="retAf"> May be 0 or a Record number between 1 and 999  </param>
		/// <param name="dbRetDatoTid"> Ticks showing when the data was recorded.  </param>
		/// <param name="dbPenId"> pen number between 0 and 999  </param>
		/// <param name="dbSowId"> may be "." characters are not allowed.  </param>
		/// <param name="pcid">Serverplant number between 0 and 999  </param>
		public Sow(
			int tid , 
			int recStatus , 
			int prevtID , 
			int nexttID , 
			int oprAf ,
			long dbOprDatoTid , 
			int retAf , 
			long dbRetDatoTid ,
			int dbPenId , 
			string dbSowId,
			int pcid)
		{
			// Same as the DateTime overload, but the two timestamps arrive as raw tick counts.
			Tid				= tid;
			RecStatus		= recStatus;
			PrevtID			= prevtID;
			NexttID			= nexttID;
			OprAf			= oprAf;
			// Ticks count from DateTime.MinValue; 0 gives midnight of year 1, and 864000000000
			// gives one day later.
			OprDatoTid		= new DateTime().AddTicks(dbOprDatoTid);
			RetAf			= retAf;
			RetDatoTid		= new DateTime().AddTicks(dbRetDatoTid);
			SowId			= dbSowId;
			PenId			= dbPenId;
			PcId			= pcid;
		}

		/// <summary>
		/// The key is the SowId alone, so two sows with the same id give the same key.
		/// </summary>
		public string getHashKeyForImportExportServer()
		{
			return SowId;
		}
		
		/// <summary>
		/// Property <c>Tid</c> to get and set property Tid. Must be greater or equal to zero.
		/// </summary>
		public int Tid 
		{
			get
			{
				// The getter checks again because the deserializing constructor and the
				// parameterless constructor can leave fields that no setter has checked.
				if(tid < 0) 
				{
					throw new DataValidatingException("\nTid property less than 0.",
						"Sow_Tid");
				}
				return tid;
			}
			set 
			{
				if(value < 0) 
				{
					throw new DataValidatingException("\nTid set value less than 0. Value was " + value + ".",
						"Sow_Tid");
				}
				this.tid = value;
				// The change is only reported while this item is held by a list; a detached copy
				// stays silent.
				if ( m_list != null )
				{
					// IndexOf scans the list on every assignment, and it gives -1 if the list no
					// longer holds this item.
					this.InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged , m_list.IndexOf( this )));
				}
			}
		}

		/// <summary>
		/// Property <c>RecStatus</c> to get and set property recStatus. Must be 0,1,2.
		/// </summary>
		public int RecStatus
		{
			get
			{
				// Only 0, 1 and 2 are accepted.
				if(recStatus < 0 || recStatus > 2) 
				{
					throw new DataValidatingException("\nRecStatus property not between 0 and 2.",
						"Sow_RecStatus");
				}
				return recStatus;
			}
			set 
			{
				if(value > 2 || value < 0) 
				{
					throw new DataValidatingException("\nRecStatus set value not between 0 and 2. Value was " + value + ".",
						"Sow_RecStatus");
				}
				this.recStatus = value;
				if ( m_list != null )
				{
					this.InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged , m_list.IndexOf( this )));
				}
			}
		}

		/// <summary>
		/// Property <c>PrevtID</c> to get and set property prevtID. Must be greater or equal to zero.
		/// </summary>
		public int PrevtID
		{
			get
			{
				if(prevtID < 0) 
				{
					throw new DataValidatingException("\nPrevtID property less than 0.",
						"Sow_PrevtID");
				}
				return prevtID;
			}
			set 
			{
				if(value < 0) 
				{
					throw new DataValidatingException("\nPrevtID set value less than 0. Value was " + value + ".",
						"Sow_PrevtID");
				}
				this.prevtID = value;
				if ( m_list != null )
				{
					this.InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged , m_list.IndexOf( this )));
				}
			}
		}

		/// <summary>
		/// Property <c>NexttID</c> to get and set property nexttID. Must be greater or equal to zero.
		/// </summary>
		public int NexttID
		{
			get
			{
				if(nexttID < 0) 
				{
					throw new DataValidatingException("\nNexttID property less than 0.",
						"Sow_NexttID");
				}
				return nexttID;
			}
			set 
			{
				if(value < 0) 
				{
					throw new DataValidatingException("\nNexttID set value less than 0. Value was " + value + ".",
						"Sow_NexttID");
				}
				this.nexttID = value;
				if ( m_list != null )
				{
					this.InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged , m_list.IndexOf( this )));
				}
			}
		}

		/// <summary>
		/// Property <c>OprAf</c> to get and set property OprAf.
		/// </summary>
		public int OprAf
		{
			get
			{
				if(oprAf < 0) 
				{
					throw new DataValidatingException("\nOprAf property less than 0.",
						"Sow_OprAf");
				}
				return oprAf;
			}
			set 
			{
				if(value < 0)
				{
					throw new DataValidatingException("\nOprAf set value less than 0. Value was " + value + ".",
						"Sow_OprAf");
				}
				this.oprAf = value;
				if ( m_list != null )
				{
					this.InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged , m_list.IndexOf( this )));
				}
			}
		}


		/// <summary>
		/// Property <c>OprDatoTid</c> to get and set property OprDatoTid.
		/// </summary>
		public DateTime OprDatoTid
		{
			get
			{
				// A DateTime always has Hour 0-23 and Minute 0-59, so this check never fails for
				// any value.
				if(oprDatoTid.Hour < 0 || oprDatoTid.Hour > 23 || oprDatoTid.Minute < 0 || oprDatoTid.Minute > 59) 
				{
					throw new DataValidatingException("\nOprDatoTid property not a valid DateTime objekt.",
						"Sow_OprDatoTid");
				}
				return oprDatoTid;
			}
			set 
			{
				if(value.Hour < 0 || value.Hour > 23 || value.Minute < 0 || value.Minute > 59)
				{
					throw new DataValidatingException("\nOprDatoTid set value not a valid DateTime objekt.",
						"Sow_OprDatoTid");
				}
				this.oprDatoTid = value;
				if ( m_list != null )
				{
					this.InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged , m_list.IndexOf( this )));
				}
			}
		}


		/// <summary>
		/// Property <c>RetAf</c> to get and set property RetAf. 
		/// </summary>
		public int RetAf
		{
			get
			{
				if(retAf < 0) 
				{
					throw new DataValidatingException("\nRetAf property less than 0.",
						"Sow_RetAf");
				}
				return retAf;
			}
			set 
			{
				if(value < 0)
				{
					throw new DataValidatingException("\nRetAf set value less than 0. Value was " + value + ".",
						"Sow_RetAf");
				}
				this.retAf = value;
				if ( m_list != null )
				{
					this.InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged , m_list.IndexOf( this )));
				}
			}
		}


		/// <summary>
		/// Property <c>RetDatoTid</c> to get and set property RetDatoTid. 
		/// </summary>
		public DateTime RetDatoTid
		{
			get
			{
				if(retDatoTid.Hour < 0 || retDatoTid.Hour > 23 || retDatoTid.Minute < 0 || retDatoTid.Minute > 59) 
				{
					throw new DataValidatingException("\nRetDatoTid property not a valid DateTime objekt.",
						"Sow_RetDatoTid");
				}
				return retDatoTid;
			}
			set 
			{
				if(value.Hour < 0 || value.Hour > 23 || value.Minute < 0 || value.Minute > 59)
				{
					throw new DataValidatingException("\nRetDatoTid set value not a valid DateTime objekt.",
						"Sow_RetDatoTid");
				}
				this.retDatoTid = value;
				if ( m_list != null )
				{
					this.InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged , m_list.IndexOf( this )));
				}
			}
		}

		/// <summary>
		/// Property <c>SowId</c> to get and set property SowId. Must contain 6 or fewer chars.
		/// </summary>
		public string SowId 
		{
			get
			{
				// A null sowId, which deserialization can leave, throws NullReferenceException
				// here, not DataValidatingException.
				if(sowId.Length > 6) 
				{
					throw new DataValidatingException("Id longer than 6 characters. Value was " + sowId + ".",
						"Sow_SowId");
				}
				// Trim removes the listed characters only at the two ends, so the id is rejected
				// only when one of them is first or last; one in the middle passes.
				string testStr = sowId.Trim(GlobalSettings.illegalSowIdCharacters);
				if(testStr.Length < sowId.Length) 
				{
					throw new DataValidatingException("Illegal characters in name. Value was " + sowId + ".",
						"Sow_SowId");
				}
				return sowId;
			}
			set 
			{
				// A null value throws NullReferenceException before any validation message.
				if(value.Length > 6) 
				{
					throw new DataValidatingException("Id longer than 6 characters. Value was " + value + ".",
						"Sow_SowId");
				}
				if(value.IndexOfAny(GlobalSettings.illegalSowIdCharacters) >= 0) 
				{
					throw new DataValidatingException("Illegal characters in name. Value was " + value + ".",
						"Sow_SowId");
				}
				// This setter, unlike the others, raises no list change event, so a bound view is
				// not told of a new SowId.
				this.sowId = value;
			}
		}


		/// <summary>
		/// Property <c>PenId</c> to get and set property PenId. Must be between 0 and 999.
		/// </summary>
		public int PenId
		{
			get
			{
				if(penId < 0 || penId > 999) 
				{
					throw new DataValidatingException("\nPenId property not between 0 and 999.",
						"Sow_PenId");
				}
				return penId;
			}
			set 
			{
				if(value > 999 || value < 0) 
				{
					throw new DataValidatingException("\nPenId set value not between 0 and 999. Value was " + value + ".",
						"Sow_PenId");
				}
				this.penId = value;
				if ( m_list != null )
				{
					this.InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged , m_list.IndexOf( this )));
				}
			}
		}


		/// <summary>
		/// Property <c>PcId</c> to get and set property PcId. Must be between 0 and 199.
		/// </summary>
		public int PcId
		{
			get
			{
				// The PcId range is 0-199, which is narrower than the 0-999 in the constructor
				// docs.
				if(pcid < 0 || pcid > 199) 
				{
					throw new DataValidatingException("\nPcId property not between 0 and 199.",
						"Sow_PcId");
				}
				return pcid;
			}
			set 
			{
				if(value > 199 || value < 0) 
				{
					throw new DataValidatingException("\nPcId set value not between 0 and 199. Value was " + value + ".",
						"Sow_PcId");
				}
				this.pcid = value;
				if ( m_list != null )
				{
					this.InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged , m_list.IndexOf( this )));
				}
			}
		}


		/// <summary>
		/// Method to create a deep copy of this object.
		/// </summary>
		/// <returns>Return a deep copy of this object </returns>
		public Sow clone() 
		{
			// Every value is read back through its getter, so cloning throws if any stored field
			// is out of range; a new copy has no m_list.
			return new Sow(
				Tid , 
				this.RecStatus , 
				PrevtID , 
				NexttID , 
				OprAf ,
				OprDatoTid , 
				RetAf , 
				RetDatoTid ,
				PenId , 
				SowId,
				PcId);
		}

		/// <summary>
		/// Method to show this object as a string.
		/// </summary>
		/// <returns>Return this object as a string </returns>
		public override string ToString()
		{
			return "Sows values are: SowId = " + SowId + 
				", PenId = " + PenId;
		}

		/// <summary>
		/// Casting m_list to PenList_Adv throws InvalidCastException if the holding list is any
		/// other IList.
		/// </summary>
		protected virtual void InvokeListChanged( ListChangedEventArgs e )
		{
			if ( m_list != null )
			{
				((PenList_Adv) m_list).InvokeOnListChanged(e);
			}
		}





        /// <summary>
        /// Fields are filled by the shared helper and not through the setters, so nothing is
        /// checked until a getter reads them.
        /// </summary>
        public Sow( SerializationInfo info, StreamingContext context )
        {
            SerializationHelper.deserializeObject( info, this );
        }


        public void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            SerializationHelper.serializeObject( info, this ); 
        }



    }
}

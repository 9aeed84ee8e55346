/*
 * Holds serializable records for batch components and a few message objects tagged with a type.
 * BatchConsistOf is the main record. Its properties check ranges on both set and get and throw
 * DataValidatingException when a value is out of range. When the record sits in a list, it reports
 * each change to that list through m_list. The other classes derive from PCComObj or PCParam, set
 * their Type in the constructor and carry one or two values. Every class hands ISerializable to
 * SerializationHelper, through a deserialization constructor and GetObjectData.
 */
using System;
using System.Collections ;
using System.ComponentModel ;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	#region class BatchConsistOf

	/// <summary>
	/// One component amount within a batch. Its setters call InvokeListChanged, so a list holding
	/// it sees every change to a checked property or to ComponentType.
	/// </summary>
	[ Serializable() ]
	public class BatchConsistOf : ISerializable
	{
		#region class member variables

		private long    id ;
		private double  componentAmount ;
		private int     fK_Component_ID ;
		private int     fK_Batch_ID ;
		private int     fK_ComponentBatch_ID ;
		private double  calculatedAmount ;
		private int     remotePcId ;
		private COMPONENT_TYPE componentType ; 
		/// <summary>
		/// Set from within the assembly when the record is added to a list. InvokeListChanged casts
		/// it to BatchConsistOfList_Adv, so assigning any other IList type makes the next notifying
		/// setter throw InvalidCastException.
		/// </summary>
		[ NonSerialized() ] internal IList      m_list ;
		/// <summary>
		/// Defaults to true, so the three-argument and parameterless constructors leave ShowOnGUI
		/// on.
		/// </summary>
		private bool showOnGUI = true ;
		#endregion
		#region class constructor

		/// <summary>
		///  Constructor for BatchConsistOf where ShowOnGUI is given as a number;
		///  0 means false, anything else true.
		/// </summary>
		public BatchConsistOf ( long dbId, double dbComponentAmount, int dbFK_Component_ID, int dbFK_Batch_ID, int dbFK_ComponentBatch_ID,
			double dbCalculatedAmount, int dbRemotePcId, int dbShowOnGUI ) 
		{
			// Each value goes through its property setter, so an out-of-range argument throws
			// DataValidatingException from the constructor. m_list is still null here, so no
			// change events are raised.
			Id                  = dbId ;
			ComponentAmount     = dbComponentAmount ;
			FK_Component_ID     = dbFK_Component_ID ;
			FK_Batch_ID         = dbFK_Batch_ID ;
			FK_ComponentBatch_ID= dbFK_ComponentBatch_ID ;
			CalculatedAmount    = dbCalculatedAmount ;
			RemotePcId          = dbRemotePcId ;
			// Any non-zero number counts as true, so both 1 and -1 give ShowOnGUI = true.
			if ( dbShowOnGUI == 0 )
				ShowOnGUI		= false ;
			else
				ShowOnGUI		= true ;
		}

		/// <summary>
		///  Constructor for BatchConsistOf that accepts parameters for every possible column. 
		/// </summary>
		public BatchConsistOf ( long dbId, double dbComponentAmount, int dbFK_Component_ID, int dbFK_Batch_ID, int dbFK_ComponentBatch_ID,
			double dbCalculatedAmount, int dbRemotePcId, bool dbShowOnGUI, COMPONENT_TYPE dbComponentType ) 
		{
			Id                  = dbId ;
			ComponentAmount     = dbComponentAmount ;
			FK_Component_ID     = dbFK_Component_ID ;
			FK_Batch_ID         = dbFK_Batch_ID ;
			FK_ComponentBatch_ID= dbFK_ComponentBatch_ID ;
			CalculatedAmount    = dbCalculatedAmount ;
			RemotePcId          = dbRemotePcId ;
			ShowOnGUI			= dbShowOnGUI ;
			// This is the only constructor that sets ComponentType. The others leave it at the
			// enum's default value.
			ComponentType		= dbComponentType ;
		}
		
		/// <summary>
		/// Only these three values are set and checked. Id and the other keys stay 0, which passes
		/// their getter checks.
		/// </summary>
		public BatchConsistOf(double dbCalculatedAmount, double dbComponentAmount, int dbFK_Component_ID )
		{
			CalculatedAmount	= dbCalculatedAmount;
			ComponentAmount		= dbComponentAmount;
			FK_Component_ID			= dbFK_Component_ID;

		}

		/// <summary>
		/// Leaves every number at 0 and ShowOnGUI at true. The later property reads all pass, since
		/// 0 is inside every range.
		/// </summary>
		public BatchConsistOf()
		{
			
		}		

		#endregion
		#region class Properties
		
		/// <summary>
		/// Must not be negative. The setter rejects negative values and the getter checks again
		/// before returning.
		/// </summary>
		public long Id
		{
			set
			{
				if ( value < 0 )
					throw new DataValidatingException ( "\nId set value less than 0. Value was " + value + ".", "BatchConsistOf_Id" ) ;
				else
				{
					id = value ;
					// IList.IndexOf finds the position of this record to report. Equals is not
					// overridden here, so the lookup matches this exact instance.
					if ( m_list != null )
						InvokeListChanged ( new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
			get
			{
				// Every checked getter repeats its setter's range test. Reading a field that holds
				// a bad value therefore throws instead of returning it.
				if ( id < 0 )
					throw new DataValidatingException ( "\nId property less than 0.", "BatchConsistOf_Id" ) ;
				else
					return id ;
			}
		}
		
		public double ComponentAmount
		{
			set
			{
				// Small negative values are rounded up to zero: -0.0004 becomes 0. A value of -1
				// or lower still reaches the range check and throws. CalculatedAmount has no such
				// step, so -0.0004 throws there.
				if ( 0.0 > value && value > -1 )
					value = 0 ;

				// The allowed range is 0 to 9999999.999 inclusive. 9999999.999 is accepted and
				// 10000000 throws.
				if ( 0.0 > value || value > 9999999.999 )
					throw new DataValidatingException ( "\nComponentAmount set value not between 0 and 9.999.999,999. Value was " + value + ".", "BatchConsistOf_ComponentAmount" ) ;
				else
				{
					componentAmount = value ;
					if ( m_list != null )
						InvokeListChanged ( new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
			get
			{
				if ( 0.0 > componentAmount || componentAmount > 9999999.999 )
					throw new DataValidatingException ( "\nComponentAmount property not between 0 and 9.999.999,999.", "BatchConsistOf_ComponentAmount" ) ;
				else
					return componentAmount ;
			}
		}
		
		public int FK_Component_ID
		{
			set
			{
				// The allowed range is 0 to 99 inclusive, so 100 throws.
				if ( 0 > value || value > 99 )
					throw new DataValidatingException ( "\nFK_Component_ID set value not between 0 and 99. Value was " + value + ".", "BatchConsistOf_FK_Component_ID" ) ;
				else
				{
					fK_Component_ID = value ;
					if ( m_list != null )
						InvokeListChanged ( new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
			get
			{
				if ( 0 > fK_Component_ID || fK_Component_ID > 99 )
					throw new DataValidatingException ( "\nFK_Component_ID property not between 0 and 99.", "BatchConsistOf_FK_Component_ID" ) ;
				else
					return fK_Component_ID ;
			}
		}
		
		public int FK_Batch_ID
		{
			set
			{
				// Only negative values are rejected here; there is no upper bound.
				if ( value < 0 )
					throw new DataValidatingException ( "\nFK_Batch_ID set value less than 0. Value was " + value + ".", "BatchConsistOf_FK_Batch_ID" ) ;
				else
				{
					fK_Batch_ID = value ;
					if ( m_list != null )
						InvokeListChanged ( new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
			get
			{
				if ( fK_Batch_ID < 0 )
					throw new DataValidatingException ( "\nFK_Batch_ID property less than 0.", "BatchConsistOf_FK_Batch_ID" ) ;
				else
					return fK_Batch_ID ;
			}
		}
		
		public int FK_ComponentBatch_ID
		{
			set
			{
				if ( value < 0 )
					throw new DataValidatingException ( "\nFK_ComponentBatch_ID set value less than 0. Value was " + value + ".", "BatchConsistOf_FK_ComponentBatch_ID" ) ;
				else
				{
					fK_ComponentBatch_ID = value ;
					if ( m_list != null )
						InvokeListChanged ( new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
			get
			{
				if ( fK_ComponentBatch_ID < 0 )
					throw new DataValidatingException ( "\nFK_ComponentBatch_ID property less than 0.", "BatchConsistOf_FK_ComponentBatch_ID" ) ;
				else
					return fK_ComponentBatch_ID ;
			}
		}
		
		public double CalculatedAmount
		{
			set
			{
				// Same range as ComponentAmount, but without rounding small negatives to zero.
				if ( 0.0 > value || value > 9999999.999 )
					throw new DataValidatingException ( "\nCalculatedAmount set value not between 0 and 9.999.999,999. Value was " + value + ".", "BatchConsistOf_CalculatedAmount" ) ;
				else
				{
					calculatedAmount = value ;
					if ( m_list != null )
						InvokeListChanged ( new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
			get
			{
				if ( 0.0 > calculatedAmount || calculatedAmount > 9999999.999 )
					throw new DataValidatingException ( "\nCalculatedAmount property not between 0 and 9.999.999,999.", "BatchConsistOf_CalculatedAmount" ) ;
				else
					return calculatedAmount ;
			}
		}
		
		public int RemotePcId
		{
			set
			{
				// The allowed range is 0 to 199 inclusive, so 200 throws.
				if ( 0 > value || value > 199 )
					throw new DataValidatingException ( "\nRemotePcId set value not between 0 and 199. Value was " + value + ".", "BatchConsistOf_RemotePcId" ) ;
				else
				{
					remotePcId = value ;
					if ( m_list != null )
						InvokeListChanged ( new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
			get
			{
				if ( 0 > remotePcId || remotePcId > 199 )
					throw new DataValidatingException ( "\nRemotePcId property not between 0 and 199.", "BatchConsistOf_RemotePcId" ) ;
				else
					return remotePcId ;
			}
		}

		/// <summary>
		/// No check and no list notification, unlike the other properties.
		/// </summary>
		public bool ShowOnGUI
		{
			set { showOnGUI = value ; }
			get { return showOnGUI ; }
		}

		/// <summary>
		/// Accepts any enum value, with no range check, but still notifies the owning list.
		/// </summary>
		public COMPONENT_TYPE ComponentType
		{
			set
			{
				componentType = value ;
				if ( m_list != null )
					InvokeListChanged ( new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
			get
			{
				return componentType ;
			}
		}

		#endregion

		#region class methods

		/// <summary>
		/// Reads each value through its getter, so cloning throws if a field is out of range. The
		/// copy's m_list is null, so changes to the copy are not reported to any list.
		/// </summary>
		public BatchConsistOf clone ()
		{
			return new BatchConsistOf ( Id, ComponentAmount, FK_Component_ID, FK_Batch_ID, FK_ComponentBatch_ID, CalculatedAmount, RemotePcId, ShowOnGUI, ComponentType) ;
		}
		/// <summary>
		/// All members in BatchConsistOf as a string.
		/// </summary>
		public override string ToString ()
		{
			// Goes through the getters, so it can throw DataValidatingException. ComponentType is
			// not included.
			return "BatchConsistOfs values are: Id = " + Id + ", ComponentAmount = " + ComponentAmount + ", FK_Component_ID = " + FK_Component_ID + ", FK_Batch_ID = " + FK_Batch_ID + ", FK_ComponentBatch_ID = " + FK_ComponentBatch_ID + ", CalculatedAmount = " + CalculatedAmount + ", RemotePcId = " + RemotePcId + ", ShowOnGUI = " + ShowOnGUI ;
		}

		/// <summary>
		/// Virtual, so a subclass can change how changes are reported. The null check repeats the
		/// callers' check, so the method can also be called directly.
		/// </summary>
		protected virtual void InvokeListChanged ( ListChangedEventArgs e)
		{
			if (m_list != null )
				((BatchConsistOfList_Adv)m_list).InvokeOnListChanged( e) ;

		}
		#endregion

		# region ISerializable Members

		/// <summary>
		/// The formatter calls this to rebuild the record. SerializationHelper fills this instance
		/// from info, matching what GetObjectData wrote, so the two must be changed together.
		/// </summary>
		public BatchConsistOf(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Hands all writing to SerializationHelper, which supplies the values the deserialization
		/// constructor reads back.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

		# endregion
	}

	#endregion

	#region class ReturnRemoteRegTransferFromMixsilo

	/// <summary>
	/// This remote return type should be asked by mixsilo after a remote register  
	/// transfer has been done from to silo
	/// </summary>
	[ Serializable() ]
	public class ReturnRemoteRegTransferFromMixsilo : PCComObj, ISerializable
	{
		/// <summary>
		/// Stays false unless a constructor or the setter changes it.
		/// </summary>
		private bool regTransferSucceeded = false ;
		/// <summary>
		/// Starts as an empty BatchConsistOf, so the parameterless constructor gives a non-null
		/// TransferedBatchconsistOf. The two-argument constructor stores whatever it is given,
		/// including null.
		/// </summary>
		private BatchConsistOf transferedBatchconsistOf = new BatchConsistOf () ;

		public ReturnRemoteRegTransferFromMixsilo()
		{
			// Both constructors set the same Type value.
			Type = REMOTE_RETURN_TYPE.REMOTE_REG_TRANSFER_FROM_MIXISLO ;
		}
		/// <summary>
		/// This remote return type should be asked by mixsilo after a remote register  
		/// transfer has been done from to silo
		/// </summary>
		/// <param name="regTransferSucceeded"></param>
		/// <param name="transferedBatchconsistOf"></param>
		public ReturnRemoteRegTransferFromMixsilo ( bool regTransferSucceeded, BatchConsistOf transferedBatchconsistOf )
		{
			Type							= REMOTE_RETURN_TYPE.REMOTE_REG_TRANSFER_FROM_MIXISLO ;
			RegTransferSucceeded			= regTransferSucceeded ;
			// The reference is stored as given, not cloned, so later changes through the caller's
			// reference show up here too.
			TransferedBatchconsistOf		= transferedBatchconsistOf ;
		}

		#region class properties

		public bool RegTransferSucceeded
		{
			set { regTransferSucceeded = value ; }
			get { return regTransferSucceeded ; }
		}

		public BatchConsistOf TransferedBatchconsistOf
		{
			set { transferedBatchconsistOf = value ; }
			get { return transferedBatchconsistOf ; }
		}
		#endregion

		# region ISerializable Members

		/// <summary>
		/// Rebuilt through SerializationHelper, like the other classes in this file.
		/// </summary>
		public ReturnRemoteRegTransferFromMixsilo(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

		# endregion

	}
	#endregion

	#region class ReturnNumberOfUnfinishedOrdersForMixsiloes

	/// <summary>
	/// This class is returned as a return to the request:
	/// REMOTE_RETURN_TYPE.REMOTE_NUMBER_OF_UNFINISHED_ORDERS_FOR_MIXSILOES
	/// </summary>
   [ Serializable() ]
	public class ReturnNumberOfUnfinishedOrdersForMixsiloes : PCComObj, ISerializable
	{
		/// <summary>
		/// Stored without any range check, so a negative count is kept as given.
		/// </summary>
		private int count ;

		#region class Properties
      public int Count
		{
			set { count = value ; }
			get { return count ; }
		}

		#endregion

		/// <summary>
		/// 
		/// </summary>
		/// <param name="count"></param>
      public ReturnNumberOfUnfinishedOrdersForMixsiloes(int count)
		{
			// Type is set before Count. The deserialization constructor does not run this code, so
			// a rebuilt object's Type comes from SerializationHelper.
			Type = REMOTE_RETURN_TYPE.REMOTE_INTAKEN_AMOUNT ;
			Count = count ;
		}

		# region ISerializable Members

		public ReturnNumberOfUnfinishedOrdersForMixsiloes(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

		# endregion
	}
	#endregion

	#region class RemoteGetNumberOfWaitingOrders
   [ Serializable() ]
	public class RemoteGetNumberOfWaitingOrders : PCParam, ISerializable
	{
    /// <summary>
    /// Sets the silo id first, then the request type. Neither value is checked.
    /// </summary>
    public RemoteGetNumberOfWaitingOrders(int mixsiloId)
		{
      MixsiloId  = mixsiloId ;
			Type       = REMOTE_PARAM.GET_NUMBERS_OF_WAITING_ORDERS_FOR_MIXSILO ;
		}

		#region class Properties
    private int mixsiloId ;
    public int MixsiloId
		{
      set { mixsiloId = value ; }
      get { return mixsiloId ; }
		}

		#endregion

		# region ISerializable Members

    /// <summary>
    /// Rebuilt by SerializationHelper, so MixsiloId and Type come from info and not from the other
    /// constructor.
    /// </summary>
    public RemoteGetNumberOfWaitingOrders(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

		# endregion
	}
	#endregion RemoteGetNumberOfWaitingOrders

	#region class KeepAlive
	[ Serializable() ]
	public class KeepAlive : PCParam, ISerializable
	{
		/// <summary>
		/// Stays 0 until the sender sets FromPcId.
		/// </summary>
		private int fromPcId;

		/// <summary>
		/// The server that sends it, whose keep alive the receiver renews.
		/// </summary>
		public int FromPcId { get { return fromPcId; } set { fromPcId = value; } }

		/// <summary>
		/// Carries its Type and, set by the sender, FromPcId.
		/// </summary>
		public KeepAlive()
		{
			// Only Type is set here. FromPcId is left for the sender to fill in.
			Type = REMOTE_PARAM.KEEP_ALIVE ;
		}

		# region ISerializable Members

		public KeepAlive(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

		# endregion
	}
	#endregion KeepAlive

	# region class SimIntakeOnScale
	/// <summary>
	/// Used for simulation intake of an amount on specified scale
	/// </summary>
	[ Serializable() ]
	public class SimIntakeOnScale : PCParam, ISerializable
	{
		/// <summary>
		/// scaleId and amount have no range checks, unlike the amounts in BatchConsistOf.
		/// </summary>
		private int scaleId;
		private double amount;

		public int ScaleId { get { return scaleId; } set { scaleId = value; } }
		public double Amount { get { return amount; } set { amount = value; } }

		/// <summary>
		/// Stores both values as given. A negative amount or unknown scale id is not rejected here.
		/// </summary>
		public SimIntakeOnScale ( int scaleId, double amount )
		{
		  Type = REMOTE_PARAM.SIM_INTAKE_ON_SCALE;
			ScaleId = scaleId;
			Amount = amount;
		}

		# region ISerializable Members

		/// <summary>
		/// Rebuilt through SerializationHelper, in the same way as the other classes.
		/// </summary>
		public SimIntakeOnScale(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

		# endregion
	}

	#endregion
};

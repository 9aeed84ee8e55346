/*
 * Holds a row id, two physical I/O ids (PhysicIO_TID and HeavyThreadPhysicIO_TId) and a
 * HARDWIRE_ALLOCATION_TYPE. The three ids must be non-negative, and the allocation type must be a
 * defined enum member. Both setters and getters enforce these rules and throw
 * DataValidatingException otherwise. The argument constructors assign through these setters, and
 * clone copies through them, so instances built that way hold only values that passed the checks.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Lanrarex.Ixvario.PDBServer;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Description résumée de IsHeavyThreaded.
	/// </summary>
	[Serializable()]
	public class IsHeavyThreaded : ISerializable
	{
		public IsHeavyThreaded()
		{
		}
		/// <summary>
		/// Typed constructor, also used by clone. Each assignment is checked in turn, so a negative
		/// id throws before AllocType is reached.
		/// </summary>
		public IsHeavyThreaded(int dbId, int dbPhysicIO_TID, int dbHeavyThreadPhysicIO_TId, HARDWIRE_ALLOCATION_TYPE dbAllocType)
		{
			Id = dbId;
			PhysicIO_TID = dbPhysicIO_TID;
			HeavyThreadPhysicIO_TId = dbHeavyThreadPhysicIO_TId;
			AllocType = dbAllocType;
		}

		/// <summary>
		/// Takes the allocation type as a raw int and casts it. The cast accepts any int, but the
		/// AllocType setter then uses Enum.IsDefined to reject any value that no enum member
		/// equals.
		/// </summary>
		public IsHeavyThreaded(int dbId, int dbPhysicIO_TID, int dbHeavyThreadPhysicIO_TId, int dbAllocType)
		{
			Id = dbId;
			PhysicIO_TID = dbPhysicIO_TID;
			HeavyThreadPhysicIO_TId = dbHeavyThreadPhysicIO_TId;
			AllocType = (HARDWIRE_ALLOCATION_TYPE)dbAllocType;
		}


		private int id;
		// According to DB interface Id is not nullable;
		public int Id
		{
			get
			{
				// Only the lower bound is checked: 0 and int.MaxValue pass, while -1 throws.
				if(0 > id)
					throw new DataValidatingException("\nId property less than 0."
						, "IsHeavyThreaded_Id");
				
				return id;
			}
			set
			{
				if(0 > value)
					throw new DataValidatingException(
						"\nId set value less than 0. Value was " + 
						value + "."
						, "IsHeavyThreaded_Id");
				
				id = value;
			}
		}
		private int physicIO_TID;
		// According to DB interface PhysicIO_TID is not nullable;
		public int PhysicIO_TID
		{
			get
			{
				if(0 > physicIO_TID)
					throw new DataValidatingException("\nPhysicIO_TID property less than 0."
						, "IsHeavyThreaded_PhysicIO_TID");
				
				return physicIO_TID;
			}
			set
			{
				if(0 > value)
					throw new DataValidatingException(
						"\nPhysicIO_TID set value less than 0. Value was " + 
						value + "."
						, "IsHeavyThreaded_PhysicIO_TID");
				
				physicIO_TID = value;
			}
		}
		private int heavyThreadPhysicIO_TId;
		// According to DB interface HeavyThreadPhysicIO_TId is not nullable;
		public int HeavyThreadPhysicIO_TId
		{
			get
			{
				if(0 > heavyThreadPhysicIO_TId)
					throw new DataValidatingException("\nHeavyThreadPhysicIO_TId property less than 0."
						, "IsHeavyThreaded_HeavyThreadPhysicIO_TId");
				
				return heavyThreadPhysicIO_TId;
			}
			set
			{
				if(0 > value)
					throw new DataValidatingException(
						"\nHeavyThreadPhysicIO_TId set value less than 0. Value was " + 
						value + "."
						, "IsHeavyThreaded_HeavyThreadPhysicIO_TId");
				
				heavyThreadPhysicIO_TId = value;
			}
		}
		private HARDWIRE_ALLOCATION_TYPE allocType;
		// According to DB interface AllocType is not nullable;
		public HARDWIRE_ALLOCATION_TYPE AllocType
		{
			get
			{
				// Enum.IsDefined requires an exact named member. A value made by casting an
				// arbitrary int therefore fails here, even though the field can hold it.
				if (Enum.IsDefined(typeof(HARDWIRE_ALLOCATION_TYPE), allocType) == false)
					throw new DataValidatingException("\nAllocType property not a valid enum."
						, "IsHeavyThreaded_AllocType");
				
				return allocType;
			}
			set
			{
				if (Enum.IsDefined(typeof(HARDWIRE_ALLOCATION_TYPE), value) == false)
					throw new DataValidatingException(
						"\nAllocType set value not a valid enum. Value was " + 
						value + "."
						, "IsHeavyThreaded_AllocType");
				
				allocType = value;
			}
		}
		/// <summary>
		/// Rebuilds through the typed constructor, which runs all four checks again on the copy.
		/// </summary>
		public IsHeavyThreaded clone()
		{
			return new IsHeavyThreaded(Id, PhysicIO_TID, 
				HeavyThreadPhysicIO_TId, AllocType);
		}

		#region serialization methods

		/// <summary>
		/// SerializationHelper fills the new instance from info, and GetObjectData serializes
		/// through the same helper.
		/// </summary>
		public IsHeavyThreaded(SerializationInfo info, StreamingContext context) 
			: this()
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

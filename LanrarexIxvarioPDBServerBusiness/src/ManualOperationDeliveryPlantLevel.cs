/*
 * Holds the manual-operation state of one level of a delivery plant: the plant and level ids,
 * whether the drive unit is active, and whether the outlet and the return outlet are open. All
 * five values are plain fields behind get/set properties with no checks, so any int or bool is
 * accepted. A public list field travels with the object but is kept out of serialization. The
 * serialization constructor and GetObjectData hand the object to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// This class is representing levels in ManualOperationDeliveryPlant. 
	/// </summary>
	[Serializable()]
	public class ManualOperationDeliveryPlantLevel
	{
		private int deliveryplantId;
		private int deliveryplantLevelId;
		private bool driveUnitActive;
		private bool deliveryplantOultetOpen;
		private bool deliveryplantReturnOutletOpen;

		/// <summary>
		/// Marked NonSerialized, so it is not written with the other fields; it starts as null and
		/// nothing in this class fills it.
		/// </summary>
		[NonSerializedAttribute()] public IList m_list = null;

		/// <summary>
		/// Leaves both ids at 0 and all three flags false.
		/// </summary>
		public ManualOperationDeliveryPlantLevel()
		{
		}

		public ManualOperationDeliveryPlantLevel(
			int deliveryplantId
			,int deliveryplantLevelId
			,bool driveUnitActive
			,bool deliveryplantOultetOpen
			,bool deliveryplantReturnOutletOpen)
		{			
			this.DeliveryplantId = deliveryplantId;
			// Writing the field directly has the same effect as going through
			// DeliveryplantLevelId, whose setter only stores the value.
			this.deliveryplantLevelId = deliveryplantLevelId;
			this.DriveUnitActive = driveUnitActive;
			this.DeliveryplantOultetOpen = deliveryplantOultetOpen;
			this.DeliveryplantReturnOutletOpen = deliveryplantReturnOutletOpen;
		}

		/// <summary>
		/// Property sor DeliveryplantId.
		/// </summary>
		public int DeliveryplantId
		{
			get{return deliveryplantId;}
			set{deliveryplantId = value;}
		}

		/// <summary>
		/// Property sor DeliveryplantLevelId.
		/// </summary>
		public int DeliveryplantLevelId
		{
			get{return deliveryplantLevelId;}
			set{deliveryplantLevelId = value;}
		}

		/// <summary>
		/// Property sor DriveUnitActive.
		/// </summary>
		public bool DriveUnitActive
		{
			get{return driveUnitActive;}
			set{driveUnitActive = value;}
		}

		/// <summary>
		/// Property sor DeliveryplantOultetOpen.
		/// </summary>
		public bool DeliveryplantOultetOpen
		{
			get{return deliveryplantOultetOpen;}
			set{deliveryplantOultetOpen = value;}
		}

		/// <summary>
		/// Property sor DeliveryplantReturnOutletOpen.
		/// </summary>
		public bool DeliveryplantReturnOutletOpen
		{
			get{return deliveryplantReturnOutletOpen;}
			set{deliveryplantReturnOutletOpen = value;}
		}
		
		/// <summary>
		/// Constructor used for deserialize object.
		/// </summary>
		public ManualOperationDeliveryPlantLevel(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Method used for serialize object.
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.Demand,SerializationFormatter=true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{			
			SerializationHelper.serializeObject(info, this);	
		}
	}
}

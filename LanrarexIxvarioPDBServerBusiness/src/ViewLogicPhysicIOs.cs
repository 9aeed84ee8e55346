/*
 * Carries one IO row as plain data. Every property only reads or writes its field, with no change
 * flag and no list event, unlike the V_* rows. ViewLogicPhysicIOsList_Adv sets the internal m_list
 * while the row is in it and clears it when the row leaves. Serialization goes through
 * SerializationHelper both ways. Because the field initializers run in either constructor, name
 * and isAllocatedByPCId have their starting values before anything is read.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// One row of the IO view the GUI shows: a logic IO of a plant unit (Id, Name, unit kind in
	/// View_logic_physic_io_type and the unit's own IO kind in the *Type fields), the physical exit it
	/// is mapped to (Old* keep the mapping before an edit) and its allocation state.
	/// </summary>
	[Serializable()]
	public class ViewLogicPhysicIOs : ISerializable
	{
		private int id;
		/// <summary>
		/// Starts as an empty string, not null. Name stays non-null unless a setter or the
		/// deserializer puts null in.
		/// </summary>
		private string name = "";
		private VIEW_LOGIC_PHYSIC_IO_TYPE view_logic_physic_io_type;
		private int logicIOId;
		private int logicState;
		private int physicIOId;
		private int ioModuleNo;
		/// <summary>
		/// Enum fields without an initializer start at their type's zero value, whether or not that
		/// enum names a member for 0.
		/// </summary>
		private PHYSICIO_EXIT_TYPE exitType;
		private int physicState;
		/// <summary>
		/// Nothing in this class copies PhysicIOId or IoModuleNo into the Old* fields; whatever
		/// sets them must do so itself.
		/// </summary>
		private int oldPhysicIOId;
		private int oldIoModuleNo;
		private bool isInverted;
		private bool isHardwired;
		private ANALOGINMODE analogInMode;
		private DIGITALINMODE digitalInMode;
		private bool isAllocated;
		/// <summary>
		/// Starts at -1. Every other int field here starts at 0.
		/// </summary>
		private int isAllocatedByPCId = -1;
		/// <summary>
		/// Three separate triples of exit type, node and physic id follow: Allocated*, IsAllocated*
		/// and MyAllocated*. No setter keeps them in step with each other or with IsAllocated.
		/// </summary>
		private PHYSICIO_EXIT_TYPE allocatedExitType;
		private int allocatedNodeId;
		private int allocatedPhysicId;
		private PHYSICIO_EXIT_TYPE isAllocatedExitType;
		private int isAllocatedNodeId;
		private int isAllocatedPhysicId;
		private PHYSICIO_EXIT_TYPE myAllocatedExitType;
		private int myAllocatedNodeId;
		private int myAllocatedPhysicId;
		private MIXSILO_INPUT_TYPE mixsiloInputType;
		private DF_MIXSILO_INPUT_OUTPUT_TYPE dF_MixsiloType;
		private DF_SECTION_INPUT_OUTPUT_TYPE dF_SectionType;
		private DF_SECTIONSILO_INPUT_TYPE dF_SectionSiloType;
		private DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE dF_DeliveryPlantOneType;
		private DELIVERY_PLANT_TWO_INPUT_OUTPUT_TYPE dF_DeliveryPlantTwoType;
		private DF_DELIVERYPLANT_LEVEL_ID dF_DeliveryPlantLevelId;
		private DELIVERYPLANT_OUTLET_DESCRIPTION deliveryPlantOutletDescription;

		/// <summary>
		/// Assigned only by ViewLogicPhysicIOsList_Adv, never by this class. [NonSerialized] leaves
		/// it null after deserialization.
		/// </summary>
		[NonSerialized()]
		internal IList m_list;

		public ViewLogicPhysicIOs()
		{
		}

		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public VIEW_LOGIC_PHYSIC_IO_TYPE View_logic_physic_io_type
		{
			get { return view_logic_physic_io_type; }
			set { view_logic_physic_io_type = value; }
		}

		public int LogicIOId
		{
			get { return logicIOId; }
			set { logicIOId = value; }
		}

		public int LogicState
		{
			get { return logicState; }
			set { logicState = value; }
		}

		/// <summary>
		/// Changing PhysicIOId leaves IoModuleNo, ExitType and the Old* values as they were.
		/// </summary>
		public int PhysicIOId
		{
			get { return physicIOId; }
			set { physicIOId = value; }
		}

		public int IoModuleNo
		{
			get { return ioModuleNo; }
			set { ioModuleNo = value; }
		}

		public PHYSICIO_EXIT_TYPE ExitType
		{
			get { return exitType; }
			set { exitType = value; }
		}

		public int PhysicState
		{
			get { return physicState; }
			set { physicState = value; }
		}

		public int OldPhysicIOId
		{
			get { return oldPhysicIOId; }
			set { oldPhysicIOId = value; }
		}

		public int OldIoModuleNo
		{
			get { return oldIoModuleNo; }
			set { oldIoModuleNo = value; }
		}

		public bool IsInverted
		{
			get { return isInverted; }
			set { isInverted = value; }
		}

		public bool IsHardwired
		{
			get { return isHardwired; }
			set { isHardwired = value; }
		}

		public ANALOGINMODE AnalogInMode
		{
			get { return analogInMode; }
			set { analogInMode = value; }
		}

		public DIGITALINMODE DigitalInMode
		{
			get { return digitalInMode; }
			set { digitalInMode = value; }
		}

		/// <summary>
		/// A plain flag: setting it changes neither IsAllocatedByPCId nor any of the allocation
		/// triples.
		/// </summary>
		public bool IsAllocated
		{
			get { return isAllocated; }
			set { isAllocated = value; }
		}

		public int IsAllocatedByPCId
		{
			get { return isAllocatedByPCId; }
			set { isAllocatedByPCId = value; }
		}

		public PHYSICIO_EXIT_TYPE AllocatedExitType
		{
			get { return allocatedExitType; }
			set { allocatedExitType = value; }
		}

		public int AllocatedNodeId
		{
			get { return allocatedNodeId; }
			set { allocatedNodeId = value; }
		}

		public int AllocatedPhysicId
		{
			get { return allocatedPhysicId; }
			set { allocatedPhysicId = value; }
		}

		public PHYSICIO_EXIT_TYPE IsAllocatedExitType
		{
			get { return isAllocatedExitType; }
			set { isAllocatedExitType = value; }
		}

		public int IsAllocatedNodeId
		{
			get { return isAllocatedNodeId; }
			set { isAllocatedNodeId = value; }
		}

		public int IsAllocatedPhysicId
		{
			get { return isAllocatedPhysicId; }
			set { isAllocatedPhysicId = value; }
		}

		public PHYSICIO_EXIT_TYPE MyAllocatedExitType
		{
			get { return myAllocatedExitType; }
			set { myAllocatedExitType = value; }
		}

		public int MyAllocatedNodeId
		{
			get { return myAllocatedNodeId; }
			set { myAllocatedNodeId = value; }
		}

		public int MyAllocatedPhysicId
		{
			get { return myAllocatedPhysicId; }
			set { myAllocatedPhysicId = value; }
		}

		public MIXSILO_INPUT_TYPE MixsiloInputType
		{
			get { return mixsiloInputType; }
			set { mixsiloInputType = value; }
		}

		public DF_MIXSILO_INPUT_OUTPUT_TYPE DF_MixsiloType
		{
			get { return dF_MixsiloType; }
			set { dF_MixsiloType = value; }
		}

		public DF_SECTION_INPUT_OUTPUT_TYPE DF_SectionType
		{
			get { return dF_SectionType; }
			set { dF_SectionType = value; }
		}

		public DF_SECTIONSILO_INPUT_TYPE DF_SectionSiloType
		{
			get { return dF_SectionSiloType; }
			set { dF_SectionSiloType = value; }
		}

		public DELIVERY_PLANT_ONE_INPUT_OUTPUT_TYPE DF_DeliveryPlantOneType
		{
			get { return dF_DeliveryPlantOneType; }
			set { dF_DeliveryPlantOneType = value; }
		}

		public DELIVERY_PLANT_TWO_INPUT_OUTPUT_TYPE DF_DeliveryPlantTwoType
		{
			get { return dF_DeliveryPlantTwoType; }
			set { dF_DeliveryPlantTwoType = value; }
		}

		public DF_DELIVERYPLANT_LEVEL_ID DF_DeliveryPlantLevelId
		{
			get { return dF_DeliveryPlantLevelId; }
			set { dF_DeliveryPlantLevelId = value; }
		}

		public DELIVERYPLANT_OUTLET_DESCRIPTION DeliveryPlantOutletDescription
		{
			get { return deliveryPlantOutletDescription; }
			set { deliveryPlantOutletDescription = value; }
		}

		/// <summary>
		/// The field initializers run before this body, so name is "" and isAllocatedByPCId is -1
		/// when deserializeObject starts. They keep those values unless the helper sets them.
		/// </summary>
		public ViewLogicPhysicIOs(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}

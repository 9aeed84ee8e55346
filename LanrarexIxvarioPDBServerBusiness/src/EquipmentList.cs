/*
 * Holds one equipment list row plus a table of its HaveEquipment rows, built by the positional
 * constructor or restored through SerializationHelper. HaveEquipmentHT is created with the object,
 * so readers can use it before the holder fills it. clone copies only references, so the copy and
 * the original share that table.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// The equipment set used for one component on one scale (table equipmentlist): run time,
	/// afterflow and mill settings. HaveEquipmentHT holds its HaveEquipment rows; the holder fills it.
	/// </summary>
	[Serializable()]
	public class EquipmentList : ISerializable
	{
		private int id;
		private string name = "";
		private int timeInSec;
		private double afterflowInKg;
		/// <summary>
		/// Stored as the enum, cast from the row's int; the cast does not check the value, so an
		/// int with no named MILL_SPEED member is kept as is.
		/// </summary>
		private MILL_SPEED millSpeedDigital;
		private int millSpeedAnalog;
		private int millF;
		private int millI;
		private int millP;
		private int fK_Component_ID;
		private int fK_Scale_ID;
		private double maxAfterflowInKg;
		/// <summary>
		/// The initializer runs for every constructor, the serialization one included, before its
		/// body; only the setter can make the table null.
		/// </summary>
		private Hashtable haveEquipmentHT = new Hashtable();

		public EquipmentList()
		{
		}

		/// <summary>
		/// dbMillSpeedDigital arrives as int and is cast to MILL_SPEED; the other parameters map
		/// one to one onto the fields in declaration order.
		/// </summary>
		public EquipmentList(int dbId, string dbName, int dbTimeInSec, double dbAfterflowInKg, int dbMillSpeedDigital, int dbMillSpeedAnalog, int dbMillF, int dbMillI, int dbMillP, int dbFK_Component_ID, int dbFK_Scale_ID, double dbMaxAfterflowInKg)
		{
			id = dbId;
			name = dbName;
			timeInSec = dbTimeInSec;
			afterflowInKg = dbAfterflowInKg;
			millSpeedDigital = (MILL_SPEED)dbMillSpeedDigital;
			millSpeedAnalog = dbMillSpeedAnalog;
			millF = dbMillF;
			millI = dbMillI;
			millP = dbMillP;
			fK_Component_ID = dbFK_Component_ID;
			fK_Scale_ID = dbFK_Scale_ID;
			maxAfterflowInKg = dbMaxAfterflowInKg;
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

		public int TimeInSec
		{
			get { return timeInSec; }
			set { timeInSec = value; }
		}

		public double AfterflowInKg
		{
			get { return afterflowInKg; }
			set { afterflowInKg = value; }
		}

		public MILL_SPEED MillSpeedDigital
		{
			get { return millSpeedDigital; }
			set { millSpeedDigital = value; }
		}

		public int MillSpeedAnalog
		{
			get { return millSpeedAnalog; }
			set { millSpeedAnalog = value; }
		}

		public int MillF
		{
			get { return millF; }
			set { millF = value; }
		}

		public int MillI
		{
			get { return millI; }
			set { millI = value; }
		}

		public int MillP
		{
			get { return millP; }
			set { millP = value; }
		}

		public int FK_Component_ID
		{
			get { return fK_Component_ID; }
			set { fK_Component_ID = value; }
		}

		public int FK_Scale_ID
		{
			get { return fK_Scale_ID; }
			set { fK_Scale_ID = value; }
		}

		public double MaxAfterflowInKg
		{
			get { return maxAfterflowInKg; }
			set { maxAfterflowInKg = value; }
		}

		public Hashtable HaveEquipmentHT
		{
			get { return haveEquipmentHT; }
			set { haveEquipmentHT = value; }
		}

		/// <summary>
		/// Returns a shallow copy of this instance: lists and referenced objects are shared.
		/// </summary>
		public EquipmentList clone()
		{
			// There is no list back-reference to clear here; adding or removing entries in the
			// copy's HaveEquipmentHT also changes the original's, since both point to one
			// Hashtable.
			return (EquipmentList)this.MemberwiseClone();
		}

		public EquipmentList(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}

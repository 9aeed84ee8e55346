using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	/// <summary>
	/// PL_DeliveryEquipment
	/// </summary>
	[Serializable()]
	public class DF_DeliveryEquipment {
		/// <summary>
		/// No range checks are made on these values, unlike the LogicId fields in Mill.
		/// </summary>
		private int logicId;
		private int logicValue;
		private int receiverId;
		/// <summary>
		/// Not serialized, so a deserialized or cloned object starts with no list attached.
		/// </summary>
		[NonSerialized()]
		public IList m_list;

		/// <summary>
		/// Constructor needed for serialization/clone().
		/// </summary>
		public DF_DeliveryEquipment() {}
		
		/// <summary>
		/// Constructor which accepts following parameters: logicId, logicValue, receiverId.
		/// </summary>
		public DF_DeliveryEquipment(int logicId, int logicValue, int receiverId) {
			LogicId = logicId;
			LogicValue = logicValue;
			ReceiverId = receiverId;
		}

		/// <summary>
		/// Property for LogicId ( int )
		/// </summary>
		public int LogicId {
			get {
				return logicId;
			}
			set {
				logicId = value;
			}
		}

		/// <summary>
		/// Property for LogicValue ( int )
		/// </summary>
		public int LogicValue {
			get {
				return logicValue;
			}
			set {
				logicValue = value;
			}
		}

		/// <summary>
		/// Property for ReceiverId ( int )
		/// </summary>
		public int ReceiverId {
			get {
				return receiverId;
			}
			set {
				receiverId = value;
			}
		}

		/// <summary>
		/// clone() method for needed by serialization routines.
		/// </summary>
		/// <returns></returns>
		public DF_DeliveryEquipment clone() {
			// Only the three values are copied; m_list is left null in the copy.
			return new DF_DeliveryEquipment(LogicId, LogicValue, ReceiverId);
		}

		#region Serialization / ISerializable
		/// Constructor for deserializing this instance.
		public DF_DeliveryEquipment(SerializationInfo info, StreamingContext context) {
			SerializationHelper.deserializeObject(info , this);}

		/// Method for serializing this instance.
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			SerializationHelper.serializeObject(info , this);}
		#endregion

		/// <summary>
		/// m_list must be a DF_DeliveryEquipment_Adv, otherwise the cast throws
		/// InvalidCastException.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e){
			if(m_list != null)
				((DF_DeliveryEquipment_Adv)m_list).InvokeOnListChanged(e);
		}
	}
}

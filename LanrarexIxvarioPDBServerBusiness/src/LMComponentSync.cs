using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	/// <summary>
	/// LMComponentSync
	/// </summary>
	[Serializable()]
	public class LMComponentSync : PCComObj, ISerializable {
		#region DVF_members
		/// <summary>
		/// An untyped ArrayList, so nothing here checks the type of its elements.
		/// </summary>
		private ArrayList lmComponentBatchsAL;
		#endregion

		#region DVF_properties
		/// <summary>
		/// Property for LMComponentBatchsAL ( ArrayList )
		/// </summary>
		public ArrayList LMComponentBatchsAL {
			get { return lmComponentBatchsAL; }
			set { lmComponentBatchsAL = value; }
		}
		#endregion

		/// <summary>
		/// Empty constructor ( needed for cloning ). 
		/// </summary>
		public LMComponentSync() {}

		/// <summary>
		/// Overloaded Constructor, which accepts following parameters: lmBatchAL
		/// </summary>
		public LMComponentSync(ArrayList lmBatchsAL) {
			// Stores the caller's list reference, so later changes the caller makes to that list
			// show up in this object.
			lmComponentBatchsAL = lmBatchsAL;
			// Type is set only in this constructor. The empty constructor leaves it at the
			// PCComObj default, and the deserializing constructor takes it from the serialized
			// data.
			Type = REMOTE_RETURN_TYPE.LIQUID_MINERALS_COMPONENT_SYNC;
		}

		#region Serialization / ISerializable
		/// Constructor for deserializing this instance.
		public LMComponentSync(SerializationInfo info, StreamingContext context) {
			SerializationHelper.deserializeObject(info , this);}

		/// Method for serializing this instance.
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			SerializationHelper.serializeObject(info , this);}
		#endregion
	}
}

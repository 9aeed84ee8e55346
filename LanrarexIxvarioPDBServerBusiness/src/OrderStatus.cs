using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Class used to represent the status for a recipe order sent to the PDB.
	/// </summary>
	[Serializable]
	public class OrderStatus: PCComObj, ISerializable
	{
		#region Variables
  
		/// <summary>
		/// Neither field is validated, so any int is accepted for the queue position.
		/// </summary>
		private int queuePos;
  
		/// <summary>
		/// Status accepts any ORDER_STATUS value, including numbers with no named member.
		/// </summary>
		private ORDER_STATUS status;
  
		#endregion
  
		#region Properties
		public int QueuePos
		{
			get { return this.queuePos; }
			set { this.queuePos = value; }
		}
		public ORDER_STATUS Status
		{
			get { return this.status; }
			set { this.status = value; }
		}
		#endregion

		#region constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public OrderStatus(): 
			base()
		{
		}
		#endregion

		#region ISerializable methods
		/// <summary>
		/// Constructor that restores all data from the serialization info.
		/// </summary>
		/// <param name="info">Serializationinfo to deserialize from.</param>
		/// <param name="context">Streamingcontext connect to serialisation stream.</param>
		public OrderStatus (SerializationInfo info, StreamingContext context) 
		{	
			// The state is restored by SerializationHelper and the base class is not constructed
			// through a base initializer here.
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Sets all data in Serialize info.
		/// </summary>
		/// <param name="info">Serializationinfo to serialize to.</param>
		/// <param name="context">Streamingcontext connect to serialisation stream.</param>
		public void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}

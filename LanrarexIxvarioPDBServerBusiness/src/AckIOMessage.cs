using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Class used to represent AckIOMessages.
	/// </summary>
	[Serializable]
	public class AckIOMessage: ISerializable
	{
		#region Variables

  
		/// <summary>
		/// Any AckType value is accepted, because neither the constructor nor the setter checks it.
		/// </summary>
		private AckType ackType;
    
		#endregion
  
		#region constructor
		/// <summary>
		/// This is the only public constructor, so every acknowledgement is created with an
		/// explicit type.
		/// </summary>
		public AckIOMessage(AckType ackType)
		{
			this.AckType = ackType;
		}
		#endregion
  
		#region properties
  
		public AckType AckType
		{
			get{return this.ackType;}
			set{this.ackType = value;}
		}
    
		#endregion

		#region ISerializable methods
		/// <summary>
		/// Constructor that restores all data from the serialization info.
		/// </summary>
		/// <param name="info">Serializationinfo to deserialize from.</param>
		/// <param name="context">Streamingcontext connect to serialisation stream.</param>
		public AckIOMessage (SerializationInfo info, StreamingContext context) 
		{	
			// The AckType value is restored by SerializationHelper rather than through the
			// constructor above.
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Sets all data in Serialize info.
		/// </summary>
		/// <param name="info">Serializationinfo to serialize to.</param>
		/// <param name="context">Streamingcontext connect to serialisation stream.</param>
		public void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			// The fields written are chosen by SerializationHelper and must match what the
			// deserializing constructor reads back.
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
